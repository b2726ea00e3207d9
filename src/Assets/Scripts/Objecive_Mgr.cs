/*
 * Tracks the three objectives of the current level, one of six levels. Update_Objectives fills the
 * objective and help panels, marks the level open in PlayerPrefs and clears its progress.
 * Update_Obj_Status later marks one objective done: it ticks a checkbox, shows a message through
 * Instruction_Controller, re-checks whether the level is complete and plays a sound through
 * SoundInteraction. Completion is kept in the L1_Status to L6_Status flags, which
 * Get_Level_Comp_Status reads back. Selector_Level_Menu reads the "L1Open" to "L6Open" keys
 * written here.
 */
using UnityEngine;
using UnityEngine.UI;

public class Objecive_Mgr : MonoBehaviour {

    //Objectives Statement-1
    public Text text_obj_1;
    //Objectives Statement-2
    public Text text_obj_2;
    //Objectives Statement-3
   public  Text text_obj_3;
    //Help text-1
    public Text text_help_1;
    //Help text-2
    public Text text_help_2;
    //Help text-3
    public Text text_help_3;
    //Help image-1
    public Image help_1;
    //Help image-2
    public Image help_2;
    //Help image-3
    public Image help_3;
    //soldier image
    public Sprite soldier;
    //Combat Vehicle
    public Sprite CV;
    //RLauncher
    public Sprite Rlauncher;
    //Key
    public Sprite Key;
    //laser designator
    public Sprite Ldesig;
    //Industrytnks
    public Sprite Industrytnks;
    //mixers
    public Sprite mixers;
    //intel_machine
    public Sprite intel_machine;
    //c4
    public Sprite C4;
    //Jack with bazooka
    public Sprite Bazooka;
    //Smoke grenade
    public Sprite Smoke;
    //jack with smoke
    public Sprite jack_smoke;
    //T-72
    public Sprite T72;
    //Heli
    public Sprite Heli;


    //objective status-1
    public Image status_obj_1;
    //objective status-2
    public Image status_obj_2;
    //objective status-3
    public Image status_obj_3;
    //checkedbox
    public Sprite chekbox;
    //empty check box
    public Sprite chkbox_empty;

    //level-1 completion status
    public bool[] level_1;
    //level-2 completion status
    public bool[] level_2;
    //level-3 completion status
    public bool[] level_3;
    //level-4 completion status
    public bool[] level_4;
    //level-5 completion status
    public bool[] level_5;
    //level-6 completion status
    public bool[] level_6;

    //level-1 comp status
    public bool L1_Status;
    //level-2 comp status
    public bool L2_Status;
    //level-3 comp status
    public bool L3_Status;
    //level-4 comp status
    public bool L4_Status;
    //level-5 comp status
    public bool L5_Status;
    //level-6 comp status
    public bool L6_Status;
    //second level tank designation ststua
    public bool Tank_Designated ;
    //Sound_Effects
    public GameObject SoundInteraction;

    /// <summary>
    /// Gives each level a three-slot array, one slot per objective index from 0 to 2, all false.
    /// This way Update_Obj_Status has storage to write to even before a level is set up.
    /// </summary>
    private void Awake()
    {
        level_1 = new bool[3];
        level_2 = new bool[3];
        level_3 = new bool[3];
        level_4 = new bool[3];
        level_5 = new bool[3];
        level_6 = new bool[3];

        L1_Status = false;
        L2_Status = false;
        L3_Status = false;
        L4_Status = false;
        L5_Status = false;
        L6_Status = false;
    }

