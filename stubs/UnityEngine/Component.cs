// Stand-in for UnityEngine's Component and Behaviour.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set { if (go is not null) go.name = value; } }
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool en = true;
        /// <summary>
        /// Sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get => en; set => en = value; }
    }
}
