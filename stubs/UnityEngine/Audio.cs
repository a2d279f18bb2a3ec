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

        public float volume = 1f;

        public void Play()
        {
            PlayCount++;
        }

        /// <summary>Nothing sounds, so there is nothing to stop.</summary>
        public void Stop()
        {
        }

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
