// Stand-in for DOTween (a small working replacement, not DOTween itself): tweens of a transform's
// local x, driven each frame on scaled time by a script on the "[DOTween]" object, with DOTween's
// default ease (out-quad).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal TweenCallback onComplete;
    }

    public class Tweener : Tween
    {
        internal Transform target;
        internal float from, to, duration, elapsed;

        /// <summary>Moves the target; true once the tween has reached its end.</summary>
        internal bool Step(float deltaTime)
        {
            elapsed += deltaTime;
            float p = duration > 0 ? System.Math.Min(elapsed / duration, 1) : 1;
            Vector3 at = target.localPosition;
            at.x = from + (to - from) * (1 - (1 - p) * (1 - p));
            target.localPosition = at;
            return p >= 1;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();
        static GameObject driver;

        internal static Tweener Add(Tweener t)
        {
            if (driver == null)
            {
                driver = new GameObject("[DOTween]");
                driver.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }

        /// <summary>Drops every running tween without completing it.</summary>
        public static int KillAll()
        {
            int killed = tweens.Count;
            tweens.Clear();
            return killed;
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            foreach (var t in DOTween.tweens.ToArray())
            {
                if (!DOTween.tweens.Contains(t) || !t.Step(Time.deltaTime)) continue;
                DOTween.tweens.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            DOTween.Add(new Tweener { target = target, from = target.localPosition.x, to = endValue, duration = duration });
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
