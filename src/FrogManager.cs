/*
 * Keeps a wrapper object on its first child frog and shows or hides that child by visibility. Each
 * frame the wrapper snaps to the child's position and zeroes the child's local offset.
 * OnWillRenderObject stamps curtTime while the wrapper is being rendered. If the stamp has not
 * changed since the last frame, the child is hidden unless its Frog turns that check off.
 */
using UnityEngine;

public class FrogManager : MonoBehaviour
{
    private bool isRendering = false;
    private float lastTime;
    private float curtTime;

    private GameObject child;
    private void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        child = transform.GetChild(0).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.isEnemyControlHide)
        {
            // Deactivating the object stops further Update calls, but the rest of this frame still
            // runs.
            gameObject.SetActive(false);
        }
        // The frog counts as visible only if OnWillRenderObject changed curtTime since the
        // previous Update.
        isRendering = curtTime == lastTime ? false : true;
        lastTime = curtTime;

        transform.position = new Vector3(child.transform.position.x, child.transform.position.y, child.transform.position.z);
        // Moving the parent onto the child first and then zeroing the local position leaves the
        // child's world position unchanged.
        child.transform.localPosition = new Vector3(0, 0, 0);

        if (isRendering)
        {
            child.SetActive(true);
        }
        else
        {
            if (!child.GetComponent<Frog>().isCheckIsRender)
            {
                child.SetActive(true);
            }
            else
            {
                child.SetActive(false);
            }
        }
    }

    private void OnWillRenderObject()
    {
        curtTime = Time.time;
    }
}
