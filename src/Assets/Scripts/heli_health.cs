using UnityEngine;

public class heli_health : MonoBehaviour
{
    // Start is called before the first frame update
    public int maxhealth = 100;
    public int currenthealth;
    public bool Heli_dead;
    public GameObject hit_effect_v;
    public GameObject hitpoint;
    public GameObject hiteff;

    void Start()
    {
        currenthealth = maxhealth; //set helicopter health to max health initially
    }

    public void ApplyDamage(int damage) //physics at play collider of jacks bullet with heli collider to trigger application of damages
    {
        // Damage and the hit effect only apply while health is above zero.
        if (currenthealth > 0)
        {
            // Health can go below zero: 10 health and 25 damage gives -15.
            currenthealth -= damage; //reduce health by the damage taken
            hiteff = Instantiate(hit_effect_v, hitpoint.transform.position, hitpoint.transform.rotation);
        }
        if (currenthealth <= 0)
        {
            Heli_dead = true; //heli is dead
        }
        Destroy(hiteff, .5f); 
    }

    void OnEnable()
    {
        // OnEnable runs before Start, and again each time the heli is re-enabled.
        Heli_dead = false;//reset dead flag if heli is not dead initially
    }
}
