/*
 * Asks Facebook for the logged-in player's picture and stores the texture when the answer comes;
 * without a login nothing changes.
 */
using Facebook.Unity;
using UnityEngine;

public class GameMenu
{
    public static Texture2D playerpicture;

    public static void GetPlayerPicture()
    {
        if (FB.IsLoggedIn)
        {
            FB.API("/me/picture", HttpMethod.GET, result =>
            {
                playerpicture = result.Texture;
            });
        }
    }
}
