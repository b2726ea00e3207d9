// The gameplay scene's flow and the way back to the menu, pressed as a player presses them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test plays the gameplay scene only through commands, as a player would, and checks the
/// widgets and managers that result.
/// </summary>
public class GameplayTests
{
    static string Text(string name) => Play.Get<Text>(name).text;
    static string Sprite(string name) => Play.Get<Image>(name).sprite.name;
    static bool On(string name) => Play.Obj(name).activeInHierarchy;
    static T Mgr<T>() where T : Component => Play.Get<T>("GameManager");
    static Vector3 Jack => Play.Obj("jack").transform.position;
    static int Health => Play.Get<Joy_Health>("jack").currentHealth;
    /// <summary>
    /// GetFloat leaves v at 0 for a name never set, so an unset mixer value reads as 0 here.
    /// </summary>
    static float Mixer(string name) { Mgr<GamePlay_Parameters>().mainmixer.GetFloat(name, out float v); return v; }
    /// <summary>
    /// Counts how many times a clip with this name was played on InteractionSfx.
    /// </summary>
    static int Plays(string clip) => Play.Get<AudioSource>("InteractionSfx").played.Count(c => c.name == clip);
    const string Bravo = "Bravo!!!An Objective Completed";

    [Fact]
    public void Level_starts_with_the_menu_settings_at_its_checkpoint_with_the_chosen_weapon_then_intro_training_and_help()
    {
        Play.Start();
        // Whole numbers such as "-20" reach the menu as ints and "0.8" as a float, through the
        // send overloads.
        Play.Do("wait 9", "Settings_Menu", "send Menu SetMusicVol -20", "send Menu SetSfxVol -5",
            "send Menu SetSensitivity 0.8", "send Menu SetDifficulty 1", "Settings_Back");
        Play.Level(2, weapon: 1);
        GameObject heli = Play.Obj("Heli_intro"), cam = Play.Obj("Cam_Intro");
        Assert.Equal((-20f, -5f), (Mixer("musicvolume"), Mixer("sfxvolume")));
        Assert.Equal((0.8f, 0.8f), (Play.Get<Slider>("sens_slider").value, Play.Get<cam_aim_control>("MainCamera").aimsensitivity));
        // Difficulty 1 gives a detection range of 30. The hard-level test expects soldiers to see
        // jack from 42 and 48 away.
        Assert.Equal(30f, Play.Get<Enemy_Ai_Controller>("L2_Soldier_1").var_detection); // difficulty 1
        // The checkpoints the tests assert lie 1000 apart along z: 1000 for level 1, 2000 for
        // level 2 and 3000 for level 3.
        Assert.Equal(new Vector3(0, 0, 2000), Jack);
        Assert.Equal((true, false), (On("weapon_M4A1"), On("weapon_AK47")));
        // Of the six enemy groups, only the chosen level's group is active.
        for (int n = 1; n <= 6; n++) Assert.Equal(n == 2, Play.Obj("Level_" + n + "_Enemy").activeSelf);
        Assert.Equal("Find the Laser Designator", Text("text_obj_2"));
        Assert.StartsWith("By designating these tanks", Text("text_help_3"));
        Assert.False(heli == null);

        Play.Do("wait 3");
        Assert.True(heli == null && cam == null);
        Assert.Equal(new[] { "IFadein", "FIFO" }, Play.Get<Animator>("FadeScreen").triggers);
        Assert.Equal("Letś Get Started Soldier", Text("ins_text"));
        // The instruction messages change every 4 seconds.
        Play.Do("wait 4");
        Assert.Equal("Ok so this is Industrial Plant", Text("ins_text"));
        Play.Do("wait 4");
        Assert.Equal("Designate industrial tanks here for our air support team", Text("ins_text"));
        Assert.True(On("ins_panel")); // not hidden by the last message's end, due in the same frame
        // The help panel appears between 12 and 13.5 seconds after this point.
        Play.Do("wait 12");
        Assert.False(On("Help_Panel"));
        Play.Do("wait 1.5");
        Assert.True(On("Help_Panel"));
    }

