// Plain stand-in of the Unity engine: the application, its saved preferences, the log and web
// requests. What a real engine would do outside the program is printed and kept for the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        // Set by the host.
        public static RuntimePlatform platform;
        public static NetworkReachability internetReachability;

        // Stand-in only: the last address opened, and whether quitting was asked.
        public static string openedURL;
        public static bool quitting;

        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("[Application] open " + url);
        }

        public static void Quit()
        {
            quitting = true;
            Debug.Log("[Application] quit");
        }

        internal static void Reset()
        {
            platform = RuntimePlatform.LinuxPlayer;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            openedURL = null;
            quitting = false;
        }

        static Application()
        {
            Reset();
        }
    }

    /// <summary>
    /// Kept in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// Reads file:// and http:// addresses on this machine.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        readonly string url;
        readonly byte[] bytes;

        public WWW(string url)
        {
            this.url = url;
            try
            {
                Uri uri = new Uri(url);
                bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : http.GetByteArrayAsync(uri).Result;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public string error { get; }

        public string text
        {
            get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); }
        }

        public Texture2D texture
        {
            get { return bytes == null ? null : new Texture2D { name = url }; }
        }
    }
}
