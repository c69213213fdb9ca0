using UnityEngine;

public class CalculateMazeSettings
{
    // The thresholds go from the rarest gem to the commonest; above them all is gem 0.
    public int RandomGem(float rarest, float rare, float uncommon, float common)
    {
        float value = Random.value;
        float[] thresholds = { rarest, rare, uncommon, common };

        for (int i = 0; i < thresholds.Length; i++)
        {
            if (value < thresholds[i])
            {
                return thresholds.Length - i;
            }
        }
        return 0;
    }

    public Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angles)
    {
        return Quaternion.Euler(angles.x, angles.y, angles.z) * (point - pivot) + pivot;
    }
}
