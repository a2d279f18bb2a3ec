// Stands in for the Unity engine: sound keeps state only; nothing is heard.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    /// <summary>PlayCount counts Play and PlayOneShot calls; LastClip is the clip last played.</summary>
    public class AudioSource : Behaviour
    {
        [NonSerialized] public int PlayCount;
        [NonSerialized] public AudioClip LastClip;
        [NonSerialized] bool playing;

        public AudioClip clip;
        public float volume = 1f;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
            PlayCount++;
            LastClip = clip;
        }

        public void Stop() => playing = false;

        public void PlayOneShot(AudioClip clip)
        {
            PlayCount++;
            LastClip = clip;
        }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }
}
