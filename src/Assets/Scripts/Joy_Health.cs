/*
 * Holds the player's health and mirrors it on a UI slider found by tag. A red overlay flashes on
 * each hit and then fades. When health first reaches zero, the death animation and sound play, and
 * after three seconds the game manager shows its mission panel with a failed result.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Joy_Health : MonoBehaviour {

	public int startingHealth = 100;
	public int currentHealth;
	public bool dead;

	public GameObject DamageImage;
	public GameObject healthslider;
    public float flashspeed = 5f;
    public Color flashcolor = new Color (1f,0f,0f,0.1f);
    public bool damaged;

    public Animator anim;
    public GameObject reseteffect;

    public GameObject game_mgr;
    public GameObject interaction_sfx;

    void Awake()
    {
        currentHealth = startingHealth;
        anim = GetComponent<Animator>();
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");

        DamageImage = GameObject.FindGameObjectWithTag("DamageImage");
        healthslider = GameObject.FindGameObjectWithTag("HealthSlider");

    }

	void Update()
    {
        

        // damaged lasts one frame: TakeDamage sets it, this frame shows the flash colour, and
        // later frames fade toward clear; flashspeed 5 at 60 fps moves about 8% of the way per
        // frame.
        if (damaged && DamageImage != null)
        {
            DamageImage.GetComponent<Image>().color = flashcolor;
        }

        else if (DamageImage != null)
        {
            DamageImage.GetComponent<Image>().color = Color.Lerp(DamageImage.GetComponent<Image>().color,
                Color.clear, flashspeed * Time.deltaTime);
        }

        damaged = false;

    }

	
	public void TakeDamage(int amount)
	{
		damaged = true;

		// Damage is ignored once health is at or below zero, so dead and ApplyDeadState fire only
		// once; health can still overshoot, e.g. 5 - 10 = -5.
		if (currentHealth <= 0)
		{
			return;
		}
		
		else 
			currentHealth-= amount;
		healthslider.GetComponent<Slider>().value = currentHealth;

		if (currentHealth <=0) 
		{
			dead = true;
			ApplyDeadState();
		}		
		
    }
    

public void ApplyDeadState()
{
        
        anim.SetTrigger("Dead");
        game_mgr.GetComponent<GamePlaySoundController>().PlayJackDieSound();
        // The coroutine delays the panel so the death animation can play first.
        StartCoroutine(WaitForAnimation());
        }
    
        IEnumerator WaitForAnimation()
        {
            yield return new WaitForSeconds(3);

            if (game_mgr != null)
            {
                game_mgr.GetComponent<GamePlayFlowController>().ActivateMsnPassPanel(100, false);
               }
        }
    
        
    public void ResetHealth()
	{
		currentHealth = startingHealth;
		healthslider.GetComponent<Slider>().value = currentHealth;
		interaction_sfx.GetComponent<Interaction_Sfx_Controller>().PlayObjComp();
	}

	public void Update_Health_On_Collectible(int amount)
	{
			// Adds the amount only when below maximum, then clamps; 90 + 25 gives 115, which is
			// cut back to 100.
			if (currentHealth < startingHealth)
			{
				currentHealth += amount;
			}

			if (currentHealth >= startingHealth)
			{
				currentHealth = startingHealth;
			}

			healthslider.GetComponent<Slider>().value = currentHealth;
		}
}
