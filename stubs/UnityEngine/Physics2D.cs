// Stand-in for the Unity engine (UnityEngine): 2D physics as axis-aligned boxes, gravity, push-out, contacts, raycast.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum ForceMode2D { Force, Impulse }

public class Rigidbody2D : Component
{
    internal Vector2 v;
    internal bool sleeping;
    /// <summary>
    /// Only mass (in AddForce) and gravityScale (in Step) affect motion here. Unity applies
    /// angularDrag, angularVelocity and fixedAngle to rotation, but this stub's step never reads
    /// them.
    /// </summary>
    public float mass = 1f, gravityScale = 1f, angularDrag = 0.05f, angularVelocity;
    public bool isKinematic, fixedAngle;

    public Vector2 velocity { get => v; set { v = value; sleeping = false; } }
    public Vector2 position
    {
        get => transform.position;
        set => transform.position = new Vector3(value.x, value.y, transform.position.z);
    }
    /// <summary>Force adds f/mass*fixedDeltaTime to the velocity, Impulse adds f/mass. No effect on kinematic bodies.</summary>
    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
    {
        if (isKinematic) return;
        sleeping = false;
        float m = mass > 0.0001f ? mass : 0.0001f;
        v += mode == ForceMode2D.Impulse ? force / m : force / m * Time.fixedDeltaTime;
    }
    public void Sleep() { sleeping = true; v = Vector2.zero; angularVelocity = 0; }
    public bool IsSleeping() => sleeping;
    public void WakeUp() => sleeping = false;
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
    public Vector2 offset;
    internal virtual Vector2 Size => Vector2.one;

    /// <summary>The Rigidbody2D on this object or the nearest parent.</summary>
    public Rigidbody2D attachedRigidbody
    {
        get
        {
            for (var t = transform; t != null; t = t.p) { var rb = t.go.GetComponent<Rigidbody2D>(); if (!(rb is null)) return rb; }
            return null;
        }
    }
    /// <summary>Position + offset, size; scale and rotation are ignored.</summary>
    public Bounds bounds
    {
        get
        {
            var p = transform.position;
            return new Bounds(new Vector3(p.x + offset.x, p.y + offset.y, p.z), new Vector3(Size.x, Size.y, 0));
        }
    }
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = Vector2.one;
    internal override Vector2 Size => size;
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
    /// <summary>
    /// The circle collides as its bounding square. With radius 0.5 that is a 1 by 1 box, whereas
    /// Unity tests the round shape.
    /// </summary>
    internal override Vector2 Size => new Vector2(radius * 2, radius * 2);
}

/// <summary>Treated as a unit box.</summary>
public class PolygonCollider2D : Collider2D { }

public class Collision2D
{
    public Collider2D collider { get; internal set; }
    public Collider2D otherCollider { get; internal set; }
    public Rigidbody2D rigidbody => collider.attachedRigidbody;
    /// <summary>The other body's object when the other collider has a Rigidbody2D, else the collider's.</summary>
    public GameObject gameObject { get { var rb = rigidbody; return rb is null ? collider.gameObject : rb.gameObject; } }
    public Transform transform => gameObject.transform;
}

public struct JointMotor2D
{
    public float motorSpeed, maxMotorTorque;
}

public class HingeJoint2D : Behaviour
{
    /// <summary>
    /// These values are only stored. No constraint or motor acts on any body here, unlike Unity's
    /// HingeJoint2D.
    /// </summary>
    public JointMotor2D motor { get; set; }
    public bool useMotor, useLimits;
}

public struct RaycastHit2D
{
    public Collider2D collider { get; internal set; }
    public Vector2 point { get; internal set; }
    public float distance { get; internal set; }
    public Transform transform => collider is null ? null : collider.transform;
    public Rigidbody2D rigidbody => collider is null ? null : collider.attachedRigidbody;
    public static implicit operator bool(RaycastHit2D hit) => !(hit.collider is null);
}

public static class Physics2D
{
    public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
    public const int DefaultRaycastLayers = ~(1 << 2);

    // Pairs in contact (lower instance id first) and whether the pair is a trigger contact.
    static Dictionary<(Collider2D, Collider2D), bool> contacts = new();
    internal static void Clear() => contacts.Clear();

    static List<Collider2D> Colliders()
    {
        var r = new List<Collider2D>();
        foreach (var go in World.objects)
        {
            if (!go.activeInHierarchy) continue;
            foreach (var c in go.comps) if (c is Collider2D col && col._enabled && !col.destroyed) r.Add(col);
        }
        return r;
    }

    static bool Overlap(Bounds a, Bounds b, Vector2 shift, bool touching)
    {
        float ax0 = a.min.x + shift.x, ax1 = a.max.x + shift.x, ay0 = a.min.y + shift.y, ay1 = a.max.y + shift.y;
        Vector3 b0 = b.min, b1 = b.max;
        const float e = 1e-4f; // touching edges count (with float slack)
        return touching
            ? ax0 <= b1.x + e && ax1 >= b0.x - e && ay0 <= b1.y + e && ay1 >= b0.y - e
            : ax0 < b1.x && ax1 > b0.x && ay0 < b1.y && ay1 > b0.y;
    }

