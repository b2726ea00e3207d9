/*
 * Zeroes the kill count and activates each listed enemy when enabled, deactivates them when
 * disabled, and logs once kills reach one fewer than the enemy count, e.g. on the fourth kill of
 * five.
 */
using UnityEngine;

public class Level2EnemyAct : MonoBehaviour {

	public GameObject[] Enemies;
	public int Kills;


	
	void OnEnable ()
	{
		Kills = 0;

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
		
		if (Kills == Enemies.Length - 1)
		{
			Debug.Log("All enemies finished");
		}
	}
}
