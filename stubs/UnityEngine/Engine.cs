// A plain stand-in for the Unity engine members that the scripts in src/ call; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>Clones the original's object; fields that pointed into it point into the clone, placed and awake.</summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        var source = original as GameObject ?? (original as Component).gameObject;
        var clone = new GameObject(source.name + "(Clone)") { layer = source.layer };
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [source] = clone };
        clone.components.Clear();
        foreach (var c in source.components)
            clone.components.Add((Component)(map[c] = c.MemberwiseClone()));
        foreach (var c in clone.components)
            for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Host.declared))
                    if (f.GetValue(c) is object value && map.TryGetValue(value, out var mapped))
                        f.SetValue(c, mapped);
        clone.transform = (Transform)map[source.transform];
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        Host.Awake(clone);
        return (T)map[original];
    }

    /// <summary>Removes the object at the end of the frame.</summary>
    public static void Destroy(Object obj) => Host.destroyed.Add(obj);
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; internal set; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.objects.Add(this);
    }

    /// <summary>An inactive object gets no messages and no physics; its coroutines and contacts end.</summary>
    public void SetActive(bool value)
    {
        activeSelf = value;
        if (value)
            return;
        Host.routines.RemoveAll(r => r.owner.gameObject == this);
        Host.contacts.RemoveWhere(c => c.Item1.gameObject == this || c.Item2.gameObject == this);
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour
{
    /// <summary>Runs the routine at once up to its first yield; the host runs the rest.</summary>
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            Host.routines.Add((this, routine));
    }
}

/// <summary>Waits in scaled time.</summary>
public class WaitForSeconds
{
    internal float left;
    public WaitForSeconds(float seconds) { left = seconds; }
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Quaternion rotation = Quaternion.identity;
    public Transform parent;
    public Vector3 up => rotation * Vector3.up;
    public Vector3 right => rotation * Vector3.right;
    public Transform Find(string childName) =>
        Host.objects.Select(o => o.transform).FirstOrDefault(t => t.parent == this && t.gameObject.name == childName);
}

public class SerializeField : Attribute { }

public class RequireComponent : Attribute
{
    public RequireComponent(Type type) { }
}

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max) { }
}

public static class Time
{
    public static float timeScale = 1;
    public static float deltaTime => Host.frameLength * timeScale;
}

public enum KeyCode { Space, Escape }

/// <summary>A keyboard whose state the host sets; a key is down for one frame.</summary>
public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<KeyCode> keysDown = new();
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public static class Application
{
    public static bool isQuitting { get; internal set; }
    public static void Quit() => isQuitting = true;
}

public class AudioClip : Object { }

public static class AudioListener
{
    public static bool pause;
}

/// <summary>There is no audio device: a played clip's name is recorded instead.</summary>
public static class AudioSource
{
    public static readonly List<string> played = new();

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
    {
        if (!AudioListener.pause)
            played.Add(clip?.name);
    }
}

/// <summary>Missing art: a sprite is a named blank placeholder.</summary>
public class Sprite : Object { }

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public Color color = new Color(1, 1, 1);
}

/// <summary>There is nothing to draw on.</summary>
public static class Gizmos
{
    public static Color color;
    public static void DrawLine(Vector3 from, Vector3 to) { }
}

public class ParticleSystem : Component
{
    MinMaxCurve lifetime;
    Color color;

    public MainModule main => new MainModule(this);

    public struct MainModule
    {
        readonly ParticleSystem system;
        internal MainModule(ParticleSystem system) { this.system = system; }
        public MinMaxCurve startLifetime { get => system.lifetime; set => system.lifetime = value; }
        public Color startColor { get => system.color; set => system.color = value; }
    }

    public struct MinMaxCurve
    {
        public float constantMax;
        public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constantMax = constant };
    }
}
