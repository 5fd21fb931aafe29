// Stand-in for Unity's AudioSource and AudioListener: they hold the clip and settings the code sets; nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        bool playing;
        float startedAt;

        /// <summary>True from Play until Stop; a play that does not loop ends once its clip's length has
        /// passed on simulated time.</summary>
        public bool isPlaying
        {
            get
            {
                if (playing && !loop && clip != null && Time.time - startedAt > clip.length) playing = false;
                return playing;
            }
        }

        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; }
    }

    public class AudioListener : Behaviour
    {
    }
}
