using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
public class Settings_Menu : MonoBehaviour
{
    public GameObject game_data;
    public AudioMixer menumixer;
    public Text high_score;

    private void Awake()
    {
        // Falls back to 1000 when no high score has been saved yet.
        high_score.text =PlayerPrefs.GetInt("High_Score",1000).ToString();
    }
    void Start()
    {
        // The setters below need game_data, which is only assigned here, so they must not run
        // before Start.
        game_data = GameObject.FindGameObjectWithTag("GameDataHolder"); //find master/ GameDataHolder empty game object which stores data contiguously
    }

    public void SetMusicVol(float mvolume)
    {
        game_data.GetComponent<GameDataHolder>().SaveMusicVolume(mvolume); //store music level from slider to master  game data holder 
        // The "menuvolume" name must match the parameter exposed on the mixer; sfx volume never
        // touches the mixer.
        menumixer.SetFloat("menuvolume", mvolume);//accesses game mixer exposed and adjust global volume
        // These PlayerPrefs keys must match wherever the values are read back.
        PlayerPrefs.SetFloat("mvolume", mvolume); //store playprefd data to local hard disk
    }

    public void SetSfxVol(float svolume)
    {
        game_data.GetComponent<GameDataHolder>().SaveSfxVolume(svolume);//store storesfx level from slider to master  game data holder 
        PlayerPrefs.SetFloat("svolume", svolume);//store playprefd data to local hard disk
    }

    public void SetSensitivity(float sens)
    {
        game_data.GetComponent<GameDataHolder>().SaveSensitivity(sens);//store sens value from slider to master  game data holder 
        PlayerPrefs.SetFloat("sens", sens);//store playprefd data to local hard disk
    }

    public void SetDifficulty(int diff)
    {
        game_data.GetComponent<GameDataHolder>().SaveDifficulty(diff);//store diff state from dropdown to master  game data holder 
        PlayerPrefs.SetInt("Diff", diff);//store playprefd data to local hard disk
        
    }
}
