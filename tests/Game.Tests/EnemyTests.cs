// Enemies, gunship and the end, played as a player plays them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

/// <summary>
/// Each test starts the game and plays it with command strings in the form Game.Run reads, then
/// reads components back by object name.
/// </summary>
public class EnemyTests
{
    static string Text(string name) => Play.Get<Text>(name).text;
    /// <summary>
    /// Objective i's status sprite name: "chekbox" when it is done, "chkbox_empty" when it is not.
    /// </summary>
    static string Status(int i) => Play.Get<Image>("status_obj_" + i).sprite.name;
    static int Health => Play.Get<Joy_Health>("jack").currentHealth;
    /// <summary>
    /// Counts only active objects with exactly this name, so spawned copies are counted by their
    /// "(Clone)" names.
    /// </summary>
    static int Count(string name) => Engine.Objects.Count(o => o != null && o.name == name && o.activeInHierarchy);
    // Aim and fire: held 0.2 s, two shots at the fire rate of 0.1 s, UMP-45: 2 x 50.
    static void Shoot(string target) => Play.Do("wait 0.2", "aim " + target, "hold Shoot 0.2");

    // Level 6: at the anti-air gun, in its camera, ten aimed shots of 10 bring the gunship down.
    static void DownTheGunship()
    {
        Play.Level(6);
        Play.Do("goto AntiAirGun", "AntiAirButton");
        // The aim is repeated each round because "aim" points at the gunship where it is at that
        // moment, and the gunship moves.
        for (int i = 0; i < 10; i++) Play.Do("aim Heli_Enemy", "Shoot", "wait 0.1");
    }

