// Stand-in for the Unity engine's player loop: life cycle, frames, coroutines, Invoke, the await context, Instantiate, Destroy and the defaults a loaded scene gives serialized fields.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Scene
    {
        internal static List<GameObject> Objects = new List<GameObject>();
        public static bool Loading { get; private set; }
        static List<Object> toDestroy = new List<Object>();
        static List<Invocation> invokes = new List<Invocation>();
        static readonly FrameContext context = new FrameContext();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class Invocation { public MonoBehaviour target; public string method; public double at; public float repeat; }

        /// <summary>Runs posted continuations on the frame loop, so await resumes there.</summary>
        sealed class FrameContext : SynchronizationContext
        {
            public readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) { queue.Enqueue((d, state)); }
            public override void Send(SendOrPostCallback d, object state) { d(state); }
            public override SynchronizationContext CreateCopy() { return this; }
        }

        /// <summary>Starts an empty scene; objects created until EndLoad form the loaded scene.</summary>
        public static void BeginLoad()
        {
            foreach (var g in Objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            Objects = new List<GameObject>();
            MaterialUI.DialogManager.open.Clear();
            MaterialUI.ToastManager.Shown.Clear();
            toDestroy = new List<Object>();
            invokes = new List<Invocation>();
            while (context.queue.TryDequeue(out _)) { }
            Selectable.allSelectables.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
            UseContext();
            Loading = true;
        }

        public static void UseContext() { SynchronizationContext.SetSynchronizationContext(context); }

        /// <summary>Applies the serialized-field defaults, then wakes the active objects as a loaded scene does.</summary>
        public static void EndLoad()
        {
            ApplyDefaults();
            Loading = false;
            var behaviours = AllComponents().OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy).ToList();
            // Every Awake runs before any OnEnable here, while Unity pairs them per script and
            // calls each one's OnEnable right after its Awake.
            foreach (var b in behaviours) Awake(b);
            foreach (var b in behaviours) if (b.enabled) Enable(b);
        }

        internal static void Register(GameObject g) { Objects.Add(g); }

        /// <summary>Components in hierarchy order: roots in creation order, each followed by its children.</summary>
        public static IEnumerable<Component> AllComponents()
        {
            foreach (var g in Tree()) foreach (var c in g.components.ToList()) if (!c.destroyed) yield return c;
        }
        internal static IEnumerable<GameObject> Tree()
        {
            foreach (var root in Objects.Where(o => o.transform.parent is null && !o.destroyed).ToList())
                foreach (var g in Walk(root)) yield return g;
        }
        static IEnumerable<GameObject> Walk(GameObject g)
        {
            yield return g;
            foreach (var child in g.transform.children.ToList()) foreach (var d in Walk(child.gameObject)) yield return d;
        }

        internal static void ComponentAdded(Component c)
        {
            if (Loading || !(c is MonoBehaviour mb)) return;
            Defaults(c, false);
            if (c.gameObject.activeInHierarchy)
            {
                Awake(mb);
                if (mb.enabled) Enable(mb);
            }
        }

        internal static void ActivationChanged(GameObject g, bool active)
        {
            if (Loading) return;
            var list = new List<MonoBehaviour>();
            Collect(g, list);
            if (active)
            {
                foreach (var b in list) Awake(b);
                foreach (var b in list) if (b.enabled && b.gameObject.activeInHierarchy) Enable(b);
            }
            else foreach (var b in list) Disable(b);
        }
        static void Collect(GameObject g, List<MonoBehaviour> list)
        {
            list.AddRange(g.components.OfType<MonoBehaviour>().Where(c => !c.destroyed));
            foreach (var child in g.transform.children.ToList()) if (child.gameObject.activeSelf) Collect(child.gameObject, list);
        }

        static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }
        internal static void Enable(MonoBehaviour b)
        {
            if (b.enableCalled || !b.awoken) return;
            b.enableCalled = true;
            if (b is Selectable s && !Selectable.allSelectables.Contains(s)) Selectable.allSelectables.Add(s);
            Call(b, "OnEnable");
        }
        internal static void Disable(MonoBehaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            if (b is Selectable s) Selectable.allSelectables.Remove(s);
            StopCoroutines(b);
            Call(b, "OnDisable");
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            methods[(type, name)] = m;
            return m;
        }

        static object Call(MonoBehaviour b, string name)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        // ---------------------------------------------------------------- frames

        /// <summary>One frame: continuations, Start, Update, Invoke, coroutines, then the end-of-frame destroys.</summary>
        public static void Frame()
        {
            UseContext();
            Time.Advance();
            int n = context.queue.Count;
            for (int i = 0; i < n && context.queue.TryDequeue(out var item); i++)
            {
                try { item.Item1(item.Item2); }
                catch (Exception e) { Debug.LogException(e); }
            }
            var behaviours = AllComponents().OfType<MonoBehaviour>().Where(b => b.enabled && b.enableCalled && b.gameObject.activeInHierarchy).ToList();
            foreach (var b in behaviours)
            {
                if (b.started || b.destroyed) continue;
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
            }
            foreach (var b in behaviours) if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var inv in invokes.ToList())
            {
                if (inv.at > Time.timeAsDouble || !invokes.Contains(inv)) continue;
                if (inv.repeat < 0) invokes.Remove(inv); else inv.at += Math.Max(inv.repeat, 0.0001);
                if (inv.target.destroyed) { invokes.Remove(inv); continue; }
                var m = inv.target.GetType().GetMethod(inv.method, All, null, Type.EmptyTypes, null);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + inv.method + " couldn't be called."); continue; }
                try { m.Invoke(inv.target, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
            foreach (var c in AllComponents().OfType<MonoBehaviour>().SelectMany(b => b.routines).ToList()) Step(c, false);
            foreach (var c in AllComponents().OfType<MonoBehaviour>().SelectMany(b => b.routines).ToList()) Step(c, true);
            foreach (var b in AllComponents().OfType<MonoBehaviour>()) b.routines.RemoveAll(r => r.done);
            foreach (var o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();
        }

        // ---------------------------------------------------------------- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine();
            c.stack.Push(routine);
            c.lastFrame = Time.frameCount;
            Advance(c);
            if (!c.done) owner.routines.Add(c);
            return c;
        }

        static void Step(Coroutine c, bool endOfFrame)
        {
            // WaitForEndOfFrame resumes at the end of the frame it was yielded in; other waits resume in a later frame.
            if (c.done || (c.lastFrame == Time.frameCount && !endOfFrame) || (c.waitFor is WaitForEndOfFrame) != endOfFrame) return;
            bool ready;
            switch (c.waitFor)
            {
                case WaitForSeconds _: ready = Time.timeAsDouble >= c.resumeAt; break;
                case WWW w: ready = w.isDone; break;
                case Coroutine inner: ready = inner.done; break;
                default: ready = true; break;
            }
            if (!ready) return;
            c.lastFrame = Time.frameCount;
            Advance(c);
        }

        static void Advance(Coroutine c)
        {
            while (true)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; return; }
                    continue;
                }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFor = top.Current;
                if (c.waitFor is WaitForSeconds s) c.resumeAt = Time.timeAsDouble + s.seconds;
                return;
            }
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (var c in b.routines) c.done = true;
            b.routines.Clear();
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = b, method = method, at = Time.timeAsDouble + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour b, string method)
        {
            invokes.RemoveAll(i => i.target == b && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour b, string method)
        {
            return invokes.Any(i => i.target == b && i.method == method);
        }

        // ---------------------------------------------------------------- destroy and instantiate

        internal static void Destroy(Object o)
        {
            if (!(o is null) && !toDestroy.Contains(o)) toDestroy.Add(o);
        }
        /// <summary>
        /// No OnDestroy is called here, for whole objects or for single components, while Unity
        /// calls OnDestroy on each destroyed MonoBehaviour whose Awake has run.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) ActivationChanged(g, false);
                g.transform.SetParent(null);
                foreach (var d in Walk(g).ToList())
                {
                    d.destroyed = true;
                    foreach (var c in d.components) { c.destroyed = true; if (c is MonoBehaviour mb) { StopCoroutines(mb); CancelInvoke(mb, null); } }
                    Objects.Remove(d);
                }
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) { Disable(mb); StopCoroutines(mb); CancelInvoke(mb, null); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        /// <summary>Copies a hierarchy; references inside it point at the copies.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            var sourceRoot = original is Component oc ? oc.gameObject : original as GameObject;
            if (sourceRoot == null) return (Object)CopyObject(original);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = Loading;
            Loading = true;
            var copyRoot = CopyTree(sourceRoot, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
                else if (pair.Key is Transform t) CopyFields(t, (Transform)pair.Value, map);
            foreach (var c in map.Values.OfType<Component>()) c.defaulted = true;
            copyRoot.transform.SetParent(parent);
            Loading = wasLoading;
            if (!Loading && copyRoot.activeInHierarchy) ActivationChanged(copyRoot, true);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            // The copy keeps the source's name, while Unity's Instantiate adds "(Clone)" to the
            // name of the new root.
            var copy = new GameObject(src.name) { tag = src.tag, isClone = true, address = src.address };
            if (!src.activeSelf) copy.SetActive(false);
            map[src] = copy;
            map[src.transform] = copy.transform;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.go = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in src.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (t == typeof(Transform) && f.Name != nameof(Transform.localScale) && f.Name != nameof(Transform.position) && f.Name != nameof(Transform.localPosition))) continue;
                    // Every non-readonly field is copied, private and non-serialized ones
                    // included, while Unity's Instantiate copies only serialized fields, so the
                    // others keep what the new instance's initializers give them.
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is UnityEngine.Events.UnityEventBase e) return e.Copy(o => (Object)Remap(o, map));
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        static object CopyObject(object o)
        {
            var copy = Activator.CreateInstance(o.GetType(), true);
            for (var t = o.GetType(); t != null; t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly)) if (!f.IsInitOnly) f.SetValue(copy, f.GetValue(o));
            return copy;
        }

        // ---------------------------------------------------------------- serialized-field defaults

        /// <summary>Gives every component not yet done the values a loaded scene leaves in its serialized fields.</summary>
        public static void ApplyDefaults()
        {
            List<Component> pending;
            while ((pending = Objects.SelectMany(g => g.components).Where(c => !c.defaulted).ToList()).Count > 0)
                foreach (var c in pending) Defaults(c, true);
        }

        static void Defaults(Component c, bool sceneObjects)
        {
            c.defaulted = true;
            if (c.GetType().Assembly == typeof(Scene).Assembly) return;
            FillFields(c, c, sceneObjects, 0);
        }

        static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }

        static bool SerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");
        }

        static void FillFields(object target, Component owner, bool sceneObjects, int depth)
        {
            // Nesting stops after depth 7 here, while Unity's serializer goes down to 10 levels.
            if (depth > 7) return;
            var stop = target is Component ? typeof(MonoBehaviour) : typeof(object);
            for (var t = target.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly).Where(Serialized))
                {
                    var value = f.GetValue(target);
                    var ft = f.FieldType;
                    if (value == null) value = DefaultValue(ft, f.Name, owner, sceneObjects, depth);
                    if (value != null && SerializableClass(ft)) FillFields(value, owner, sceneObjects, depth + 1);
                    if (value != null) f.SetValue(target, value);
                }
        }

        static object DefaultValue(Type ft, string field, Component owner, bool sceneObjects, int depth)
        {
            if (ft == typeof(string)) return "";
            if (SerializableClass(ft)) return Activator.CreateInstance(ft, true);
            if (ft.IsArray)
            {
                var et = ft.GetElementType();
                bool engine = typeof(Object).IsAssignableFrom(et) && sceneObjects;
                // An array of engine objects gets five new elements, each a child object named
                // field[i], while in Unity an array that the scene never filled loads empty.
                var array = Array.CreateInstance(et, engine ? 5 : 0);
                for (int i = 0; i < array.Length; i++) array.SetValue(SceneObject(et, field + "[" + i + "]", owner, true), i);
                return array;
            }
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            // An unassigned object field gets an existing component beside the owner or a new
            // child object named after the field, while Unity leaves the field null unless the
            // scene file set it.
            if (typeof(Object).IsAssignableFrom(ft) && sceneObjects) return SceneObject(ft, field, owner, false);
            return null;
        }

        /// <summary>The object a scene would have put in a field: a child named after it, or a component already beside the owner.</summary>
        static Object SceneObject(Type type, string field, Component owner, bool element)
        {
            if (type.IsAbstract) return null;
            if (typeof(Component).IsAssignableFrom(type) && !element)
            {
                var existing = owner.gameObject.GetComponent(type);
                if (existing != null && !(existing is Transform)) return existing;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var g = new GameObject(field) { address = owner.GetType().Name + "." + field };
                g.transform.SetParent(owner.transform);
                if (type == typeof(GameObject)) { g.SetActive(false); return g; }
                if (type == typeof(Transform) || type == typeof(RectTransform)) return g.transform;
                return g.AddComponent(type);
            }
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = field;
            return o;
        }

        // ---------------------------------------------------------------- field access by name

        /// <summary>Reads a field by name, private ones included (as the scene file reaches them).</summary>
        public static T Get<T>(object target, string field) { return (T)FindField(target.GetType(), field).GetValue(target); }
        public static void Set(object target, string field, object value) { FindField(target.GetType(), field).SetValue(target, value); }
        internal static FieldInfo FindField(Type type, string field)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(field, All | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, field);
        }
    }
}
