/*
 * Drives a player character from cross-platform input: each physics step reads movement, jump,
 * shoot and grenade buttons, sets animator flags, and fires hitscan shots or spawns grenades,
 * while a second mode lets the player mount a nearby anti-air gun and shoot a helicopter. Update
 * checks the distance to the gun and toggles IsOnAntiAirGun. FixedUpdate branches on that flag,
 * computing helidir in gun mode, and LateUpdate uses helidir to zoom and turn the main camera
 * toward the helicopter. Ammo counts live in jack_inventory_mgr and death comes from Joy_Health.
 * Once GameOver is set, the on-foot input block stops running.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Joy_Controller : MonoBehaviour {
    public Rigidbody rbody;
    float speed = 10f;
    float jumpspeed = 1000f;
    float hinput, vinput;
    public float terminalrotationspeed = 5f;
    Vector3 movement;
    public Transform camT;   
    Vector2 touchOrigin = -Vector2.one;   
    Vector3 rotdir;
    float touchx, touchy;
    /// <summary>
    /// Set by any collision contact in OnCollisionStay; jumping and shooting require it, grenades
    /// do not.
    /// </summary>
    bool IsGrounded = true;
    float h_1, v_1;
    /// <summary>
    /// Running sum of the horizontal input fed to Turning; the target yaw is this sum times
    /// rotationspeed.
    /// </summary>
    float totx, v_cum;
    public float rotationspeed = 4f;
    public Animator anim;
    Vector3 movedir, movedir_prev;
    bool walk, run, isFalling;
    Vector3 desiredpos;
    Vector3 dir;
    /// <summary>
    /// Vector from the camera to the helicopter, written in FixedUpdate and read by AntiAirgunView
    /// in LateUpdate.
    /// </summary>
    Vector3 helidir;
    bool jumppp;

    public Transform bulletspawnpoint;
    public GameObject bulletprefab;
    public GameObject bombprefab;
    public GameObject particlesystem1;
    public GameObject Heli;
    public GameObject antiairexplosion;
    public Text PopUptext;

    /// <summary>
    /// Minimum seconds between on-foot shots, so 0.15 allows about 6.7 shots per second; fireratea
    /// does the same for the anti-air gun and bombfirerate for grenades.
    /// </summary>
    public float firerate = 0.15f;
    public float fireratea = 0.3f;
    public float bombfirerate = 1f;
    public float rayrange = 100f;
    public int damagepershot = 10;
    public bool shoot;
    public bool bombshoot;

    public AudioSource audiosource;

    int bulletcount;

    /// <summary>
    /// Time.time before which the next shot of each kind is refused; each is pushed forward by its
    /// rate when a shot fires.
    /// </summary>
    public float nextfire;
    public float nextfirea;
    public float nextbombfire;
    public Ray shootray;
    public RaycastHit shoothit;
    int shootablemask;

 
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
    /// Captured in Awake, restored every physics step while off the gun, and used as the base for
    /// the gun's zoom.
    /// </summary>
    public float Orig_field_of_view;
    public Quaternion last_cam_rot;
    public Vector3 last_cam_pos;
    public bool lastcamsaved;

    public GameObject antiairgun;

    public GameObject PopUpContainer;
    public GameObject Aim;
    public GameObject Firepoint;
    public GameObject bulletpoint;

    public Camera maincam;

    public LineRenderer laser;

    private void Awake () {
        anim = GetComponent<Animator> ();
        camT = Camera.main.transform;

        movedir_prev = transform.position;
        // The offset is in world axes, so the spawn point sits 0.6 up and 0.5 along world z
        // whichever way the player faces.
        bulletspawnpoint.position = transform.position + new Vector3(0, 0.6f, 0.5f);
        audiosource = GetComponent<AudioSource> ();
        shootablemask = LayerMask.GetMask ("Shootable");
        GameOver = false;
        cam = Camera.main;
        Orig_field_of_view = cam.fieldOfView;
        PopUpContainer.SetActive(false);
        laser = GetComponent<LineRenderer>();
    }

    void Update () {
        // Runs in Update because GetButtonDown is true for one frame only, and a physics step
        // could miss that frame.
        Look_For_Anti_Air_Gun();
    }

    void FixedUpdate () {

        if (CrossPlatformInputManager.GetButton("Quit"))
        {
            Application.Quit();
        }

        // Gun mode skips the whole on-foot branch, including the death check.
        if (IsOnAntiAirGun == false)
        {
            cam.fieldOfView = Orig_field_of_view;

            // The GameOver test makes the death handling run only once.
            if (GetComponent<Joy_Health>().dead == true && GameOver == false)
            {
                Apply_Dead_State();
            }

            if (GameOver == false)
            {

                // Clearing the flags every step means the animator shows shooting or running only
                // while the input is held; it also makes the shoot == false and bombshoot == false
                // tests below always pass.
                shoot = false;
                bombshoot = false;
                IsRunning = false;
                IsHurt = false;
                anim.SetBool("IsHurt", IsHurt);
                anim.SetBool("shoot", shoot);
                anim.SetBool("IsRunning", IsRunning);
                anim.SetBool("bombshoot", bombshoot);

                float h = CrossPlatformInputManager.GetAxis("Horizontal_1");
                float v = CrossPlatformInputManager.GetAxis("Vertical_1");

                // Any nonzero axis counts as running; the axes do not move or turn the player in
                // this method.
                if (h != 0 || v != 0)
                {
                    if (IsRunning != true)
                    {
                        IsRunning = true;
                        anim.SetBool("IsRunning", IsRunning);
                    }
                }

                if (CrossPlatformInputManager.GetButton("Jump") && IsGrounded == true)
                {
                    // A sound is only started when none is playing, so holding a button does not
                    // restart the clip every step.
                    if (audiosource.isPlaying == false)
                    {
                        audiosource.clip = jumpclip;
                        audiosource.volume = 0.5f;
                        audiosource.Play();
                    }
                    jump();
                }

                if (CrossPlatformInputManager.GetButton("Shoot") && shoot == false && IsGrounded == true)
                {
                    if (GetComponent<jack_inventory_mgr>().Bullets > 0)
                    {
                        shoot = true;
                        anim.SetBool("shoot", shoot);
                        // The animation flag is set whenever the button is held with ammo, but a
                        // shot fires only once Time.time passes nextfire; with firerate 0.15, a
                        // shot at 2.00 blocks the next one until after 2.15.
                        if (Time.time > nextfire)
                        {
                            nextfire = Time.time + firerate;

                            Fire();



                            if (audiosource.isPlaying == false)
                            {
                                audiosource.clip = fireclip;
                                audiosource.volume = 0.1f;
                                audiosource.Play();
                            }

                        }
                    }
                    else
                    {
                        if (audiosource.isPlaying == false)
                        {
                            audiosource.clip = outofammo;
                            audiosource.volume = 0.5f;
                            audiosource.Play();
                        }

                    }

                }

                // Unlike shooting, throwing a grenade does not check IsGrounded.
                if (CrossPlatformInputManager.GetButton("Bomb") && bombshoot == false)
                {
                    if (GetComponent<jack_inventory_mgr>().Grenades > 0)
                    {
                        bombshoot = true;
                        anim.SetBool("bombshoot", bombshoot);
                        if (Time.time > nextbombfire)
                        {
                            nextbombfire = Time.time + bombfirerate;

                            Fire_Bomb();

                        }
                    }
                    else
                    {
                        if (audiosource.isPlaying == false)
                        {
                            audiosource.clip = outofammo;
                            audiosource.volume = 0.5f;
                            audiosource.Play();
                        }

                    }

                }
            }

        }
        else if (Heli != null)
        {

            helidir = Heli.transform.position - cam.transform.position;

            // With fireratea 0.3, holding Shoot fires at most about 3.3 times per second.
            if (CrossPlatformInputManager.GetButton("Shoot") &&  Time.time > nextfirea)
            {


                nextfirea = Time.time + fireratea;

                FireAntiAirGun();
            }


        }
        
    }

    private void LateUpdate()
    {
        if (IsOnAntiAirGun == true)
        {
            // The camera pose is stored only on the first frame in gun mode, guarded by
            // lastcamsaved.
            if (lastcamsaved == false)
            {
                last_cam_rot = cam.transform.rotation;
                last_cam_pos = cam.transform.position;

                lastcamsaved = true;
            }


            // Runs in LateUpdate so the zoom and aim are applied after this frame's Update calls.
            AntiAirgunView();
           
        }

    }

    public void Look_For_Anti_Air_Gun()
    {
        // There are two radii: the prompt shows within 4 units, and the toggle below needs 1 unit.
        if (Vector3.Distance(antiairgun.transform.position, transform.position) < 4)
        {
            PopUpContainer.SetActive(true);
            PopUptext.text = "Press A";
        }
        else
            PopUpContainer.SetActive(false);


        if (Vector3.Distance(antiairgun.transform.position, transform.position) < 1)
        {
            // The branches are exclusive, so a single press of Walk either enters or leaves the
            // gun, never both.
            if (IsOnAntiAirGun == false && CrossPlatformInputManager.GetButtonDown("Walk"))
            {
                
                IsOnAntiAirGun = true;

            }

            else if (IsOnAntiAirGun == true && CrossPlatformInputManager.GetButtonDown("Walk"))
            {
                

                IsOnAntiAirGun = false;
            }

        }

    }

    public void AntiAirgunView()
    {

        // With an original field of view of 60, the target is 50; each frame closes a
        // Time.deltaTime fraction of the remaining gap, about 2 percent at 0.02 seconds per frame.
        float endfieldofview = Orig_field_of_view - 10;

        cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, endfieldofview, Time.deltaTime);
        antiairotation = Quaternion.LookRotation(helidir);

        // The blend factor is deltaTime times 50, so at 60 fps it is about 0.83; at 50 fps or
        // slower it reaches 1, Slerp clamps it, and the camera snaps onto the helicopter.
        cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, antiairotation, Time.deltaTime * 50);
    }

    public void FireAntiAirGun()
    {

        // Assigning the clip and calling Play restarts it even if another sound is playing, unlike
        // the on-foot sounds.
        audiosource.clip = Antiairsound;
        audiosource.Play();

        // No ray is cast, so every shot hits. It spawns an explosion 3 below and 10 along world z
        // from the helicopter and deals 10 damage, at most about 33 damage per second.
        GameObject instantiateexplosion = Instantiate(antiairexplosion, Heli.transform.position + new Vector3(0,-3,10), Heli.transform.rotation);

        Destroy(instantiateexplosion, 0.5f);

        Heli.GetComponent<heli_health>().ApplyDamage(10);
    }

    public void move()
    {
        dir = Vector3.zero;

        dir = transform.forward;

        // The step is speed times deltaTime along the facing direction: 10 × 0.02 gives 0.2 units
        // per physics step.
        desiredpos = transform.position + (dir.normalized * speed * Time.deltaTime);

        rbody.MovePosition(desiredpos);
    }


    public void Turning(float h_2, float v_2)
    {
        // The input accumulates, so ten calls with h_2 = 1 give totx = 10 and, at rotationspeed 4,
        // a target yaw of 40 degrees, which the rotation approaches gradually.
        totx += h_2;

        Quaternion targetrot = Quaternion.Euler(0, totx * rotationspeed, 0);

        transform.rotation = Quaternion.Lerp(transform.rotation, targetrot, 10f * Time.deltaTime);
    }

    public void Turning2(float h, float v)
    {
        // The stick direction maps straight to yaw: h = 1, v = 0 gives 0 degrees; h = 0, v = 1
        // gives 90.
        float angle = Mathf.Atan2(v, h) * Mathf.Rad2Deg;

        transform.eulerAngles = new Vector3(0, angle, 0);
    }

    private void OnCollisionStay()
    {
        // Any contact at all, floor or wall, counts as grounded.
        anim.SetBool("jump", false);
        IsGrounded = true;
    }

    void jump()
    {
    }

    void Fire()
    {
       
        GameObject bulletobj = Instantiate(bulletprefab, Firepoint.transform.position , Quaternion.identity);
        // A viewport z of 0 means zero distance from the camera, so this is the camera's own
        // position; below it serves as the ray origin, not as a direction.
        Fire_Dir = maincam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
        Debug.Log(Fire_Dir);
        GameObject bulletImpact = Instantiate(particlesystem1, Firepoint.transform.position, transform.rotation);
        bulletImpact.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        // ShootBullet is called on the prefab's bulletscript, with the spawned instance's
        // Rigidbody passed in.
        bulletprefab.GetComponent<bulletscript>().ShootBullet(Fire_Dir, bulletobj.GetComponent<Rigidbody>());
        GetComponent<jack_inventory_mgr>().Update_Bullets_On_Fire(1);

        // The hitscan ray runs from the camera along its forward axis for up to rayrange units,
        // independent of the visible bullet.
        if (Physics.Raycast(Fire_Dir, maincam.transform.forward, out shoothit, rayrange))
        {
            
            
            if (shoothit.collider.gameObject.tag == "turret" && shoothit.collider.gameObject != null)
            {
                
                // A turret hit does 2 damage and scores 200, with no distance limit.
                shoothit.collider.GetComponent<TurretHealth>().ApplyDamage(2);
                GetComponent<Joy_Score>().Score_Up(200);
            }

            if (shoothit.collider.gameObject.tag == "cube1" && shoothit.collider.gameObject != null)
            {
                Debug.Log("cube1");
            }

            if (shoothit.collider.gameObject.tag == "cube2" && shoothit.collider.gameObject != null)
            {
                Debug.Log("cube2");
            }

            // Soldiers only take damage inside a 20-by-20 square around the player on x and z:
            // with the player at the origin, a soldier at x = 8, z = -12 fails the z test and is
            // not hurt.
            if (shoothit.transform.position.z - transform.position.z <= 10)
            {
                if (shoothit.transform.position.z - transform.position.z >= -10)
                {
                    if (shoothit.transform.position.x - transform.position.x <= 10)
                    {
                        if (shoothit.transform.position.x - transform.position.x >= -10)
                        {
                            if (shoothit.collider.gameObject.tag == "soldier")
                            {
                                Debug.Log("Soldier hit");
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

    void Fire_Bomb()
    {
        // The grenade spawns 0.5 above the player, pitched 90 degrees, and is destroyed after 5
        // seconds whatever it does.
        GameObject bombobj = Instantiate(bombprefab, transform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(90, 0, 0));

        GetComponent<jack_inventory_mgr>().Update_Grenades_On_Fire(1);

        Destroy(bombobj, 5);
    }

    void Apply_Dead_State()
    {

        if (GetComponent<Joy_Health>().dead == true)
        {
            // Removing the collider and Rigidbody leaves the dead body unaffected by physics.
            Destroy(GetComponent<BoxCollider>());

            Destroy(GetComponent<Rigidbody>());

            GetComponent<Animator>().SetTrigger("Dead");

            // Setting GameOver stops the on-foot input block in FixedUpdate from running again.
            GameOver = true;
        }
    }
}
