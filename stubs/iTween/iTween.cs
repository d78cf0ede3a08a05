// Stand-in for iTween (Pixelplacement): each tween is an iTween component on the object, advanced in its own Update by Time.deltaTime.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these five ease types exist. An easetype string naming any other real iTween ease fails
    /// Enum.TryParse in Launch and leaves easeOutExpo.
    /// </summary>
    public enum EaseType { easeInSine, easeOutSine, easeInOutSine, easeOutExpo, linear }
    public enum LoopType { none, loop, pingPong }

    static readonly List<iTween> all = new List<iTween>();

    string type, method;           // type: move, scale, rotate, value; method: to, from, by
    Dictionary<string, object> args;
    float time = 1f, delay, delayLeft, elapsed, speed;
    EaseType ease = EaseType.easeOutExpo;
    LoopType loop;
    bool isLocal, running, reverse, stopped;
    Vector3[] points;              // the path from start to end (move/scale/rotate)
    float[] lengths;
    Vector3 fromEnd;               // the end of a From tween (the value before the jump)
    float from, to;                // ValueTo

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", "from"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", "from"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", "by"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in all.ToArray()) if (t.gameObject == target) t.Kill();
    }

    static void Launch(GameObject target, Hashtable h, string type, string method)
    {
        all.RemoveAll(x => x == null || x.gameObject == null);
        Dictionary<string, object> a = new Dictionary<string, object>();
        foreach (DictionaryEntry e in h)
        {
            object v = e.Value;
            if (v is int || v is double || v is long) v = Convert.ToSingle(v);
            a[e.Key.ToString().ToLowerInvariant()] = v;
        }
        iTween t = target.AddComponent<iTween>();
        all.Add(t);
        t.type = type;
        t.method = method;
        t.args = a;
        t.time = F(a, "time", 1f);
        t.speed = F(a, "speed", 0f);
        t.delay = t.delayLeft = F(a, "delay", 0f);
        t.isLocal = a.ContainsKey("islocal") && (bool)a["islocal"];
        object o;
        if (a.TryGetValue("easetype", out o))
        {
            if (o is EaseType) t.ease = (EaseType)o;
            else { EaseType e; if (Enum.TryParse(o.ToString(), true, out e)) t.ease = e; }
        }
        if (a.TryGetValue("looptype", out o)) Enum.TryParse(o.ToString(), true, out t.loop);
        if (method == "from")
        {
            t.fromEnd = t.Get();
            t.Set(t.Target(t.fromEnd));
        }
    }

    static float F(Dictionary<string, object> a, string key, float def)
    {
        object v;
        return a.TryGetValue(key, out v) && v is float ? (float)v : def;
    }

    void Kill()
    {
        stopped = true;
        all.Remove(this);
        Destroy(this);
    }

    Vector3 Get()
    {
        if (type == "move") return isLocal ? transform.localPosition : transform.position;
        if (type == "scale") return transform.localScale;
        return isLocal || method == "by" ? transform.localEulerAngles : transform.eulerAngles;
    }

    void Set(Vector3 v)
    {
        if (type == "move") { if (isLocal) transform.localPosition = v; else transform.position = v; }
        else if (type == "scale") transform.localScale = v;
        else if (isLocal || method == "by") transform.localEulerAngles = v;
        else transform.eulerAngles = v;
    }

    // The value named by position/scale and x/y/z, starting from v.
    Vector3 Target(Vector3 v)
    {
        object o;
        if (args.TryGetValue(type == "move" ? "position" : "scale", out o) && o is Vector3) v = (Vector3)o;
        v.x = F(args, "x", v.x);
        v.y = F(args, "y", v.y);
        v.z = F(args, "z", v.z);
        return v;
    }

    void Begin()
    {
        running = true;
        foreach (iTween t in all.ToArray())
            if (t != this && t.running && t.gameObject == gameObject && t.type == type && t.method == method && type != "value") t.Kill();
        float distance;
        if (type == "value")
        {
            // Only numeric from and to values count, read through F, and anything else gives 0.
            // Real iTween's ValueTo also tweens Vector3, Color and other types.
            from = F(args, "from", 0f);
            to = F(args, "to", 0f);
            distance = Math.Abs(to - from);
        }
        else
        {
            Vector3 start = Get();
            object o;
            if (method == "from") points = new[] { start, fromEnd };
            else if (method == "by") points = new[] { start, start + new Vector3(F(args, "x", 0f), F(args, "y", 0f), F(args, "z", 0f)) * 360f };
            else if (type == "move" && args.TryGetValue("path", out o) && o is Vector3[])
            {
                List<Vector3> p = new List<Vector3> { start };
                p.AddRange((Vector3[])o);
                points = p.ToArray();
            }
            else if (type == "rotate")
            {
                Vector3 e = Target(start);
                points = new[] { start, start + new Vector3(Turn(start.x, e.x), Turn(start.y, e.y), Turn(start.z, e.z)) };
            }
            else points = new[] { start, Target(start) };
            lengths = new float[points.Length];
            for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            distance = lengths[points.Length - 1];
        }
        if (args.ContainsKey("speed")) time = speed > 0f ? distance / speed : 0f;
    }

    static float Turn(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    void Update()
    {
        if (stopped) return;
        if (delayLeft > 0f)
        {
            delayLeft -= Time.deltaTime;
            if (delayLeft > 0f) return;
        }
        if (!running) Begin();
        elapsed += Time.deltaTime;
        float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(Ease(reverse ? 1f - p : p));
        if (p < 1f) return;
        if (loop == LoopType.none)
        {
            Kill();
            // The message is sent with a null argument. An oncompleteparams entry, which real
            // iTween passes along, is ignored.
            Send("oncomplete", null);
            return;
        }
        elapsed = 0f;
        delayLeft = delay;
        if (loop == LoopType.pingPong) reverse = !reverse;
    }

    void Apply(float e)
    {
        if (type == "value")
        {
            Send("onupdate", from + (to - from) * e);
            return;
        }
        float d = e * lengths[lengths.Length - 1];
        int i = 1;
        while (i < lengths.Length - 1 && lengths[i] < d) i++;
        float seg = lengths[i] - lengths[i - 1];
        float f = seg > 0f ? (d - lengths[i - 1]) / seg : 1f;
        Set(points[i - 1] + (points[i] - points[i - 1]) * f);
        // Move, scale and rotate tweens send onupdate with null, ignoring onupdateparams, which
        // real iTween passes.
        if (args.ContainsKey("onupdate")) Send("onupdate", null);
    }

    void Send(string key, object value)
    {
        object name, target;
        if (!args.TryGetValue(key, out name) || name == null) return;
        GameObject go = args.TryGetValue(key + "target", out target) && target is GameObject ? (GameObject)target : gameObject;
        if (go != null) go.SendMessage(name.ToString(), value);
    }

    float Ease(float t)
    {
        if (ease == EaseType.linear) return t;
        string n = ease.ToString();
        Func<float, float> f;
        if (n.EndsWith("Sine")) f = x => 1f - Mathf.Cos(x * Mathf.PI / 2f);
        else f = x => x <= 0f ? 0f : Mathf.Pow(2f, 10f * (x - 1f));
        if (n.StartsWith("easeInOut")) return t < 0.5f ? f(2f * t) / 2f : 1f - f(2f - 2f * t) / 2f;
        if (n.StartsWith("easeOut")) return 1f - f(1f - t);
        return f(t);
    }
}
