/*
 * Scrolls the SpriteCycle strip by the target's x times factor.x, and sets this object's local y
 * to the target's y times factor.y. When no target is set at Start, the main camera is used.
 */
using UnityEngine;

[ExecuteInEditMode,RequireComponent(typeof(SpriteCycle))]
public class SpriteCycleParallax : MonoBehaviour
{
    public Transform target;
    public Vector2 factor;

    private SpriteCycle spriteCicle;

    private void Awake()
    {
        spriteCicle=GetComponent<SpriteCycle>();
    }

    private void Start()
    {
        if(!target&&Camera.main)
        {
            target=Camera.main.transform;
        }
    }

    private void Update()
    {
        if(target&&spriteCicle)
        {
            // For example, a target at x 10 with factor.x 0.5 sets position to 5.
            spriteCicle.position=target.position.x*factor.x;
            Vector3 pos=transform.localPosition;
            pos.y=target.position.y*factor.y;
            transform.localPosition=pos;
        }
    }
}
