/*
 * Shows and toggles the music and sound switches stored in PlayerPrefs "Music" and "Sound", where
 * 0 means on and is the default, and 1 means off. OnEnable matches the ON/OFF objects to the saved
 * values. Each button handler flips its pair and saves the new value; the music handler also stops
 * or starts MusicManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Settings : MonoBehaviour
{
    public GameObject musicON;
    public GameObject musicOFF;
    public GameObject soundON;
    public GameObject soundOFF;
    private void OnEnable()
    {
        if (PlayerPrefs.GetInt("Music", 0) == 0)
        {
            musicON.SetActive(true);
            musicOFF.SetActive(false);
        }
        else
        {
            musicON.SetActive(false);
            musicOFF.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            soundON.SetActive(true);
            soundOFF.SetActive(false);
        }
        else
        {
            soundON.SetActive(false);
            soundOFF.SetActive(true);
        }

    }
    public void musicBtnEvent()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);

        // The current setting is read from which object is active, not from PlayerPrefs, so the
        // pair must match, which OnEnable ensures; if neither is active the click changes nothing.
        if (musicON.activeInHierarchy)
        {
            musicON.SetActive(false);
            musicOFF.SetActive(true);
            // Music playback stops or resumes at once through MusicManager. soundBtnEvent makes no
            // such call and only flips its objects and the saved value.
            PlayerPrefs.SetInt("Music", 1);
            MusicManager.instance.musicStop();
        }
        else if (musicOFF.activeInHierarchy)
        {
            musicON.SetActive(true);
            musicOFF.SetActive(false);
            PlayerPrefs.SetInt("Music", 0);
            MusicManager.instance.musicPlay();
        }
    }
    public void soundBtnEvent()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        if (soundON.activeInHierarchy)
        {
            soundON.SetActive(false);
            soundOFF.SetActive(true);
            PlayerPrefs.SetInt("Sound", 1);
        }
        else if (soundOFF.activeInHierarchy)
        {
            soundON.SetActive(true);
            soundOFF.SetActive(false);
            PlayerPrefs.SetInt("Sound", 0);
        }
    }
    public void BackToMap()
    {

    }
    }
