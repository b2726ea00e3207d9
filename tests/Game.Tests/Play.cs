// Starts the example as a player would and drives it with its typed commands.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // A fresh run: nothing kept from another test, no saved settings.
    public static void Start()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests.prefs");
        PlayerPrefs.DeleteAll();
        Game.Start();
    }

    public static string Do(params string[] commands) => string.Concat(commands.Select(Game.Do));

    public static GameObject Obj(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? Engine.Objects.First(o => o.name == name);

    public static T Get<T>(string name) where T : class => Obj(name).GetComponent<T>();
}