    [Fact]
    public void Pause_freezes_time_after_a_second_its_buttons_mute_help_resume_and_menu_skips_the_splash()
    {
        Play.Start();
        Play.Level(1);
        Play.Do("wait 4", "Pause");
        Assert.Equal("Desert Entry", Text("text_level_title_pause"));
        Assert.True(On("Retry_Pause"));
        Assert.Equal("MenuTone", Play.Get<AudioSource>("BgMusic").clip.name);
        // Right after Pause, time still runs, and the menu music plays.
        Assert.Equal(1f, Time.timeScale);
        Play.Do("wait 1");
        // The time is read after that first second, so the following "wait 2" must leave Time.time
        // unchanged.
        float time = Time.time;
        Play.Do("wait 2", "Music_Pause");
        Assert.Equal(time, Time.time);
        // Music_Pause switches the master volume between -80, with the Mute sprite, and 0, with
        // the Sfx sprite.
        Assert.Equal(-80f, Mixer("mastervolume"));
        Assert.Equal("Mute", Sprite("Music_Pause"));
        Play.Do("Music_Pause", "Help");
        Assert.Equal(0f, Mixer("mastervolume"));
        Assert.Equal("Sfx", Sprite("Music_Pause"));
        Assert.True(On("Help_Panel"));
        Play.Do("Back_Settings");
        Assert.False(On("Help_Panel"));
        Play.Do("Resume_Pause");
        Assert.False(On("pausepanel"));
        Assert.Equal("BGmusic", Play.Get<AudioSource>("BgMusic").clip.name);
        Assert.True(Time.time > time);

        // After 1.5 s of pause, timeScale is 0. Going to the menu sets it back to 1 and skips the
        // splash.
        Play.Do("Pause", "wait 1.5");
        Assert.Equal(0f, Time.timeScale);
        // "Scene 0 loaded" comes back in the output that Do collects.
        Assert.Contains("Scene 0 loaded", Play.Do("Menu", "wait 0.5"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Obj("Splash_Panel").activeSelf);
        Assert.True(On("Play_Menu"));
    }

    [Fact]
    public void Retry_from_pause_resets_jack_health_pick_ups_and_enemies_at_the_checkpoint_until_no_retries_are_left()
    {
        Play.Start();
        Play.Level(1);
        // "goto Key" picks up the key, which completes objective 2. The soldier is shot from his
        // first waypoint while he hurts jack.
        Play.Do("wait 4", "goto Key", "goto L1_Soldier_1_wp1", "aim L1_Soldier_1", "hold Shoot 1", "wait 3");
        Assert.Equal("chekbox", Sprite("status_obj_2"));
        Assert.False(Play.Obj("Key").activeSelf);
        Assert.False(Play.Obj("L1_Soldier_1").activeSelf);
        Assert.True(Health < 100);
        Play.Do("Pause", "Retry_Pause");
        // Two retries are left after the first, so three are allowed in all.
        Assert.Equal("2 Retries left now soldier", Text("ins_text"));
        Assert.False(On("pausepanel"));
        Assert.Equal(new Vector3(0, 0, 1000), Jack);
        Assert.Equal(100, Health);
        Assert.True(Play.Obj("Key").activeSelf);
        Assert.Equal("chkbox_empty", Sprite("status_obj_2"));
        Assert.True(Play.Obj("L1_Soldier_1").activeSelf);
        // The retry also sets the group's kill count back to 0.
        Assert.Equal(0, Play.Get<Level1EnemyACt>("Level_1_Enemy").Kills);
        Vector3 revived = Play.Obj("L1_Soldier_1").transform.position;
        Play.Do("wait 1");
        Assert.NotEqual(revived, Play.Obj("L1_Soldier_1").transform.position); // he walks again
        Play.Do("goto L1_Soldier_1_wp1", "aim L1_Soldier_1", "hold Shoot 1.5", "wait 3");
        Assert.False(Play.Obj("L1_Soldier_1").activeSelf);

        // Two more retries use up the rest. The last Pause only opens the panel, so its buttons
        // can be read.
        Play.Do("Pause", "Retry_Pause", "Pause", "Retry_Pause", "Pause");
        Assert.Equal("0 Retries left now soldier", Text("ins_text"));
        Assert.False(On("Retry_Pause"));
        // The Retry button is hidden, so the default command refuses it.
        Assert.Contains("Retry_Pause is not on the screen", Play.Do("Retry_Pause"));
    }

    [Fact]
    public void All_three_objectives_and_the_next_trigger_complete_the_level_and_continue_opens_the_next()
    {
        Play.Start();
        Play.Level(3);
        // "goto C4" picks up the charge, which the mixer tanks need before planting.
        Play.Do("wait 4", "goto C4", "goto MixerTanks", "common_intr_button");
        Assert.Equal(("chekbox", "chekbox", "chkbox_empty"), (Sprite("status_obj_1"), Sprite("status_obj_2"), Sprite("status_obj_3")));
        Assert.Equal(Bravo, Text("ins_text"));
        // ObjComp plays once for each completed objective, here the first two.
        Assert.Equal(2, Plays("ObjComp"));
        Play.Do("goto chkpnttrigger3");
        Assert.Equal("Objetives still Pending", Text("ins_text"));
        // The next-level trigger only reports pending objectives until all three are done.
        Assert.False(On("MisnPasspanel"));

        Play.Do("goto IntelMachine", "common_intr_button", "goto chkpnttrigger3");
        Assert.Equal("Level Completed", Text("text_title"));
        // The score, bonus and medal come from three objectives with no kills. The high score is
        // saved as 3000.
        Assert.Equal(("3000", "0", "3000", "silver"), (Text("score_pass"), Text("kill_pass"), Text("bonus_text"), Sprite("medal_image")));
        Assert.Equal(3000, PlayerPrefs.GetInt("High_Score"));
        Assert.Contains("Quit_Pass is not on the screen", Play.Do("Quit_Pass")); // only at the game's end
        Play.Do("wait 6");
        // Six seconds after the level ends, timeScale is 0.
        Assert.Equal(0f, Time.timeScale);
        Play.Do("Continue_Pass");
        Assert.False(On("MisnPasspanel"));
        Assert.Equal((true, false), (Play.Obj("Level_4_Enemy").activeSelf, Play.Obj("Level_3_Enemy").activeSelf));
        Assert.Equal("Find the Bazooka gun", Text("text_obj_2"));
        Assert.Equal("chkbox_empty", Sprite("status_obj_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("L4Open"));
        Play.Do("Pause", "Menu", "Play_Menu", "Continue_Menu", "Continue_Menu", "loc4");
        Assert.True(On("Play_SubLevel"));
    }

    [Fact]
    public void Retry_pass_goes_back_one_checkpoint_to_replay_the_level()
    {
        Play.Start();
        Play.Level(3);
        Play.Do("wait 4", "goto C4", "goto MixerTanks", "common_intr_button", "goto IntelMachine", "common_intr_button",
            "goto chkpnttrigger3", "wait 6", "Retry_Pass");
        Assert.False(On("MisnPasspanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(0, 0, 3000), Jack);
        Assert.Equal((true, false), (Play.Obj("Level_3_Enemy").activeSelf, Play.Obj("Level_4_Enemy").activeSelf));
        // The C4 is back in place and the manager's C4 flag is cleared, so it must be picked up
        // again.
        Assert.Equal((true, false), (Play.Obj("C4").activeSelf, Mgr<Collecible_Game_Manager>().C4));
        Assert.Equal("chkbox_empty", Sprite("status_obj_1"));
        Play.Do("goto chkpnttrigger3");
        Assert.Equal("Objetives still Pending", Text("ins_text"));
    }

    [Fact]
    public void A_fallen_soldier_adds_100_with_a_pop_up_for_a_second_and_counts_as_a_kill()
    {
        Play.Start();
        Play.Level(1);
        Play.Do("wait 4", "goto L1_Soldier_1_wp1", "aim L1_Soldier_1", "hold Shoot 1");
        Assert.Equal("100", Text("ScoreText"));
        Assert.True(On("instant_score"));
        Assert.Equal("+100", Text("instant_score"));
        Assert.Equal(1, Play.Get<ScoreTextManager>("ScoreText").Kills);
        Play.Do("wait 1");
        // The "+100" pop-up hides after one second.
        Assert.False(On("instant_score"));
    }

    [Fact]
    public void A_pick_up_ticks_its_objective_and_vanishes_and_the_health_pack_heals_up_to_100()
    {
        Play.Start();
        Play.Level(4);
        Play.Do("wait 4", "goto Bazooka");
        Assert.Equal("chekbox", Sprite("status_obj_2"));
        Assert.Equal(Bravo, Text("ins_text"));
        Assert.True(Mgr<Collecible_Game_Manager>().Bazooka);
        // A picked-up objective item is only hidden, while the health pack below is removed
        // altogether.
        Assert.False(Play.Obj("Bazooka").activeSelf);
        Play.Do("goto L4_Guard", "wait 0.3");
        Assert.InRange(Health, 1, 99);
        // Starting below 100, the health pack brings jack to exactly 100 and no further.
        Play.Do("goto HealthPack_4");
        Assert.Equal(100, Health);
        Assert.Equal(100f, Play.Get<Slider>("HealthSlider").value);
        // Checks every object, inactive ones included, so the health pack must be destroyed, not
        // just hidden.
        Assert.DoesNotContain(Engine.Objects, o => o != null && o.name == "HealthPack_4");
    }

    [Fact]
    public void Doors_open_only_once_the_level_is_complete_and_the_mixers_need_the_c4()
    {
        Play.Start();
        Play.Level(3);
        Play.Do("wait 4", "goto door_trigger_3");
        Assert.Equal("Unlock", Text("pop_text"));
        Play.Do("common_intr_button");
        Assert.Equal("Objectives pending", Text("ins_text"));
        Assert.True(Play.Obj("cube_stopper_3").activeSelf);
        Play.Do("goto MixerTanks");
        Assert.Equal("Plant", Text("pop_text"));
        Play.Do("common_intr_button");
        // Planting without the C4 is refused.
        Assert.Equal("No C4 Collected", Text("ins_text"));

        Play.Do("goto C4", "goto MixerTanks", "common_intr_button");
        // Planting moves jack to (30, 0, 3024), an offset of (30, 0, 24) from the level 3
        // checkpoint.
        Assert.Equal(new Vector3(30, 0, 3024), Jack);
        Assert.Contains(Engine.Objects, o => o != null && o.name.StartsWith("C4_Pref") && o.activeInHierarchy);
        Assert.False(On("popup_interaction"));
        Play.Do("goto IntelMachine");
        Assert.Equal("Hack", Text("pop_text"));
        Play.Do("common_intr_button", "goto door_trigger_3", "common_intr_button");
        Assert.False(Play.Obj("cube_stopper_3").activeSelf);
        Assert.Contains("door_open", Play.Get<Animator>("door_panel_3").triggers);
        // Opening the door moves jack to (-40, 0, 3061).
        Assert.Equal(new Vector3(-40, 0, 3061), Jack);
        Assert.False(On("weapon_AK47"));
        Play.Do("wait 4.1");
        Assert.True(On("Help_Panel"));
    }

    [Fact]
    public void Smoke_needs_the_grenades_and_the_t72_objective_needs_all_three_charges()
    {
        Play.Start();
        Play.Level(5);
        Play.Do("wait 4", "goto SmokeCrate");
        Assert.Equal("Throw", Text("pop_text"));
        Play.Do("common_intr_button");
        // Without the grenades, the crate does not complete objective 2.
        Assert.Equal("chkbox_empty", Sprite("status_obj_2"));
        Play.Do("goto SmokeGrenades", "goto SmokeCrate", "common_intr_button");
        Assert.Equal(("chekbox", "chekbox"), (Sprite("status_obj_1"), Sprite("status_obj_2")));
        // Throwing the smoke moves jack to (-30, 0, 5024).
        Assert.Equal(new Vector3(-30, 0, 5024), Jack);

        Play.Do("Pause", "Menu");
        Play.Level(6);
        Play.Do("wait 4", "goto T72_1", "common_intr_button", "goto T72_2", "common_intr_button");
        // Two of the three T72 charges still leave the objective open. The third completes it, and
        // all three charges remain in the scene.
        Assert.Equal("chkbox_empty", Sprite("status_obj_2"));
        Play.Do("goto T72_3");
        Assert.Equal("Plant", Text("pop_text"));
        Play.Do("common_intr_button");
        Assert.Equal("chekbox", Sprite("status_obj_2"));
        Assert.Equal(3, Engine.Objects.Count(o => o != null && o.name.StartsWith("C4_Pref") && o.activeInHierarchy));
    }

    [Fact]
    public void The_designator_spot_opens_the_scope_and_designating_the_tank_counts_once()
    {
        Play.Start();
        Play.Level(2);
        Play.Do("wait 4", "goto DesignatorSpot");
        // Without the designator, the spot only gives a message and the scope stays closed.
        Assert.Equal("Find a Designator Soldier", Text("ins_text"));
        Assert.False(On("SniperScope"));
        // Jack goes back to the checkpoint before returning, so the spot sees him arrive again.
        Play.Do("goto chkpnt1", "goto LaserDesignator", "goto DesignatorSpot");
        Assert.True(On("SniperScope"));
        // The scope replaces the crosshair while designating.
        Assert.False(On("Aim"));
        Assert.Equal("Designate", Text("pop_text"));
        Play.Do("aim DesigTank", "common_intr_button");
        Assert.Equal("chekbox", Sprite("status_obj_3"));
        Assert.False(On("SniperScope"));
        Assert.True(On("Aim"));
        // ObjComp has played twice, once for objective 2, the designator pick-up, and once for
        // objective 3, the tank. DesigRadio plays once for the designation.
        Assert.Equal((2, 1), (Plays("ObjComp"), Plays("DesigRadio")));

        Play.Do("goto chkpnt1", "goto DesignatorSpot", "aim DesigTank", "common_intr_button");
        // Designating the tank again plays the radio but gives no second ObjComp.
        Assert.Equal((2, 2), (Plays("ObjComp"), Plays("DesigRadio")));

        Play.Do("Pause", "Retry_Pause", "goto LaserDesignator", "goto DesignatorSpot", "aim DesigTank", "common_intr_button");
        // After a retry, the designator must be picked up again before the tank can be designated
        // once more.
        Assert.Equal("chekbox", Sprite("status_obj_3"));
    }
}
