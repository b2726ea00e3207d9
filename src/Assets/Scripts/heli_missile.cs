using UnityEngine;

public class heli_missile : MonoBehaviour
{
    public GameObject jack;
    public GameObject explosion;

    public Rigidbody missilebody;
    public float radius;
    public AudioSource source;

    public bool exploded;
    // Start is called before the first frame update
    void Start()
    {
        missilebody = GetComponent<Rigidbody>();
        jack = GameObject.FindGameObjectWithTag("joy");
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Uses its arguments, not the fields of the same names. The velocity is set once to 50 units
    /// per second in a straight line, with no later steering.
    /// </summary>
    public void Fire(GameObject jack, Rigidbody missilebody, Transform mT)
    {

        Vector3 trajectory = jack.transform.position - missilebody.position; //calculate trajectory from heli to jack
        trajectory.Normalize();
        mT.rotation = Quaternion.LookRotation(trajectory); //look at jack
        missilebody.velocity = trajectory * 50;//move missile toward jack

    }

    void OnTriggerEnter(Collider hit) 
    {
        // Only the first trigger contact explodes and deals damage. The missile object itself is
        // not destroyed here.
        if (!exploded) //if missile not exploded by triggering on jacks collider create explosion effect
        {
            GameObject explosioneffect = Instantiate(explosion, transform.position, transform.rotation);
            Destroy(explosioneffect, 2f);

            Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius);

            foreach (var hitcollider in hitColliders)
            {
                if (hitcollider.tag == "joy")
                {
                    // Each collider tagged "joy" inside the radius deals 50 damage. Two such
                    // colliders on the target would give 100. Joy_Health must be on the same
                    // object as the collider.
                    hitcollider.GetComponent<Joy_Health>().TakeDamage(50); //apply damage of 50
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
