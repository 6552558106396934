using UnityEngine;

public class ButtonClick : MonoBehaviour
{
    // Set from the music and sound switches; SoundManager plays nothing while offsound is on.
    public static bool offmusic, offsound;
}
