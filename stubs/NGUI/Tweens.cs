// Stand-in for the NGUI UI kit's tweens and event delegates: TweenScale and TweenPosition animate
// on game time and run their onFinished delegates, with only the members the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate d in list)
            if (d.callback == callback) return d;
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.callback();
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

    public Method method = Method.Linear;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    public Vector3 from;
    public Vector3 to;

    float factor;

    /// <summary>The animated value: a scale or a position.</summary>
    protected abstract Vector3 Value { get; set; }

    void OnUpdate(float f) { Value = from * (1f - f) + to * f; }

    /// <summary>Starts (or restarts) the object's tween of type T from its current value to the given one.</summary>
    protected static T Begin<T>(GameObject go, float duration, Vector3 target) where T : UITweener
    {
        T comp = null;
        foreach (T t in go.GetComponents<T>()) comp = t;
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.factor = 0;
        comp.method = Method.Linear;
        comp.enabled = true;
        comp.from = comp.Value;
        comp.to = target;
        if (duration <= 0)
        {
            comp.OnUpdate(1f);
            comp.enabled = false;
        }
        return comp;
    }

    void Update()
    {
        // Progress uses Time.deltaTime, which is game time, and the tween plays once; NGUI's
        // tweens ignore the time scale by default and can also loop or ping-pong.
        factor += duration > 0 ? Time.deltaTime / duration : 1f;
        float f = Mathf.Clamp01(factor);
        if (method == Method.EaseIn) f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
        else if (method == Method.EaseOut) f = Mathf.Sin(0.5f * Mathf.PI * f);
        else if (method == Method.EaseInOut) f = f - Mathf.Sin(f * 2f * Mathf.PI) / (2f * Mathf.PI);
        OnUpdate(f);
        if (factor >= 1f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }
}

public class TweenScale : UITweener
{
    protected override Vector3 Value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale) { return Begin<TweenScale>(go, duration, scale); }
}

public class TweenPosition : UITweener
{
    protected override Vector3 Value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin<TweenPosition>(go, duration, pos); }
}
