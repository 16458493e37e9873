// Stand-in for the Unity engine (UnityEngine): objects, components, the transform hierarchy and messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.All)] public sealed class NotConvertedAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Field)]
public sealed class RangeAttribute(float min, float max) : Attribute { public readonly float min = min, max = max; }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent(Type requiredComponent) : Attribute { public readonly Type m_Type0 = requiredComponent; }

public class Object
{
    static int counter;
    internal readonly int id = ++counter;
    internal bool destroyed;
    string _name = "";

    public virtual string name { get => _name; set => _name = value; }

    public static bool operator ==(Object a, Object b) => a is null ? b is null || b.destroyed : b is null ? a.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
    public override bool Equals(object o) => o is Object other ? this == other : (o == null && destroyed);
    public override int GetHashCode() => id;
    public override string ToString() => name + " (" + GetType().FullName + ")";

    public static void Destroy(Object obj) => World.Destroy(obj, 0f);
    public static void Destroy(Object obj, float t) => World.Destroy(obj, t);
    public static Object Instantiate(Object original) => World.Clone(original, null, null);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => World.Clone(original, position, rotation);
    internal Object CloneAsset() { var o = (Object)MemberwiseClone(); o.destroyed = false; o._name = _name + "(Clone)"; return o; }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
        var r = new List<T>();
        foreach (var go in World.objects)
            if (go.activeInHierarchy) { if (go is T g) r.Add(g); r.AddRange(go.GetComponents<T>()); }
        return r.ToArray();
    }
    /// <summary>
    /// The first match in creation order is returned, while Unity makes no promise about which
    /// match it returns.
    /// </summary>
    public static T FindObjectOfType<T>() where T : Object { var a = FindObjectsOfType<T>(); return a.Length > 0 ? a[0] : null; }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> comps = new();
    internal Transform tr;
    internal bool self = true;
    string _tag = "Untagged";

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) { this.name = name; comps.Add(tr = new Transform { go = this }); World.objects.Add(this); }

    public Transform transform => tr;
    public GameObject gameObject => this;
    /// <summary>
    /// Any tag string is stored here, and null becomes Untagged, unlike Unity, which throws when a
    /// tag is not defined in its tag manager.
    /// </summary>
    public string tag { get => _tag; set => _tag = value ?? "Untagged"; }
    public int layer { get; set; }
    public bool activeSelf => self;
    public bool activeInHierarchy
    {
        get { for (var t = tr; !(t is null); t = t.p) if (!t.go.self) return false; return !destroyed; }
    }
    public bool CompareTag(string t) => _tag == t;

    public void SetActive(bool value) { if (self != value) { self = value; World.SyncTree(this); } }

    public T GetComponent<T>() { foreach (var c in comps) if (!c.destroyed && c is T t) return t; return default; }
    public T[] GetComponents<T>() { var r = new List<T>(); Collect(this, r, true, false); return r.ToArray(); }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var r = new List<T>(); Collect(this, r, includeInactive, true); return r.ToArray(); }
    static void Collect<T>(GameObject g, List<T> r, bool inactive, bool deep)
    {
        if (!inactive && !g.activeInHierarchy) return;
        foreach (var c in g.comps) if (!c.destroyed && c is T t) r.Add(t);
        if (deep) foreach (var k in g.tr.kids) Collect(k.go, r, inactive, true);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    /// <summary>
    /// Asking for a Transform returns the existing one, swapping in a RectTransform if that was
    /// asked for; Unity instead returns null and logs an error when a second plain Transform is
    /// added.
    /// </summary>
    public Component AddComponent(Type type)
    {
        if (typeof(Transform).IsAssignableFrom(type))
        {
            if (type == typeof(RectTransform) && !(tr is RectTransform)) UseRectTransform();
            return tr;
        }
        foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
        {
            bool has = false;
            foreach (var c in comps) if (!c.destroyed && rc.m_Type0.IsInstanceOfType(c)) has = true;
            if (!has) AddComponent(rc.m_Type0);
        }
        var comp = (Component)Activator.CreateInstance(type, true);
        comp.go = this;
        comps.Add(comp);
        if (comp is MonoBehaviour mb) World.Sync(mb);
        return comp;
    }

    internal void UseRectTransform()
    {
        var old = tr;
        var rt = new RectTransform { go = this, p = old.p, lp = old.lp, ls = old.ls, le = old.le };
        rt.kids.AddRange(old.kids);
        foreach (var k in rt.kids) k.p = rt;
        if (old.p != null) old.p.kids[old.p.kids.IndexOf(old)] = rt;
        comps[comps.IndexOf(old)] = rt;
        old.kids.Clear();
        old.destroyed = true;
        tr = rt;
    }

    /// <summary>
    /// Only the object's own name is compared, so a path with slashes finds nothing here, whereas
    /// Unity's GameObject.Find also accepts hierarchy paths.
    /// </summary>
    public static GameObject Find(string name) => World.objects.Find(go => go.name == name && go.activeInHierarchy);
    public static GameObject FindWithTag(string tag) => World.objects.Find(go => go._tag == tag && go.activeInHierarchy);
}

