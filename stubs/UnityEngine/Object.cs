// Stand-in for UnityEngine's Object: Unity null, Instantiate, Destroy, DontDestroyOnLoad.
namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool IsDestroyed;

        public virtual string name { get => objName; set => objName = value; }

        public static implicit operator bool(Object o) => o is not null && !o.IsDestroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (a is null) return b is null || b.IsDestroyed;
            if (b is null) return a.IsDestroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static Object Instantiate(Object original) => Engine.Clone(original, false, default, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, false, default, default);

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        /// <summary>
        /// Unity warns when given an object that is not a root and keeps only root objects, while
        /// this climbs to the root and marks it without a message.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g is null) return;
            Transform t = g.transform;
            while (t.par is not null) t = t.par;
            t.gameObject.Ddol = true;
        }
    }
}
