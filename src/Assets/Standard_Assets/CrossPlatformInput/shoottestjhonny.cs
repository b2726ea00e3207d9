/*
 * On each press of the "Jump1" cross-platform button, casts a ray from the Aim object along its
 * forward direction for up to 100 units against the Shootable layer, and logs any hit.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class shoottestjhonny : MonoBehaviour {

    public Ray ray;
    public RaycastHit hit;
    public GameObject Aim;
    private int shootable;
	// Use this for initialization
	void Start () {
        shootable = LayerMask.GetMask("Shootable");
	}
	
	// Update is called once per frame
	void Update () {
        if (CrossPlatformInputManager.GetButtonDown("Jump1")) {
            ray.origin = Aim.transform.position;
            ray.direction = Aim.transform.forward;
            Debug.DrawRay(ray.origin, ray.direction, Color.red);

            if (Physics.Raycast(ray, out hit, 100, shootable)) {
                Debug.Log("Hit");

            }

        }
	}
}
