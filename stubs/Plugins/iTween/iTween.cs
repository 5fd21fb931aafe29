// Stand-in for iTween: each tween is a component on its target that changes the value over its time on the engine's clock, then sends oncomplete.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tween waits its "delay", then moves its value from where it was to where it is sent over "time" seconds
/// (default 1) with its "easetype" (default easeOutExpo), sends "onupdate" every frame (ValueTo passes the value)
/// and at the end sends "oncomplete" with "oncompleteparams" to "oncompletetarget" (default the target).
/// A "looptype" of loop or pingPong runs it again after the delay, sending oncomplete at each end.
/// Keys are read without regard to case. A tween that starts stops a running tween of the same kind on its object.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these seven ease types exist here; iTween also has others, such as easeInQuad and
    /// spring, which cannot be named in this stub.
    /// </summary>
    public enum EaseType { easeOutQuad, easeOutCubic, easeInOutQuad, easeInOutCubic, easeOutExpo, linear, easeInOutBounce }
    public enum LoopType { none, loop, pingPong }

    static readonly List<iTween> tweens = new List<iTween>();

    Hashtable args;
    string type;     // move, scale, rotate, value, shake
    string method;   // to, add, position
    string tweenName;
    float time = 1f;
    float delay;
    EaseType easeType = EaseType.easeOutExpo;
    LoopType loopType = LoopType.none;
    internal iTweenEvent owner;

    bool started, running, reverse, disposed;
    float clock;
    Vector3 from, to, added;
    Vector3[] path;
    float fromValue, toValue, value;

    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        Hashtable hashTable = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2) hashTable.Add(args[i], args[i + 1]);
        return hashTable;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, "move", "add"); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotate", "add"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }

    /// <summary>Stops every tween on the target (not on its children).</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween item in target.GetComponents<iTween>()) item.Dispose();
    }

    /// <summary>Stops every tween in the scene that was given this "name".</summary>
    public static void StopByName(string name)
    {
        tweens.RemoveAll(t => t == null);
        foreach (iTween item in tweens.ToArray())
            if (item.tweenName == name) item.Dispose();
    }

    internal static iTween Launch(GameObject target, Hashtable args, string type, string method)
    {
        Hashtable clean = new Hashtable(args.Count);
        foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLower()] = e.Value;
        iTween tween = target.AddComponent<iTween>();
        tween.args = clean;
        tween.type = type;
        tween.method = method;
        tween.tweenName = clean["name"] as string;
        // A "speed" key is ignored here, unlike iTween, which works the time out from the speed
        // and the distance.
        if (clean.Contains("time")) tween.time = F(clean["time"]);
        if (clean.Contains("delay")) tween.delay = F(clean["delay"]);
        if (clean.Contains("easetype"))
        {
            object ease = clean["easetype"];
            tween.easeType = ease is EaseType ? (EaseType)ease : (EaseType)Enum.Parse(typeof(EaseType), ease.ToString(), true);
        }
        // A looptype given as text fails this cast here, unlike iTween, which also parses the
        // name.
        if (clean.Contains("looptype")) tween.loopType = (LoopType)clean["looptype"];
        tweens.Add(tween);
        return tween;
    }

    static float F(object o) { return Convert.ToSingle(o); }

    void Update()
    {
        if (disposed) return;
        // Time.timeScale always applies here; the "ignoretimescale" key that iTween reads is not
        // read in this stub.
        clock += Time.deltaTime;
        if (!running)
        {
            if (clock < delay) return;
            running = true;
            if (!started) TweenStart();
        }
        float runningTime = clock - delay;
        float percentage = time > 0f ? runningTime / time : 1f;
        if (reverse) percentage = 1f - percentage;
        if ((!reverse && percentage >= 1f) || (reverse && percentage <= 0f))
        {
            TweenComplete();
            return;
        }
        Apply(percentage);
        CallBack("onupdate", type == "value" ? value : args["onupdateparams"]);
    }

    void OnDestroy()
    {
        tweens.Remove(this);
    }

    // Takes the start values where the object is when the tween starts, after its delay.
    void TweenStart()
    {
        // No "onstart" message is ever sent here, unlike iTween, which sends it as the tween
        // starts.
        started = true;
        if (type != "value")
            foreach (iTween item in GetComponents<iTween>())
                if (item != this && !item.disposed && item.running && item.type == type && item.method == method) item.Dispose();

        Transform t = transform;
        switch (type)
        {
            case "move":
                from = t.position;
                if (method == "add")
                {
                    to = Axes(Vector3.zero);
                }
                else if (args.Contains("path"))
                {
                    // Only a Vector3 array works as a path here; iTween also takes an array of
                    // Transforms.
                    Vector3[] given = (Vector3[])args["path"];
                    List<Vector3> points = new List<Vector3>(given);
                    if (points.Count == 0 || points[0] != from) points.Insert(0, from);
                    path = points.ToArray();
                }
                else
                {
                    to = args.Contains("position") ? (Vector3)args["position"] : Axes(from);
                }
                break;
            case "scale":
                from = t.localScale;
                to = args.Contains("scale") ? (Vector3)args["scale"] : Axes(from);
                break;
            case "rotate":
                from = t.eulerAngles;
                if (method == "add")
                {
                    to = Axes(Vector3.zero);
                }
                else
                {
                    Vector3 target = Axes(from);
                    to = new Vector3(from.x + Shortest(from.x, target.x), from.y + Shortest(from.y, target.y), from.z + Shortest(from.z, target.z));
                }
                break;
            case "shake":
                from = t.position;
                to = Axes(Vector3.zero);
                break;
            case "value":
                // Only numbers work as from and to here: Convert.ToSingle throws for a Vector3 or
                // a Color, which iTween's ValueTo also tweens.
                fromValue = F(args["from"]);
                toValue = F(args["to"]);
                break;
        }
    }

    // The "x", "y" and "z" given, the other axes kept from v.
    Vector3 Axes(Vector3 v)
    {
        if (args.Contains("x")) v.x = F(args["x"]);
        if (args.Contains("y")) v.y = F(args["y"]);
        if (args.Contains("z")) v.z = F(args["z"]);
        return v;
    }

    static float Shortest(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    void Apply(float percentage)
    {
        float f = Ease(percentage);
        Transform t = transform;
        switch (type)
        {
            case "move":
                if (method == "add")
                {
                    Vector3 now = to * f;
                    t.position += t.rotation * (now - added);
                    added = now;
                }
                else if (path != null)
                {
                    t.position = OnPath(f);
                }
                else
                {
                    t.position = from + (to - from) * f;
                }
                break;
            case "scale":
                t.localScale = from + (to - from) * f;
                break;
            case "rotate":
                if (method == "add")
                {
                    Vector3 now = to * f;
                    t.Rotate(now - added);
                    added = now;
                }
                else
                {
                    t.rotation = Quaternion.Euler(from + (to - from) * f);
                }
                break;
            case "shake":
                float left = 1f - percentage;
                t.position = from + new Vector3(to.x * UnityEngine.Random.Range(-1f, 1f), to.y * UnityEngine.Random.Range(-1f, 1f), to.z * UnityEngine.Random.Range(-1f, 1f)) * left;
                break;
            case "value":
                value = fromValue + (toValue - fromValue) * f;
                break;
        }
    }

    // Straight lines between the path's points, an equal share of the time each.
    Vector3 OnPath(float f)
    {
        // iTween moves along a smooth curve through the points; this stub keeps to straight lines
        // between them.
        if (path.Length == 1) return path[0];
        float pos = Mathf.Clamp01(f) * (path.Length - 1);
        int i = Mathf.Min((int)pos, path.Length - 2);
        return Vector3.Lerp(path[i], path[i + 1], pos - i);
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.easeOutQuad:
                return -t * (t - 2f);
            case EaseType.easeOutCubic:
                t -= 1f;
                return t * t * t + 1f;
            case EaseType.easeInOutQuad:
                t *= 2f;
                if (t < 1f) return 0.5f * t * t;
                t -= 1f;
                return -0.5f * (t * (t - 2f) - 1f);
            case EaseType.easeInOutCubic:
                t *= 2f;
                if (t < 1f) return 0.5f * t * t * t;
                t -= 2f;
                return 0.5f * (t * t * t + 2f);
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeInOutBounce:
                if (t < 0.5f) return (1f - BounceOut(1f - t * 2f)) * 0.5f;
                return BounceOut(t * 2f - 1f) * 0.5f + 0.5f;
            default:
                return t;
        }
    }

    static float BounceOut(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    void TweenComplete()
    {
        running = false;
        Apply(reverse ? 0f : 1f);
        if (type == "value") CallBack("onupdate", value);
        if (loopType == LoopType.none)
        {
            Dispose();
        }
        else
        {
            // runs again after the delay: a loop from the start, a ping-pong back the other way
            clock = 0f;
            if (loopType == LoopType.loop) Apply(0f);
            else reverse = !reverse;
        }
        CallBack("oncomplete", args["oncompleteparams"]);
        if (owner != null) owner.Completed();
    }

    void CallBack(string kind, object param)
    {
        if (!args.Contains(kind)) return;
        GameObject target = args.Contains(kind + "target") ? (GameObject)args[kind + "target"] : gameObject;
        target.SendMessage((string)args[kind], param, SendMessageOptions.DontRequireReceiver);
    }

    internal void Dispose()
    {
        if (disposed) return;
        disposed = true;
        tweens.Remove(this);
        Destroy(this);
    }
}
