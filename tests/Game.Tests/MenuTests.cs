// The menu scene, pressed as a player presses it.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts a run with Play.Start and presses menu buttons by name through Play.Do, whose
/// return value is the concatenated log of the commands; most tests wait 9 s first to get past the
/// splash.
/// </summary>
public class MenuTests
{
    static string Text(string name) => Play.Get<Text>(name).text;
    /// <summary>
    /// Found by tag on every access, so it reads the current run's holder of the character, weapon,
    /// level and settings chosen in the menu.
    /// </summary>
    static GameDataHolder Holder => GameObject.FindGameObjectWithTag("GameDataHolder").GetComponent<GameDataHolder>();

    [Fact]
    public void Splash_shows_eight_seconds_with_the_room_music_off_then_the_menu()
    {
        Play.Start();
        Play.Do("wait 7.5");
        Assert.True(Play.Obj("Splash_Panel").activeSelf);
        // At 7.5 s the room music's source is still disabled.
        Assert.False(Play.Get<AudioSource>("Selection_Room").enabled);
        Play.Do("wait 1");
        Assert.False(Play.Obj("Splash_Panel").activeSelf);
        // By 8.5 s the splash is gone and the room music is playing.
        Assert.True(Play.Get<AudioSource>("Selection_Room").isPlaying);
    }

    [Fact]
    public void Play_and_two_continues_lead_through_character_weapon_and_map_to_the_loading_level()
    {
        Play.Start();
        Play.Do("wait 9", "Play_Menu");
        Assert.Equal("Select Your Character", Text("Select_Title"));
        Assert.Equal("Jack", Text("Name_Title"));
        // Continue moves from character to weapon on the same panel; only the titles change.
        Play.Do("Continue_Menu");
        Assert.Equal("Select Your Weapon", Text("Select_Title"));
        Assert.Equal("AK-47", Text("Name_Title"));
        Assert.False(Play.Obj("level_panel").activeSelf);
        Play.Do("Continue_Menu");
        Assert.True(Play.Obj("level_panel").activeSelf);
        Assert.False(Play.Obj("weponinfopanel").activeSelf);
        Play.Do("Play_SubLevel");
        Assert.True(Play.Obj("loading_panel").activeSelf);
        // Pressing play turns off the menu music source.
        Assert.False(Play.Get<Menu_Sound_Controller>("Menu").source_menu.enabled);
        // Loading runs in the background: after 0.3 s the scene is not loaded and the slider sits
        // partway.
        Assert.DoesNotContain("Scene 1 loaded", Play.Do("wait 0.3"));
        Assert.InRange(Play.Get<Slider>("Loading_Slider").value, 0.1f, 0.99f);
        string log = Play.Do("wait 1");
        Assert.Contains("Scene 1 loaded", log);
        // No location was pressed, so the holder keeps level 1.
        Assert.Equal(1, Holder.SelectedLevelIndex);
    }

    [Fact]
    public void Characters_cycle_with_their_stats_and_the_choice_is_saved()
    {
        Play.Start();
        Play.Do("wait 9", "Play_Menu", "Back_Menu");
        Assert.Equal("Jack", Text("Name_Title"));
        Play.Do("Next_Menu");
        // Next steps from Jack to Rohn, which shows its own stars, speed, history and model.
        Assert.Equal("Rohn", Text("Name_Title"));
        Assert.Equal("Star_3", Play.Get<Image>("Char_Stars").sprite.name);
        Assert.Equal(0.8f, Play.Get<Slider>("Char_Speed_Slider").value);
        Assert.StartsWith("History:Silver Star", Text("Char_History"));
        Assert.True(Play.Obj("Coming_Soon").activeSelf);
        Assert.True(Play.Obj("Rohn").activeSelf);
        Play.Do("Select_Menu");
        // Select saves index 1 for Rohn.
        Assert.Equal(1, Holder.SelectedCharIndex);
        Play.Do("Next_Menu");
        // Next from Rohn comes back to Jack, so the character list wraps.
        Assert.Equal("Jack", Text("Name_Title"));
        Assert.False(Play.Obj("Coming_Soon").activeSelf);
    }

