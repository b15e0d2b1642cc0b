// The host's part of the plain Unity stand-in: what the engine does with a scene each frame; not the engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Host
{
    /// <summary>One frame's length, and the fixed physics step, in seconds.</summary>
    public const float frameLength = 0.02f;
    internal const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    public static readonly List<GameObject> objects = new();
    internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new();
    internal static readonly List<Object> destroyed = new();
    static readonly HashSet<Behaviour> awoken = new(), started = new();
    internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new();

    /// <summary>Adds a component with its serialized fields as a scene holds them: name, value, name, value...</summary>
    public static T Add<T>(GameObject gameObject, params object[] fieldsAndValues) where T : Component, new()
    {
        var component = gameObject.AddComponent<T>();
        for (int i = 0; i < fieldsAndValues.Length; i += 2)
        {
            var name = (string)fieldsAndValues[i];
            FieldInfo field = null;
            for (var t = typeof(T); field == null; t = t.BaseType ?? throw new System.MissingFieldException(name))
                field = t.GetField(name, declared);
            field.SetValue(component, fieldsAndValues[i + 1]);
        }
        return component;
    }

    /// <summary>Empties the scene and resets the stand-in's state for a new run.</summary>
    public static void Clear()
    {
        objects.Clear();
        routines.Clear();
        destroyed.Clear();
        awoken.Clear();
        started.Clear();
        contacts.Clear();
        Time.timeScale = 1;
        Input.axes.Clear();
        Input.keysDown.Clear();
        AudioSource.played.Clear();
        AudioListener.pause = false;
        SceneManagement.SceneManager.requestedIndex = null;
        Application.isQuitting = false;
    }

    /// <summary>Awake and Start where due, FixedUpdate and physics unless paused, Update, coroutines, destroys.</summary>
    public static void Frame()
    {
        Each("Awake", awoken);
        Each("Start", started);
        if (Time.timeScale > 0)
        {
            Each("FixedUpdate");
            Step();
        }
        Each("Update");
        foreach (var r in routines.ToList())
        {
            if (!routines.Contains(r))
                continue;
            if (r.routine.Current is WaitForSeconds wait && (wait.left -= Time.deltaTime) > 0)
                continue;
            if (!r.routine.MoveNext())
                routines.Remove(r);
        }
        foreach (var o in destroyed)
        {
            if (o is GameObject g)
            {
                g.SetActive(false);
                objects.Remove(g);
            }
            else if (o is Component c)
                c.gameObject.components.Remove(c);
        }
        destroyed.Clear();
        Input.keysDown.Clear();
    }

    internal static void Awake(GameObject gameObject)
    {
        foreach (var b in gameObject.components.OfType<Behaviour>().ToList())
            if (awoken.Add(b))
                Send(b, "Awake");
    }

    internal static List<T> Live<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

    /// <summary>Sends the message to each behaviour of an active object; with a set, only to those it adds.</summary>
    static void Each(string message, HashSet<Behaviour> once = null)
    {
        foreach (var b in Live<Behaviour>())
            if (b.gameObject.activeSelf && (once == null || once.Add(b)))
                Send(b, message);
    }

    /// <summary>Bodies move by their velocity; overlaps where one side has a body are told to both sides.
    /// An object that goes inactive leaves its contacts at once, untold.</summary>
    static void Step()
    {
        foreach (var body in Live<Rigidbody2D>())
            body.transform.position += (Vector3)(body.velocity * frameLength);
        var colliders = Live<Collider2D>();
        var seen = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                Bounds p = a.bounds, q = b.bounds;
                if (a.gameObject == b.gameObject || !a.gameObject.activeSelf || !b.gameObject.activeSelf
                    || a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null
                    || p.min.x >= q.max.x || q.min.x >= p.max.x || p.min.y >= q.max.y || q.min.y >= p.max.y)
                    continue;
                seen.Add((a, b));
                bool entering = contacts.Add((a, b));
                if (a.isTrigger || b.isTrigger)
                    Tell(a, b, entering ? "OnTriggerEnter2D" : "OnTriggerStay2D");
                else if (entering)
                    Tell(a, b, "OnCollisionEnter2D");
            }
        foreach (var (a, b) in contacts.Except(seen).ToList())
        {
            contacts.Remove((a, b));
            if (a.isTrigger || b.isTrigger)
                Tell(a, b, "OnTriggerExit2D");
        }
    }

    static void Tell(Collider2D a, Collider2D b, string message)
    {
        foreach (var (self, other) in new[] { (a, b), (b, a) })
            foreach (var behaviour in self.gameObject.components.OfType<Behaviour>().ToList())
                Send(behaviour, message, message == "OnCollisionEnter2D" ? new Collision2D { collider = other } : other);
    }

    /// <summary>Calls the message by name, private ones included, on an active object.</summary>
    static void Send(Behaviour behaviour, string message, object argument = null)
    {
        for (var t = behaviour.GetType(); t != typeof(Behaviour) && behaviour.gameObject.activeSelf; t = t.BaseType)
        {
            var method = t.GetMethod(message, declared);
            if (method == null)
                continue;
            method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
            return;
        }
    }
}
