// Stand-in for the iTween tweening library: only Hash and MoveTo on y, as Generic_Push uses them.
using System;
using System.Collections;
using UnityEngine;

/// <summary>A tween on one object: moves it to the hashed "y" over "time" seconds, then sends "oncomplete".</summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInSine, easeOutSine, easeInOutSine, easeOutExpo }

    Hashtable args;
    bool begun;
    float from, to, duration, elapsed;
    bool local;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        // An odd trailing argument is dropped here, whereas iTween's Hash logs an error and
        // returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    /// <summary>A new move replaces any tween still running on the target.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        foreach (var old in target.GetComponents<iTween>()) { old.enabled = false; Destroy(old); }
        target.AddComponent<iTween>().args = args;
    }

    void Update()
    {
        if (!begun)
        {
            begun = true;
            local = args["islocal"] is bool b && b;
            duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
            ease = args["easetype"] is EaseType e ? e : args["easetype"] is string s && Enum.TryParse(s, out EaseType p) ? p : EaseType.easeOutExpo;
            from = local ? transform.localPosition.y : transform.position.y;
            // Only "y" is read: iTween's MoveTo also moves on "x", "z" and "position" and waits
            // for "delay", all of which this stub ignores.
            to = args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : from;
        }
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
        float y = from + (to - from) * Ease(t);
        if (local) { var v = transform.localPosition; v.y = y; transform.localPosition = v; }
        else { var v = transform.position; v.y = y; transform.position = v; }
        if (t < 1) return;
        enabled = false;
        Destroy(this);
        if (args["oncomplete"] is string method)
            (args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(method);
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2 - t);
            case EaseType.easeInOutQuad: return t < .5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
            case EaseType.easeInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
            case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
            case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1);
            default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
        }
    }
}
