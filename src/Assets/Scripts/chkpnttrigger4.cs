/*
 * Reports checkpoint 5 to the tagged game manager's Check_Point_Tracer each time the "joy"-tagged
 * object enters this trigger, including re-entries.
 */
using UnityEngine;

public class chkpnttrigger4 : MonoBehaviour
{
    public GameObject game_mgr;
    private void Start()
    {
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
    }

    private void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "joy")
        {
            game_mgr.GetComponent<Check_Point_Tracer>().UpdateCheckPoint(5);
        }
    }
}
