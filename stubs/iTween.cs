// Stand-in for the iTween tweening script: MoveTo/ScaleTo bring the world position / local scale axes named by "x", "y", "z" to their targets, linearly over "time" scaled seconds.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    bool scale;
    float? x, y, z;
    float time, elapsed;
    bool started;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false);

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, true);

    // A new tween replaces a running one of the same kind on the object; without a time it applies at once.
    static void Launch(GameObject target, Hashtable args, bool scale)
    {
        foreach (iTween running in target.GetComponents<iTween>())
            if (running.scale == scale) { running.enabled = false; Destroy(running); }
        float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 0f;
        iTween t = target.AddComponent<iTween>();
        t.scale = scale;
        t.time = time;
        t.x = Axis(args, "x");
        t.y = Axis(args, "y");
        t.z = Axis(args, "z");
        if (time <= 0f) t.Update();
    }

    static float? Axis(Hashtable a, string key) => a.ContainsKey(key) ? Convert.ToSingle(a[key]) : (float?)null;

    void Update()
    {
        if (!started)
        {
            started = true;
            from = scale ? transform.localScale : transform.position;
            to = new Vector3(x ?? from.x, y ?? from.y, z ?? from.z);
        }
        elapsed += Time.deltaTime;
        float k = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
        Vector3 v = from + (to - from) * k;
        if (scale) transform.localScale = v; else transform.position = v;
        if (k >= 1f) { enabled = false; Destroy(this); }
    }
}
