// Plain stand-in for Unity's built-in components and assets: only the members this game calls.
using System;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Collider : Component { }

    public class MeshCollider : Collider { }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Camera : Behaviour
    {
        public static Camera main;
        public Color backgroundColor;

        public Camera() => main = this;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
    }

    // No sound device here: playing prints the clip's name.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine("Play " + clip.name);

        public void Pause() { }

        public void UnPause() { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour { }
}
