using UnityEngine;

public class EndPointUp : MonoBehaviour {

	private Vector3 desiredpos;
	public float Up;
	public GameObject magicring;
	// Use this for initialization
	void Start () {
		magicring.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		desiredpos=transform.position + new Vector3(0,Up,0);
		// Lerp with t = 1 returns desiredpos, so the object rises Up units per frame, at a rate
		// that depends on frame rate.
		transform.position=Vector3.Lerp(transform.position , desiredpos , 1);
	}
}
