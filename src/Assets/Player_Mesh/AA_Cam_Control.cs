/*
 * Turns this object toward a target rotation built from the Horizontal_1 and Vertical_1 axes, but
 * only while the camera tagged Missile_Cam is active, easing it there a little each frame at
 * rfactor times deltaTime.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class AA_Cam_Control: MonoBehaviour {

	public float rotatespeedx =2.5f;
	public float rotatespeedy = 2.5f;
	private Quaternion rotation_desired;
    public float rfactor = 0.10f;
    public float maxviewangle;
	public Camera AA_Cam;
	// Use this for initialization
	void Start ()
	{
		
		AA_Cam = GameObject.FindGameObjectWithTag ("Missile_Cam").GetComponent<Camera> ();
		rotation_desired = transform.localRotation;


	}

	void Update(){



	}



	void LateUpdate () 
	{

		if(AA_Cam.isActiveAndEnabled)
		{
            float h =   CrossPlatformInputManager.GetAxis("Horizontal_1")*rotatespeedy;
            float v =    CrossPlatformInputManager.GetAxis("Vertical_1")*rotatespeedx;

            if(h!=0 || v!=0)
            {
			    // Pitch is the negated vertical value and yaw the horizontal value, for example
			    // full vertical at 2.5 gives -2.5 degrees; zero input keeps the last target, so
			    // the view holds its aim.
			    rotation_desired = Quaternion.Euler(-1*v, 1*h, 0.0f);
            }

			transform.localRotation = Quaternion.Slerp (transform.localRotation, rotation_desired, Time.deltaTime *rfactor); 
        
        }



	}



}
