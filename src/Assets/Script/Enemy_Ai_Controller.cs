/*
 * Drives an enemy soldier on the NavMesh, choosing its behaviour each frame by its distance to
 * capsule. Beyond the detection range it patrols the waypoints in a loop. Between 10 units and
 * that range it chases. Within 10 units it stops 7 units away, faces the target and fires raycast
 * shots. Start sets the detection range and damage from the difficulty level (0, 1 or 2; any other
 * value acts like 0). The animator's IsShooting and IsChasing flags mirror the state. ApplyDead
 * halts the agent, and OnEnable revives it.
 */
using UnityEngine;

public class Enemy_Ai_Controller : MonoBehaviour
{

    public NavMeshAgent agent;             // Reference to the NavMeshAgent.
    public GameObject capsule;    
    public float distance;
    public float var_detection;
    public Transform[] points;             // Stores all the waypoint Transforms that are set in the Inspector.
    private int destpoint = 0;             // Stores the index of the waypoint for the agent to go to.

    public bool Reset;

    private int friendly;
    private float nextfire;
    /// <summary>
    /// The minimum time between shots in seconds, so at most about three shots per second.
    /// </summary>
    private float firerate=0.3f;

    public Ray enemyray;
    public RaycastHit hit;
    public Vector3 firedir;
    public float rayrange;

    public bool Isshooting;
    public bool IsChasing;
    public Animator animator;

    public Transform fire_point;
    public GameObject FireParticleSystem;
    public GameObject game_mgr;
    public int difficulty;

    public bool Isdead;
    public int damage_var;
    void Awake()
    {
        Reset = false;
        agent = GetComponent<NavMeshAgent>();
        // With auto braking off, the agent does not slow down near each waypoint, so the patrol
        // keeps moving.
        agent.autoBraking = false;
        Isdead = false;
    }
    void Start()
    {
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
        difficulty = game_mgr.GetComponent<GamePlay_Parameters>().GetDifficultyLevel();

        switch (difficulty)
        {
			case 0:var_detection=20.0f;
				damage_var=2;
				break;
			case 1:var_detection=30.0f;
				damage_var=5;
				break;
			case 2:var_detection=50.0f;
				damage_var=10;
				break;
            default:
				var_detection=20.0f;
				damage_var=2;
				break;
        }
        animator = GetComponent<Animator>();
        // Shots can only hit colliders on the "Friendly" layer.
        friendly = LayerMask.GetMask("Friendly");
        GotoNextPoint();
    }

    void GotoNextPoint()
    {
        // Returns if no points have been set up
        if (points.Length == 0)
        {
            return;
        }

        // Set the agent to go to the currently selected destination.
        agent.SetDestination(points[destpoint].position);

        // Choose the next point in the array as the destination,
        // cycling to the start if necessary.
        destpoint = (destpoint + 1) % points.Length;
    }

    void Update()
    {
        if (Isdead == false)
        {
            distance = Vector3.Distance(capsule.transform.position, this.transform.position);
            // Both range tests are strict. At exactly var_detection, with a detection range above
            // 10, no branch runs and the flags keep last frame's values.
            if (distance > var_detection)
            {
                // Stopping distance goes back to 0 so the patrol reaches its waypoints. Chase
                // leaves it unchanged, so it keeps whatever was last set.
                agent.stoppingDistance = 0.0f;
                Isshooting = false;
                IsChasing = false;
                Patrol();
            }
            // With difficulty 0 the chase band is 10–20 units. A detection range of 10 or less
            // would skip chasing.
            if (distance < var_detection && distance > 10.0f)
            {
                Isshooting = false;
                IsChasing = true;
                Chase();
            }
            if (distance <= 10.0f)
            {
                agent.stoppingDistance = 7.0f;
                Isshooting = true;
                IsChasing = false;
                Fire();
            }
            animator.SetBool("IsShooting", Isshooting);
            animator.SetBool("IsChasing", IsChasing);
        }
        if (Isdead == true)
        {
            // While dead, the agent is told to stop every frame.
            agent.Stop();
        }
    }

    void Patrol()
    {
        // Moves to the next waypoint once the path is computed and the agent is within 0.5 units
        // of the current one.
        if (!agent.pathPending && agent.remainingDistance < 0.5f)
        {
            GotoNextPoint();
        }
    }
    void Chase()
            {
                agent.SetDestination(capsule.transform.position);
            }
            void Fire()
    {
        this.transform.LookAt(capsule.transform.position);
        // Limits the fire rate: a shot at time 2.0 sets nextfire to 2.3, and nothing fires before
        // then.
        if (Time.time > nextfire)
        {

            GameObject muzzleflash = Instantiate(FireParticleSystem, fire_point.transform.position, fire_point.transform.rotation);
            nextfire = Time.time + firerate;
            // The ray starts at the body, not the fire point, and is limited to rayrange.
            firedir = capsule.transform.position - this.transform.position;
            enemyray.origin = this.transform.position;
            enemyray.direction = firedir;
            if (Physics.Raycast(enemyray, out hit, rayrange, friendly))
            {
                if (hit.collider.gameObject != null)
                {
                    if (hit.collider.gameObject.tag == "joy")
                    {
                        // The hit object must carry Joy_Health.
                        hit.collider.gameObject.GetComponent<Joy_Health>().TakeDamage(damage_var);
                    }
                }
            }
            Destroy(muzzleflash, 0.3f);
        }
    }
    public void ApplyDead()
    {
        Isdead = true;
    }
    /// <summary>
    /// Clears the dead state and re-enables this component, so a pooled enemy resumes when shown
    /// again.
    /// </summary>
    void OnEnable()
    {
        Isdead = false;
        GetComponent<Enemy_Ai_Controller>().enabled = true;
    }
}
