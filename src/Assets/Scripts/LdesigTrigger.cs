/*
 * When an object tagged "joy" enters this trigger, objective 2 and the "LaserDesignator"
 * collectible are reported to the game manager, and the object then deactivates itself.
 */
using UnityEngine;

public class LdesigTrigger : MonoBehaviour {

	public GameObject game_mgr;

	void Start()
	{
		game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
	}

	private void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.tag== "joy")
		{
			game_mgr.GetComponent<Objecive_Mgr>().Update_Obj_Status(2, 1);
			game_mgr.GetComponent<Collecible_Game_Manager>().Update_Collectibles("LaserDesignator");

			gameObject.SetActive(false);


		}
	}
}
