// Plain stand-in for Unity's value types and static services: only the members this game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new Vector3();

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

// Kept as Euler angles; turns a vector around z, then x, then y, as Unity does.
public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion identity => new Quaternion();

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        Turn(ref point.x, ref point.y, rotation.eulerAngles.z);
        Turn(ref point.y, ref point.z, rotation.eulerAngles.x);
        Turn(ref point.z, ref point.x, rotation.eulerAngles.y);
        return point;
    }

    static void Turn(ref float a, ref float b, float degrees)
    {
        double r = degrees * Math.PI / 180;
        (a, b) = ((float)(a * Math.Cos(r) - b * Math.Sin(r)), (float)(a * Math.Sin(r) + b * Math.Cos(r)));
    }
}

public struct Color { }

public static class Random
{
    static System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);

    public static float value => (float)random.NextDouble();
}

public static class Time
{
    public static float timeScale = 1f, deltaTime, timeSinceLevelLoad;
}

public static class Mathf
{
    public static float Ceil(float f) => (float)Math.Ceiling(f);
}

public static class PlayerPrefs
{
    static Dictionary<string, object> prefs = new Dictionary<string, object>();

    public static bool HasKey(string key) => prefs.ContainsKey(key);

    /// <summary>
    /// A missing key throws here, where Unity returns 0, and values are held only in memory rather
    /// than saved as Unity does.
    /// </summary>
    public static int GetInt(string key) => (int)prefs[key];

    public static float GetFloat(string key) => (float)prefs[key];

    public static void SetInt(string key, int value) => prefs[key] = value;

    public static void SetFloat(string key, float value) => prefs[key] = value;

    public static void DeleteAll() => prefs.Clear();
}

public static class Input
{
    public static Vector3 drag, acceleration;

    /// <summary>
    /// Any axis name other than Mouse X reads the y of drag here, whereas Unity throws for an axis
    /// that is not set up.
    /// </summary>
    public static float GetAxis(string axisName) => axisName == "Mouse X" ? drag.x : drag.y;
}

public static class Application
{
    public static void OpenURL(string url) => Console.WriteLine("Open " + url);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class HideInInspector : Attribute { }

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max) { }
}
