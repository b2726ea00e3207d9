// The pieces both scene builders are made of: objects placed under a parent, and the UI widgets and buttons.
using UnityEngine;
using UnityEngine.UI;

public static class Parts
{
    public static GameObject Obj(string name, Transform parent = null, Vector3 pos = default, bool active = true, string tag = null, string layer = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = pos;
        if (tag != null) go.tag = tag;
        if (layer != null) go.layer = LayerMask.NameToLayer(layer);
        go.SetActive(active);
        return go;
    }

    public static Text Label(string name, Transform parent, string text = "", bool active = true, string tag = null)
    {
        Text t = Obj(name, parent, Vector3.zero, active, tag).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Picture(string name, Transform parent, string sprite = null, bool active = true, string tag = null)
    {
        Image i = Obj(name, parent, Vector3.zero, active, tag).AddComponent<Image>();
        if (sprite != null) i.sprite = new Sprite { name = sprite };
        return i;
    }

    public static Slider Bar(string name, Transform parent) => Obj(name, parent).AddComponent<Slider>();

    // A touch button, named after the virtual button it presses: its image, and the Animator the scripts give "Press".
    public static GameObject Button(string name, Transform parent, bool active = true)
    {
        GameObject b = Picture(name, parent, "Button", active).gameObject;
        b.AddComponent<Animator>();
        return b;
    }
}
