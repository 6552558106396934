using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip[] clips;
    static SoundManager instance;
    AudioSource audiosource;

    void Awake()
    {
        instance = this;
        audiosource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Plays the clip of that name once, and nothing while sound is switched off.
    /// </summary>
    public static void PlaySound(string name)
    {
        if (ButtonClick.offsound)
        {
            return;
        }
        foreach (AudioClip clip in instance.clips)
        {
            if (clip.name == name)
            {
                instance.audiosource.PlayOneShot(clip);
            }
        }
    }
}
