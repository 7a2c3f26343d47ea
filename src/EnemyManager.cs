/*
 * Keeps a holder object on top of its first child and activates the child only while the holder is
 * being rendered.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {
    bool isRendering;
    float lastTime;
    float curtTime;
    GameObject child;
    [HideInInspector]
    public bool isAddForce;
    private void Awake()
    {
        child = transform.GetChild(0).gameObject;
        child.SetActive(true);
    }
    // Use this for initialization
    void Start () {
		
	}
    // Update is called once per frame
    void Update () {
        if (GameManager.Instance.isEnemyControlHide)
        {
            gameObject.SetActive(false);
        }
        isRendering = curtTime == lastTime ? false : true;
        lastTime = curtTime;

        // Moving the holder to the child and then zeroing the child's local position passes the
        // child's movement up to the holder each frame.
        transform.position = new Vector3(child.transform.position.x, child.transform.position.y, child.transform.position.z);
        child.transform.localPosition = new Vector3(0f, 0f, 0f);
        if (isRendering)
        {
            child.SetActive(true);
        }
        else
        {
            child.SetActive(false);
        }
    }
    private void OnWillRenderObject()
    {
        curtTime = Time.time;
    }
}
