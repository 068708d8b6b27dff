// Stand-in for Unity's AudioSource and AudioClip: silent; a clip plays for its length (placeholders are 0 s long).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
        internal AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        float vol = 1, start;
        bool playing;

        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
        public bool isPlaying => playing && clip != null && (loop || Time.time - start <= clip.length);
        public float time
        {
            // With loop set, time here keeps growing past the clip length, while Unity's wraps
            // back to the position within the clip.
            get => !playing ? 0 : Time.time - start;
            set => start = Time.time - value;
        }
        public void Play()
        {
            playing = true;
            start = Time.time;
        }
        public void PlayDelayed(float delay)
        {
            Play();
            start += delay;
        }
        public void Stop() { playing = false; }
    }
}
