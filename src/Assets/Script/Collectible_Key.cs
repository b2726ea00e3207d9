/*
 * A key pickup that tells the "joy" object's jack_inventory_mgr to add a key, then destroys
 * itself.
 */
using UnityEngine;

public class Collectible_Key : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "joy")
        {
            col.gameObject.GetComponent<jack_inventory_mgr>().Update_Keys_On_Collection();
            Destroy(this.gameObject);
        }
    }
}
