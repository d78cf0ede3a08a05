// Stand-in for UnityEngine's GameObject (plain, no engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        Transform tr;
        internal bool activeSelfRaw = true;
        internal bool IsAsset, Ddol;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tr = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            tr.go = this;
            comps.Add(tr);
            Engine.Register(this);
            foreach (Type t in components) AddComponent(t);
        }

        internal bool IsLive => !IsDestroyed && !IsAsset;
        public Transform transform => tr;
        public GameObject gameObject => this;
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted here; Unity throws for a tag not defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => activeSelfRaw;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = tr; t is not null; t = t.par) if (!t.go.activeSelfRaw) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfRaw == value) return;
            bool was = activeInHierarchy;
            activeSelfRaw = value;
            if (!IsLive) return;
            Engine.ActiveChanged(this, was);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (c is T t && !c.IsDestroyed) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return tr;
            if (type == typeof(RectTransform)) return MakeRect();
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour b) Engine.AddBehaviour(b);
            return c;
        }

        // Unity swaps the Transform for a RectTransform when one is added.
        RectTransform MakeRect()
        {
            if (tr is RectTransform rt) return rt;
            RectTransform r = new RectTransform();
            r.go = this;
            r.CopyLocal(tr);
            r.par = tr.par;
            if (r.par is not null) r.par.kids[r.par.kids.IndexOf(tr)] = r;
            foreach (Transform k in tr.kids) { k.par = r; r.kids.Add(k); }
            tr.IsDestroyed = true;
            comps[0] = tr = r;
            return r;
        }

        /// <summary>
        /// A method no behaviour has is skipped silently; Unity's default options log a
        /// missing-receiver error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            for (int i = 0; i < comps.Count; i++)
                if (comps[i] is MonoBehaviour b && !b.IsDestroyed) Engine.SendTo(b, methodName, value);
        }

        /// <summary>
        /// Matches the whole name only; Unity's Find also accepts a slash-separated hierarchy path.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.Objects)
                if (!g.IsDestroyed && g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }
}
