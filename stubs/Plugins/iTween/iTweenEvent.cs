// Stand-in for iTween's iTweenEvent: a tween named and set up in the scene, played by Play(); the scene's values are not written.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene gave each event its values (what it moves, its time, the message it sends at the end). Those are
/// not written, so a played event runs iTween's default time (1 second) moving nothing, and at its end sends the
/// message its callers say it ends with, upward from its object as the scene's oncompletetarget did. An event
/// held in a script's field is known by that field's name (the name of the object made for it).
/// </summary>
public class iTweenEvent : MonoBehaviour
{
    /// <summary>The message each event sends at its end, by the event's name, as the scene's data set it; set by
    /// the player.</summary>
    public static readonly Dictionary<string, string> Completions = new Dictionary<string, string>();

    public string tweenName = string.Empty;
    /// <summary>An event the scene set to play by itself when its object starts; the player's data says which
    /// (an event made for the code to play does not).</summary>
    public bool playAutomatically;

    void Start()
    {
        if (playAutomatically) Play();
    }

    /// <summary>The event of that name on the object; an object whose scene data is not written gets it added.</summary>
    public static iTweenEvent GetEvent(GameObject obj, string tweenName)
    {
        foreach (iTweenEvent item in obj.GetComponents<iTweenEvent>())
            if (item.tweenName == tweenName) return item;
        iTweenEvent made = obj.AddComponent<iTweenEvent>();
        made.tweenName = tweenName;
        return made;
    }

    public void Play()
    {
        iTween tween = iTween.Launch(gameObject, new Hashtable(), "value", "to");
        tween.owner = this;
    }

    public void Stop()
    {
        foreach (iTween item in GetComponents<iTween>())
            if (item.owner == this) item.Dispose();
    }

    internal void Completed()
    {
        string method;
        if (Completions.TryGetValue(tweenName.Length > 0 ? tweenName : name, out method))
            SendMessageUpwards(method, null, SendMessageOptions.DontRequireReceiver);
    }
}
