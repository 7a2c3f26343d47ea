/*
 * Settings types for a 2D camera. Enums choose the auto-scale rounding, which axes to follow, the
 * plane of movement and the easing curve. Structs carry the values for a shake layer, numeric
 * boundaries and per-corner collision flags. Only ConstantShakeLayer is marked Serializable, and
 * its attributes limit inspector input: frequency is a pair within 0.001 to 10, and each amplitude
 * is kept within 0 to 100.
 */
using System;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum AutoScaleMode
    {
        None,
        Floor,
        Ceil,
        Round
    }

    public enum FollowMode
    {
        BothAxis,
        HorizontalAxis,
        VerticalAxis
    }

    public enum MovementAxis
    {
        XY,
        XZ,
        YZ
    }

    public enum EaseType
    {
        EaseInOut,
        EaseOut,
        EaseIn,
        Linear
    }    

    /// <summary>
    /// Serializable lets Unity store this struct inside components and edit it in the inspector;
    /// the other two structs here lack it.
    /// </summary>
    [Serializable]
    public struct ConstantShakeLayer
    {
        [MinMaxSlider(0.001f, 10f)]
        public Vector2 Frequency;
        [Range(0f, 100f)]
        public float AmplitudeHorizontal;
        [Range(0f, 100f)]
        public float AmplitudeVertical;
        [Range(0f, 100f)]
        public float AmplitudeDepth;
    }

    public struct NumericBoundariesSettings
    {
        public bool UseNumericBoundaries;
        public bool UseTopBoundary;
        public float TopBoundary;
        public bool UseBottomBoundary;
        public float BottomBoundary;
        public bool UseLeftBoundary;
        public float LeftBoundary;
        public bool UseRightBoundary;
        public float RightBoundary;
    }

    public struct CameraCollisionState
    {
        public bool VTopLeft;
        public bool HTopLeft;
        public bool VTopRight;
        public bool HTopRight;
        public bool VBottomLeft;
        public bool HBottomLeft;
        public bool VBottomRight;
        public bool HBottomRight;
    }
}
