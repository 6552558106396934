/*
 * Drives the reward-video and interstitial flow of GoogleMobileAdsDemoScript against a
 * LevelManager whose menus start hidden. Each test steps frames and sends button names to
 * AdsClickEvent. It then reads which menus are active, their animator state, and the move and time
 * counters. The static RewardBasedVideoAd.closedBeforeEnd switch decides whether a watched video
 * rewards the player or fails the level.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsTests : SceneTest
{
    LevelManager level;
    GoogleMobileAdsDemoScript ads;

    /// <summary>
    /// limittime sets limittime, bonusTime and bonusMoves together, and wood sets
    /// WoodBlockCountDown. The ads script is made after the level so that its
    /// levelmanagerGameObject can point at it.
    /// </summary>
    void Level(bool limittime = true, int wood = 1)
    {
        level = Make<LevelManager>(l =>
        {
            l.limittime = l.bonusTime = l.bonusMoves = limittime;
            l.TimesCountDown = 5;
            l.WoodBlockCountDown = wood;
            l.menuRewardvideo = Hidden();
            l.menuLoadingVideo = Hidden();
            l.menuNoConection = Hidden();
            l.menuLevelFailed = Hidden();
            l.menuLevelComplete = Hidden();
        });
        ads = Make<GoogleMobileAdsDemoScript>(a => a.levelmanagerGameObject = level.gameObject);
    }

    [Fact]
    public void TimeRunsOutThenAWatchedVideoGivesMovesAndTime()
    {
        Level();
        // Six one-second frames take the five-second count to 0, and the test then expects the
        // reward offer to be open and the countdown stopped.
        Frames(6);
        Assert.Equal(0, level.TimesCountDown);
        Assert.True(level.menuRewardvideo.activeSelf && level.StopTimeCountDown);
        // Twelve frames in total come before this watch;
        // WatchBeforeTheVideoWasAskedForOpensNoConnection shows that after only ten, the same
        // click opens the no-connection menu.
        Frames(6);
        ads.AdsClickEvent("watch");
        Assert.Equal(3, level.MovesCountDown);
        Assert.Equal(20, level.TimesCountDown);
        Assert.Equal(1, State(level.menuRewardvideo));
        Assert.False(level.menuLoadingVideo.activeSelf || level.menuLevelFailed.activeSelf || GameManager.isadding);
        // One more frame lowers the granted 20 to 19, which shows that the countdown runs again
        // after the reward.
        Frames(1);
        Assert.Equal(19, level.TimesCountDown);
        // With closedBeforeEnd switched on, the second watch fails the level instead of rewarding
        // it.
        RewardBasedVideoAd.closedBeforeEnd = true;
        ads.AdsClickEvent("watch");
        Assert.True(level.menuLevelFailed.activeSelf);
    }

    [Fact]
    public void WatchBeforeTheVideoWasAskedForOpensNoConnection()
    {
        Level();
        Frames(10);
        ads.AdsClickEvent("watch");
        Assert.True(level.menuNoConection.activeSelf);
        ads.AdsClickEvent("closemenu_noconection");
        Assert.Equal(1, State(level.menuNoConection));

        Frames(2);
        // Two more frames bring the total to twelve, so retrying now succeeds and grants the 20
        // seconds.
        ads.AdsClickEvent("retry_video");
        Assert.False(level.menuNoConection.activeSelf);
        Assert.Equal(20, level.TimesCountDown);
    }

    [Fact]
    public void NoNetworkNoRequest()
    {
        // Reachability is set before Level, so no interstitial is ever loaded and watch falls
        // through to the no-connection menu.
        Application.internetReachability = NetworkReachability.NotReachable;
        Level();
        Frames(12);
        Assert.False(ads.FullBannerLoaded);
        ads.AdsClickEvent("watch");
        Assert.True(level.menuNoConection.activeSelf);
    }

    [Fact]
    public void VideoClosedBeforeItsEndFailsTheLevel()
    {
        RewardBasedVideoAd.closedBeforeEnd = true;
        Level();
        Frames(12);
        ads.AdsClickEvent("watch");
        Assert.True(level.menuLevelFailed.activeSelf && GameManager.isadding);
        Assert.Equal(0, level.TimesCountDown);
    }

    [Fact]
    public void ClosingTheOfferAsksTheLevelStatus()
    {
        // With one wood block left, closing the offer opens the failed menu; with none left, it
        // opens the complete menu.
        Level(limittime: false);
        Frames(1);
        ads.AdsClickEvent("closemenu_reward");
        Assert.True(level.menuLevelFailed.activeSelf);

        // The engine is cleared so the second level's scripts cannot find objects built for the
        // first.
        Engine.Clear();
        Level(limittime: false, wood: 0);
        Frames(1);
        ads.AdsClickEvent("closemenu_reward");
        Assert.True(level.menuLevelComplete.activeSelf);
        Assert.False(level.menuLevelFailed.activeSelf);
    }

    [Fact]
    public void ClosingTheLoadingMenuGoesBackToTheOffer()
    {
        Level(limittime: false);
        Frames(1);
        level.menuLoadingVideo.SetActive(true);
        ads.AdsClickEvent("closemenu_loading");
        Assert.Equal(1, State(level.menuLoadingVideo));
        Assert.True(level.menuRewardvideo.activeSelf);
    }

    [Fact]
    public void InterstitialIsShownAndAskedAgainAfterItCloses()
    {
        Level(limittime: false);
        Frames(1);
        Assert.True(ads.FullBannerLoaded);
        ads.ShowInterstitial();
        // Showing the interstitial clears FullBannerLoaded, and one frame later it is set again.
        Assert.False(ads.FullBannerLoaded);
        Frames(1);
        Assert.True(ads.FullBannerLoaded);
    }
}
