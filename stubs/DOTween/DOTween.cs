// Stand-in for DOTween (DG.Tweening), not DOTween's code: the shortcuts and settings that the game
// calls. Tweens are advanced every frame by a hidden DontDestroyOnLoad object.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// This stub has only these three eases; DOTween offers many more.
    /// </summary>
    public enum Ease { OutQuad, InBack, OutBack }
    public enum LoopType { Restart, Yoyo }
    public delegate void TweenCallback();

    /// <summary>Reads its start value at its first update; at the end sets the end value, calls
    /// OnComplete, then is killed. Every kill calls OnKill once.</summary>
    public class Tween
    {
        internal Object target;
        internal float duration, elapsed;
        internal Func<Action<float>> begin;
        Action<float> apply;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete, onKill;
        bool killed;

        internal void Step(float deltaTime)
        {
            if (target == null)
            {
                Kill();
                return;
            }
            apply = apply ?? begin();
            elapsed += deltaTime;
            float total = duration * loops;
            float e = Math.Min(elapsed, total);
            int loop = duration <= 0 ? loops - 1 : Math.Min((int)(e / duration), loops - 1);
            float f = duration <= 0 ? 1 : (e - loop * duration) / duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) f = 1 - f;
            apply(Eased(f));
            if (elapsed < total - 1e-5f) return;
            onComplete?.Invoke();
            Kill();
        }

        float Eased(float f)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.InBack: return f * f * ((s + 1) * f - s);
                case Ease.OutBack: return 1 + (s + 1) * (f - 1) * (f - 1) * (f - 1) + s * (f - 1) * (f - 1);
                default: return 1 - (1 - f) * (1 - f);
            }
        }

        internal void Kill()
        {
            if (killed) return;
            killed = true;
            DOTween.tweens.Remove(this);
            onKill?.Invoke();
        }
    }

    public class DOTween : MonoBehaviour
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTween runner;

        internal static Tween Add(Object target, float duration, Func<Action<float>> begin)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTween>();
            }
            var t = new Tween { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (var t in tweens.ToArray())
                if (tweens.Contains(t)) Engine.Run(() => t.Step(Time.deltaTime));
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform t, Vector3 endValue, float duration)
            => DOTween.Add(t, duration, () => { Vector3 s = t.position; return f => t.position = s + (endValue - s) * f; });

        public static Tween DOMoveX(this Transform t, float endValue, float duration)
            => DOTween.Add(t, duration, () => { float s = t.position.x; return f => t.position = new Vector3(s + (endValue - s) * f, t.position.y, t.position.z); });

        /// <summary>
        /// snapping is ignored here; when it is true, DOTween rounds the moved value to whole
        /// numbers.
        /// </summary>
        public static Tween DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
            => DOTween.Add(t, duration, () => { float s = t.position.y; return f => t.position = new Vector3(t.position.x, s + (endValue - s) * f, t.position.z); });

        public static Tween DOScale(this Transform t, Vector3 endValue, float duration)
            => DOTween.Add(t, duration, () => { Vector3 s = t.localScale; return f => t.localScale = s + (endValue - s) * f; });

        public static Tween DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tween DOScaleX(this Transform t, float endValue, float duration)
            => DOTween.Add(t, duration, () => { float s = t.localScale.x; return f => t.localScale = new Vector3(s + (endValue - s) * f, t.localScale.y, t.localScale.z); });

        public static Tween DOColor(this Graphic g, Color endValue, float duration) => ToColor(g, () => g.color, c => g.color = c, endValue, duration);
        public static Tween DOColor(this SpriteRenderer r, Color endValue, float duration) => ToColor(r, () => r.color, c => r.color = c, endValue, duration);
        public static Tween DOFade(this Graphic g, float endValue, float duration) => ToColor(g, () => g.color, c => g.color = c, endValue, duration);
        public static Tween DOFade(this SpriteRenderer r, float endValue, float duration) => ToColor(r, () => r.color, c => r.color = c, endValue, duration);

        /// <summary>Types the text: the shown part grows with the tween.</summary>
        public static Tween DOText(this Text t, string endValue, float duration, bool richTextEnabled = true)
            => DOTween.Add(t, duration, () => f => t.text = endValue.Substring(0, (int)Math.Round(endValue.Length * Math.Min(1, Math.Max(0, f)))));

        /// <summary>A colour, or only the alpha when the end value is a float.</summary>
        static Tween ToColor(Object target, Func<Color> get, Action<Color> set, object endValue, float duration)
            => DOTween.Add(target, duration, () =>
            {
                Color s = get();
                Color e = endValue is Color c ? c : new Color(s.r, s.g, s.b, (float)endValue);
                return f => set(new Color(s.r + (e.r - s.r) * f, s.g + (e.g - s.g) * f, s.b + (e.b - s.b) * f, s.a + (e.a - s.a) * f));
            });

        /// <summary>Kills the tweens whose target this is.</summary>
        public static void DOKill(this Component target)
        {
            foreach (var t in DOTween.tweens.ToArray())
                if (ReferenceEquals(t.target, target)) t.Kill();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Tween SetEase(this Tween t, Ease ease)
        {
            t.ease = ease;
            return t;
        }

        /// <summary>
        /// DOTween reads loops of -1 as endless. In this stub that makes the total time negative,
        /// so the tween completes and is killed at its first update.
        /// </summary>
        public static Tween SetLoops(this Tween t, int loops, LoopType loopType)
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static Tween OnComplete(this Tween t, TweenCallback action)
        {
            t.onComplete = action;
            return t;
        }

        public static Tween OnKill(this Tween t, TweenCallback action)
        {
            t.onKill = action;
            return t;
        }
    }
}
