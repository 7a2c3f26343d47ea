// Stand-in for the Smart Colliders package (not the real package), written from the game's calls.
// There is no physics engine: the host sets what each skin ray touches and sends the smart
// collision messages; a body whose bottom ray touches does not move down.
using System.Collections.Generic;
using UnityEngine;

namespace CreativeSpore.SmartColliders
{
    public class SmartRectCollider2D : MonoBehaviour, IGroundSensor
    {
        /// <summary>How far a contact normal must point along a side to count as a hit on that side.</summary>
        public const float k_OneSideSlopeNormThreshold = 0.5f;

        /// <summary>One entry per ray on the side the object faces; the host sets what each touches.</summary>
        public List<bool> SkinRightRayContacts = new List<bool> { false, false, false };
        public List<bool> SkinBottomRayContacts = new List<bool> { false, false, false };

        bool IGroundSensor.StandsOnGround { get { return enabled && SkinBottomRayContacts.Contains(true); } }
    }

    /// <summary>The player's collider.</summary>
    public class SmartPlatformCollider : SmartRectCollider2D
    {
        public Vector2 Size = Vector2.one;
        public Vector3 Center;
        public float SkinTopWidth;
        public float SkinBottomWidth;
        public float SkinLeftWidth;
        public float SkinRightWidth;
        public bool EnableCollision2D = true;

        public void TeleportTo(Vector3 position)
        {
            transform.position = position;
        }
    }

    public class SmartContactPoint
    {
        public Vector3 normal;
    }

    public class SmartCollision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
        public SmartContactPoint[] contacts;
    }
}

/// <summary>Keeps the camera's view inside BoundingBox.</summary>
public class PixelPerfectCameraCtrl : MonoBehaviour
{
    public Rect BoundingBox = new Rect(-1000, -1000, 2000, 2000);

    private void LateUpdate()
    {
        Camera cam = GetComponent<Camera>();
        if (cam == null) return;
        float halfHeight = cam.orthographicSize, halfWidth = cam.orthographicSize * cam.aspect;
        Vector3 p = transform.position;
        p.x = Keep(p.x, BoundingBox.xMin + halfWidth, BoundingBox.xMax - halfWidth);
        p.y = Keep(p.y, BoundingBox.yMin + halfHeight, BoundingBox.yMax - halfHeight);
        transform.position = p;
    }

    private static float Keep(float value, float min, float max)
    {
        return min > max ? (min + max) / 2f : Mathf.Clamp(value, min, max);
    }
}
