/*
 * Drives the player character from cross-platform input. Update checks how close the player is to
 * the anti-air gun and latches bomb presses; FixedUpdate then sets animator flags and fires
 * camera-ray shots while bullets remain and the player is grounded. It also triggers the grenade
 * animation and, while mounted on the gun, fires at Heli on its own cooldown. LateUpdate saves the
 * camera pose once when the player mounts and steers the camera toward the helicopter, using the
 * helidir vector that FixedUpdate computes. Shots spend bullets through jack_inventory_mgr, damage
 * tagged targets and add score through Joy_Score; death reported by Joy_Health sets GameOver,
 * which stops the on-foot handling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Joy_Controller_old : MonoBehaviour 
{
	public float terminalrotationspeed = 5.0f;
	private float hinput;
	private float vinput;
	private Vector3 movement;
	public Transform camT;
	private Vector3 rotdir;
	private float touchx;
	private float touchy;
	private float h_1;
	private float v_1;
	private float totx;
	private float v_cum;
	private float speed = 10.0f;
	private float jumpspeed = 1000f;
	public Animator anim;
	private Vector3 movedir;
	private Vector3 movedir_prev;
	/// <summary>
	/// Not read by any method shown here.
	/// </summary>
	private Vector2 touchOrigin = -Vector2.one;
	private bool walk;
	private bool run;
	private bool isFalling;
	private Vector3 desiredpos;
	private Vector3 dir;
	private Vector3 helidir;
	private bool jumppp;
	/// <summary>
	/// Cleared by jump and set again by OnCollisionStay, so shooting needs the body to be touching
	/// something.
	/// </summary>
	private bool IsGrounded = true;
	public float rotationspeed = 4.0f;
	public GameObject bulletspawnpoint;
	public GameObject bulletprefab;
	public GameObject bombprefab;
	public GameObject particlesystem1;

	public GameObject Heli;
	public GameObject antiairexplosion;

	public Text PopUptext;
	
	
	/// <summary>
	/// Seconds between camera-ray shots; with 0.05 the limit is about 20 per second, and no more
	/// than one shot per FixedUpdate step.
	/// </summary>
	public float firerate = 0.05f;
	/// <summary>
	/// Cooldown for anti-air shots; 0.3 gives roughly three shots per second while Shoot is held.
	/// </summary>
	public float fireratea = 0.3f;
	public float bombfirerate = 1f;
	private int bulletcount;

	public bool shoot;
	public bool bombshoot;
	private bool bombdown;

	public AudioSource audiosource;

	//Nexthit values for Guns
	public float nextfire;
	public float nextfirea;
	public float nextbombfire;

	//StandardShoot
	public Ray shootray;
	public float rayrange = 100f;
	public RaycastHit shoothit;
	public int damagepershot = 10;
	/// <summary>
	/// Bit mask built from the "Shootable" layer in Awake; raycasts ignore colliders on any other
	/// layer.
	/// </summary>
	private int shootablemask;

	public bool GameOver;
	public bool IsRunning;
	public bool Ismoving;
	public bool IsHurt;

	public AudioClip fireclip;
	public AudioClip jumpclip;
	public AudioClip outofammo;

	public Vector3 Fire_Dir = Vector3.zero;

    public bool IsOnAntiAirGun;
	public Camera cam;
	public Quaternion antiairotation;
	public AudioClip Antiairsound;
	/// <summary>
	/// Captured once in Awake; the zoom aims 10 degrees below it and each on-foot FixedUpdate
	/// restores it.
	/// </summary>
	public float Orig_field_of_view;
	public Quaternion last_cam_rot;
	public Vector3 last_cam_pos;
	/// <summary>
	/// Set by the first mounted LateUpdate so the saved camera pose is not overwritten by later
	/// mounted frames.
	/// </summary>
	public bool lastcamsaved; 
	public GameObject antiairgun;
	public GameObject PopUpContainer;

	public GameObject Firepoint;
	public GameObject bulletpoint;
	public Camera maincam;
	public GameObject ui_im;
	public float forcefor;
	public float forceup;
	public GameObject bulletshot;
	public GameObject bulletimpact;
	public float roughness;
	public float magnitude;
	public float fadein;
	public float fadeout;
	public float hitobjectsforce;

	
	/// <summary>
	/// Needs Camera.main and an Animator and AudioSource on this object; the popup starts hidden
	/// until Look_For_Anti_Air_Gun finds the gun within range.
	/// </summary>
	private void Awake()
	{
		anim = GetComponent<Animator>();
		camT = Camera.main.transform;
		movedir_prev = transform.position;
		audiosource = GetComponent<AudioSource>();
		shootablemask = LayerMask.GetMask("Shootable");
		GameOver = false;
		cam = Camera.main;
		Orig_field_of_view = cam.fieldOfView;
		PopUpContainer.SetActive(false);
	}
	
	
	private void Update()
	{
		Look_For_Anti_Air_Gun();
		// GetButtonDown is true only during the rendered frame of the press, which may have no
		// FixedUpdate, so the press is held in bombdown until FixedUpdate consumes it.
		if (CrossPlatformInputManager.GetButtonDown("Bomb1"))
			bombdown = true;
	}
	
	private void FixedUpdate()
	{
		if(CrossPlatformInputManager.GetButton("Quit"))
        {
        	Application.Quit();
        }
        	

        if(!IsOnAntiAirGun)
		{
		// Undoes any anti-air zoom as soon as the player is off the gun.
		cam.fieldOfView = Orig_field_of_view;

        // The GameOver check makes the death handling run once; after that the on-foot block below
        // is skipped.
        if (GetComponent<Joy_Health>().dead && !GameOver)
		{
			Apply_Dead_State();
		}											

		if (!GameOver)

		{
			// Flags are reset and pushed to the animator every step, so each animation stays on
			// only while its input is still present in the current step.
			shoot = false;
			bombshoot = false;

			IsRunning = false;
			IsHurt = false;

			//Bool section

			anim.SetBool ("IsHurt", IsHurt);
			anim.SetBool ("shoot", shoot);
			anim.SetBool ("IsRunning", IsRunning);
			anim.SetBool("bombshoot", bombshoot);


			float xAxisValue = CrossPlatformInputManager.GetAxis ("Horizontal_1");
			float zAxisValue = CrossPlatformInputManager.GetAxis ("Vertical_1");

			Vector3 raypos = maincam.ViewportToWorldPoint(new Vector3(0.5f,0.5f,0f));

            // Any non-zero movement axis counts as running; the axes themselves move nothing in
            // this method.
            if (xAxisValue != 0.0f || zAxisValue != 0.0f)
            {
                if (!IsRunning)
                {
                    IsRunning = true;
                    anim.SetBool("IsRunning", IsRunning);
                }
            }
				
			if (CrossPlatformInputManager.GetButton("Shoot") && !shoot && IsGrounded)
			{
				// With bullets left, the shoot animation plays on every step the button is held,
				// but a ray is fired only once Time.time passes nextfire; the fire clip starts
				// only when nothing is playing, so it is not restarted on each shot.
				if (GetComponent<jack_inventory_mgr>().Bullets > 0)
				{
					shoot = true;
					anim.SetBool ("shoot", shoot);
					if (Time.time > nextfire)
					{
						nextfire = Time.time + firerate;
						Fire_Cam_Ray();

						if (!audiosource.isPlaying)
						{
							audiosource.clip = fireclip;
							audiosource.volume = 0.1f;
							audiosource.Play();
						}
					}
				}

				else if (!audiosource.isPlaying)
				{
					audiosource.clip = outofammo;
					audiosource.volume = 0.5f;
					audiosource.Play();
				}
			}

			
			if (bombdown)
			{
				// This branch only fires the "Grenade" trigger and starts the cooldown; with
				// bombfirerate 1, presses within one second of the last throw are ignored.
				if (GetComponent<jack_inventory_mgr>().Grenades > 0)
				{
					if (Time.time > nextbombfire)
					{
						anim.SetTrigger("Grenade"); 
						nextbombfire = Time.time + bombfirerate;
					}
				}

				else if (!audiosource.isPlaying)
				{
					audiosource.clip = outofammo;
					audiosource.volume = 0.5f;
					audiosource.Play();
				}
			}

		}

		}

        else if (Heli != null)
        {
            helidir = Heli.transform.position - cam.transform.position;

            if (CrossPlatformInputManager.GetButton("Shoot") && Time.time > nextfirea)
            {
                nextfirea = Time.time + fireratea;
                FireAntiAirGun();

            }
        }
        // Clears the latched press whether or not it was used, so a press cannot carry into a
        // later step.
        bombdown = false;
	}


	/// <summary>
	/// Runs after Update, so the camera pose saved here comes from the frame the player mounts,
	/// before any zoom or turn has been applied.
	/// </summary>
	void LateUpdate()
	{
		if(IsOnAntiAirGun)
		{
			if(!lastcamsaved)
			{
				last_cam_rot = cam.transform.rotation;
				last_cam_pos = cam.transform.position;
				lastcamsaved = true;
			}
			AntiAirgunView();
			
		}
	}


	public void	Look_For_Anti_Air_Gun()

	{
		// Within 4 units the "Press A" prompt is shown; outside that range it is hidden on every
		// frame.
		if(Vector3.Distance(antiairgun.transform.position, this.transform.position) < 4.0f)
        {
            PopUpContainer.SetActive(true);
            PopUptext.text = "Press A";
        }

        else
        {
            PopUpContainer.SetActive(false);
        }


        // Mounting and dismounting both need the player within 1 unit of the gun, and a single
        // "Walk" press flips IsOnAntiAirGun one way only.
        if(Vector3.Distance(antiairgun.transform.position, this.transform.position) < 1.0f)			
		{
            if (!IsOnAntiAirGun && CrossPlatformInputManager.GetButtonDown("Walk"))
		    {
			    IsOnAntiAirGun = true;
		    }

            else if (IsOnAntiAirGun && CrossPlatformInputManager.GetButtonDown("Walk"))
            {
                IsOnAntiAirGun = false;
            }
        }
	}





	public void AntiAirgunView ()
	{
		// Lerp by Time.deltaTime closes part of the gap each frame; at 60 fps with a field of view
		// of 60, the first step moves about 10/60 ≈ 0.17 degrees toward 50.
		float zoomTarget = Orig_field_of_view - 10;
		cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, zoomTarget, Time.deltaTime);
		antiairotation = Quaternion.LookRotation(helidir);
		// The factor deltaTime*50 is about 0.83 at 60 fps, so the camera nearly snaps to the
		// helicopter; Slerp clamps anything above 1.
		cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, antiairotation, Time.deltaTime * 50);
	}



	public void FireAntiAirGun ()
	{
		audiosource.clip = Antiairsound;
		audiosource.Play();

		// The explosion is placed at a world offset of (0, -3, 10) from the helicopter and removed
		// after half a second; each shot deals 10 damage to heli_health.
		GameObject antihit = Instantiate(antiairexplosion, Heli.transform.position + new Vector3(0f,-3f,10f), Heli.transform.rotation);
		Destroy(antihit, 0.5f);
		Heli.GetComponent<heli_health>().ApplyDamage(10);
	}

	

	public void move()
	{
		dir = Vector3.zero; 
		dir = transform.forward;
		desiredpos = transform.position + dir.normalized * speed * Time.deltaTime;
	}




	public void Turning(float h, float v)
	{
		// totx accumulates every h passed in, so the target yaw is the running sum times
		// rotationspeed; ten calls with h = 1 and a speed of 4 aim at 40 degrees, which Lerp eases
		// toward.
		totx = totx + h;
		Quaternion target = Quaternion.Euler (0, totx * rotationspeed, 0);
		transform.rotation = Quaternion.Lerp (transform.rotation, target, 10f * Time.deltaTime);
	}

	public void Turning2 (float h, float v)
	{
		// Faces along the input direction in the x-z plane, e.g. h = 0 and v = 1 gives atan2 = 90
		// degrees of yaw.
		transform.eulerAngles = new Vector3 (0f, Mathf.Atan2(v, h) * Mathf.Rad2Deg, 0f);
	}

	/// <summary>
	/// Any contact at all counts as ground and ends the jump animation.
	/// </summary>
	void OnCollisionStay()
	{
		anim.SetBool ("jump", false);
		IsGrounded = true;
	}

	private void jump()
	{
		Vector3 jumpdir = transform.forward + new Vector3(0f, 2f, 0f);
		jumpdir = jumpdir.normalized * 6f;
		jumpdir.y = 4f;
		// The animator's jump flag takes the grounded state before it is cleared, so a jump while
		// airborne sets the flag to false.
		anim.SetBool ("jump", IsGrounded);
		IsGrounded = false;
	}

	private void Fire()
		{
		GameObject bulletobj = Instantiate(bulletprefab, Firepoint.transform.position, Firepoint.transform.rotation);
		Fire_Dir = bulletpoint.transform.position - this.transform.position;
		GameObject bulletImpact = Instantiate(particlesystem1, Firepoint.transform.position, this.transform.rotation);
		bulletImpact.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		bulletprefab.GetComponent<bulletscript>().ShootBullet(Fire_Dir, bulletobj.GetComponent<Rigidbody>());
		GetComponent<jack_inventory_mgr>().Update_Bullets_On_Fire(1);
			
			shootray.origin = this.transform.position;
			shootray.direction = Fire_Dir;
			if (Physics.Raycast (shootray, out shoothit, rayrange, shootablemask))
			{
				
				if(shoothit.collider.gameObject.tag == "turret" && shoothit.collider.gameObject != null)
				{
					shoothit.collider.GetComponent<TurretHealth>().ApplyDamage(2.0f);
					GetComponent<Joy_Score>().Score_Up(200);
				}

				// Soldiers hit by this ray take damage only when their transform lies within 10
				// units on both x and z; turrets have no such range check.
				if (shoothit.transform.position.z - this.transform.position.z <= 10f)
				{
					if (shoothit.transform.position.z - this.transform.position.z >= -10f)
					{
						if (shoothit.transform.position.x - this.transform.position.x <= 10f)
						{
							if (shoothit.transform.position.x - this.transform.position.x >= -10f)
							{
								if (shoothit.collider.gameObject.tag == "soldier")
								{
									shoothit.collider.GetComponent<Enemy_Health>().TakeDamage(damagepershot, shoothit.point);
									shoothit.collider.GetComponent<Animator>().SetTrigger("Hurt");
									GetComponent<Joy_Score>().Score_Up(100);
								}
							}
						}
					}
				}

			}
		Destroy(bulletImpact, 0.2f);
	}



	//Fire via camera viewpoint raycast
	private void Fire_Cam_Ray()
	{
		GameObject bulletImpact = Instantiate(particlesystem1, Firepoint.transform.position, this.transform.rotation);
		bulletImpact.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		GameObject bulletobjcam = Instantiate(bulletshot, Firepoint.transform.position, Quaternion.identity);
		GetComponent<jack_inventory_mgr>().Update_Bullets_On_Fire(1);

        // Casts from the camera through the screen position of the crosshair object ui_im, with
        // unlimited range, limited to the Shootable layer.
        Ray camray = maincam.ScreenPointToRay(ui_im.transform.position);
        Debug.DrawRay(camray.origin, camray.direction*100.0f, Color.red);
        // The visible bullet travels along the ray's direction; a bullet is spent even when the
        // ray hits nothing.
        bulletobjcam.GetComponent<ShotBehavior>().ShotInDir(camray.direction);

        if (Physics.Raycast (camray, out shoothit, Mathf.Infinity, shootablemask))
		{	

			//if the object is classified as hitobjects
			if(shoothit.collider.gameObject.tag == "hitobjects")
			{
				Rigidbody hitobj = shoothit.collider.GetComponent<Rigidbody>();
				if (hitobj != null)
				{
					// Pushes loose props along the shot direction at the exact hit point, so they
					// can spin as well as slide.
					hitobj.AddForceAtPosition(hitobjectsforce*camray.direction, shoothit.point);
				}

			}

            if (shoothit.collider.gameObject.tag == "cube1" && shoothit.collider.gameObject != null)
            {
                Debug.Log("cube1");
            }


            if (shoothit.collider.gameObject.tag == "cube2" && shoothit.collider.gameObject != null)
            {
                Debug.Log("cube2");
            }

			// A turret hit deals 2 damage and adds 200 score; a soldier hit below deals
			// damagepershot, plays "Hurt" and adds 100.
			if(shoothit.collider.gameObject.tag == "turret" && shoothit.collider.gameObject != null)
			{
				shoothit.collider.GetComponent<TurretHealth>().ApplyDamage(2.0f);
				GetComponent<Joy_Score>().Score_Up(200);
			}

			//If the object is classified as soldier
			if(shoothit.collider.gameObject.tag == "soldier")
			{
				shoothit.collider.GetComponent<Enemy_Health>().TakeDamage(damagepershot, shoothit.point);
				shoothit.collider.GetComponent<Animator>().SetTrigger("Hurt"); 
				GetComponent<Joy_Score>().Score_Up(100);
			}


		}


		Destroy(bulletImpact, 0.2f);
		Destroy(bulletobjcam, 1f);
	}




	private void Fire_Bomb()
	{
		Instantiate(bombprefab, transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.Euler(90,0,0));
		GetComponent<jack_inventory_mgr>().Update_Grenades_On_Fire(1);	
	}

	/// <summary>
	/// Removing the collider and rigidbody stops further physics contact; GameOver stops
	/// FixedUpdate from calling this again.
	/// </summary>
	private void Apply_Dead_State()

	{
		if (GetComponent<Joy_Health>().dead == true)
		{
			Destroy(GetComponent<BoxCollider>());
			Destroy(GetComponent<Rigidbody>());
			GetComponent<Animator>().SetTrigger("Dead");
			GameOver = true;
		}
	}
}
