/*
 * Marks a zone where the player can use a laser designator. On entry, if the game manager's
 * LaserDesignator flag is set, it shows the scope, hides the model, aim and player collider
 * object, zooms the player's camera to 20 FOV and opens the "Designator" interaction. Without the
 * flag, it only shows a hint. On exit it undoes all of this and restores the saved FOV.
 */
using UnityEngine;

public class Designator_Trigger : MonoBehaviour {

    public GameObject SniperScope;
    public GameObject Jhonny_handsome;
    public GameObject Aim;
    public GameObject game_mgr;
    public GameObject jack;
    public GameObject jack_collider;
    /// <summary>
    /// Stores the camera FOV from before zooming. It stays at 40 until the first zoom saves a real
    /// value.
    /// </summary>
    private float field_of_view = 40.0f;

	// Use this for initialization
	void Start () {
        game_mgr = GameObject.FindGameObjectWithTag("Game_manager");
        jack = GameObject.FindGameObjectWithTag("joy");
	}
	void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "joy")
        {
            if (game_mgr.GetComponent<Collecible_Game_Manager>().LaserDesignator)
            {
                SniperScope.SetActive(true);
                Jhonny_handsome.SetActive(false);
                Aim.SetActive(false);
                jack_collider.SetActive(false);
                field_of_view = jack.GetComponentInChildren<Camera>().fieldOfView;
                jack.GetComponentInChildren<Camera>().fieldOfView = 20.0f;
                game_mgr.GetComponent<Game_Manaer>().Activate_Interaction("Designator");
            }
            else
            {
                game_mgr.GetComponent<Instruction_Controller>().Instruct_Jack("Find a Designator Soldier");
            }
        }
    }
    /// <summary>
    /// Exit restores even when entry did not zoom. The camera then gets whatever was last saved (40
    /// before any zoom).
    /// </summary>
    void OnTriggerExit(Collider hit)
    {
        if (hit.gameObject.tag == "joy")
        {
            SniperScope.SetActive(false);
            Jhonny_handsome.SetActive(true);
            Aim.SetActive(true);
            jack_collider.SetActive(true);
            jack.GetComponentInChildren<Camera>().fieldOfView = field_of_view;
            game_mgr.GetComponent<Game_Manaer>().Deactivate_Interaction();
        }
    }
}
