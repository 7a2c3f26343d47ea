using UnityEngine;

/// <summary>
/// Moves its object back and forth along pathPoints at speed. With isControllInCameraMove it moves
/// only while a camera draws the object.
/// </summary>
public class PatrolBehaviour : MonoBehaviour
{
    public Transform[] pathPoints;
    public float speed = 1f;
    public bool isControllInCameraMove = true;

    private bool isRendering;
    private float lastTime;
    private float curtTime;
    private int targetIndex;
    private int step = 1;

    void Update()
    {
        isRendering = curtTime == lastTime ? false : true;
        lastTime = curtTime;
        if (pathPoints == null || pathPoints.Length < 2 || (isControllInCameraMove && !isRendering))
        {
            return;
        }

        Vector3 target = pathPoints[targetIndex].position;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position == target)
        {
            // At either end the patrol turns back along the same points.
            if (targetIndex + step < 0 || targetIndex + step >= pathPoints.Length)
            {
                step = -step;
            }
            targetIndex += step;
        }
    }

    private void OnWillRenderObject()
    {
        curtTime = Time.time;
    }
}
