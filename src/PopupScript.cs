using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PopupScript : MonoBehaviour
{
    public GameObject popup;
    public Text popuptext;
    static PopupScript instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the text, and after that many seconds hides it and runs the callback.
    /// </summary>
    public static void SetPopup(string text, float seconds, Action callback)
    {
        instance.popuptext.text = text;
        instance.popup.SetActive(true);
        instance.StartCoroutine(instance.HidePopup(seconds, callback));
    }

    IEnumerator HidePopup(float seconds, Action callback)
    {
        yield return new WaitForSeconds(seconds);
        popup.SetActive(false);
        callback();
    }
}
