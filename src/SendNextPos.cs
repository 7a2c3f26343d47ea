/*
 * Moves the player to another spot when it touches this object. A stay check starts an automatic
 * walk tween, and then a curtain covers a teleport to playerTrans and a reset of the parallax
 * background. Horizontal exits need the player to be grounded and pushing sideways into this
 * object, while vertical exits start on any contact. Control passes through iTween's oncomplete to
 * GoNewPos, then through Invoke to SetPos and ResetPlayer, and a coroutine re-arms the trigger.
 * isAddScirpt stops a second sequence from starting mid-run, and player carries the target between
 * the delayed calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.SmartColliders;
using Com.LuisPedroFonseca.ProCamera2D;
using System;

public class SendNextPos : MonoBehaviour
{
    public bool isHorizontal = true;
    public Transform playerTrans;
    public float waitTime = 1.5f;
    public float Xcoefficient = 1f;
    [HideInInspector]
    public GameObject player;

    //Set lbankground
    public Color BgColor = new Color(0, 0, 0, 0);
    private bool isAddScirpt = true;
    private bool isGoNewPos;
    public Transform targetRootTransform;
    public float Bg0_Speed;
    public float Bg2_Speed;
    public float Bg3_Speed;
    public float Bg4_Speed;
    public LayerMask BackGround_SkyLayer;
    public LayerMask BackGround_0Layer;
    public LayerMask BackGround_2Layer;
    public LayerMask BackGround_3Layer;
    public LayerMask BackGround_4Layer;

    private Vector3 halfScale = new Vector3(0.5f, 0.5f, 1f);
    private Vector3 targetScale = new Vector3(1f, 1f, 1f);

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnSmartCollisionStay2D(SmartCollision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            player = collision.gameObject;

            // Horizontal example: a contact normal of (1, 0) while grounded, with
            // horizontalCoefficient 0.8, starts the sequence. A normal with any y part, such as
            // when landing on top, does not, because y must be exactly 0.
            if (!isHorizontal ||
                (player.GetComponent<SmartPlatformController>().IsGrounded &&
                Mathf.Abs(collision.contacts[0].normal.y) == 0f &&
                Mathf.Abs(collision.contacts[0].normal.x) > 0.5f &&
                Mathf.Abs(player.GetComponent<SmartPlatformController>().horizontalCoefficient) > 0.5f))
            {
                // This flag is cleared here and set again only in SetSmartCollider after the
                // teleport, so repeated stay messages during the walk do nothing.
                if (isAddScirpt)
                {

                    player.GetComponent<SmartPlatformCollider>().EnableCollision2D = false;
                    player.GetComponent<Rigidbody2D>().simulated = false;
                    player.GetComponent<SmartPlatformController>().isMove = false;
                    Walk(player);
                    // Keeps the controller updating in the Walking state while iTween moves the
                    // player. GoNewPos clears isUpdate again.
                    player.GetComponent<SmartPlatformController>().isUpdate = true;
                    player.GetComponent<SmartPlatformController>().SetNextState(SmartPlatformController.eState.Walking);
                    isAddScirpt = false;

                    //delete the camera binding
                    Camera.main.GetComponent<ProCamera2D>().RemoveAllCameraTargets(0);
                    // Targets the camera on the player with full influence on both axes. It also
                    // turns off GameManager's out-of-camera death.
                    Camera.main.GetComponent<ProCamera2D>().AddCameraTarget(GameObject.FindGameObjectWithTag("Player").transform, 1, 1, 0f);
                    GameManager.Instance.isOutCameraDie = false;

                }

            }
        }
    }


    private void GoNewPos()
    {
        // Runs as the iTween oncomplete after the 1.5 s walk. The curtain gets one second before
        // SetPos teleports the player.
        gameObject.AddComponent<CurtainManager>();
        player.GetComponent<SmartPlatformController>().isUpdate = false;
        Invoke("SetPos", 1f);
    }

    private void SetPos()
    {
        player.GetComponent<SmartPlatformCollider>().TeleportTo(playerTrans.position);
        // Restores the player's scale and re-arms isAddScirpt 0.1 s after the teleport.
        StartCoroutine(SetSmartCollider());

        SetProCamera2dParallaxRootPosition();
        // The player stays frozen for waitTime seconds after the teleport, 1.5 by default.
        Invoke("ResetPlayer", waitTime);
    }


    private void ResetPlayer()
    {
        player.GetComponent<SmartPlatformCollider>().EnableCollision2D = true;
        player.GetComponent<Rigidbody2D>().simulated = true;
        player.GetComponent<SmartPlatformController>().isMove = true;
        // Besides undoing the three switches set in OnSmartCollisionStay2D, this also marks the
        // jump as released on the controller.
        player.GetComponent<SmartPlatformController>().m_jumpReleased = true;
    }


    IEnumerator SetSmartCollider()
    {
        yield return new WaitForSeconds(0.1f);
        // Sets the scale to (1, 1, 1), undoing the half-size tween from Walk.
        player.transform.localScale = targetScale;
        isAddScirpt = true;
    }


    private void Walk(GameObject obj)
    {

        if (obj.transform.GetChild(0) != null)
        {
            foreach (Transform players in obj.transform)
            {
                // Shrinks the player to half size over one second, only when an active child
                // tagged Player_Big exists. The sign of scale.x is kept.
                if (players.gameObject.activeInHierarchy && players.gameObject.tag == "Player_Big")
                {
                    Hashtable mHashtable1 = new Hashtable();
                    mHashtable1.Add("x", halfScale.x * Mathf.Sign(obj.transform.localScale.x));
                    mHashtable1.Add("y", halfScale.x);
                    mHashtable1.Add("time", 1f);
                    iTween.ScaleTo(obj, mHashtable1);
                }
            }
        }

        Hashtable mHashtable2 = new Hashtable();

        if (isHorizontal)
        {
            // A horizontal walk moves 2.5 collider widths in the facing direction and 0.2 up. With
            // width 0.8 and facing left, that is (-2.0, 0.2). A vertical walk moves 3.5 widths up.
            mHashtable2.Add("x", Mathf.Sign(obj.transform.localScale.x) * obj.GetComponent<BoxCollider2D>().bounds.size.x * 2.5f);
            mHashtable2.Add("y", 0.2f);
        }
        else
        {
            mHashtable2.Add("y", obj.GetComponent<BoxCollider2D>().bounds.size.x * 3.5f);
        }
        mHashtable2.Add("time", 1.5f);
        mHashtable2.Add("easetype", iTween.EaseType.easeInOutSine);
        // iTween calls GoNewPos on this object, not on the player, when the move ends.
        mHashtable2.Add("oncomplete", "GoNewPos");
        mHashtable2.Add("oncompletetarget", gameObject);

        iTween.MoveAdd(obj, mHashtable2);

    }


    private void SetProCamera2dParallaxRootPosition()
    {
        ProCamera2DParallax m_ProCamera2DParallax = Camera.main.GetComponent<ProCamera2DParallax>();

        if (m_ProCamera2DParallax == null)
        {
            return;
        }

        // Makes every camera under the main camera, the main camera included, use its orthographic
        // size.
        Camera[] m_Childs = Camera.main.GetComponentsInChildren<Camera>();
        foreach (Camera child in m_Childs)
        {
            child.orthographicSize = Camera.main.orthographicSize;
        }


        m_ProCamera2DParallax.RootPosition = getRootPos();

        // The first matching mask wins. The sky layer gets only BgColor, and layers matching none
        // keep their speed.
        for (int i = 0; i < m_ProCamera2DParallax.ParallaxLayers.Count; i++)
        {
            if (m_ProCamera2DParallax.ParallaxLayers[i].LayerMask.Equals(BackGround_SkyLayer))
            {
                m_ProCamera2DParallax.ParallaxLayers[i].ParallaxCamera.backgroundColor = BgColor;
            }
            else if (m_ProCamera2DParallax.ParallaxLayers[i].LayerMask.Equals(BackGround_2Layer))
            {
                m_ProCamera2DParallax.ParallaxLayers[i].Speed = Bg2_Speed;
            }
            else if (m_ProCamera2DParallax.ParallaxLayers[i].LayerMask.Equals(BackGround_3Layer))
            {
                m_ProCamera2DParallax.ParallaxLayers[i].Speed = Bg3_Speed;
            }
            else if (m_ProCamera2DParallax.ParallaxLayers[i].LayerMask.Equals(BackGround_4Layer))
            {
                m_ProCamera2DParallax.ParallaxLayers[i].Speed = Bg4_Speed;
            }
            else if (m_ProCamera2DParallax.ParallaxLayers[i].LayerMask.Equals(BackGround_0Layer))
            {
                m_ProCamera2DParallax.ParallaxLayers[i].Speed = Bg0_Speed;
            }
        }

    }

    private Vector3 getRootPos()
    {
        float cameraSizeY = Camera.main.orthographicSize * 2;
        // Example: size 5, aspect 1.6 and Xcoefficient 1 give 10 by 16, so the root is the target
        // plus (8, 5). Without a target, the origin is returned.
        float cameraSizeX = cameraSizeY * Camera.main.aspect * Xcoefficient;

        if (targetRootTransform == null)
        {
            return Vector3.zero;
        }

        return new Vector3(targetRootTransform.position.x + cameraSizeX * 0.5f, targetRootTransform.position.y +
            cameraSizeY * 0.5f, 0);

    }

}
