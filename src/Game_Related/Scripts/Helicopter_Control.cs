/*
 * Drives an enemy gunship. It wakes when the player comes within ActivationDistance, then each
 * frame it faces the player, fires a missile every firerate seconds, climbs 10 units above
 * heli_origin and sways between the heli_left and heli_rite markers. When heli_health reports it
 * dead, Heli_Crash awards score, reports objective 6,2, enables the extraction point and escape
 * helicopter, and animates a spinning fall that ends in an explosion and deactivation. Activation
 * also swaps the background music to the helicopter clip, once.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class Helicopter_Control: MonoBehaviour
{
    public AudioSource HelicopterSound;
    public heli_health health;

    public Animator heli_anim;
    public GameObject heli_origin;
    public GameObject heli_left;
    public GameObject heli_rite;
    private bool moveleft=true;
    private bool moveright;
    private bool moveup = true;
    public GameObject jack;
    /// <summary>
    /// Seconds between missiles; nextfire starts at 0, so the first missile launches on the first
    /// active frame.
    /// </summary>
    private float firerate = 10;
    private float nextfire;
    private Vector3 currentpos;
    private Vector3 movevector;
    private Vector3 moveupvector;
    public Vector3 movevectora;
    public Quaternion rot;
    private float y;
    private float x;

    public GameObject missile;
    public GameObject helifirepoint;
    public GameObject smoke;
    public GameObject crashexplosion;
    public AudioClip crashexplosionsound;

    public float ActivationDistance;
    public bool HeliActivated;
    public GameObject game_mgr;
    public GameObject ExtractionPoint;
    public GameObject Esc_Heli;
    public GameObject BG_Music;
    public AudioSource bgsource;
    public AudioClip Heliclip;
    public AudioClip bgMusic;
    public bool crashed;
    private bool crashexploded;

    public bool soundplayed;


  
    // Use this for initialization
    void Start()
    {

        heli_anim = GetComponent<Animator>();
        health = GetComponent<heli_health>();
        HelicopterSound = GetComponent<AudioSource>();
        heli_anim.SetBool("Rotation", true);
       
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
        transform.position = heli_origin.transform.position;
       
        // Per-frame offsets: 0.2 sideways and 0.1 climb, plus a 0.8 drop used as the crash lerp
        // target.
        movevector = new Vector3(0.2f, 0, 0);
        moveupvector = new Vector3(0, 0.1f, 0);
        movevectora = new Vector3(0, -0.8f, 0);
        bgsource = BG_Music.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Activation is latched: once set, moving away does not switch it off.
        if (Vector3.Distance(jack.transform.position, transform.position) <= ActivationDistance) SetHeliActivation();
        if(HeliActivated)
        {
            if (!health.Heli_dead)
            {
                Rotate_towards_jack();

                if (Time.time > nextfire)
                {
                    nextfire = Time.time + firerate;
                    fire_towards_jack();
                }
                if (moveup)
                    move_up();

                // Sideways movement begins only after the climb ends, and each step runs only
                // while its position and direction-flag conditions both hold.
                if ((transform.position.x <= heli_left.transform.position.x) && moveleft && !moveright && !moveup)
                {
                    left_move();
                }
                else if ((transform.position.x >= heli_rite.transform.position.x) && !moveleft && moveright && !moveup)
                {
                    right_move();
                }
            }
            else
            {

                Heli_Crash();

            }
        }
    }
    void Heli_Crash()
    {
        if(!crashed)
        {
            game_mgr.GetComponent<Game_Manaer>().ScoreUpdate(1000);
            game_mgr.GetComponent<Game_Manaer>().Generate_instant_score(1000);
            game_mgr.GetComponent<Objecive_Mgr>().Update_Obj_Status(6, 2);
            GameObject newexplosion;
            GameObject newexplosion1;
            newexplosion = Instantiate(smoke, transform.position + new Vector3(0, 1, 0), transform.rotation);
            newexplosion1 = Instantiate(smoke, transform.position + new Vector3(0, 1, 5), transform.rotation);
            Destroy(newexplosion, 2f);
            Destroy(newexplosion1, 2f);
            crashed = true;
            ExtractionPoint.SetActive(true);
            Esc_Heli.SetActive(true);
        }
        
        // Lerps toward a point 0.8 lower with t = 2·deltaTime, so at deltaTime 0.02 it drops 0.032
        // per frame; the yaw target grows by 5 degrees every frame.
        transform.position = Vector3.Lerp(transform.position, transform.position + movevectora, Time.deltaTime * 2);
        y = y + 5f;
        rot = Quaternion.Euler(10f, y, 0f);
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 2);
        // Below y 5 the explosion spawns once, guarded by crashexploded. The crash sound plays
        // only if the source is idle, and the object is disabled 4 s later.
        if (transform.position.y < 5 && !crashexploded)
        {
            if (!HelicopterSound.isPlaying && !soundplayed)
            {
                HelicopterSound.volume = 1;
                HelicopterSound.clip = crashexplosionsound;
                HelicopterSound.Play();
                soundplayed = true;
            }
            GameObject newexplosion;
            newexplosion = Instantiate(crashexplosion, transform.position, transform.rotation);
            Destroy(newexplosion, 2);
            StartCoroutine(Deactivate());
            crashexploded = true;
        }
    }

    public IEnumerator Deactivate()
    {
        yield return new WaitForSeconds(4f);
        gameObject.SetActive(false);
    }

    void move_up()
    {
        transform.position = transform.position + moveupvector;
        // Climbs 0.1 per frame, so starting from heli_origin it takes about 100 frames to reach 10
        // units.
        if(transform.position.y-heli_origin.transform.position.y>=10)
        {
            moveup = false;
        }
       

    }
    void Rotate_towards_jack()
    {
      transform.rotation=  Quaternion.LookRotation(jack.transform.position - transform.position);
    }
    void fire_towards_jack()
    {
        // Spawns 1 unit below the fire point. Fire is called on the component of the missile
        // prefab asset, with the new instance's Rigidbody and Transform passed in.
        GameObject missileobj = Instantiate(missile, helifirepoint.transform.position+new Vector3(0,-1,0), helifirepoint.transform.rotation);
        missile.GetComponent<heli_missile>().Fire(jack,missileobj.GetComponent<Rigidbody>(), missileobj.transform);
        missileobj.GetComponent<AudioSource>().Play();
        
    }
    public IEnumerator DelayShoot()
    {
        yield return new WaitForSeconds(2f);
    }

    void left_move()
    {
        currentpos = transform.position;
        // Vector3.Lerp clamps t to 1, so the step is 0.2·min(1, 50·deltaTime), e.g. 0.1 at
        // deltaTime 0.01; the direction flags flip once x reaches heli_left.
        transform.position = Vector3.Lerp(transform.position, transform.position + movevector, Time.deltaTime * 50);
        if (transform.position.x >= heli_left.transform.position.x)
        {
            moveleft = false;
            moveright = true;
        }
    }
    void right_move()
    {
        currentpos = transform.position;
        transform.position = Vector3.Lerp(transform.position, transform.position - movevector, Time.deltaTime * 50);
        if (transform.position.x <= heli_rite.transform.position.x)
        {
            moveleft = true;
            moveright = false;
        }
    }
    /// <summary>
    /// Guarded so the music swap happens only on the first activation.
    /// </summary>
    public void SetHeliActivation()
    {
        if (!HeliActivated)
        {
            HeliActivated = true;
            bgsource.clip = Heliclip;
            bgsource.Play();
        }
       
    }
    public bool IsHeliActive()
    {
        
        return HeliActivated;
    }

}
