// Stand-in for UnityEngine's Collider family, Collision and PhysicMaterial (world AABBs only).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial material;

        public Collider() { Physics.colliders.Add(this); }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 HalfSize(Vector3 s) => Abs(s) * 0.5f;
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        internal static float MaxAbs(float a, float b) => Math.Max(Math.Abs(a), Math.Abs(b));

        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Vector3 c = LocalCenter, s = Vector3.one;
            Quaternion q = Quaternion.identity;
            for (; t != null; t = t.par)
            {
                Vector3 ls = t.localScale;
                Quaternion lr = t.localRotation;
                c = t.localPosition + lr * Vector3.Scale(ls, c);
                q = lr * q;
                s = Vector3.Scale(s, ls);
            }
            Vector3 h = HalfSize(s);
            // A rotated box is widened to the axis-aligned box around it, so contacts can register
            // in its empty corners where Unity's rotated collider would not touch.
            if (q.x != 0f || q.y != 0f || q.z != 0f)
            {
                float x = q.x, y = q.y, z = q.z, w = q.w;
                float m00 = Math.Abs(1f - 2f * (y * y + z * z)), m01 = Math.Abs(2f * (x * y - w * z)), m02 = Math.Abs(2f * (x * z + w * y));
                float m10 = Math.Abs(2f * (x * y + w * z)), m11 = Math.Abs(1f - 2f * (x * x + z * z)), m12 = Math.Abs(2f * (y * z - w * x));
                float m20 = Math.Abs(2f * (x * z - w * y)), m21 = Math.Abs(2f * (y * z + w * x)), m22 = Math.Abs(1f - 2f * (x * x + y * y));
                h = new Vector3(m00 * h.x + m01 * h.y + m02 * h.z, m10 * h.x + m11 * h.y + m12 * h.z, m20 * h.x + m21 * h.y + m22 * h.z);
            }
            min = c - h;
            max = c + h;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 HalfSize(Vector3 s) => Abs(Vector3.Scale(size, s)) * 0.5f;
    }

    /// <summary>
    /// Also handled here as its bounding cube, so objects can touch at the cube's corners where a
    /// Unity sphere would miss them.
    /// </summary>
    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 HalfSize(Vector3 s)
        {
            float r = Math.Abs(radius) * Math.Max(MaxAbs(s.x, s.y), Math.Abs(s.z));
            return new Vector3(r, r, r);
        }
    }

    // Treated as its bounding box.
    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 HalfSize(Vector3 s)
        {
            int d = direction;
            float r = Math.Abs(radius) * (d == 0 ? MaxAbs(s.y, s.z) : d == 1 ? MaxAbs(s.x, s.z) : MaxAbs(s.x, s.y));
            Vector3 h = new Vector3(r, r, r);
            h[d] = Math.Max(r, Math.Abs(height * s[d]) * 0.5f);
            return h;
        }
    }

    public class Collision
    {
        internal Collider c;
        internal Rigidbody rb;
        public GameObject gameObject => rb != null ? rb.gameObject : c.gameObject;
    }

    public enum PhysicMaterialCombine { Average = 0, Multiply = 1, Minimum = 2, Maximum = 3 }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f;
        public float staticFriction = 0.6f;
        public float bounciness;
        public PhysicMaterialCombine frictionCombine = PhysicMaterialCombine.Average;
        public PhysicMaterialCombine bounceCombine = PhysicMaterialCombine.Average;
        public PhysicMaterial(string name) { this.name = name; }

        static int Rank(PhysicMaterialCombine c) =>
            c == PhysicMaterialCombine.Average ? 0 : c == PhysicMaterialCombine.Minimum ? 1 : c == PhysicMaterialCombine.Multiply ? 2 : 3;

        internal static float Bounce(PhysicMaterial a, PhysicMaterial b)
        {
            float x = a != null ? a.bounciness : 0f, y = b != null ? b.bounciness : 0f;
            PhysicMaterialCombine ca = a != null ? a.bounceCombine : PhysicMaterialCombine.Average;
            PhysicMaterialCombine cb = b != null ? b.bounceCombine : PhysicMaterialCombine.Average;
            switch (Rank(ca) >= Rank(cb) ? ca : cb)
            {
                case PhysicMaterialCombine.Minimum: return Math.Min(x, y);
                case PhysicMaterialCombine.Multiply: return x * y;
                case PhysicMaterialCombine.Maximum: return Math.Max(x, y);
                default: return (x + y) * 0.5f;
            }
        }
    }
}
