// Stand-in for UnityEngine's Physics: AABB contacts, simple impulses, ray and sphere casts.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();

        const float Margin = 0.01f, BounceThreshold = 2f, SleepSpeed2 = 0.0025f;
        const int SleepSteps = 25, MaxSubsteps = 8;

        class Body
        {
            public Rigidbody rb;
            public bool dyn;
            public readonly List<Entry> entries = new List<Entry>();
            public bool Moving => dyn && !rb.sleeping;
            public void Move(Vector3 d)
            {
                rb.transform.position += d;
                foreach (Entry e in entries) { e.min += d; e.max += d; }
            }
        }

        class Entry
        {
            public Collider c;
            public Body body;
            public Vector3 min, max;
            public bool trigger, isNew;
            public int index;
            public bool Active => body != null && (!body.dyn || !body.rb.sleeping);
            public bool Dyn => body != null && body.dyn;
            public Vector3 Vel => Dyn ? body.rb.v : Vector3.zero;
        }

        struct Pair : IEquatable<Pair>
        {
            public Collider a, b;
            public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
            public bool Equals(Pair o) => (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
            public override int GetHashCode() => RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
        }

        struct Contact { public Entry a, b; public bool trigger; }
        static float subH;

        static HashSet<Pair> prev = new HashSet<Pair>(), cur = new HashSet<Pair>();
        static HashSet<Collider> lastLive = new HashSet<Collider>(ReferenceEqualityComparer.Instance);
        static HashSet<Collider> nowLive = new HashSet<Collider>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<Collider, Entry> live = new Dictionary<Collider, Entry>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<Rigidbody, Body> bodyMap = new Dictionary<Rigidbody, Body>(ReferenceEqualityComparer.Instance);
        static readonly List<Body> bodyList = new List<Body>();
        static readonly List<Entry> sorted = new List<Entry>();
        static readonly List<Contact> events = new List<Contact>();

        internal static bool IsLive(Component c) => !c.IsDestroyed && c.gameObject.IsLive && c.gameObject.activeInHierarchy;

        internal static void Step(float dt)
        {
            colliders.RemoveAll(c => c.IsDestroyed);
            bodies.RemoveAll(r => r.IsDestroyed);
            bodyMap.Clear();
            bodyList.Clear();
            bool any = false;
            foreach (Rigidbody rb in bodies)
            {
                if (!IsLive(rb)) continue;
                if (rb.isKinematic) { any = true; continue; }
                if (rb.sleeping) continue;
                rb.Integrate(dt, gravity);
                GetBody(rb);
                any = true;
            }

            var order = new List<Collider>();
            var fresh = new List<Collider>();
            bool newTrigger = false;
            nowLive.Clear();
            foreach (Collider c in colliders)
            {
                if (!c.enabled || !IsLive(c)) continue;
                nowLive.Add(c);
                order.Add(c);
                if (!lastLive.Contains(c)) { fresh.Add(c); newTrigger |= c.isTrigger; }
            }
            (lastLive, nowLive) = (nowLive, lastLive);

            cur.Clear();
            if (!any && !newTrigger)
            {
                foreach (Pair p in prev) if (lastLive.Contains(p.a) && lastLive.Contains(p.b)) cur.Add(p);
                (prev, cur) = (cur, prev);
                return;
            }

            live.Clear();
            sorted.Clear();
            foreach (Collider c in order)
            {
                Entry e = new Entry { c = c, trigger = c.isTrigger, index = sorted.Count };
                c.WorldBox(out e.min, out e.max);
                Rigidbody rb = c.attachedRigidbody;
                if (rb != null) { e.body = GetBody(rb); e.body.entries.Add(e); }
                live[c] = e;
                sorted.Add(e);
            }
            foreach (Collider c in fresh) live[c].isNew = true;
            sorted.Sort((p, q) => p.min.x != q.min.x ? p.min.x.CompareTo(q.min.x) : p.index.CompareTo(q.index));

            // Substeps so that a fast body cannot pass through something it would reach this step.
            int n = 1;
            foreach (Body b in bodyList)
            {
                if (!b.Moving || b.entries.Count == 0) continue;
                Vector3 step = b.rb.v * dt, lo = b.entries[0].min, hi = b.entries[0].max;
                int nb = 1;
                foreach (Entry e in b.entries)
                {
                    Vector3 s = e.max - e.min;
                    float size = Math.Max(Math.Min(s.x, Math.Min(s.y, s.z)) * 0.5f, 0.01f);
                    nb = Math.Max(nb, Math.Min(MaxSubsteps, (int)Math.Ceiling(step.magnitude / size)));
                    lo = Vector3.Min(lo, e.min);
                    hi = Vector3.Max(hi, e.max);
                }
                if (nb <= n) continue;
                lo = Vector3.Min(lo, lo + step);
                hi = Vector3.Max(hi, hi + step);
                foreach (Entry e in sorted)
                {
                    if (e.body == b || e.min.x > hi.x || e.max.x < lo.x || e.min.y > hi.y || e.max.y < lo.y || e.min.z > hi.z || e.max.z < lo.z) continue;
                    n = nb;
                    break;
                }
            }

            events.Clear();
            float h = subH = dt / n;
            for (int s = 0; s < n; s++)
            {
                foreach (Body b in bodyList) if (b.Moving) b.Move(b.rb.v * h);
                for (int i = 1; i < sorted.Count; i++)
                {
                    Entry e = sorted[i];
                    int j = i - 1;
                    while (j >= 0 && sorted[j].min.x > e.min.x) { sorted[j + 1] = sorted[j]; j--; }
                    sorted[j + 1] = e;
                }
                for (int i = 0; i < sorted.Count; i++)
                {
                    Entry a = sorted[i];
                    for (int j = i + 1; j < sorted.Count; j++)
                    {
                        Entry b = sorted[j];
                        if (b.min.x > a.max.x + Margin) break;
                        Check(a, b);
                    }
                }
            }

            foreach (Pair p in prev)
            {
                if (cur.Contains(p) || !live.TryGetValue(p.a, out Entry ea) || !live.TryGetValue(p.b, out Entry eb)) continue;
                if (!ea.Active && !eb.Active) cur.Add(p);
            }
            (prev, cur) = (cur, prev);

            foreach (Body b in bodyList)
            {
                if (!b.Moving) continue;
                if (b.rb.v.sqrMagnitude < SleepSpeed2) { if (++b.rb.still >= SleepSteps) b.rb.Sleep(); }
                else b.rb.still = 0;
            }

            // Only Enter messages are sent here, while Unity also sends Stay and Exit messages for
            // touching and separating pairs.
            foreach (Contact ev in events.ToArray())
            {
                if (ev.trigger)
                {
                    Send(ev.a, "OnTriggerEnter", ev.b.c);
                    Send(ev.b, "OnTriggerEnter", ev.a.c);
                }
                else
                {
                    // Each Collision here gets only the other collider and its Rigidbody, while
                    // Unity's Collision also carries contact points and relative velocity.
                    Send(ev.a, "OnCollisionEnter", new Collision { c = ev.b.c, rb = ev.b.body?.rb });
                    Send(ev.b, "OnCollisionEnter", new Collision { c = ev.a.c, rb = ev.a.body?.rb });
                }
            }
        }

        static Body GetBody(Rigidbody rb)
        {
            if (!bodyMap.TryGetValue(rb, out Body b))
            {
                b = new Body { rb = rb, dyn = !rb.isKinematic };
                bodyMap[rb] = b;
                bodyList.Add(b);
            }
            return b;
        }

        static void Send(Entry e, string msg, object arg)
        {
            GameObject go = e.c.gameObject;
            if (IsLive(e.c)) go.SendMessage(msg, arg);
            if (e.body != null && e.body.rb.gameObject != go && IsLive(e.body.rb)) e.body.rb.gameObject.SendMessage(msg, arg);
        }

        static void Check(Entry a, Entry b)
        {
            if (a.body != null && a.body == b.body) return;
            bool trig = a.trigger || b.trigger;
            // A trigger that has just become live is checked even when neither collider has a
            // Rigidbody, so two bodyless colliders can raise OnTriggerEnter here, while Unity
            // sends trigger messages only when at least one of the pair has a Rigidbody.
            if (!a.Active && !b.Active && !(trig && (a.isNew || b.isNew))) return;
            if (!trig && !a.Dyn && !b.Dyn) return;
            float ox = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
            float oy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
            float oz = Math.Min(a.max.z, b.max.z) - Math.Max(a.min.z, b.min.z);
            var key = new Pair(a.c, b.c);
            if (ox > 0f && oy > 0f && oz > 0f)
            {
                if (!trig) Resolve(a, b, ox, oy, oz);
                Touch(key, a, b, trig);
            }
            else if (ox > -Margin && oy > -Margin && oz > -Margin && prev.Contains(key)) Touch(key, a, b, trig);
        }

        static void Touch(Pair key, Entry a, Entry b, bool trig)
        {
            if (cur.Add(key) && !prev.Contains(key)) events.Add(new Contact { a = a, b = b, trigger = trig });
        }

        static void Resolve(Entry a, Entry b, float ox, float oy, float oz)
        {
            Body A = a.Dyn ? a.body : null, B = b.Dyn ? b.body : null;
            float ia = A != null ? A.rb.InvMass : 0f, ib = B != null ? B.rb.InvMass : 0f, sum = ia + ib;
            if (sum <= 0f) return;
            if (A != null) A.rb.WakeUp();
            if (B != null) B.rb.WakeUp();

            Vector3 ca = (a.min + a.max) * 0.5f, cb = (b.min + b.max) * 0.5f, n;
            float pen;
            // The normal is the face crossed this substep (the axis entered last while closing in), so a fast ball
            // grazing a pin hits its face rather than sliding past its side; else the axis of least overlap.
            Vector3 o = new Vector3(ox, oy, oz), rv = a.Vel - b.Vel;
            int axis = ox <= oy && ox <= oz ? 0 : oy <= oz ? 1 : 2;
            float late = float.MaxValue;
            for (int i = 0; i < 3; i++)
                if (rv[i] * (cb[i] - ca[i]) > 0f && o[i] <= Math.Abs(rv[i]) * subH + Margin && o[i] / Math.Abs(rv[i]) < late) { late = o[i] / Math.Abs(rv[i]); axis = i; }
            pen = o[axis];
            n = Vector3.zero;
            n[axis] = ca[axis] >= cb[axis] ? 1f : -1f;
            if (A != null) A.Move(n * (pen * ia / sum));
            if (B != null) B.Move(n * (-pen * ib / sum));

            Vector3 va = a.Vel, vb = b.Vel;
            float vn = Vector3.Dot(va - vb, n);
            if (vn >= 0f) return;
            float bounce = PhysicMaterial.Bounce(a.c.material, b.c.material);
            if (A != null && B != null)
            {
                // The hit body takes a share of the hitter's velocity; the hitter keeps the rest.
                Vector3 j = (va - vb) * ((1f + Math.Max(0.2f, bounce)) / sum);
                A.rb.v = va - j * ia;
                B.rb.v = vb + j * ib;
            }
            else
            {
                float j = -(1f + (-vn > BounceThreshold ? bounce : 0f)) * vn / sum;
                if (A != null) A.rb.v = va + n * (j * ia);
                if (B != null) B.rb.v = vb - n * (j * ib);
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => Cast(ray.origin, ray.direction, 0f, out hitInfo, maxDistance, layerMask);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => Cast(origin, direction, radius, out hitInfo, maxDistance, layerMask);

        // A ray against the live collider boxes grown by radius; a box holding the origin is skipped.
        static bool Cast(Vector3 o, Vector3 dir, float r, out RaycastHit hit, float maxDistance, int mask)
        {
            hit = default(RaycastHit);
            Vector3 d = dir.normalized;
            if (d.sqrMagnitude == 0f) return false;
            float best = maxDistance;
            bool found = false;
            Vector3 grow = new Vector3(r, r, r);
            foreach (Collider c in colliders)
            {
                if (!c.enabled || !IsLive(c) || ((mask >> c.gameObject.layer) & 1) == 0) continue;
                c.WorldBox(out Vector3 min, out Vector3 max);
                min -= grow;
                max += grow;
                if (o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y && o.z >= min.z && o.z <= max.z) continue;
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
                Vector3 nrm = Vector3.zero;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(d[i]) < 1e-12f) { miss = o[i] < min[i] || o[i] > max[i]; continue; }
                    float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tmin) { tmin = t1; nrm = Vector3.zero; nrm[i] = d[i] > 0f ? -1f : 1f; }
                    tmax = Math.Min(tmax, t2);
                    miss = tmin > tmax;
                }
                if (miss || tmin < 0f || tmin > best) continue;
                if (found && tmin == best) continue;
                best = tmin;
                found = true;
                hit = new RaycastHit { distance = tmin, point = o + d * tmin - nrm * r, normal = nrm, collider = c };
            }
            return found;
        }
    }
}
