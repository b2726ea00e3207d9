using UnityEngine;

public class BoomText : MonoBehaviour {


    public Camera cam;
    private Quaternion rot;
	// Use this for initialization
	void Start () {
		
        cam = Camera.main;


	}
	
	// Update is called once per frame
	void Update () {

        // Each frame, forward is turned toward the main camera, so the text follows the view.
        this.transform.rotation = Quaternion.LookRotation(cam.transform.position - transform.position);

    }
}
