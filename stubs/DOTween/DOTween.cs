// Stand-in for the DOTween plug-in: tweens of position, scale, rotation and colour that advance with
// the stand-in engine's frames (scaled time) and call OnComplete when they end. Easing is not modelled.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    /// <summary>
    /// Real DOTween has many more members, such as Ease.InQuad, LoopType.Restart and Incremental,
    /// and other RotateMode values; only these exist here.
    /// </summary>
    public enum Ease { Linear, OutBack }
    public enum LoopType { Yoyo }
    public enum RotateMode { Fast }

    public class Tweener
    {
        UnityEngine.Object m_target;
        Func<Action<float>> m_begin;
        Action<float> m_apply;
        float m_duration, m_elapsed, m_delay;
        int m_loops = 1, m_done;
        LoopType m_loopType;
        bool m_back;
        TweenCallback m_onComplete;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            m_target = target; m_duration = duration; m_begin = begin;
            PlayerLoop.updaters.Add(update);
        }

        internal static Tweener To<T>(UnityEngine.Object target, float duration, Func<T> get, Action<T> set, T to, Func<T, T, float, T> lerp)
        {
            return new Tweener(target, duration, () => { T from = get(); return t => set(lerp(from, to, t)); });
        }

        public Tweener SetEase(Ease ease) { return this; }
        public Tweener SetLoops(int loops, LoopType type) { m_loops = loops; m_loopType = type; return this; }
        public Tweener SetDelay(float delay) { m_delay = delay; return this; }
        public Tweener OnComplete(TweenCallback callback) { m_onComplete = callback; return this; }

        bool update()
        {
            if (!m_target) return false;
            if (m_delay > 0) { m_delay -= Time.deltaTime; if (m_delay > 0) return true; }
            if (m_apply == null) m_apply = m_begin();
            m_elapsed += Time.deltaTime;
            float t = m_duration <= 0 ? 1 : Math.Min(1, m_elapsed / m_duration);
            m_apply(m_back ? 1 - t : t);
            if (t < 1) return true;
            if (m_loops < 0 || ++m_done < m_loops)
            {
                m_elapsed = 0;
                if (m_loopType == LoopType.Yoyo) m_back = !m_back;
                return true;
            }
            m_onComplete?.Invoke();
            return false;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 to, float duration)
        {
            return Tweener.To(t, duration, () => t.position, v => t.position = v, to, Vector3.Lerp);
        }
        public static Tweener DOMoveX(this Transform t, float to, float duration)
        {
            return Tweener.To(t, duration, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), to, (a, b, k) => a + (b - a) * k);
        }
        public static Tweener DOScale(this Transform t, Vector3 to, float duration)
        {
            return Tweener.To(t, duration, () => t.localScale, v => t.localScale = v, to, Vector3.Lerp);
        }
        public static Tweener DOScaleY(this Transform t, float to, float duration)
        {
            return Tweener.To(t, duration, () => t.localScale.y, y => t.localScale = new Vector3(t.localScale.x, y, t.localScale.z), to, (a, b, k) => a + (b - a) * k);
        }
        /// <summary>
        /// The mode is ignored and Euler angles are lerped straight, so 350 to 10 degrees turns 340
        /// degrees back through 180, where real DOTween's Fast mode takes the short 20-degree way.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Tweener.To(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, to, Vector3.Lerp);
        }
        public static Tweener DOColor(this SpriteRenderer r, Color to, float duration)
        {
            return Tweener.To(r, duration, () => r.color, c => r.color = c, to, Color.Lerp);
        }
        public static Tweener DOColor(this tk2dSprite s, Color to, float duration)
        {
            return Tweener.To(s, duration, () => s.color, c => s.color = c, to, Color.Lerp);
        }
        public static Tweener DOColor(this tk2dTextMesh m, Color to, float duration)
        {
            return Tweener.To(m, duration, () => m.color, c => m.color = c, to, Color.Lerp);
        }
    }
}