    /// <summary>Nearest box hit by the ray on the mask's layers; a ray starting inside a box hits it at 0.</summary>
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
    {
        if (distance < 0) distance = float.PositiveInfinity;
        var d = direction.normalized;
        var best = new RaycastHit2D();
        float bestT = float.PositiveInfinity;
        foreach (var c in Colliders())
        {
            if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
            var b = c.bounds;
            float t0 = 0, t1 = distance;
            if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref t0, ref t1) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref t0, ref t1)) continue;
            if (t0 < bestT) { bestT = t0; best = new RaycastHit2D { collider = c, distance = t0, point = origin + d * t0 }; }
        }
        return best;
    }
    static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
    {
        if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
        float a = (min - o) / d, b = (max - o) / d;
        if (a > b) (a, b) = (b, a);
        t0 = Math.Max(t0, a);
        t1 = Math.Min(t1, b);
        return t0 <= t1;
    }

    static int Depth(Transform t) { int n = 0; for (; t.p != null; t = t.p) n++; return n; }

    /// <summary>One physics step: integrate dynamic bodies, push them out of static colliders, write
    /// positions top-down, then send contact messages.</summary>
    internal static void Step()
    {
        float dt = Time.fixedDeltaTime;
        var cols = Colliders();
        var rbs = new Rigidbody2D[cols.Count];
        for (int i = 0; i < cols.Count; i++) rbs[i] = cols[i].attachedRigidbody;

        var bodies = new List<Rigidbody2D>();
        foreach (var go in World.objects)
            if (go.activeInHierarchy)
                foreach (var c in go.comps)
                    if (c is Rigidbody2D rb && !rb.destroyed && !rb.isKinematic) bodies.Add(rb);

        // Sleeping bodies do not move but, like awake ones, keep their world position when a parent moves.
        var moves = new List<(Rigidbody2D rb, Vector3 pos)>();
        foreach (var rb in bodies)
        {
            if (rb.sleeping) { moves.Add((rb, rb.transform.position)); continue; }
            rb.v += gravity * rb.gravityScale * dt;
            var delta = rb.v * dt;
            bool rubbed = false;
            for (int i = 0; i < cols.Count; i++)
            {
                if (!ReferenceEquals(rbs[i], rb) || cols[i].isTrigger) continue;
                var own = cols[i].bounds;
                for (int j = 0; j < cols.Count; j++)
                {
                    // Only colliders with no Rigidbody2D block a body here. In Unity, dynamic
                    // bodies also collide with other dynamic and kinematic bodies, but here those
                    // pass through each other.
                    if (!(rbs[j] is null) || cols[j].isTrigger) continue;
                    var other = cols[j].bounds;
                    if (!Overlap(own, other, delta, false)) continue;
                    if (own.max.y <= other.min.y + 1e-4f)
                    {
                        // From below the collider is a ceiling: it stops the rise.
                        delta.y = other.min.y - own.max.y;
                        if (rb.v.y > 0) rb.v.y = 0;
                        continue;
                    }
                    // Any overlap that is not from below lifts the body onto the top of the
                    // collider, even a side hit. Unity separates shapes along the contact normal
                    // instead.
                    delta.y += other.max.y - (own.min.y + delta.y);
                    if (rb.v.y < 0) rb.v.y = 0;
                    // Sliding loses a fixed tenth of its x velocity in each step with ground
                    // contact. Unity takes friction from the physics materials instead.
                    if (!rubbed) { rb.v.x *= 0.9f; rubbed = true; }
                }
            }
            var p = rb.transform.position;
            moves.Add((rb, new Vector3(p.x + delta.x, p.y + delta.y, p.z)));
        }
        moves.Sort((a, b) => Depth(a.rb.transform).CompareTo(Depth(b.rb.transform)));
        foreach (var m in moves) m.rb.transform.position = m.pos;

        Contacts();
    }

    static void Contacts()
    {
        var cols = Colliders();
        int n = cols.Count;
        var rbs = new Rigidbody2D[n];
        var bs = new Bounds[n];
        for (int i = 0; i < n; i++) { rbs[i] = cols[i].attachedRigidbody; bs[i] = cols[i].bounds; }

        var now = new Dictionary<(Collider2D, Collider2D), bool>();
        var events = new List<(Collider2D a, Collider2D b, bool trigger, string phase)>();
        for (int i = 0; i < n; i++)
        {
            if (rbs[i] is null) continue;
            for (int j = 0; j < n; j++)
            {
                if (j == i || (!(rbs[j] is null) && j < i) || ReferenceEquals(rbs[i], rbs[j])) continue;
                if (!Overlap(bs[i], bs[j], Vector2.zero, true)) continue;
                var key = cols[i].id < cols[j].id ? (cols[i], cols[j]) : (cols[j], cols[i]);
                if (now.ContainsKey(key)) continue;
                bool was = contacts.TryGetValue(key, out var trig);
                if (!was) trig = cols[i].isTrigger || cols[j].isTrigger;
                now[key] = trig;
                events.Add((key.Item1, key.Item2, trig, was ? "Stay" : "Enter"));
            }
        }
        foreach (var kv in contacts)
            if (!now.ContainsKey(kv.Key)) events.Add((kv.Key.Item1, kv.Key.Item2, kv.Value, "Exit"));
        contacts = now;

        foreach (var (a, b, trig, phase) in events)
        {
            if (trig)
            {
                World.SendAll(a.gameObject, "OnTrigger" + phase + "2D", b);
                World.SendAll(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                World.SendAll(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = b, otherCollider = a });
                World.SendAll(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = a, otherCollider = b });
            }
        }
    }
}
