using UnityEngine;

public class SaveAndLoadGame
{
    /// <summary>
    /// On a first run no level is active yet, so level 1 opens as the new player's first level;
    /// saved progress stays as it is.
    /// </summary>
    public static void GetGameData()
    {
        if (PlayerPrefs.GetInt("activelevel1") == 0)
        {
            PlayerPrefs.SetInt("activelevel1", 1);
        }
    }
}
