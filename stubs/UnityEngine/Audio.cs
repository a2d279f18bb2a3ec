// Stands in for the Unity engine: sound keeps state only; nothing is heard.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    /// <summary>PlayCount counts Play and PlayOneShot calls.</summary>
    public class AudioSource : Behaviour
    {
        [NonSerialized] public int PlayCount;
        [NonSerialized] bool playing;

        public AudioClip clip;
        public float volume = 1f;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
            PlayCount++;
        }

        public void Stop() => playing = false;

        public void PlayOneShot(AudioClip clip)
        {
            PlayCount++;
        }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }
}
