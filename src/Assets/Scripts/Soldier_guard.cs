using UnityEngine;

public class Soldier_guard : MonoBehaviour
{
    //variables for shooting at jack when he comes close
    public GameObject capsule;
    public GameObject game_mgr;
    public float distance;
    private int friendly;
    private float nextfire;
    public Ray enemyray;
    public RaycastHit hit;
    public Vector3 firedir;
    public float firerate = 0.3f;
    public float rayrange;
  
    public float detection_var;

    public bool Isshooting;
    public Animator animator;
    public Transform fire_point;
    public GameObject FireParticleSystem;
    Quaternion Original_rotation;

//difficulty is used to set the detection distance and damage of jacks bullets

    public int jack_damage_variable;
    public int difficulty;
    // Start is called before the first frame update
    void Start()
    {

        animator = GetComponent<Animator>();
        // A bit mask, so the raycast below can only hit colliders on the Friendly layer.
        friendly = LayerMask.GetMask("Friendly");
        Original_rotation = transform.rotation;

      
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");

        //set jacks damage variable with difficulty
        difficulty = game_mgr.GetComponent<GamePlay_Parameters>().GetDifficultyLevel();
        // Range and detection distance are kept equal, so anything close enough to trigger firing
        // is also within the ray's reach.
        switch (difficulty)
        {
            case 0:
                rayrange = 10f;
                detection_var = 10f;
                // Integer division: 20/10 gives 2, 50/10 gives 5, and 100/10 gives 10 damage per
                // hit.
                jack_damage_variable = 20/10;
                break;
            case 1:
                rayrange = 30f;
                detection_var = 30f;
                jack_damage_variable = 50/10;
                break;
            case 2:
                rayrange = 50f;
                detection_var = 50f;
                jack_damage_variable = 100/10;
                break;
            // Unknown difficulty values fall back to the easiest settings.
            default:
                rayrange = 10f;
                detection_var = 10f;
                jack_damage_variable = 20/10;
                break;

        }
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(capsule.transform.position, transform.position); //distance of jacks capsule to soldier
        if (distance <= detection_var) // if within detect by soldier
        {
            //soldier  shoots
            Isshooting = true;
            Fire();

        }
        else
        {
            Isshooting = false;
            // Snaps back to the starting facing as soon as the capsule leaves detection range.
            transform.rotation = Original_rotation;
        }

        
        animator.SetBool("Isshooting", Isshooting);
    }
    void Fire()
    {
        transform.LookAt(capsule.transform.position); //look at jacks capsule while shooting
        // Keeps only the yaw, so a capsule above or below the soldier does not tilt him.
        transform.rotation = Quaternion.Euler(0f, transform.rotation.eulerAngles.y, 0f); //make sure soldier doesnt pitch or roll while shooting by setting x and z rotation to zero
        //fire one shot every firerate seconds
        if (Time.time > nextfire)
        {
            
            // nextfire starts at 0, so the first shot is immediate. After that, with firerate 0.3,
            // the soldier fires at most about three shots a second.
            nextfire = Time.time + firerate;
            
            GameObject muzzleflash = Instantiate(FireParticleSystem, fire_point.transform.position, fire_point.transform.rotation);// instatiate muzzle particle of soldier
            firedir = capsule.transform.position - transform.position;
            enemyray.origin = fire_point.transform.position;
            enemyray.direction = firedir;
            if (Physics.Raycast(enemyray.origin, firedir,out hit, rayrange, friendly)) //detect shots to jacks colliders
            {
                if (hit.collider.gameObject != null)
                {                    
                    if (hit.collider.gameObject.tag == "joycollider") //if you hit jacks colliders
                    {
                        
                              // GetComponentInParent also checks the hit object itself, so
                              // Joy_Health may sit on it or any parent.
                              hit.collider.gameObject.GetComponentInParent<Joy_Health>().TakeDamage(jack_damage_variable);//based on difficulty let him take damages

                    }
                }
            }
            // The lifetime matches the default firerate, so at most about one flash per soldier
            // exists at a time.
            Destroy(muzzleflash, 0.3f);// remove muzzle particle to reduce memory utilization

        }
    }
}