public class Component : Object
{
    internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go?.tr;
    public override string name { get => go?.name; set => go.name = value; }
    public string tag { get => go.tag; set => go.tag = value; }
    public bool CompareTag(string t) => go.tag == t;
    public T GetComponent<T>() => go.GetComponent<T>();
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
}

public class Behaviour : Component
{
    internal bool _enabled = true;
    public bool enabled
    {
        get => _enabled;
        set { if (_enabled == value) return; _enabled = value; if (this is MonoBehaviour mb) World.Sync(mb); }
    }
}

public class MonoBehaviour : Behaviour
{
    [NonSerialized] internal bool awoken, started, on;

    public void Invoke(string methodName, float time) => World.AddTimer(this, methodName, time, -1f);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => World.AddTimer(this, methodName, time, repeatRate);
    public void CancelInvoke() => World.CancelTimers(this, null);
    public void CancelInvoke(string methodName) => World.CancelTimers(this, methodName);
    public static void print(object message) => Debug.Log(message);
}

public class Transform : Component, IEnumerable
{
    [NonSerialized] internal Transform p;
    [NonSerialized] internal readonly List<Transform> kids = new();
    internal Vector3 lp, le, ls = Vector3.one;

    public Vector3 localPosition { get => lp; set => lp = value; }
    /// <summary>
    /// World position is the sum of the ancestors' local positions; parent rotation and scale are
    /// ignored here, unlike Unity, where they transform the child's offset.
    /// </summary>
    public Vector3 position { get => p is null ? lp : p.position + lp; set => lp = p is null ? value : value - p.position; }
    public Vector3 localScale { get => ls; set => ls = value; }
    public Vector3 localEulerAngles { get => le; set => le = value; }
    /// <summary>
    /// Euler angles are simply added along the chain, which matches Unity only for rotations about
    /// one axis; Unity composes the rotations as quaternions.
    /// </summary>
    public Vector3 eulerAngles { get => p is null ? le : p.eulerAngles + le; set => le = p is null ? value : value - p.eulerAngles; }
    public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }
    public void Rotate(Vector3 eulers) => le += eulers;

    public Transform parent { get => p; set => SetParent(value); }
    public void SetParent(Transform newParent)
    {
        if (ReferenceEquals(newParent, p)) return;
        for (var t = newParent; t != null; t = t.p) if (ReferenceEquals(t, this)) return;
        var world = position;
        p?.kids.Remove(this);
        p = newParent;
        newParent?.kids.Add(this);
        position = world;
        World.SyncTree(go);
    }
    public Transform root => p is null ? this : p.root;
    public Transform GetChild(int index) => kids[index];
    public Transform FindChild(string path) => Find(path);
    public Transform Find(string path)
    {
        var t = this;
        foreach (var part in path.Split('/')) if ((t = t.kids.Find(k => k.go.name == part)) is null) return null;
        return t;
    }
    public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
}

/// <summary>
/// No anchors, pivot, rect or size members exist here, unlike Unity's RectTransform, and it places
/// its object as a plain Transform does.
/// </summary>
public class RectTransform : Transform { }

/// <summary>Registry of scene objects, message dispatch, timers, destroys and cloning.</summary>
internal static class World
{
    internal static readonly List<GameObject> objects = new();
    internal static bool holding;
    internal static double time;
    internal static int frame;
    const double Eps = 1e-5;

