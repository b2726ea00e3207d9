// Starts the example as a player would and drives it with its typed commands.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // A new run: nothing kept from another run; a fresh one has no saved settings either.
    public static void Start(bool fresh = true)
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests.prefs");
        if (fresh) PlayerPrefs.DeleteAll();
        Game.Start();
    }

    public static string Do(params string[] commands) => string.Concat(commands.Select(Game.Do));

    public static GameObject Obj(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? Engine.Objects.First(o => o.name == name);

    public static T Get<T>(string name) where T : class => Obj(name).GetComponent<T>();
}
