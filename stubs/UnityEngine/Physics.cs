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
    public float mass = 1;

    public void AddForce(Vector2 force, ForceMode2D mode) =>
        velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Host.frameLength) / mass);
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
    /// <summary>
    /// The nearest active collider on a layer of the mask that the segment meets; one that the
    /// segment starts inside counts at distance 0. The default mask is every layer but Ignore Raycast.
    /// </summary>
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = ~(1 << 2))
    {
        float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
        float[] from = { origin.x, origin.y }, step = { direction.x / length, direction.y / length };
        var hit = new RaycastHit2D();
        float nearest = float.MaxValue;
        foreach (var c in Host.Live<Collider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
        {
            Bounds b = c.bounds;
            float[] low = { b.min.x, b.min.y }, high = { b.max.x, b.max.y };
            float enter = 0, leave = distance;
            for (int axis = 0; axis < 2 && enter <= leave; axis++)
            {
                if (step[axis] == 0)
                {
                    if (from[axis] < low[axis] || from[axis] > high[axis])
                        enter = float.MaxValue;
                    continue;
                }
                float t1 = (low[axis] - from[axis]) / step[axis], t2 = (high[axis] - from[axis]) / step[axis];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            if (enter <= leave && enter < nearest)
            {
                nearest = enter;
                hit.collider = c;
            }
        }
        return hit;
    }
}
