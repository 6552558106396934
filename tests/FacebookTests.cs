/*
 * Tests FaceBookEvent and PopupScript against the FB, AccessToken and Graph API calls. LogIn
 * installs a current token, and Graph reads or posts a path through FB.API, so a test can seed
 * data before a call and read back what was posted. Results shown to the user are read from the
 * debuglogtext label built in the constructor.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FacebookTests : SceneTest
{
    readonly FaceBookEvent facebook;

    public FacebookTests()
    {
        facebook = Make<FaceBookEvent>(f =>
        {
            f.LoginButton = new GameObject("login").AddComponent<Button>();
            f.debuglogtext = Label();
        });
    }

    static void LogIn(params string[] permissions)
    {
        // Called with no arguments, the token carries no permissions; Popup passes only
        // public_profile, so publish permission is never held at first.
        AccessToken.CurrentAccessToken = new AccessToken { UserId = "7", Permissions = new List<string>(permissions) };
    }

    /// <summary>
    /// A null post makes a GET, and anything else POSTs the dictionary. The raw result is returned
    /// only if the callback has run by the time FB.API returns; otherwise null is returned.
    /// </summary>
    static string Graph(string path, Dictionary<string, string> post = null)
    {
        string raw = null;
        FB.API(path, post == null ? HttpMethod.GET : HttpMethod.POST, result => raw = result.RawResult, post);
        return raw;
    }

    [Fact]
    public void StartInitialisesOnceAndASessionRunsLoginComplete()
    {
        LogIn();
        // The log is captured before the first frame so that the init and login messages land in
        // it.
        var log = CaptureLog();
        Frames(1);
        Assert.True(FB.IsInitialized);
        Assert.Contains("OnLoginComplete", log.ToString());
        Make<FaceBookEvent>();
        Frames(1);
        // Split yields one more piece than there are matches, so 2 means InitCallback was logged
        // once even with a second FaceBookEvent.
        Assert.Equal(2, log.ToString().Split("InitCallback").Length);
    }

    [Fact]
    public void LoginDisablesTheButtonAndAsksForReadPermissions()
    {
        facebook.OnLoginClick();
        Assert.False(facebook.LoginButton.interactable);
        Assert.Equal("public_profile,user_friends", Utilities.ToCommaSeparateList(AccessToken.CurrentAccessToken.Permissions));
    }

    [Fact]
    public void CancelledLoginTurnsTheButtonBackOn()
    {
        // A cancelled login leaves the user logged out and is expected to turn the button back on.
        FB.cancelLogin = true;
        facebook.OnLoginClick();
        Assert.True(facebook.LoginButton.interactable);
        Assert.False(FB.IsLoggedIn);
    }

    [Fact]
    public void InviteShowsTheRawResultAndNullLeavesIt()
    {
        facebook.FaceBookInvite();
        Assert.Contains("https://fb.me/YOUR_APP_LINK_ID", facebook.debuglogtext.text);
        string shown = facebook.debuglogtext.text;
        // A null result must leave the label as it was.
        facebook.HandleResult(null);
        Assert.Equal(shown, facebook.debuglogtext.text);
    }

    [Fact]
    public void PushesPostOnlyWhenLoggedIn()
    {
        // Before login both pushes post nothing, so both paths still read as empty.
        facebook.PushScore();
        facebook.PushSaveGame();
        LogIn();
        Assert.Equal("{}", Graph("/me/fruit"));
        Assert.Equal("{}", Graph("/me/scores"));

        PlayerPrefs.SetInt("activelevel1", 1);
        PlayerPrefs.SetInt("totalstar1", 3);
        PlayerPrefs.SetInt("totalstar2", 2);
        facebook.PushScore();
        facebook.PushSaveGame();
        Assert.Equal("{\"level\":\"5768\"}", Graph("/me/fruit"));
        // The pushed score is the sum of the stored stars, 3 + 2 = 5.
        Assert.Equal("{\"score\":\"5\"}", Graph("/me/scores"));
    }

    [Fact]
    public void SaveGameRestoresLevelsInOrder()
    {
        LogIn();
        // Entries are restored in order: a gives level 1 with 3 stars, b gives level 2 with 2
        // stars, and level 3 stays locked at 0.
        Graph("/me/fruitburst", new Dictionary<string, string> { ["a"] = "3", ["b"] = "2" });
        facebook.GetSaveGame();
        Assert.Equal(new[] { 1, 3, 1, 2, 0 }, new[] { PlayerPrefs.GetInt("activelevel1"), PlayerPrefs.GetInt("totalstar1"), PlayerPrefs.GetInt("activelevel2"), PlayerPrefs.GetInt("totalstar2"), PlayerPrefs.GetInt("activelevel3") });
        Assert.Equal("{\"a\":\"3\",\"b\":\"2\"}", facebook.debuglogtext.text);
    }

    [Fact]
    public void FailedOrEmptySaveGameChangesNothing()
    {
        // The first call has no login and the second has nothing saved; neither may unlock a
        // level.
        facebook.GetSaveGame();
        LogIn();
        facebook.GetSaveGame();
        Assert.Equal(0, PlayerPrefs.GetInt("activelevel1"));
    }

    [Fact]
    public void ScoresAreQueriedAndShown()
    {
        LogIn();
        Graph("/me/scores", new Dictionary<string, string> { ["score"] = "12" });
        facebook.QueryScores();
        Assert.Equal("{\"score\":\"12\"}", facebook.debuglogtext.text);
    }

    PopupScript Popup()
    {
        LogIn("public_profile");
        return Make<PopupScript>(p => { p.popup = Hidden("popup"); p.popuptext = Label(); });
    }

    [Fact]
    public void PostScoreWithoutPermissionPromptsThenPostsWhenGranted()
    {
        PopupScript popup = Popup();
        // Without publish permission, the score is held back and the popup asks. After four frames
        // permission is granted, the popup closes and the score is posted.
        facebook.PostScore(42);
        Assert.True(popup.popup.activeSelf);
        Assert.Equal("{}", Graph("/me/scores"));
        Frames(4);
        Assert.False(popup.popup.activeSelf);
        Assert.True(facebook.HavePublishActions);
        Assert.Equal("{\"score\":\"42\"}", Graph("/me/scores"));
    }

    [Fact]
    public void PostScoreRefusedPromptsOnceAndPostsNothing()
    {
        PopupScript popup = Popup();
        // If permission is refused, the popup closes within twelve frames and no score is ever
        // posted.
        FB.cancelLogin = true;
        facebook.PostScore(42);
        Frames(12);
        Assert.False(popup.popup.activeSelf);
        Assert.Equal("{}", Graph("/me/scores"));
    }
}
