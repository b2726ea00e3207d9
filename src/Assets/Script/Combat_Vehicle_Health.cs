/*
 * Tracks hit points for a combat vehicle. ApplyDamage subtracts damage and spawns a brief hit
 * effect. At zero health, ApplyDeadState awards 200 points, reports to the parent Level1EnemyACt
 * when its level_index is 5, throws the body with force and torque, and hides it 3 seconds later.
 * OnEnable restores full health, so a re-enabled vehicle starts fresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Combat_Vehicle_Health : MonoBehaviour {

	public int startingHealth = 100;
	public int currentHealth;
	public bool dead;
	public GameObject hit_effect_v;		
	public GameObject hitpoint;
	public GameObject explosion;
    public GameObject game_mgr;
	public Vector3 orig_pos;
	public Quaternion orig_rot;


	// Use this for initialization
	void Start () {
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
	}
	void Awake ()
	{
		currentHealth = startingHealth;
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
	}

	void OnEnable ()
	{
		ResetCVHealth();
	}

	public void ApplyDamage (int amount,Vector3 hitposition)
	{
		// Once health is zero or below, further hits are ignored, so the death sequence runs once
		// per enable.
		if(currentHealth <= 0)
		{
			return;
		}

		currentHealth -= amount;
        GameObject Effect = Instantiate(hit_effect_v, hitpoint.transform.position, hitpoint.transform.rotation);

		
			// With 100 health and 30 damage per hit, health goes 70, 40, 10, then -20, and the
			// vehicle dies on the fourth hit.
			if(currentHealth <= 0)
			{
				
				ApplyDeadState();

			}
        // The hit effect is removed after 0.5 seconds whether or not the vehicle died.
        Destroy(Effect,0.5f);
    }

	public void ApplyDeadState()
	{
        if (GetComponentInParent<Level1EnemyACt>().level_index == 5)
        {
            GetComponentInParent<Level1EnemyACt>().Report_Combat_Vehicle_Dead();
        }

        game_mgr.GetComponent<Game_Manaer>().ScoreUpdate(200);
        game_mgr.GetComponent<Game_Manaer>().Generate_instant_score(200);

        // Needs a Rigidbody on this object, and a Level1EnemyACt on it or on a parent.
        GetComponent<Rigidbody>().AddExplosionForce(500.0f, transform.position, 20.0f);
        GetComponent<Rigidbody>().AddTorque(150.0f, 150.0f, 150.0f);


        GameObject explosionobj = Instantiate(explosion, transform.position, transform.rotation);
		Destroy (explosionobj, 2);
        StartCoroutine(Deactivate());
	}

    /// <summary>
    /// The coroutine stops if the object is disabled before the 3 seconds end.
    /// </summary>
    public IEnumerator Deactivate()
    {
        yield return new WaitForSeconds(3);
        this.gameObject.SetActive(false);
    }

    public void ResetCVHealth()
    {
        currentHealth = startingHealth;
    }
}
