using UnityEngine;

//sets the velocity of a bullet in the direction it is shot
public class bulletscript : MonoBehaviour
{
    public GameObject player; 
    public GameObject enemyobj; 
    public Rigidbody buletbody;
    public Vector3 direction;
    // Start is called before the first frame update
    void Start()
    {
        buletbody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    void OnCollisionEnter(Collision collision)
    {
        
    }

    /// <summary>
    /// Uses the body passed in, not the buletbody field.
    /// </summary>
    public void ShootBullet(Vector3 dir,Rigidbody buletbody)
    {
     
        // Speed is always 10 whatever the length of dir; a zero dir gives zero velocity.
        buletbody.velocity = dir.normalized * 10f;
       
    }
}
