/*
 * Serializable records held in the setup arrays: a style's sphere, price and ownership; a level's
 * maze, spawn side, layers, rotation, time and spawn chance; and a paint's texture and background
 * colour.
 */
using UnityEngine;

[System.Serializable]
public class SphereStyle
{
    public GameObject sphere;
    public int price;
    public bool purchased;
}

[System.Serializable]
public class Level
{
    public GameObject maze;
    public SetupSide.side spawnSide;
    public int layers;
    public bool rotate;
    public float time;
    public float spawnChance;
}

[System.Serializable]
public class Paint
{
    public Texture sprite;
    public Color backgroundColor;
}
