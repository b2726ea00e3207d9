/*
 * Lets the joy-tagged player switch into an anti-air mode and fire hitscan shots at helicopters.
 * Entering this object's trigger swaps the common interaction button for the anti-air button and
 * shows a popup, and leaving swaps them back. Pressing AntiAirButton flips switch_cam, which moves
 * rendering to the Missile_Cam camera and disables the player's firing, grenade and third-person
 * components, or restores all of them. While switched, Shoot casts a ray from the aim object on
 * the Shootable layer and damages objects tagged Heli.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class AntiAirGun : MonoBehaviour {

	public  GameObject popup;
	public GameObject aa_aim;
	public GameObject jack;
	public GameObject aim_jack;
	public GameObject muzzle;

	public Ray ray;
	public RaycastHit hit;

	public Camera cam;
	public  Camera main_cam;


	public  GameObject muzzleflash1;
	public  GameObject AA_firepoint;
	public float nextfire=0f;
	public float firerate = 0.1f;

    public  bool switch_cam = false;
    public bool Shootfrominspector = false;

    public  GameObject aa_button;
    public GameObject comon_intr_button;
    public GameObject game_mgr;

    private int shootable;

    // Use this for initialization
    void Start () {

        // Each tag lookup overwrites any Inspector value, and a missing tag leaves a null that
        // throws when it is first used.
        jack = GameObject.FindGameObjectWithTag("joy");
        shootable = LayerMask.GetMask("Shootable");
        cam = GameObject.FindGameObjectWithTag("Missile_Cam").GetComponent<Camera>();
        aa_aim = GameObject.FindGameObjectWithTag("AA_aim");
        aim_jack = GameObject.FindGameObjectWithTag("ui_aim");
        AA_firepoint = GameObject.FindGameObjectWithTag("AA_firepoint");
        main_cam = Camera.main;
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");

    }

    // Update is called once per frame
    void Update () {

        if (CrossPlatformInputManager.GetButtonDown("AntiAirButton"))
        {

            // Each press toggles the mode, so the two branches below must stay exact inverses of
            // each other.
            switch_cam = !switch_cam;

            if (switch_cam == true)
            {
                cam.enabled = true;
                main_cam.enabled = false;
                aa_aim.SetActive(true);
                aim_jack.SetActive(false);
                jack.GetComponent<jack_fire_control>().enabled = false;
                jack.GetComponent<Jack_Grenade_Thrower>().enabled = false;
                jack.GetComponent<ThirdPersonCharacter>().enabled = false;
                jack.GetComponent<ThirdPersonUserControl>().enabled = false;


            }


            else
            {
                main_cam.enabled = true;
                aa_aim.SetActive(false);
                aim_jack.SetActive(true);
                jack.GetComponent<jack_fire_control>().enabled = true;
                jack.GetComponent<Jack_Grenade_Thrower>().enabled = true;
                jack.GetComponent<ThirdPersonCharacter>().enabled = true;
                jack.GetComponent<ThirdPersonUserControl>().enabled = true;
                cam.enabled = false;

            }




        }
        

        // GetButtonDown is required, so holding Shoot fires only once per press.
        if (switch_cam == true && CrossPlatformInputManager.GetButtonDown("Shoot"))
        {

            // With firerate 0.1 and a shot at time 5.0, the next press counts only after time 5.1.
            if (Time.time > nextfire)
            {
                nextfire = Time.time + firerate;
                GameObject muzzleflash = Instantiate(muzzle, AA_firepoint.transform.position, AA_firepoint.transform.rotation);
                game_mgr.GetComponent<GamePlaySoundController>().PlayAntiAirGunSound();
                ray.origin = aa_aim.transform.position;
                ray.direction = aa_aim.transform.forward;
                // The ray has no length limit but only sees the Shootable layer, so colliders on
                // other layers neither block it nor count as hits.
                if (Physics.Raycast(ray, out hit,float.PositiveInfinity,shootable))
                {
                    if (hit.collider.gameObject.tag == "Heli")
                    {

                        hit.collider.gameObject.GetComponent<heli_health>().ApplyDamage(10);
                    }


                }

                // The flash is spawned for every accepted shot, hit or miss, and removed after 0.2
                // seconds.
                Destroy(muzzleflash, 0.2f);

            }




        }



    }


    public void OnTriggerEnter(Collider hit)
    {


        if (hit.gameObject.CompareTag("joy"))
        {
            comon_intr_button.SetActive(false);
            aa_button.SetActive(true);
            popup.SetActive(true);

        }



    }


    void OnTriggerExit(Collider hit)
    {


        if (hit.gameObject.CompareTag("joy"))
        {

            aa_button.SetActive(false);
            comon_intr_button.SetActive(true);
            popup.SetActive(false);

        }


    }







}
