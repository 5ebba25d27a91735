// Stand-in for the engine's audio: AudioClip keeps its samples, AudioSource plays silently,
// AudioListener hears nothing and Microphone records silence.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float[] data = new float[0];

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        internal float Seconds { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return Make(name, lengthSamples, channels, frequency);
        }

        internal static AudioClip Make(string name, int samples, int channels, int frequency)
        {
            return new AudioClip { name = name, samples = samples, channels = channels, frequency = frequency, data = new float[samples * channels] };
        }

        /// <summary>Copies samples from offsetSamples into data; false when there is none.</summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            if (this.data.Length == 0) return false;
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++) data[i] = this.data[(start + i) % this.data.Length];
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            if (this.data.Length == 0) return false;
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++) this.data[(start + i) % this.data.Length] = data[i];
            return true;
        }
    }

    /// <summary>Plays its clip silently: it counts as playing for the clip's length, or until stopped when it loops.</summary>
    public sealed class AudioSource : Behaviour
    {
        bool playing;
        float startTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                if (playing && (clip == null || (!loop && (Time.time - startTime) * Mathf.Abs(pitch) >= clip.Seconds))) playing = false;
                return playing;
            }
        }

        public void Play() { playing = clip != null; startTime = Time.time; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public sealed class AudioListener : Behaviour
    {
    }

    public static class Microphone
    {
        /// <summary>Records into a clip of lengthSec seconds, one channel; the stand-in has no device and the clip stays silent.</summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            return AudioClip.Make("Microphone", lengthSec * frequency, 1, frequency);
        }

        public static void End(string deviceName) { }
    }
}