    [Fact]
    public void Soldiers_chase_jack_fire_within_ten_die_for_a_hundred_and_a_guard_fires_near_him_and_turns_back()
    {
        Play.Start();
        Play.Level(1, 3); // UMP-45
        var ai = Play.Get<Enemy_Ai_Controller>("L1_Soldier_1");
        // Vertical_1 at 1 for 5.5 s walks jack forward, then the axis is set back to 0 so he
        // stands still.
        Play.Do("axis Vertical_1 1", "wait 5.5", "axis Vertical_1 0", "wait 1");
        Assert.True(ai.IsChasing);
        // A precision of 1 compares after rounding to one decimal place, so the soldier's goal
        // follows jack's z to about 0.05.
        Assert.Equal(Play.Obj("jack").transform.position.z, ai.agent.destination.z, 1);
        Assert.Equal(100, Health);
        Play.Do("wait 6");
        Assert.True(ai.Isshooting);
        // From 100, at least one and at most 49 hits of 2 leave an even value between 2 and 98.
        Assert.InRange(Health, 1, 98);
        Assert.Equal(0, Health % 2); // 2 a shot on the easy level

        Shoot("L1_Soldier_1");
        Assert.Contains("Dead", Play.Get<Animator>("L1_Soldier_1").triggers);
        Assert.True(ai.Isdead);
        Assert.Equal("100", Text("ScoreText"));
        Assert.Equal("+100", Text("instant_score"));

        var guard = Play.Get<Soldier_guard>("L1_Guard");
        Quaternion original = guard.transform.rotation;
        // Strafing for 0.5 s moves jack off the guard's line, so the guard has to turn to face
        // him.
        Play.Do("goto L1_Soldier_2_wp1", "axis Horizontal_1 1", "wait 0.5", "axis Horizontal_1 0");
        Assert.True(guard.Isshooting);
        Assert.Equal("jack_collider", guard.hit.collider.name);
        Vector3 toJack = Play.Obj("jack").transform.position - guard.transform.position;
        // A dot product above 0.99 puts the guard's forward within about 8 degrees of the
        // direction to jack.
        Assert.True(Vector3.Dot(guard.transform.forward, toJack.normalized) > 0.99f); // faces jack, who stepped aside
        // More than 1 unit of sideways offset shows the guard turned, rather than already facing
        // jack.
        Assert.True(toJack.x * toJack.x > 1);
        // Once jack is back at the checkpoint, the guard stops firing and its yaw returns to the
        // value saved before.
        Play.Do("goto chkpnt0");
        Assert.False(guard.Isshooting);
        Assert.Equal(original.eulerAngles.y, guard.transform.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void On_the_hard_level_soldiers_see_jack_from_fifty_and_hit_him_for_ten()
    {
        Play.Start();
        // The difficulty is set in the menu before the level is loaded. "2" parses as an int, so
        // SetDifficulty gets int 2.
        Play.Do("wait 9", "Settings_Menu", "send Menu SetDifficulty 2", "Settings_Back");
        Play.Level(1);
        var ai = Play.Get<Enemy_Ai_Controller>("L1_Soldier_1");
        Assert.True(ai.IsChasing); // 42 away
        Assert.Equal(10, ai.damage_var);
        Assert.True(Play.Get<Soldier_guard>("L1_Guard").Isshooting); // 48 away
        Assert.InRange(Health, 10, 90);
        // At 10 a hit, between 1 and 9 hits leave a multiple of 10 from 10 to 90.
        Assert.Equal(0, Health % 10); // only the guard hits, 10 a shot
    }

    [Fact]
    public void A_patrolling_soldier_walks_its_waypoints_in_turn_and_wraps_to_the_first()
    {
        Play.Start();
        Play.Level(1);
        var agent = Play.Get<NavMeshAgent>("L1_Soldier_1");
        // Only x is compared, which is enough to tell the two waypoints apart.
        float wp1 = Play.Obj("L1_Soldier_1_wp1").transform.position.x, wp2 = Play.Obj("L1_Soldier_1_wp2").transform.position.x;
        Assert.Equal(wp1, agent.destination.x);
        Play.Do("wait 3");
        Assert.Equal(wp2, agent.destination.x);
        Play.Do("wait 6");
        Assert.Equal(wp1, agent.destination.x);
    }

    [Fact]
    public void A_dead_soldier_scores_once_and_on_level_six_all_but_tanks_and_gunship_secure_the_perimeter()
    {
        Play.Start();
        Play.Level(6, 3);
        Shoot("L6_Soldier_1");
        // Shooting the dead soldier again changes neither the score nor the kill count.
        Shoot("L6_Soldier_1");
        Assert.Equal("100", Text("ScoreText"));
        Assert.Equal(1, Play.Get<Level1EnemyACt>("Level_6_Enemy").Kills);
        Shoot("L6_Soldier_2");
        // After two of the three deaths, objective 1 is still open. The guard's death completes it
        // and brings the score to 300.
        Assert.Equal("chkbox_empty", Status(1));
        Shoot("L6_Guard");
        Assert.Equal("300", Text("ScoreText"));
        Assert.Equal("chekbox", Status(1));
        Assert.Equal("Secure the perimeter", Text("text_obj_1"));
    }

    [Fact]
    public void Spawned_soldiers_walk_back_and_forth_fire_at_jack_near_and_drop_pick_ups_when_dead()
    {
        Play.Start();
        Play.Level(5, 3);
        // The spawned soldiers are named "0" and "1".
        GameObject s0 = Play.Obj("0"), s1 = Play.Obj("1");
        Assert.Equal(Play.Obj("spawnpoint_1").transform.position.x, s0.transform.position.x);
        Play.Do("wait 7.5");
        Assert.True(s1.GetComponent<Rigidbody>().velocity.z < 0); // walking back

        Play.Do("goto spawnpoint_2", "wait 0.5");
        Assert.Equal(Vector3.zero, s1.GetComponent<Rigidbody>().velocity);
        Assert.Equal("Shoot", s1.GetComponent<Animator>().state);
        // A forward z below -0.5 means the soldier faces within 60 degrees of -z, toward jack.
        Assert.True(s1.transform.forward.z < -0.5f); // faces jack
        Assert.True(Count("EnemyBullet(Clone)") > 0);
        Assert.True(Play.Get<AudioSource>("Enemy_Manager").isPlaying);
        Assert.Equal(100, Health); // their ray looks for the Shootable layer, jack is Friendly: the code's own

        var spawn = Play.Get<Enemy_Manager_List_Spawn>("Enemy_Manager");
        Shoot("1");
        Assert.Equal("100", Text("ScoreText"));
        // Killing "1" removes it from the list and leaves only "0".
        Assert.Equal("0", spawn.enemylist.Single().enemyobject.name);
        Assert.Equal(1, Count("HealthCollectible(Clone)")); // the second in the list
        Shoot("0");
        Assert.Empty(spawn.enemylist);
        Assert.Equal(1, Count("BulletCollectible(Clone)")); // the first
    }

    [Fact]
    public void The_rocket_launcher_hurts_jack_and_shot_down_gives_500_and_its_objective_and_comes_back_on_retry()
    {
        Play.Start();
        Play.Level(1, 3);
        Shoot("L1_Soldier_1"); // from the checkpoint, so that only the launcher hurts jack
        Shoot("L1_Soldier_2");
        Play.Do("wait 3", "goto L1_Soldier_2_wp2", "wait 3.5"); // the turret turns to jack with its first rocket
        int before = Health;
        Play.Do("wait 2.5"); // the next one
        // One rocket takes exactly 50.
        Assert.Equal(before - 50, Health);

        var rl = Play.Get<rocket_launcher>("RocketLauncher_1");
        Shoot("RocketLauncher_1");
        // 700 is 100 for each soldier plus 500 for the launcher.
        Assert.Equal("700", Text("ScoreText"));
        Assert.Equal("+500", Text("instant_score"));
        Assert.Equal("chekbox", Status(3));
        Play.Do("wait 3");
        // Three seconds after their deaths, the launcher and the first soldier are inactive.
        Assert.False(rl.gameObject.activeInHierarchy);
        Assert.False(Play.Obj("L1_Soldier_1").activeInHierarchy);

        Play.Do("Pause", "Retry_Pause"); // the level's group off and on: its enemies with it
        Assert.True(rl.gameObject.activeInHierarchy);
        Assert.Equal(100, rl.currenthealth);
        Assert.True(Play.Obj("L1_Soldier_1").activeInHierarchy);
        Assert.False(Play.Obj("L2_Soldier_1").activeInHierarchy);
    }

    [Fact]
    public void The_launcher_objective_goes_by_its_tag_to_level_four()
    {
        Play.Start();
        Play.Level(4);
        Play.Do("goto L4_Soldier_2_wp2", "aim RocketLauncher_2", "AirStrike", "wait 3"); // the guard is not in its way
        var obj = Play.Get<Objecive_Mgr>("GameManager");
        // Status 3 on the screen is index 2 in the level's array. Only level 4's array is marked,
        // though the launcher's objective uses the same slot as level 1's.
        Assert.True(obj.level_4[2]);
        Assert.False(obj.level_1[2]);
        Assert.Equal("chekbox", Status(3));
    }

    [Fact]
    public void The_combat_vehicle_takes_shots_and_destroyed_gives_200_and_the_level_five_objective_again_after_a_retry()
    {
        Play.Start();
        Play.Level(5, 2); // Skorpion: 20 a shot, range 50
        var cv = Play.Get<Combat_Vehicle_Health>("CombatVehicle");
        foreach (string score in new[] { "200", "400" })
        {
            Play.Do("axis Vertical_1 1", "wait 5", "axis Vertical_1 0", "aim CombatVehicle", "hold Shoot 0.2");
            // Skorpion shots do 20, and holding 0.2 s fires two: 100 - 40 = 60.
            Assert.Equal(60, cv.currentHealth);
            // Two more held shots and one press take the remaining 60, which destroys the vehicle
            // for 200.
            Play.Do("wait 0.2", "hold Shoot 0.2", "wait 0.2", "Shoot");
            Assert.Equal(score, Text("ScoreText"));
            Assert.Equal("chekbox", Status(3));
            Play.Do("wait 3");
            Assert.False(cv.gameObject.activeSelf);
            // The second pass repeats the walk because the retry puts jack back at the checkpoint.
            // The score carries over, so 200 becomes 400, and the objective can be won again.
            Play.Do("Pause", "Retry_Pause");
            Assert.Equal("chkbox_empty", Status(3));
        }
    }

    [Fact]
    public void The_gunship_wakes_near_jack_fires_and_falls_to_the_anti_air_gun_once_for_1000()
    {
        Play.Start();
        Play.Level(6);
        var hc = Play.Get<Helicopter_Control>("Heli_Enemy");
        // The gunship stays idle until jack reaches the anti-air gun.
        Assert.False(hc.HeliActivated);
        Play.Do("goto AntiAirGun");
        Assert.True(hc.HeliActivated);
        Assert.Equal("Heliclip", Play.Get<AudioSource>("BgMusic").clip.name);
        Assert.True(Play.Obj("AntiAirButton").activeInHierarchy);
        Assert.False(Play.Obj("common_intr_button").activeInHierarchy);
        Play.Do("wait 3.5");
        Assert.Equal(18, hc.transform.position.y, 1); // risen 10
        // One missile takes 50 of jack's 100.
        Assert.Equal(50, Health); // one missile

        Play.Do("AntiAirButton");
        Assert.True(Play.Get<Camera>("AA_Camera").enabled);
        Assert.False(Play.Get<Camera>("MainCamera").enabled);
        // In anti-air mode, jack's walking and firing scripts are switched off.
        Assert.False(Play.Get<ThirdPersonUserControl>("jack").enabled);
        Assert.False(Play.Get<jack_fire_control>("jack").enabled);
        for (int i = 0; i < 10; i++) Play.Do("aim Heli_Enemy", "Shoot", "wait 0.1");
        Assert.True(Play.Get<heli_health>("Heli_Enemy").Heli_dead);
        // 1000 is the whole score here, since nothing else was killed.
        Assert.Equal("1000", Text("ScoreText"));
        Assert.Equal("chekbox", Status(3));
        Assert.True(Play.Obj("ExtractionPoint").activeSelf);
        Assert.True(Play.Obj("Esc_Heli").activeSelf);
        Play.Do("wait 2");
        Assert.Equal("1000", Text("ScoreText")); // the crash counts once
        Play.Do("wait 7"); // fallen below 5: one crash blast
        Assert.Equal(1, Count("HeliCrashExplosion(Clone)"));

        // A second press of AntiAirButton switches back to the main camera and jack's controls.
        Play.Do("AntiAirButton");
        Assert.True(Play.Get<Camera>("MainCamera").enabled);
        Assert.False(Play.Get<Camera>("AA_Camera").enabled);
        Assert.True(Play.Get<ThirdPersonUserControl>("jack").enabled);
    }

    [Fact]
    public void At_the_extraction_point_the_escape_heli_flies_off_blasts_follow_and_the_game_is_won()
    {
        Play.Start();
        DownTheGunship();
        // AntiAirButton is pressed first to leave anti-air mode before jack walks to the
        // extraction point.
        Play.Do("AntiAirButton", "goto ExtractionPoint");
        Assert.True(Play.Get<Camera>("Esc_Camera").enabled);
        Assert.Equal("Fly", Text("pop_text"));
        Play.Do("wait 2");
        Assert.False(Play.Obj("jack").activeSelf);

        var heli = Play.Get<Escape_heli>("Esc_Heli");
        Play.Do("common_intr_button", "wait 8.2");
        // A precision of 0 rounds both values to whole numbers, so any height that rounds to 4
        // passes.
        Assert.Equal(4.1f, heli.transform.position.y, 0);
        Assert.False(heli.moveup);
        Assert.True(heli.GetComponent<Animator>().enabled);
        Play.Do("wait 1");
        Assert.Equal(4, Count("Blast(Clone)"));

        // "send" with no fourth word calls ActivateEndGame with no argument.
        Play.Do("send Esc_Heli ActivateEndGame");
        Assert.Equal("Congratulations Soldier: You Won", Text("text_final"));
        Assert.True(Play.Obj("Quit_Pass").activeSelf);
        Assert.False(Play.Obj("Continue_Pass").activeSelf);
        // Pressing Quit_Pass prints the Application.Quit line, which Do returns with the rest of
        // the command's output.
        Assert.Contains("Application.Quit", Play.Do("Quit_Pass"));
    }
}
