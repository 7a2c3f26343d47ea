/*
 * Plays one background track at a time through the AudioSource on the same object, as a singleton
 * that survives scene loads. Other scripts pass one of the assigned clips to PlayMusic, which
 * respects the saved Music setting. The stop, play, pause and resume helpers act on whatever clip
 * is currently assigned.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

    public static MusicManager instance;
    AudioSource m_audio;

    //各个BGM音乐
    public AudioClip BGM_Boss;
    public AudioClip BGM_Cave;
    public AudioClip BGM_Desert;
    public AudioClip BGM_Sand;
    public AudioClip BGM_Sea;
    public AudioClip BGM_Sky;
    public AudioClip BGM_Snow;
    public AudioClip BGM_Title;
    public AudioClip BGM_Land;

    public AudioClip BGM_World5_1_3;
    public AudioClip BGM_World5_4;

    static MusicManager()
    {
    }

    // Use this for initialization
    void Awake ()
    {
		if(instance == null)
        {
            instance = this;

            DontDestroyOnLoad(gameObject);
        }
        else if(instance != this)
        {
            Destroy(gameObject);
        }

        // The AudioSource is fetched after the singleton check, so every method below relies on
        // one being attached to this object.
        m_audio = GetComponent<AudioSource>();
    }

    void Start()
    {
        PlayMusic(BGM_Title);
    }

    // Update is called once per frame
    void Update () {
		
	}

    //播放音乐
    public void PlayMusic(AudioClip clip)
    {
        // These guards test the static instance, not this object, so they only block calls made
        // before any manager has woken.
        if(instance != null)
        {
            this.m_audio.clip = clip;

            // A saved Music value of 0, which is also the default when the key was never set,
            // means music on. Any other value still assigns the clip but leaves it silent.
            if (PlayerPrefs.GetInt("Music", 0) == 0)
            {

                this.m_audio.Play();
            }
        }
    }

    public void musicStop()
    {
        if(instance != null)
        {
            m_audio.Stop();
        }
    }

    public void musicPlay()
    {
        if (instance != null)
        {
            // Plays the current clip without checking the saved Music setting, unlike PlayMusic.
            m_audio.Play();
        }
    }

    public void musicPause()
    {
        if (instance != null)
        {
            m_audio.Pause();
        }
    }

    public void musicContinue()
    {
        if (instance != null)
        {
            m_audio.UnPause();
        }
    }

}
