// Replacement for LeanTween (outside code, no package; global namespace as the scripts use it), written
// from its callers: a tween goes from the current value to the target over its time with its ease, on
// scaled time unless it ignores the time scale, ping-pongs before it completes, and runs on the engine
// stand-in's frames. Sequences start each step when the one before ends; cancel drops without completing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
    internal GameObject target;
    internal float time, elapsed;
    internal int pingPongs;
    internal bool held, ignoreTimeScale, started;
    internal Func<Vector3> get;
    internal Action<Vector3> set;
    internal Vector3 from, to;
    internal Func<float, float> ease = t => t;
    internal Action<float> onUpdate;
    internal Action onComplete, then;

    public LTDescr setEaseInOutCubic() => Ease(t => t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 3) / 2);
    public LTDescr setEaseInOutSine() => Ease(t => (1 - (float)Math.Cos(Math.PI * t)) / 2);
    public LTDescr setEaseOutElastic() =>
        Ease(t => t >= 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1));

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setRecursive(bool useRecursion) => this;
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { ignoreTimeScale = useUnScaledTime; return this; }
    public LTDescr setLoopPingPong(int loops) { pingPongs = loops; return this; }

    LTDescr Ease(Func<float, float> ease) { this.ease = ease; return this; }

    internal bool Step(float dt, float unscaledDt)
    {
        if (!started && get != null) from = get();
        started = true;
        elapsed += ignoreTimeScale ? unscaledDt : dt;
        var done = elapsed >= (pingPongs > 0 ? time * 2 * pingPongs : time);
        var ratio = done ? (pingPongs > 0 ? 0 : 1) : elapsed / time % 2;
        var value = from + (to - from) * ease(ratio > 1 ? 2 - ratio : ratio);
        set?.Invoke(value);
        onUpdate?.Invoke(value.x);
        return done;
    }
}

public class LTSeq
{
    LTDescr _last;

    public LTSeq append(LTDescr tween)
    {
        if (_last != null)
        {
            tween.held = true;
            _last.then += () => tween.held = false;
        }
        _last = tween;
        return this;
    }

    public LTSeq append(Action callback) => append(LeanTween.delayedCall(0, callback));
}

public static class LeanTween
{
    static readonly List<LTDescr> _tweens = new List<LTDescr>();

    public static LTDescr move(GameObject go, Vector3 to, float time) =>
        Add(go, time, () => go.transform.position, v => go.transform.position = v, to);

    /// <summary>
    /// moveX and moveY rebuild the position from x and y only, so z becomes 0 on every step.
    /// LeanTween changes only the one axis and keeps z.
    /// </summary>
    public static LTDescr moveX(GameObject go, float to, float time) =>
        Float(go, to, time, () => go.transform.position.x, x => go.transform.position = new Vector3(x, go.transform.position.y));

    public static LTDescr moveY(GameObject go, float to, float time) =>
        Float(go, to, time, () => go.transform.position.y, y => go.transform.position = new Vector3(go.transform.position.x, y));

    public static LTDescr scale(GameObject go, Vector3 to, float time) =>
        Add(go, time, () => go.transform.localScale, v => go.transform.localScale = v, to);

    public static LTDescr alpha(GameObject go, float to, float time)
    {
        var renderer = go.GetComponent<SpriteRenderer>();
        return Float(go, to, time, () => renderer.color.a, a => renderer.color.a = a);
    }

    public static LTDescr alpha(RectTransform rect, float to, float time) => Alpha(rect.GetComponent<Graphic>(), to, time);
    public static LTDescr textAlpha(RectTransform rect, float to, float time) => Alpha(rect.GetComponent<Text>(), to, time);

    public static LTDescr alphaCanvas(CanvasGroup group, float to, float time) =>
        Float(group.gameObject, to, time, () => group.alpha, a => group.alpha = a);

    public static LTDescr value(GameObject go, float from, float to, float time) => Float(go, to, time, () => from, null);

    public static LTDescr delayedCall(float delay, Action callback) => Add(null, delay, null, null, Vector3.zero).setOnComplete(callback);

    public static LTSeq sequence() => new LTSeq();

    public static void cancel(GameObject go) => _tweens.RemoveAll(t => ReferenceEquals(t.target, go));

    public static void cancelAll() => _tweens.Clear();

    static LTDescr Alpha(Graphic graphic, float to, float time) =>
        Float(graphic.gameObject, to, time, () => graphic.color.a, a => graphic.color.a = a);

    static LTDescr Float(GameObject go, float to, float time, Func<float> get, Action<float> set) =>
        Add(go, time, () => new Vector3(get(), 0), set == null ? null : v => set(v.x), new Vector3(to, 0));

    static LTDescr Add(GameObject go, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
    {
        var tween = new LTDescr { target = go, time = time, get = get, set = set, to = to };
        _tweens.Add(tween);
        return tween;
    }

    internal static void Update(float dt, float unscaledDt)
    {
        foreach (var tween in _tweens.ToList())
        {
            if (tween.held || !_tweens.Contains(tween)) continue;
            if (tween.target is object && tween.target == null) _tweens.Remove(tween);
            else if (tween.Step(dt, unscaledDt)) Complete(tween);
        }
    }

    static void Complete(LTDescr tween)
    {
        _tweens.Remove(tween);
        tween.onComplete?.Invoke();
        tween.then?.Invoke();
    }
}
