/*
 * Tracks the player's bullets, magazines, grenades, air strikes and keys, and writes the counts to
 * UI text fields. Callers check the CanFire and CanAirStrike methods before spending ammo through
 * the matching Update fire methods. Firing the last bullet while magazines remain starts a
 * four-second reload coroutine and sets the Animator's Reload trigger. Pickups add magazines,
 * grenades or keys.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class jack_inventory_mgr : MonoBehaviour {

    
    public int Current_Bullets;     
    public int Magzines;
    public int Grenades;
    public int AirStrike;
    public int Keys;
    public int Bullets;

    public Text Tbullet;
    public Text TGrenade;
    public Text Tairstrike;

    private void Start() { 
        Current_Bullets = 40;
        Magzines = 5;
        Grenades = 5;
        AirStrike = 3;
	}

    public void Update_BulletsFire() {
        if (Current_Bullets >0) {
            Current_Bullets--;
            // The bullet text shows the loaded count and the spare magazines, for example "39/5".
            Tbullet.text = Current_Bullets.ToString() + "/" + Magzines.ToString();
        }

        if (Current_Bullets <=0) {
            if ( Magzines > 0 ) {
                // With 1 bullet and 5 magazines, firing shows "0/5"; four seconds later the gun
                // holds 40 and the text reads "40/4".
                StartCoroutine("ReloadDelay");
                GetComponent<Animator>().SetTrigger("Reload");
            }
            // With no magazines left, both counts are held at zero and no reload starts.
            if (Magzines <=0 ) {
                Current_Bullets = 0;
                Magzines = 0;
            }                    
        }


    }

    public IEnumerator ReloadDelay() {
        yield return new WaitForSeconds(4);
        Current_Bullets = 40;
        Magzines--;
        Tbullet.text = Current_Bullets.ToString() + "/" + Magzines.ToString();
    }

    public void Update_GrenadesFire() {
        if (Grenades > 0) {
            Grenades--;
            TGrenade.text = Grenades.ToString();
        }
    }

    public void Update_AirStrike_On_Fire() {
        if (AirStrike > 0) {
            AirStrike--;
            Tairstrike.text = AirStrike.ToString();
        }

    }

    public void Update_Bullets_On_Collection() {
        // Each pickup adds two magazines and leaves the loaded bullets unchanged.
        Magzines = Magzines + 2;
        Tbullet.text = Current_Bullets.ToString() + "/" + Magzines.ToString();
    }

    public void Update_Grenades_On_Collection() {
        Grenades++;
        TGrenade.text = Grenades.ToString();
    }
    
    public bool CanFireBullets() {
        if (Current_Bullets > 0) {
            return true; 
        }
        return false;
    }

    public bool CanFireGrenades() {
        if (Grenades > 0) {
            return true;
        }
        return false;
    }
     
    public bool CanAirStrike () {
        if (AirStrike > 0) {
            return true;
        }
        return false;     
    }
    public void Update_Keys_On_Collection() {
        Keys++;
    }

    public void Update_Bullets_On_Fire(int bullets) {
    }

    public void Update_Grenades_On_Fire(int grenades) {
    }

    public void PlayReloadSoundAnim() {
        // Reaches the sound controller through the game manager held by jack_fire_control on this
        // same object.
        GetComponent<jack_fire_control>().game_mgr.GetComponent<GamePlaySoundController>().PlayReloadSound();
    }
   
}
