// Stand-in for the engine's audio mixer (UnityEngine.Audio): it keeps its exposed parameters and
// its groups, as the mixer asset defines them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }

    public class AudioMixer : Object
    {
        public readonly Dictionary<string, float> Parameters = new Dictionary<string, float>();
        public readonly List<AudioMixerGroup> Groups = new List<AudioMixerGroup>();

        /// <summary>
        /// Only exposed parameters can be set.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            if (!Parameters.ContainsKey(name))
            {
                return false;
            }
            Parameters[name] = value;
            Engine.Log($"mixer {this.name}: {name} = {value:0.###}");
            return true;
        }

        public bool GetFloat(string name, out float value) => Parameters.TryGetValue(name, out value);
        public AudioMixerGroup[] FindMatchingGroups(string subPath) => Groups.Where(g => g.name.Contains(subPath)).ToArray();
    }
}
