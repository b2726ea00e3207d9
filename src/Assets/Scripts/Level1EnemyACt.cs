/*
 * Manages a level's enemy group: enabling it zeroes the kill count, picks a level number from this
 * object's tag and activates the enemies, while disabling it hides them. Kills counted through
 * Track_And_Update_Kills report the level's objective to Objecive_Mgr once a per-level threshold
 * is reached.
 */
using UnityEngine;
public class Level1EnemyACt : MonoBehaviour {

	public GameObject[] Enemies;
	public int Kills;
	public GameObject game_mgr;
	public int level_index = 1;


	// Use this for initialization
	void Start () {
		game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
	}
	
	void OnEnable ()
	{
		Kills = 0;

		// Tags outside the six listed leave level_index at its previous value, initially 1.
		switch (this.gameObject.tag)
		{
		case "Level_1_Enemy":
			level_index = 1;
			break;


		case "Level_2_Enemy":
			level_index = 2;
			break;
			

		case "Level_3_Enemy":
			level_index = 3;
			break;
			

		case "Level_4_Enemy":
			level_index = 4;
			break;
			


		case "Level_5_Enemy":
			level_index = 5;
			break;


		case "Level_6_Enemy":
			level_index = 6;
			break;
		}


		for (int i = 0; i < Enemies.Length; i++)
		{
			if (Enemies[i].gameObject == null)
			{
				return;
			}

			if (!Enemies[i].activeSelf)
			{
				Enemies[i].SetActive(true);
			}
		}
	}


	void OnDisable()
	{
		for (int i = 0; i < Enemies.Length; i++)
		{
			if (Enemies[i].gameObject == null)
			{
				return;
			}

			if (Enemies[i].activeSelf)
			{
				Enemies[i].SetActive(false);
			}
		}
	}


	public void Track_And_Update_Kills()
	{
		Kills++;

		// Levels 3 and 5 have no case, so kills there report nothing. The equality test reports
		// once: with 5 enemies on levels 1, 2 or 4, it fires on the fourth kill; level 6 with 8
		// enemies fires on the sixth.
		switch (level_index)
		{
		case 1:
			if (Kills == Enemies.Length - 1)
			{
				game_mgr.GetComponent<Objecive_Mgr>().Update_Obj_Status(level_index, 0);
			}
			break;

		case 2:
			
			if (Kills == Enemies.Length - 1)
			{
				game_mgr.GetComponent<Objecive_Mgr>().Update_Obj_Status(level_index, 0);
			}
			break;

		case 4:
			
			if (Kills == Enemies.Length - 1)
			{
				game_mgr.GetComponent<Objecive_Mgr>().Update_Obj_Status(level_index, 0);
			}
			break;

		case 6:
			
			if (Kills == Enemies.Length - 2)
			{
				game_mgr.GetComponent<Objecive_Mgr>().Update_Obj_Status(level_index, 0);
			}
			break;
		}
	}


	public void Report_Combat_Vehicle_Dead()
	{
		// Reports objective 5 with status 2, independent of level_index and the kill count.
		game_mgr.GetComponent<Objecive_Mgr>().Update_Obj_Status(5, 2);
	}
}
