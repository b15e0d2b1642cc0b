// A plain stand-in for the Unity engine members that the scripts in src/ call; not the engine.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine;

public struct LayerMask
{
    static string[] names;
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };

    /// <summary>Reads the layer names from the project's layer settings; -1 for an unknown name.</summary>
    public static int NameToLayer(string layerName)
    {
        names ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
            .SkipWhile(line => line.Trim() != "layers:").Skip(1)
            .TakeWhile(line => line.TrimStart().StartsWith("-"))
            .Select(line => line.Trim().TrimStart('-').Trim()).ToArray();
        return Array.IndexOf(names, layerName);
    }
}

public enum ForceMode2D { Force, Impulse }

/// <summary>Mass 1; moved by its velocity each physics step, with no gravity and no contact solving.</summary>
public class Rigidbody2D : Component
{
    public Vector2 velocity;

    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * (mode == ForceMode2D.Impulse ? 1 : Host.frameLength);
}

public struct Bounds
{
    public Vector3 center, size;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    public Vector3 min => center - size * 0.5f;
    public Vector3 max => center + size * 0.5f;
}

public abstract class Collider2D : Component
{
    public bool isTrigger;
    public abstract Bounds bounds { get; }
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);
    public override Bounds bounds =>
        new Bounds(transform.position, new Vector3(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y), 0));
}

public class Collision2D
{
    public Collider2D collider;
}

public struct RaycastHit2D
{
    public Collider2D collider;
}

public static class Physics2D
{
    /// <summary>The nearest active collider in the mask (by default all but Ignore Raycast) that the segment meets.</summary>
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = ~(1 << 2))
    {
        float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y), nearest = float.MaxValue;
        var hit = new RaycastHit2D();
        foreach (var c in Host.Live<Collider2D>())
        {
            Bounds b = c.bounds;
            var (enter, leave) = Slab(origin.x, direction.x / length, b.min.x, b.max.x, 0, distance);
            (enter, leave) = Slab(origin.y, direction.y / length, b.min.y, b.max.y, enter, leave);
            if ((layerMask & 1 << c.gameObject.layer) != 0 && enter <= leave && enter < nearest)
                (nearest, hit.collider) = (enter, c);
        }
        return hit;
    }

    /// <summary>Narrows the ray's stretch from enter to leave to where it lies between low and high on one axis.</summary>
    static (float, float) Slab(float from, float step, float low, float high, float enter, float leave)
    {
        if (step == 0)
            return from < low || from > high ? (1, 0) : (enter, leave);
        float t1 = (low - from) / step, t2 = (high - from) / step;
        return (Math.Max(enter, Math.Min(t1, t2)), Math.Min(leave, Math.Max(t1, t2)));
    }
}
