using UnityEngine;

public class TurretHealth : MonoBehaviour
{
    public float maxhealth = 100f;
    public float currenthealth;
    public bool turret_dead;

    void Start()
    {
        currenthealth = maxhealth; //set turret health to max health initially
    }

    public void ApplyDamage(float damage) //jack's shot hits the turret
    {
        if (currenthealth > 0)
        {
            currenthealth -= damage; //reduce health by the damage taken
        }
        if (currenthealth <= 0 && !turret_dead)
        {
            turret_dead = true; //turret is dead
            Destroy(gameObject);
        }
    }
}
