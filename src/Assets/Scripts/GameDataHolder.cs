/*
 * Holds the menu choices (weapon, character and level indices), the volumes, the sensitivity, the
 * difficulty and a started flag on an object that survives scene loads, so later scenes can read
 * what earlier ones chose. Each Save method overwrites one field with no range check, and the
 * started flag can only be set to true here.
 */
using UnityEngine;

public class GameDataHolder : MonoBehaviour
{
    public int SelectedWeaponIndex;
    public int SelectedCharIndex;
    public int SelectedLevelIndex;

    public float Music_Volume;
    public float Sfx_Volume;
    public float sensitivity;
    public int difficulty_index;

    public bool gameStared = false;

    void Awake()
    {

        // Without this, the object and every stored choice would be destroyed when the next scene
        // loads.
        DontDestroyOnLoad(this.gameObject);
    }

    public bool IsGameStarted()
    {
        return gameStared;
    }

    public void SetGameStarted()
    {
        gameStared = true;
    }

    public void SaveSelectedWeapon(int weaponindex)
    {
        SelectedWeaponIndex = weaponindex;
    }

    public void SaveSelectedCharacter(int charindex)
    {
        SelectedCharIndex = charindex;
    }

    public void SaveSelectedLevel(int levelindex)
    {
        SelectedLevelIndex = levelindex;
    }

    public void SaveMusicVolume(float mvolume)
    {
      Music_Volume = mvolume;
    }

    public void SaveSfxVolume(float svolume)
    {
      Sfx_Volume = svolume;
    }

    public void SaveSensitivity(float sens)
    {
      sensitivity = sens;
    }

    public void SaveDifficulty(int diff)
    {
      difficulty_index = diff;
    }
}
