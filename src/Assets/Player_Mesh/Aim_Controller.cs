/*
 * Each frame places this object at Bpoint, offset by the Horizontal_2 and Vertical_2 axes along
 * world right and up, then rotates it so its forward points directly away from jack.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;


public class Aim_Controller : MonoBehaviour {
	
	private float h_2;
	private float v_2;
    public float aimspeed = 0.9f;
	Vector3 desiredpos;
    public GameObject Bpoint;
    public GameObject jack;
	
	void Start ()
	{
		
		
	}
	
	void Update ()

	{
		
			h_2 = CrossPlatformInputManager.GetAxis ("Horizontal_2");
		    v_2 = CrossPlatformInputManager.GetAxis ("Vertical_2");

              this.transform.position = Bpoint.transform.position + h_2*Vector3.right + v_2*Vector3.up;
              this.transform.rotation = Quaternion.LookRotation(-(jack.transform.position - this.transform.position));
      
         }

}
