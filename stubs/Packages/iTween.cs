// Stand-in for the iTween package (not the real package), written from the game's calls: MoveAdd,
// MoveTo and ScaleTo move an object over scaled time, each tween a component on its object, so
// tweens of different methods run side by side, but only one of a method; Stop ends them without
// their oncomplete.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeOutCubic, easeInOutSine }
    public enum LoopType { none, pingPong }

    private enum Kind { MoveAdd, MoveTo, ScaleTo }

    private Kind kind;
    private Hashtable args;
    private float time = 1f;
    private float delay;
    /// <summary>
    /// With no easetype argument the tween stays linear here, whereas iTween's default ease is
    /// easeOutExpo.
    /// </summary>
    private EaseType easeType = EaseType.linear;
    private LoopType loopType = LoopType.none;
    private float clock;
    private bool running;
    private bool stopped;
    private bool forward = true;
    private float lastEased;
    private Vector3 from;
    private Vector3 to;
    private readonly bool[] axes = new bool[3];

    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, Kind.MoveAdd, args); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.ScaleTo, args); }

    /// <summary>Ends every tween on the object; none calls its oncomplete.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.stopped = true;
            Destroy(tween);
        }
    }

    private static void Launch(GameObject target, Kind kind, Hashtable source)
    {
        var lowered = new Hashtable();
        foreach (DictionaryEntry entry in source) lowered[((string)entry.Key).ToLowerInvariant()] = entry.Value;
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = lowered;
        if (lowered.ContainsKey("time")) tween.time = ToFloat(lowered["time"]);
        if (lowered.ContainsKey("delay")) tween.delay = ToFloat(lowered["delay"]);
        // Only an EaseType or LoopType value is read, so an easetype or looptype given as a string
        // is skipped and the default kept; iTween also accepts the name as a string.
        if (lowered["easetype"] is EaseType ease) tween.easeType = ease;
        if (lowered["looptype"] is LoopType loop) tween.loopType = loop;
    }

    private static float ToFloat(object value) { return System.Convert.ToSingle(value); }

    private void Update()
    {
        if (stopped) return;
        clock += Time.deltaTime;
        if (clock < delay) return;
        if (!running)
        {
            running = true;
            if (EndsAtStart()) return;
            Begin();
            Callback("onstart");
        }
        float t = time > 0 ? Mathf.Clamp01((clock - delay) / time) : 1f;
        Apply(Ease(forward ? t : 1f - t));
        Callback("onupdate");
        if (t < 1f || stopped) return;
        if (loopType == LoopType.none)
        {
            stopped = true;
            Callback("oncomplete");
            Destroy(this);
            return;
        }
        clock -= time;
        forward = !forward;
    }

    /// <summary>
    /// A tween that starts while another of its method runs on the object: if every argument is
    /// equal the new one ends, otherwise the running one does.
    /// </summary>
    private bool EndsAtStart()
    {
        foreach (iTween other in GetComponents<iTween>())
        {
            if (other == this || other.kind != kind || !other.running || other.stopped) continue;
            bool same = other.args.Count == args.Count && args.Keys.Cast<object>().All(key => Equals(args[key], other.args[key]));
            iTween ended = same ? this : other;
            ended.stopped = true;
            Destroy(ended);
            if (same) return true;
        }
        return false;
    }

    private void Begin()
    {
        Vector3 start = kind == Kind.ScaleTo ? transform.localScale : transform.position;
        from = start;
        to = start;
        // The position argument must be a Vector3 here, or the cast throws; iTween also accepts a
        // Transform for it. islocal is never read, so MoveTo always sets the world position.
        Vector3 given = kind == Kind.ScaleTo ? (args.ContainsKey("scale") ? (Vector3)args["scale"] : start) : (args.ContainsKey("position") ? (Vector3)args["position"] : start);
        bool whole = args.ContainsKey(kind == Kind.ScaleTo ? "scale" : "position");
        string[] names = { "x", "y", "z" };
        for (int i = 0; i < 3; i++)
        {
            axes[i] = whole || args.ContainsKey(names[i]);
            if (args.ContainsKey(names[i])) given[i] = ToFloat(args[names[i]]);
            if (kind == Kind.MoveAdd) to[i] = args.ContainsKey(names[i]) ? ToFloat(args[names[i]]) : 0f;
            else if (axes[i]) to[i] = given[i];
        }
    }

    /// <summary>MoveAdd moves by the change since the last step, so other movement adds to it.</summary>
    private void Apply(float eased)
    {
        if (kind == Kind.MoveAdd)
        {
            transform.position += to * (eased - lastEased);
            lastEased = eased;
            return;
        }
        Vector3 current = kind == Kind.ScaleTo ? transform.localScale : transform.position;
        for (int i = 0; i < 3; i++)
        {
            if (axes[i]) current[i] = from[i] + (to[i] - from[i]) * eased;
        }
        if (kind == Kind.ScaleTo) transform.localScale = current;
        else transform.position = current;
    }

    private float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return -t * (t - 2f);
            case EaseType.easeOutCubic: return (t - 1f) * (t - 1f) * (t - 1f) + 1f;
            case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
            default: return t;
        }
    }

    private void Callback(string key)
    {
        if (!(args[key] is string method)) return;
        GameObject target = args[key + "target"] as GameObject ?? gameObject;
        if (args.ContainsKey(key + "params")) target.SendMessage(method, args[key + "params"]);
        else target.SendMessage(method);
    }
}
