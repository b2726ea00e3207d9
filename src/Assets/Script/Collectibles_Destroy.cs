/*
 * Destroys this object as soon as the "joy" object enters its trigger.
 */
using UnityEngine;

public class Collectibles_Destroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "joy") {
			Destroy(this.gameObject);
		}
	}
}
