/*
 * When the joy-tagged player enters, reports objective 4 with status 1, records a Bazooka
 * collectible and deactivates itself so this happens once.
 */
using UnityEngine;

public class Bazooka_Coll_trigger : MonoBehaviour {

	// Use this for initialization
	public GameObject game_mgr;
	void Start () {

		game_mgr = GameObject.FindGameObjectWithTag ("Game_manager");
		
	}
	

	void OnTriggerEnter(Collider hit)
	{

		if(hit.gameObject.tag=="joy"){

		
			game_mgr.GetComponent<Objecive_Mgr>().Update_Obj_Status(4,1);

			game_mgr.GetComponent<Collecible_Game_Manager> ().Update_Collectibles ("Bazooka");

			this.gameObject.SetActive (false);


		}


	}


}
