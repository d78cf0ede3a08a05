// Stand-in for Unity's player loop: object registry, lifecycle messages, frame order, destroys, copies and scenes.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// These are all the lifecycle messages the engine sends by itself: there is no OnEnable or
        /// OnDisable, which Unity sends whenever a behaviour or its object is enabled or disabled.
        /// </summary>
        internal const int Awake = 0, Start = 1, Update = 2, LateUpdate = 3, FixedUpdate = 4, OnDestroy = 5, OnApplicationQuit = 6;
        static readonly string[] msgNames = { "Awake", "Start", "Update", "LateUpdate", "FixedUpdate", "OnDestroy", "OnApplicationQuit" };
        const double Eps = 1e-5;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour b, string name, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object o, double due)> destroys = new List<(Object, double)>();
        static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        internal static int BuildDepth, AssetDepth, FrameCount;
        internal static double Clock;
        static double fixedAccum;
        static bool dirty;

        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<string> Loaded = new List<string>();
        static string pendingScene;

        // ---- reflection caches ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, MethodInfo[]> msgs = new Dictionary<Type, MethodInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                foreach (MethodInfo mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1) { m = mi; break; }
            methods[(t, name)] = m;
            return m;
        }

        internal static MethodInfo[] MsgsOf(Type t)
        {
            if (msgs.TryGetValue(t, out MethodInfo[] a)) return a;
            a = new MethodInfo[msgNames.Length];
            for (int i = 0; i < a.Length; i++) a[i] = FindMethod(t, msgNames[i]);
            msgs[t] = a;
            return a;
        }

        internal static void Report(Exception e)
        {
            Console.WriteLine("ERROR: " + e.GetType().Name + ": " + e.Message);
            string st = e.StackTrace;
            if (!string.IsNullOrEmpty(st)) Console.WriteLine(st.Split('\n')[0].TrimEnd());
        }

        internal static void Call(MethodInfo m, object target, object[] args = null)
        {
            try { m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Report(e); }
        }

        static void Send(MonoBehaviour b, int msg)
        {
            MethodInfo m = b.Msgs[msg];
            if (m != null) Call(m, b);
        }

        internal static void SendTo(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args = new[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
            }
            Call(m, b, args);
        }

        // ---- creation and Awake ----
        internal static void Register(GameObject g)
        {
            if (AssetDepth > 0) g.IsAsset = true;
            else Objects.Add(g);
        }

        internal static void AddBehaviour(MonoBehaviour b)
        {
            if (b.gameObject.IsAsset) return;
            Behaviours.Add(b);
            if (BuildDepth > 0) pendingAwake.Add(b);
            else if (b.gameObject.activeInHierarchy) DoAwake(b);
        }

        static void DoAwake(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, Awake);
        }

        internal static void EndBuild()
        {
            if (--BuildDepth > 0) return;
            while (pendingAwake.Count > 0)
            {
                List<MonoBehaviour> list = pendingAwake;
                pendingAwake = new List<MonoBehaviour>();
                foreach (MonoBehaviour b in list)
                    if (!b.IsDestroyed && !b.awoken && b.gameObject.activeInHierarchy) DoAwake(b);
            }
        }

        // Called when g may have become active in hierarchy (SetActive(true), reparenting).
        internal static void Activated(GameObject g)
        {
            if (!g.IsLive || !g.activeInHierarchy) return;
            foreach (Component c in g.comps.ToArray())
                if (c is MonoBehaviour b && !b.awoken && !b.IsDestroyed)
                {
                    if (BuildDepth > 0) pendingAwake.Add(b);
                    else DoAwake(b);
                }
            foreach (Transform t in g.transform.kids.ToArray())
                if (t.gameObject.activeSelf) Activated(t.gameObject);
        }

        // After SetActive or reparenting: awakes what became active, drops what went inactive.
        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (!was && now) Activated(g);
            else if (was && !now) Deactivated();
        }

        // Coroutines of objects no longer active in hierarchy are dropped, as in Unity.
        internal static void Deactivated()
        {
            foreach (Coroutine c in Coroutines)
                if (!c.done && !c.owner.gameObject.activeInHierarchy) c.done = true;
        }

        // ---- coroutines and Invoke ----
        internal static void Step(Coroutine c)
        {
            while (true)
            {
                IEnumerator e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Report(ex); c.done = true; return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; return; }
                    continue;
                }
                object y = e.Current;
                c.resumeFrame = FrameCount + 1;
                c.resumeTime = 0;
                c.waitFor = null;
                // Only WaitForSeconds, a Coroutine and an IEnumerator are handled; any other
                // yielded value just waits for the next frame's coroutine pass, whereas Unity
                // gives its other yield instructions their own timing.
                if (y is WaitForSeconds w) c.resumeTime = Clock + w.seconds;
                else if (y is Coroutine other) c.waitFor = other;
                else if (y is IEnumerator sub) { c.stack.Push(sub); continue; }
                return;
            }
        }

        internal static void AddInvoke(MonoBehaviour b, string name, float t) => invokes.Add((b, name, Clock + t));

        // ---- destroy ----
        internal static void Destroy(Object o, float t)
        {
            if (o is null || o.IsDestroyed) return;
            destroys.Add((o, t > 0 ? Clock + t : double.MinValue));
        }

        static void Collect(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (Transform k in g.transform.kids) Collect(k.gameObject, all);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.IsDestroyed) return;
            dirty = true;
            if (o is GameObject g)
            {
                List<GameObject> all = new List<GameObject>();
                Collect(g, all);
                foreach (GameObject x in all)
                    foreach (Component c in x.comps.ToArray())
                        if (c is MonoBehaviour b && b.awoken && !b.IsDestroyed) Send(b, OnDestroy);
                foreach (GameObject x in all)
                {
                    x.IsDestroyed = true;
                    foreach (Component c in x.comps) c.IsDestroyed = true;
                }
                Transform p = g.transform.par;
                if (p is not null) p.kids.Remove(g.transform);
            }
            else if (o is Component c)
            {
                // A Transform is skipped silently here; Unity refuses to destroy one and logs an
                // error.
                if (c is Transform) return;
                if (c is MonoBehaviour b && b.awoken) Send(b, OnDestroy);
                c.IsDestroyed = true;
                c.gameObject.comps.Remove(c);
            }
            else o.IsDestroyed = true;
        }

        static void RunDestroys()
        {
            bool any = true;
            while (any)
            {
                any = false;
                for (int i = 0; i < destroys.Count; i++)
                    if (destroys[i].due <= Clock + Eps)
                    {
                        Object o = destroys[i].o;
                        destroys.RemoveAt(i--);
                        DestroyNow(o);
                        any = true;
                    }
            }
        }

        static void Compact()
        {
            if (!dirty) return;
            dirty = false;
            Objects.RemoveAll(g => g.IsDestroyed);
            Behaviours.RemoveAll(b => b.IsDestroyed);
        }

        // ---- the frame ----
        static void Pass(int msg)
        {
            int n = Behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour b = Behaviours[i];
                if (b.Msgs[msg] == null || b.IsDestroyed || !b.enabled || !b.started || !b.gameObject.activeInHierarchy) continue;
                Send(b, msg);
            }
        }

        internal static void Frame()
        {
            float dt = Time.deltaTime;
            FrameCount++;
            Clock += dt;

            for (int i = 0; i < Behaviours.Count; i++)
            {
                MonoBehaviour b = Behaviours[i];
                if (b.started || !b.awoken || b.IsDestroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Send(b, Start);
            }

            fixedAccum += dt;
            while (fixedAccum >= Time.fixedDeltaTime - Eps)
            {
                fixedAccum -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Pass(FixedUpdate);
                try { Physics.Step(Time.fixedDeltaTime); }
                catch (Exception e) { Report(e); }
                Time.inFixed = false;
            }

            Pass(Update);

            int cn = Coroutines.Count;
            for (int i = 0; i < cn; i++)
            {
                Coroutine c = Coroutines[i];
                if (c.done) continue;
                if (c.owner.IsDestroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (FrameCount >= c.resumeFrame && Clock + Eps >= c.resumeTime && (c.waitFor == null || c.waitFor.done)) Step(c);
            }
            Coroutines.RemoveAll(c => c.done);

            List<(MonoBehaviour b, string name, double due)> due = null;
            for (int i = 0; i < invokes.Count; i++)
                if (invokes[i].due <= Clock + Eps)
                {
                    (due ??= new List<(MonoBehaviour, string, double)>()).Add(invokes[i]);
                    invokes.RemoveAt(i--);
                }
            if (due != null)
                foreach ((MonoBehaviour b, string name, double _) in due)
                    if (!b.IsDestroyed) SendTo(b, name, null);

            Pass(LateUpdate);
            RunDestroys();
            Compact();

            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadSingleNow(s);
            }
        }

        internal static void Quit()
        {
            // Only OnApplicationQuit is sent; Unity also tears the loaded scenes down, sending
            // OnDisable and OnDestroy.
            foreach (MonoBehaviour b in Behaviours.ToArray())
                if (!b.IsDestroyed && b.awoken) Send(b, OnApplicationQuit);
            PlayerPrefs.Save();
        }

        // ---- scenes ----
        internal static void LoadScene(string name, bool additive)
        {
            if (name == null || !Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (!additive) { pendingScene = name; return; }
            Loaded.Add(name);
            Build(name);
        }

        internal static void LoadSingleNow(string name)
        {
            foreach (GameObject g in Objects.ToArray())
                if (!g.IsDestroyed && g.transform.par is null && !g.Ddol) DestroyNow(g);
            Compact();
            Loaded.Clear();
            Loaded.Add(name);
            Build(name);
        }

        static void Build(string name)
        {
            BuildDepth++;
            try { Scenes[name](); }
            catch (Exception e) { Report(e); }
            finally { EndBuild(); }
        }

        // ---- Instantiate ----
        internal static Object Clone(Object src, bool place, Vector3 pos, Quaternion rot)
        {
            if (src is null || src.IsDestroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject g = src as GameObject ?? (src as Component)?.gameObject;
            if (g is null)
            {
                Object o = src.ShallowCopy();
                o.name = src.name + "(Clone)";
                return o;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> pairs = new List<Component>();
            BuildDepth++;
            GameObject root;
            try
            {
                root = CopyTree(g, null, map, pairs);
                root.name = g.name + "(Clone)";
                if (place) { root.transform.localPosition = pos; root.transform.localRotation = rot; }
                for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
            }
            finally { EndBuild(); }
            return src is GameObject ? root : map[src];
        }

        static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
        {
            GameObject d = s.transform is RectTransform ? new GameObject(s.name, typeof(RectTransform)) : new GameObject(s.name);
            d.activeSelfRaw = s.activeSelfRaw;
            d.layer = s.layer;
            d.tag = s.tag;
            map[s] = d;
            map[s.transform] = d.transform;
            d.transform.CopyLocal(s.transform);
            if (parent is not null) { d.transform.par = parent; parent.kids.Add(d.transform); }
            foreach (Component c in s.comps.ToArray())
            {
                if (c is Transform || c.IsDestroyed) continue;
                Component n = d.AddComponent(c.GetType());
                map[c] = n;
                pairs.Add(c);
                pairs.Add(n);
            }
            foreach (Transform k in s.transform.kids.ToArray()) CopyTree(k.gameObject, d.transform, map, pairs);
            return d;
        }

        static FieldInfo[] FieldsOf(Type t)
        {
            if (fields.TryGetValue(t, out FieldInfo[] a)) return a;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component) && k != typeof(Object) && k != typeof(object); k = k.BaseType)
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0) list.Add(f);
            return fields[t] = list.ToArray();
        }

        static void CopyFields(object s, object d, Dictionary<Object, Object> map)
        {
            if (s is Behaviour sb) ((Behaviour)d).en = sb.en;
            foreach (FieldInfo f in FieldsOf(s.GetType())) f.SetValue(d, Remap(f.GetValue(s), map));
        }

        // UnityEvents and the game's [Serializable] classes are copied as values, as Unity's serializer does.
        static bool ByValue(Type t)
        {
            for (Type k = t; k != null; k = k.BaseType) if (k.Namespace == "UnityEngine.Events") return true;
            return (t.Attributes & TypeAttributes.Serializable) != 0 && !(t.Namespace ?? "").StartsWith("System");
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate) return v;
            if (v is Array a && a.Rank == 1)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v) n.Add(Remap(x, map));
                return n;
            }
            if (ByValue(t))
            {
                object n = RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, map);
                return n;
            }
            // Any other reference, such as a Dictionary or a class not marked Serializable, stays
            // shared by original and clone; Unity's serializer does not carry such fields over.
            return v;
        }
    }
}
