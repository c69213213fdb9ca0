/*
 * Picks a gem tier from one random draw, and turns a point around a pivot by Euler angles.
 */
using UnityEngine;

public class CalculateMazeSettings
{
    /// <summary>
    /// The thresholds are checked rarest first, so they act as rising bounds: with 0.05, 0.15, 0.4
    /// and 0.7, a draw of 0.3 gives 2 and a draw of 0.8 gives 0.
    /// </summary>
    public int RandomGem(float rarest, float rare, float uncommon, float common)
    {
        float value = Random.value;

        if (value < rarest)
            return 4;
        if (value < rare)
            return 3;
        if (value < uncommon)
            return 2;
        if (value < common)
            return 1;
        return 0;
    }

    public Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angles)
    {
        return Quaternion.Euler(angles.x, angles.y, angles.z) * (point - pivot) + pivot;
    }
}
