/*
 * Opens a door interaction on the game manager while the player is inside the trigger, using this
 * object's tag as its name. It closes the interaction when the player leaves.
 */
using UnityEngine;

public class Door_control : MonoBehaviour
{

    public GameObject game_mgr;
    // Use this for initialization
    void Start()
    {
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");

    }
    public void OnTriggerEnter(Collider hit)
    {
        if(hit.gameObject.CompareTag("joy"))
        {
            game_mgr.GetComponent<Game_Manaer>().Activate_Interaction(this.gameObject.tag);

        }
       
    }
    void OnTriggerExit(Collider hit)
    {
        if (hit.gameObject.CompareTag("joy"))
        {
            game_mgr.GetComponent<Game_Manaer>().Deactivate_Interaction();

        }
    }
}
