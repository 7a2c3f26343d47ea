/*
 * Marks a respawn point and, on request, configures the main camera's ProCamera2D parallax for the
 * section it starts. When the player enters the trigger it plays a sound and hands its transform
 * to the player controller as the respawn point. It also records its position in GameManager and
 * saves star and key progress. SetCameraRect gives every camera under the main camera the main
 * camera's orthographic size. It then places the parallax root half a screen right of and above a
 * target transform, and sets each layer's background colour or speed by matching layer masks.
 */
using CreativeSpore.SmartColliders;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class CheckPoint : MonoBehaviour
{
    public Transform targetRootTransform;
    public float Xcoefficient = 1;
    public Color BgColor = new Color(0, 0, 0, 0);

    public float Bg0_Speed;
    public float Bg2_Speed;
    public float Bg3_Speed;
    public float Bg4_Speed;

    public LayerMask BackGround_SkyLayer;
    public LayerMask BackGround_0Layer;
    public LayerMask BackGround_2Layer;
    public LayerMask BackGround_3Layer;
    public LayerMask BackGround_4Layer;

    private void Awake()
    {
        // The tag is set in Awake so that lookups by the "CheckPoint" tag in other scripts' Start
        // can find this object.
        gameObject.tag = "CheckPoint";
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            SoundManager.instance.PlayOtherSound(SoundManager.instance.propAudio, SoundManager.instance.Player_CheckPoint);
            // The player's controller keeps this transform as its respawn point.
            other.GetComponent<SmartPlatformController>().CheckPoint = transform;
            GameManager.Instance.isGoCheckPoint = true;
            GameManager.Instance.CheckTransform = transform.position;
            UnlockLevelStarManager.Instance.SaveStarData();

            // Key data is saved only when a KeysManager instance exists; scenes without one skip
            // this step.
            if (KeysManager.instance != null)
            {
                KeysManager.instance.SaveKeyData();
            }
        }
    }

    public void SetCameraRect()
    {
        SetProCamera2dParallaxRootPosition();
    }

    private void SetProCamera2dParallaxRootPosition()
    {
        var parallax = Camera.main.GetComponent<ProCamera2DParallax>();
        // With no ProCamera2DParallax on the main camera nothing changes, and that includes camera
        // sizes.
        if (parallax == null)
        {
            return;
        }

        var cameras = Camera.main.GetComponentsInChildren<Camera>();
        foreach (var item in cameras)
        {
            // GetComponentsInChildren also returns the main camera itself, and every camera gets
            // the same size so all layers render at the same zoom.
            item.orthographicSize = Camera.main.orthographicSize;
        }
        parallax.RootPosition = getRootPos();
        for (int i = 0; i < parallax.ParallaxLayers.Count; i++)
        {
            // Masks are compared by equality, so a layer's mask must exactly equal one of these
            // fields. The first match wins, and the sky layer gets a background colour instead of
            // a speed.
            if (parallax.ParallaxLayers[i].LayerMask.Equals(BackGround_SkyLayer))
            {
                parallax.ParallaxLayers[i].ParallaxCamera.backgroundColor = BgColor;
            }
            else if (parallax.ParallaxLayers[i].LayerMask.Equals(BackGround_2Layer))
            {
                parallax.ParallaxLayers[i].Speed = Bg2_Speed;
            }
            else if (parallax.ParallaxLayers[i].LayerMask.Equals(BackGround_3Layer))
            {
                parallax.ParallaxLayers[i].Speed = Bg3_Speed;
            }
            else if (parallax.ParallaxLayers[i].LayerMask.Equals(BackGround_4Layer))
            {
                parallax.ParallaxLayers[i].Speed = Bg4_Speed;
            }
            else if (parallax.ParallaxLayers[i].LayerMask.Equals(BackGround_0Layer))
            {
                parallax.ParallaxLayers[i].Speed = Bg0_Speed;
            }
        }
    }

    private Vector3 getRootPos()
    {
        // These are the full view height and width in world units; Xcoefficient scales only the
        // width.
        float height = Camera.main.orthographicSize * 2;
        float width = height * Camera.main.aspect * Xcoefficient;

        // With no target, the root falls back to the world origin.
        if (targetRootTransform == null)
        {
            return Vector3.zero;
        }
        else
        {
            // Example: orthographicSize 5, aspect 1.6 and Xcoefficient 1 give height 10 and width
            // 16, so the root is the target position plus (8, 5, 0).
            return new Vector3(targetRootTransform.position.x + width * 0.5f, targetRootTransform.position.y + height * 0.5f, 0);
        }
    }
}
