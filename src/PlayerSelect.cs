/*
 * Drives one level node on the map. Start reads the node's saved unlock flag and star count from
 * PlayerPrefs, and a node that is unlocked but has zero stars becomes the current point and sets
 * GridManager.LEVEL_SELECTED. UnlockNewLevel centres and clamps the camera on that point and
 * places the shared "wave" and "Arrow" objects there. When MapManager.unlocknewlevel is set, it
 * first slides the arrow over from the previous level node and then clears the flag. Every
 * unlocked node gets its collider, active marker and earned stars turned on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSelect : MonoBehaviour
{
    public int level;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject active;
    public GameObject starblack1;
    public GameObject starblack2;
    public GameObject starblack3;
    public GameObject number1;
    public GameObject number2;
    public GameObject number3;
    /// <summary>
    /// Set in Start when this level is unlocked but has no stars saved.
    /// </summary>
    bool lastpoint;
    /// <summary>
    /// Digit sprites for the values 0 to 9; each digit of the level is used directly as the index.
    /// </summary>
    public Sprite[] number = new Sprite[10];
    /// <summary>
    /// Local positions by digit count and slot: one digit is centred, two sit 0.07 either side,
    /// three sit 0.14 apart, all raised 0.04.
    /// </summary>
    Vector3 number1_1 = new Vector3(0, 0.04f, 0);
    Vector3 number2_1 = new Vector3(-0.07f, 0.04f, 0);
    Vector3 number2_2 = new Vector3(0.07f, 0.04f, 0);
    Vector3 number3_1 = new Vector3(-0.14f, 0.04f, 0);
    Vector3 number3_2 = new Vector3(0, 0.04f, 0);
    Vector3 number3_3 = new Vector3(0.14f, 0.04f, 0);
    void Awake()
    {
    }
    /// <summary>
    /// The body runs as soon as the coroutine is started, before its single yield.
    /// </summary>
    IEnumerator Setcamerapos()
    {
        float posx = Mathf.Clamp(Camera.main.transform.position.x, CameraMovement.minX, CameraMovement.maxX);
        float posy = Mathf.Clamp(Camera.main.transform.position.y, CameraMovement.minY, CameraMovement.maxY);
        Camera.main.transform.position = new Vector3(posx, posy, Camera.main.transform.position.z);
        yield return null;
    }
    void SetTextLevel()
    {
        // Splits level into decimal digits. For 123 it shows number[1],
        // number[(123-100)/10]=number[2] and number[123-120]=number[3]; for 47 it shows number[4]
        // and number[7].
        if (level >= 100)
        {
            number1.SetActive(true);
            number1.GetComponent<SpriteRenderer>().sprite = number[level / 100];
            number1.transform.localPosition = number3_1;

            number2.SetActive(true);
            number2.GetComponent<SpriteRenderer>().sprite = number[(level - (level / 100) * 100) / 10];
            number2.transform.localPosition = number3_2;

            number3.SetActive(true);
            number3.GetComponent<SpriteRenderer>().sprite = number[(level - (level / 10) * 10)];
            number3.transform.localPosition = number3_3;
        }
        else if (level >= 10)
        {
            number1.SetActive(true);
            number1.GetComponent<SpriteRenderer>().sprite = number[level / 10];
            number1.transform.localPosition = number2_1;

            number2.SetActive(true);
            number2.GetComponent<SpriteRenderer>().sprite = number[level - (level / 10) * 10];
            number2.transform.localPosition = number2_2;
        }
        else if (level < 10)
        {
            number1.SetActive(true);
            number1.GetComponent<SpriteRenderer>().sprite = number[level];
            number1.transform.localPosition = number1_1;
        }
    }
    void Start()
    {
        if (PlayerPrefs.GetInt("activelevel" + level.ToString()) == 1)
        {
            if (PlayerPrefs.GetInt("totalstar" + level.ToString()) == 0)
            {
                // Only level 1 draws its number here. Higher levels draw it in UnlockNewLevel,
                // after the arrow arrives when a new level is being unlocked.
                if (level == 1)
                {
                    SetTextLevel();
                }
                GridManager.LEVEL_SELECTED = level;
                lastpoint = true;
            }
            else
            {
                SetTextLevel();
            }
        }
        StartCoroutine(UnlockNewLevel());
    }
    IEnumerator UnlockNewLevel()
    {

        //check if lastpoint       
        if (lastpoint)
        {           
            Camera.main.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, Camera.main.transform.position.z);
            StartCoroutine(Setcamerapos());
        }
        if (lastpoint && !MapManager.unlocknewlevel)
        {
            GameObject wave = GameObject.Find("wave");
            GameObject arrow = GameObject.Find("Arrow");
            wave.transform.position = this.transform.position;
            arrow.transform.position = this.transform.position;
            SetTextLevel();
        }

        // The arrow starts on the node named "Level (n-1)" and moves 0.5 world units per second.
        // MoveTowards returns the exact target once it is within one step, so the exact Equals
        // check ends the loop.
        if (lastpoint && level > 1 && MapManager.unlocknewlevel)
        {
            bool moving = true;
            GameObject levelbefore = GameObject.Find("Level (" + (level - 1).ToString() + ")");
            GameObject wave = GameObject.Find("wave");
            GameObject arrow = GameObject.Find("Arrow");
            wave.transform.position = levelbefore.transform.position;
            arrow.transform.position = levelbefore.transform.position;
            while (moving)
            {
                arrow.transform.position = Vector3.MoveTowards(arrow.transform.position, this.transform.position, 0.5f * Time.deltaTime);
                if (arrow.transform.position.Equals(this.transform.position))
                {
                    moving = false;
                    arrow.transform.position = this.transform.position;
                }
                yield return null;
            }
            SetTextLevel();
            wave.transform.position = this.transform.position;
            // Clearing the flag stops the slide from playing again.
            MapManager.unlocknewlevel = false;

        }
        if (PlayerPrefs.GetInt("activelevel" + level.ToString()) == 1)
        {
            this.gameObject.GetComponent<CircleCollider2D>().enabled = true;
            active.SetActive(true);
            starblack1.SetActive(true);
            starblack2.SetActive(true);
            starblack3.SetActive(true);
            // A count of 1 to 3 lights that many gold stars over the black ones. Any other value
            // leaves only the black stars.
            switch (PlayerPrefs.GetInt("totalstar" + level.ToString()))
            {
                case 1:
                    star1.SetActive(true);
                    break;
                case 2:
                    star1.SetActive(true);
                    star2.SetActive(true);
                    break;
                case 3:
                    star1.SetActive(true);
                    star2.SetActive(true);
                    star3.SetActive(true);
                    break;
            }
        }
        yield return null;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
