// Stand-in for the Unity engine: the types that src/ uses, run by a small frame loop that the host drives.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine;

public class Engine : SynchronizationContext
{
    public static Action[] scenes;
    public static int scene = -1;
    public static bool quit;
    public static List<Transform> roots = new();
    internal static int next = -1;
    internal static List<Routine> routines = new();
    internal static List<GameObject> destroyed = new();
    static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();
    static ConcurrentQueue<Action> posts = new();
    static Engine context = new();

    // Await continuations, and exceptions that escape async void scripts, come back to the frame loop.
    public override void Post(SendOrPostCallback callback, object state)
    {
        posts.Enqueue(() => callback(state));
    }

    public static IEnumerable<GameObject> Active(List<Transform> level = null)
    {
        foreach (Transform t in (level ?? roots).ToArray())
        {
            if (t.gameObject.activeSelf)
            {
                yield return t.gameObject;
                foreach (GameObject child in Active(t.children))
                {
                    yield return child;
                }
            }
        }
    }

    public static void Frame(float dt)
    {
        SynchronizationContext old = Current;
        SetSynchronizationContext(context);
        if (next >= 0)
        {
            roots.Clear();
            scene = next;
            next = -1;
            scenes[scene]();
        }
        Time.deltaTime = dt * Time.timeScale;
        Routine[] waiting = routines.ToArray();
        List<MonoBehaviour> scripts = Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour s in scripts.Where(s => !s.awoken))
        {
            s.awoken = true;
            s.Send("Awake");
        }
        foreach (MonoBehaviour s in scripts.Where(s => !s.started))
        {
            s.started = true;
            s.Send("Start");
        }
        Physics();
        foreach (MonoBehaviour s in scripts)
        {
            s.Send("Update");
        }
        foreach (GameObject o in destroyed)
        {
            o.transform.Siblings().Remove(o.transform);
        }
        destroyed.Clear();
        // Coroutines of destroyed or inactive objects stop; the margin absorbs float rounding, so
        // a 1 s wait takes 50 frames of 0.02 s.
        HashSet<GameObject> active = Active().ToHashSet();
        foreach (Routine r in waiting)
        {
            r.wait -= Time.deltaTime;
            if (!active.Contains(r.owner.gameObject) || r.wait <= 1e-5f && !Step(r))
            {
                routines.Remove(r);
            }
        }
        while (posts.TryDequeue(out Action post))
        {
            try
            {
                post();
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }
        Input.keys.Clear();
        SetSynchronizationContext(old);
    }

    /// <summary>
    /// Bodies here only move by velocity and gravity and pass through each other, and an overlap
    /// only sends OnCollisionEnter2D to both objects once per new pair, even when neither has a
    /// Rigidbody2D, unlike Unity, which separates bodies, also sends Stay and Exit messages, and
    /// needs a Rigidbody2D on one side.
    /// </summary>
    static void Physics()
    {
        List<BoxCollider2D> boxes = new();
        foreach (GameObject o in Active().ToList())
        {
            Rigidbody2D body = o.GetComponent<Rigidbody2D>();
            if (body != null)
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                o.transform.position += new Vector3(body.velocity.x * Time.deltaTime, body.velocity.y * Time.deltaTime, 0);
            }
            boxes.AddRange(o.components.OfType<BoxCollider2D>());
        }
        HashSet<(BoxCollider2D, BoxCollider2D)> now = new();
        for (int i = 0; i < boxes.Count; i++)
        {
            for (int j = i + 1; j < boxes.Count; j++)
            {
                BoxCollider2D a = boxes[i], b = boxes[j];
                Vector3 p = a.transform.position, q = b.transform.position;
                if (Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2)
                {
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        a.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        b.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
        }
        touching = now;
    }

    internal static bool Step(Routine r)
    {
        if (!r.routine.MoveNext())
        {
            return false;
        }
        r.wait = r.routine.Current is WaitForSeconds w ? w.seconds : 0;
        return true;
    }
}

class Routine
{
    public MonoBehaviour owner;
    public IEnumerator routine;
    public float wait;
}

public class Object
{
    public string name;

    /// <summary>
    /// The cast makes destroying a component throw in this stub, unlike Unity, which accepts any
    /// Object here.
    /// </summary>
    public static void Destroy(Object obj)
    {
        Engine.destroyed.Add((GameObject)obj);
    }

    public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = Clone(original.gameObject);
        copy.name += "(Clone)";
        copy.transform.position = position;
        return copy.transform;
    }

