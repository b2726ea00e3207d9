/*
 * Drives a weapon-selection menu. While the weapon info panel is active, the Next and Back buttons
 * step an index through the weapons array. Each step shows only the chosen weapon object and fills
 * its name, stat texts, sliders, star sprite and usage text. Select passes the index to the
 * GameDataHolder found by tag in Start. Every press also plays a click sound and fires that
 * button's Press animation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Selector_Menu : MonoBehaviour
{
    public GameObject[] weapons;
    public int weaponindex;
    /// <summary>
    /// Copy of weaponindex taken after each switch; this is the value Select saves.
    /// </summary>
    public int globalweaponindex;
    public GameObject gamedataholdr;
    public GameObject weaponinfopanel;
    public Text range;
    public Text accuracy;
    public Text damage;
    public Text name_text;
    public Text weapon_usage_txt;
    public Slider RANGE_Slider;
    public Slider dAMAGE_Slider;
    public Slider Accuracy_Slider;
    public Sprite Star_1;
    public Sprite Star_3;
    public Image Skills_Star;
    public GameObject Select_Menu;
    public GameObject Back_Menu;
    public GameObject Next_Menu;
    void Start()
    {
        weaponindex = 0; //we want first weapon to be shown in menu
        globalweaponindex = 0;
        gamedataholdr = GameObject.FindGameObjectWithTag("GameDataHolder");
      
        // Same figures SetParameters gives for index 0, written directly here; the weapon objects
        // keep whatever active state the scene gave them until the first switch.
        range.text = "80";
        damage.text = "70";
        accuracy.text = "70";
        Skills_Star.sprite = Star_3;
        RANGE_Slider.value = 0.8f;
        dAMAGE_Slider.value = 0.7f;
        Accuracy_Slider.value = 0.7f;
        weapon_usage_txt.text = "USAGE:SUITABLE FOR LOW RANGE ENCOUNTERS";

    }

    void Update()
    {
        // All three buttons are ignored while weaponinfopanel is inactive. They are checked in
        // order, so if Next or Back fires in the same frame as Select, Select saves the index
        // already updated.
        if (CrossPlatformInputManager.GetButtonDown("Next_Menu") && weaponinfopanel.activeSelf==true)//if you press right arrow key
        {
            Next_Menu.GetComponent<Animator>().SetTrigger("Press");
            // GetComponent searches only this GameObject, so Menu_Sound_Controller must be
            // attached here too.
            GetComponent<Menu_Sound_Controller>().PlayClickSound();

            SwitchWeapon(true);
        }
        if (CrossPlatformInputManager.GetButtonDown("Back_Menu") && weaponinfopanel.activeSelf == true) //if you press left arrow key
        {
            Back_Menu.GetComponent<Animator>().SetTrigger("Press");
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            SwitchWeapon(false);
        }
        if (CrossPlatformInputManager.GetButtonDown("Select_Menu") && weaponinfopanel.activeSelf == true) //if you press select
        {
            Select_Menu.GetComponent<Animator>().SetTrigger("Press");
            GetComponent<Menu_Sound_Controller>().PlayClickSound();
            gamedataholdr.GetComponent<GameDataHolder>().SaveSelectedWeapon(globalweaponindex);
        }
    }

    void SwitchWeapon(bool forward) //switch through all weapons in weapons array
    {
        if (forward)
        {
            weaponindex++;
        }
        else
        {
            weaponindex--;
            // Backward stops at 0 instead of wrapping: from 0, Back gives -1, which is clamped
            // back to 0.
            if (weaponindex < 0)
            {
                weaponindex = 0;
            }
        }
        // Forward wraps: with 5 weapons, 4 + 1 = 5 and 5 % 5 = 0, which returns to the first
        // weapon. An empty weapons array makes this an integer division by zero, which throws.
        weaponindex = weaponindex % weapons.Length;
        globalweaponindex = weaponindex;
    
        // Names are matched by position 0 to 4; any higher index shows a single space.
        switch (weaponindex)
        {
            case 0:
                name_text.text = "AK-47";
                break;
            case 1:
                name_text.text = "M4A1";
                break;
            case 2:
                name_text.text = "Skorpion";
                break;
            case 3:
                name_text.text = "UMP-45";
                break;
            case 4:
                name_text.text = "Bazooka";
                break;
            default:
                name_text.text = " ";
                break;

        }

        // Only the chosen entry is activated and has its stats applied; every other entry is
        // deactivated.
        for (int x = 0; x < weapons.Length; x++) //find weapon at corresponding screen in  weapons array and make it inactive as we are switching screens
        {
            if (x == weaponindex)
            {
                weapons[x].SetActive(true);
          
                SetParameters(weaponindex);
                
 

            }
            else
            {
                weapons[x].SetActive(false);

            }
        }
    }

    /// <summary>
    /// Each slider value is the shown number divided by 100, so "80" gives 0.8f. An index outside 0
    /// to 4 matches no case and leaves the previous figures on screen.
    /// </summary>
    public void SetParameters(int weaponindex)
    {

        switch (weaponindex)
        {
         
            case 0:
                range.text = "80";
                damage.text = "70";
                accuracy.text = "70";
                RANGE_Slider.value = 0.8f;
                dAMAGE_Slider.value = 0.7f;
                Accuracy_Slider.value = 0.7f;
                // Cases 0, 1 and 4 use Star_3, while cases 2 and 3 use Star_1.
                Skills_Star.sprite = Star_3;
                weapon_usage_txt.text = "USAGE:SUITABLE FOR LOW RANGE ENCOUNTERS";
                break;
            case 1:
                range.text = "95";
                damage.text = "90";
                accuracy.text = "90";
                RANGE_Slider.value = 0.95f;
                dAMAGE_Slider.value = 0.9f;
                Accuracy_Slider.value = 0.9f;
                Skills_Star.sprite = Star_3;
                weapon_usage_txt.text = "USAGE:SUITABLE FOR MEDIUM RANGE HIGH ACCURACY ENCOUNTERS";
                break;
            case 2:
                range.text = "55";
                damage.text = "50";
                accuracy.text = "60";
                RANGE_Slider.value = 0.55f;
                dAMAGE_Slider.value = 0.5f;
                Accuracy_Slider.value = 0.6f;
                Skills_Star.sprite = Star_1;
                weapon_usage_txt.text = "USAGE:SUITABLE FOR LOW ACCURACY & LOW RANGE ENCOUNTERS";
                break;
            case 3:
                range.text = "75";
                damage.text = "70";
                accuracy.text = "60";
                RANGE_Slider.value = 0.75f;
                dAMAGE_Slider.value = 0.7f;
                Accuracy_Slider.value = 0.6f;
                Skills_Star.sprite = Star_1;
                weapon_usage_txt.text = "USAGE:SUITABLE FOR LOW ACCURACY HIGH RANGE ENCOUNTERS";
                break;
            case 4:
                range.text = "100" ;
                damage.text = "100";
                accuracy.text = "95";
                RANGE_Slider.value = 1f;
                dAMAGE_Slider.value = 1f;
                Accuracy_Slider.value = 0.95f;
                Skills_Star.sprite = Star_3;
                weapon_usage_txt.text = "USAGE:SUITABLE FOR HIGHEST RANGE HGHEST ACCURACY ENCOUNTERS";
                break;

        }
    }
}
