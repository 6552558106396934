using UnityEngine;
using UnityEngine.SceneManagement;

public class loadingtransparent : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Private, so reachable only by name, such as an animation event or SendMessage.
    /// </summary>
    void hideloading()
    {
        gameObject.SetActive(false);
    }
    void loadingscene()
    {
        SceneManager.LoadScene("loading");
    }
}
