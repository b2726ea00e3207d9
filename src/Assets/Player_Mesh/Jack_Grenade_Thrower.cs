/*
 * Throws a grenade copy each time the virtual Bomb button goes down and the inventory allows it,
 * then reports the throw to the inventory. SwitchToSmokeGrenade throws the smoke copy with no
 * inventory check. Both throws take the throw point's position and this object's facing.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Jack_Grenade_Thrower : MonoBehaviour {

    public GameObject grenade;
    public GameObject smoke_grenade;
    public GameObject throwpoint;
    public float throwforce = 10f;
    public float throwup = 5f;
    public Animator anim;
    public jack_inventory_mgr inventory;

    void Start () {

        // Start replaces any anim and inventory set in the inspector with the components on this
        // same object. Update needs both to be present.
        anim = GetComponent<Animator>();
        inventory = GetComponent<jack_inventory_mgr>();
    }

    void Update () {

        if (CrossPlatformInputManager.GetButtonDown("Bomb"))
        {
            if (inventory.CanFireGrenades())
            {
                anim.SetTrigger("Bomb");
                Throw_Grenade(grenade);
                inventory.Update_GrenadesFire();
            }
        }
    }

    public void SwitchToSmokeGrenade()
    {
        Throw_Grenade(smoke_grenade);
    }

    void Throw_Grenade(GameObject prefab)
    {
        GameObject grenadeobj = Instantiate(prefab, throwpoint.transform.position, throwpoint.transform.rotation);
        // The launch speed is throwforce along jack's forward plus throwup straight up. Facing +z,
        // that gives (0, 5, 10).
        grenadeobj.GetComponent<Rigidbody>().velocity = transform.forward * throwforce + Vector3.up * throwup;
        // The copy is destroyed 5 seconds after it is thrown, whatever it has hit.
        Destroy(grenadeobj, 5);
    }
}
