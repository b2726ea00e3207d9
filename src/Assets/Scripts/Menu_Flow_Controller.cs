/*
 * Runs the main menu scene. On entry it either plays a timed splash or skips it, then polls named
 * cross-platform input buttons every frame and shows or hides the matching panels. Play leads to
 * character selection, a first Continue leads to weapon selection, a second Continue opens the
 * level panel, and that panel's play button loads scene index 1 asynchronously while a slider
 * shows progress. Every button press plays a click through Menu_Sound_Controller on the same
 * object, and most also fire a "Press" animator trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

public class Menu_Flow_Controller : MonoBehaviour
{
    public GameObject Menu_panel;
    public GameObject Charinfopanel;
    public GameObject CharacterCamObj;
    public GameObject magicring;
    public GameObject level_panel;
    public GameObject Help_panel;
    public GameObject menu_bottom_panel;
    public GameObject menu_select_buttons;
    public GameObject menu_top_panel;
    public GameObject Settings_Panel;
    public GameObject About_Panel;
    public GameObject characterselectimage;
    public GameObject Buttons_Menu;
    public GameObject ContButton;
    public GameObject SelectButton;
    public GameObject Next_Menu;
    public GameObject weaponinfo;
    public GameObject loading_panel;
    public GameObject weaponselectimg;
    public GameObject weponinfopanel;
    public GameObject weaponholder;
    public GameObject bigdaddyimage;
    public GameObject Text_Names;
    public Slider slider;
    public Text Select_Title;
    public Text Name_Title;
    //Button Animation
    public GameObject Settings_menu;
    public GameObject About_menu;
    public GameObject about_back;
    public GameObject Rate_menu;
    public GameObject Share_menu;
    public GameObject play_menu;
    public GameObject quit_menu;
    public GameObject help_menu;
    public GameObject play_sublevel;
    public GameObject continue_menu;
    public GameObject back_settings;
    public GameObject coming_soon;
    public GameObject gameDataHolder;
    public GameObject Selection_Room;
    public GameObject Splash_Panel;
    public string subject;
    public string body;

    /// <summary>
    /// Finds the shared GameDataHolder by tag so that Start can query it. The share body is built
    /// once here and embeds the saved high score, which falls back to 1000 when no "High_Score" key
    /// exists.
    /// </summary>
    private void Awake()
    {
        gameDataHolder = GameObject.FindGameObjectWithTag("GameDataHolder");
        subject = "Gun Shooter:The Amazing Action Adventure";
        body = "Can you Beat My Score: " + PlayerPrefs.GetInt("High_Score", 1000) + " in this amazing Game "+" "+"https://play.google.com/store/apps/details?id=com.example.gunshooter";
    }

    /// <summary>
    /// The splash runs only while GameDataHolder reports that the game has not started. The
    /// coroutine calls SetGameStarted when it ends, and that is the state this branch checks.
    /// </summary>
    private void Start()
    {
        if (!gameDataHolder.GetComponent<GameDataHolder>().IsGameStarted())
        {
            StartCoroutine("Start_With_Splash");
        }
        else
        {
           
            Selection_Room.GetComponent<AudioSource>().enabled = true;
            Splash_Panel.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps the Selection_Room audio off for the 8 seconds the splash stays up, then turns the
    /// audio on and hides the splash. Start launches it by its string name, so renaming the method
    /// also means changing that call.
    /// </summary>
    public IEnumerator Start_With_Splash()
    {
        Selection_Room.GetComponent<AudioSource>().enabled = false;
        yield return new WaitForSeconds(8f);
        Selection_Room.GetComponent<AudioSource>().enabled = true;
        Splash_Panel.SetActive(false);
        gameDataHolder.GetComponent<GameDataHolder>().SetGameStarted();
    }

    // Update is called once per frame
    void Update()
    {
        // Play, Quit, Help and Back_Help are independent checks. From Continue_Menu down, the
        // checks form a single else-if chain, so at most one of those actions runs per frame.
        if (CrossPlatformInputManager.GetButtonDown("Play_Menu"))
        {
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            play_menu.GetComponent<Animator>().SetTrigger("Press");
            Menu_panel.SetActive(false);
            menu_bottom_panel.SetActive(false);
            CharacterCamObj.SetActive(true);
            magicring.SetActive(true);
            Charinfopanel.SetActive(true);
            menu_select_buttons.SetActive(true);
            characterselectimage.SetActive(true);
            Select_Title.text = "Select Your Character";
            Name_Title.text = "Jack";
        }
        if (CrossPlatformInputManager.GetButtonDown("Quit_Menu"))
        {
            quit_menu.GetComponent<Animator>().SetTrigger("Press");
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            Application.Quit();
        }
        if (CrossPlatformInputManager.GetButtonDown("Help_Menu"))
        {
            help_menu.GetComponent<Animator>().SetTrigger("Press");
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            Help_panel.SetActive(true);
        }
        if (CrossPlatformInputManager.GetButtonDown("Back_Help"))
        {
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            Help_panel.SetActive(false);
        }
        // Continue is a two-stage step that depends on which panel is showing. This branch hides
        // the character panel, so the next Continue press fails this test and reaches the weapon
        // branch. If neither panel is active, the press matches nothing.
        if (CrossPlatformInputManager.GetButtonDown("Continue_Menu") && Charinfopanel.activeSelf==true)
        {
            continue_menu.GetComponent<Animator>().SetTrigger("Press");
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            Charinfopanel.SetActive(false);
            CharacterCamObj.SetActive(false);
            bigdaddyimage.SetActive(false);
            //Select Wepaon
            if (coming_soon.activeSelf == true)
            {
                coming_soon.SetActive(false);
            }

            Select_Title.text = "Select Your Weapon";
            Name_Title.text = "AK-47";
            weponinfopanel.SetActive(true);
            weaponholder.SetActive(true);
        }
        else if (CrossPlatformInputManager.GetButtonDown("Continue_Menu") && weponinfopanel.activeSelf == true)
        {
            // This second Continue stage swaps weapon selection for the level panel and hides the
            // ring, the top panel and the selection widgets.
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            weponinfopanel.SetActive(false);
            weaponholder.SetActive(false);
            level_panel.SetActive(true);
            menu_top_panel.SetActive(false);
            magicring.SetActive(false);
            menu_select_buttons.SetActive(false);
            characterselectimage.SetActive(false);
        }
        else if (CrossPlatformInputManager.GetButtonDown("Play_SubLevel") && level_panel.activeSelf==true)
        {
            // Only counts while the level panel is visible. It mutes the menu's own AudioSource
            // and shows the loading panel before loading starts.
            play_sublevel.GetComponent<Animator>().SetTrigger("Press");
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            GetComponent<Menu_Sound_Controller>().source_menu.enabled = false;
            loading_panel.SetActive(true);
            level_panel.SetActive(false);
            // Always loads build index 1, whatever level was picked. Selector_Level_Menu hands the
            // picked level to GameDataHolder.
            StartCoroutine(Loadbycoroutine(1));
        }
        else if (CrossPlatformInputManager.GetButtonDown("Settings_Menu"))
        {
            // Settings and About each open their panel with one button and close it with a
            // separate back button. The activeSelf checks leave the panel as it is on a repeated
            // press.
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            Settings_menu.GetComponent<Animator>().SetTrigger("Press");
            if (Settings_Panel.activeSelf == false)
            {
                Settings_Panel.SetActive(true);
            }
        }
        else if (CrossPlatformInputManager.GetButtonDown("Settings_Back"))
        {
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            back_settings.GetComponent<Animator>().SetTrigger("Press");
            if (Settings_Panel.activeSelf == true)
            {
                Settings_Panel.SetActive(false);
            }
        }
        else if (CrossPlatformInputManager.GetButtonDown("About_Menu"))
        {
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            About_menu.GetComponent<Animator>().SetTrigger("Press");
            if (About_Panel.activeSelf == false)
            {
                About_Panel.SetActive(true);
            }
        }
        else if (CrossPlatformInputManager.GetButtonDown("About_Back"))
        {
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            about_back.GetComponent<Animator>().SetTrigger("Press");
            if (About_Panel.activeSelf == true)
            {
                About_Panel.SetActive(false);
            }
        }
        else if (CrossPlatformInputManager.GetButtonDown("Rate_Menu"))
        {
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            Rate_menu.GetComponent<Animator>().SetTrigger("Press");
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gunshooter");
        }
        else if (CrossPlatformInputManager.GetButtonDown("Share_Menu"))
        {
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            Share_menu.GetComponent<Animator>().SetTrigger("Press");
            // Builds an Android ACTION_SEND intent of type text/plain that carries the subject and
            // body from Awake, then starts it from Unity's current activity so another app can
            // share the text.
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
    }
    /// <summary>
    /// Waits 0.2 seconds so the loading panel appears, then updates the slider every frame until
    /// the load is done. Unity reports load progress only up to 0.9, so dividing by 0.9 fills the
    /// slider. For example, a raw 0.45 shows as 0.5 and 0.9 shows as 1, and Clamp01 caps anything
    /// above.
    /// </summary>
    IEnumerator Loadbycoroutine(int sceneindex)
    {
        yield return new WaitForSeconds(0.2f);
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneindex);
        while (!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / .9f);
            slider.value = progress;
            yield return null;
        }
    }
}
