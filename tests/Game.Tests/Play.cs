// Starts the example as a player would and drives it with its typed commands.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time because they share the engine state and a single prefs file.
/// </summary>
public static class Play
{
    // A new run: nothing kept from another run; a fresh one has no saved settings either.
    public static void Start(bool fresh = true)
    {
        Engine.Reset();
        // A fixed path lets a run started with fresh false read what the run before it saved.
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests.prefs");
        if (fresh) PlayerPrefs.DeleteAll();
        Game.Start();
    }

    // From the menu into level n (opened first, as reaching it would), with the weapon chosen; past the intro fade.
    public static string Level(int n, int weapon = 0)
    {
        PlayerPrefs.SetInt("L" + n + "Open", 1);
        Do("wait 9", "Play_Menu", "Continue_Menu");
        // The weapon index is reached by pressing Next that many times from the first weapon.
        for (int i = 0; i < weapon; i++) Do("Next_Menu");
        return Do("Select_Menu", "Continue_Menu", "loc" + n, "Play_SubLevel", "wait 1.5");
    }

    /// <summary>
    /// Returns the output of all commands, joined in order, so tests can search it as one log.
    /// </summary>
    public static string Do(params string[] commands) => string.Concat(commands.Select(Game.Do));

    public static GameObject Obj(string name) => Game.Find(name) ?? throw new System.ArgumentException("no object " + name);

    public static T Get<T>(string name) where T : class => Obj(name).GetComponent<T>();
}
