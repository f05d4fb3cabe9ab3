// Stand-in for the Unity engine (not Unity's code): components that only record their state for the
// scripts and the host to read, and the navigation agent that walks straight to its destination.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        float level = 1, pan;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public float volume { get => level; set => level = Math.Clamp(value, 0f, 1f); }
        public float panStereo { get => pan; set => pan = Math.Clamp(value, -1f, 1f); }
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class TextMesh : Component
    {
        public string text;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer = new AudioMixer();
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour
    {
        public PlayState state { get; private set; }
        public void Play() => state = PlayState.Playing;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool updateRotation = true, updateUpAxis = true;
        public Vector3 destination { get; private set; }
        bool hasPath;
        /// <summary>
        /// Unlike Unity, which plans a path over the baked NavMesh, this stub records the target
        /// and always returns true; Move then goes straight toward it at speed, with no stopping
        /// distance or acceleration.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }
        internal void Move()
        {
            if (hasPath) transform.position = Vector2.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    /// <summary>A widget's value; setting a new one calls onValueChanged, as a player's hand on it does.</summary>
    public class Widget<T> : Behaviour
    {
        T current;
        public Action<T> onValueChanged;
        protected T Value
        {
            get => current;
            set
            {
                if (EqualityComparer<T>.Default.Equals(current, value)) return;
                current = value;
                onValueChanged?.Invoke(value);
            }
        }
    }

    public class Slider : Widget<float>
    {
        /// <summary>
        /// The range is fixed to 0..1 here; Unity's Slider clamps to its minValue and maxValue.
        /// </summary>
        public float value { get => Value; set => Value = Math.Clamp(value, 0f, 1f); }
    }

    public class Toggle : Widget<bool>
    {
        public bool isOn { get => Value; set => Value = value; }
    }

    public class Dropdown : Widget<int>
    {
        public int value { get => Value; set => Value = value; }
    }
}
