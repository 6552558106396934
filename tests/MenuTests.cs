/*
 * Tests the menu scripts. It covers buttonclick3 driven by button names and by Escape, JsonParse's
 * more-games feed, the loadingtransparent overlay, RewardAnimate's slide, SoundManager, and
 * PreloadPrefabs' pools. Menu builds a home or map menu with hidden panels and a bgmusic source.
 * Results are read from panel states, PlayerPrefs, Application.openedURL and Application.quitting,
 * and the active scene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// This is the store page the rate, like-us and failed-feed paths are all expected to open.
    /// </summary>
    const string Store = "market://details?id=com.example.app";

    static buttonclick3 Menu(bool home)
    {
        // The bgmusic-tagged source exists before the menu's first frame;
        // HomeSwitchesAreKeptInPrefs reads its playing state through menu.Bg_music.
        new GameObject("music") { tag = "bgmusic" }.AddComponent<AudioSource>();
        buttonclick3 menu = Make<buttonclick3>(b =>
        {
            (b.home, b.map) = (home, !home);
            (b.off_music, b.off_sound, b.MenuRate, b.menuMoreGame) = (Hidden(), Hidden(), Hidden(), Hidden());
            (b.circleloading, b.install_button, b.menuShopCoin, b.loadingtp) = (Hidden(), new GameObject("install"), Hidden(), Hidden());
        });
        Frames(1);
        return menu;
    }

    static void Back()
    {
        // Escape is reported as pressed during the one frame that follows.
        Input.SetKeyDown(KeyCode.Escape);
        Frames(1);
    }

    static bool GoingHome(buttonclick3 menu)
    {
        // Going home means the loadingtp overlay is shown, its show flag is set, and scene 0 is
        // the target.
        return menu.loadingtp.activeSelf && menu.loadingtp.GetComponent<Animator>().GetBool("show") && Loading.scenenumber == 0;
    }

    [Fact]
    public void HomeSwitchesAreKeptInPrefs()
    {
        // A stored offmusic of 1 makes the menu start muted; each click then toggles both the
        // switch and its pref.
        PlayerPrefs.SetInt("offmusic", 1);
        buttonclick3 menu = Menu(home: true);
        Assert.True(menu.off_music.activeSelf && ButtonClick.offmusic);
        Assert.False(menu.Bg_music.isPlaying);
        menu.ButtonClickEvent("click_music");
        Assert.True(menu.Bg_music.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("offmusic"));
        menu.ButtonClickEvent("click_sound");
        Assert.True(menu.off_sound.activeSelf && ButtonClick.offsound);
        Assert.Equal(1, PlayerPrefs.GetInt("offsound"));
    }

    [Fact]
    public void BackOnHomeClosesMoreGamesThenQuits()
    {
        buttonclick3 menu = Menu(home: true);
        menu.menuMoreGame.SetActive(true);
        menu.circleloading.SetActive(true);
        // The first Back only closes the more-games panel and spinner; the second quits.
        Back();
        Assert.False(menu.menuMoreGame.activeSelf || menu.circleloading.activeSelf || Application.quitting);
        Back();
        Assert.True(Application.quitting);
    }

    [Fact]
    public void BackOnMapAsksForARatingThenGoesHome()
    {
        buttonclick3 menu = Menu(home: false);
        menu.menuShopCoin.SetActive(true);
        // While the shop is open, Back shows no rating prompt. With it closed, the first Back asks
        // for a rating and the next Back goes home.
        Back();
        Assert.False(menu.MenuRate.activeSelf);
        menu.menuShopCoin.SetActive(false);
        Back();
        Assert.True(menu.MenuRate.activeSelf);
        menu.ButtonClickEvent("closerate");
        Assert.False(menu.MenuRate.activeSelf);
        Back();
        Assert.True(GoingHome(menu));
    }

    [Fact]
    public void RatePromptButtons()
    {
        buttonclick3 menu = Menu(home: false);
        menu.BackToHome();
        // norate goes home without setting israted; okrate records the rating and opens the store.
        menu.ButtonClickEvent("norate");
        Assert.True(GoingHome(menu));
        Assert.Equal(0, PlayerPrefs.GetInt("israted"));
        menu.ButtonClickEvent("okrate");
        Assert.False(menu.MenuRate.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("israted"));
        Assert.Equal(Store, Application.openedURL);
        // openedURL is cleared so that the like-us assertion proves its own call opened the page.
        Application.openedURL = null;
        menu.ClickLikeUs();
        Assert.Equal(Store, Application.openedURL);
    }

    [Fact]
    public void PlayLoadsDataThenTheLoadingSceneThenTheMap()
    {
        // Adding a Loading object when the loading scene arrives lets the next frame carry play on
        // to build index 2.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "loading")
            {
                new GameObject("loading").AddComponent<Loading>();
            }
        };
        Menu(home: true).ClickEventByName("play");
        Assert.Equal(1, PlayerPrefs.GetInt("activelevel1"));
        Frames(1);
        Assert.Equal("loading", SceneManager.GetActiveScene().name);
        Frames(1);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    static string Feed(string json)
    {
        // The JSON goes to a temporary file, and its file URL lets JsonParse read a local feed.
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        File.WriteAllText(path, json);
        return "file://" + path;
    }

    [Fact]
    public void MoreGamesOpensTheAppsStorePageOnceItsImageLoaded()
    {
        JsonParse parse = Make<JsonParse>(j =>
        {
            // The image field points at a second temporary file, so the image load reads it too.
            j.url = Feed("{\"package_name\":\"com.other.game\",\"image\":\"" + Feed("png") + "\"}");
            j.appimage = new GameObject("image").AddComponent<RawImage>();
        });
        buttonclick3 menu = Menu(home: true);
        // No frame has run yet, so the feed is unloaded: moregame shows the panel and spinner with
        // install hidden, and clickothergame opens nothing.
        menu.ButtonClickEvent("moregame");
        Assert.True(menu.menuMoreGame.activeSelf && menu.circleloading.activeSelf);
        Assert.False(menu.install_button.activeSelf);
        menu.ButtonClickEvent("clickothergame");
        Assert.True(menu.menuMoreGame.activeSelf);
        Assert.Null(Application.openedURL);
        menu.ButtonClickEvent("closemoregame");
        Assert.False(menu.menuMoreGame.activeSelf || menu.circleloading.activeSelf);

        // Two frames load the feed and its image, after which clickothergame closes the panel and
        // opens the named app's page.
        Frames(2);
        Assert.NotNull(parse.appimage.texture);
        menu.ButtonClickEvent("moregame");
        menu.ButtonClickEvent("clickothergame");
        Assert.False(menu.menuMoreGame.activeSelf);
        Assert.Equal("market://details?id=com.other.game", Application.openedURL);
    }

    [Fact]
    public void FeedThatFailsOrNamesNoAppOpensTheStorePageAtOnce()
    {
        // Both a missing file and a feed naming no package must open the default store page at
        // once without showing the panel.
        foreach (string url in new[] { "file:///no/such/feed.json", Feed("{}") })
        {
            Engine.Clear();
            Make<JsonParse>(j => j.url = url);
            buttonclick3 menu = Menu(home: true);
            Frames(1);
            menu.ButtonClickEvent("moregame");
            Assert.False(menu.menuMoreGame.activeSelf);
            Assert.Equal(Store, Application.openedURL);
        }
    }

    [Fact]
    public void LoadingOverlayEvents()
    {
        GameObject overlay = Make<loadingtransparent>().gameObject;
        overlay.SendMessage("loadingscene");
        // The overlay hides at once, and the loading scene becomes active only on the next frame.
        overlay.SendMessage("hideloading");
        Assert.False(overlay.activeSelf);
        Frames(1);
        Assert.Equal("loading", SceneManager.GetActiveScene().name);
    }

    static RewardAnimate Panel(bool listed)
    {
        return Make<RewardAnimate>(r =>
        {
            (r.thisobject, r.ClaimButton, r.movetolistpoint) = (r.gameObject.AddComponent<RectTransform>(), Hidden(), listed);
            // Both panels start at (100, 200); the listed flag decides the path they take to the
            // centre.
            r.thisobject.anchoredPosition = new Vector2(100, 200);
        });
    }

    [Fact]
    public void RewardPanelSlidesToTheCentreThenShowsClaim()
    {
        RewardAnimate direct = Panel(false);
        RewardAnimate listed = Panel(true);
        Frames(2);
        // After two frames the listed panel is at (56, 98). The direct one reaches the centre and
        // shows Claim by frame 4, and the listed one by frame 5.
        Assert.Equal(new Vector2(56, 98), listed.thisobject.anchoredPosition);
        Assert.False(direct.ClaimButton.activeSelf);
        Frames(2);
        Assert.Equal(new Vector2(0, 0), direct.thisobject.anchoredPosition);
        Assert.True(direct.ClaimButton.activeSelf);
        Assert.False(listed.ClaimButton.activeSelf);
        Frames(1);
        Assert.Equal(new Vector2(0, 0), listed.thisobject.anchoredPosition);
        Assert.True(listed.ClaimButton.activeSelf);
    }

    [Fact]
    public void SoundPlaysTheNamedClipUnlessSwitchedOff()
    {
        AudioSource source = Sounds("a", "b");
        SoundManager.PlaySound("b");
        // Switching sound off after b was played suppresses a.
        ButtonClick.offsound = true;
        SoundManager.PlaySound("a");
        Assert.Equal(new[] { "b" }, source.playedOneShots);
    }

    /// <summary>
    /// made counts Awake calls, one for each instance built from the prefab.
    /// </summary>
    class Pooled : MonoBehaviour
    {
        public static int made;

        void Awake()
        {
            made++;
        }
    }

    [Fact]
    public void PoolsAreWarmedOncePerRunAndKeptAcrossScenes()
    {
        // The preloaded flag is static and the base setup does not reset it, so it is cleared
        // here.
        PreloadPrefabs.preloaded = false;
        Pooled.made = 0;
        GameObject prefab = new GameObject("prefab");
        prefab.SetActive(false);
        prefab.AddComponent<Pooled>();
        PreloadPrefabs preload = Make<PreloadPrefabs>(p =>
        {
            p.particlefruit = p.flashtrail = prefab;
            System.Array.Fill(p.scoreparticle, prefab);
            System.Array.Fill(p.effect, prefab);
        });
        Frames(1);
        // One warm-up, with every pool slot filled by the same prefab, yields 70 instances.
        Assert.Equal(70, Pooled.made);
        // After the map loads, the preloader is expected to survive, and a second preloader adds
        // nothing because the warm-up runs once per run.
        SceneManager.LoadScene("map");
        Frames(1);
        Assert.False(preload == null);
        Make<PreloadPrefabs>();
        Frames(1);
        Assert.Equal(70, Pooled.made);
    }
}
