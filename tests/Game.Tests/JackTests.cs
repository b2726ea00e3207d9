// Jack: weapons, grenades, airstrike, health, moving, the older controllers.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test begins with Play.Start, which resets the engine and clears saved prefs, then enters a
/// level through the menu with Play.Level and drives jack with Play.Do commands before checking
/// scene objects, HUD text, animator triggers and played clips.
/// </summary>
public class JackTests
{
    /// <summary>
    /// Reads the current text of a UI Text on the named object; Play.Obj throws ArgumentException
    /// when no object has that name, so a missing HUD element fails the test instead of yielding
    /// null.
    /// </summary>
    static string Text(string name) => Play.Get<Text>(name).text;
    /// <summary>
    /// Looked up again on every access, so after Play.Start it always returns the jack of the
    /// current run.
    /// </summary>
    static GameObject Jack => Play.Obj("jack");
    /// <summary>
    /// Matches names exactly, so spawned copies are counted by their "(Clone)" suffix; destroyed or
    /// null entries in Engine.Objects are skipped.
    /// </summary>
    static int Count(string name) => Engine.Objects.Count(o => o != null && o.name == name);
    /// <summary>
    /// Checks the AudioSource's history of played clips by name, not whether the clip is still
    /// sounding.
    /// </summary>
    static bool Played(string obj, string clip) => Play.Get<AudioSource>(obj).played.Any(c => c.name == clip);

    [Fact]
    public void Shoot_hurts_within_the_weapons_range_for_its_damage_and_weapons_cycles_the_weapon()
    {
        Play.Start();
        Play.Level(1);
        var guard = Play.Get<Enemy_Health_1>("L1_Guard"); // 48 ahead
        // Aiming at a soldier first checks firing, the flash, the sound and the turn; the HUD
        // reads bullets in the magazine over magazines left, so one tap takes 40/5 to 39/5.
        Play.Do("aim L1_Soldier_2", "Shoot");
        Assert.Equal("39/5", Text("Tbullet")); // a tap fires once
        Assert.True(Count("MuzzleFlash(Clone)") > 0);
        Assert.True(Played("GameManager", "ak47_single"));
        Vector3 toAim = Play.Obj("Aim").transform.position - Jack.transform.position;
        // Expected yaw is atan2(x, z) of the vector from jack to the aim, in degrees, compared to
        // one decimal place; an aim lying along +x, for example, gives 90.
        Assert.Equal(Mathf.Atan2(toAim.x, toAim.z) * Mathf.Rad2Deg, Jack.transform.eulerAngles.y, 1); // he turns to the aim
        Play.Do("aim L1_Guard", "Shoot");
        // The guard stands 48 ahead, beyond the AK-47's range of 20, so its health stays at 100.
        Assert.Equal(100, guard.currentHealth); // AK-47 reaches 20
        // Two presses of "weapons" step from the AK-47 to the Skorpion before the shot.
        Play.Do("weapons", "weapons", "aim L1_Guard", "Shoot");
        Assert.True(Play.Obj("weapon_Skorpion").activeSelf);
        Assert.False(Play.Obj("weapon_AK47").activeSelf);
        // 100 − 30 = 70 shows exactly one Skorpion shot landed from the single tap.
        Assert.Equal(70, guard.currentHealth); // Skorpion reaches 50, 30 a shot
    }

    [Fact]
    public void Held_fire_keeps_the_fire_rate_and_reloads_after_a_magazine_only_while_magazines_are_left()
    {
        Play.Start();
        Play.Level(1);
        Play.Do("aim L1_Guard", "hold Shoot", "wait 1"); // no duration: nothing is held
        Assert.Equal("40/5", Text("Tbullet"));
        Play.Do("hold Shoot 1"); // 30 frames held, a shot each 0.1 s
        // 40 − 30 = 10 bullets spent in one second, one per 0.1 s.
        Assert.Equal("30/5", Text("Tbullet"));
        Play.Do("hold Shoot 3.5");
        // 3.5 s would fire 35 shots but only 30 remain, so the counter stops at 0 and jack
        // announces the empty magazine and triggers the reload.
        Assert.Equal("0/5", Text("Tbullet"));
        Assert.Equal("Bullets Finished Soldier", Text("ins_text"));
        Assert.Contains("Reload", Play.Get<Animator>("jack").triggers);
        Play.Do("wait 4");
        // After the reload wait the magazine is full again and the spare count drops from 5 to 4.
        Assert.Equal("40/4", Text("Tbullet"));
        // Forty-five seconds of held fire outlasts the four remaining magazines together with
        // their reloads.
        Play.Do("hold Shoot 45");
        Assert.Equal("0/0", Text("Tbullet"));
        Play.Do("wait 5", "Shoot");
        // With no magazines left, neither waiting nor a further tap reloads or fires.
        Assert.Equal("0/0", Text("Tbullet"));
        // The inventory's Current_Bullets agrees with the HUD's zero.
        Assert.Equal(0, Jack.GetComponent<jack_inventory_mgr>().Current_Bullets);
    }

