/*
 * Teleports the player as soon as it enters this trigger, with no button press. Entry freezes the
 * player and adds a curtain. One second later SetPos teleports to PlayerTransform and reconfigures
 * the parallax camera, and after waitTime more seconds ResetPlayer gives control back. With the
 * defaults, the player is frozen for 2.5 seconds. m_Player carries the player between the delayed
 * calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.SmartColliders;
using Com.LuisPedroFonseca.ProCamera2D;
using System;

public class TransferNextPos : MonoBehaviour
{
    public float waitTime = 1.5f;
    public Transform PlayerTransform;
    public float Xcoefficient = 1f;

    private GameObject m_Player;


    //Set lbankground
    public Color BgColor = new Color(0, 0, 0, 0);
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

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // Must be set before SetPos and ResetPlayer run, because both read it.
            m_Player = coll.gameObject;
            // Each enter restarts the sequence. A second trigger before ResetPlayer adds another
            // curtain and teleport.
            m_Player.GetComponent<SmartPlatformCollider>().EnableCollision2D = false;
            m_Player.GetComponent<Rigidbody2D>().simulated = false;
            m_Player.GetComponent<SmartPlatformController>().isMove = false;
            m_Player.GetComponent<SmartPlatformController>().SetNextState(SmartPlatformController.eState.Idle);
            gameObject.AddComponent<CurtainManager>();


            // The curtain gets one second before the teleport.
            Invoke("SetPos", 1f);
        }
    }

    private void SetPos()
    {
        // Moves the player while collision and physics are still off.
        m_Player.GetComponent<SmartPlatformCollider>().TeleportTo(PlayerTransform.position);
        StartCoroutine(SetSmartCollider());

        SetProCamera2dParallaxRootPosition();

        // Control returns waitTime seconds after the teleport.
        Invoke("ResetPlayer", waitTime);
    }


    private void ResetPlayer()
    {
        // Reverses the three switches set on entry. The Idle state is left as it is.
        m_Player.GetComponent<SmartPlatformCollider>().EnableCollision2D = true;
        m_Player.GetComponent<Rigidbody2D>().simulated = true;
        m_Player.GetComponent<SmartPlatformController>().isMove = true;
    }


    IEnumerator SetSmartCollider()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("><><><><><><><><><><><><><><><><><><><");
    }


    private void SetProCamera2dParallaxRootPosition()
    {
        // Does nothing when the main camera has no ProCamera2DParallax.
        ProCamera2DParallax m_ProCamera2DParallax = Camera.main.GetComponent<ProCamera2DParallax>();

        if (m_ProCamera2DParallax == null)
        {
            return;
        }

        // Matches every camera under the main camera, the main camera included, to its
        // orthographic size.
        Camera[] m_Childs = Camera.main.GetComponentsInChildren<Camera>();
        foreach (Camera child in m_Childs)
        {
            child.orthographicSize = Camera.main.orthographicSize;
        }


        m_ProCamera2DParallax.RootPosition = getRootPos();

        // Masks must match exactly, and the first match wins. The sky layer gets only BgColor, and
        // layers matching none keep their speed.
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
        // Example: size 5, aspect 1.6 and Xcoefficient 1 give 10 by 16, so the root is the target
        // plus (8, 5).
        float cameraSizeY = Camera.main.orthographicSize * 2;
        float cameraSizeX = cameraSizeY * Camera.main.aspect * Xcoefficient;

        // Without a target, the world origin is used.
        if (targetRootTransform == null)
        {
            return Vector3.zero;
        }

        return new Vector3(targetRootTransform.position.x + cameraSizeX * 0.5f, targetRootTransform.position.y +
            cameraSizeY * 0.5f, 0);

    }
}
