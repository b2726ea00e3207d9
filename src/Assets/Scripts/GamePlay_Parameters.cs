/*
 * Loads the saved settings from PlayerPrefs in Awake and applies them to the audio mixer, the
 * camera's aim sensitivity and the slider, and tracks how many retries are left. Static fields let
 * other scripts read the loaded values without a reference. When nothing is saved, the defaults
 * are music -13 dB, sfx 0 dB, sensitivity 0.5 and difficulty 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class GamePlay_Parameters : MonoBehaviour
{

    public GameObject game_data_holder;
    public GameObject maincam;

    public static float MusicVolume;
    public static float SfxVolume;
    public static float Sensitivity;
    public static int Difficulty;
    public AudioMixer mainmixer;
    public Slider sens_slider;

    public int Retry_Counts;

    void Awake()
    {
        game_data_holder = GameObject.FindGameObjectWithTag("GameDataHolder");
        // Each load of this scene starts with 3 retries.
        Retry_Counts = 3;

        MusicVolume = PlayerPrefs.GetFloat("mvolume", -13f);
        mainmixer.SetFloat("musicvolume", MusicVolume);
        SfxVolume = PlayerPrefs.GetFloat("svolume", 0f);
        mainmixer.SetFloat("sfxvolume", SfxVolume);
        Sensitivity = PlayerPrefs.GetFloat("sens", 0.5f);
        maincam.GetComponent<cam_aim_control>().SetAimSensitivity(Sensitivity);

        sens_slider.value = Sensitivity;

        Difficulty = PlayerPrefs.GetInt("Diff", 0);
    }

    public int GetDifficultyLevel()
    {
        return Difficulty;
    }

    public bool CanRetry()
    {
        return Retry_Counts > 0;
    }


    /// <summary>
    /// The count stops at zero and is always announced afterwards; for example, 3 becomes 2 and the
    /// message reads "2 Retries left now soldier".
    /// </summary>
    public void UpdateRetryCount()
    {
        if (Retry_Counts > 0)
        {
            Retry_Counts--;
        }
        GetComponent<Instruction_Controller>().Instruct_Jack(Retry_Counts.ToString() + " Retries left now soldier");
    }
}
