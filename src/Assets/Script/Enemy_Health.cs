/*
 * Tracks a soldier's hit points. ApplyDamage subtracts damage and calls ApplyDeadState at zero.
 * ApplyDeadState plays the "Dead" trigger, adds 100 to the score, reports the kill to the parent
 * Level1EnemyACt, stops any Enemy_Ai_Controller and hides the object 3 seconds later. OnEnable
 * restores health and the dead flag for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy_Health : MonoBehaviour {

	public int startingHealth = 100;
	public int currentHealth;
	public bool dead;
	public Animator anim;
    public GameObject game_mgr;


	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
	}
	void Awake()
	{
		currentHealth = startingHealth;
       
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// This path only plays the death animation. It awards no score, reports no kill and does not
	/// set dead.
	/// </summary>
	public void TakeDamage(int amount, Vector3 hitpoint)
	{
		if(currentHealth <= 0)
			return;

		currentHealth -= amount;
        if (currentHealth <= 0)
        {
            anim.SetTrigger("Dead");
        }
	}
    public void ApplyDamage(int amount, Vector3 hitpoint)
	{
		if(currentHealth <= 0)
		{
			return;
		}
		
		currentHealth -= amount;
		
       	if(currentHealth <= 0)
		{
				ApplyDeadState();	
            }
	}

	public void ApplyDeadState()
	{
        // The dead flag makes the score and kill report happen once per enable, even if this is
        // called directly.
        if(dead==false)
		{

            anim.SetTrigger("Dead");
            game_mgr.GetComponent<Game_Manaer>().ScoreUpdate(100);
			game_mgr.GetComponent<Game_Manaer>().Generate_instant_score(100);
			GetComponentInParent<Level1EnemyACt>().Track_And_Update_Kills ();
            if (GetComponent<Enemy_Ai_Controller>() != null)
                GetComponent<Enemy_Ai_Controller>().ApplyDead();
            StartCoroutine(Deactivate());
            dead = true;
		}
	}

    public IEnumerator Deactivate()
    {
        yield return new WaitForSeconds(3);
        this.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Restores full health and the dead flag each time the object is re-enabled.
    /// </summary>
    void OnEnable()
    {
        dead=false;
        currentHealth = startingHealth;
    }
}
