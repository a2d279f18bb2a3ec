// Stands in for the Unity engine: renderers, particles, animation and camera keep state only; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Drawing and animation engine types here only hold settings: particle, animator and animation
    /// calls just record counts, trigger names and the last clip played, so callers can read them
    /// back.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;

        internal Material()
        {
        }
    }

    public class Renderer : Component
    {
        [NonSerialized] Material own;

        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>This renderer's own material.</summary>
        public Material material
        {
            get { return own ?? (own = new Material()); }
            set { own = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    /// <summary>Counts what it emits: EmittedCount in all, particleCount since the last Clear.</summary>
    public class ParticleSystem : Component
    {
        [NonSerialized] public int EmittedCount;
        [NonSerialized] public int particleCount;

        public float emissionRate = 10f;
        public float startLifetime = 5f;
        public float startSpeed = 5f;
        public float startSize = 1f;
        public Color startColor = Color.white;
        public bool loop = true;
        public float gravityModifier;

        /// <summary>
        /// Emit only adds to both counters, so particleCount drops only on Clear, unlike Unity,
        /// where particles die after their lifetime; emissionRate and loop emit nothing here.
        /// </summary>
        public void Emit(int count)
        {
            EmittedCount += count;
            particleCount += count;
        }

        public void Clear() => particleCount = 0;
    }

    /// <summary>Remembers the triggers set, in order, in Triggers.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] public List<string> Triggers = new List<string>();

        public void SetTrigger(string name) => Triggers.Add(name);
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class AnimationState
    {
        public string name;
        public float time;
        public float speed = 1f;
        public float length;
    }

    /// <summary>Give it a clip: animation.clip = new AnimationClip { name = "...", length = 1f }.</summary>
    public class Animation : Behaviour
    {
        [NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationClip clip;
        [NonSerialized] public string LastPlayed;

        /// <summary>The state of the clip of that name, or null.</summary>
        public AnimationState this[string name]
        {
            get
            {
                if (clip == null || clip.name != name)
                    return null;
                if (!states.TryGetValue(name, out AnimationState state))
                    states[name] = state = new AnimationState { name = name, length = clip.length };
                return state;
            }
        }

        public bool Play(string animation)
        {
            if (this[animation] == null)
                return false;
            LastPlayed = animation;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
    }
}
