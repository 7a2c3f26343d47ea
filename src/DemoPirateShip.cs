/*
 * Rocks the ship about its Z axis on each physics step. Its rotation eases toward a Perlin-noise
 * angle in degrees, which drifts with time since level load and is scaled by NoiseScale.
 */
using UnityEngine;

public class DemoPirateShip : MonoBehaviour
{
    public GameObject PirateShip;
    public float TimeScale = 1.0f;
    public float NoiseScale = 1.0f;
    /// <summary>
    /// The fraction of the remaining rotation gap that is closed on each FixedUpdate.
    /// </summary>
    public float SlerpTime = 0.2f;

    void FixedUpdate ()
    {
        // Noise value in [-0.5f, 0.5f]
        float noise = (Mathf.PerlinNoise (TimeScale * Time.timeSinceLevelLoad, 0.0f) - 0.5f) * NoiseScale;
        // Apply rotation
        PirateShip.transform.rotation = Quaternion.Slerp(PirateShip.transform.rotation, Quaternion.Euler(0, 0, noise), SlerpTime);
    }
}
