// Plain stand-in of the DragonBones runtime for Unity, an animation renderer: armatures are built
// from the data sets the host loads and keep the animation that plays, but nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    /// <summary>
    /// A data set as the editor gives it: its name, and the armatures of its skeleton with the
    /// names of their animations. The host fills it in.
    /// </summary>
    public class UnityDragonBonesData
    {
        public string dataName;
        public Dictionary<string, string[]> armatures = new Dictionary<string, string[]>();
    }

    public class UnityFactory
    {
        public static readonly UnityFactory factory = new UnityFactory();

        readonly List<UnityDragonBonesData> loaded = new List<UnityDragonBonesData>();

        public void LoadData(UnityDragonBonesData data)
        {
            if (!loaded.Contains(data))
            {
                loaded.Add(data);
            }
        }

        /// <summary>
        /// A new object named after the armature; null when no loaded data set (or not the named
        /// one) holds that armature.
        /// </summary>
        public UnityArmatureComponent BuildArmatureComponent(string armatureName, string dragonBonesName = null)
        {
            UnityDragonBonesData data = loaded.Find(d => (dragonBonesName == null || d.dataName == dragonBonesName) && d.armatures.ContainsKey(armatureName));
            if (data == null)
            {
                return null;
            }
            UnityArmatureComponent component = new GameObject(armatureName).AddComponent<UnityArmatureComponent>();
            component.armature = new Armature(component, data.armatures[armatureName]);
            return component;
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public Armature armature;

        public Animation animation
        {
            get { return armature?.animation; }
        }
    }

    public class Armature
    {
        readonly UnityArmatureComponent component;

        public bool flipX;
        public uint cacheFrameRate;

        internal Armature(UnityArmatureComponent component, string[] animationNames)
        {
            this.component = component;
            animation = new Animation(animationNames);
        }

        public Animation animation { get; }

        /// <summary>
        /// Ends the armature: the component loses it and its object is destroyed.
        /// </summary>
        public void Dispose()
        {
            component.armature = null;
            Object.Destroy(component.gameObject);
        }
    }

    public class Animation
    {
        readonly string[] names;

        public float timeScale = 1;

        internal Animation(string[] names)
        {
            this.names = names;
        }

        public string lastAnimationName { get; private set; }

        /// <summary>
        /// A name that the armature does not hold plays nothing.
        /// </summary>
        public void Play(string animationName, int playTimes = -1)
        {
            if (System.Array.IndexOf(names, animationName) >= 0)
            {
                lastAnimationName = animationName;
            }
        }
    }
}
