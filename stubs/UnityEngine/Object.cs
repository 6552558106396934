// Plain stand-in of the Unity engine: objects, components and scripts, only the members that the
// game's scripts, the example and the tests call. Engine.cs plays the engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            return a is null ? b.destroyed : b is null && a.destroyed;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// A copy of the object, or of the component's object, with copies of its scripts, placed.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = source.active };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script)
                {
                    script.awoken = script.started = false;
                }
                copy.components.Add(clone);
            }
            if (copy.active)
            {
                foreach (MonoBehaviour script in copy.components.OfType<MonoBehaviour>().ToArray())
                {
                    Engine.Awake(script);
                }
            }
            return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
        }

        /// <summary>
        /// Done at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroys.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? (target as Component).gameObject).kept = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        // Kept as its opposite so that a script made without its constructor starts enabled.
        internal bool disabled;

        public bool enabled
        {
            get { return !disabled; }
            set { disabled = !value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// Runs the script's Awake at once when the object is active; a script is made with its
        /// parameterless constructor where it has one, else without any.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            ConstructorInfo constructor = typeof(T).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            T component = (T)(constructor != null ? constructor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(typeof(T)));
            component.gameObject = this;
            components.Add(component);
            if (active && component is MonoBehaviour script)
            {
                Engine.Awake(script);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                if (value && !script.awoken)
                {
                    Engine.Awake(script);
                }
                else if (!value && script.awoken && script.enabled)
                {
                    Engine.Send(script, "OnDisable");
                }
            }
        }

        /// <summary>
        /// Calls the method of that name, public or not, on every script of the object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Send(script, methodName);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.active && o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
        }
    }
}