    [Fact]
    public void By_the_barrels_jack_takes_the_bazooka_its_rocket_destroys_the_vehicle_and_he_switches_back_on_leaving()
    {
        Play.Start();
        Play.Level(5);
        // Reaching the barrels alone swaps in the bazooka; no button is pressed.
        Play.Do("goto BazookaBarrels");
        Assert.True(Play.Obj("weapon_Bazooka").activeSelf);
        Assert.False(Play.Obj("weapon_AK47").activeSelf);
        Play.Do("aim CombatVehicle", "Shoot");
        Assert.Contains("shoot_baz", Play.Get<Animator>("jack").triggers);
        // The bazooka shot only raises "shoot_baz"; the AK-47 counter stays at 40/5, so it draws
        // nothing from it.
        Assert.Equal("40/5", Text("Tbullet"));
        // The rocket comes from the Instantiate_Rocket message, sent to jack directly here after
        // the trigger; 1.5 s lets it reach the vehicle.
        Play.Do("send jack Instantiate_Rocket", "wait 1.5");
        Assert.Equal(0, Play.Get<Combat_Vehicle_Health>("CombatVehicle").currentHealth);
        Assert.Equal("200", Text("ScoreText"));
        Transform boom = Play.Obj("BoomText").transform; // the explosion's text faces the camera
        Vector3 toCam = (Camera.main.transform.position - boom.position).normalized;
        // Both vectors have unit length, so a distance under 0.01 means the text's forward points
        // almost exactly at the camera.
        Assert.True(Vector3.Distance(boom.forward, toCam) < 0.01f);
        // Leaving the barrels for checkpoint 4 puts the AK-47 back.
        Play.Do("goto chkpnt4");
        Assert.True(Play.Obj("weapon_AK47").activeSelf);
        Assert.False(Play.Obj("weapon_Bazooka").activeSelf);
    }

    [Fact]
    public void Bomb_throws_grenades_until_none_are_left_and_the_smoke_grenade_is_thrown_at_the_smoke_position()
    {
        Play.Start();
        Play.Level(5);
        Play.Do("Bomb");
        // Jack starts the level with five grenades; one throw leaves 4 and spawns one grenade.
        Assert.Equal("4", Text("TGrenade"));
        Assert.Equal(1, Count("Grenade(Clone)"));
        Play.Do("Bomb", "Bomb", "Bomb", "Bomb");
        Assert.Equal("0", Text("TGrenade"));
        Play.Do("Bomb");
        // The sixth press finds none left, so no sixth grenade appears and the inventory stays at
        // 0.
        Assert.Equal(5, Count("Grenade(Clone)"));
        Assert.Equal(0, Jack.GetComponent<jack_inventory_mgr>().Grenades);
        // The smoke grenade comes from the crate's interaction button once both spots are reached,
        // and jack ends up at SmokePosition.
        Play.Do("goto SmokeGrenades", "goto SmokeCrate", "common_intr_button");
        Assert.Equal(1, Count("SmokeGrenade(Clone)"));
        Assert.Equal(Play.Obj("SmokePosition").transform.position, Jack.transform.position);
    }

