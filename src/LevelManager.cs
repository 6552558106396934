/*
 * Runs a level's time limit as a coroutine and opens the level's end menus. Start begins the
 * countdown only when limittime is set, and ContinuesCountDownTime can start it again later;
 * StopTimeCountDown pauses or ends it from outside. When time reaches 0 the reward-video menu
 * opens, and CheckLevelStatus picks the failed or complete menu by whether wood blocks remain.
 */
using System.Collections;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public int WoodBlockCountDown;
    public int MovesCountDown;
    public int TimesCountDown;
    public bool bonusMoves;
    public bool bonusTime;
    public bool limittime;
    public bool StopTimeCountDown;
    public GameObject menuRewardvideo;
    public GameObject menuLoadingVideo;
    public GameObject menuNoConection;
    public GameObject menuLevelFailed;
    public GameObject menuLevelComplete;
    /// <summary>
    /// Keeps ContinuesCountDownTime from starting a second countdown while one runs.
    /// </summary>
    bool countingdown;

    void Start()
    {
        if (limittime)
        {
            ContinuesCountDownTime();
        }
    }

    public void ContinuesCountDownTime()
    {
        if (!countingdown)
        {
            StartCoroutine(CountDownTime());
        }
    }

    /// <summary>
    /// One second off each second while StopTimeCountDown is off; at 0 it stops and offers more
    /// time for a video.
    /// </summary>
    IEnumerator CountDownTime()
    {
        countingdown = true;
        while (!StopTimeCountDown && TimesCountDown > 0)
        {
            yield return new WaitForSeconds(1);
            // Checked again after the wait, so a stop during that second takes no time off; for
            // example, 3 seconds left reach 0 after three waits.
            if (!StopTimeCountDown)
            {
                TimesCountDown--;
            }
        }
        countingdown = false;
        if (TimesCountDown <= 0)
        {
            StopTimeCountDown = true;
            ShowMenu(menuRewardvideo);
        }
    }

    public void LevelFailed()
    {
        StopTimeCountDown = true;
        ShowMenu(menuLevelFailed);
    }

    /// <summary>
    /// Asked when the player turns the video offer down: the level fails while wood blocks are left.
    /// </summary>
    public void CheckLevelStatus()
    {
        if (WoodBlockCountDown > 0)
        {
            LevelFailed();
        }
        else
        {
            ShowMenu(menuLevelComplete);
        }
    }

    public void HideMenu(GameObject menugameobject)
    {
        if (menugameobject.activeSelf)
        {
            // Hiding does not deactivate the menu: it sets the Animator's state to 1, so the
            // object needs an Animator.
            menugameobject.GetComponent<Animator>().SetInteger("state", 1);
        }
    }

    public void ShowMenu(GameObject menugameobject)
    {
        if (!menugameobject.activeSelf)
        {
            menugameobject.SetActive(true);
        }
    }
}
