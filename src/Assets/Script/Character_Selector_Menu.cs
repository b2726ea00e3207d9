/*
 * Runs the character selection screen. Start shows the first character's stats, sliders, star
 * sprite and history. Update reacts to the Next, Back and Select buttons only while the info panel
 * is active, playing each button's "Press" animation and a click sound. Next and Back call
 * SwitchCharacter, which changes the index, rewrites the info panel and shows only the matching
 * character object. Select passes globalcharindex to GameDataHolder.SaveSelectedCharacter.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Character_Selector_Menu : MonoBehaviour {

	public GameObject[] characters;
	public int charindex = 0;
	public int globalcharindex = 0;
	public GameObject gamedataholdr;

	public GameObject charinfopanel;
	public Text Strength;
	public Text accuracy;
	public Text speed;
	public Text name_text;
	public Text Char_History;
	public Sprite Star_1;
	public Sprite Star_3;
	public Image Skills_Star;
	public Slider Strength_Slider;
	public Slider Speed_Slider;
	public Slider Accuracy_Slider;

	public GameObject Select_Menu;
	public GameObject Back_Menu;
	public GameObject Next_Menu;
	public GameObject Coming_Soon;

	void Start () {
		charindex = 0;
		globalcharindex = 0;
		// Found by tag once here; the Select button later relies on it holding a GameDataHolder
		// component.
		gamedataholdr = GameObject.FindGameObjectWithTag("GameDataHolder");
		Strength.text = "90";
		accuracy.text = "80";
		speed.text = "70";
		Skills_Star.sprite = Star_1;
		Char_History.text = "History:Bronze Star in Gulf Operations,Despite several injuries jack survived and saved the unit successfully";

		// Slider values are the stat texts as fractions of 100, so a strength of "90" is 0.90.
		Strength_Slider.value = 0.90f;
		Accuracy_Slider.value = 0.80f;
		Speed_Slider.value = 0.70f;
	}

	// Update is called once per frame
	void Update () {
		// Each button is ignored while charinfopanel is hidden, so the selection cannot change or
		// be saved off-screen.
		if (CrossPlatformInputManager.GetButtonDown("Next_Menu") && charinfopanel.activeSelf) {
			Next_Menu.GetComponent<Animator>().SetTrigger("Press");
			GetComponent<Menu_Sound_Controller>().PlayClickSound();
			SwitchCharacter (true);
		}
		if (CrossPlatformInputManager.GetButtonDown("Back_Menu") && charinfopanel.activeSelf) {
			Back_Menu.GetComponent<Animator>().SetTrigger("Press");
			GetComponent<Menu_Sound_Controller>().PlayClickSound();
			SwitchCharacter (false);
		}
		if (CrossPlatformInputManager.GetButtonDown("Select_Menu") && charinfopanel.activeSelf ) {
			Select_Menu.GetComponent<Animator>().SetTrigger("Press");
			GetComponent<Menu_Sound_Controller>().PlayClickSound();
			gamedataholdr.GetComponent<GameDataHolder>().SaveSelectedCharacter(globalcharindex);
		}
	}
	void SwitchCharacter(bool forward)
	{
		if (forward) {
			charindex++;
		} else {
			// Back stops at 0 instead of wrapping: from 0, charindex goes to -1 and is clamped
			// back to 0.
			charindex--;
			if (charindex < 0) {
				charindex = 0;
			}
		}
		// Forward wraps around. With two characters, 1 becomes 2, and 2 % 2 gives 0. characters
		// must be non-empty, because an integer % 0 throws.
		charindex = charindex % characters.Length;
		globalcharindex = charindex;
		switch (charindex) {
		case 0:
			name_text.text = "Jack";
			Strength.text = "90";
			accuracy.text = "80";
			speed.text = "70";
			Strength_Slider.value = 0.90f;
			Accuracy_Slider.value = 0.80f;
			Speed_Slider.value = 0.70f;
			Skills_Star.sprite = Star_1;
			Char_History.text="History:Bronze Star in Gulf Operations,Despite several injuries jack survived and saved the unit successfully";
			break;
		case 1:
			name_text.text = "Rohn";
			Strength.text = "90";
			accuracy.text = "90";
			speed.text = "80";
			Strength_Slider.value = 0.90f;
			Accuracy_Slider.value = 0.90f;
			Speed_Slider.value = 0.80f;
			Skills_Star.sprite = Star_3;
			Char_History.text="History:Silver Star in Gulf Operations,Rohn survived an deadly terror attack.killed terrorist to save civilians";
			break;
		// Reached only when characters has more than two entries; the stats and history then keep
		// the previous character's values.
		default :
			name_text.text=" ";
			break;
		}


		for (int i = 0; i < characters.Length; i++) {

			if (i == charindex) {
				characters [i].SetActive (true);
				// Coming_Soon is shown only while character 1 is the visible one.
				if (i == 1) {
					Coming_Soon.SetActive(true);
				} else {
					Coming_Soon.SetActive(false);
				}
			} else {
				characters [i].SetActive (false);
			}
		}
	}
}