    /// <summary>
    /// Func to update objectives
    /// </summary>
    /// <param name="level"></param>
    public void Update_Objectives(int level)
    {
        Update_Health_Panel(level);
        // Levels 1 to 6 set the objective texts, the unlock key and a cleared progress array. Any
        // other value changes none of these and also leaves the help panel as it is.
        switch (level)
        {
            case 1:
                text_obj_1.text="Secure the perimeter";
                text_obj_2.text="Find the Key";
                text_obj_3.text="Destroy rocket launcher";
                // Writing 1 here is what later lets Selector_Level_Menu show its play button for
                // this level.
                PlayerPrefs.SetInt("L1Open", 1);
                level_1[0] =false;
                level_1[1] =false;
                level_1[2] =false;
                L1_Status = false;
                break;
            case 2:
                text_obj_1.text = "Secure the perimeter";
                text_obj_2.text = "Find the Laser Designator";
                text_obj_3.text = "Designate industrial tanks";
                PlayerPrefs.SetInt("L2Open", 1);
                level_2[0] = false;
                level_2[1] = false;
                level_2[2] = false;
                L2_Status = false;
                // Level 2 also clears Tank_Designated, so Update_Designation_Obj can count the
                // designation again on a new attempt.
                Tank_Designated = false;
                break;
            case 3:
                text_obj_1.text = "Find the C4 chargers";
                text_obj_2.text = "Plant C4 at Mixer Tanks";
                text_obj_3.text = "Collect intel of terrorists";
                PlayerPrefs.SetInt("L3Open", 1);
                level_3[0] = false;
                level_3[1] = false;
                level_3[2] = false;
                L3_Status = false;
                break;
            case 4:
                text_obj_1.text = "Secure the perimeter";
                text_obj_2.text = "Find the Bazooka gun";
                text_obj_3.text = "Destroy Rocket Launcher";
                PlayerPrefs.SetInt("L4Open", 1);
                level_4[0] = false;
                level_4[1] = false;
                level_4[2] = false;
                L4_Status = false;
                break;
            case 5:
                text_obj_1.text = "Find the Smoke Grenades";
                text_obj_2.text = "Use Smoke to take cover";
                text_obj_3.text = "Destroy Jeep Vehicle with Bazooka";
                PlayerPrefs.SetInt("L5Open", 1);
                level_5[0] = false;
                level_5[1] = false;
                level_5[2] = false;
                L5_Status = false;
                break;
            case 6:
                text_obj_1.text = "Secure the perimeter";
                text_obj_2.text = "Plant C4 at tagged locations";
                text_obj_3.text = "Destroy GunShip";
                PlayerPrefs.SetInt("L6Open", 1);
                level_6[0] = false;
                level_6[1] = false;
                level_6[2] = false;
                L6_Status = false;
                break;
        }
        // Runs after the switch, so all three checkboxes go back to empty for every call,
        // including one with a level outside 1 to 6.
        status_obj_1.GetComponent<Image>().sprite = chkbox_empty;
        status_obj_2.GetComponent<Image>().sprite = chkbox_empty;
        status_obj_3.GetComponent<Image>().sprite = chkbox_empty;
    }
    /// <summary>
    /// Func to Update Objective Status Image
    /// </summary>
    /// <param name="status_no"></param>
   public void Update_Obj_Status_Img(int status_no)
    {
        // status_no 0, 1 or 2 ticks the first, second or third checkbox. Any other value ticks
        // nothing.
        switch(status_no)
        {
            case 0:
                status_obj_1.GetComponent<Image>().sprite = chekbox;
                break;
            case 1:
                status_obj_2.GetComponent<Image>().sprite = chekbox;
                break;
            case 2:
                status_obj_3.GetComponent<Image>().sprite = chekbox;
                break;
        }
        // Sent on every call, even when no checkbox matched.
        GetComponent<Instruction_Controller>().Instruct_Jack("Bravo!!!An Objective Completed");

    }
    /// <summary>
    /// Func to Update Objective Status
    /// </summary>
    /// <param name="level"></param>
    /// <param name="status_no"></param>
    public void Update_Obj_Status(int level,int status_no)
    {
        // status_no must be 0, 1 or 2 because it indexes a three-slot array. Any other value
        // throws IndexOutOfRangeException before the checkbox and the sound. For a level outside 1
        // to 6 nothing is marked, but the sound below still plays. Repeating a call for a finished
        // objective keeps it true and replays the tick, the message and the sound.
        switch(level)
        {
            case 1:
                level_1[status_no] = true;
                Update_Obj_Status_Img(status_no);
                // Completion is re-checked right after each mark, so the flag turns true on the
                // call that fills the last slot.
                Check_And_Set_Level_Comp_Status(1);
                break;
            case 2:
                level_2[status_no] = true;
                Update_Obj_Status_Img(status_no);
                Check_And_Set_Level_Comp_Status(2);
                break;
            case 3:
                level_3[status_no] = true;
                Update_Obj_Status_Img(status_no);
                Check_And_Set_Level_Comp_Status(3);
                break;
            case 4:
                level_4[status_no] = true;
                Update_Obj_Status_Img(status_no);
                Check_And_Set_Level_Comp_Status(4);
                break;
            case 5:
                level_5[status_no] = true;
                Update_Obj_Status_Img(status_no);
                Check_And_Set_Level_Comp_Status(5);
                break;
            case 6:
                level_6[status_no] = true;
                Update_Obj_Status_Img(status_no);
                Check_And_Set_Level_Comp_Status(6);
                break;
        }
        // Plays once per call, whichever branch ran.
        SoundInteraction.GetComponent<Interaction_Sfx_Controller>().PlayObjComp();
    }
    /// <summary>
    /// Func to Check and Set Level  Status
    /// </summary>
    /// <param name="level"></param>
    public void Check_And_Set_Level_Comp_Status(int level)
    {
        // Sets a level's flag only when all three of its slots are true, and never clears it; only
        // Update_Objectives sets it back to false. For example, after marks 0 and 2 on level 1 the
        // flag stays false, and a later mark on 1 sets L1_Status true. Levels outside 1 to 6
        // change nothing.
        switch(level)
        {
            case 1:
                if (level_1[0] == true && level_1[1] == true && level_1[2] == true)
                {
                    L1_Status = true;
                }
                break;
            case 2:
                if (level_2[0] == true && level_2[1] == true && level_2[2] == true)
                {
                    L2_Status = true;
                }
                break;
            case 3:
                if (level_3[0] == true && level_3[1] == true && level_3[2] == true)
                {
                    L3_Status = true;
                }
                break;
            case 4:
                if (level_4[0] == true && level_4[1] == true && level_4[2] == true)
                {
                    L4_Status = true;
                }
                break;
            case 5:
                if (level_5[0] == true && level_5[1] == true && level_5[2] == true)
                {
                    L5_Status = true;
                }
                break;
            case 6:
                if (level_6[0] == true && level_6[1] == true && level_6[2] == true)
                {
                    L6_Status = true;
                }
                break;
        }
    }
    /// <summary>
    /// Func to Get Level Comp Status
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public bool Get_Level_Comp_Status(int level)
    {
        // Any level outside 1 to 6 reads as not complete.
        switch(level)
        {
            case 1:
                return L1_Status;
            case 2:
                return L2_Status;
            case 3:
                return L3_Status;
            case 4:
                return L4_Status;
            case 5:
                return L5_Status;
            case 6:
                return L6_Status;
            default:
                return false;
        }
    }
    /// <summary>
    /// Func to Update Tank Designation
    /// </summary>
    public void Update_Designation_Obj()
    {
        // The guard lets only the first designation count, so later designations don't replay the
        // message and sound. It always records level 2, objective index 2, which is the third
        // checkbox.
        if (Tank_Designated == false)
        {
            Tank_Designated = true;
            Update_Obj_Status(2, 2);
        }
    }
    /// <summary>
    /// Func to Update help panel ui
    /// </summary>
    public void Update_Health_Panel(int level)
    {
        // Fills the help panel's three texts and images for levels 1 to 6, in the same order as
        // the objective lines. Other levels leave the panel unchanged. Update_Objectives calls
        // this first, so both panels are set together.
        switch(level)
        {
            case 1:
                text_help_1.text= "Secure the perimeter by eliminating all soldiers,beware of being detected.use stealth to get cover";
                text_help_2.text= "Find the Key shown in image, key may be hidden anywhere ,even inside some box.shoot and find out";
                text_help_3.text= "Destroy this deadly rocket launcher,avoid going too close.you can use airstrike to destroy it"; 
                help_1.sprite=soldier;
                help_2.sprite=Key;
                help_3.sprite=Rlauncher;
                break;
            case 2:
                text_help_1.text= "Secure the perimeter by eliminating all soldiers,beware of being detected.use stealth to get cover";
                text_help_2.text= "Find the Designator shown in image, it may be hidden anywhere.find out";
                text_help_3.text= "By designating these tanks ,our air support will destroy these tanks ,use a designator to aim on to tanks";
                help_1.sprite=soldier;
                help_2.sprite=Ldesig;
                help_3.sprite=Industrytnks;
                break;
            case 3:
                text_help_1.text = "Find the C4 as shown,collect them at any cost";
            text_help_2.text= "Plant C4 at these mixers of drugs,this will be big blow to the enemies";
             text_help_3.text= "This machine can give us vital intells about enemies ,collect it frm this machine"; 
                help_1.sprite=C4;
                help_2.sprite=mixers;
                help_3.sprite=intel_machine;
                break;
            case 4:
                text_help_1.text= "Secure the perimeter by eliminating all soldiers,beware of being detected.use stealth to get cover";
                text_help_2.text= "Find this Bazooka Gun as this will be used in next level to destroy a hurdle";
                text_help_3.text= "Destroy this deadly rocket launcher,avoid going too close.you can use airstrike to destroy it";
                help_1.sprite=soldier;
                help_2.sprite=Bazooka;
                help_3.sprite=Rlauncher;
                break;
            case 5:
                text_help_1.text= "Find these smoke grenades,hidden somewhere";
                text_help_2.text= "Use these smoke grenades from a designated place to take cover";
                text_help_3.text= "Use collected bazooka to destroy the enemy combat vehicle";
                help_1.sprite=Smoke;
                help_2.sprite=jack_smoke;
                help_3.sprite=CV;
                break;
            case 6:
                text_help_1.text= "Secure the perimeter by eliminating all soldiers,beware of being detected.use stealth to get cover";
                text_help_2.text= "Use C4 chargers and plant on these enemy tanks";
                text_help_3.text= "Destroy this deadly Gunship and then escape from extracion point using our chopper";
               help_1.sprite=soldier;
                help_2.sprite=T72;
                help_3.sprite=Heli;
                break;
        }
    }
}
