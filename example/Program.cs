// The start: plays the engine's part for the game's first scenes (home, loading, map). It builds
// each scene as a scene file would, with blank placeholders for the art, runs frames, presses
// buttons by calling what a button calls, and prints what each step shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Set by BuildHome when home loads; Main presses that scene's buttons through it.
    /// </summary>
    static buttonclick3 home;
    /// <summary>
    /// Filled by BuildMap with levels 1 to 3, and read at step 3.
    /// </summary>
    static PlayerSelect[] levels;
    /// <summary>
    /// The Text that BuildMap gives GameManager2 as CoinText1.
    /// </summary>
    static Text coins;

    static void Main()
    {
        // The order sets the build indices (home 0, loading 1, map 2), as LoadScene and
        // Loading.scenenumber use them.
        SceneManager.scenesInBuild = new[] { "home", "loading", "map" };
        // Subscribed before the first load so that home is built too; a scene of any other name
        // gets no objects.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "home")
            {
                BuildHome();
            }
            else if (scene.name == "loading")
            {
                new GameObject("Loading").AddComponent<Loading>();
            }
            else if (scene.name == "map")
            {
                BuildMap();
            }
        };
        SceneManager.LoadScene(0);
        Frames(2);
        Console.WriteLine("1. home: music playing " + home.Bg_music.isPlaying + ", sound off " + ButtonClick.offsound);
        // Calls the handler with the name the sound switch passes; the next line prints offsound
        // again.
        home.ButtonClickEvent("click_sound");
        Console.WriteLine("   click_sound: sound off " + ButtonClick.offsound);

        home.ClickEventByName("play");
        Frames(1);
        Console.WriteLine("2. play: scene " + SceneManager.GetActiveScene().name);
        Frames(2);

        Console.WriteLine("3. map: scene " + SceneManager.GetActiveScene().name + " (" + SceneManager.GetActiveScene().buildIndex + ")");
        // Hidden makes every active object switched off, so a level shows here only if scene code
        // switched it on.
        Console.WriteLine("   levels open: " + string.Join(", ", levels.Where(l => l.active.activeSelf).Select(l => l.level)));
        Console.WriteLine("   level selected: " + GridManager.LEVEL_SELECTED);
        // Camera.main is found by the MainCamera tag set in BuildMap, and Arrow by its name.
        Console.WriteLine("   camera at " + Camera.main.transform.position + ", arrow at " + GameObject.Find("Arrow").transform.position);
        Console.WriteLine("   coins: " + coins.text);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Each frame passes a fixed step of 1/30 second, so Frames(2) stands for about 0.067
            // seconds.
            Engine.Frame(1 / 30f);
        }
    }

    static void BuildHome()
    {
        GameObject music = new GameObject("music") { tag = "bgmusic" };
        music.AddComponent<AudioSource>();
        // The music plays on across scenes.
        UnityEngine.Object.DontDestroyOnLoad(music);
        GameObject sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        // With no clips, SoundManager.PlaySound matches no name and plays nothing.
        sound.AddComponent<SoundManager>().clips = new AudioClip[0];
        new GameObject("getdatagame").AddComponent<getdatagame>();

        GameObject prefab = new GameObject("placeholder prefab");
        prefab.SetActive(false);
        PreloadPrefabs preload = new GameObject("PreloadPrefabs").AddComponent<PreloadPrefabs>();
        preload.particlefruit = preload.flashtrail = prefab;
        // Array.Fill throws on a null array, so PreloadPrefabs must create scoreparticle and
        // effect with their lengths.
        Array.Fill(preload.scoreparticle, prefab);
        Array.Fill(preload.effect, prefab);

        home = new GameObject("buttonclick3").AddComponent<buttonclick3>();
        home.home = true;
        home.off_music = Hidden("off_music");
        home.off_sound = Hidden("off_sound");
    }

    static void BuildMap()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        // The camera stays inactive while its limits are set, because CameraMovement.Awake copies
        // them to the statics on activation, giving minX -2, maxX 2, minY 0, maxY 20; set
        // afterwards, all four would be 0.
        camera.SetActive(false);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        CameraMovement limits = camera.AddComponent<CameraMovement>();
        limits.limitMinX = -2;
        limits.limitMaxX = 2;
        limits.limitMaxY = 20;
        camera.SetActive(true);
        new GameObject("wave");
        new GameObject("Arrow");

        // The nodes rise 3 in y, from 1 to 7, inside the camera's 0 to 20; at x -3 and 3 the outer
        // two lie beyond its x limits of -2 and 2.
        levels = new[] { Level(1, new Vector3(-3, 1, 0)), Level(2, new Vector3(0, 4, 0)), Level(3, new Vector3(3, 7, 0)) };

        GameManager2 shop = new GameObject("GameManager2").AddComponent<GameManager2>();
        shop.map = true;
        shop.CoinText1 = coins = new GameObject("coins").AddComponent<Text>();
        shop.CoinText2 = new GameObject("shop coins").AddComponent<Text>();
        buttonclick3 map = new GameObject("buttonclick3").AddComponent<buttonclick3>();
        map.map = true;
    }

    static PlayerSelect Level(int number, Vector3 position)
    {
        GameObject node = new GameObject("Level (" + number + ")");
        node.transform.position = position;
        node.AddComponent<CircleCollider2D>().enabled = false;
        PlayerSelect level = node.AddComponent<PlayerSelect>();
        level.level = number;
        level.active = Hidden("active");
        level.star1 = Hidden("star1");
        level.star2 = Hidden("star2");
        level.star3 = Hidden("star3");
        level.starblack1 = Hidden("starblack1");
        level.starblack2 = Hidden("starblack2");
        level.starblack3 = Hidden("starblack3");
        level.number1 = Hidden("number1");
        level.number2 = Hidden("number2");
        level.number3 = Hidden("number3");
        // Sprites named 0 to 9, so each index equals its digit.
        level.number = Enumerable.Range(0, 10).Select(digit => new Sprite { name = digit.ToString() }).ToArray();
        return level;
    }

    // Blank placeholder art: an inactive sprite object.
    static GameObject Hidden(string name)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        obj.AddComponent<SpriteRenderer>();
        return obj;
    }
}