    [Fact]
    public void AirStrike_sends_a_missile_with_its_camera_at_the_aimed_point_and_its_blast_kills_the_soldiers_around()
    {
        Play.Start();
        Play.Level(1);
        Play.Do("aim L1_Soldier_2", "AirStrike");
        Camera missileCam = Play.Get<Camera>("Baz_rocket1(Clone)");
        Assert.True(missileCam.enabled);
        // While the missile flies, no camera counts as Camera.main, so the view is the missile's
        // own camera.
        Assert.Null(Camera.main);
        // Jack starts with three strikes; one used leaves 2.
        Assert.Equal("2", Text("Tairstrike"));
        Play.Do("wait 1");
        // One second later the main camera is back in use.
        Assert.Equal("MainCamera", Camera.main.name);
        Assert.True(Play.Get<Enemy_Health>("L1_Soldier_2").dead);
        Assert.True(Play.Get<Enemy_Health_1>("L1_Guard").dead); // near it
        Assert.False(Play.Get<Enemy_Health>("L1_Soldier_1").dead); // out of its radius
        // Two kills inside the blast raise the score to 200.
        Assert.Equal("200", Text("ScoreText"));
    }

    [Fact]
    public void AirStrike_waits_out_its_cooldown_and_after_three_strikes_is_not_available()
    {
        Play.Start();
        Play.Level(1);
        Play.Do("aim RocketLauncher_1_hitpoint", "AirStrike", "wait 1", "AirStrike");
        // The second press comes 1 s after the first, inside the 3 s cooldown, so no strike is
        // used.
        Assert.Equal("2", Text("Tairstrike")); // within 3 s: nothing
        // The first strike, aimed at the launcher's hitpoint, lowered its health below 100.
        Assert.True(Play.Get<rocket_launcher>("RocketLauncher_1").currenthealth < 100);
        // The wait of 2 s puts the next press 3 s after the first, past the cooldown; the
        // following two strikes are also 3 s apart, using up the count.
        Play.Do("wait 2", "aim L1_Soldier_1", "AirStrike", "wait 3", "aim L1_Soldier_1", "AirStrike", "wait 3");
        Assert.Equal("0", Text("Tairstrike"));
        // Counted before the fourth press, so an unchanged count proves no missile was spawned.
        int missiles = Count("Baz_rocket1(Clone)");
        Play.Do("AirStrike");
        // The message is matched exactly as the game spells it.
        Assert.Equal("AirSUpport Not Available", Text("ins_text"));
        Assert.Equal(missiles, Count("Baz_rocket1(Clone)"));
    }

    [Fact]
    public void Enemy_fire_flashes_and_lowers_jacks_health_and_at_zero_he_dies_and_the_level_fails()
    {
        Play.Start();
        Play.Level(1);
        // Standing between the soldiers puts jack in their fire; after 0.5 s he is hurt but not
        // yet dead.
        Play.Do("goto L1_Soldier_1_wp2", "wait 0.5"); // 6 before the guard, between the soldiers
        var health = Jack.GetComponent<Joy_Health>();
        Assert.InRange(health.currentHealth, 1, 99);
        // The health slider mirrors currentHealth.
        Assert.Equal(health.currentHealth, Play.Get<Slider>("HealthSlider").value);
        // The damage overlay is tinted, not clear, while hits arrive.
        Assert.NotEqual(Color.clear, Play.Get<Image>("DamageImage").color);
        Play.Do("wait 4.5");
        Assert.True(health.dead);
        Assert.Contains("Dead", Play.Get<Animator>("jack").triggers);
        Assert.True(Played("GameManager", "jack_die"));
        // At death the pass panel stays hidden; the failure screen appears after a further 3.2 s.
        Assert.False(Play.Obj("MisnPasspanel").activeSelf);
        Play.Do("wait 3.2");
        Assert.Equal("Level Failed", Text("text_title"));
        // No kills were made, so the failure screen shows a score of 0.
        Assert.Equal("0", Text("score_pass"));
        Assert.True(Play.Obj("Retry_Fail").activeInHierarchy);
    }

    [Fact]
    public void A_dead_jack_takes_no_more_damage()
    {
        Play.Start();
        Play.Level(1);
        var health = Jack.GetComponent<Joy_Health>();
        // Six seconds in the soldiers' fire is past the point where the previous test found jack
        // dead.
        Play.Do("goto L1_Soldier_1_wp2", "wait 6");
        Assert.True(health.dead);
        int atDeath = health.currentHealth;
        Play.Do("wait 3");
        // Three more seconds of fire leave the health recorded at death unchanged.
        Assert.Equal(atDeath, health.currentHealth);
        // Assert.Single with a value passes only if "Dead" appears exactly once, so death is not
        // triggered again.
        Assert.Single(Play.Get<Animator>("jack").triggers, "Dead");
    }

