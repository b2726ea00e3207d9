using UnityEngine;
using System.Collections;

public class jhonnny_climbingdowninro : MonoBehaviour {

    public float speed;
    public GameObject camera_intro;
	// Use this for initialization
	void Start () {
        StartCoroutine("TriggerCam");
	}
    /// <summary>
    /// The intro camera animation starts 3 seconds after this object starts.
    /// </summary>
    public IEnumerator TriggerCam() {
        yield return new WaitForSeconds(3);
        camera_intro.GetComponent<Animator>().enabled = true;
    }
	// Update is called once per frame
	void Update () {
        // Moves down 0.5*speed units per second regardless of frame rate, with no stop here.
        transform.position -= new Vector3(0, 0.5f, 0)*Time.deltaTime*speed;
	}
}
