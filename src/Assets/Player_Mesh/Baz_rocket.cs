/*
 * Once ShotInDir is called, this rocket flies in a straight line at force units per second. On its
 * first collision with anything not tagged joy, it plays a bomb sound, spawns an explosion and
 * applies a kill or damage chosen by the struck object's tag. It then destroys itself three
 * seconds later.
 */
using UnityEngine;

public class Baz_rocket : MonoBehaviour {
   
    public float force = 10;
    public float exp_force = 10;
    public float radius = 4;
    public bool exploded = false;
    public GameObject explosion;
    public GameObject game_mgr;
    public bool move = false;
    public  Vector3 direction;

    // Use this for initialization
    void Start () {

        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
	}
	
	// Update is called once per frame
	void Update () {

        if (move)
        {
            // direction is not normalized here, so speed scales with its length; a unit vector at
            // force 10 moves 10 units per second.
            transform.position += direction * Time.deltaTime * force;
        }
		
	}
	
	/// <summary>
	/// Points mT at Aim and sets the body's velocity along this object's forward axis at force
	/// speed.
	/// </summary>
	public void Fire(Vector3 Aim,Rigidbody missilebody, Transform mT){

        Vector3 varDir = (Aim-missilebody.position);
        varDir.Normalize ();

        mT.rotation = Quaternion.LookRotation (varDir);
        missilebody.velocity = transform.forward * force;

    }

    public void ShotInDir(Vector3 dir)
    {

        move = true;

        transform.rotation = Quaternion.LookRotation(dir);
        direction = dir;


    }


    void OnCollisionEnter(Collision coll)
    {


        // exploded stops any later collision during the three-second wait from exploding again,
        // and contacts with the player are ignored.
        if (exploded == false && coll.gameObject.tag != "joy")
        {
            game_mgr.GetComponent<GamePlaySoundController>().PlayBombSound();
            GameObject Exp;
            Exp = Instantiate(explosion, this.transform.position, this.transform.rotation);
            Destroy(Exp, 2);


            if (coll.gameObject.tag == "soldier")
            {

                coll.gameObject.GetComponent<Enemy_Health>().ApplyDeadState();
            }

            if (coll.gameObject.tag == "Psoldier")
            {
                coll.gameObject.GetComponent <Enemy_Health_1>().ApplyDeadState();
                 
            }


            if (coll.gameObject.tag == "Vehicles")
            {

                coll.gameObject.GetComponent<Combat_Vehicle_Health>().ApplyDamage(100, Vector3.zero);

            }

            if (coll.gameObject.tag == "SciFi_Rocket")
            {

                coll.gameObject.GetComponent<rocket_launcher>().ApplyDamage_Rlauncher(50);

            }

            if (coll.gameObject.tag == "Heli")
            {

                coll.gameObject.GetComponent<heli_health>().ApplyDamage(30);

            }






            exploded = true;

        }

        else
        {

            return;
        }


        Destroy(this.gameObject,3);
    }



    
}