    [Fact]
    public void Jack_walks_and_jumps_under_gravity_the_aim_axes_turn_the_camera_at_the_saved_sensitivity_and_the_intro_descends()
    {
        Play.Start();
        // Saved before the level loads, so the camera starts with sensitivity 1.
        PlayerPrefs.SetFloat("sens", 1);
        Play.Level(1);
        Transform intro = Play.Obj("jack_intro").transform;
        // Play.Level already waited 1.5 s, so the starting height is taken from here.
        float y = intro.position.y;
        Play.Do("wait 0.5");
        Assert.Equal(y - 0.5f, intro.position.y, 2); // 0.5 * speed 2 a second
        Play.Do("wait 1.6");
        // With Level's 1.5 s, the waits total 3.6 s, past the 3 s mark.
        Assert.True(Play.Get<Animator>("Cam_Intro").enabled); // after 3 s
        Play.Do("axis Vertical_1 1", "wait 1", "axis Vertical_1 0");
        // One second pushing forward at 4 a second; the range allows half a unit either side.
        Assert.InRange(Jack.transform.position.z, 1003.5f, 1004.5f); // 4 a second
        Play.Do("Jump");
        // The jump lifts him above the ground at 0 straight away.
        Assert.True(Jack.transform.position.y > 0);
        Play.Do("wait 1.5");
        // Exactly 0 after 1.5 s shows he lands and stays on the ground rather than sinking below
        // it.
        Assert.Equal(0, Jack.transform.position.y);
        Vector3 aim = Play.Obj("Aim").transform.position;
        Play.Do("axis Horizontal_2 1", "axis Horizontal_2 0"); // one frame: 1 * 120 / 30 degrees
        Assert.Equal(4, Play.Obj("MainCamera").transform.localRotation.eulerAngles.y, 2);
        // The same one-frame push moves the aim one unit to the right in world space.
        Assert.Equal(aim + Vector3.right, Play.Obj("Aim").transform.position);
    }

    // An older controller on the scene's jack: its fields wired to the scene's objects before it wakes, as in the inspector.
    static T Attach<T>(System.Action<T, jack_fire_control> wire) where T : Component, new()
    {
        GameObject jack = Jack;
        var fire = jack.GetComponent<jack_fire_control>();
        // Unity delays Awake of a component added to an inactive object until it is activated, so
        // wire sets the fields first; otherwise Awake would find them unset.
        jack.SetActive(false);
        T c = jack.AddComponent<T>();
        // The existing jack_fire_control is passed along so controllers can reuse its muzzle and
        // firepoint.
        wire(c, fire);
        jack.SetActive(true);
        return c;
    }

    [Fact]
    public void Joy_Controller_by_the_anti_air_gun_enters_anti_air_mode_with_Walk_and_its_shots_bring_the_gunship_down()
    {
        Play.Start();
        Play.Level(6);
        Camera cam = Camera.main;
        var jc = Attach<Joy_Controller>((c, fire) =>
        {
            // A new empty transform at the world origin serves as the bullet spawn point.
            c.bulletspawnpoint = new GameObject("bulletspawnpoint").transform;
            c.PopUpContainer = Play.Obj("popup_interaction"); c.PopUptext = Play.Get<Text>("pop_text");
            c.antiairgun = Play.Obj("AntiAirGun"); c.Heli = Play.Obj("Heli_Enemy");
            // The clip is named so Played can find it after firing.
            c.antiairexplosion = fire.muzzle; c.Antiairsound = new AudioClip { name = "antiair" };
            c.maincam = cam; c.Firepoint = fire.firepoint;
        });
        Play.Do("goto AntiAirGun");
        // Reaching the gun only shows the prompt; jack is not on it yet.
        Assert.Equal("Press A", Text("pop_text"));
        Assert.False(jc.IsOnAntiAirGun);
        // Walk mounts the gun while jack stands by it.
        Play.Do("Walk");
        Assert.True(jc.IsOnAntiAirGun);
        var heli = Play.Get<heli_health>("Heli_Enemy");
        Play.Do("hold Shoot 1"); // 10 a shot, one each 0.3 s
        // At one shot every 0.3 s, 1 s fires at 0, 0.3, 0.6 and 0.9 s: four shots of 10, leaving
        // 60.
        Assert.Equal(60, heli.currenthealth);
        Assert.True(Played("jack", "antiair"));
        // Orig_field_of_view holds the controller's unzoomed view, so the mounted camera is
        // narrower by 5 to 10.
        Assert.InRange(cam.fieldOfView, jc.Orig_field_of_view - 10, jc.Orig_field_of_view - 5); // zoomed in a little
        Vector3 toHeli = (heli.transform.position - cam.transform.position).normalized;
        // A dot product above 0.99 means the camera looks within about 8 degrees of the gunship.
        Assert.True(Vector3.Dot(cam.transform.forward, toHeli) > 0.99f);
        Play.Do("hold Shoot 2");
        Assert.True(heli.Heli_dead);
        // Bringing the gunship down opens the extraction point.
        Assert.True(Play.Obj("ExtractionPoint").activeSelf);
        Transform arrow = Play.Obj("EndPointArrow").transform; // EndPointUp: it rises, its ring hidden
        float y = arrow.position.y;
        Play.Do("wait 1");
        Assert.True(arrow.position.y > y);
        Assert.False(Play.Obj("magicring").activeSelf);
    }

