/*
 * Prepares a level's cameras and music. Awake sets pixel-perfect values on this object's
 * ProCamera2DPixelPerfect when it has one, and starts the scene's music. Start then runs a
 * coroutine that, at the end of the first frame, copies the main camera's orthographic size to the
 * cameras under it and resets the parallax.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine.SceneManagement;

public class SetSonCameraSize : MonoBehaviour
{
    void Awake()
    {
        ProCamera2DPixelPerfect PCPP = GetComponent<ProCamera2DPixelPerfect>();
        if (PCPP != null)
        {
            PCPP.PixelsPerUnit = 69;
            PCPP.TargetViewportSizeInPixels = new Vector2(1920, 1080);
        }
        LevelMusicPlay();
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(setCamerasSize());
    }

    IEnumerator setCamerasSize()
    {
        // Resumes after the first frame has been updated and rendered, so the main camera's size
        // is copied as it stands then.
        yield return new WaitForEndOfFrame();
        //转换摄像机大小
        foreach (Camera item in Camera.main.GetComponentsInChildren<Camera>())
        {
            // GetComponentsInChildren includes the main camera itself, which just gets its own
            // size back.
            item.orthographicSize = Camera.main.orthographicSize;
        }

        ProCamera2DParallax parallax = Camera.main.GetComponent<ProCamera2DParallax>();
        if (parallax != null)
        {
            // Only runs when the main camera has a parallax component; otherwise the coroutine
            // ends after the size copy.
            parallax.resetRootPosition();
            parallax.ParallaxVertical = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void LevelMusicPlay()
    {
        // Names must match exactly, and the first matching branch wins; a scene matching none
        // starts no music here.
        string sceneName = SceneManager.GetActiveScene().name;
        if (sceneName == "World1-1" || sceneName == "World1-3B")
        {
            MusicManager.instance.PlayMusic(MusicManager.instance.BGM_Land);
        }
        else if (sceneName == "World4-1" || sceneName == "World4-3A" || sceneName == "World4-4")
        {
            MusicManager.instance.PlayMusic(MusicManager.instance.BGM_Snow);
        }
        else if (sceneName == "World1-3A" || sceneName == "World1-4" || sceneName == "World1-Care" ||
            sceneName == "World2-3" || sceneName == "World2-Cloud" || sceneName == "World3-Cloud" || sceneName == "World4-2A")
        {
            MusicManager.instance.PlayMusic(MusicManager.instance.BGM_Sky);
        }
        else if (sceneName == "World2-1" || sceneName == "World2-4" || sceneName == "World2-5" || sceneName == "World4-2B")
        {
            MusicManager.instance.PlayMusic(MusicManager.instance.BGM_Sea);
        }
        else if (sceneName == "World3-2" || sceneName == "World3-4" || sceneName == "World3-Care")
        {
            MusicManager.instance.PlayMusic(MusicManager.instance.BGM_Sand);
        }
        else if (sceneName == "World3-1" || sceneName == "World3-3" || sceneName == "World3-Star")
        {
            MusicManager.instance.PlayMusic(MusicManager.instance.BGM_Desert);
        }
        else if (sceneName == "World1-2" || sceneName == "World1-5" || sceneName == "World2-2" || sceneName == "World2-Ship" || sceneName == "World4-3B" || sceneName == "World4-Star")
        {
            MusicManager.instance.PlayMusic(MusicManager.instance.BGM_Cave);
        }
        else if (sceneName == "World5-1" || sceneName == "World5-2" || sceneName == "World5-3")
        {
            MusicManager.instance.PlayMusic(MusicManager.instance.BGM_World5_1_3);
        }
        else if (sceneName == "World5-4")
        {
            MusicManager.instance.PlayMusic(MusicManager.instance.BGM_World5_4);
        }
        else if (sceneName.Contains("Boss"))
        {
            // The Boss substring test comes last, so a listed scene never reaches it; any other
            // name containing Boss, such as World2-Boss, gets the boss track.
            MusicManager.instance.PlayMusic(MusicManager.instance.BGM_Boss);
        }
    }
}
