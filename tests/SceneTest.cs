/*
 * Gives every test a fresh world. The constructor empties the engine's objects and PlayerPrefs and
 * resets FB, the video ad and two static flags. The helpers then build objects the way a scene
 * file would, with fields set before Awake. Dispose puts back the console writer that CaptureLog
 * may have replaced.
 */
using System;
using System.IO;
using Facebook.Unity;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts clean and builds its scene as a scene file would: fields set before Awake.
/// </summary>
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// The console writer is saved at construction so that Dispose can restore it after CaptureLog.
    /// </summary>
    readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        FB.Reset();
        RewardBasedVideoAd.Reset();
        ButtonClick.offsound = false;
        GameManager.isadding = false;
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>
    /// The object stays inactive while setup runs, so Awake on activation already sees the fields
    /// set.
    /// </summary>
    protected static T Make<T>(Action<T> setup = null) where T : Component
    {
        GameObject obj = new GameObject(typeof(T).Name);
        obj.SetActive(false);
        T component = obj.AddComponent<T>();
        setup?.Invoke(component);
        obj.SetActive(true);
        return component;
    }

    /// <summary>
    /// Menus start inactive and carry an Animator and a SpriteRenderer, which State, the visibility
    /// checks and sprite reads rely on.
    /// </summary>
    protected static GameObject Hidden(string name = "menu")
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        obj.AddComponent<Animator>();
        obj.AddComponent<SpriteRenderer>();
        return obj;
    }

    protected static Text Label()
    {
        return new GameObject("label").AddComponent<Text>();
    }

    protected static int State(GameObject menu)
    {
        return menu.GetComponent<Animator>().GetInteger("state");
    }

    /// <summary>
    /// Every frame gets the same delta, one second by default, which keeps counts and distances
    /// easy to trace.
    /// </summary>
    protected static void Frames(int count, float deltaTime = 1)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(deltaTime);
        }
    }

    /// <summary>
    /// One clip is made per name, and the source is returned so that tests can read playedOneShots.
    /// </summary>
    protected static AudioSource Sounds(params string[] names)
    {
        return Make<SoundManager>(s =>
        {
            s.gameObject.AddComponent<AudioSource>();
            s.clips = Array.ConvertAll(names, name => new AudioClip { name = name });
        }).GetComponent<AudioSource>();
    }

    /// <summary>
    /// Output stays redirected until Dispose restores the saved writer.
    /// </summary>
    protected static StringWriter CaptureLog()
    {
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        return log;
    }
}
