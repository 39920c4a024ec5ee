using UnityEngine;

/// <summary>
/// Plays the menu music, the crowd and the button clicks through the AudioSource beside it,
/// and stays silent while sound is off.
/// </summary>
public class BackgroundMusicController : MonoBehaviour
{
    public static BackgroundMusicController instance;

    public AudioClip BMSound;
    public AudioClip CrowedSound;
    // A map menu prefab to open instead of Menus/MapMenu; may stay empty.
    public GameObject MapMenus;

    void Awake()
    {
        instance = this;
    }

    // Plays the clip set on the AudioSource from the start, or stops it while sound is off.
    public void play()
    {
        if (ControllerScript.isSoundOn())
        {
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    public void playButtonSound(AudioClip clip)
    {
        if (ControllerScript.isSoundOn() && clip != null)
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }
}
