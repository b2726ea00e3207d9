/*
 * A pickup that hides itself when the player enters. If its own tag is "Key", it first reports
 * status (1, 1) to Objecive_Mgr.
 */
using UnityEngine;

public class Collectibles : MonoBehaviour {

    public GameObject game_mgr;
	// Use this for initialization
	public void Start () {
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
	}
	
	void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "joy")
        {
            if (this.gameObject.tag == "Key")
            {
                game_mgr.GetComponent<Objecive_Mgr>().Update_Obj_Status(1, 1);
            }

            // The pickup is deactivated rather than destroyed, so it can be enabled again later.
            this.gameObject.SetActive(false);
        }
    }
}
