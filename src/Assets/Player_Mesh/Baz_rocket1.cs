/*
 * Once ShotInDir is called, this rocket moves straight along its direction and explodes once,
 * either on entering any trigger or on falling below y = -30. Either way it tells Game_Manaer to
 * toggle the main camera and spawns an explosion. A trigger blast also sweeps a sphere of radius
 * units and kills or damages each tagged object inside it. The object destroys itself 14 seconds
 * after Start regardless.
 */
using UnityEngine;

public class Baz_rocket1 : MonoBehaviour {

    public float force = 10;
    public float exp_force = 10;
    public float radius = 4;
    public bool exploded = false;
    public GameObject explosion;
    public bool move = false;
    public Vector3 direction;
    public GameObject game_manager;

    private Vector3 desired_position;

    void Start()
    {
        game_manager = GameObject.FindGameObjectWithTag("Game_manager");
        Destroy(this.gameObject, 14f);

    }

    // Update is called once per frame
    void Update()
    {

        if (move)
        {
            desired_position = transform.position + direction * Time.deltaTime * force;
            // Lerp with t = 1.0 returns desired_position unchanged, so each frame is a direct step
            // of direction times force times deltaTime.
            transform.position = Vector3.Lerp(transform.position, desired_position, 1.0f);
        }


        if (exploded == false)
        {

            // Covers a rocket that never enters a trigger: below -30 it still toggles the camera
            // and explodes. exploded is set first so this runs only once.
            if (transform.position.y < -30)
            {

                game_manager.GetComponent<Game_Manaer>().toggle_main_cam();
                exploded = true;

                GameObject Exp;
                Exp = Instantiate(explosion, this.transform.position, this.transform.rotation);
                Destroy(Exp, 2);
                Destroy(this.gameObject, 3);
            }
        }

    }

    public void Fire(Vector3 Aim, Rigidbody missilebody, Transform mT)
    {

        Vector3 varDir = (Aim - missilebody.position);
        varDir.Normalize();

        mT.rotation = Quaternion.LookRotation(varDir);
        missilebody.velocity = transform.forward * force;

    }

    public void ShotInDir(Vector3 dir)
    {

        move = true;

        transform.rotation = Quaternion.LookRotation(dir);
        direction = dir;


    }

  
    /// <summary>
    /// This overload takes no Collider, so contact with any trigger detonates the rocket; exploded
    /// makes later contacts return early.
    /// </summary>
    void OnTriggerEnter()
    {

        if (exploded == false)
        {
            game_manager.GetComponent<Game_Manaer>().toggle_main_cam();
            game_manager.GetComponent<GamePlaySoundController>().PlayBombSound();
            GameObject Exp;

            Exp = Instantiate(explosion, this.transform.position, this.transform.rotation);
            Destroy(Exp, 2);

            // Each collider within radius is checked against every tag, so an object with several
            // colliders in range is hit once per collider.
            Collider[] overlaps = Physics.OverlapSphere(transform.position, radius);
            foreach (Collider overlap in overlaps)
            {

                if (overlap.tag == "soldier")
                {
                    overlap.gameObject.GetComponent<Enemy_Health>().ApplyDeadState();
                }

                if (overlap.tag == "Psoldier")
                {
                    overlap.gameObject.GetComponent<Enemy_Health_1>().ApplyDeadState();
                }

                if (overlap.tag == "Vehicles")
                {

                    overlap.gameObject.GetComponent<Combat_Vehicle_Health>().ApplyDamage(100, Vector3.zero);

                }

                if (overlap.tag == "Heli")
                {
                    overlap.gameObject.GetComponent<heli_health>().ApplyDamage(50);

                }

                if (overlap.tag == "SciFi_Rocket")
                {

                    overlap.gameObject.GetComponent<rocket_launcher>().ApplyDamage_Rlauncher(100);

                }


                if (overlap.tag == "SciFi_Rocket_1")
                {

                    overlap.gameObject.GetComponent<rocket_launcher>().ApplyDamage_Rlauncher(100);

                }



            }
            exploded = true;

        }

        else
        {

            return;
        }

    }



}
