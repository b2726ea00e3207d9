// Builds the menu scene (build index 0) as the Unity scene would be: the menu scripts on one object,
// their panels, texts, sliders, images and buttons under a Canvas, the selection room with its models.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Parts;

/// <summary>
/// Builds the menu scene in code. It creates the data holder, one Menu object carrying all six menu
/// scripts, and the 3D selection room with its character and weapon models, then the Canvas panels,
/// wiring each script's fields as their objects are made. Chained assignments hand one button,
/// label or panel to several scripts at once, so the selectors and the flow controller act on the
/// same UI objects. Components here are added with AddComponent directly. Five of the scripts, all
/// but Menu_Flow_Controller, are passed to Art.Fill right after they are added.
/// </summary>
public static class MenuScene
{
    public static void Build()
    {
        // Kept across scenes by its own Awake; like Unity, loading the menu again makes another one,
        // and the scripts' FindGameObjectWithTag finds the oldest, the one that holds the choices.
        GameObject holder = Obj("GameDataHolder");
        // Tagged so that the menu and game scripts can find it with FindGameObjectWithTag.
        holder.tag = "GameDataHolder";
        holder.AddComponent<GameDataHolder>();

        // The menu object with the menu scripts; their fields are wired below, where their objects are made.
        GameObject menu = Obj("Menu");
        AudioSource click = menu.AddComponent<AudioSource>(); // Menu_Sound_Controller's GetComponent<AudioSource>()
        var sound = menu.AddComponent<Menu_Sound_Controller>();
        var flow = menu.AddComponent<Menu_Flow_Controller>();
        var chars = menu.AddComponent<Character_Selector_Menu>();
        var guns = menu.AddComponent<Selector_Menu>();
        var levels = menu.AddComponent<Selector_Level_Menu>();
        var settings = menu.AddComponent<Settings_Menu>();
        sound.source_click = click;
        // All five scripts take the holder GameObject itself, not its GameDataHolder component.
        flow.gameDataHolder = chars.gamedataholdr = guns.gamedataholdr = levels.gamedataholder = settings.game_data = holder;
        // The fill runs before the scene objects below exist or are wired into these scripts.
        foreach (Component c in new Component[] { sound, chars, guns, levels, settings }) Art.Fill(c);

        // The 3D selection room: its music, the character camera, the models.
        GameObject camera = Obj("Main_Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The room's own AudioSource plays the room music; the click source is on the Menu object.
        GameObject room = flow.Selection_Room = Obj("Selection_Room");
        sound.source_menu = room.AddComponent<AudioSource>();
        sound.source_menu.clip = new AudioClip { name = "Room_Music" };
        // The character camera and the magic ring start hidden.
        flow.CharacterCamObj = Obj("CharacterCamObj", room.transform, active: false);
        flow.CharacterCamObj.AddComponent<Camera>();
        flow.magicring = Obj("magicring", room.transform, active: false);
        // Both models are children of the character camera object. Jack is active and Rohn hidden,
        // so Jack shows once the camera object is shown.
        chars.characters = new[] { Obj("Jack", flow.CharacterCamObj.transform), Obj("Rohn", flow.CharacterCamObj.transform, active: false) };
        flow.weaponholder = Obj("weaponholder", room.transform, active: false);
        // Five weapon models under the hidden holder; only index 0, the first, starts active.
        guns.weapons = new[] { "AK-47", "M4A1", "Skorpion", "UMP-45", "Bazooka" }
            .Select((n, i) => Obj(n, flow.weaponholder.transform, active: i == 0)).ToArray();

        // The screen.
        Transform ui = Obj("Canvas").transform;
        Transform top = (flow.menu_top_panel = Obj("menu_top_panel", ui)).transform;
        // The title label is kept in no field.
        Label("Game_Title", top, "Gun Shooter");
        flow.Settings_menu = Button("Settings_Menu", top);
        flow.About_menu = Button("About_Menu", top);
        flow.Menu_panel = Obj("Menu_panel", ui);
        flow.play_menu = Button("Play_Menu", flow.Menu_panel.transform);
        Transform bottom = (flow.menu_bottom_panel = Obj("menu_bottom_panel", ui)).transform;
        flow.help_menu = Button("Help_Menu", bottom);
        flow.Rate_menu = Button("Rate_Menu", bottom);
        flow.Share_menu = Button("Share_Menu", bottom);
        flow.quit_menu = Button("Quit_Menu", bottom);

        // One hidden object serves both flow fields and parents the shared navigation buttons.
        Transform buttons = (flow.menu_select_buttons = flow.Buttons_Menu = Obj("menu_select_buttons", ui, active: false)).transform;
        chars.Back_Menu = guns.Back_Menu = Button("Back_Menu", buttons);
        // One Next button is shared by the character selector, the gun selector and the flow
        // controller.
        chars.Next_Menu = guns.Next_Menu = flow.Next_Menu = Button("Next_Menu", buttons);
        chars.Select_Menu = guns.Select_Menu = flow.SelectButton = Button("Select_Menu", buttons);
        flow.continue_menu = flow.ContButton = Button("Continue_Menu", buttons);
        // Character and weapon selection show the same header object.
        flow.characterselectimage = flow.weaponselectimg = Obj("characterselectimage", ui, active: false);
        flow.Select_Title = Label("Select_Title", flow.characterselectimage.transform);
        // Name_Title is shared by three scripts, and Text_Names is that label's GameObject.
        flow.Name_Title = chars.name_text = guns.name_text = Label("Name_Title", flow.characterselectimage.transform);
        flow.Text_Names = flow.Name_Title.gameObject;

        // The character info panel starts hidden and holds the stat labels, the bars, the stars
        // and the history.
        Transform charPanel = (flow.Charinfopanel = chars.charinfopanel = Obj("Charinfopanel", ui, active: false)).transform;
        flow.bigdaddyimage = Picture("bigdaddyimage", charPanel, "bigdaddy").gameObject;
        chars.Strength = Label("Char_Strength", charPanel);
        chars.accuracy = Label("Char_Accuracy", charPanel);
        chars.speed = Label("Char_Speed", charPanel);
        chars.Strength_Slider = Bar("Char_Strength_Slider", charPanel);
        chars.Accuracy_Slider = Bar("Char_Accuracy_Slider", charPanel);
        chars.Speed_Slider = Bar("Char_Speed_Slider", charPanel);
        chars.Skills_Star = Picture("Char_Stars", charPanel);
        chars.Char_History = Label("Char_History", charPanel);
        // Created, then hidden at once.
        flow.coming_soon = chars.Coming_Soon = Label("Coming_Soon", charPanel, "Coming Soon").gameObject;
        flow.coming_soon.SetActive(false);

        // One hidden panel is held by three fields.
        Transform weaponPanel = (flow.weponinfopanel = flow.weaponinfo = guns.weaponinfopanel = Obj("weponinfopanel", ui, active: false)).transform;
        guns.range = Label("Weapon_Range", weaponPanel);
        guns.damage = Label("Weapon_Damage", weaponPanel);
        guns.accuracy = Label("Weapon_Accuracy", weaponPanel);
        guns.RANGE_Slider = Bar("Weapon_Range_Slider", weaponPanel);
        guns.dAMAGE_Slider = Bar("Weapon_Damage_Slider", weaponPanel);
        guns.Accuracy_Slider = Bar("Weapon_Accuracy_Slider", weaponPanel);
        guns.Skills_Star = Picture("Weapon_Stars", weaponPanel);
        guns.weapon_usage_txt = Label("Weapon_Usage", weaponPanel);

        Transform levelPanel = (flow.level_panel = Obj("level_panel", ui, active: false)).transform;
        // The six level buttons are made but kept in no field.
        for (int i = 1; i <= 6; i++) Button("loc" + i, levelPanel);
        levels.text_description = Label("Level_Description", levelPanel);
        levels.text_bonus = Label("Level_Bonus", levelPanel);
        levels.threat1 = Picture("Threat_1", levelPanel);
        levels.threat2 = Picture("Threat_2", levelPanel);
        levels.image_stars = Picture("Level_Stars", levelPanel);
        // The play button is shared by the level selector and the flow controller.
        levels.playsubbutton = flow.play_sublevel = Button("Play_SubLevel", levelPanel);

        Transform loading = (flow.loading_panel = Obj("loading_panel", ui, active: false)).transform;
        Label("Loading_Text", loading, "Loading...");
        // The loading panel's bar goes to the flow controller.
        flow.slider = Bar("Loading_Slider", loading);

        Transform help = (flow.Help_panel = Obj("Help_panel", ui, active: false)).transform;
        Label("Help_Text", help, "Move with the left stick, aim with the right, shoot, and complete each level's objectives.");
        Button("Back_Help", help);
        Transform settingsPanel = (flow.Settings_Panel = Obj("Settings_Panel", ui, active: false)).transform;
        Label("High_Score_Label", settingsPanel, "High Score");
        settings.high_score = Label("High_Score", settingsPanel);
        // The flow controller holds only the Back button, not the settings panel's other widgets.
        flow.back_settings = Button("Settings_Back", settingsPanel);
        Transform about = (flow.About_Panel = Obj("About_Panel", ui, active: false)).transform;
        Label("About_Text", about, "Gun Shooter: The Amazing Action Adventure");
        flow.about_back = Button("About_Back", about);

        flow.Splash_Panel = Picture("Splash_Panel", ui, "Splash").gameObject; // last: drawn over the menu
    }
}
