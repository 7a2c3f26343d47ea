using UnityEngine;

public class LookAt2D : MonoBehaviour
{
    public Transform Target;

    /// <summary>
    /// Atan2 measures from +X, so subtracting 90 makes local +Y face the target.
    /// </summary>
    void Update ()
    {
        // Check if target is valid
        if (Target != null)
        {
            // Target direction
            Vector3 targetDir = Target.transform.position - transform.position;
            // Calculate target angle
            float ang = (Mathf.Atan2 (targetDir.y, targetDir.x) * Mathf.Rad2Deg) - 90.0f;
            // Set rotation
            transform.rotation = Quaternion.AngleAxis(ang, Vector3.forward);
        }
    }
}
