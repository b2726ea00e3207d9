/*
 * Selects the player's active weapon, sets its range and damage, and handles firing. Awake
 * activates the weapon index stored in GameDataHolder, if that object exists. Update sends Shoot
 * either to repeated hitscan fire for any index other than 4 or to a bazooka shot for index 4.
 * Each shot turns jack toward Aim, and a second later it marks the rotation for reset, which
 * Update applies once neither normal firing nor a bazooka shot is pending. The rocket itself is
 * spawned by the public Instantiate_Rocket, not by Fire_Bazooka.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class jack_fire_control : MonoBehaviour {

	public GameObject[] weapons;
	public int weaponindex=0;
	public int currentweaponindex;
	public Animator anim;
	public int shootable;
	public Ray ray;
	public RaycastHit hit;
	public GameObject Aim;
	public GameObject muzzle;
	public GameObject firepoint;
	public float nextfire=0f;
	public float firerate = 0.1f;
     public GameObject jack;
     public Quaternion rot = new Quaternion(0,0,0,0);
     private  bool rot_disturbed = false;
     public Vector3 lastpoint;
     public GameObject bombpoint;
     private bool shooting =false;
     public float rotationspeed = 10f;
     public  bool shoot_bazooka = false;
     private Vector3 Dir_Bazooka;
     public GameObject Baz_firepoint;
     public GameObject Raypoint;
     public GameObject Baz_rocket;
     public float  Force_rocket = 100;
     public  bool ShootFrominspector =false;
     public GameObject game_mgr;
     public GameObject gamedataholder;
     public int soldier_damage_var =10;
	public int others_damage_var = 5;
	public float shootrange_var =  20f;

	/// <summary>
	/// The stored index is used as is, so it must fall within weapons; only that weapon is
	/// activated here, and the others keep their scene state.
	/// </summary>
	void Awake(){

		game_mgr = GameObject.FindGameObjectWithTag ("Game_manager");
		gamedataholder = GameObject.FindGameObjectWithTag ("GameDataHolder");

		if(gamedataholder!=null)
			weaponindex = gamedataholder.GetComponent<GameDataHolder>().SelectedWeaponIndex;
		
		weapons[weaponindex].gameObject.SetActive(true);
		Set_Jack_Weapon_Parameters (weaponindex);




	}

	/// <summary>
	/// Maps a weapon index to range, soldier damage and other damage. Index 4 keeps whatever values
	/// were set before, and any unlisted index falls back to 20, 10 and 5.
	/// </summary>
	public  void Set_Jack_Weapon_Parameters(int windex)
	{

		switch (windex) {
		
		case 0:
			shootrange_var = 20f;
			soldier_damage_var = 10;
			others_damage_var = 5;

			break;

		case 1:
			shootrange_var = 30f;
			soldier_damage_var = 20;
			others_damage_var = 10;

			break;

		case 2:
			shootrange_var = 50f;
			soldier_damage_var = 30;
			others_damage_var = 20;

			break;

		case 3:
			shootrange_var = 100f;
			soldier_damage_var = 50;
			others_damage_var = 50;

			break;

		case 4:
			break;

		default:
			shootrange_var = 20f;
			soldier_damage_var = 10;
			others_damage_var = 5;

			break;
		}


	}


	void Start()
	{

		anim = GetComponent<Animator> ();
		shootable = LayerMask.GetMask ("Shootable");


	}



	void Update()
	{

		if (CrossPlatformInputManager.GetButtonDown ("weapons")) {

			SwitchWeapon ();
		}
	

		// The bazooka fires once per press and sets shoot_bazooka, which blocks the rotation reset
		// until RevertRotationForBazooka clears it.
		if (CrossPlatformInputManager.GetButtonDown ("Shoot") && weaponindex == 4) 
		{
			
			anim.SetTrigger ("shoot_baz");
            shoot_bazooka = true;
            Fire_Bazooka(); 
		}
		
		
		if (CrossPlatformInputManager.GetButton ("Shoot")) {

			if (weaponindex != 4)   // for other weapons except bazooka
			{
				if (GetComponent<jack_inventory_mgr> ().CanFireBullets ()) {

					// Skips the frame of the press, which the GetButtonDown block below handles.
					// From the next frame on, holding Shoot fires every firerate seconds, for
					// example every 0.1 s by default.
					if (Time.time > nextfire && !CrossPlatformInputManager.GetButtonDown ("Shoot")) {
						shooting= true;

						                  
						game_mgr.GetComponent<GamePlaySoundController>().PlayGunSound(true,weaponindex);

						anim.SetBool ("Shooting", shooting);
						rot = jack.transform.rotation;
						nextfire = Time.time + firerate;
						Fire ();
						GetComponent<jack_inventory_mgr> ().Update_BulletsFire ();
					}


				
				} else {
					shooting = false;

					anim.SetBool ("Shooting", shooting);

					game_mgr.GetComponent<Instruction_Controller>().Instruct_Jack("Bullets Finished Soldier");

				}
			}

		} else {

			shooting = false;

			anim.SetBool ("Shooting", shooting);

		}

		// rot_disturbed becomes true one second after a shot, and the reset to zero local rotation
		// waits until neither normal firing nor a bazooka shot is active.
		if (rot_disturbed && (!shooting) && (!shoot_bazooka)) {

			rot_disturbed = false;
			jack.transform.localRotation = Quaternion.Euler (0, 0, 0);
		}

		// Handles the first frame of a press, so a tap fires at once if the fire-rate wait has
		// passed and ammunition remains.
		if (CrossPlatformInputManager.GetButtonDown ("Shoot") && weaponindex != 4 && Time.time > nextfire) {

			if(GetComponent<jack_inventory_mgr>().CanFireBullets()){

			shooting = true;



            game_mgr.GetComponent<GamePlaySoundController>().PlayGunSound(false, weaponindex);

			anim.SetBool ("Shooting", shooting);
			rot = jack.transform.rotation;
			nextfire = Time.time + firerate;
			Fire ();
				GetComponent<jack_inventory_mgr> ().Update_BulletsFire ();

			}

		
		}



}



	void SwitchWeapon()
	{

		// Cycles through all weapons and wraps with modulo, so with five weapons index 4 goes back
		// to 0. Only the new index stays active.
		weaponindex++;                               // for selecting from various weapons
		weaponindex = weaponindex % (weapons.Length);
		Set_Jack_Weapon_Parameters (weaponindex);
		for (int i = 0; i < weapons.Length; i++) {

			if (i == weaponindex) {

				weapons [i].SetActive (true);

			} else {

				weapons [i].SetActive (false);

			}

		}


	}

	void Fire()				
	{
		GameObject muzzleflash = Instantiate (muzzle,firepoint.transform.position,firepoint.transform.rotation);

		Rotate_To_Fire ();

		// Converting Aim to screen space and back gives a ray from the main camera through the aim
		// point, limited to shootrange_var and the Shootable layer.
		Ray shotRay = Camera.main.ScreenPointToRay (Camera.main.WorldToScreenPoint(this.Aim.transform.position));
		if (Physics.Raycast (shotRay, out hit, shootrange_var,shootable)) {
		

			if (hit.collider.gameObject != null)
			{
				if(hit.collider.gameObject.tag =="soldier")
				{


						// Both soldier tags get a Hurt trigger and soldier damage at the hit
						// point. Vehicles take other damage half a unit above it, and SciFi_Rocket
						// objects take other damage.
						hit.collider.gameObject.GetComponent<Animator>().SetTrigger("Hurt");
					hit.collider.gameObject.GetComponent <Enemy_Health>().ApplyDamage (soldier_damage_var,hit.point);
			
				}
					
				if(hit.collider.gameObject.tag == "Psoldier"){

				
						hit.collider.gameObject.GetComponent<Animator>().SetTrigger("Hurt");
					hit.collider.gameObject.GetComponent <Enemy_Health_1>().ApplyDamage (soldier_damage_var,hit.point);

				}
			
				if(hit.collider.gameObject.tag =="Vehicles")
				{
						hit.collider.gameObject.GetComponent<Combat_Vehicle_Health> ().ApplyDamage (others_damage_var,hit.point+new Vector3(0,0.5f,0));

				}
				if(hit.collider.gameObject.tag == "SciFi_Rocket"){

						hit.collider.gameObject.GetComponent<rocket_launcher>().ApplyDamage_Rlauncher(others_damage_var);

				}



			}


		}

		Destroy (muzzleflash, 0.2f);


}

	void Fire_Bazooka()
	{

     Rotate_To_Fire ();

	}

	/// <summary>
	/// Spawns the rocket at Baz_firepoint and sends it along the camera ray through Aim's screen
	/// position, not along the launcher's facing.
	/// </summary>
	public void Instantiate_Rocket()
	{

        game_mgr.GetComponent<GamePlaySoundController>().PlayAirStrikeSound();

        GameObject Rocket;
		Rocket = Instantiate(this.Baz_rocket,Baz_firepoint.transform.position,Quaternion.identity);
		Ray r = Camera.main.ScreenPointToRay (Camera.main.WorldToScreenPoint(this.Aim.transform.position));
     
		
		Rocket.GetComponent<Baz_rocket>().ShotInDir(r.direction);

       
	}


	/// <summary>
	/// Turns jack to face Aim, reduces this object's rotation to yaw only, and starts the
	/// one-second coroutine that later allows the rotation reset in Update.
	/// </summary>
	void Rotate_To_Fire()
	{

        jack.transform.LookAt(Aim.transform.position);
        transform.rotation = Quaternion.Euler (0, transform.rotation.eulerAngles.y, 0);
		StartCoroutine ("WaitforRotationRevert");

	}

	public IEnumerator WaitforRotationRevert()
	{
		yield return new WaitForSeconds (1f);
		this.rot_disturbed = true;

	}

	public  void   RevertRotationForBazooka()
	{

		this.shoot_bazooka = false;	
	}




	public void Deactivate_Current_Weapon()
	{
		weapons [weaponindex].SetActive (false);


	}

	public void  Activate_Current_Weapon()
	{

		weapons [weaponindex].SetActive (true);


	}

	public void Deactivate_And_Activate()
	{

		StartCoroutine ("ActDeactDelay");

	}

	/// <summary>
	/// weaponindex is read again after the three-second wait, so if the weapon is switched in
	/// between, the new weapon is the one shown.
	/// </summary>
	public IEnumerator ActDeactDelay()
	{
		weapons [weaponindex].SetActive (false);
		yield return new WaitForSeconds (3f);
		weapons [weaponindex].SetActive (true);

	}


	/// <summary>
	/// Stores the current index for SwitchToCurrentWeapon to restore; if the player is already on
	/// index 4, then 4 is what gets stored.
	/// </summary>
	public void SwitchToBazooka()
	{ 

		currentweaponindex = weaponindex;
		weapons [weaponindex].SetActive (false);
		weaponindex = 4;
		weapons [weaponindex].SetActive (true);
	}

	public void SwitchToCurrentWeapon()
	{
		weapons [weaponindex].SetActive (false);
		weaponindex = currentweaponindex;
		weapons [weaponindex].SetActive (true);
	}


}
