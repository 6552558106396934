using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    // Build index of the scene to load next: 2 for the map, 0 for home.
    public static int scenenumber;

    void Start()
    {
        SceneManager.LoadScene(scenenumber);
    }
}
