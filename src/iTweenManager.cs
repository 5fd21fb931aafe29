/*
 * Static wrappers that build iTween argument tables and start value, scale, move and rotate tweens
 * on a given GameObject. Shorter overloads fill in defaults and forward to longer ones: a missing
 * delay becomes 0, a missing loop type becomes LoopType.none, and most scale overloads use linear
 * easing. Value tweens feed an eased number from f to t into the method named by update. Callback
 * overloads pass the callback name as oncomplete and the object as oncompletetarget, so that
 * method runs on that object when the tween ends. No state is kept between calls.
 */
using UnityEngine;
using System.Collections;
public class iTweenManager
{
    /// <summary>
    /// Non-looping value tween: forwards with LoopType.none to the overload that takes a loop type.
    /// </summary>
    public static void PlayWithHashTable(float f, float t, float duration, float delay, string update, string easetype, GameObject obj)
    {
        PlayWithHashTable(f, t, duration, delay, update, easetype, iTween.LoopType.none, obj);
    }
    /// <summary>
    /// Builds the table key by key. iTween.ValueTo then sends values eased from f to t to the
    /// method named by update over duration seconds, after waiting delay seconds. Example: f=0,
    /// t=1, duration=0.5 and delay=0 deliver values rising from 0 to 1 over half a second.
    /// </summary>
    public static void PlayWithHashTable(float f, float t, float duration, float delay, string update, string easetype, iTween.LoopType looptype, GameObject obj)
    {
        var ht = new Hashtable();
        ht.Add("from", f);
        ht.Add("to", t);
        ht.Add("time", duration);
        ht.Add("delay", delay);
        ht.Add("onupdate", update);
        ht.Add("easetype", easetype);
        ht.Add("looptype", looptype);
        iTween.ValueTo(obj, ht);
    }
    /// <summary>
    /// Passes a delay of 0 and forwards to the non-looping overload.
    /// </summary>
    public static void PlayWithHashTable(float f, float t, float duration, string update, string easetype, GameObject obj)
    {
        PlayWithHashTable(f, t, duration, 0, update, easetype, obj);
    }
    /// <summary>
    /// Non-looping form of the callback overload below; forwards with LoopType.none.
    /// </summary>
    public static void PlayWithHashTable(float f, float t, float duration, float delay, string update, string easetype, GameObject obj, string callback, GameObject objCallback)
    {
        PlayWithHashTable(f, t, duration, delay, update, easetype, iTween.LoopType.none, obj, callback, objCallback);
    }
    /// <summary>
    /// Builds the same table as the plain loop-type overload, plus oncomplete and oncompletetarget,
    /// so the method named by callback is invoked on objCallback when the tween ends.
    /// </summary>
    public static void PlayWithHashTable(float f, float t, float duration, float delay, string update, string easetype, iTween.LoopType looptype, GameObject obj, string callback, GameObject objCallback)
    {
        var ht = new Hashtable();
        ht.Add("from", f);
        ht.Add("to", t);
        ht.Add("time", duration);
        ht.Add("delay", delay);
        ht.Add("onupdate", update);
        ht.Add("easetype", easetype);
        ht.Add("looptype", looptype);
        ht.Add("oncomplete", callback);
        ht.Add("oncompletetarget", objCallback);
        iTween.ValueTo(obj, ht);
    }
    /// <summary>
    /// Passes a delay of 0 and forwards to the non-looping callback overload.
    /// </summary>
    public static void PlayWithHashTable(float f, float t, float duration, string update, string easetype, GameObject obj, string callback, GameObject objCallback)
    {
        PlayWithHashTable(f, t, duration, 0, update, easetype, obj, callback, objCallback);
    }
    /// <summary>
    /// Scales obj to x and y with linear easing. No z key is given, so the z scale is left as it
    /// is.
    /// </summary>
    public static void ScaleTo(float x, float y, float duration, float delay, iTween.LoopType looptype, GameObject obj, string callback, GameObject objCallback)
    {
        iTween.ScaleTo(obj, iTween.Hash("x", x, "y", y, "time", duration, "easetype", "linear", "delay", delay, "looptype", looptype, "oncomplete", callback, "oncompletetarget", objCallback));
    }
    /// <summary>
    /// Also passes onupdate and onupdatetarget, so the method named by update runs on updateTarget
    /// every frame while the scale changes.
    /// </summary>
    public static void ScaleTo(float x, float y, float duration, float delay, GameObject obj, string callback, GameObject objCallback, string update, GameObject updateTarget)
    {
        iTween.ScaleTo(obj, iTween.Hash("x", x, "y", y, "time", duration, "easetype", "linear", "delay", delay, "oncomplete", callback, "oncompletetarget", objCallback, "onupdate", update, "onupdatetarget", updateTarget));
    }
    public static void ScaleTo(float x, float y, float duration, float delay, GameObject obj, string callback, GameObject objCallback)
    {
        iTween.ScaleTo(obj, iTween.Hash("x", x, "y", y, "time", duration, "easetype", "linear", "delay", delay, "oncomplete", callback, "oncompletetarget", objCallback));
    }
    public static void ScaleTo(float x, float y, float duration, GameObject obj, string callback, GameObject objCallback)
    {
        iTween.ScaleTo(obj, iTween.Hash("x", x, "y", y, "time", duration, "easetype", "linear", "oncomplete", callback, "oncompletetarget", objCallback));
    }
    /// <summary>
    /// In this overload and the callback one below it, the caller chooses the ease type through
    /// type instead of getting linear.
    /// </summary>
    public static void ScaleTo(float x, float y, float duration, string type, GameObject obj)
    {
        iTween.ScaleTo(obj, iTween.Hash("x", x, "y", y, "time", duration, "easetype", type));
    }
    /// <summary>
    /// Linear scale that starts after delay seconds and has no completion callback.
    /// </summary>
    public static void ScaleTo(float x, float y, float duration, float delay, GameObject obj)
    {
        iTween.ScaleTo(obj, iTween.Hash("x", x, "y", y, "time", duration, "delay", delay, "easetype", "linear"));
    }
    public static void ScaleTo(float x, float y, float duration, string type, GameObject obj, string callback, GameObject objCallback)
    {
        iTween.ScaleTo(obj, iTween.Hash("x", x, "y", y, "time", duration, "easetype", type, "oncomplete", callback, "oncompletetarget", objCallback));
    }
    public static void ScaleTo(float x, float y, float duration, GameObject obj)
    {
        iTween.ScaleTo(obj, iTween.Hash("x", x, "y", y, "time", duration, "easetype", "linear"));
    }
    /// <summary>
    /// Uses linear easing and forwards to the four-argument MoveTo.
    /// </summary>
    public static void MoveTo(float y, float duration, GameObject obj)
    {
        MoveTo(y, duration, obj, "linear");
    }
    /// <summary>
    /// Moves only along y. The x and z keys are absent, so those coordinates keep their current
    /// values.
    /// </summary>
    public static void MoveTo(float y, float duration, GameObject obj, string easetype, string callback, GameObject objCallback)
    {
        iTween.MoveTo(obj, iTween.Hash("y", y, "time", duration, "easetype", easetype, "oncomplete", callback, "oncompletetarget", objCallback));
    }
    public static void MoveTo(float y, float duration, GameObject obj, string easetype)
    {
        iTween.MoveTo(obj, iTween.Hash("y", y, "time", duration, "easetype", easetype));
    }
    public static void MoveToX(float x, float duration, GameObject obj, string easetype)
    {
        iTween.MoveTo(obj, iTween.Hash("x", x, "time", duration, "easetype", easetype));
    }
    public static void MoveToX(float x, float duration, float delay, GameObject obj, string easetype)
    {
        iTween.MoveTo(obj, iTween.Hash("x", x, "time", duration, "delay", delay, "easetype", easetype));
    }
    /// <summary>
    /// Passes a delay of 0 and forwards to the delayed callback overload below.
    /// </summary>
    public static void MoveToX(float x, float duration, GameObject obj, string easetype, string callback, GameObject objCallback)
    {
        MoveToX(x, duration, 0, obj, easetype, callback, objCallback);
    }
    public static void MoveToX(float x, float duration, float delay, GameObject obj, string easetype, string callback, GameObject objCallback)
    {
        iTween.MoveTo(obj, iTween.Hash("x", x, "time", duration, "delay", delay, "easetype", easetype, "oncomplete", callback, "oncompletetarget", objCallback));
    }
    public static void MoveToY(float y, float duration, GameObject obj, string easetype)
    {
        iTween.MoveTo(obj, iTween.Hash("y", y, "time", duration, "easetype", easetype));
    }
    /// <summary>
    /// Adds the completion keys only when both callback and objCallback are non-null. If either one
    /// is null, the move still runs but with no oncomplete.
    /// </summary>
    public static void MoveToY(float y, float duration, GameObject obj, string easetype, string callback, GameObject objCallback)
    {
        if (callback == null || objCallback == null)
        {
            iTween.MoveTo(obj, iTween.Hash("y", y, "time", duration, "easetype", easetype));
        }
        else
        {
            iTween.MoveTo(obj, iTween.Hash("y", y, "time", duration, "easetype", easetype, "oncomplete", callback, "oncompletetarget", objCallback));
        }
    }
    /// <summary>
    /// Same as the callback overload above, but it always passes the completion keys and first
    /// waits delay seconds.
    /// </summary>
    public static void MoveToY(float y, float duration, float delay, GameObject obj, string easetype, string callback, GameObject objCallback)
    {
        iTween.MoveTo(obj, iTween.Hash("y", y, "time", duration, "delay", delay, "easetype", easetype, "oncomplete", callback, "oncompletetarget", objCallback));
    }
    public static void MoveToY(float y, float duration, float delay, GameObject obj, string easetype)
    {
        iTween.MoveTo(obj, iTween.Hash("y", y, "time", duration, "delay", delay, "easetype", easetype));
    }
    /// <summary>
    /// Moves x and y together in one tween, so both axes arrive at the same moment.
    /// </summary>
    public static void MoveToXY(float x, float y, float duration, float delay, GameObject obj, string easetype, string callback, GameObject objCallback)
    {
        iTween.MoveTo(obj, iTween.Hash("x", x, "y", y, "time", duration, "delay", delay, "easetype", easetype, "oncomplete", callback, "oncompletetarget", objCallback));
    }
    /// <summary>
    /// MoveAdd shifts obj by y relative to where it is now, unlike MoveTo, which goes to an
    /// absolute y. Example: starting at y=2, MoveAddY(3, ...) ends at y=5.
    /// </summary>
    public static void MoveAddY(float y, float duration, GameObject obj, string easetype)
    {
        iTween.MoveAdd(obj, iTween.Hash("y", y, "time", duration, "easetype", easetype));
    }
    /// <summary>
    /// RotateAdd turns obj by z degrees about the z axis, on top of its current rotation, after
    /// delay seconds.
    /// </summary>
    public static void RotateAddZ(float z, float duration, float delay, GameObject obj, string easetype)
    {
        iTween.RotateAdd(obj, iTween.Hash("z", z, "time", duration, "delay", delay, "easeType", easetype));
    }
    public static void RotateAddZ(float z, float duration, float delay, GameObject obj, string easetype, string callback, GameObject objCallBack)
    {
        iTween.RotateAdd(obj, iTween.Hash("z", z, "time", duration, "delay", delay, "easeType", easetype, "oncomplete", callback, "oncompletetarget", objCallBack));
    }
    /// <summary>
    /// Rotates to an absolute x angle. With LoopType.loop or pingPong, iTween repeats the rotation
    /// instead of stopping once x is reached.
    /// </summary>
    public static void RotateToX(float x, float duration, float delay, iTween.LoopType looptype, GameObject obj, string easetype, string callback, GameObject objCallBack)
    {
        iTween.RotateTo(obj, iTween.Hash("x", x, "time", duration, "delay", delay, "looptype", looptype, "easeType", easetype, "oncomplete", callback, "oncompletetarget", objCallBack));
    }
    /// <summary>
    /// Same as RotateToX, but for an absolute y angle.
    /// </summary>
    public static void RotateToY(float y, float duration, float delay, iTween.LoopType looptype, GameObject obj, string easetype, string callback, GameObject objCallBack)
    {
        iTween.RotateTo(obj, iTween.Hash("y", y, "time", duration, "delay", delay, "looptype", looptype, "easeType", easetype, "oncomplete", callback, "oncompletetarget", objCallBack));
    }
    /// <summary>
    /// Same as RotateToX, but for an absolute z angle.
    /// </summary>
    public static void RotateToZ(float z, float duration, float delay, iTween.LoopType looptype, GameObject obj, string easetype, string callback, GameObject objCallBack)
    {
        iTween.RotateTo(obj, iTween.Hash("z", z, "time", duration, "delay", delay, "looptype", looptype, "easeType", easetype, "oncomplete", callback, "oncompletetarget", objCallBack));
    }
}
