// Art and sound are blank placeholders: fills a component's empty Sprite, AudioClip and AudioMixer fields
// with placeholders named after the field, so that the screen can tell them apart.
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;

public static class Art
{
    public static void Fill(Component c)
    {
        // Only public instance fields that are still null get filled, so values set in the scene
        // are kept and a second call changes nothing.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (f.GetValue(c) == null)
            {
                // The field type must match exactly, so a field declared as a base or derived type
                // is left empty.
                if (f.FieldType == typeof(Sprite)) f.SetValue(c, new Sprite { name = f.Name });
                else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
                else if (f.FieldType == typeof(AudioMixer)) f.SetValue(c, new AudioMixer { name = f.Name });
            }
    }
}
