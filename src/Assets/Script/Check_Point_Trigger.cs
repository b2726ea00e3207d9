/*
 * A trigger volume that asks the game manager's Check_Point_Tracer to advance to checkpoint 2 when
 * the "joy" object enters it.
 */
using UnityEngine;

public class Check_Point_Trigger : MonoBehaviour {

    public GameObject game_mgr;

    void Start()
    {
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
    }
    void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "joy")
        {
            game_mgr.GetComponent<Check_Point_Tracer>().UpdateCheckPoint(2);
        }
    }
}
