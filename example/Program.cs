// The start: registers the two scenes, loads the menu, runs typed commands.
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Game
{
    /// <summary>
    /// The builders are registered by build index before LoadScene(0), which asks for index 0 among
    /// them.
    /// </summary>
    public static void Start()
    {
        SceneManager.AddScene(0, MenuScene.Build);
        SceneManager.AddScene(1, GameScene.Build);
        SceneManager.LoadScene(0);
        Engine.Frame(); // the first frame: Start messages run
    }

    public static void Main()
    {
        Start();
        string line;
        // Runs one command per line until input ends or the game has quit. Each line is echoed
        // after "> " so the output reads as a transcript.
        while (!Application.HasQuit && (line = System.Console.ReadLine()) != null)
        {
            System.Console.WriteLine("> " + line);
            Do(line);
        }
    }

    // Runs one command; prints its output as it happens and returns it.
    public static string Do(string command)
    {
        // For one command, console output goes through a Tee that prints it and also collects it,
        // exception line included. The finally puts the old writer back even when Run throws.
        var console = System.Console.Out;
        var tee = new Tee(console);
        System.Console.SetOut(tee);
        try { Run(command.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)); }
        catch (System.Exception e) { System.Console.WriteLine(e.GetType().Name + ": " + e.Message); }
        finally { System.Console.SetOut(console); }
        return tee.Text.ToString();
    }

    /// <summary>
    /// The first word picks the command. Any other word is taken as a virtual button to press once.
    /// </summary>
    static void Run(string[] w)
    {
        if (w.Length == 0) return;
        // Numbers parse with the invariant culture, so "0.2" means two tenths on any locale. A
        // missing or bad number throws, and Do prints that.
        float Num(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        GameObject target = null;
        // For goto, aim, send and show, the second word must name an object, and an unknown name
        // ends the command here. A bare "show" skips this and leaves target null.
        if (w.Length > 1 && (w[0] == "goto" || w[0] == "aim" || w[0] == "send" || w[0] == "show"))
        {
            target = Find(w[1]);
            if (target == null) { System.Console.WriteLine("no object " + w[1]); return; }
        }
        switch (w[0])
        {
            case "hold":
                // The length is parsed before the button goes down, so a bad number fails without
                // leaving the button held.
                float seconds = Num(2);
                CrossPlatformInputManager.SetButtonDown(w[1]);
                Engine.Run(seconds);
                CrossPlatformInputManager.SetButtonUp(w[1]);
                // This extra frame after the release lets scripts see the button up.
                Engine.Frame();
                break;
            case "axis": CrossPlatformInputManager.SetAxis(w[1], Num(2)); Engine.Frame(); break;
            case "wait": Engine.Run(Num(1)); break;
            case "goto":
                GameObject jack = GameObject.FindGameObjectWithTag("joy");
                if (jack == null) { System.Console.WriteLine("no jack (tag joy) on the screen"); break; }
                jack.transform.position = target.transform.position;
                Engine.Frame();
                break;
            case "aim": Aim(target.transform.position); break;
            case "send":
                // The argument picks the overload. No fourth word sends no value, a whole number
                // sends an int, and anything else is parsed as a float. So "SetDifficulty 2" sends
                // int 2 and "SetSensitivity 0.8" sends 0.8f.
                if (w.Length < 4) target.SendMessage(w[2]);
                else if (int.TryParse(w[3], out int n)) target.SendMessage(w[2], n);
                else target.SendMessage(w[2], Num(3));
                Engine.Frame();
                break;
            case "show":
                if (target != null) ShowObject(target);
                else foreach (GameObject o in Engine.Objects.Where(o => o != null && o.activeInHierarchy)) ShowUi(o);
                break;
            default: // a button that is on the screen (a hidden one cannot be touched)
                GameObject button = Find(w[0]);
                // A word with no object behind it, such as Shoot, is still pressed. Only a widget
                // that exists but is hidden is refused.
                if (button != null && !button.activeInHierarchy) { System.Console.WriteLine(w[0] + " is not on the screen"); break; }
                CrossPlatformInputManager.SetButtonDown(w[0]);
                Engine.Frame();
                CrossPlatformInputManager.SetButtonUp(w[0]);
                Engine.Frame();
                break;
        }
    }

    // By name among the scene's objects, an active one first.
    public static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(o => o != null && o.name == name && o.activeInHierarchy)
        ?? Engine.Objects.FirstOrDefault(o => o != null && o.name == name);

    // The crosshairs: jack's "Aim" (its screen point gives the shot ray from Camera.main) and,
    // in the anti-air mode, the "AA_aim" (its forward is the shot ray); the camera looks at the point.
    static void Aim(Vector3 p)
    {
        if (Camera.main != null) Camera.main.transform.LookAt(p);
        GameObject aim = Find("Aim");
        if (aim != null) aim.transform.position = p;
        GameObject aa = GameObject.FindGameObjectWithTag("AA_aim");
        if (aa != null) aa.transform.rotation = Quaternion.LookRotation(p - aa.transform.position);
    }

    static void ShowUi(GameObject o)
    {
        Text t = o.GetComponent<Text>();
        Image i = o.GetComponent<Image>();
        Slider s = o.GetComponent<Slider>();
        if (t != null) System.Console.WriteLine(o.name + ": " + t.text);
        else if (i != null) System.Console.WriteLine(o.name + ": " + (i.sprite != null ? i.sprite.name : ""));
        else if (s != null) System.Console.WriteLine(o.name + ": " + Str(s.value));
    }

    static void ShowObject(GameObject o)
    {
        System.Console.WriteLine($"{o.name}: active={o.activeInHierarchy} position={o.transform.position} rotation={o.transform.eulerAngles} tag={o.tag}");
        foreach (Component c in o.GetComponents<Component>())
        {
            if (c is Transform) continue;
            var parts = new System.Collections.Generic.List<string>();
            // Walks from the component's own type up to, but not including, Component, taking only
            // the members each type declares. Each inherited member is therefore listed once.
            for (System.Type ty = c.GetType(); ty != typeof(Component) && ty != null; ty = ty.BaseType)
            {
                const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                foreach (FieldInfo f in ty.GetFields(Flags)) parts.Add(f.Name + "=" + Str(f.GetValue(c)));
                foreach (PropertyInfo p in ty.GetProperties(Flags).Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.Name != "isActiveAndEnabled"))
                {
                    // A getter that throws is left out of the list instead of failing the whole
                    // show.
                    try { parts.Add(p.Name + "=" + Str(p.GetValue(c))); } catch { }
                }
            }
            System.Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", parts));
        }
    }

    /// <summary>
    /// Unity objects print their name, or "null" when they compare equal to null. Floats use up to
    /// three decimals, so 1.23456 prints as "1.235" and 2 as "2".
    /// </summary>
    static string Str(object v)
    {
        if (v is Object u) return u == null ? "null" : u.name;
        if (v == null) return "null";
        if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
        // Strings are matched before IEnumerable, which they also implement, so text is not
        // printed one character at a time.
        if (v is string s) return "\"" + s + "\"";
        if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Str)) + "]";
        return v.ToString();
    }

    // Writes through to the console and keeps a copy.
    class Tee : TextWriter
    {
        readonly TextWriter console;
        public readonly StringBuilder Text = new StringBuilder();
        public Tee(TextWriter console) { this.console = console; }
        public override Encoding Encoding => console.Encoding;
        /// <summary>
        /// Only char and string writes are overridden. TextWriter's other Write and WriteLine
        /// overloads reach these two.
        /// </summary>
        public override void Write(char c) { console.Write(c); Text.Append(c); }
        public override void Write(string s) { console.Write(s); Text.Append(s); }
    }
}
