// Stand-in for LeanTween (an outside tweening library): a small working replacement. A tween moves a
// value from where it was to the target over its time, in game time, updated every frame by a
// behaviour of its own in the scene. Easing is linear.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal Action<Vector3> set;
    internal Vector3 from, to;
    internal float time, elapsed;

    public LTDescr setEaseLinear() => this;

    // Applies the tween at its new time; false once it has ended.
    internal bool Advance(float deltaTime)
    {
        if (target == null) return false;
        elapsed += deltaTime;
        float t = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
        set(Vector3.Lerp(from, to, t));
        return t < 1;
    }
}

public class LeanTweenRunner : MonoBehaviour
{
    internal readonly List<LTDescr> tweens = new List<LTDescr>();
    void Update() => tweens.RemoveAll(t => !t.Advance(Time.deltaTime));
}

public static class LeanTween
{
    static LeanTweenRunner runner;

    static LeanTweenRunner Runner => runner != null ? runner : runner = new GameObject("~LeanTween").AddComponent<LeanTweenRunner>();

    static LTDescr Add(GameObject target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float time)
    {
        var tween = new LTDescr { target = target, set = set, from = get(), to = to, time = time };
        Runner.tweens.Add(tween);
        return tween;
    }

    public static void cancel(GameObject gameObject)
    {
        if (runner != null) runner.tweens.RemoveAll(t => t.target == gameObject);
    }

    public static void cancel(RectTransform rectTransform) => cancel(rectTransform.gameObject);

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, () => t.position, v => t.position = v, to, time);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, () => t.localPosition, v => t.localPosition = v, to, time);
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, () => new Vector3(t.localScale.x, 0), v => t.localScale = new Vector3(v.x, t.localScale.y, t.localScale.z), new Vector3(to, 0), time);
    }

    public static LTDescr scaleY(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, () => new Vector3(0, t.localScale.y), v => t.localScale = new Vector3(t.localScale.x, v.y, t.localScale.z), new Vector3(0, to), time);
    }
}

public static class LeanTweenExtensions
{
    public static LTDescr LeanScaleX(this RectTransform rectTransform, float to, float time) => LeanTween.scaleX(rectTransform.gameObject, to, time);
}
