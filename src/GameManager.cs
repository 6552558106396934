using UnityEngine;

public class GameManager : MonoBehaviour
{
    // Set while the shop or an ad covers the level.
    public static bool isadding;
}
