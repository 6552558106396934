using UnityEngine;

public class MapManager : MonoBehaviour
{
    public static bool menuis_showing;
    // Set when a level was just unlocked, so the map walks the arrow to it once.
    public static bool unlocknewlevel;
}
