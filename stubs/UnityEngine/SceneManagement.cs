// Plain stand-in of the Unity engine's scene loading. Scenes are not written: sceneLoaded tells the
// host which scene to build.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        // Stand-in only: the scenes of the build settings, by build index; set by the host.
        public static string[] scenesInBuild = new string[0];

        static Scene active;
        static Scene? pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            pending = new Scene { name = sceneName, buildIndex = Array.IndexOf(scenesInBuild, sceneName) };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = new Scene { name = sceneBuildIndex < scenesInBuild.Length ? scenesInBuild[sceneBuildIndex] : "", buildIndex = sceneBuildIndex };
        }

        /// <summary>
        /// At the end of the frame every object not kept by DontDestroyOnLoad is destroyed.
        /// </summary>
        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            active = pending.Value;
            pending = null;
            foreach (GameObject obj in Engine.objects.Where(o => !o.kept).ToArray())
            {
                Engine.DestroyNow(obj);
            }
            Debug.Log("[SceneManager] loaded " + active.name + " (" + active.buildIndex + ")");
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = default;
            pending = null;
            sceneLoaded = null;
        }
    }
}
