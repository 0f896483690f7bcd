// Stand-in for DOTween's core (DG.Tweening): Tween, Tweener, Sequence, DOTween, DOVirtual, eases and the settings/control extensions, run on Stubs.Engine's frame clock.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // OutQuad is DOTween's default ease for tweeners; sequences default to Linear.
    public enum Ease { Linear, InSine, OutQuad, InCubic, OutCubic, InExpo, OutExpo }
    /// <summary>
    /// This stub has only Fast and FastBeyond360. DOTween also has WorldAxisAdd and LocalAxisAdd.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360 }
    /// <summary>
    /// This stub has only None and All. DOTween also has Uppercase, Lowercase, Numerals and Custom.
    /// </summary>
    public enum ScrambleMode { None, All }

    public abstract class Tween
    {
        internal float duration;
        internal double elapsed;                 // raw time since the tween started
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback oncomplete;
        internal UnityEngine.Object target;      // the component a shortcut works on; null for To/DelayedCall
        internal bool active = true, started, completed;
        internal Sequence owner;                 // set when nested in a sequence (the sequence drives it)

        internal abstract void startup();
        internal abstract void render(double pos, bool callbacks);

        internal bool targetgone => !ReferenceEquals(target, null) && target == null;

        // Moves the tween to raw time t: applies the value there; at the end fires OnComplete once.
        internal void moveto(double t, bool callbacks)
        {
            if (!active || completed) return;
            if (!started) { started = true; startup(); }
            if (t >= duration - 1e-6) t = duration;
            elapsed = t;
            render(t, callbacks);
            if (t < duration || !active) return;
            completed = true;
            if (owner == null) active = false;
            oncomplete?.Invoke();
        }

        internal virtual void kill() { active = false; }

        internal static float eval(Ease e, float p)
        {
            if (p <= 0f) return 0f;
            if (p >= 1f) return 1f;
            switch (e)
            {
                case Ease.Linear: return p;
                case Ease.InSine: return 1f - (float)Math.Cos(p * Math.PI / 2);
                case Ease.InCubic: return p * p * p;
                case Ease.OutCubic: { float q = p - 1f; return q * q * q + 1f; }
                case Ease.InExpo: return (float)Math.Pow(2, 10 * (p - 1));
                case Ease.OutExpo: return 1f - (float)Math.Pow(2, -10 * p);
                default: return 1f - (1f - p) * (1f - p); // OutQuad
            }
        }
    }

    public class Tweener : Tween
    {
        internal Action startfn;         // reads the start value (on the tween's first step, as DOTween)
        internal Action<float> setfn;    // applies the value for an eased fraction 0..1

        internal override void startup() { startfn?.Invoke(); }

        internal override void render(double pos, bool callbacks)
        {
            if (targetgone) { active = false; return; }
            float p = duration > 0f ? (float)(pos / duration) : 1f;
            setfn?.Invoke(eval(ease, p));
        }
    }

    public sealed class Sequence : Tween
    {
        struct Entry { public float at; public Tween tween; public TweenCallback callback; }
        readonly List<Entry> items = new List<Entry>();
        double last = -1;               // eased position reached so far

        internal Sequence() { ease = Ease.Linear; }

        internal void add(float at, Tween t, TweenCallback cb)
        {
            if (t != null)
            {
                DOTween.running.Remove(t);
                t.owner = this;
            }
            var it = new Entry { at = at, tween = t, callback = cb };
            int i = items.Count;
            while (i > 0 && items[i - 1].at > at) i--;
            items.Insert(i, it);
            float end = at + (t != null ? Math.Max(0f, t.duration) : 0f);
            if (end > duration) duration = end;
        }

        internal float end => duration;

        internal override void startup() { }

        internal override void render(double pos, bool callbacks)
        {
            double p = duration > 0f ? eval(ease, (float)(pos / duration)) * (double)duration : duration;
            if (pos >= duration) p = duration;
            for (int i = 0; i < items.Count && active; i++)
            {
                var it = items[i];
                if (it.at > p) break;
                if (it.tween != null)
                {
                    if (!it.tween.active || it.tween.completed) continue;
                    if (it.tween.targetgone) { it.tween.active = false; continue; }
                    it.tween.moveto(p - it.at, callbacks);
                }
                else if (callbacks && it.at > last) it.callback?.Invoke();
            }
            last = p;
        }

        internal override void kill()
        {
            active = false;
            foreach (var it in items) it.tween?.kill();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        /// <summary>
        /// Unlike DOTween, which draws shake offsets from UnityEngine.Random, this stub seeds with
        /// 0 and reseeds in clear(), so shakes and scrambled letters repeat identically after each
        /// reset.
        /// </summary>
        internal static Random random = new Random(0);  // shake offsets and scramble letters

        static DOTween()
        {
            Stubs.Engine.tweenstep += tick;
            Stubs.Engine.onreset += clear;
        }

        internal static T add<T>(T t) where T : Tween { running.Add(t); return t; }

        // One frame: every tween that was running when the step began advances by Engine.step.
        static void tick()
        {
            var now = running.ToArray();
            foreach (var t in now)
            {
                if (!t.active || t.owner != null) continue;
                if (t.targetgone) { t.active = false; continue; }
                try { t.moveto(t.elapsed + Stubs.Engine.step, true); }
                catch (Exception e)
                {
                    // as DOTween's safe mode: the failing tween is dropped and the error logged
                    t.kill();
                    UnityEngine.Debug.LogWarning("DOTween: a tween was killed after an error: " + e);
                }
            }
            running.RemoveAll(t => !t.active || t.owner != null);
        }

        static void clear()
        {
            foreach (var t in running) t.kill();
            running.Clear();
            random = new Random(0);
        }

        internal static int bytarget(UnityEngine.Object target, bool complete, bool kill, bool withCallbacks = false)
        {
            int n = 0;
            foreach (var t in running.ToArray())
            {
                if (!t.active || t.owner != null || !ReferenceEquals(t.target, target)) continue;
                n++;
                if (complete) t.Complete(withCallbacks);
                if (kill) t.Kill();
            }
            return n;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float a = 0f;
            return add(new Tweener
            {
                duration = duration,
                startfn = () => a = getter(),
                setfn = p => setter(ShortcutExtensions.lerp(a, endValue, p)),
            });
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int a = 0;
            return add(new Tweener
            {
                duration = duration,
                startfn = () => a = getter(),
                setfn = p => setter(p >= 1f ? endValue : (int)Math.Round(a + (endValue - a) * (double)p)),
            });
        }

        public static Sequence Sequence() { return add(new Sequence()); }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// This stub ignores ignoreTimeScale: the delay advances by Engine.step like every other
        /// tween. In DOTween, true makes the delay independent of Time.timeScale.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.add(new Tweener { duration = delay, ease = Ease.Linear, oncomplete = callback });
        }
    }

    public static class TweenExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.oncomplete = action;
            return t;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null) { UnityEngine.Debug.LogWarning("DOTween: Kill was called on a null tween"); return; }
            if (!t.active) return;
            if (complete) t.Complete();
            t.kill();
        }

        public static void Complete(this Tween t) { t.Complete(false); }

        // Jumps to the end value. A sequence's own InsertCallback/AppendCallback callbacks fire only withCallbacks.
        public static void Complete(this Tween t, bool withCallbacks)
        {
            if (t == null) { UnityEngine.Debug.LogWarning("DOTween: Complete was called on a null tween"); return; }
            if (!t.active || t.owner != null) return;
            if (t.targetgone) { t.kill(); return; }
            t.moveto(t.duration, withCallbacks);
            t.kill();
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.add(s.end, t, null);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.add(s.end, null, callback);
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            s.add(atPosition, null, callback);
            return s;
        }
    }
}
