// Stand-in for Unity's audio mixer (UnityEngine.Audio): keeps its exposed floats and, with no sound
// device here, prints each value it is set.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { floats[name] = value; Debug.Log($"AudioMixer {this.name}: {name} = {value}"); return true; }
        public bool GetFloat(string name, out float value) => floats.TryGetValue(name, out value);
    }
}
