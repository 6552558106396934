/*
 * Slides a UI element from its starting anchored position to the anchor origin and then shows the
 * claim button. When movetolistpoint is set, it first goes to (56, 98) and then back to the
 * origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RewardAnimate : MonoBehaviour {
    public RectTransform thisobject;
    Vector2 destinationPos;
    Vector2 startPos;
    public GameObject ClaimButton;
    public bool movetolistpoint;
    /// <summary>
    /// Lerp progress from 0 to 1 for whichever leg is running.
    /// </summary>
    float t = 0;
    // Use this for initialization
    void Start () {       
        destinationPos = new Vector2(0, 0);
        startPos = thisobject.anchoredPosition;
        if (!movetolistpoint)
        {
            StartCoroutine(movingRect());
        }
        else
        {    
            StartCoroutine(movingListPoint());
        }
       
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    IEnumerator movingRect()
    {
        bool moving = true;      
        while (moving)
        {           
            // t grows 0.45 per second, so the slide takes about 2.2 seconds. Vector2.Lerp clamps t
            // at 1, so the last frame lands exactly on the destination.
            t += 0.45f * Time.deltaTime;
            thisobject.anchoredPosition = Vector2.Lerp(startPos, destinationPos, t);  
            if (t >= 1.0f)
            {
                moving = false;
            }
            yield return null;
        }
        ClaimButton.SetActive(true);
        yield return null;
    }
    IEnumerator movingListPoint()
    {
        destinationPos = new Vector2(56, 98);
        bool moving = true;
        while (moving)
        {
            t += 0.55f * Time.deltaTime;
            thisobject.anchoredPosition = Vector2.Lerp(startPos, destinationPos, t);
            if (t >= 1.0f)
            {
                moving = false;
            }
            yield return null;
        }
        // Resets t and starts the second leg from where the first ended. Each leg takes about 1.8
        // seconds at 0.55 per second.
        t = 0;
        destinationPos = new Vector2(0, 0);
        startPos = thisobject.anchoredPosition;
        moving = true;
        while (moving)
        {
            t += 0.55f * Time.deltaTime;
            thisobject.anchoredPosition = Vector2.Lerp(startPos, destinationPos, t);
            if (t >= 1.0f)
            {
                moving = false;
            }
            yield return null;
        }
        ClaimButton.SetActive(true);
        yield return null;
    }
}
