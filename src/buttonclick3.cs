/*
 * Handles the home and map menus, chosen by the home and map flags. Start restores the music and
 * sound mutes from PlayerPrefs into the static ButtonClick flags, the off overlays and the
 * background AudioSource; buttons then call ButtonClickEvent, BackToHome or ClickEventByName with
 * a string key. Leaving the map shows the rate menu to players who have neither rated nor closed
 * it, and otherwise sets Loading.scenenumber to 0 and shows the loadingtp overlay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class buttonclick3 : MonoBehaviour
{
    public bool home;
    public bool map;
    public GameObject loadingtp;
    public GameObject off_music, off_sound;
    public AudioSource Bg_music;
    public GameObject MenuRate;
    public GameObject menuMoreGame;
    public GameObject circleloading, install_button, menuShopCoin;
    /// <summary>
    /// Set when the rate menu is dismissed with "closerate"; it lasts only as long as this
    /// component, and while true, leaving the map skips the rate prompt.
    /// </summary>
    bool closerate;


    // Use this for initialization
    void Start()
    {
        GameMenu.GetPlayerPicture();
        // Overwrites any inspector value with the object tagged "bgmusic", so that tag must exist
        // in the scene or this lookup fails.
        Bg_music = GameObject.FindGameObjectWithTag("bgmusic").GetComponent<AudioSource>();
        // Time.timeScale is global and survives scene loads, so normal speed is restored on
        // entering this scene.
        Time.timeScale = 1;
        if (home)
        {
            // A stored 1 means muted; a missing key reads as 0, so music and sound start on by
            // default.
            if (PlayerPrefs.GetInt("offmusic") == 1)
            {
                off_music.SetActive(true);
                ButtonClick.offmusic = true;

            }
            else
            {
                off_music.SetActive(false);
                // Skipping Play when already playing keeps a running track from restarting at its
                // beginning.
                if (!Bg_music.isPlaying)
                {
                    Bg_music.Play();


                }
                ButtonClick.offmusic = false;
            }
            if (PlayerPrefs.GetInt("offsound") == 1)
            {

                ButtonClick.offsound = true;
                off_sound.SetActive(true);

            }
            else
            {
                ButtonClick.offsound = false;
                off_sound.SetActive(false);
            }
        }

    }
    public void ClickLikeUs()
    {
        Application.OpenURL("market://details?id=com.example.app");
    }
    // Update is called once per frame
    void Update()
    {
        // On Android the back button arrives as KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (home)
            {
                // On home, Escape first closes an open more-games panel and its spinner; only with
                // the panel already closed does it quit.
                if (menuMoreGame.activeSelf)
                {
                    menuMoreGame.SetActive(false);
                    circleloading.SetActive(false);

                }
                else
                {
                    Application.Quit();

                }
            }
            else if (map)
            {
                if (!menuShopCoin.activeSelf && !MapManager.menuis_showing)// ko dang mo cua tiem ,ko o dau ko dc bam
                {
                    // Same decision as BackToHome, so the back key and the home button lead to the
                    // same result.
                    if (PlayerPrefs.GetInt("israted") == 0 && !closerate)
                    {
                        MenuRate.SetActive(true);

                    }
                    else
                    {

                        // No scene is loaded here; only the target number is stored and the
                        // loadingtp overlay is shown with its Animator "show" flag set.
                        Loading.scenenumber = 0;
                        loadingtp.SetActive(true);
                        loadingtp.GetComponent<Animator>().SetBool("show", true);
                    }
                }

            }
        }
        
        
    }
    public void BackToHome()
    {
        if (PlayerPrefs.GetInt("israted") == 0 && !closerate)
        {
            MenuRate.SetActive(true);

        }
        else
        {
            Loading.scenenumber = 0;
            loadingtp.SetActive(true);
            loadingtp.GetComponent<Animator>().SetBool("show", true);
        }
        
    }
    /// <summary>
    /// Only "play" is handled: saved data is reloaded, scene 2 is stored as the target and the
    /// "loading" scene is opened directly, without the loadingtp overlay.
    /// </summary>
    public void ClickEventByName(string name)
    {

        if (name == "play")
        {
            SaveAndLoadGame.GetGameData();
            Loading.scenenumber = 2;
            SceneManager.LoadScene("loading");
        }

    }
    /// <summary>
    /// Writes activelevel0 to activelevel99 as 1 with one star each, then level 100 as active with
    /// zero stars.
    /// </summary>
    void unlockalllevel()
    {
        for (int i = 0; i < 100; i++)
        {
            PlayerPrefs.SetInt("activelevel" + i, 1);
            PlayerPrefs.SetInt("totalstar" + i, 1);
        }
        PlayerPrefs.SetInt("activelevel100", 1);
        PlayerPrefs.SetInt("totalstar100", 0);

    }
    /// <summary>
    /// Each toggle reads its off overlay's visibility as the current state, then flips the overlay,
    /// the ButtonClick flag and the PlayerPrefs key (1 muted, 0 on), so the next Start restores the
    /// same state.
    /// </summary>
    public void ButtonClickEvent(string clickname)
    {
        if (clickname == "click_music")
        {
            if (off_music.activeSelf)
            {
                off_music.SetActive(false);
                ButtonClick.offmusic = false;
                PlayerPrefs.SetInt("offmusic", 0);
                // Muting uses Stop, so unmuting plays the track again from its start.
                Bg_music.Play();


            }

            else
            {
                off_music.SetActive(true);
                ButtonClick.offmusic = true;

                PlayerPrefs.SetInt("offmusic", 1);
                Bg_music.Stop();

            }
        }
        if (clickname == "click_sound")
        {
            if (off_sound.activeSelf)
            {
                off_sound.SetActive(false);
                ButtonClick.offsound = false;
                PlayerPrefs.SetInt("offsound", 0);

            }

            else
            {
                off_sound.SetActive(true);
                ButtonClick.offsound = true;

                PlayerPrefs.SetInt("offsound", 1);
            }
        }
        else if (clickname == "okrate")
        {
            // Rating is recorded as soon as the store page is requested, so later exits go
            // straight to loading.
            MenuRate.SetActive(false);
            PlayerPrefs.SetInt("israted", 1);
            Application.OpenURL("market://details?id=com.example.app");

        }
        else if (clickname == "norate")
        {
            // Declining leaves "israted" at 0 and goes home through the same loading overlay, so
            // the prompt can return on a later exit.
            Loading.scenenumber = 0;
            loadingtp.SetActive(true);
            loadingtp.GetComponent<Animator>().SetBool("show", true);

        }
        else if (clickname == "closerate")
        {
            MenuRate.SetActive(false);
            // Only closes the menu; the player stays on the map.
            closerate = true;
        }
        if (clickname == "moregame")
        {
            // JsonParse.nonewapp chooses between the in-game more-games panel and opening the
            // store page directly.
            if (!JsonParse.nonewapp)// ko co app ko ca nien
            {
               


                menuMoreGame.SetActive(true);
                // While JsonParse.startreload is set, the panel shows the spinner in place of the
                // install button.
                if (JsonParse.startreload)//app search stor
                {
                    circleloading.SetActive(true);
                    install_button.SetActive(false);
                }
            }
            else
            {

                Application.OpenURL("market://details?id=com.example.app");


            }
        


        }
        if (clickname == "clickothergame")
        {
            // Ignored until JsonParse reports the promoted app's image loaded; the store page then
            // opens for JsonParse.package_name.
            if (JsonParse.loaded_image)
            {
                menuMoreGame.SetActive(false);
                Application.OpenURL("market://details?id=" + JsonParse.package_name);
            }
        }
        if (clickname == "closemoregame")
        {

            menuMoreGame.SetActive(false);
            circleloading.SetActive(false);



        }
    }


}
