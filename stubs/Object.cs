// Plain stand-in for Unity's scene objects and frame loop: only the members this game calls.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original) => Copy(original, "(Clone)");

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject copy = Instantiate(original);
        copy.transform.position = position;
        copy.transform.eulerAngles = rotation.eulerAngles;
        parent.children.Add(copy.transform);
        return copy;
    }

    static GameObject Copy(GameObject original, string suffix)
    {
        GameObject copy = new GameObject(original.name + suffix) { tag = original.tag };
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        copy.transform.children = original.transform.children.Select(child => Copy(child.gameObject, "").transform).ToList();
        return copy;
    }

    /// <summary>
    /// The object is removed from the scene list at once, while Unity waits until the end of the
    /// frame. Its children also stay in the list here, whereas Unity destroys them too.
    /// </summary>
    public static void Destroy(Object obj) => GameObject.scene.Remove((GameObject)obj);

    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
}

public class GameObject : Object
{
    // The loaded scene, children included; a prefab is an object kept out of it.
    public static List<GameObject> scene = new List<GameObject>();
    public List<Component> components = new List<Component>();
    public Transform transform => GetComponent<Transform>();
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf = true, kept;

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        scene.Add(this);
    }

    public GameObject gameObject => this;

    public static GameObject Find(string name) => scene.Find(o => o.activeSelf && o.name == name);

    public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public void SetActive(bool value) => activeSelf = value;
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
}

public class Transform : Component
{
    public Vector3 position, eulerAngles, localEulerAngles, localScale;
    public List<Transform> children = new List<Transform>();

    public Transform GetChild(int index) => children[index];

    public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);
}

// Unity's frame loop and contacts, for the host program to call.
public static class Host
{
    public static void Frame(float seconds)
    {
        if (SceneManager.pending >= 0)
        {
            GameObject.scene.RemoveAll(o => !o.kept);
            SceneManager.builders[SceneManager.pending]();
            SceneManager.pending = -1;
            Time.timeSinceLevelLoad = 0;
        }
        Time.deltaTime = seconds * Time.timeScale;
        Time.timeSinceLevelLoad += Time.deltaTime;
        List<MonoBehaviour> live = GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(m => m.enabled).ToList();
        foreach (MonoBehaviour m in live.Where(m => !m.started))
        {
            m.started = true;
            Send(m, "Start");
        }
        live.ForEach(m => Send(m, "Update"));
    }

    public static void Touch(GameObject a, GameObject b)
    {
        b.components.ForEach(c => Send(c, "OnTriggerEnter", a.GetComponent<Collider>()));
        a.components.ForEach(c => Send(c, "OnTriggerEnter", b.GetComponent<Collider>()));
    }

    /// <summary>
    /// Only non-public instance methods are found, so a public Start, Update or OnTriggerEnter is
    /// never called here, though Unity calls message methods of any access.
    /// </summary>
    static void Send(Component c, string message, params object[] args) => c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(c, args);
}
