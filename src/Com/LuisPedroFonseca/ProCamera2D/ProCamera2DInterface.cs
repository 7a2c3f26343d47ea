using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// Some behaviours will be available as long as they implement certain interfaces
    /// </summary>

    // Move when PreMove is called
    public interface IPreMover
    {
        void PreMove(float deltaTime);

        /// <summary>
        /// Each interface names its order property differently, so one class can implement several
        /// with separate orders.
        /// </summary>
        int PrMOrder { get; set; }
    }

    // Move when PostMove is called
    public interface IPostMover
    {
        void PostMove(float deltaTime);

        int PMOrder { get; set; }
    }

    // Allow changing the final camera position
    public interface IPositionOverrider
    {
        Vector3 OverridePosition(float deltaTime, Vector3 originalPosition);

        int POOrder { get; set; }
    }

    // Allow changing the camera position delta before it's applied to its position
    public interface IPositionDeltaChanger
    {
        Vector3 AdjustDelta(float deltaTime, Vector3 originalDelta);

        int PDCOrder { get; set; }
    }

    // Allow changing the final camera size
    public interface ISizeOverrider
    {
        float OverrideSize(float deltaTime, float originalSize);

        int SOOrder { get; set; }
    }

    // Allow changing the camera size delta before it's applied to its size
    public interface ISizeDeltaChanger
    {
        /// <summary>
        /// AdjustSize gets the size delta, while OverrideSize gets the full size.
        /// </summary>
        float AdjustSize(float deltaTime, float originalDelta);

        int SDCOrder { get; set; }
    }
}
