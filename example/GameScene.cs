// Builds the gameplay scene (build index 1) as the Unity scene would be: the game manager with its scripts,
// jack with his camera and weapons, the six level areas (1000 apart along z, each with its checkpoint, pick-ups,
// interaction points and its enemy group), the gunship, the anti-air gun, the escape, the prefabs, and the UI.
// Layout of a level (from its checkpoint, jack facing +z): pick-ups at x=±20 z=12, interaction points at x=±30,
// soldiers at z=42..48, the rocket launcher at z=58, the door at x=-40 z=60; the trigger that ends level N sits
// 10 units before the checkpoint of level N+1 (jack stays where he is when he continues, as in the game).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using static Parts;

/// <summary>
/// Assembles the gameplay scene in code for whichever level was chosen in the menu: it makes the
/// prefab assets first, then the game manager, jack with his camera and weapons, the crosshair, the
/// UI panels, the intro, the six level areas and the level 6 set-piece. Each script's fields are
/// wired to objects as soon as those objects exist. Every component added through Add whose type
/// comes from outside the engine's assembly goes into the static scripts list, and the last step of
/// Build hands each of them to Art.Fill. All positions derive from Origin, so the chosen level
/// decides where jack, the aim point and the intro objects start.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Reset at the start of Build and appended to by Add; read only in Build's final Art.Fill
    /// loop, so a script added any other way gets no art.
    /// </summary>
    static List<Component> scripts;

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    /// <summary>
    /// Example: Origin(3) = (0, 0, 3000). Level 1 sits at z = 1000 rather than 0, so only
    /// level-less objects such as the game manager and the UI stay at the world origin.
    /// </summary>
    static Vector3 Origin(int level) => V(0, 0, level * 1000); // level 1..6; checkpoint chkpnt(level-1)

    // Adds a component; the project's own scripts get their empty art and sound fields filled at the end.
    static T Add<T>(GameObject go) where T : Component, new()
    {
        // Going through Add rather than AddComponent is what registers a script for the final
        // Art.Fill pass.
        T c = go.AddComponent<T>();
        // Anything defined outside the assembly that defines GameObject counts as the project's
        // own script; engine components are returned without being recorded.
        if (c.GetType().Assembly != typeof(GameObject).Assembly) scripts.Add(c);
        return c;
    }

    /// <summary>
    /// Returns the GameObject, not the collider, so it nests in calls such as Body(Sphere(...)) or
    /// Trigger(Obj(...)). Without the flag the collider is solid.
    /// </summary>
    static GameObject Sphere(GameObject go, float radius, bool trigger = false)
    {
        var c = go.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return go;
    }

    static GameObject Trigger(GameObject go, float radius) => Sphere(go, radius, true);

    /// <summary>
    /// With a null clip the source gets no clip. A named clip is a new AudioClip that carries only
    /// its name.
    /// </summary>
    static AudioSource Sound(GameObject go, string clip = null, bool playOnAwake = false)
    {
        var s = go.AddComponent<AudioSource>();
        s.playOnAwake = playOnAwake;
        if (clip != null) s.clip = new AudioClip { name = clip };
        return s;
    }

    /// <summary>
    /// Kinematic bodies (the rocket launcher, the combat vehicle) are not moved by physics forces.
    /// </summary>
    static Rigidbody Body(GameObject go, bool kinematic = false)
    {
        var rb = go.AddComponent<Rigidbody>();
        rb.isKinematic = kinematic;
        return rb;
    }

    // For the numbered fields (door_panel_1, T72_2_Position ...): set by name, field by field.
    static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);

    /// <summary>
    /// Objects are made in dependency order: the prefabs before the scripts that reference them,
    /// and the game manager's scripts before jack, the UI and the levels whose objects are assigned
    /// into those scripts' fields.
    /// </summary>
    public static void Build()
    {
        // A fresh list for each build, so scripts from an earlier load are not filled a second
        // time.
        scripts = new List<Component>();
        GameObject holder = GameObject.FindGameObjectWithTag("GameDataHolder");
        // With no holder (the scene loaded without the menu), level 1 is used. Otherwise the index
        // is clamped: 0 becomes 1 and 9 becomes 6.
        int level = holder == null ? 1 : (int)Mathf.Clamp(holder.GetComponent<GameDataHolder>().SelectedLevelIndex, 1, 6);
        // These clip and mixer instances are handed to several scripts below, so all of them refer
        // to the same objects.
        var mixer = new AudioMixer { name = "GameMixer" };
        var bgClip = new AudioClip { name = "BGmusic" };
        var heliClip = new AudioClip { name = "Heliclip" };

        // ---- Prefabs (assets: never woken, cloned by Instantiate) ----
        GameObject muzzle = Engine.Prefab(new GameObject("MuzzleFlash"));
        // This one explosion prefab is shared by the airstrike missile, both heli_missile prefabs,
        // the rocket launcher and the combat vehicle.
        GameObject explosion = Engine.Prefab(new GameObject("Explosion"));
        GameObject hitEffect = Engine.Prefab(new GameObject("HitEffect"));
        GameObject blast = Engine.Prefab(new GameObject("Blast"));
        GameObject heliSmoke = Engine.Prefab(new GameObject("HeliSmoke"));
        GameObject crash = Engine.Prefab(new GameObject("HeliCrashExplosion"));
        GameObject c4 = Engine.Prefab(new GameObject("C4_Pref"));

        // The BoomText child is attached before the object becomes a prefab, so every clone
        // carries it.
        GameObject bazExplosion = new GameObject("BazExplosion");
        Add<BoomText>(Obj("BoomText", bazExplosion.transform, V(0, 2, 0)));
        Engine.Prefab(bazExplosion);

        GameObject bazRocket = Sphere(new GameObject("Baz_rocket"), 0.2f); // jack's bazooka shot: hits by collision
        Body(bazRocket);
        var br = Add<Baz_rocket>(bazRocket);
        // The bazooka shot explodes with the BoomText explosion, not the shared one.
        br.force = 20; br.explosion = bazExplosion;
        Engine.Prefab(bazRocket);

        GameObject airRocket = Trigger(new GameObject("Baz_rocket1"), 1.5f); // the airstrike missile, with its camera
        Body(airRocket);
        // The missile's own camera starts disabled on the prefab.
        airRocket.AddComponent<Camera>().enabled = false;
        var ar = Add<Baz_rocket1>(airRocket);
        // With force 1.5 the missile reaches its target in 1/1.5 ≈ 0.67 s; radius 6 is its blast
        // radius.
        ar.force = 1.5f; ar.radius = 6; ar.explosion = explosion; // direction is not normalized: it arrives in 1/force s
        Engine.Prefab(airRocket);

        // Local function shared by both missile prefabs: a 0.5 trigger, a body, a launch sound and
        // the shared explosion. Only the blast radius differs.
        GameObject Missile(string name, float radius) // heli_missile: the rocket launcher's and the gunship's
        {
            GameObject m = Trigger(new GameObject(name), 0.5f);
            Body(m);
            Sound(m, "missile_launch");
            var hm = Add<heli_missile>(m);
            hm.explosion = explosion; hm.radius = radius;
            return Engine.Prefab(m);
        }
        // The rocket launcher's missile has blast radius 3; the gunship's has 5.
        GameObject rlRocket = Missile("RL_rocket", 3), heliMissile = Missile("Heli_missile", 5);

        // Grenades get only a Rigidbody here, with no collider and no script.
        GameObject Thrown(string name) { GameObject g = new GameObject(name); Body(g); return Engine.Prefab(g); }
        GameObject grenade = Thrown("Grenade"), smokeGrenade = Thrown("SmokeGrenade");
        // The enemy bullet gets a body and bulletscript but no collider; enemy_controller fires it
        // on level 5.
        GameObject bullet = new GameObject("EnemyBullet");
        Body(bullet);
        Add<bulletscript>(bullet);
        Engine.Prefab(bullet);

        // Every collectible prefab is a 1.5 trigger with one script, added through Add so that
        // Art.Fill reaches it.
        GameObject Collectible<T>(string name) where T : Component, new()
        {
            GameObject c = Trigger(new GameObject(name), 1.5f);
            Add<T>(c);
            return Engine.Prefab(c);
        }

        // Enemy_Manager_List_Spawn's soldier: Rigidbody and SphereCollider (enemy_controller removes them when it dies),
        // Enemy_Health (its dead flag), and a Level1EnemyACt of its own: Enemy_Health.ApplyDeadState counts the kill
        // with GetComponentInParent<Level1EnemyACt>(), and a spawned soldier has no level group above it.
        GameObject spawnSoldier = Sphere(new GameObject("Soldier") { tag = "soldier", layer = LayerMask.NameToLayer("Shootable") }, 1);
        Body(spawnSoldier);
        Add<Animator>(spawnSoldier);
        Add<Enemy_Health>(spawnSoldier);
        // An empty array rather than null, so the soldier's own group script has nothing to
        // iterate.
        Add<Level1EnemyACt>(spawnSoldier).Enemies = new GameObject[0];
        Engine.Prefab(spawnSoldier);

        // ---- Sound of the interactions, the game manager ----
        GameObject sfx = Obj("InteractionSfx", null, Vector3.zero, tag: "InteractionSfx");
        Sound(sfx);
        Add<Interaction_Sfx_Controller>(sfx);

        // All manager scripts live on this one object. The gunship and the enemy controller are
        // later handed this object itself.
        GameObject gm = Obj("GameManager", null, Vector3.zero, tag: "Game_manager");
        var flow = Add<GamePlayFlowController>(gm);
        var param = Add<GamePlay_Parameters>(gm);
        var mgr = Add<Game_Manaer>(gm);
        var obj = Add<Objecive_Mgr>(gm);
        var tracer = Add<Check_Point_Tracer>(gm);
        var coll = Add<Collecible_Game_Manager>(gm);
        var collMgr = Add<Collectible_Mgr>(gm);
        var ins = Add<Instruction_Controller>(gm);
        Add<GamePlaySoundController>(gm);
        Sound(gm);
        // A chained assignment: the parameters script and the flow controller hold the same mixer.
        param.mainmixer = flow.mixer_game = mixer;
        obj.SoundInteraction = sfx;
        // Drops come from these four prefabs. The bullet and grenade drops share the
        // Collectibles_Destroy script.
        collMgr.HealthCollectible = Collectible<Collectible_Health>("HealthCollectible");
        collMgr.BulletCollectible = Collectible<Collectibles_Destroy>("BulletCollectible");
        collMgr.GrenadeCollectible = Collectible<Collectibles_Destroy>("GrenadeCollectible");
        collMgr.KeyCollectible = Collectible<Collectible_Key>("KeyCollectible");
        // An empty array, not null, for the instruction points.
        mgr.InsPoints = new Transform[0];
        mgr.C4_Pref = c4;
        mgr.Baz_rocket = airRocket;
        mgr.firerate = 3;
        flow.BlastPref = blast;
        flow.fadeintime = 1.5f; flow.fadeoutime = 2;
        flow.BGmusic = bgClip; flow.heliclip = heliClip;

        // Background music plays on awake with the shared bgClip. The same object goes to the flow
        // controller, the escape heli and the gunship.
        GameObject bg = Obj("BgMusic", null, Vector3.zero);
        Sound(bg, null, true).clip = bgClip;
        flow.BgMusic = bg;

        // ---- Jack: tag joy, layer Friendly; CharacterController (his collider, y -0.1..1.9), a wider child collider
        // tagged joycollider (what Soldier_guard's ray must meet at chest height); the camera on his turning axis ----
        GameObject jack = Obj("jack", null, Origin(level), tag: "joy", layer: "Friendly");
        Add<Animator>(jack);
        Sound(jack, null, true);
        var cc = Add<CharacterController>(jack);
        // The centre at 0.9 plus or minus half the height of 2 gives the -0.1..1.9 span.
        cc.radius = 0.4f; cc.height = 2; cc.center = V(0, 0.9f, 0);
        var health = Add<Joy_Health>(jack);
        var inv = Add<jack_inventory_mgr>(jack);
        var fire = Add<jack_fire_control>(jack);
        var thrower = Add<Jack_Grenade_Thrower>(jack);
        var move = Add<char_control_new>(jack);
        Add<Joy_Sound_Manager>(jack);
        Add<ThirdPersonCharacter>(jack);
        Add<ThirdPersonUserControl>(jack);
        Add<Joy_Score>(jack);
        health.interaction_sfx = sfx;
        move.jack = jack; move.movespeed = 4; move.jumpforce = 6; move.jumpzforce = 1; move.jumpzspeed = 1; move.gravityscale = 1;
        // The mesh object parents the weapons and is handed to the game manager and the designator
        // trigger.
        GameObject mesh = Obj("jhonny_handsome", jack.transform, Vector3.zero);
        // Its centre at 1.2 with radius 0.7 covers heights 0.5..1.9.
        GameObject jackCollider = Sphere(Obj("jack_collider", jack.transform, V(0, 1.2f, 0), tag: "joycollider", layer: "Friendly"), 0.7f);
        // The camera sits at 2.2, the same height as Baz_firepoint and the aim point.
        GameObject mainCam = Obj("MainCamera", jack.transform, V(0, 2.2f, 0), tag: "MainCamera");
        Camera cam = Add<Camera>(mainCam);
        Add<AudioListener>(mainCam);
        Add<cam_aim_control>(mainCam);
        param.maincam = mainCam;
        // Five weapon objects, all created inactive at one hand position. The order of the names
        // fixes each weapon's index in the array.
        fire.weapons = new[] { "AK47", "M4A1", "Skorpion", "UMP45", "Bazooka" }
            .Select(n => Obj("weapon_" + n, mesh.transform, V(0.3f, 1.3f, 0.4f), false)).ToArray();
        fire.jack = jack;
        fire.muzzle = muzzle;
        fire.firepoint = Obj("firepoint", jack.transform, V(0.3f, 1.4f, 0.9f));
        fire.Baz_firepoint = Obj("Baz_firepoint", jack.transform, V(0, 2.2f, 0)); // on the camera: the rocket flies along its ray
        fire.Raypoint = Obj("Raypoint", jack.transform, V(0, 1.4f, 0.5f));
        // A single object serves as both the fire control's bomb point and the thrower's throw
        // point.
        fire.bombpoint = thrower.throwpoint = Obj("throwpoint", jack.transform, V(0.3f, 1.6f, 0.6f));
        fire.Baz_rocket = bazRocket;
        thrower.grenade = grenade; thrower.smoke_grenade = smokeGrenade;
        // A child of jack, so the airstrike point stays 40 above him wherever he moves.
        mgr.Airstrikepoint = Obj("Airstrikepoint", jack.transform, V(0, 40, 0));
        mgr.jack_new = jack.transform; mgr.jhonny_handsome = mesh; mgr.jack_collider = jackCollider;
        // Both camera fields hold jack's camera; cam2 later holds the anti-air camera.
        mgr.cam_main = mgr.cam1 = cam;
        flow.Endjack = jack;

        // The crosshair: a world point (jack's shot ray runs from the camera through it); `aim` puts it on a target,
        // the aim axes drag it from where it is (its Bpoint is its own anchor).
        GameObject aim = Obj("Aim", null, Origin(level) + V(0, 2.2f, 20));
        var aimCtl = Add<Aim_Controller>(aim);
        aimCtl.Bpoint = Obj("Bpoint", aim.transform, Vector3.zero);
        aimCtl.jack = jack;
        fire.Aim = mgr.Aim = aim;

        // ---- UI ----
        Transform ui = Obj("Canvas", null, Vector3.zero).transform;
        Transform hud = Obj("HUD", ui, Vector3.zero).transform;
        GameObject scoreText = Label("ScoreText", hud, "0").gameObject;
        Add<ScoreTextManager>(scoreText);
        flow.scoretext = mgr.ScoreText = scoreText;
        mgr.instant_score = Label("instant_score", hud, "", false).gameObject;
        // The health slider is tagged HealthSlider and kept in no field here; it starts at 100.
        Obj("HealthSlider", hud, Vector3.zero, tag: "HealthSlider").AddComponent<Slider>().value = 100;
        // A clear colour keeps the damage overlay invisible until it is recoloured.
        Picture("DamageImage", hud, null, true, "DamageImage").color = Color.clear;
        mgr.Aim_Activate = Picture("ui_aim", hud, "Crosshair", true, "ui_aim").gameObject;
        // Starting counter texts for ammo, grenades and airstrikes.
        inv.Tbullet = Label("Tbullet", hud, "40/5");
        inv.TGrenade = Label("TGrenade", hud, "5");
        inv.Tairstrike = Label("Tairstrike", hud, "3");
        // The HUD buttons are made but kept in no field.
        foreach (string b in new[] { "Pause", "Shoot", "weapons", "Bomb", "AirStrike", "Jump" }) Button(b, hud);
        Transform objectives = Obj("Objectives", hud, Vector3.zero).transform;
        obj.text_obj_1 = Label("text_obj_1", objectives); obj.status_obj_1 = Picture("status_obj_1", objectives);
        obj.text_obj_2 = Label("text_obj_2", objectives); obj.status_obj_2 = Picture("status_obj_2", objectives);
        obj.text_obj_3 = Label("text_obj_3", objectives); obj.status_obj_3 = Picture("status_obj_3", objectives);
        // The instruction panel starts hidden. Its text is handed to the game manager, while the
        // separate instext label goes to the instruction controller.
        ins.ins_panel = Obj("ins_panel", hud, Vector3.zero, false);
        mgr.InstructionText = Label("ins_text", ins.ins_panel.transform);
        ins.instext = Label("instext", hud, "", false).gameObject;
        ins.arrow = Picture("arrow", hud, "Arrow", false).gameObject;
        // The interaction popup starts hidden and holds its text, the common interaction button
        // and the anti-air button (also hidden). Both buttons are passed to the AntiAirGun later.
        GameObject popup = mgr.popup_interaction = Obj("popup_interaction", hud, Vector3.zero, false);
        mgr.pop_text = Label("pop_text", popup.transform);
        GameObject intrButton = Button("common_intr_button", popup.transform);
        GameObject aaButton = Button("AntiAirButton", popup.transform, false);
        mgr.SniperScope = Picture("SniperScope", hud, "SniperScope", false).gameObject;

        // The panel is assigned to the flow controller inside the expression, and its transform
        // parents the pause widgets.
        Transform pause = (flow.pausepanel = Obj("pausepanel", ui, Vector3.zero, false)).transform;
        Add<PausePanelTrigger>(pause.gameObject);
        flow.text_level_title_pause = Label("text_level_title_pause", pause);
        Button("Resume_Pause", pause);
        flow.retry_pause = Button("Retry_Pause", pause);
        flow.Music_Pause = Picture("Music_Pause", pause, "Sfx").gameObject;
        Button("Help", pause);
        Button("Menu", pause);
        // The sensitivity slider on the pause panel goes to the parameters script.
        param.sens_slider = Obj("sens_slider", pause, Vector3.zero).AddComponent<Slider>();

        Transform help = (flow.Help_Panel = Obj("Help_Panel", ui, Vector3.zero, false)).transform;
        obj.text_help_1 = Label("text_help_1", help); obj.help_1 = Picture("help_1", help);
        obj.text_help_2 = Label("text_help_2", help); obj.help_2 = Picture("help_2", help);
        obj.text_help_3 = Label("text_help_3", help); obj.help_3 = Picture("help_3", help);
        Button("Back_Settings", help);

        Transform pass = (flow.MisnPasspanel = Obj("MisnPasspanel", ui, Vector3.zero, false)).transform;
        flow.text_title = Label("text_title", pass);
        flow.score_pass = Label("score_pass", pass);
        flow.kill_pass = Label("kill_pass", pass);
        flow.bonus_text = Label("bonus_text", pass);
        flow.medal_image = Picture("medal_image", pass);
        // Each pair of fields shares one button.
        flow.retry_pass = flow.Pass_Retry = Button("Retry_Pass", pass);
        flow.continue_pass = flow.Pass_Continue = Button("Continue_Pass", pass);
        // These two buttons are parented under the pass panel and start hidden.
        flow.retry_fail = Button("Retry_Fail", pass, false);
        flow.Quit_Pass = Button("Quit_Pass", pass, false);
        Transform fail = (flow.MisnFailpanel = Obj("MisnFailpanel", ui, Vector3.zero, false)).transform;
        flow.score_fail = Label("score_fail", fail);
        flow.kill_fail = Label("kill_fail", fail);
        flow.Gamecompanel = Obj("Gamecompanel", ui, Vector3.zero, false);
        Button("Quit_Comp", flow.Gamecompanel.transform);
        flow.captain_image = Picture("captain_image", ui, "Captain", false).gameObject;
        flow.text_final = Label("text_final", ui, "", false).gameObject;
        // The fade screen starts clear and gets an Animator.
        flow.FadeScreen = Picture("FadeScreen", ui, "Fade").gameObject;
        flow.FadeScreen.GetComponent<Image>().color = Color.clear;
        flow.FadeScreen.AddComponent<Animator>();

        // ---- Intro: the heli that brings jack, his descent, its camera (removed after the fade) ----
        flow.Cam_Intro = Obj("Cam_Intro", null, Origin(level) + V(6, 6, -15));
        Add<Camera>(flow.Cam_Intro);
        Add<Animator>(flow.Cam_Intro).enabled = false;
        // The intro heli hovers 15 above and 8 behind the checkpoint. Its child jack_intro is 2
        // below it, at height 13, and descends at speed 2.
        flow.Heli_intro = Obj("Heli_intro", null, Origin(level) + V(0, 15, -8));
        var descent = Add<jhonnny_climbingdowninro>(Obj("jack_intro", flow.Heli_intro.transform, V(0, -2, 0)));
        descent.speed = 2; descent.camera_intro = flow.Cam_Intro;

        // ---- The six levels ----
        var groups = new GameObject[6];
        var areas = new Transform[6];
        // One door tag per level 1..5, indexed n-1; level 6 has no door.
        string[] doorTags = { "Level1PanelDoor", "Level2Door", "Level3PanelDoor", "Level4PanelDoor", "Level5PanelDoor" };
        for (int n = 1; n <= 6; n++)
        {
            Transform area = areas[n - 1] = Obj("Area_" + n, null, Origin(n)).transform;
            // Fills chkpnt0..chkpnt5 by name, one at each area's origin. An unknown field name
            // makes GetField return null, and the SetValue call then throws.
            Set(tracer, "chkpnt" + (n - 1), Obj("chkpnt" + (n - 1), area, Vector3.zero).transform);
            // The group shares the area's origin, so its children use the same local layout as the
            // area's children. It is a separate object with its own tag.
            GameObject g = groups[n - 1] = Obj("Level_" + n + "_Enemy", null, Origin(n), tag: "Level_" + n + "_Enemy");
            var enemies = new List<GameObject>();
            // Levels 3 and 5 get one patrolling soldier; the others get two.
            for (int k = 1; k <= (n == 3 || n == 5 ? 1 : 2); k++) // Enemy_Ai_Controller soldiers patrolling two waypoints
            {
                string name = "L" + n + "_Soldier_" + k;
                // Soldier 1 stands at (-6, 0, 42) and soldier 2 at (6, 0, 45).
                Vector3 p = k == 1 ? V(-6, 0, 42) : V(6, 0, 45);
                GameObject s = Sphere(Obj(name, g.transform, p, tag: "soldier", layer: "Shootable"), 1);
                Add<Animator>(s);
                Add<NavMeshAgent>(s).speed = 2;
                var ai = Add<Enemy_Ai_Controller>(s);
                ai.capsule = jack; ai.rayrange = 15; ai.FireParticleSystem = muzzle;
                ai.fire_point = Obj(name + "_fire_point", s.transform, V(0, 1.2f, 0.5f)).transform;
                // The waypoints are 6 to either side (soldier 1 patrols x = -12..0). They are
                // children of the group, not of the soldier, so they stay put while the soldier
                // walks.
                ai.points = new[] { Obj(name + "_wp1", g.transform, p + V(-6, 0, 0)).transform, Obj(name + "_wp2", g.transform, p + V(6, 0, 0)).transform };
                Add<Enemy_Health>(s);
                enemies.Add(s);
            }
            // The guard at z = 48 is turned 180° to face -z, back toward jack's start. It uses
            // Enemy_Health_1 instead of Enemy_Health.
            GameObject guard = Sphere(Obj("L" + n + "_Guard", g.transform, V(0, 0, 48), tag: "Psoldier", layer: "Shootable"), 1);
            guard.transform.rotation = Quaternion.Euler(0, 180, 0);
            Add<Animator>(guard);
            var sg = Add<Soldier_guard>(guard);
            sg.capsule = jack; sg.FireParticleSystem = muzzle;
            sg.fire_point = Obj("L" + n + "_Guard_fire_point", guard.transform, V(0, 1.2f, 0.5f)).transform;
            Add<Enemy_Health_1>(guard);
            enemies.Add(guard);

            if (n == 1 || n == 4) // rocket launcher: its rockets carry heli_missile; the firepoint turns with the turret
            {
                string name = n == 1 ? "RocketLauncher_1" : "RocketLauncher_2";
                // The tag depends on the level: SciFi_Rocket on level 1, SciFi_Rocket_1 on level
                // 4.
                GameObject rl = Sphere(Obj(name, g.transform, V(0, 0, 58), tag: n == 1 ? "SciFi_Rocket" : "SciFi_Rocket_1", layer: "Shootable"), 1.5f);
                Body(rl, true);
                var launcher = Add<rocket_launcher>(rl);
                launcher.rocket = rlRocket; launcher.hit_effect_v = hitEffect; launcher.RL_explosion = explosion;
                launcher.TURRET = Obj(name + "_turret", rl.transform, Vector3.zero);
                launcher.firepoint = Obj(name + "_firepoint", launcher.TURRET.transform, V(0, 0.5f, -2.5f));
                launcher.RL_hitpoint = Obj(name + "_hitpoint", rl.transform, V(0, 1.5f, 0));
                // Placed under the area, not the launcher, at the launcher's own spot. The area
                // and group share an origin, so the point coincides with the launcher and stays
                // fixed.
                launcher.reference_point = Obj(name + "_reference_point", area, V(0, 0, 58)).transform;
                launcher.fireforce = 15; launcher.firerate = 4;
                enemies.Add(rl);
            }
            if (n == 2) // the industrial tank to designate: straight ahead of the designator spot, at camera height
            {
                // The tank at (30, 0, 40) is 30 straight ahead of the designator spot at (30, 0,
                // 10).
                GameObject tank = Obj("DesigTank", g.transform, V(30, 0, 40), tag: "DesigTank");
                tank.AddComponent<BoxCollider>().size = V(6, 6, 6);
                enemies.Add(tank);
            }
            if (n == 5)
            {
                GameObject cv = Obj("CombatVehicle", g.transform, V(30, 0, 50), tag: "Vehicles", layer: "Shootable");
                cv.AddComponent<BoxCollider>().size = V(3, 3, 5);
                Body(cv, true);
                var cvh = Add<Combat_Vehicle_Health>(cv);
                cvh.hit_effect_v = hitEffect; cvh.explosion = explosion;
                cvh.hitpoint = Obj("CombatVehicle_hitpoint", cv.transform, V(0, 1.5f, 0));
                enemies.Add(cv);
                // Spawned soldiers (only once level 5 starts): enemy_controller walks them and fires within 10
                GameObject em = Obj("Enemy_Manager", g.transform, Vector3.zero, tag: "enemymgr");
                Sound(em, "enemy_fire");
                var spawn = Add<Enemy_Manager_List_Spawn>(em);
                spawn.prefab_soldier = spawnSoldier;
                spawn.spawnPoints = new[] { Obj("spawnpoint_1", area, V(-45, 0, 10)).transform, Obj("spawnpoint_2", area, V(45, 0, 10)).transform };
                var ec = Add<enemy_controller>(em);
                // Dropped collectibles are reached through the game manager object.
                ec.bulletpref = bullet; ec.particlemuzzle = muzzle; ec.collectible_mgr = gm;
            }
            // Every group gets a Level1EnemyACt with its level number. Level 2 also gets
            // Level2EnemyAct with the same list.
            var act = Add<Level1EnemyACt>(g);
            act.level_index = n;
            if (n == 2) Add<Level2EnemyAct>(g).Enemies = enemies.ToArray();
            // Level 6 overwrites this list in the switch below and again after the loop.
            act.Enemies = enemies.ToArray();

            // Every level has a health pack on the right at x = 20, z = 12. It is added through
            // Add, so it gets art.
            Add<Collectible_Health>(Trigger(Obj("HealthPack_" + n, area, V(20, 0, 12)), 1.5f));
            if (n <= 5) // the door out of the level, opened once its objectives are done
            {
                // The door trigger at (-40, 0, 60) has radius 2.5. The panel is 2 further along z
                // and the stopper 4 further.
                GameObject door = Trigger(Obj("door_trigger_" + n, area, V(-40, 0, 60), tag: doorTags[n - 1]), 2.5f);
                Add<Door_control>(door);
                GameObject panel = Obj("door_panel_" + n, area, V(-40, 0, 62), tag: "Level" + n + "Door");
                Add<Animator>(panel);
                Set(mgr, "door_panel_" + n, panel);
                Set(mgr, "cube_stopper_" + n, Obj("cube_stopper_" + n, area, V(-40, 0, 64)));
                // Level 2 has no Panel2PosForjack field to fill.
                if (n != 2) Set(mgr, "Panel" + n + "PosForjack", Obj("Panel" + n + "PosForjack", area, V(-40, 0, 61)).transform);
                // the trigger that ends this level, just before the next level's checkpoint
                string trig = n == 1 ? "Check_Point_Trigger" : "chkpnttrigger" + n;
                // Not parented: placed at Origin(n+1) - 10. For n = 1 this is z = 1990, just
                // before chkpnt1 at z = 2000.
                GameObject t = Trigger(Obj(trig, null, Origin(n + 1) + V(0, 0, -10)), 2);
                switch (n)
                {
                    case 1: Add<Check_Point_Trigger>(t); break;
                    case 2: Add<chkpnttrigger2>(t); break;
                    case 3: Add<chkpnttrigger3>(t); break;
                    case 4: Add<chkpnttrigger4>(t); break;
                    case 5: Add<chkpnttrigger5>(t); break;
                }
            }
            // Interaction points are 2-radius triggers carrying Door_control, tagged so each one
            // can be told apart.
            GameObject Interaction(string name, string tag, float x, float z)
            {
                GameObject i = Trigger(Obj(name, area, V(x, 0, z), tag: tag), 2);
                Add<Door_control>(i);
                return i;
            }
            switch (n)
            {
                case 1:
                    // Every level's special pick-up sits on the left at x = -20, z = 12, mirroring
                    // the health pack.
                    coll.key_1 = Trigger(Obj("Key", area, V(-20, 0, 12), tag: "Key"), 1.5f);
                    Add<Collectibles>(coll.key_1);
                    break;
                case 2:
                    coll.desig_2 = Trigger(Obj("LaserDesignator", area, V(-20, 0, 12)), 1.5f);
                    Add<LdesigTrigger>(coll.desig_2);
                    // The designator spot is a 2.5 trigger. The game manager holds it, and its
                    // trigger gets the scope, mesh, aim and collider it toggles.
                    GameObject spot = mgr.Designator_Pos = Trigger(Obj("DesignatorSpot", area, V(30, 0, 10)), 2.5f);
                    var dt = Add<Designator_Trigger>(spot);
                    dt.SniperScope = mgr.SniperScope; dt.Jhonny_handsome = mesh; dt.Aim = aim; dt.jack_collider = jackCollider;
                    break;
                case 3:
                    coll.C4_3 = Trigger(Obj("C4", area, V(-20, 0, 12)), 1.5f);
                    Add<C4BombTrigger>(coll.C4_3);
                    Interaction("MixerTanks", "PlantTank", 30, 25);
                    // The plant stand position is 1 short of the tanks (z = 24 vs 25); the planted
                    // C4 goes 1.5 past them at height 0.5.
                    mgr.C4PlantPosition = Obj("C4PlantPosition", area, V(30, 0, 24));
                    mgr.C4PlantedPosition = Obj("C4PlantedPosition", area, V(30, 0.5f, 26.5f)).transform;
                    Interaction("IntelMachine", "IntellMachine", -30, 25);
                    mgr.IntellMachinePos = Obj("IntellMachinePos", area, V(-30, 0, 24));
                    break;
                case 4:
                    coll.Baz_4 = Trigger(Obj("Bazooka", area, V(-20, 0, 12)), 1.5f);
                    Add<Bazooka_Coll_trigger>(coll.Baz_4);
                    break;
                case 5:
                    coll.smoke_5 = Trigger(Obj("SmokeGrenades", area, V(-20, 0, 12)), 1.5f);
                    Add<SmokeGrndTrigger>(coll.smoke_5);
                    Interaction("SmokeCrate", "Crate_Smoke", -30, 25);
                    mgr.SmokePosition = Obj("SmokePosition", area, V(-30, 0, 24), tag: "SmokePosition");
                    Add<BrrlsBazTgr>(Trigger(Obj("BazookaBarrels", area, V(30, 0, 20)), 3)); // the vehicle is 30 ahead
                    break;
                case 6: // three T72s to plant C4 on, switched with the level's group
                    Transform tanks = Obj("T72_Tanks", g.transform, Vector3.zero).transform;
                    for (int i = 1; i <= 3; i++)
                    {
                        // Three tanks at x = -35 and z = 20, 30, 40, tagged T72_1..T72_3.
                        GameObject t72 = Trigger(Obj("T72_" + i, tanks, V(-35, 0, 10 + 10 * i), tag: "T72_" + i), 2);
                        Add<Door_control>(t72);
                        // The stand position is 1 to the tank's side; the plant position is 1 up
                        // and 0.5 forward. Both are children of the tank.
                        Set(mgr, "T72_" + i + "_Position", Obj("T72_" + i + "_Position", t72.transform, V(1, 0, 0)));
                        Set(mgr, "T72_" + i + "_Position_Plant", Obj("T72_" + i + "_Position_Plant", t72.transform, V(0, 1, 0.5f)).transform);
                    }
                    // The tanks' parent goes into the list as a single entry, so the three tanks
                    // count as one.
                    act.Enemies = new List<GameObject>(enemies) { tanks.gameObject }.ToArray();
                    break;
            }
        }
        // The tracer holds all six groups. Its point starts at chkpnt0 whatever level was chosen.
        tracer.LevelEnemy = groups;
        tracer.point = tracer.chkpnt0;

        // ---- Level 6: the gunship, the anti-air gun with its camera, the extraction and the escape heli ----
        Transform a6 = areas[5];
        // The escape camera and its listener start disabled, so jack's camera and listener stay
        // the active ones.
        GameObject escCam = Obj("Esc_Camera", a6, V(-20, 5, 45));
        Add<Camera>(escCam).enabled = false;
        Add<AudioListener>(escCam).enabled = false;
        // The extraction point starts inactive: a 2.5 trigger at (-20, 0, 60).
        GameObject ext = Trigger(Obj("ExtractionPoint", a6, V(-20, 0, 60), false), 2.5f);
        var ep = Add<ExtractionPoint>(ext);
        ep.jhonny_final = jack; ep.Esc_Camera = escCam;
        var endUp = Add<EndPointUp>(Obj("EndPointArrow", ext.transform, V(0, 3, 0)));
        // Up is 0.005 per step for the arrow above the extraction point.
        endUp.Up = 0.005f; endUp.magicring = Obj("magicring", ext.transform, Vector3.zero);
        // The escape heli starts inactive, 8 past the extraction point, with its Animator
        // disabled.
        GameObject esc = mgr.Esc_Heli = Obj("Esc_Heli", a6, V(-20, 0, 68), false, "Esc_Heli");
        Add<Animator>(esc).enabled = false;
        var eh = Add<Escape_heli>(esc);
        // Four blast points around the extraction point, named 1..4 from index + 1.
        flow.blastpoints = new[] { V(-10, 0, 60), V(-30, 0, 60), V(-20, 0, 75), V(0, 0, 70) }
            .Select((p, i) => Obj("blastpoint_" + (i + 1), a6, p).transform).ToArray();
        eh.BG_Music = bg; eh.BlastPref = blast; eh.Heliclip = heliClip;
        // The first blast point is the local one for both the escape heli and the flow controller.
        eh.localblastpoint = flow.localblastpoint = flow.blastpoints[0];

        // The gunship is a child of the level 6 group. It starts at the same spot as heli_origin,
        // but heli_origin belongs to the area, so it stays fixed while the gunship moves.
        GameObject heli = flow.Heli_Enemy = Sphere(Obj("Heli_Enemy", groups[5].transform, V(30, 8, 70), tag: "Heli", layer: "Shootable"), 3);
        Add<Animator>(heli);
        Sound(heli, "heli_rotor", true);
        var hh = Add<heli_health>(heli);
        hh.hit_effect_v = hitEffect; hh.hitpoint = Obj("Heli_hitpoint", heli.transform, Vector3.zero);
        var hc = Add<Helicopter_Control>(heli);
        hc.heli_origin = Obj("heli_origin", a6, V(30, 8, 70));
        hc.heli_left = Obj("heli_left", a6, V(38, 8, 70)); // it sways between heli_rite.x and heli_left.x
        // The sway limits lie 8 either side of the origin's x = 30.
        hc.heli_rite = Obj("heli_rite", a6, V(22, 8, 70));
        hc.helifirepoint = Obj("helifirepoint", heli.transform, V(0, 0, 5));
        hc.jack = jack; hc.missile = heliMissile; hc.smoke = heliSmoke; hc.crashexplosion = crash;
        // An activation distance of 50 for the gunship.
        hc.ActivationDistance = 50; hc.game_mgr = gm; hc.ExtractionPoint = ext; hc.Esc_Heli = esc;
        hc.BG_Music = bg; hc.Heliclip = heliClip; hc.bgMusic = bgClip;
        // Reads back the group script made in the loop and replaces its array with one that also
        // holds the gunship.
        var act6 = groups[5].GetComponent<Level1EnemyACt>();
        act6.Enemies = new List<GameObject>(act6.Enemies) { heli }.ToArray(); // 3 soldiers, T72s, gunship: "all but two"

        // The anti-air gun is a 2.5 trigger at (30, 0, 25), reached through the popup buttons.
        GameObject aaGun = mgr.AntiairGun = Trigger(Obj("AntiAirGun", a6, V(30, 0, 25)), 2.5f);
        var gun = Add<AntiAirGun>(aaGun);
        gun.popup = popup; gun.muzzle = gun.muzzleflash1 = muzzle; gun.aa_button = aaButton; gun.comon_intr_button = intrButton;
        var aac = Add<AntiAirController>(aaGun);
        aac.antiairgun = aaGun; aac.jack = jack;
        GameObject aaCam = mgr.cam_anti_air = Obj("AA_Camera", a6, V(30, 2.5f, 25), tag: "Missile_Cam");
        // Looks up by 15.5 per 45 forward, about 19° above horizontal.
        aaCam.transform.rotation = Quaternion.LookRotation(V(0, 15.5f, 45));
        // cam2 is the anti-air camera and starts disabled.
        mgr.cam2 = Add<Camera>(aaCam);
        mgr.cam2.enabled = false;
        Add<AA_Cam_Control>(aaCam);
        Obj("AA_aim", aaCam.transform, Vector3.zero, tag: "AA_aim"); // the AA shot runs from here along its forward
        // The fire point is 2 ahead along the camera's forward.
        Obj("AA_firepoint", aaCam.transform, V(0, 0, 2), tag: "AA_firepoint");

        // Runs last, after every Add, so each recorded script receives its art and sound.
        foreach (Component c in scripts) Art.Fill(c);
    }
}
