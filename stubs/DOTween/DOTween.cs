// Stand-in for the DOTween library: transform moves that ease out (quadratic) on scaled time, driven
// by a component on an object kept across scenes, with OnComplete, kill, pause and play.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LogBehaviour { ErrorsOnly }

    public class Tweener
    {
        internal Transform target;
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 start, end;
        internal float duration, elapsed;
        internal bool paused;
        internal TweenCallback onComplete;

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();
        static GameObject driver;

        /// <summary>
        /// Init ignores all three settings in this stub and only creates the driver, unlike
        /// DOTween, where recycling, safe mode and log behaviour take effect.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) => Drive();

        public static void KillAll() => tweens.Clear();

        static void Drive()
        {
            if (driver != null) return;
            tweens.Clear();
            driver = new GameObject("[DOTween]");
            driver.AddComponent<DOTweenComponent>();
            UnityEngine.Object.DontDestroyOnLoad(driver);
        }

        internal static Tweener To(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            Drive();
            var t = new Tweener { target = target, get = get, set = set, start = get(), end = end, duration = duration };
            tweens.Add(t);
            return t;
        }

        /// <summary>Moves every running tween on; a tween whose target is gone is dropped.</summary>
        internal static void Update(float dt)
        {
            foreach (Tweener t in tweens.ToList())
            {
                if (!tweens.Contains(t) || t.paused) continue;
                if (t.target == null) { tweens.Remove(t); continue; }
                t.elapsed = Math.Min(t.duration, t.elapsed + dt);
                float f = t.duration > 0 ? t.elapsed / t.duration : 1;
                f = 1 - (1 - f) * (1 - f);
                t.set(t.start + (t.end - t.start) * f);
                if (t.elapsed < t.duration) continue;
                tweens.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            DOTween.To(target, () => target.position, v => target.position = new Vector3(v.x, target.position.y, target.position.z),
                       new Vector3(endValue, 0, 0), duration);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            DOTween.To(target, () => target.localPosition, v => target.localPosition = new Vector3(v.x, target.localPosition.y, target.localPosition.z),
                       new Vector3(endValue, 0, 0), duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        /// <summary>
        /// DOKill, DOPause and DOPlay return nothing here, unlike DOTween, where they return how
        /// many tweens they affected.
        /// </summary>
        public static void DOKill(this Transform target) => DOTween.tweens.RemoveAll(t => t.target == target);

        public static void DOPause(this Transform target) => DOTween.tweens.FindAll(t => t.target == target).ForEach(t => t.paused = true);

        public static void DOPlay(this Transform target) => DOTween.tweens.FindAll(t => t.target == target).ForEach(t => t.paused = false);
    }
}
