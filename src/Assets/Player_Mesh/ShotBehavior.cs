/*
 * Flies a shot straight along the direction given to ShotInDir, turned to face it; a direction of
 * length 2 moves it twice as fast.
 */
using UnityEngine;

public class ShotBehavior : MonoBehaviour {

    public float speed = 50f;
    public bool move = false;
    public Vector3 direction;

	void Update () {

        if (move)
        {
            transform.position += direction * Time.deltaTime * speed;
        }
	}

    public void ShotInDir(Vector3 dir)
    {
        move = true;
        transform.rotation = Quaternion.LookRotation(dir);
        direction = dir;
    }
}
