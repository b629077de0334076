// Stand-in for Unity: assets and the components that only keep the state the game sets (audio, animation, particles,
// renderers, colliders), so that it can be read back. Nothing is played or drawn. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
        // Blank clips: a one-shot counts as playing for this many seconds.
        internal const float length = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class AudioSource : Behaviour
    {
        private bool playing;
        internal bool paused;
        private float startedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float pitch { get; set; } = 1f;

        public bool isPlaying
        {
            // In this stub a clip that does not loop counts as playing for one fixed second after
            // Play, whatever clip is set; Unity plays it for the clip's own length.
            get { return this.playing && (this.loop || Engine.unscaledTime - this.startedAt < AudioClip.length); }
        }

        public void Play()
        {
            this.playing = true;
            this.paused = false;
            this.startedAt = Engine.unscaledTime;
        }

        public void Stop()
        {
            this.playing = false;
            this.paused = false;
        }

        public void Pause()
        {
            if (this.isPlaying)
            {
                this.playing = false;
                this.paused = true;
            }
        }

        public void UnPause()
        {
            if (this.paused)
            {
                this.playing = true;
                this.paused = false;
            }
        }
    }

    public class Animator : Behaviour
    {
        internal readonly List<string> triggers = new List<string>();
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetTrigger(string name)
        {
            this.triggers.Add(name);
        }

        public void SetBool(string name, bool value)
        {
            this.bools[name] = value;
        }
    }

    public class ParticleSystem : Component
    {
        internal bool playing;

        public struct MainModule
        {
        }

        public void Play()
        {
            this.playing = true;
        }

        public void Stop()
        {
            this.playing = false;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    // Contacts are found by distance (see Engine); rigidbody marks the side that physics moves.
    public class Collider : Component
    {
        internal bool isTrigger;
        internal bool rigidbody;
        internal float radius = 0.1f;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        internal readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// This stub stores any name and returns true; Unity returns false and changes nothing for
        /// a name that is not an exposed parameter of the mixer.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            this.parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return this.parameters.TryGetValue(name, out value);
        }
    }
}
