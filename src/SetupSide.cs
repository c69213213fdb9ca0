/*
 * Maps a spawn side to a unit direction by the enum's order: Forward +z, Right +x, Back -z, Left
 * -x.
 */
using UnityEngine;

public class SetupSide
{
    public enum side { Forward, Right, Back, Left }

    public Vector3 convert(side spawnSide)
    {
        Vector3[] directions = { new Vector3(0, 0, 1), new Vector3(1, 0, 0), new Vector3(0, 0, -1), new Vector3(-1, 0, 0) };
        return directions[(int)spawnSide];
    }
}
