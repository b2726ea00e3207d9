/*
 * Runs the level's player interactions and shared HUD state. Start reads the selected level from a
 * GameDataHolder (falling back to 1), loads that level's objectives and schedules the help panel.
 * Callers pass a tag to Activate_Interaction, which shows the prompt and stores the target in
 * interacting_object. Pressing the interaction button in Update then dispatches on that object's
 * tag to open doors, plant charges, hack, throw smoke, designate or board the escape helicopter,
 * and reports progress to Objecive_Mgr. Update also handles the air-strike button, which spawns a
 * camera-carrying rocket and switches the view to it. Most finished interactions end in
 * Deactivate_Interaction, which clears the target and re-arms the player's weapon after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Expects Objecive_Mgr, Instruction_Controller, GamePlaySoundController, Collecible_Game_Manager
/// and GamePlayFlowController on the same GameObject, because the methods fetch them with
/// GetComponent on itself and would fail if one were absent.
/// </summary>
public class Game_Manaer : MonoBehaviour {
    public Transform[] InsPoints;
    public GameObject popup_interaction;
    public GameObject boom;
    public GameObject InstructionPopUpPrefab;
    public Text InstructionText;
    public Camera cam1;
    public Camera cam2;
    public GameObject jack;
    public GameObject AntiairGun;

    public GameObject door_panel_1;
    public GameObject cube_stopper_1;
    public GameObject door_panel_2;
    public GameObject cube_stopper_2;
    public GameObject door_panel_3;
    public GameObject cube_stopper_3;
    public GameObject door_panel_4;
    public GameObject cube_stopper_4;
    public GameObject door_panel_5;
    public GameObject cube_stopper_5;
    public Transform jack_new;
    public float Anglewithjack;

    public GameObject Baz_rocket;
    public GameObject Airstrikepoint;
    public GameObject Aim;
    public GameObject gamedataholder;
    /// <summary>
    /// Level used when no GameDataHolder is found in the scene; otherwise Start overwrites it with
    /// the selected index.
    /// </summary>
    public int levelindex = 1;


    public Ray ray;
    public RaycastHit hit;
    /// <summary>
    /// Layer mask for the Shootable layer, built in Start and used to restrict the air-strike
    /// raycast.
    /// </summary>
    int shootable;
   
    public Vector3 dir;
    public Camera cam_missile;
    public Camera cam_main;
    public GameObject cam_anti_air;
    public GameObject ScoreText;

    public GameObject instant_score;
    /// <summary>
    /// firerate is the air-strike cooldown in seconds; nextire is the earliest Time.time at which
    /// the next request is accepted.
    /// </summary>
    public float firerate;
    public float nextire;
   
    /// <summary>
    /// Target of the current interaction prompt, set by Activate_Interaction and cleared by
    /// Deactivate_Interaction; Update reads its tag to choose the action, and Denial_Flying reads
    /// it again after a delay.
    /// </summary>
    public GameObject interacting_object;
    public GameObject C4_Pref;
    public GameObject C4PlantPosition;
    public GameObject IntellMachinePos;
    public GameObject SmokePosition;
    public GameObject T72_1_Position;
    public GameObject T72_2_Position;
    public GameObject T72_3_Position;
    public GameObject Designator_Pos;
    public GameObject Esc_Heli;

    public Transform Panel1PosForjack;
    public Transform Panel3PosForjack;
    public Transform Panel4PosForjack;
    public Transform Panel5PosForjack;
    public Transform C4PlantedPosition;
    public Transform T72_1_Position_Plant;
    public Transform T72_2_Position_Plant;
    public Transform T72_3_Position_Plant;

    /// <summary>
    /// One flag per tank; objective 6,1 is reported only once all three are true.
    /// </summary>
    public bool T72_1_Planted;
    public bool T72_2_Planted;
    public bool T72_3_Planted;

    public GameObject SniperScope;
    public GameObject jhonny_handsome;
    public GameObject Aim_Activate;
    public GameObject jack_collider;

    public GameObject interactionsfx;
    public Text pop_text;
    // Use this for initialization
    void Start()
    {
        // With no object carrying the GameDataHolder tag, levelindex keeps its default of 1.
        gamedataholder = GameObject.FindGameObjectWithTag("GameDataHolder");
        if(gamedataholder!=null)
        {
            levelindex = gamedataholder.GetComponent<GameDataHolder>().SelectedLevelIndex;
        }
        GetComponent<Objecive_Mgr>().Update_Objectives(levelindex);
        // Started by name, so renaming the coroutine method breaks this call at runtime with no
        // compile error; the same holds for every string-based StartCoroutine in this class.
        StartCoroutine("Activate_Help_Delayed_Start");
        interactionsfx = GameObject.FindGameObjectWithTag("InteractionSfx");
        jack = GameObject.FindGameObjectWithTag("joy");
        shootable = LayerMask.GetMask("Shootable");
       
        if (InsPoints.Length > 0)
        {
        }
     
    }
        
    void Update()
    {
        if (CrossPlatformInputManager.GetButtonDown("AirStrike"))
        {
            if (Time.time > nextire)
            {

                // The cooldown starts before the inventory check, so a denied request still blocks
                // the next one for firerate seconds; e.g. with firerate 5, a press at t=10 means
                // nothing is accepted until t>15.
                nextire = Time.time + firerate;
                if (jack.GetComponent<jack_inventory_mgr>().CanAirStrike())
                {
                    Instantiate_Rocket();
                }
                else
                {
                    interactionsfx.GetComponent<Interaction_Sfx_Controller>().PlayNegativeRadio();
                    GetComponent<Instruction_Controller>().Instruct_Jack("AirSUpport Not Available");
                }
            }
            else
            {
                // Pressed during cooldown: only the negative radio plays, and nextire is not
                // extended.
                interactionsfx.GetComponent<Interaction_Sfx_Controller>().PlayNegativeRadio();
            }
        }
        if (CrossPlatformInputManager.GetButtonDown("common_intr_button"))
        {
            // Reads the tag of whatever Activate_Interaction last stored; the case labels below
            // must match the tag the target carries at that moment.
            string objtag = interacting_object.gameObject.tag;
           
            switch (objtag)
            {
                case "Level1Door":
                    // Door n opens only when Objecive_Mgr reports level n complete. The five door
                    // cases differ only in index and objects, and the Level2 case does not snap or
                    // animate the player.
                    if (GetComponent<Objecive_Mgr>().Get_Level_Comp_Status(1))
                    {


                        // Disables the stopper object and triggers the door animation. It then
                        // snaps the player to the panel pose, holsters the weapon and plays
                        // Interact; the help panel appears 4 s later through
                        // Activate_Help_Delayed.
                        cube_stopper_1.SetActive(false);
                        interacting_object.GetComponent<Animator>().SetTrigger("door_open");
                        jack.transform.position = Panel1PosForjack.position;
                        jack.transform.rotation = Panel1PosForjack.rotation;
                        jack.GetComponent<jack_fire_control>().Deactivate_Current_Weapon();
                        jack.GetComponent<Animator>().SetTrigger("Interact");
                        GetComponent<GamePlaySoundController>().PlayUnlockCompSound();
                        StartCoroutine("Activate_Help_Delayed");
                        Deactivate_Interaction();
                    }
                    else
                    {
                        GetComponent<Instruction_Controller>().Instruct_Jack("Objectives pending");
                        interactionsfx.GetComponent<Interaction_Sfx_Controller>().PlayDenial();
                    }
                    break;

                case "Level2Door":
                    if (GetComponent<Objecive_Mgr>().Get_Level_Comp_Status(2))
                    {
                        cube_stopper_2.SetActive(false);
                        interacting_object.GetComponent<Animator>().SetTrigger("door_open");
                        StartCoroutine("Activate_Help_Delayed");
                        Deactivate_Interaction();
                    }
                    else
                    {
                        GetComponent<Instruction_Controller>().Instruct_Jack("Objectives pending");
                        interactionsfx.GetComponent<Interaction_Sfx_Controller>().PlayDenial();
                    }

                    break;
                case "Level3Door":
                    if (GetComponent<Objecive_Mgr>().Get_Level_Comp_Status(3))
                    {
                        cube_stopper_3.SetActive(false);
                        interacting_object.GetComponent<Animator>().SetTrigger("door_open");
                        jack.transform.position = Panel3PosForjack.position;
                        jack.transform.rotation = Panel3PosForjack.rotation;
                        jack.GetComponent<jack_fire_control>().Deactivate_Current_Weapon();
                        jack.GetComponent<Animator>().SetTrigger("Interact");
                        GetComponent<GamePlaySoundController>().PlayUnlockCompSound();
                        StartCoroutine("Activate_Help_Delayed");
                        Deactivate_Interaction();
                    }
                    else
                    {
                        GetComponent<Instruction_Controller>().Instruct_Jack("Objectives pending");
                        interactionsfx.GetComponent<Interaction_Sfx_Controller>().PlayDenial();
                    }
                    break;
                case "Level4Door":
                    if (GetComponent<Objecive_Mgr>().Get_Level_Comp_Status(4))
                    {
                        cube_stopper_4.SetActive(false);
                        interacting_object.GetComponent<Animator>().SetTrigger("door_open");
                        jack.transform.position = Panel4PosForjack.position;
                        jack.transform.rotation = Panel4PosForjack.rotation;
                        jack.GetComponent<jack_fire_control>().Deactivate_Current_Weapon();
                        jack.GetComponent<Animator>().SetTrigger("Interact");
                        GetComponent<GamePlaySoundController>().PlayUnlockCompSound();
                        StartCoroutine("Activate_Help_Delayed");
                        Deactivate_Interaction();
                    }
                    else
                    {
                        GetComponent<Instruction_Controller>().Instruct_Jack("Objectives pending");
                        interactionsfx.GetComponent<Interaction_Sfx_Controller>().PlayDenial();
                    }
                    break;
                case "Level5Door":
                    if (GetComponent<Objecive_Mgr>().Get_Level_Comp_Status(5))
                    {
                    
                        cube_stopper_5.SetActive(false);
                        interacting_object.GetComponent<Animator>().SetTrigger("door_open");
                        jack.transform.position = Panel5PosForjack.position;
                        jack.transform.rotation = Panel5PosForjack.rotation;
                        jack.GetComponent<jack_fire_control>().Deactivate_Current_Weapon();
                        jack.GetComponent<Animator>().SetTrigger("Interact");
                        GetComponent<GamePlaySoundController>().PlayUnlockCompSound();
                        StartCoroutine("Activate_Help_Delayed");
                        Deactivate_Interaction();
                    }
                    else
                    {
                        GetComponent<Instruction_Controller>().Instruct_Jack("Objectives pending");
                        interactionsfx.GetComponent<Interaction_Sfx_Controller>().PlayDenial();
                    }
                    break;
                case "PlantTank":
                    
                   // Needs the C4 pickup flag from Collecible_Game_Manager; without it only a
                   // message is shown, and the prompt stays up for another try.
                   if(GetComponent<Collecible_Game_Manager>().C4)
                    {
                        jack.transform.position = C4PlantPosition.transform.position;
                        jack.transform.rotation = C4PlantPosition.transform.rotation;
                        jack.GetComponent<jack_fire_control>().Deactivate_Current_Weapon();
                        jack.GetComponent<Animator>().SetTrigger("Interact");
                        // The charge spawns at C4PlantedPosition, which is separate from the pose
                        // the player is snapped to; objective 3,1 is reported afterwards.
                        Instantiate(C4_Pref, C4PlantedPosition.position, C4PlantedPosition.rotation);
                        GetComponent<GamePlaySoundController>().PlayC4Plant();
                        GetComponent<Objecive_Mgr>().Update_Obj_Status(3, 1);
                        Deactivate_Interaction();
                        
                    }
                    else
                    {
                        GetComponent<Instruction_Controller>().Instruct_Jack("No C4 Collected");
                    }

                    break;
                // Hacking has no item precondition and reports objective 3,2.
                case "IntellMachine":
                    jack.transform.position = IntellMachinePos.transform.position;
                    jack.transform.rotation = IntellMachinePos.transform.rotation;
                    jack.GetComponent<jack_fire_control>().Deactivate_Current_Weapon();
                    GetComponent<GamePlaySoundController>().PlayUnlockCompSound();
                    jack.GetComponent<Animator>().SetTrigger("Interact");
                    GetComponent<Objecive_Mgr>().Update_Obj_Status(3, 2);
                    Deactivate_Interaction();
                    break;
                case "SmokePosition":
                    // Without a smoke grenade nothing happens at all: no message is shown and the
                    // prompt stays active.
                    if(GetComponent<Collecible_Game_Manager>().SmokeGrenade)
                    {
                        jack.transform.position = SmokePosition.transform.position;
                        jack.transform.rotation = SmokePosition.transform.rotation;
                        jack.GetComponent<jack_fire_control>().Deactivate_Current_Weapon();
                        // Selects the smoke grenade before triggering the Bomb animation.
                        // Objective 5,1 is reported in the same frame, not when the grenade lands.
                        jack.GetComponent<Jack_Grenade_Thrower>().SwitchToSmokeGrenade();
                        jack.GetComponent<Animator>().SetTrigger("Bomb");

                        GetComponent<Objecive_Mgr>().Update_Obj_Status(5, 1);

                        Deactivate_Interaction();

                    }
                   
                    break;
                case "T72_1":
                    jack.transform.position = T72_1_Position.transform.position;
                    jack.transform.rotation = T72_1_Position.transform.rotation;
                    jack.GetComponent<jack_fire_control>().Deactivate_Current_Weapon();
                    jack.GetComponent<Animator>().SetTrigger("Interact");
                    GetComponent<GamePlaySoundController>().PlayC4Plant();

                    Instantiate(C4_Pref, T72_1_Position_Plant.position, T72_1_Position_Plant.rotation);
                    // Each tank case sets its own flag and then checks all three, so whichever
                    // tank is planted last reports objective 6,1. For example, planting 2, then 3,
                    // then 1 reports it from this case. Interacting again with a planted tank
                    // spawns another charge and, once all three flags are set, reports 6,1 again.
                    T72_1_Planted = true;
                    if (T72_1_Planted && T72_2_Planted && T72_3_Planted)
                    {
                        GetComponent<Objecive_Mgr>().Update_Obj_Status(6, 1);
                    }
                    Deactivate_Interaction();
                    break;
                case "T72_2":
                    jack.transform.position = T72_2_Position.transform.position;
                    jack.transform.rotation = T72_2_Position.transform.rotation;
                    jack.GetComponent<jack_fire_control>().Deactivate_Current_Weapon();
                    jack.GetComponent<Animator>().SetTrigger("Interact");
                  
                    GetComponent<GamePlaySoundController>().PlayC4Plant();
                    Instantiate(C4_Pref, T72_2_Position_Plant.position, T72_2_Position_Plant.rotation);
                    T72_2_Planted = true;
                    if (T72_1_Planted && T72_2_Planted && T72_3_Planted)
                    {
                        GetComponent<Objecive_Mgr>().Update_Obj_Status(6, 1);
                    }
                    Deactivate_Interaction();
                    break;
                case "T72_3":
                    jack.transform.position = T72_3_Position.transform.position;
                    jack.transform.rotation = T72_3_Position.transform.rotation;
                    jack.GetComponent<jack_fire_control>().Deactivate_Current_Weapon();
                    jack.GetComponent<Animator>().SetTrigger("Interact");
                    GetComponent<GamePlaySoundController>().PlayC4Plant();
                    Instantiate(C4_Pref, T72_3_Position_Plant.position, T72_3_Position_Plant.rotation);
                    T72_3_Planted = true;
                    if (T72_1_Planted && T72_2_Planted && T72_3_Planted)
                    {
                        GetComponent<Objecive_Mgr>().Update_Obj_Status(6, 1);
                    }

                    Deactivate_Interaction();
                    break;
                case "Designator":

                    // This local hit shadows the field. The ray goes through the centre of
                    // Camera.main's viewport with no layer mask, so the nearest collider on any
                    // layer must be the DesigTank.
                    RaycastHit hit;

                    Ray ray1 = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                    if (Physics.Raycast(ray1, out hit))
                    {

                        if (hit.collider.gameObject.tag == "DesigTank")
                        {
                            
                            // On success the scope view is reverted: the scope is switched off,
                            // the normal aim and player model come back, and the field of view
                            // returns to 40. The prompt is not cleared, so a miss can be retried
                            // with another press.
                            interactionsfx.GetComponent<Interaction_Sfx_Controller>().PlayDesigRadio();
                            GetComponent<Objecive_Mgr>().Update_Designation_Obj();
                            SniperScope.SetActive(false);
                            Aim.SetActive(true);
                            jhonny_handsome.SetActive(true);
                            jack_collider.SetActive(true);
                            jack.GetComponentInChildren<Camera>().fieldOfView = 40f;
                        }
                    }
                    break;
                case "Esc_Heli":
                    // Uses Deactivate_Heli_Interaction instead of Deactivate_Interaction, which
                    // keeps interacting_object set because Denial_Flying reads it 8 s later. It
                    // also schedules no weapon re-arm.
                    interacting_object.GetComponent<Escape_heli>().Permit_To_Fly(true);
                    Deactivate_Heli_Interaction();
                    StartCoroutine("Denial_Flying");
                    break;
                
            }

        }
    }

    /// <summary>
    /// Casts from Camera.main through the screen position of the Aim object, limited to the
    /// Shootable layer. On a miss nothing is fired and no feedback is given, although Update has
    /// already started the cooldown.
    /// </summary>
    public void Instantiate_Rocket()
    {
        Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(Aim.transform.position));
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, shootable))
        {

            interactionsfx.GetComponent<Interaction_Sfx_Controller>().PlayAirStrikeRadio();
            GetComponent<GamePlaySoundController>().PlayAirStrikeSound();
            jack.GetComponent<jack_inventory_mgr>().Update_AirStrike_On_Fire();
            GameObject newobj = Instantiate(Baz_rocket, Airstrikepoint.transform.position, Quaternion.identity);
            // dir is not normalised; its length equals the distance from the launch point to the
            // hit. For example, a launch point at (0,50,0) and a hit at (10,0,0) give (10,-50,0).
            dir = (hit.point - Airstrikepoint.transform.position);
            // The rocket prefab carries its own Camera, which becomes cam_missile and takes over
            // the view; toggle_main_cam switches back.
            cam_missile = newobj.GetComponent<Camera>();
            newobj.GetComponent<Baz_rocket1>().ShotInDir(dir);
            toggle_missile_cam();

        }
    }
    public void toggle_missile_cam()
    {

        cam_missile.enabled = true;
        cam_main.enabled = false;

    }
    public void toggle_main_cam()
    {
        cam_missile.enabled = false;
        cam_main.enabled = true;
    }
    /// <summary>
    /// Flips only the main camera and leaves the missile camera untouched; two calls restore the
    /// original state.
    /// </summary>
    public void toggle_main_cam_for_Anti_air()
    {
        cam_main.enabled = !cam_main.enabled;
    }
    /// <summary>
    /// The helicopter may fly for 8 s; then permission is withdrawn, its Animator is enabled and
    /// the flow controller ends the game. This relies on interacting_object still holding the
    /// helicopter.
    /// </summary>
    public IEnumerator Denial_Flying()
    {
        yield return new WaitForSeconds(8f);
        interacting_object.GetComponent<Escape_heli>().Permit_To_Fly(false);
        interacting_object.GetComponent<Animator>().enabled = true;
        GetComponent<GamePlayFlowController>().EndGameWithBlasts();
    }

    public void Generate_Boom(Transform pos, Quaternion rot)
    {
    }
    public void ScoreUpdate(int amount)
    {
        ScoreText.GetComponent<ScoreTextManager>().UpdateScore(amount);
    }
    /// <summary>
    /// Each call starts its own one-second hide. With calls at t=0 and t=0.8, the text is hidden at
    /// t=1.0, so the second score is visible for only 0.2 s.
    /// </summary>
    public void Generate_instant_score(int score)
    {
        instant_score.SetActive(true);
        instant_score.GetComponent<Text>().text = "+" + score.ToString();
        StartCoroutine("Disable_Score");
    }
    public IEnumerator Disable_Score()
    {
        yield return new WaitForSeconds(1f);
        instant_score.SetActive(false);
    }
    /// <summary>
    /// The popup and its sound switch on only when the popup is hidden, so repeated calls just
    /// retarget. An unknown tag shows the popup but keeps the previous label and
    /// interacting_object.
    /// </summary>
    public void Activate_Interaction(string tag)
    {
        if(!popup_interaction.activeSelf)
        {
            popup_interaction.SetActive(true);
            interactionsfx.GetComponent<Interaction_Sfx_Controller>().PlayPopUpSound(true);
        }
       
        switch (tag)
        {
            case "Level1PanelDoor":
                pop_text.text = "Unlock";
                interacting_object = door_panel_1;
                break;
            case "Level2Door":
                
                pop_text.text = "Unlock";
                interacting_object = door_panel_2;
                break;
            case "Level3PanelDoor":
                
                pop_text.text = "Unlock";
                interacting_object = door_panel_3;
                break;
            case "Level4PanelDoor":
                
               
                pop_text.text = "Unlock";
                interacting_object = door_panel_4;
                break;
            case "Level5PanelDoor":
                
                pop_text.text = "Unlock";
                interacting_object = door_panel_5;
                break;
            case "PlantTank":
                pop_text.text = "Plant";
                // Rewrites the target's tag so that Update's switch finds the matching case. The
                // door, smoke and helicopter cases leave the tag as is, so those targets must
                // already carry Update's labels.
                interacting_object = C4PlantPosition;
                interacting_object.tag = "PlantTank";

                break;
            case "IntellMachine":
                pop_text.text = "Hack";
                interacting_object = IntellMachinePos;
                interacting_object.tag = "IntellMachine";
                break;
            case "Crate_Smoke":
                pop_text.text = "Throw";
                interacting_object = SmokePosition;
                break;
            case "T72_1":
                pop_text.text = "Plant";
                interacting_object = T72_1_Position;
                interacting_object.tag = "T72_1";
                break;
            case "T72_2":
                pop_text.text = "Plant";
                interacting_object = T72_2_Position;
                interacting_object.tag = "T72_2";
                break;
            case "T72_3":
                pop_text.text = "Plant";
                interacting_object = T72_3_Position;
                interacting_object.tag = "T72_3";
                break;
            case "Designator":
                pop_text.text = "Designate";
                interacting_object = Designator_Pos;
                interacting_object.tag = "Designator";
                break;
            case "Esc_Heli":
                pop_text.text = "Fly";
                interacting_object = Esc_Heli;
                break;

        }
    }
    /// <summary>
    /// Always clears interacting_object and schedules the weapon re-arm, even when the popup was
    /// already hidden.
    /// </summary>
    public void Deactivate_Interaction()
    {
        if (popup_interaction.activeSelf)
        {
            popup_interaction.SetActive(false);
            interactionsfx.GetComponent<Interaction_Sfx_Controller>().PlayPopUpSound(false);
        }
        interacting_object = null;
        StartCoroutine("Activate_Jack_Weapon");
    }
    public void Deactivate_Heli_Interaction()
    {
        if (popup_interaction.activeSelf)
        {
            popup_interaction.SetActive(false);
        }
    }
    public IEnumerator Activate_Jack_Weapon()
    {
        // The re-arm waits 6 s and is skipped if the player object is inactive at that moment.
        yield return new WaitForSeconds(6);
        if(jack.activeSelf)
        {
            jack.GetComponent<jack_fire_control>().Activate_Current_Weapon();
        }
        
    }
    public IEnumerator Activate_Help_Delayed()
    {
        yield return new WaitForSeconds(4);
        GetComponent<GamePlayFlowController>().Activate_Help_Panel(true);
    }
    /// <summary>
    /// Same as Activate_Help_Delayed but with a 25 s delay, started once from Start.
    /// </summary>
    public IEnumerator Activate_Help_Delayed_Start()
    {
        yield return new WaitForSeconds(25f);
        GetComponent<GamePlayFlowController>().Activate_Help_Panel(true);
    }
}
