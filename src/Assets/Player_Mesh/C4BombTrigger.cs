/*
 * When the joy-tagged player enters, reports objective 3 with status 0, records a C4 collectible
 * and deactivates itself so this happens once.
 */
using UnityEngine;

public class C4BombTrigger : MonoBehaviour {

	public GameObject game_mgr;
	void Start () {
		game_mgr = GameObject.FindGameObjectWithTag ("Game_manager");

	}
	
	void OnTriggerEnter(Collider hit)
	{

		if (hit.gameObject.tag == "joy") {

			game_mgr.GetComponent<Objecive_Mgr>().Update_Obj_Status(3,0);

			game_mgr.GetComponent<Collecible_Game_Manager> ().Update_Collectibles ("C4");

			this.gameObject.SetActive (false);
		}


	}

}
