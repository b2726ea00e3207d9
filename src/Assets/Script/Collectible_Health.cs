/*
 * A health pickup that gives the "joy" object 100 through Joy_Health, then destroys itself.
 */
using UnityEngine;

public class Collectible_Health : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "joy")
        {
            col.gameObject.GetComponent<Joy_Health>().Update_Health_On_Collectible(100);
            Destroy(this.gameObject);
        }
    }
}
