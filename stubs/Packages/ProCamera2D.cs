// Stand-in for the ProCamera2D package (not the real package), written from the game's calls: the
// camera follows its targets, parallax cameras follow it at their speeds, and the pixel-perfect
// settings give the camera's orthographic size.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        private class CameraTarget
        {
            public Transform TargetTransform;
            public float TargetInfluenceH;
            public float TargetInfluenceV;
        }

        private readonly List<CameraTarget> cameraTargets = new List<CameraTarget>();

        /// <summary>
        /// The duration argument is ignored, so a new target counts at full influence at once,
        /// whereas ProCamera2D eases a target's influence in over that duration.
        /// </summary>
        public void AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f)
        {
            cameraTargets.Add(new CameraTarget { TargetTransform = targetTransform, TargetInfluenceH = targetInfluenceH, TargetInfluenceV = targetInfluenceV });
        }

        /// <summary>
        /// The targets are dropped at once and duration is ignored; ProCamera2D can fade their
        /// influence out over that time.
        /// </summary>
        public void RemoveAllCameraTargets(float duration = 0f)
        {
            cameraTargets.Clear();
        }

        /// <summary>The camera stands at its targets' position, weighted by their influences.</summary>
        private void LateUpdate()
        {
            float x = 0, y = 0, weightH = 0, weightV = 0;
            foreach (CameraTarget target in cameraTargets)
            {
                if (target.TargetTransform == null) continue;
                Vector3 p = target.TargetTransform.position;
                x += p.x * target.TargetInfluenceH;
                y += p.y * target.TargetInfluenceV;
                weightH += target.TargetInfluenceH;
                weightV += target.TargetInfluenceV;
            }
            Vector3 pos = transform.position;
            if (weightH > 0) pos.x = x / weightH;
            if (weightV > 0) pos.y = y / weightV;
            transform.position = pos;
        }
    }

    [Serializable]
    public class ProCamera2DParallaxLayer
    {
        public Camera ParallaxCamera;
        public float Speed = 1f;
        public LayerMask LayerMask;
    }

    /// <summary>Each layer camera follows the main camera's offset from RootPosition times its speed.</summary>
    public class ProCamera2DParallax : MonoBehaviour
    {
        public List<ProCamera2DParallaxLayer> ParallaxLayers = new List<ProCamera2DParallaxLayer>();
        public bool ParallaxVertical = true;
        public Vector3 RootPosition;

        private void Awake()
        {
            resetRootPosition();
        }

        public void resetRootPosition()
        {
            RootPosition = transform.position;
        }

        private void LateUpdate()
        {
            Vector3 offset = transform.position - RootPosition;
            foreach (ProCamera2DParallaxLayer layer in ParallaxLayers)
            {
                if (layer.ParallaxCamera == null) continue;
                Vector3 p = layer.ParallaxCamera.transform.position;
                p.x = RootPosition.x + offset.x * layer.Speed;
                if (ParallaxVertical) p.y = RootPosition.y + offset.y * layer.Speed;
                layer.ParallaxCamera.transform.position = p;
            }
        }
    }

    /// <summary>The camera's orthographic size follows the viewport height in pixels and the pixels per unit.</summary>
    public class ProCamera2DPixelPerfect : MonoBehaviour
    {
        private float pixelsPerUnit = 100f;
        private Vector2 targetViewportSizeInPixels = new Vector2(1920, 1080);

        public float PixelsPerUnit { get { return pixelsPerUnit; } set { pixelsPerUnit = value; Apply(); } }
        public Vector2 TargetViewportSizeInPixels { get { return targetViewportSizeInPixels; } set { targetViewportSizeInPixels = value; Apply(); } }

        private void Apply()
        {
            Camera cam = GetComponent<Camera>();
            if (cam != null && pixelsPerUnit > 0) cam.orthographicSize = targetViewportSizeInPixels.y / (2f * pixelsPerUnit);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MinMaxSliderAttribute : Attribute
    {
        public MinMaxSliderAttribute(float min, float max) { }
    }
}
