/*
 * Each frame, after Update, turns the object by the second pair of cross-platform input axes: yaw
 * turns freely, pitch is held within plus or minus maxviewangle, and SetAimSensitivity scales both
 * turns.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class cam_aim_control : MonoBehaviour {

	public float aimsensitivity = 0.5f;
	public float rotatespeed = 120f;
	public float maxviewangle = 30f;

	public void SetAimSensitivity(float sensitivity)
	{
		aimsensitivity = sensitivity;
	}

	void LateUpdate ()
	{
		float h = CrossPlatformInputManager.GetAxis ("Horizontal_2") * aimsensitivity * rotatespeed * Time.deltaTime;
		float v = CrossPlatformInputManager.GetAxis ("Vertical_2") * aimsensitivity * rotatespeed * Time.deltaTime;

		if (h != 0 || v != 0)
		{
			Vector3 angles = transform.localRotation.eulerAngles;
			float pitch = angles.x;
			// eulerAngles reports 0 to 360, so 350 becomes -10 before clamping; with maxviewangle
			// 30, a pitch of 40 stops at 30.
			if (pitch > 180f)
				pitch = pitch - 360f;
			pitch = pitch - v;
			if (pitch > maxviewangle)
				pitch = maxviewangle;
			if (pitch < -maxviewangle)
				pitch = -maxviewangle;

			transform.localRotation = Quaternion.Euler (pitch, angles.y + h, angles.z);
		}
	}

}