    [Fact]
    public void Joy_Controller_old_shots_hurt_a_turret_and_once_jack_is_dead_it_stops()
    {
        Play.Start();
        Play.Level(1);
        Camera cam = Camera.main;
        // The turret must be on the Shootable layer and tagged "turret" for the old controller's
        // shots to hurt it.
        GameObject turret = new GameObject("Turret") { tag = "turret", layer = LayerMask.NameToLayer("Shootable") };
        turret.transform.position = new Vector3(0, 1.5f, 1010);
        turret.AddComponent<SphereCollider>().radius = 1;
        var turretHealth = turret.AddComponent<TurretHealth>();
        // The shot prefab's copies appear in the scene as "Shot(Clone)".
        GameObject shot = Engine.Prefab(new GameObject("Shot"));
        shot.AddComponent<ShotBehavior>();
        var jc = Attach<Joy_Controller_old>((c, fire) =>
        {
            c.PopUpContainer = Play.Obj("popup_interaction"); c.PopUptext = Play.Get<Text>("pop_text");
            c.antiairgun = Play.Obj("AntiAirGun"); c.maincam = cam;
            c.ui_im = Play.Obj("Aim"); // the crosshair: here a screen point is its world point
            c.Firepoint = fire.firepoint; c.particlesystem1 = fire.muzzle; c.bulletshot = shot;
            c.fireclip = new AudioClip { name = "fireclip" };
        });
        Jack.GetComponent<jack_inventory_mgr>().Bullets = 10; // the old controllers count this field
        Play.Do("wait 1", "aim Turret", "Shoot"); // past jack's start sound
        // One shot leaves the turret at 98.
        Assert.Equal(98, turretHealth.currenthealth);
        // The hit also adds 200 to jack's score.
        Assert.Equal(200, Jack.GetComponent<Joy_Score>().Score);
        var flying = Play.Get<ShotBehavior>("Shot(Clone)");
        Assert.True(flying.move);
        // The spawned shot is already moving toward the turret, past z 1001.
        Assert.True(flying.transform.position.z > 1001);
        Assert.True(Played("jack", "fireclip"));
        // After mounting, a second's wait lets the zoom reach its narrower view.
        Play.Do("goto AntiAirGun", "Walk", "wait 1");
        Assert.True(jc.IsOnAntiAirGun);
        Assert.InRange(cam.fieldOfView, jc.Orig_field_of_view - 10, jc.Orig_field_of_view - 5); // zoomed in a little
        // A second Walk leaves the gun.
        Play.Do("Walk");
        Assert.False(jc.IsOnAntiAirGun);
        // The same fire zone as the death tests; 5.5 s is enough for jack to die.
        Play.Do("goto L1_Soldier_1_wp2", "wait 5.5");
        Assert.True(jc.GameOver);
        Assert.Contains("Dead", Play.Get<Animator>("jack").triggers);
        Play.Do("goto chkpnt0", "aim Turret", "hold Shoot 1");
        // Once GameOver is set, held fire at the turret leaves its health at 98.
        Assert.Equal(98, turretHealth.currenthealth);
    }
}
