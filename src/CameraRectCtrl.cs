/*
 * Blends the pixel-perfect camera's BoundingBox toward the rectangle spanned by startTransform and
 * endTransform after the player leaves this trigger on a chosen side. OnTriggerExit2D checks the
 * side, raises isStartChange and starts a timer coroutine. Update lerps the four box values each
 * frame while the flag is up. The coroutine lowers the flag 3.5 s later unless a newer exit has
 * started another timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class CameraRectCtrl : MonoBehaviour
{
    public Transform startTransform;//箱子1位置（左下方修长的箱子）
    /// <summary>
    /// This is the top-right corner: its position minus startTransform's gives the box width and
    /// height, so it must sit above and to the right for both sizes to be positive.
    /// </summary>
    public Transform endTransform;

    public GameObject m_Camera;

    public bool PlayerIsOnThisDown;//相机为修长型

    public bool PlayerIsOnThisUp;//相机为短宽型（上）

    public bool PlayerIsOnThisLeft;

    public bool PlayerIsOnThisRight;

    private bool isStartChange = false;
    /// <summary>
    /// Counts the timers started; each coroutine keeps its own number to tell whether it is still
    /// the newest.
    /// </summary>
    private int changeCount;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isStartChange)
        {
            // Lerp with t = 2 * deltaTime closes a fixed share of the gap each frame, so the box
            // eases in and never quite lands. At 60 fps t is about 0.033, and a gap of 10 shrinks
            // to about 9.67 after one frame.
            m_Camera.GetComponent<PixelPerfectCameraCtrl>().BoundingBox.x = Mathf.Lerp(m_Camera.GetComponent<PixelPerfectCameraCtrl>().BoundingBox.x, startTransform.position.x, Time.deltaTime * 2);
            m_Camera.GetComponent<PixelPerfectCameraCtrl>().BoundingBox.y = Mathf.Lerp(m_Camera.GetComponent<PixelPerfectCameraCtrl>().BoundingBox.y, startTransform.position.y, Time.deltaTime * 2);
            m_Camera.GetComponent<PixelPerfectCameraCtrl>().BoundingBox.width = Mathf.Lerp(m_Camera.GetComponent<PixelPerfectCameraCtrl>().BoundingBox.width, endTransform.position.x - startTransform.position.x, Time.deltaTime * 2);
            m_Camera.GetComponent<PixelPerfectCameraCtrl>().BoundingBox.height = Mathf.Lerp(m_Camera.GetComponent<PixelPerfectCameraCtrl>().BoundingBox.height, endTransform.position.y - startTransform.position.y, Time.deltaTime * 2);

        }
    }

    //无碰撞盒子
    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // Only the first true flag is tested, in the order Down, Up, Left, Right; later flags
            // are ignored even when set.
            if (PlayerIsOnThisDown)
            {
                if (gameObject.transform.position.y - coll.transform.position.y > 0)
                {
                    isStartChange = true;
                    StartCoroutine(setIsStartChangeFalse());
                }
            }
            else if (PlayerIsOnThisUp)
            {
                if (gameObject.transform.position.y - coll.transform.position.y < 0)
                {
                    isStartChange = true;
                    StartCoroutine(setIsStartChangeFalse());
                }
            }
            else if (PlayerIsOnThisLeft)
            {
                if (gameObject.transform.position.x - coll.transform.position.x > 0)
                {
                    isStartChange = true;
                    StartCoroutine(setIsStartChangeFalse());
                }
            }
            else if (PlayerIsOnThisRight)
            {
                if (gameObject.transform.position.x - coll.transform.position.x < 0)
                {
                    isStartChange = true;
                    StartCoroutine(setIsStartChangeFalse());
                }
            }
        }
    }

    /// <summary>
    /// After 3.5 s the box is left wherever the lerp has reached; exiting again restarts the blend
    /// and starts another timer, and only the last timer ends the blend.
    /// </summary>
    IEnumerator setIsStartChangeFalse()
    {
        int change = ++changeCount;
        yield return new WaitForSeconds(3.5f);
        if (change == changeCount)
        {
            isStartChange = false;
        }
    }
}
