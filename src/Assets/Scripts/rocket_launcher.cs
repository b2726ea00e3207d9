/*
 * Runs an enemy rocket turret that can be damaged and destroyed. It fires at the object tagged
 * "joy" when that object comes within a range set by the game manager's difficulty level. Start
 * looks up the game manager and the target, Update allows each shot only on range, cooldown and
 * health, and Launch_Rocket aims and spawns a rocket with a set velocity. Damage that takes health
 * to zero or below awards score, reports an objective chosen by the object's tag, then deactivates
 * the object after three seconds. OnEnable moves it back to its reference point with full health,
 * so the same object can be reused.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class rocket_launcher : MonoBehaviour {

    public GameObject rocket;
    public GameObject firepoint;
    public GameObject jack;
    public GameObject TURRET;
    public GameObject hit_effect_v;
    public GameObject RL_hitpoint;
    public GameObject RL_explosion;

    private Vector3 dir;
    public float fireforce;
    public float time_to_fire;

    public float maxhealth=100f;
    public float currenthealth;
    /// <summary>
    /// Time.time at which the next shot is allowed; it starts at 0, so the first shot fires as soon
    /// as the target is in range.
    /// </summary>
    public float nexfire;
    public float firerate;

    public GameObject game_mgr;
    public Transform reference_point;

    /// <summary>
    /// Detection range in world units, chosen from the difficulty level in Start.
    /// </summary>
    public float detect_var;

    public int difficulty;


    // Use this for initialization
    void Start () {
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
        currenthealth = maxhealth;
        jack = GameObject.FindGameObjectWithTag("joy");
        dir = jack.transform.position - transform.position;

        difficulty = game_mgr.GetComponent<GamePlay_Parameters>().GetDifficultyLevel();

        // Difficulty 1 gives a range of 40; any level outside 0 to 2 falls back to the easiest
        // range of 20.
        switch (difficulty) {
            case 0:
                detect_var = 20f;
                break;
            case 1:
                detect_var = 40f;
                break;
            case 2:
                detect_var = 50f;
                break;
            default:
                detect_var = 20f;
                break;
        }
    }
    
    // Update is called once per frame
    void Update () {

        if (  (Vector3.Distance(jack.transform.position, transform.position) < detect_var) && Time.time > nexfire && currenthealth > 0) {
            // With firerate 2 at Time.time 10, the next shot is blocked until 12.
            nexfire = Time.time + firerate;
            Launch_Rocket();
           
        }

    }

    private void Launch_Rocket() {
        dir = jack.transform.position - transform.position;
        dir.Normalize();
        TURRET.transform.localRotation = Quaternion.LookRotation(-dir);
        GameObject rocketobj = Instantiate(rocket, firepoint.transform.position, Quaternion.identity);
        rocketobj.transform.rotation = Quaternion.LookRotation(dir);
        // The direction is normalized, so the rocket starts toward the target's position at launch
        // with a speed of exactly fireforce.
        rocketobj.GetComponent<Rigidbody>().velocity = dir * fireforce;        
   }

    public void ApplyDamage_Rlauncher(int damage) {
        // This guard makes hits on a dead launcher do nothing, so the death reward runs only once.
        if (currenthealth >0) {
            currenthealth -= damage;
            Instantiate(hit_effect_v, RL_hitpoint.transform.position, RL_hitpoint.transform.rotation);
            if (currenthealth <=0) {
                Apply_Dead_State();
            }


        }
   
    }

    private void Apply_Dead_State() {
        game_mgr.GetComponent<Game_Manaer>().ScoreUpdate(500);
        game_mgr.GetComponent<Game_Manaer>().Generate_instant_score(500);

        switch (gameObject.tag) {
            case "SciFi_Rocket":
                game_mgr.GetComponent<Objecive_Mgr>().Update_Obj_Status(1,2);
                break;
            case "SciFi_Rocket_1":
                game_mgr.GetComponent<Objecive_Mgr>().Update_Obj_Status(4, 2);
                break;
            default:
                break;

        }
        GetComponent<Rigidbody>().AddExplosionForce(700f, transform.position, 20f);
        GetComponent<Rigidbody>().AddTorque(150f, 180f, 150f);
        GameObject expl = Instantiate(RL_explosion, transform.position, transform.rotation);
        // The explosion object is removed after 2 seconds, while the launcher itself is hidden 3
        // seconds after death, giving the pushed body time to tumble.
        Destroy(expl,2f);
        StartCoroutine(Deactivate());

    }

    public IEnumerator Deactivate() {
        yield return new WaitForSeconds(3f);
        gameObject.SetActive(false);
    }

    public void ResetHealth() {
        currenthealth = maxhealth;
    }

    private void OnEnable() {
        // This runs on every enable, including the first one before Start, so reference_point has
        // to be assigned.
        transform.position = reference_point.position;
        transform.rotation = reference_point.rotation;
        ResetHealth();

    }
}
