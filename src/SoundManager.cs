/*
 * Plays looping background music chosen by the active scene and lets the player mute it, keeping
 * the choice in the Music PlayerPrefs key. Start reads that key to set the on/off sprite and then
 * starts playback. ToggleSound flips the key, the volume and the sprite before restarting
 * playback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{

    public AudioSource audioSource;
    public AudioClip menu;
    public AudioClip storyMusic;
    public AudioClip inGameMusic;
    public AudioClip splashScreen;
    public Image soundIndicator;
    public Sprite soundOn;
    public Sprite soundOff;


    private bool isActive = true;
    // Use this for initialization
    void Start()
    {
        CheckSound();
    }

    void Update()
    {

    }

    public void GameStarted()
    {

        // The AudioSource on this GameObject replaces whatever was assigned, so one must be
        // attached here.
        audioSource = GetComponent<AudioSource>();

        // Build index 0 gives the menu clip, 3 the story clip and 1 the in-game clip; when muted
        // or in another scene the current clip is kept and still replayed.
        if (SceneManager.GetActiveScene().buildIndex == 0 && isActive)
        {
            audioSource.clip = menu;
        }
        else if (SceneManager.GetActiveScene().buildIndex == 3 && isActive)
        {
            audioSource.clip = storyMusic;
        }
        else if (SceneManager.GetActiveScene().buildIndex == 1 && isActive)
        {
            audioSource.clip = inGameMusic;
        }

        audioSource.loop = true;
        audioSource.Play();
    }

    void CheckSound()
    {
        // Music defaults to 1, so sound starts on when the key was never set.
        if (PlayerPrefs.GetInt("Music", 1) == 0)
        {
            isActive = false;
            if (soundOff != null)
            {
                soundIndicator.sprite = soundOff;
            }
        }
        else
        {
            isActive = true;
            if (soundOn != null)
            {
                soundIndicator.sprite = soundOn;
            }
        }

        GameStarted();
    }

    public void ToggleSound()
    {
        if (!isActive)
        {
            PlayerPrefs.SetInt("Music", 1);
            audioSource.volume = 1;
            soundIndicator.sprite = soundOn;
        }
        else
        {
            PlayerPrefs.SetInt("Music", 0);
            audioSource.volume = 0;
            soundIndicator.sprite = soundOff;
        }
        PlayerPrefs.Save();

        isActive = !isActive;
        GameStarted();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            PlayerPrefs.SetInt("Music", isActive ? 1 : 0);
            PlayerPrefs.Save();
        }
        else
        {
            // On resume only the flag is reread; volume and sprite are left as they are.
            if (PlayerPrefs.GetInt("Music") == 1)
            {
                isActive = true;
            }
            else
            {
                isActive = false;
            }
        }

    }
}
