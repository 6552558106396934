using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the "more games" feed: a JSON object with the promoted app's "package_name" and "image"
/// address.
/// </summary>
public class JsonParse : MonoBehaviour
{
    public static bool nonewapp, startreload, loaded_image;
    public static string package_name;
    // The feed's address, set in the scene.
    public string url;
    public RawImage appimage;

    IEnumerator Start()
    {
        nonewapp = loaded_image = false;
        startreload = true;
        WWW feed = new WWW(url);
        yield return feed;
        var app = string.IsNullOrEmpty(feed.error) ? Json.Deserialize(feed.text) as Dictionary<string, object> : null;
        if (app == null || !app.ContainsKey("package_name"))
        {
            nonewapp = true;
            startreload = false;
            yield break;
        }
        package_name = app["package_name"] as string;
        WWW image = new WWW(app["image"] as string);
        yield return image;
        if (string.IsNullOrEmpty(image.error))
        {
            appimage.texture = image.texture;
            loaded_image = true;
        }
        startreload = false;
    }
}
