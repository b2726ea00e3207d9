/*
 * Runs the level selection screen. On first run it creates the "L1Open" to "L6Open" keys with only
 * level 1 open, and on start it shows level 1's briefing and passes level 1 to GameDataHolder.
 * Each location button replaces the description, bonus, threat images and stars and stores its
 * level in GameDataHolder. It shows the play button only when that level's key is 1, and
 * Objecive_Mgr sets a level's key to 1 when it sets that level up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Selector_Level_Menu : MonoBehaviour {

    public GameObject gamedataholder;
    public GameObject playsubbutton;
    //Level Text Area
    public Text text_description;
    public Text text_bonus;
    //Thrteat Images
    public Image threat1;
    public Image threat2;
    //Difficulty image
    public Image image_stars;

    //Sprites for images
    //Threat Image Sprites
    public Sprite soldier;
    public Sprite rlauncher;
    public Sprite combat_vehicle;
    public Sprite gunship;

    //Stars Images
    public Sprite Star_3;
    public Sprite Star_1;

    //Threat Images 
    public Sprite industrial_tanks;
    public Sprite intel_machine;
    public Sprite mixers;
    public Sprite T72;

    //Threat 5
    public Sprite smoke_grenade;

    private void Awake()
    {
        // Each key is written only when it is absent, so saved unlocks survive later visits. A
        // fresh install starts with level 1 open and levels 2 to 6 locked.
        if (PlayerPrefs.HasKey("L1Open") != true)
        {
            PlayerPrefs.SetInt("L1Open", 1);
        }
        if (PlayerPrefs.HasKey("L2Open") != true)
        {
            PlayerPrefs.SetInt("L2Open", 0);
        }
        if (PlayerPrefs.HasKey("L3Open") != true)
        {
            PlayerPrefs.SetInt("L3Open", 0);
        }
        if (PlayerPrefs.HasKey("L4Open") != true)
        {
            PlayerPrefs.SetInt("L4Open", 0);
        }
        if (PlayerPrefs.HasKey("L5Open") != true)
        {
            PlayerPrefs.SetInt("L5Open",0);
        }
        if (PlayerPrefs.HasKey("L6Open") != true)
        {
            PlayerPrefs.SetInt("L6Open", 0);
        }
    }

    // Use this for initialization
    void Start () {
        // Update uses the holder found here, and Unity runs Start before the first Update. The
        // default level 1 briefing does not touch the play button, so the button keeps its scene
        // state until a location is pressed.
        gamedataholder = GameObject.FindGameObjectWithTag("GameDataHolder");
        text_description.text = "HEavily Armored Entry point By guarded Soldiers,keep yourself in stealth mode";
        // The bonus is only display text; nothing here awards it.
        text_bonus.text = "1000";
        threat1.sprite = soldier;
        threat2.sprite = rlauncher;
        image_stars.sprite = Star_1;
        gamedataholder.GetComponent<GameDataHolder>().SaveSelectedLevel(1);
	}
	
	// Update is called once per frame
	void Update () {
        // The location checks form an else-if chain, so each frame handles at most one location.
        // Every branch saves the selection even when the level is locked; the lock only decides
        // whether the play button is visible.
        if (CrossPlatformInputManager.GetButtonDown("loc1"))
        {
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            text_description.text = "HEavily Armored Entry point By guarded Soldiers,keep yourself in stealth mode";
            text_bonus.text = "1000";
            threat1.sprite = soldier;
            threat2.sprite = rlauncher;
            image_stars.sprite = Star_1;
            gamedataholder.GetComponent<GameDataHolder>().SaveSelectedLevel(1);
            // Only a stored value of exactly 1 counts as open.
            if (PlayerPrefs.GetInt("L1Open") == 1)
            {
                playsubbutton.SetActive(true);
            }
            else
            {
                playsubbutton.SetActive(false);
            }
        }
        else if (CrossPlatformInputManager.GetButtonDown("loc2"))
        {
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            text_description.text = "Illegal Drug Plants here,find and designate industry tanks here for airstrike";
            text_bonus.text = "2000";
            threat1.sprite = industrial_tanks;
            threat2.sprite = combat_vehicle;
            image_stars.sprite = Star_1;
            gamedataholder.GetComponent<GameDataHolder>().SaveSelectedLevel(2);
            if (PlayerPrefs.GetInt("L2Open") == 1)
            {
                playsubbutton.SetActive(true);
            }
            else
            {
                playsubbutton.SetActive(false);
            }
        }
        else if (CrossPlatformInputManager.GetButtonDown("loc3"))
        {
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            text_description.text = "Factory has mixers,plant c4 there ,also you have to collect vital intels here";
            text_bonus.text = "3000";
            threat1.sprite = intel_machine;
            threat2.sprite = mixers;
            image_stars.sprite = Star_3;
            gamedataholder.GetComponent<GameDataHolder>().SaveSelectedLevel(3);
            if (PlayerPrefs.GetInt("L3Open") == 1)
            {
                playsubbutton.SetActive(true);
            }
            else
            {
                playsubbutton.SetActive(false);
            }
        }
        else if (CrossPlatformInputManager.GetButtonDown("loc4"))
        {
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            text_description.text = "Construction Site,Find a Bazooka here and destroy deadly rocket launcher";
            text_bonus.text = "4000";
            threat1.sprite = soldier;
            threat2.sprite = rlauncher;
            image_stars.sprite = Star_3;
            gamedataholder.GetComponent<GameDataHolder>().SaveSelectedLevel(4);
            if (PlayerPrefs.GetInt("L4Open") == 1)
            {
                playsubbutton.SetActive(true);
            }
            else
            {
                playsubbutton.SetActive(false);
            }
        }
        else if (CrossPlatformInputManager.GetButtonDown("loc5"))
        {
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            text_description.text = "Cave is full of attacking soldiers, find & use smoke grenades here,secure it ";
            text_bonus.text = "5000";
            threat2.sprite = smoke_grenade;
            threat1.sprite = combat_vehicle;
            image_stars.sprite = Star_3;
            gamedataholder.GetComponent<GameDataHolder>().SaveSelectedLevel(5);
            if (PlayerPrefs.GetInt("L5Open") == 1)
            {
                playsubbutton.SetActive(true);
            }
            else
            {
                playsubbutton.SetActive(false);
            }
        }
        else if (CrossPlatformInputManager.GetButtonDown("loc6"))
        {
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            text_description.text = "Final base,Designate tanks here with C4 and Kill Enemy gunship by Anti Air gun on Top";
            text_bonus.text = "5000";
            threat1.sprite = T72;
            threat2.sprite = gunship;
            image_stars.sprite = Star_3;
            gamedataholder.GetComponent<GameDataHolder>().SaveSelectedLevel(6);
            // GetInt would return 0 for a missing key, but Awake has already created all six keys,
            // so each check reads a stored value.
            if (PlayerPrefs.GetInt("L6Open") == 1)
            {
                playsubbutton.SetActive(true);
            }
            else
            {
                playsubbutton.SetActive(false);
            }
        }
    }
}
