// Plain stand-in for Unity's components, UI, scenes, purchases (unpaid unless a test sets paid)
// and ads (always watched): only the members this game calls.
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

        /// <summary>
        /// The newest camera constructed becomes main here, whereas Unity's Camera.main looks up an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public Camera() => main = this;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// This stub prints the clip's name instead of playing sound, and Pause and UnPause below
        /// do nothing, unlike Unity's AudioSource.
        /// </summary>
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

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action[] builders;
        public static int pending = -1;

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    }
}

namespace UnityEngine.Purchasing
{
    public class Product { }

    public enum PurchaseFailureReason { PurchasingUnavailable }

    public class IAPButton : MonoBehaviour
    {
        public static bool paid;
        public Action<Product> onPurchaseComplete;
        public Action<Product, PurchaseFailureReason> onPurchaseFailed;

        public void Purchase()
        {
            if (paid)
                onPurchaseComplete(new Product());
            else
                onPurchaseFailed(new Product(), PurchaseFailureReason.PurchasingUnavailable);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId) => Show(placementId, new ShowOptions());

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Ad " + placementId);
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
