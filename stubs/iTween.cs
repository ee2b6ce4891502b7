// Stand-in for the iTween tweening plug-in: MoveTo, RotateTo, ScaleTo, ShakeRotation and Stop, run as a component on
// the tweened object. A tween eases over its time (scaled, or unscaled with ignoretimescale), sends its oncomplete
// message to the object at the end, and replaces a running tween of the same kind.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeOutBounce }
    public enum LoopType { pingPong }

    string kind;
    Hashtable args;
    float duration, elapsed;
    bool local, unscaled, pingPong, backwards, stopped;
    Vector3 fromVector, toVector;
    Quaternion fromRotation, toRotation;
    EaseType? ease;

    static object Arg(Hashtable args, string key) { return args.ContainsKey(key) ? args[key] : null; }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (iTween running in target.GetComponents<iTween>())
            if (running.kind == kind) running.Finish();
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        t.duration = Convert.ToSingle(Arg(args, "time") ?? 1f);
        t.local = Arg(args, "islocal") is bool l && l;
        t.unscaled = Arg(args, "ignoretimescale") is bool u && u;
        t.pingPong = Arg(args, "looptype") is LoopType;
        // Without an easetype the tween runs linearly here, while iTween's default ease is
        // easeOutExpo.
        t.ease = Arg(args, "easetype") as EaseType?;
        Transform trans = target.transform;
        t.fromRotation = trans.rotation;
        switch (kind)
        {
            case "move":
                t.fromVector = t.local ? trans.localPosition : trans.position;
                t.toVector = (Vector3)args["position"];
                break;
            case "rotate":
                // Rotation is always set in world space here, because islocal is ignored for
                // rotate, unlike iTween's RotateTo.
                t.toRotation = Quaternion.Euler((Vector3)args["rotation"]);
                break;
            case "scale":
                t.fromVector = trans.localScale;
                t.toVector = (Vector3)args["scale"];
                break;
            case "shake":
                t.toVector = (Vector3)args["amount"];
                break;
        }
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        Launch(target, "rotate", new Hashtable { { "rotation", rotation }, { "time", time } });
    }
    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, "scale", new Hashtable { { "scale", scale }, { "time", time } });
    }
    public static void ShakeRotation(GameObject target, Vector3 amount, float time)
    {
        Launch(target, "shake", new Hashtable { { "amount", amount }, { "time", time } });
    }
    public static void Stop(GameObject target)
    {
        foreach (iTween running in target.GetComponents<iTween>()) running.Finish();
    }

    void Finish()
    {
        stopped = true;
        Destroy(this);
    }

    float Ease(float p)
    {
        switch (ease)
        {
            case EaseType.easeInQuad: return p * p;
            case EaseType.easeOutQuad: return p * (2 - p);
            case EaseType.easeInOutQuad: return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
            case EaseType.easeOutBounce:
                if (p < 1 / 2.75f) return 7.5625f * p * p;
                if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
                if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
                p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
            default: return p;
        }
    }

    void Update()
    {
        if (stopped) return;
        elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        float p = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
        float e = Ease(backwards ? 1 - p : p);
        Transform trans = transform;
        switch (kind)
        {
            case "move":
                Vector3 position = fromVector + (toVector - fromVector) * e;
                if (local) trans.localPosition = position; else trans.position = position;
                break;
            case "rotate":
                trans.rotation = Quaternion.Lerp(fromRotation, toRotation, e);
                break;
            case "scale":
                trans.localScale = fromVector + (toVector - fromVector) * e;
                break;
            case "shake":
                // Shakes less as it runs and ends on the rotation it started from.
                Vector3 amount = toVector * (1 - p);
                trans.rotation = p >= 1 ? fromRotation : fromRotation * Quaternion.Euler(
                    amount.x * (UnityEngine.Random.value * 2 - 1), amount.y * (UnityEngine.Random.value * 2 - 1), amount.z * (UnityEngine.Random.value * 2 - 1));
                break;
        }
        if (p < 1) return;
        if (pingPong)
        {
            elapsed = 0;
            backwards = !backwards;
            return;
        }
        Finish();
        // The message goes only to the tweened object and carries no parameter: oncompletetarget
        // and oncompleteparams are ignored, though iTween honours them.
        if (Arg(args, "oncomplete") is string message) gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
    }
}
