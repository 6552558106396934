/*
 * Loads saved game data through SaveAndLoadGame in Awake, before any Start runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class getdatagame : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        SaveAndLoadGame.GetGameData();



    }

    void Start()
    {

    }
    void Update()
    {


    }

}
