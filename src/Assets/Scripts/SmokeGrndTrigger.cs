/*
 * When the object tagged "joy" enters this trigger, reports objective 5 and a SmokeGrenade pickup
 * to the tagged game manager. It then deactivates itself, so the pickup counts once.
 */
using UnityEngine;

public class SmokeGrndTrigger : MonoBehaviour
{
    public GameObject game_mgr;

    private void Start()
    {
        game_mgr=GameObject.FindGameObjectWithTag("Game_manager");
    }
    private void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "joy")
        {
            game_mgr.GetComponent<Objecive_Mgr>().Update_Obj_Status(5, 0);
            game_mgr.GetComponent<Collecible_Game_Manager>().Update_Collectibles("SmokeGrenade");
            gameObject.SetActive(false);
        }
    }
}
