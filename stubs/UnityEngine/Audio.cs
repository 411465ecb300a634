// Stand-in for the Unity engine's audio: nothing is heard; sources know what plays and for how
// long, and the mixer keeps the parameters it exposes.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays from Play until Stop, or until the clip's length has passed when not looping.</summary>
    public class AudioSource : Behaviour
    {
        float startedAt = -1;

        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public bool loop { get; set; }

        public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length);

        public void Play() => startedAt = Time.time;

        public void Stop() => startedAt = -1;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public AudioMixer(params string[] exposed)
        {
            foreach (var name in exposed)
                parameters[name] = 0;
        }

        public bool SetFloat(string name, float value)
        {
            if (!parameters.ContainsKey(name))
                return false;
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