    [Fact]
    public void Weapons_cycle_with_their_stats_and_the_choice_is_saved()
    {
        Play.Start();
        // Two presses from the AK-47 reach the Skorpion, saved below as index 2.
        Play.Do("wait 9", "Play_Menu", "Continue_Menu", "Next_Menu", "Next_Menu");
        Assert.Equal("Skorpion", Text("Name_Title"));
        Assert.Equal("55", Text("Weapon_Range"));
        Assert.Equal(0.5f, Play.Get<Slider>("Weapon_Damage_Slider").value);
        Assert.Equal("USAGE:SUITABLE FOR LOW ACCURACY & LOW RANGE ENCOUNTERS", Text("Weapon_Usage"));
        Assert.True(Play.Obj("Skorpion").activeSelf);
        Assert.False(Play.Obj("AK-47").activeSelf);
        Play.Do("Select_Menu");
        Assert.Equal(2, Holder.SelectedWeaponIndex);
        // Choosing a weapon leaves the character index at its default 0.
        Assert.Equal(0, Holder.SelectedCharIndex);
        Play.Do("Next_Menu", "Next_Menu", "Next_Menu");
        // Three more presses come round to the AK-47 again, so the weapon list wraps.
        Assert.Equal("AK-47", Text("Name_Title"));
    }

    [Fact]
    public void Levels_show_their_briefing_and_the_play_button_only_once_opened()
    {
        Play.Start();
        // A locked level still shows its briefing and is recorded as selected, but its play button
        // stays hidden.
        Play.Do("wait 9", "Play_Menu", "Continue_Menu", "Continue_Menu", "loc2");
        Assert.StartsWith("Illegal Drug Plants", Text("Level_Description"));
        Assert.Equal("2000", Text("Level_Bonus"));
        Assert.Equal("industrial_tanks", Play.Get<Image>("Threat_1").sprite.name);
        Assert.Equal(2, Holder.SelectedLevelIndex);
        Assert.False(Play.Obj("Play_SubLevel").activeSelf);
        Play.Do("loc1");
        Assert.True(Play.Obj("Play_SubLevel").activeSelf);
        Assert.Equal(1, Holder.SelectedLevelIndex);

        // The key follows the same "L" + n + "Open" form that Play.Level sets, so the same press
        // now shows the play button.
        PlayerPrefs.SetInt("L2Open", 1);
        Play.Do("loc2");
        Assert.True(Play.Obj("Play_SubLevel").activeSelf);
    }

    [Fact]
    public void Settings_are_stored_for_the_level_and_the_next_run_and_the_high_score_shows()
    {
        Play.Start();
        Play.Do("wait 9", "Settings_Menu", "send Menu SetMusicVol -20", "send Menu SetSfxVol -5",
            "send Menu SetSensitivity 0.8", "send Menu SetDifficulty 2");
        Assert.True(Play.Obj("Settings_Panel").activeSelf);
        // With saved prefs cleared, the high score shows 1000.
        Assert.Equal("1000", Text("High_Score"));
        Assert.Equal(-20f, Holder.Music_Volume);
        Assert.Equal(2, Holder.difficulty_index);
        // The music volume also reaches the menu mixer's "menuvolume" parameter.
        Play.Get<Settings_Menu>("Menu").menumixer.GetFloat("menuvolume", out float volume);
        Assert.Equal(-20f, volume);

        PlayerPrefs.SetInt("High_Score", 4200);
        // fresh: false keeps the saved prefs, so the settings survive the restart and the new high
        // score is shown.
        Play.Start(fresh: false);
        Assert.Equal(-20f, PlayerPrefs.GetFloat("mvolume"));
        Assert.Equal(-5f, PlayerPrefs.GetFloat("svolume"));
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("sens"));
        Assert.Equal(2, PlayerPrefs.GetInt("Diff"));
        Assert.Equal("4200", Text("High_Score"));
        Play.Do("Settings_Back");
        Assert.False(Play.Obj("Settings_Panel").activeSelf);
    }

    [Fact]
    public void Help_about_rate_share_and_quit()
    {
        Play.Start();
        Play.Do("wait 9", "Help_Menu");
        Assert.True(Play.Obj("Help_panel").activeSelf);
        Play.Do("Back_Help", "About_Menu");
        Assert.False(Play.Obj("Help_panel").activeSelf);
        Assert.True(Play.Obj("About_Panel").activeSelf);
        Play.Do("About_Back");
        Assert.False(Play.Obj("About_Panel").activeSelf);
        // Rate is checked through the OpenURL line it logs.
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.gunshooter", Play.Do("Rate_Menu"));
        string share = Play.Do("Share_Menu");
        Assert.Contains("Gun Shooter:The Amazing Action Adventure", share);
        // The share text carries the high score, here 1000 from the cleared prefs.
        Assert.Contains("Can you Beat My Score: 1000", share);
        Assert.Contains("startActivity", share);
        // HasQuit stays false until Quit is pressed.
        Assert.False(Application.HasQuit);
        Play.Do("Quit_Menu");
        Assert.True(Application.HasQuit);
    }
}