    // Copies the object with its components' field values and its children.
    static GameObject Clone(GameObject original)
    {
        GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
        foreach (Component c in original.components)
        {
            // MemberwiseClone copies references, so lists held in a component's fields are shared
            // with the original and references to the original's own components still point at it,
            // unlike Unity, which copies serialized lists and remaps such references to the copy.
            Component k = (Component)c.MemberwiseClone();
            k.gameObject = copy;
            copy.components.Add(k);
        }
        copy.transform.localPosition = original.transform.localPosition;
        foreach (Transform child in original.transform.children)
        {
            Clone(child.gameObject).transform.SetParent(copy.transform);
        }
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf = true;
    public Transform transform = new();
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform.gameObject = this;
        Engine.roots.Add(transform);
    }

    public void SetActive(bool value)
    {
        // SetActive only sets the flag in this stub; Unity also calls OnEnable or OnDisable on the
        // object's scripts.
        activeSelf = value;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public static GameObject Find(string name)
    {
        return Engine.Active().FirstOrDefault(o => o.name == name);
    }

    // Calls the named method, private ones included, on each script of this object.
    internal void Send(string message, params object[] args)
    {
        foreach (MonoBehaviour s in components.OfType<MonoBehaviour>().ToArray())
        {
            s.Send(message, args);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform { get { return gameObject.transform; } }
    public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }
}

public class Transform : Component
{
    internal Transform parent;
    internal List<Transform> children = new();
    internal Vector3 localPosition;

    public Vector3 position
    {
        get { return parent == null ? localPosition : parent.position + localPosition; }
        set { localPosition = parent == null ? value : value - parent.position; }
    }

    public Transform GetChild(int index)
    {
        return children[index];
    }

    public void SetParent(Transform p)
    {
        Siblings().Remove(this);
        parent = p;
        Siblings().Add(this);
    }

    internal List<Transform> Siblings()
    {
        return parent == null ? Engine.roots : parent.children;
    }
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine)
    {
        Routine r = new Routine { owner = this, routine = routine };
        if (Engine.Step(r))
        {
            Engine.routines.Add(r);
        }
    }

    public void Invoke(string methodName, float time)
    {
        StartCoroutine(Later(methodName, time));
    }

    IEnumerator Later(string methodName, float time)
    {
        yield return new WaitForSeconds(time);
        Send(methodName);
    }

    internal void Send(string message, params object[] args)
    {
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public class Sprite : Object { }
public class AudioClip : Object { }

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class Camera : Component
{
    public float orthographicSize;
}

public class AudioSource : Component
{
    public float volume = 1;
    public AudioClip clip;
    public bool isPlaying;

    public void Play()
    {
        // Play only sets isPlaying, which never turns false here, unlike Unity, which plays the
        // clip and clears isPlaying when it ends.
        isPlaying = true;
    }
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
}

public class BoxCollider2D : Component
{
    public Vector2 size = new Vector2 { x = 1, y = 1 };
}

public class Collision2D
{
    public GameObject gameObject;
    public Transform transform { get { return gameObject.transform; } }
}

public static class LayerMask
{
    static List<string> layers = new() { "Default" };

    public static int NameToLayer(string layerName)
    {
        // Unknown layer names are added and given a new index in this stub, unlike Unity, which
        // returns -1 for them.
        if (!layers.Contains(layerName))
        {
            layers.Add(layerName);
        }
        return layers.IndexOf(layerName);
    }
}

public static class Time
{
    public static float deltaTime;
    public static float timeScale = 1;
}

public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Alpha1, Alpha2, Alpha3, Alpha4 }

public static class Input
{
    public static HashSet<KeyCode> keys = new();
    public static float horizontal;

    public static bool GetKeyDown(KeyCode key)
    {
        return keys.Contains(key);
    }

    public static float GetAxis(string axisName)
    {
        // The set value is returned at once with no smoothing, and any axis other than Horizontal
        // gives 0, unlike Unity's configured input axes.
        return axisName == "Horizontal" ? horizontal : 0;
    }
}

public static class Random
{
    static System.Random random = new();

    public static int Range(int min, int max)
    {
        return random.Next(min, max);
    }

    public static float Range(float min, float max)
    {
        return min + (float)random.NextDouble() * (max - min);
    }
}

public static class Screen
{
    public static int width = 600;
    public static int height = 800;
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

public static class Application
{
    public static string identifier = Assembly.GetEntryAssembly()?.GetName().Name;

    public static void Quit()
    {
        Engine.quit = true;
    }
}

public struct Vector2
{
    public float x, y;

    public static implicit operator Vector2(Vector3 v)
    {
        return new Vector2 { x = v.x, y = v.y };
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }
}

public struct Quaternion
{
    public static Quaternion identity;
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

public class TooltipAttribute : Attribute
{
    public TooltipAttribute(string tooltip) { }
}

public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }
