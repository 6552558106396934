// Plain stand-in of the Unity engine: the built-in components and assets the scripts use. Nothing
// is drawn; a clip played is printed and kept for the host.
using System;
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
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera on the object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
    }

    public class CircleCollider2D : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        // Stand-in only: the names of the clips played once, in order.
        public readonly List<string> playedOneShots = new List<string>();

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("[AudioSource] play " + name);
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("[AudioSource] stop " + name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            playedOneShots.Add(clip.name);
            Debug.Log("[AudioSource] play once " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            return integers.TryGetValue(name, out int value) ? value : 0;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
