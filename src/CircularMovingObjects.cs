/*
 * Places the listed transforms evenly on a circle in the local XY plane and rotates the whole
 * ring. Frequency is the number of seconds per full turn, and its sign sets the direction.
 */
using System.Collections.Generic;
using UnityEngine;

public class CircularMovingObjects : MonoBehaviour
{
    public List<Transform> ObjectList = new List<Transform>();
    public float Radious = 1.0f;
    public float Frequency = 1.0f;

    float m_curAng = 0.0f;

    /// <summary>
    /// Unity also calls Reset when the component is added. The list is refilled with direct
    /// children only, not deeper descendants.
    /// </summary>
    [ContextMenu("Reset ObjectList")]
    void Reset()
    {
        // Clear
        ObjectList.Clear ();
        // Fill all children of object
        for (int i = 0; i < transform.childCount; ++i)
        {
            ObjectList.Add(transform.GetChild(i));
        }
        // Update
        Update();
    }

    void Update ()
    {
        float theta = m_curAng;
        // For example, four objects sit π/2 apart. An empty list divides by zero here, but the
        // loop body then never runs.
        float angBetween = 2.0f * Mathf.PI / ObjectList.Count;
        for (int i = 0; i < ObjectList.Count; ++i)
        {
            ObjectList[i].localPosition = new Vector3 (Radious * Mathf.Cos (theta), Radious * Mathf.Sin (theta), 0);
            theta += angBetween;
        }

        // Set proper frequency
        if (Frequency >= 0 && Frequency < 0.00001f)
            Frequency = 0.00001f;
        else if (Frequency <= 0 && Frequency > -0.00001f)
            Frequency = -0.00001f;
        // Draging
        m_curAng += 2.0f * Time.deltaTime * Mathf.PI / Frequency;
        // Wrapping keeps the angle within one turn. For example, with Frequency 2 the ring
        // advances π radians per second.
        m_curAng = m_curAng % (2.0f * Mathf.PI);
    }
}
