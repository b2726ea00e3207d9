/*
 * Each frame casts a ray through the centre of the main camera's view and, on any hit, moves this
 * object to one unit above and five units along world Z from the hit point.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;


public class Aim2 : MonoBehaviour {

	private float h_2;
	private float v_2;
	private float last_h_2;
	private float last_v_2;

	private Vector3 last_local;

	public float Aim_Y_Max;
	public float Aim_Y_Min;
	public float Aim_X_Max;
	public float Aim_X_Min;  
	public float Aim_Speed ;

	public Transform jack;
	private RaycastHit hit;

	void Start ()
	{
	}
		
	void Update ()

	{
			Ray ray = Camera.main.ViewportPointToRay (new Vector3 (0.5f, 0.5f, 0));
			if (Physics.Raycast (ray, out hit)) {
			  this.transform.position = hit.point+new Vector3(0,1,5);

			}

	}

	/// <summary>
	/// Adds h_2 and v_2 to the position, snaps each axis to the Aim limits once it crosses a fixed
	/// threshold (y at 5 or 2, x at 2 or -2), then slerps the local position toward that point at
	/// Aim_Speed.
	/// </summary>
	private void updateposition(float last_h_2,float last_v_2)
	{
			
		Vector3 Desiredpos = transform.position+new Vector3(h_2,v_2,0);


		if (Desiredpos.y >= 5f) {
			Desiredpos = new Vector3 (Desiredpos.x, Aim_Y_Max, Desiredpos.z);
		}

		if (Desiredpos.y <= 2f) {
			Desiredpos = new Vector3 (Desiredpos.x, Aim_Y_Min, Desiredpos.z);
		}

		if (Desiredpos.x >= 2f) {
			Desiredpos = new Vector3 (Aim_X_Max, Desiredpos.y, Desiredpos.z);
		}

		if (Desiredpos.x <= -2f) {
			Desiredpos = new Vector3 (Aim_X_Min, Desiredpos.y, Desiredpos.z);
		}

		transform.localPosition = Vector3.Slerp (transform.localPosition, Desiredpos, Time.deltaTime*Aim_Speed);
		last_local = transform.localPosition;

	}

}
