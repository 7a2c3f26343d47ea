/*
 * Runs a gate the player uses by pressing a button while standing inside this trigger. Entering
 * swaps the on-screen Shoot button to the gate sprite and turns shooting off, and leaving swaps it
 * back. A press is latched in Update and used in OnTriggerStay2D. That step freezes the player and
 * adds a curtain, and one second later SetPos teleports the player to PlayerTransform and
 * reconfigures the parallax camera. One second after that, ResetPlayer gives control back, and
 * m_Player carries the player between these delayed calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.SmartColliders;
using Com.LuisPedroFonseca.ProCamera2D;
using System;

public class DeliveryNextPos : MonoBehaviour
{
    public float waitTime = 1.5f;
    public Transform PlayerTransform;
    public float Xcoefficient = 1f;
    public Sprite TransferGateSprite;
    public Sprite ShootSprite;

    private GameObject m_Player;
    private GameObject ShootBtn;
    private bool isGateBtnDown;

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
        // Searches every ETCButton in the scene once and keeps the one whose GameObject is named
        // Shoot. If none is found, ShootBtn stays null and all button swaps are skipped, but the
        // teleport itself still works.
        ETCButton[] m_ETCButtons = FindObjectsOfType<ETCButton>();
        foreach (ETCButton m_ETCButton in m_ETCButtons)
        {
            if (m_ETCButton.gameObject.name == "Shoot")
            {
                ShootBtn = m_ETCButton.gameObject;
            }
        }
    }

    void Update()
    {
        // The press is read once a frame here; the stay message comes once per physics step, none
        // or several in a frame, and takes it once.
        if (Input.GetKeyDown(KeyCode.F) || ETCInput.GetButtonDown("NewShoot"))
        {
            isGateBtnDown = true;
        }
    }


    private void OnTriggerEnter2D(Collider2D coll)
    {
        // A press from before the player came in does not use the gate.
        if (coll.gameObject.tag == "Player")
        {
            isGateBtnDown = false;
        }
        if (coll.gameObject.tag == "Player" && ShootBtn != null)
        {
            ShootBtn.GetComponent<ETCButton>().normalSprite = TransferGateSprite;
            ShootBtn.GetComponent<ETCButton>().pressedSprite = TransferGateSprite;
            coll.gameObject.GetComponent<SmartPlatformController>().isShoot = false;
            ShootBtn.GetComponent<ETCButton>().ApllyState();
        }
    }


    private void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            if (ShootBtn != null)
            {
                // Child 0 of the button is shown only while the player is inside. The sprites and
                // isShoot are applied again on every physics step, not just on entry.
                ShootBtn.transform.GetChild(0).gameObject.SetActive(true);
                coll.gameObject.GetComponent<SmartPlatformController>().isShoot = false;

                ShootBtn.GetComponent<ETCButton>().normalSprite = TransferGateSprite;
                ShootBtn.GetComponent<ETCButton>().pressedSprite = TransferGateSprite;
                ShootBtn.GetComponent<ETCButton>().ApllyState();
            }

            // Collision and physics are off until ResetPlayer runs, so the player cannot be hit or
            // fall during the curtain. Pressing again before SetPos runs adds another
            // CurtainManager and queues another teleport.
            if (isGateBtnDown)
            {
                isGateBtnDown = false;
                m_Player = coll.gameObject;
                m_Player.GetComponent<SmartPlatformCollider>().EnableCollision2D = false;
                m_Player.GetComponent<Rigidbody2D>().simulated = false;
                m_Player.GetComponent<SmartPlatformController>().isMove = false;
                m_Player.GetComponent<SmartPlatformController>().SetNextState(SmartPlatformController.eState.Idle);
                gameObject.AddComponent<CurtainManager>();

                // m_Player is set before this because SetPos reads it. The curtain gets one second
                // before the teleport.
                Invoke("SetPos", 1f);
            }
        }
    }


    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && ShootBtn != null)
        {
            // Undoes what the enter and stay handlers set: hides child 0, restores ShootSprite and
            // lets the player shoot again.
            ShootBtn.transform.GetChild(0).gameObject.SetActive(false);

            ShootBtn.GetComponent<ETCButton>().normalSprite = ShootSprite;
            ShootBtn.GetComponent<ETCButton>().pressedSprite = ShootSprite;

            other.gameObject.GetComponent<SmartPlatformController>().isShoot = true;
            ShootBtn.GetComponent<ETCButton>().ApllyState();
        }
    }


    private void SetPos()
    {
        // The teleport happens while collision and simulation are still off.
        m_Player.GetComponent<SmartPlatformCollider>().TeleportTo(PlayerTransform.position);
        StartCoroutine(SetSmartCollider());

        // The parallax root is recomputed after the teleport so the background lines up with the
        // new area.
        SetProCamera2dParallaxRootPosition();

        Invoke("ResetPlayer", 1f);
    }


    private void ResetPlayer()
    {
        // Reverses the three switches set in OnTriggerStay2D. The Idle state set there is left as
        // it is.
        m_Player.GetComponent<SmartPlatformCollider>().EnableCollision2D = true;
        m_Player.GetComponent<Rigidbody2D>().simulated = true;
        m_Player.GetComponent<SmartPlatformController>().isMove = true;
    }


    IEnumerator SetSmartCollider()
    {
        yield return new WaitForSeconds(0.1f);
    }


    private void SetProCamera2dParallaxRootPosition()
    {
        // Does nothing when the main camera has no ProCamera2DParallax.
        ProCamera2DParallax m_ProCamera2DParallax = Camera.main.GetComponent<ProCamera2DParallax>();

        if (m_ProCamera2DParallax == null)
        {
            return;
        }

        // Copies the main camera's orthographic size to every camera under it, so the parallax
        // cameras frame the same area. GetComponentsInChildren also returns the main camera
        // itself.
        Camera[] m_Childs = Camera.main.GetComponentsInChildren<Camera>();
        foreach (Camera child in m_Childs)
        {
            child.orthographicSize = Camera.main.orthographicSize;
        }


        m_ProCamera2DParallax.RootPosition = getRootPos();

        // Each layer's mask must equal a configured mask exactly, and the first match wins. The
        // sky layer only gets BgColor on its camera, and a layer matching none keeps its speed.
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
        // Example: orthographicSize 5, aspect 1.6 and Xcoefficient 1 give a height of 10 and a
        // width of 16, so the root is the target position plus (8, 5).
        float cameraSizeY = Camera.main.orthographicSize * 2;
        float cameraSizeX = cameraSizeY * Camera.main.aspect * Xcoefficient;

        // Without a target, the root falls back to the world origin.
        if (targetRootTransform == null)
        {
            return Vector3.zero;
        }

        return new Vector3(targetRootTransform.position.x + cameraSizeX * 0.5f, targetRootTransform.position.y +
            cameraSizeY * 0.5f, 0);

    }
}
