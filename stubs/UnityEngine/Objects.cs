// Stand-in for the Unity engine: objects, components, the running scene and its frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Only GameObjects are accepted: the cast throws for a component, while Unity's Destroy also
    /// removes components.
    /// </summary>
    public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

    // Copies the object's components with their field values; Awake runs on the copy.
    public static GameObject Instantiate(GameObject original)
    {
        // Only the components and position are copied: children and rotation are left behind,
        // unlike Unity, which copies the whole hierarchy.
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.transform.position = original.transform.position;
        copy.components.AddRange(original.components.Select(c => c.CopyTo(copy)));
        copy.components.ForEach(c => Engine.Send(c, "Awake"));
        return copy;
    }
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    public readonly Transform transform;
    public bool activeSelf { get; private set; } = true;
    /// <summary>
    /// The transform is kept apart from this list, so GetComponent&lt;Transform&gt; gives null and
    /// GetComponents&lt;Component&gt; leaves it out, unlike Unity, where both include it.
    /// </summary>
    internal readonly List<Component> components = new();

    // A prefab is only copied: it stays out of the running scene.
    public GameObject(string name, bool prefab = false)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        if (!prefab)
        {
            Engine.objects.Add(this);
        }
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        Engine.Send(c, "Awake");
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public bool CompareTag(string tag) => this.tag == tag;

    /// <summary>
    /// Only the flag changes: no OnEnable or OnDisable is sent, and active children still run,
    /// unlike Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public static GameObject FindGameObjectWithTag(string tag) =>
        Engine.objects.FirstOrDefault(o => o.activeSelf && o.CompareTag(tag));
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.CompareTag(tag);

    internal Component CopyTo(GameObject owner)
    {
        var c = (Component)MemberwiseClone();
        c.gameObject = owner;
        return c;
    }
}

// Position only moves with the parent: parents here are not rotated or scaled.
public class Transform : Component
{
    Vector3 local;
    internal readonly List<Transform> children = new();
    public Transform parent { get; private set; }
    public Quaternion localRotation = Quaternion.Euler(Vector3.zero);

    public Vector3 position
    {
        get => parent == null ? local : parent.position + local;
        set => local = parent == null ? value : value - parent.position;
    }

    public void SetParent(Transform newParent)
    {
        var world = position;
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
        position = world;
    }

    public void DetachChildren() => children.ToList().ForEach(c => c.SetParent(null));

    public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

    public void Translate(Vector3 translation) => position += translation;

    public void Rotate(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle, axis);
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

// The host's handle on the engine: the running scene, and one frame played at a time.
public static class Engine
{
    public static readonly List<GameObject> objects = new();
    internal static readonly List<GameObject> destroyed = new();
    static readonly HashSet<Component> started = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> waiting = new();

    // Start for what is new, physics, Update, coroutines, then what was destroyed goes.
    public static void Frame()
    {
        Live<Component>().Where(started.Add).ToList().ForEach(c => Send(c, "Start"));
        Physics2D.Simulate();
        Live<Component>().Where(started.Contains).ToList().ForEach(c => Send(c, "Update"));
        foreach (var r in waiting.Where(r => r.due < Time.time + Time.deltaTime / 2).ToList())
        {
            waiting.Remove(r);
            if (objects.Contains(r.owner.gameObject))
            {
                Resume(r.owner, r.routine);
            }
        }
        destroyed.ForEach(Remove);
        destroyed.Clear();
        Input.EndFrame();
        Time.time += Time.deltaTime;
    }

    internal static void Clear()
    {
        objects.Clear();
        destroyed.Clear();
        started.Clear();
        waiting.Clear();
        Physics2D.touching.Clear();
    }

    internal static List<T> Live<T>() =>
        objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

    internal static void Send(Component c, string message, object arg = null)
    {
        var m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            waiting.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    static void Remove(GameObject o)
    {
        objects.Remove(o);
        o.transform.SetParent(null);
        o.transform.children.ToList().ForEach(c => Remove(c.gameObject));
    }
}
