/*
 * Stand-in for Orthello's tweens and easings (not Orthello's code): OTTween moves a named member
 * (Vector2, float or Color) of its owner, found by reflection, over a duration of scaled time;
 * OT advances every tween once a frame. An owner that lacks the member is left alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class OTEasing
{
    internal Func<float, float> ease;
    OTEasing(Func<float, float> ease) { this.ease = ease; }

    public static readonly OTEasing Linear = new OTEasing(t => t);
    public static readonly OTEasing StrongOut = new OTEasing(t => 1 - (float)Math.Pow(1 - t, 5));
    public static readonly OTEasing ExpoInOut = new OTEasing(t => t <= 0 ? 0 : t >= 1 ? 1
        : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : 1 - (float)Math.Pow(2, 10 - 20 * t) / 2);
    public static readonly OTEasing BounceOut = new OTEasing(t =>
        t < 1 / 2.75f ? 7.5625f * t * t
        : t < 2 / 2.75f ? 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f
        : t < 2.5f / 2.75f ? 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f
        : 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f);
}

public class OTTween
{
    public delegate void TweenDelegate(OTTween tween);

    class Var
    {
        internal Func<object> get;
        internal Action<object> set;
        internal object from, to;
        internal OTEasing easing;
    }

    static List<OTTween> running = new List<OTTween>();
    object owner;
    float duration, elapsed;
    OTEasing easing;
    List<Var> vars = new List<Var>();
    public bool pingPong;
    public bool playLoop;
    public TweenDelegate onTweenFinish;

    public OTTween(object owner, float duration, OTEasing easing)
    {
        this.owner = owner;
        this.duration = duration;
        this.easing = easing;
        running.Add(this);
    }

    public OTTween Tween(string name, object to) { return Tween(name, null, to, easing); }
    public OTTween Tween(string name, object to, OTEasing easing) { return Tween(name, null, to, easing); }

    public OTTween Tween(string name, object from, object to, OTEasing easing)
    {
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        Var v = new Var { easing = easing };
        if (owner.GetType().GetProperty(name, any) is PropertyInfo p)
        {
            v.get = () => p.GetValue(owner);
            v.set = x => p.SetValue(owner, x);
        }
        else if (owner.GetType().GetField(name, any) is FieldInfo f)
        {
            v.get = () => f.GetValue(owner);
            v.set = x => f.SetValue(owner, x);
        }
        else return this;
        object current = v.get();
        v.from = from == null ? current : current is float ? Convert.ToSingle(from) : from;
        v.to = current is float ? Convert.ToSingle(to) : to;
        vars.Add(v);
        return this;
    }

    public OTTween PingPong() { pingPong = true; return this; }
    public OTTween Loop() { playLoop = true; return this; }

    internal static void Advance(float deltaTime)
    {
        foreach (OTTween tween in running.ToList())
        {
            if (tween.owner is UnityEngine.Object o && !o)
            {
                running.Remove(tween);
                continue;
            }
            tween.elapsed += deltaTime;
            float cycle = tween.pingPong ? 2 : 1;
            float phase = tween.duration > 0 ? tween.elapsed / tween.duration : cycle;
            bool finished = phase >= cycle && !tween.playLoop;
            phase = finished ? cycle : phase % cycle;
            float t = phase > 1 ? 2 - phase : phase;
            foreach (Var v in tween.vars) v.set(Lerp(v.from, v.to, v.easing.ease(t)));
            if (!finished) continue;
            running.Remove(tween);
            if (tween.onTweenFinish != null) tween.onTweenFinish(tween);
        }
    }

    static object Lerp(object from, object to, float t)
    {
        if (from is float a) return a + ((float)to - a) * t;
        if (from is Vector2 v) return new Vector2(v.x + (((Vector2)to).x - v.x) * t, v.y + (((Vector2)to).y - v.y) * t);
        Color c = (Color)from, d = (Color)to;
        return new Color(c.r + (d.r - c.r) * t, c.g + (d.g - c.g) * t, c.b + (d.b - c.b) * t);
    }
}
