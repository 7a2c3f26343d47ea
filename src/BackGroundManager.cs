/*
 * Moves a background horizontally in proportion to how far the main camera has travelled past a
 * start marker, so the background covers a shorter distance than the camera over the same span.
 * Awake measures both spans from the marker transforms, and Update maps the camera's offset
 * linearly onto the background's offset from its starting x. The background's y can also follow
 * the bottom edge of the camera view.
 */
using CreativeSpore.SmartColliders;
using UnityEngine;

public class BackGroundManager : MonoBehaviour
{
    public Transform startTransform;
    public Transform overTransform;
    public Transform bgOverTransform;
    public bool isVerticalAdapt;

    [HideInInspector]
    public Vector3 velocity = Vector3.zero;

    private Transform thisBgOverTransform;
    private float BgActiveDistance;
    private float CameraActiveDistance;
    private float targetDistance;
    private GameObject m_Camera;
    private float defaultY;
    private float defaultCameraY;

    private float defaultX;

    Vector3 startPoint = Vector3.zero;
    Vector3 overPoint = Vector3.zero;

    private void Awake()
    {
        thisBgOverTransform = bgOverTransform;
        // This is the distance the background itself travels, from its own end marker to the
        // shared over marker.
        BgActiveDistance = overTransform.position.x - thisBgOverTransform.position.x;
        // This is the distance the camera travels across the section. Update divides by it, so the
        // start and over markers must not share an x.
        CameraActiveDistance = overTransform.position.x - startTransform.position.x;

        m_Camera = GameObject.FindGameObjectWithTag("MainCamera");
    }
    // Start is called before the first frame update
    void Start()
    {
        defaultX = transform.position.x;

        float width = Camera.main.aspect * Camera.main.orthographicSize * 2;
        startPoint = new Vector3(startTransform.position.x + width * 0.5f, startTransform.position.y, startTransform.position.z);
        overPoint = new Vector3(overTransform.position.x - width * 0.5f, overTransform.position.y, overTransform.position.z);
        CameraActiveDistance = overTransform.position.x - startTransform.position.x;
    }

    private void Update()
    {
        // Until the camera passes the start marker, the background stays where it was placed.
        if (m_Camera.transform.position.x - startTransform.position.x > 0)
        {
            // The mapping is linear: with BgActiveDistance 20, CameraActiveDistance 100 and the
            // camera 50 units past start, the background sits 10 units from defaultX.
            targetDistance = (BgActiveDistance * (m_Camera.transform.position.x - startTransform.position.x)) / CameraActiveDistance;
            transform.position = new Vector3(targetDistance + defaultX, transform.position.y, transform.position.z);

            if (isVerticalAdapt)
            {
                // A smooth time of zero makes SmoothDamp reach its target at once, so this snaps y
                // to the camera's bottom edge (camera y minus half the view height).
                transform.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x, m_Camera.transform.position.y - Camera.main.orthographicSize,transform.position.z), ref velocity, 0f);
            }
        }
    }

    void LateUpdate()
    {

    }
}
