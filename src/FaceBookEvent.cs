/*
 * Connects a Unity scene to the Facebook SDK: it initializes the SDK on start, drives login from a
 * button, and sends or reads game progress through Graph API calls. Local progress lives in
 * PlayerPrefs under the keys "totalstar" plus n and "activelevel" plus n, numbered from 1.
 * PushSaveGame sums stars from those keys, and SaveGameResult writes them back from a JSON reply.
 * PostScore checks for the publish_actions permission and, without it, prompts through FBLogin and
 * retries. Replies are logged or shown in debuglogtext.
 */
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FaceBookEvent : MonoBehaviour
{
    public Button LoginButton;
    public Text debuglogtext;


    /// <summary>
    /// loginpublishaction requests this permission, and HavePublishActions checks for the same
    /// string.
    /// </summary>
    private static readonly List<string> publishPermissions = new List<string>() { "publish_actions" };

    private void Start()
    {
        // Init runs once per app session, and InitCallback follows when it finishes.
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback);
        }

    }

    private void InitCallback()
    {
        Debug.Log("InitCallback");
        // Restores a session from an earlier run without waiting for the button.
        if (FB.IsLoggedIn)
        {
            Debug.Log("Already logged in");
            OnLoginComplete();
        }
    }

    private void loginpublishaction()
    {
        FB.LogInWithPublishPermissions(publishPermissions, result =>
        {
            Debug.Log("LoginCallback");
            if (FB.IsLoggedIn)
            {
                Debug.Log("Logged in with ID: " + AccessToken.CurrentAccessToken.UserId + "\nGranted Permissions: " + Facebook.Unity.Utilities.ToCommaSeparateList(AccessToken.CurrentAccessToken.Permissions));

            }
            else
            {
                if (result.Error != null)
                {
                    Debug.LogError(result.Error);
                }
                Debug.Log("Not Logged In");
            }
        });
    }



    private void OnLoginComplete()
    {
        Debug.Log("OnLoginComplete");
        if (FB.IsLoggedIn)
        {
        }
        else
        {
            // Re-enables the button that OnLoginClick disabled, so the user can try again after a
            // failed or cancelled login.
            LoginButton.interactable = true;
        }
    }



    public void OnLoginClick()
    {
        Debug.Log("OnLoginClick");
        // Stays disabled until OnLoginComplete runs, which blocks a second prompt in the meantime.
        LoginButton.interactable = false;
        FBLogin.PromptForLogin(OnLoginComplete);
    }

    public void FaceBookInvite()
    {
        FB.Mobile.AppInvite(
            new System.Uri("https://fb.me/YOUR_APP_LINK_ID"),
            new System.Uri("https://lh3.googleusercontent.com/YOUR_PREVIEW_IMAGE_ID"),
            HandleResult);
    }

    public void HandleResult(IResult result)
    {
        if (result == null)
        {
           
            return;
        }
        if (result != null)
        {
            // The raw reply is shown in every case, including errors and cancels.
            debuglogtext.text = result.RawResult;
        }

        if (!string.IsNullOrEmpty(result.Error))
        {
            
        }
        else if (result.Cancelled)
        {
            
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            debuglogtext.text = result.RawResult;
        }
        else
        {
          
        }
    }





    public void PushScore()
    {
        if (FB.IsLoggedIn)
        {
            int score = 12;



            var query = new Dictionary<string, string>();
            query.Add("level", "5768");

            FB.API("/me/fruit", HttpMethod.POST, result =>
            {
                Debug.Log("Score submit result: " + result.RawResult);
            }
           , query);

        }
    }


    public void PushSaveGame()
    {
        if (FB.IsLoggedIn)
        {
            var query = new Dictionary<string, string>();


            bool issavegame = true;
            int count = 1;
            int score = 0;

            while (issavegame)
            {
                // The loop also counts the stars of the first level whose activelevel is 0, then
                // stops. A missing key reads as 0, so it ends at the first level with no key. With
                // activelevel1=1 and activelevel2=0, it sums totalstar1 and totalstar2.
                score += PlayerPrefs.GetInt("totalstar" + count);


                if (PlayerPrefs.GetInt("activelevel" + count) == 0)
                {
                    issavegame = false;
                }
                count++;
            }
            query["score"] = score.ToString();


            FB.API("/me/scores", HttpMethod.POST, result =>
            {
                Debug.Log("PostScore Result: " + result.RawResult);
            },
            query);



        }
       
    }


    public void GetSaveGame()
    {
        
        // SaveGameResult handles the reply and overwrites local progress.
        FB.API("/me/fruitburst", HttpMethod.GET, SaveGameResult);
    }



    protected void SaveGameResult(IResult result)
    {
        if (!string.IsNullOrEmpty(result.RawResult))
        {
           
            debuglogtext.text = result.RawResult;



            int count = 1;
            // The reply must be a top-level JSON object. Each entry, in enumeration order, becomes
            // level 1, 2 and so on, and is marked active. A value that is not integer text makes
            // int.Parse throw.
            var dict = (Dictionary<string, object>)Json.Deserialize(result.RawResult);

            foreach (KeyValuePair<string, object> entry in dict)
            {

                PlayerPrefs.SetInt("activelevel" + count, 1);
                PlayerPrefs.SetInt("totalstar" + count, int.Parse(entry.Value.ToString()));

       
                count++;
            }
        }
    }





    public void QueryScores()
    {
        // Requests score and user fields, and HandleResult shows the raw reply.
        FB.API("/me/scores?fields=score,user.limit(20)", HttpMethod.GET, HandleResult);
    }



    public bool HavePublishActions
    {
        get
        {
            return FB.IsLoggedIn && (AccessToken.CurrentAccessToken.Permissions as List<string>).Contains("publish_actions");
        }
        private set
        {
        }
    }


    public void PostScore(int score)
    {
        if (HavePublishActions)
        {
            var query = new Dictionary<string, string>();
            query["score"] = score.ToString();

            FB.API("/me/scores", HttpMethod.POST, result =>
            {
                Debug.Log("PostScore Result: " + result.RawResult);
            },
            query);
        }
        else
        {
            // If the user still lacks the permission after the prompt, no retry happens, so a
            // refusal cannot cause a loop.
            PopupScript.SetPopup("Prompting for Publish Permissions for Scores API", 4f, () =>
            {
                FBLogin.PromptForPublish(() =>
                {
                    if (HavePublishActions)
                    {
                        // Make the request once the user is in
                        PostScore(score);

                    }
                });
            });
        }
    }
}
