// Stand-in for DOTween's shortcut extensions (ShortcutExtensions and the UI, Audio, Sprite and TextMeshPro modules) used by the game.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static float lerp(float a, float b, float p) { return p >= 1f ? b : a + (b - a) * p; }
        static float snap(float v, bool s) { return s ? (float)Math.Round(v) : v; }
        static Vector3 lerp(Vector3 a, Vector3 b, float p, bool s = false)
        {
            return new Vector3(snap(lerp(a.x, b.x, p), s), snap(lerp(a.y, b.y, p), s), snap(lerp(a.z, b.z, p), s));
        }
        static Color lerp(Color a, Color b, float p)
        {
            return new Color(lerp(a.r, b.r, p), lerp(a.g, b.g, p), lerp(a.b, b.b, p), lerp(a.a, b.a, p));
        }

        // A tweener on target: start() reads the start value on the first step, set(p) applies the eased fraction p.
        static Tweener make(UnityEngine.Object target, float duration, Action start, Action<float> set, Ease ease = Ease.OutQuad)
        {
            return DOTween.add(new Tweener { target = target, duration = duration, startfn = start, setfn = set, ease = ease });
        }

        // ---- Transform: move
        static Tweener move(Transform t, bool local, int axis, Vector3 end, float duration, bool snapping)
        {
            Vector3 a = default;
            Func<Vector3> get = () => local ? t.localPosition : t.position;
            Action<Vector3> put = v => { if (local) t.localPosition = v; else t.position = v; };
            return make(t, duration, () => a = get(), p =>
            {
                Vector3 v = lerp(a, end, p, snapping), c = get();
                if (axis == 0) c = new Vector3(v.x, c.y, c.z);
                else if (axis == 1) c = new Vector3(c.x, v.y, c.z);
                else c = v;
                put(c);
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) { return move(target, false, -1, endValue, duration, snapping); }
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) { return move(target, false, 0, new Vector3(endValue, 0f, 0f), duration, snapping); }
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) { return move(target, false, 1, new Vector3(0f, endValue, 0f), duration, snapping); }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) { return move(target, true, -1, endValue, duration, snapping); }
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) { return move(target, true, 0, new Vector3(endValue, 0f, 0f), duration, snapping); }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) { return move(target, true, 1, new Vector3(0f, endValue, 0f), duration, snapping); }

        // ---- Transform: rotate. Fast takes the shortest way per axis; FastBeyond360 turns the whole difference (-1080 = three turns).
        static float shortest(float d) { d %= 360f; if (d > 180f) d -= 360f; else if (d <= -180f) d += 360f; return d; }

        static Tweener rotate(Transform t, bool local, Vector3 end, float duration, RotateMode mode)
        {
            Vector3 a = default, b = default;
            return make(t, duration, () =>
            {
                a = local ? t.localEulerAngles : t.eulerAngles;
                b = mode == RotateMode.FastBeyond360 ? end
                    : new Vector3(a.x + shortest(end.x - a.x), a.y + shortest(end.y - a.y), a.z + shortest(end.z - a.z));
            }, p =>
            {
                Vector3 v = lerp(a, b, p);
                if (local) t.localEulerAngles = v; else t.eulerAngles = v;
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) { return rotate(target, false, endValue, duration, mode); }
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) { return rotate(target, true, endValue, duration, mode); }

        // ---- Transform: scale
        static Tweener scale(Transform t, int axis, Vector3 end, float duration)
        {
            Vector3 a = default;
            return make(t, duration, () => a = t.localScale, p =>
            {
                Vector3 v = lerp(a, end, p), c = t.localScale;
                if (axis == 0) v = new Vector3(v.x, c.y, c.z);
                else if (axis == 1) v = new Vector3(c.x, v.y, c.z);
                t.localScale = v;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) { return scale(target, -1, endValue, duration); }
        public static Tweener DOScaleX(this Transform target, float endValue, float duration) { return scale(target, 0, new Vector3(endValue, 0f, 0f), duration); }
        public static Tweener DOScaleY(this Transform target, float endValue, float duration) { return scale(target, 1, new Vector3(0f, endValue, 0f), duration); }

        // ---- Transform: jump. x/z go straight to the end, y follows numJumps arcs of height jumpPower above the straight line.
        static Sequence jump(Transform t, bool local, Vector3 end, float power, int jumps, float duration, bool snapping)
        {
            if (jumps < 1) jumps = 1;
            Vector3 a = default;
            var inner = new Tweener
            {
                target = t, duration = duration, ease = Ease.Linear,
                startfn = () => a = local ? t.localPosition : t.position,
                setfn = p =>
                {
                    Vector3 v = lerp(a, end, p);
                    float f = p * jumps; f -= (float)Math.Floor(f);
                    if (p < 1f) v = new Vector3(v.x, v.y + power * 4f * f * (1f - f), v.z);
                    if (snapping) v = new Vector3(snap(v.x, true), snap(v.y, true), snap(v.z, true));
                    if (local) t.localPosition = v; else t.position = v;
                },
            };
            var s = DOTween.Sequence();
            s.target = t;
            s.Append(inner);
            return s;
        }

        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) { return jump(target, false, endValue, jumpPower, numJumps, duration, snapping); }
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) { return jump(target, true, endValue, jumpPower, numJumps, duration, snapping); }

        // ---- Transform: shake. vibrato*duration random offsets in the xy plane, each turned about 180 +/- randomness
        // degrees from the last, shrinking to nothing when fadeOut; the last point is the start position.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 a = default;
            Vector3[] pts = null;
            return make(target, duration, () =>
            {
                a = target.localPosition;
                int n = Math.Max(2, (int)Math.Round(vibrato * duration));
                pts = new Vector3[n + 1];
                pts[0] = pts[n] = new Vector3(0f, 0f, 0f);
                double ang = DOTween.random.NextDouble() * 360.0;
                for (int i = 1; i < n; i++)
                {
                    float s = fadeOut ? strength * (n - i) / n : strength;
                    if (i > 1) ang += 180.0 + (DOTween.random.NextDouble() * 2 - 1) * randomness;
                    double r = ang * Math.PI / 180.0;
                    pts[i] = new Vector3((float)Math.Cos(r) * s, (float)Math.Sin(r) * s, 0f);
                }
            }, p =>
            {
                int n = pts.Length - 1;
                float f = p * n;
                int i = Math.Min((int)f, n - 1);
                Vector3 o = lerp(pts[i], pts[i + 1], f - i);
                target.localPosition = p >= 1f ? a : new Vector3(snap(a.x + o.x, snapping), snap(a.y + o.y, snapping), snap(a.z + o.z, snapping));
            }, Ease.Linear);
        }

        // ---- Component: tweens recorded with this target
        public static int DOKill(this Component target, bool complete = false) { return DOTween.bytarget(target, complete, true); }
        public static int DOComplete(this Component target, bool withCallbacks = false) { return DOTween.bytarget(target, true, false, withCallbacks); }

        // ---- Audio, Sprite, UI and TextMeshPro modules
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            // Unlike DOTween's audio module, which clamps endValue to 0..1 before tweening the
            // volume, this stub passes endValue through unclamped.
            float a = 0f;
            return make(target, duration, () => a = target.volume, p => target.volume = lerp(a, endValue, p));
        }

        static Tweener fade(UnityEngine.Object target, Func<Color> get, Action<Color> put, float end, float duration)
        {
            float a = 0f;
            return make(target, duration, () => a = get().a, p => { Color c = get(); put(new Color(c.r, c.g, c.b, lerp(a, end, p))); });
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) { return fade(target, () => target.color, c => target.color = c, endValue, duration); }
        // Image, Text and TextMeshPro's texts are all Graphics.
        public static Tweener DOFade(this Graphic target, float endValue, float duration) { return fade(target, () => target.color, c => target.color = c, endValue, duration); }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color a = default;
            return make(target, duration, () => a = target.color, p => target.color = lerp(a, endValue, p));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = Math.Max(0f, Math.Min(1f, endValue));
            float a = 0f;
            return make(target, duration, () => a = target.fillAmount, p => target.fillAmount = lerp(a, endValue, p));
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 a = default;
            return make(target, duration, () => a = target.sizeDelta,
                p => target.sizeDelta = new Vector2(snap(lerp(a.x, endValue.x, p), snapping), snap(lerp(a.y, endValue.y, p), snapping)));
        }

        // ---- Text.DOText: types endValue over the current text.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            string a = "", b = endValue ?? "";
            return make(target, duration, () => a = target.text ?? "",
                p => target.text = typed(a, b, p, richTextEnabled, scrambleMode, scrambleChars));
        }

        const string scramblepool = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        // Splits s into letters and (with rich text) whole tags such as <size=40> or </color>.
        static List<string> tokens(string s, bool rich)
        {
            var l = new List<string>();
            for (int i = 0; i < s.Length; i++)
            {
                if (rich && s[i] == '<')
                {
                    int close = s.IndexOf('>', i + 1), open = s.IndexOf('<', i + 1);
                    int k = i + 1 < s.Length && s[i + 1] == '/' ? i + 2 : i + 1;
                    if (close > k && (open < 0 || open > close) && char.IsLetter(s[k]))
                    {
                        l.Add(s.Substring(i, close - i + 1));
                        i = close;
                        continue;
                    }
                }
                if (char.IsHighSurrogate(s[i]) && i + 1 < s.Length) { l.Add(s.Substring(i, 2)); i++; }
                else l.Add(s[i].ToString());
            }
            return l;
        }

        static bool istag(string tok) { return tok.Length > 2 && tok[0] == '<'; }
        static string tagname(string tok)
        {
            int i = tok[1] == '/' ? 2 : 1, j = i;
            while (j < tok.Length && char.IsLetter(tok[j])) j++;
            return tok.Substring(i, j - i);
        }

        // Tags opened and not yet closed before letter n of toks (the full opening tags).
        static List<string> opentags(List<string> toks, int n, StringBuilder sb)
        {
            var open = new List<string>();
            int seen = 0;
            foreach (var tok in toks)
            {
                if (istag(tok))
                {
                    if (seen >= n) break;
                    if (tok[1] == '/') { int i = open.FindLastIndex(o => tagname(o) == tagname(tok)); if (i >= 0) open.RemoveAt(i); }
                    else open.Add(tok);
                    sb?.Append(tok);
                    continue;
                }
                if (seen >= n) break;
                seen++;
                sb?.Append(tok);
            }
            return open;
        }

        // The text at eased fraction p: the first letters of the end text (tags copied whole, open tags closed),
        // then either random letters for the rest of the end text (scramble) or what is left of the start text.
        internal static string typed(string a, string b, float p, bool rich, ScrambleMode mode, string chars)
        {
            if (p >= 1f) return b;
            List<string> ta = tokens(a, rich), tb = tokens(b, rich);
            int na = 0, nb = 0;
            foreach (var t in ta) if (!istag(t)) na++;
            foreach (var t in tb) if (!istag(t)) nb++;
            int n = (int)Math.Round(p * Math.Max(na, nb));
            int m = Math.Min(n, nb);
            var sb = new StringBuilder();
            var open = opentags(tb, m, sb);
            for (int i = open.Count - 1; i >= 0; i--) sb.Append("</").Append(tagname(open[i])).Append('>');
            if (mode == ScrambleMode.All)
            {
                // This stub takes scrambleChars under ScrambleMode.All. In DOTween, All always
                // draws from A-Z, a-z and 0-9, and custom characters apply only with
                // ScrambleMode.Custom.
                string pool = string.IsNullOrEmpty(chars) ? scramblepool : chars;
                for (int i = m; i < nb; i++) sb.Append(pool[DOTween.random.Next(pool.Length)]);
            }
            else if (n < na)
            {
                // the rest of the start text, from its letter n, with the tags still open there
                int seen = 0;
                foreach (var o in opentags(ta, n, null)) sb.Append(o);
                foreach (var tok in ta)
                {
                    if (seen >= n) sb.Append(tok);
                    if (!istag(tok)) seen++;
                }
            }
            // drop tag pairs left empty at the cut, e.g. <size=40></size>
            string r = sb.ToString(), e;
            while ((e = emptypair.Replace(r, "")) != r) r = e;
            return r;
        }

        static readonly Regex emptypair = new Regex(@"<([A-Za-z]+)(=[^<>]*)?></\1>");
    }
}