    // ---- messages ----
    static readonly Dictionary<(Type, string), (MethodInfo m, int n)> methods = new();
    internal static (MethodInfo m, int n) Method(Type t, string name)
    {
        if (methods.TryGetValue((t, name), out var r)) return r;
        for (var k = t; k != null && k != typeof(MonoBehaviour) && r.m == null; k = k.BaseType)
            foreach (var mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                int n = mi.GetParameters().Length;
                if (mi.Name == name && n <= 1 && !mi.IsGenericMethodDefinition) { r = (mi, n); break; }
            }
        methods[(t, name)] = r;
        return r;
    }
    internal static bool Has(MonoBehaviour b, string name) => Method(b.GetType(), name).m != null;
    internal static bool Send(MonoBehaviour b, string name, object arg = null)
    {
        var (m, n) = Method(b.GetType(), name);
        if (m == null) return false;
        try { m.Invoke(b, n == 1 ? new[] { arg } : null); }
        catch (Exception e) { Report(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e, b.GetType().Name + "." + name); }
        return true;
    }
    static void Report(Exception x, string where)
    {
        var st = x.StackTrace?.Split('\n')[0].Trim();
        Console.Out.WriteLine(x.GetType().Name + ": " + x.Message + " (" + where + (st != null ? "; " + st : "") + ")");
    }
    internal static void SendAll(GameObject go, string name, object arg)
    {
        if (go.destroyed || !go.activeInHierarchy) return;
        foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour b && !b.destroyed) Send(b, name, arg);
    }

    /// <summary>Brings one behaviour's Awake/OnEnable/OnDisable state in line with its object and flag.</summary>
    internal static void Sync(MonoBehaviour b)
    {
        if (holding || b.destroyed) return;
        if (b.go.activeInHierarchy && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
        bool want = !b.destroyed && b.go.activeInHierarchy && b._enabled;
        if (want && !b.on) { b.on = true; Send(b, "OnEnable"); }
        else if (!want && b.on) { b.on = false; Send(b, "OnDisable"); }
    }
    internal static void SyncTree(GameObject go)
    {
        if (holding) return;
        foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour b) Sync(b);
        foreach (var k in go.tr.kids.ToArray()) SyncTree(k.go);
    }

    internal static List<MonoBehaviour> Behaviours()
    {
        var r = new List<MonoBehaviour>();
        foreach (var go in objects) foreach (var c in go.comps) if (c is MonoBehaviour b) r.Add(b);
        return r;
    }
    /// <summary>Calls a message on every started, active and enabled behaviour, over a snapshot.</summary>
    internal static void Each(string name)
    {
        foreach (var b in Behaviours()) if (b.on && b.started && !b.destroyed && Has(b, name)) Send(b, name);
    }
    internal static void StartPass()
    {
        foreach (var b in Behaviours()) if (b.on && !b.started && !b.destroyed) { b.started = true; Send(b, "Start"); }
    }

    // ---- Invoke timers ----
    sealed class Timer { public MonoBehaviour b; public string name; public double due; public float rate; public bool dead; }
    static readonly List<Timer> timers = new();
    internal static void AddTimer(MonoBehaviour b, string name, float delay, float rate) { if (!b.destroyed) timers.Add(new Timer { b = b, name = name, due = time + delay, rate = rate }); }
    internal static void CancelTimers(MonoBehaviour b, string name) { foreach (var t in timers) if (t.b == b && (name == null || t.name == name)) t.dead = true; }
    internal static void RunTimers()
    {
        var due = timers.Where(t => !t.dead && t.due <= time + Eps).OrderBy(t => t.due).ToList();
        foreach (var t in due)
        {
            if (t.dead) continue;
            if (t.b.destroyed) { t.dead = true; continue; }
            if (t.rate > 0) t.due += t.rate; else t.dead = true;
            if (!Send(t.b, t.name)) Debug.LogError("Trying to Invoke method: " + t.b.GetType().Name + "." + t.name + " couldn't be called.");
        }
        timers.RemoveAll(t => t.dead);
    }

    // ---- Destroy ----
    static readonly List<(Object obj, double due)> destroys = new();
    internal static void Destroy(Object o, float delay) { if (o) destroys.Add((o, time + delay)); }
    internal static void RunDestroys()
    {
        var due = destroys.FindAll(d => d.due <= time + Eps);
        destroys.RemoveAll(d => d.due <= time + Eps);
        foreach (var (o, _) in due)
        {
            if (o.destroyed) continue;
            if (o is GameObject go) Kill(go);
            else if (o is Component c) KillComponent(c);
            else o.destroyed = true;
        }
        objects.RemoveAll(g => g.destroyed);
    }
    /// <summary>
    /// No OnDestroy message is sent to removed behaviours here, in KillComponent or in Clear,
    /// unlike Unity, which calls OnDestroy on each destroyed behaviour that had been awoken.
    /// </summary>
    static void Kill(GameObject go)
    {
        Disable(go);
        go.tr.p?.kids.Remove(go.tr);
        go.tr.p = null;
        Mark(go);
    }
    static void Disable(GameObject go)
    {
        foreach (var c in go.comps.ToArray()) Off(c);
        foreach (var k in go.tr.kids.ToArray()) Disable(k.go);
    }
    static void Off(Component c) { if (c is MonoBehaviour b && b.on && !b.destroyed) { b.on = false; Send(b, "OnDisable"); } }
    static void Mark(GameObject go)
    {
        go.destroyed = true;
        foreach (var c in go.comps) { c.destroyed = true; if (c is MonoBehaviour b) CancelTimers(b, null); }
        foreach (var k in go.tr.kids) Mark(k.go);
    }
    static void KillComponent(Component c)
    {
        if (c is Transform) return;
        Off(c);
        if (c is MonoBehaviour b) CancelTimers(b, null);
        c.destroyed = true;
        c.go.comps.Remove(c);
    }

    /// <summary>Scene unload: OnDisable on everything enabled, then every object is dropped.</summary>
    internal static void Clear()
    {
        foreach (var b in Behaviours()) Off(b);
        foreach (var go in objects) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
        objects.Clear(); timers.Clear(); destroys.Clear();
        time = 0; frame = 0;
    }

    // ---- Instantiate ----
    internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
    {
        if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
        var src = original as GameObject ?? (original as Component)?.go;
        if (src == null) return original.CloneAsset();
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        bool hold = holding;
        holding = true;
        GameObject root;
        try
        {
            root = CloneObject(src, null, map);
            foreach (var kv in map) if (kv.Key is Component sc) CopyFields(sc, (Component)kv.Value, map);
            root.name = src.name + "(Clone)";
            root.tr.position = position ?? src.tr.position;
            root.tr.eulerAngles = rotation.HasValue ? rotation.Value.eulerAngles : src.tr.eulerAngles;
        }
        finally { holding = hold; }
        SyncTree(root);
        return map[original];
    }
    static GameObject CloneObject(GameObject s, Transform parent, Dictionary<Object, Object> map)
    {
        var g = new GameObject(s.name) { self = s.self, tag = s.tag, layer = s.layer };
        if (s.tr is RectTransform) g.UseRectTransform();
        map[s] = g;
        map[s.tr] = g.tr;
        g.tr.p = parent;
        parent?.kids.Add(g.tr);
        foreach (var c in s.comps)
            if (!(c is Transform) && !c.destroyed) { var n = (Component)Activator.CreateInstance(c.GetType(), true); n.go = g; g.comps.Add(n); map[c] = n; }
        foreach (var k in s.tr.kids) CloneObject(k.go, g.tr, map);
        return g;
    }
    static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
    {
        // Every instance field is copied, public or private, skipping only those marked
        // NonSerialized; Unity copies only serialized fields (public ones and those with
        // SerializeField), so private fields without it keep their initial values in a Unity clone
        // but not here.
        for (var t = s.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(d, Remap(f.GetValue(s), f.GetValue(d), map));
    }
    /// <summary>References into the cloned hierarchy point at the clones; arrays and lists are copied; other
    /// reference types keep the clone's own initial value when it has one.</summary>
    static object Remap(object v, object own, Dictionary<Object, Object> map)
    {
        switch (v)
        {
            case null: return null;
            case Object o: return map.TryGetValue(o, out var n) ? n : o;
            case string _: return v;
            case Array a:
                var na = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < na.Length; i++) na.SetValue(Remap(a.GetValue(i), null, map), i);
                return na;
            case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) nl.Add(Remap(e, null, map));
                return nl;
        }
        if (v.GetType().IsValueType) return v;
        // Any other class instance is not copied: the clone keeps the object its own initializer
        // made, or else shares the original's, whereas Unity deep-copies fields of Serializable
        // classes.
        return own ?? v;
    }
}
