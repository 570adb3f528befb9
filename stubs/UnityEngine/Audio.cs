// Stand-in for Unity's audio: AudioSource plays silently, keeping its state (its time advances each
// frame while it plays and it stops at the end of a clip that does not loop), and
// UnityEngine.Audio's AudioMixer keeps the values of its exposed parameters (the mixer asset's
// list: the example names them with Expose).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float vol = 1f;
        bool playing, paused;
        public AudioClip clip { get; set; }
        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
        public bool loop { get; set; }
        public float spatialBlend { get; set; }
        public float maxDistance { get; set; } = 500f;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float time { get; set; }
        public bool isPlaying => playing && !paused;

        /// <summary>Starts the clip from its beginning, or resumes it when paused.</summary>
        public void Play()
        {
            if (!paused) time = 0f;
            paused = false;
            playing = clip != null;
        }
        public void Pause() => paused = playing;
        public void Stop() { playing = paused = false; time = 0f; }

        void Update()
        {
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (time < clip.length) return;
            if (loop && clip.length > 0f) time %= clip.length;
            else Stop();
        }
        void OnDisable() => Stop();
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        internal readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public void Expose(params string[] names) { foreach (var n in names) values[n] = 0f; }
        /// <summary>Sets an exposed parameter; false, changing nothing, for a name not exposed.</summary>
        public bool SetFloat(string name, float value)
        {
            if (!values.ContainsKey(name)) return false;
            values[name] = value;
            return true;
        }
    }

    public class AudioMixerGroup : Object { }
}
