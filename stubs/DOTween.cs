// Stand-in for DOTween (DG.Tweening): a small working replacement that runs the tweens the game
// starts over time, frame by frame, with their eases, loops, unscaled update and completion.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        OutQuad,
        InExpo,
        OutQuart,
        InOutQuart,
        OutCubic,
        OutBounce
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// Only loops and loop type can be set here; the DOTween class also carries ease, delay and
    /// callbacks for SetAs to copy.
    /// </summary>
    public class TweenParams
    {
        internal int loops = 1;
        internal LoopType loopType;

        /// <summary>
        /// loops -1 repeats for ever.
        /// </summary>
        public TweenParams SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }
    }

    /// <summary>
    /// Moves a value from where it stands when the tween is made to its end over the duration;
    /// the first change comes with the next frame.
    /// </summary>
    public class Tweener
    {
        private static readonly List<Tweener> running = new List<Tweener>();

        private object target;
        private float duration;
        private float elapsed;
        private Action<float> apply;
        private Ease ease = Ease.OutQuad;
        private bool unscaled;
        private int loops = 1;
        private LoopType loopType;
        private Action onComplete;
        private bool killed;

        internal static Tweener Start(object target, float duration, Action<float> apply)
        {
            Tweener tween = new Tweener { target = target, duration = duration, apply = apply };
            running.Add(tween);
            return tween;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>
        /// true runs the tween on unscaled time, so it goes on while timeScale is 0.
        /// </summary>
        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        public Tweener SetAs(TweenParams tweenParams)
        {
            loops = tweenParams.loops;
            loopType = tweenParams.loopType;
            return this;
        }

        internal static int Kill(object target)
        {
            List<Tweener> found = running.FindAll(t => t.target == target && !t.killed);
            found.ForEach(t => t.killed = true);
            return found.Count;
        }

        internal static void UpdateAll(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tweener t in running.ToArray())
            {
                if (t.killed || (t.target is UnityEngine.Object o && o == null))
                {
                    t.killed = true;
                    continue;
                }
                t.elapsed += t.unscaled ? unscaledDeltaTime : deltaTime;
                bool done = t.loops >= 0 && t.elapsed >= t.duration * t.loops;
                int cycle = done ? t.loops - 1 : (int)(t.elapsed / t.duration);
                float progress = done ? 1 : (t.elapsed - cycle * t.duration) / t.duration;
                if (t.loopType == LoopType.Yoyo && cycle % 2 == 1)
                {
                    progress = 1 - progress;
                }
                t.apply(Evaluate(t.ease, progress));
                if (done)
                {
                    t.killed = true;
                    Engine.Run(() => t.onComplete?.Invoke());
                }
            }
            running.RemoveAll(t => t.killed);
        }

        private static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.InExpo:
                    return p <= 0 ? 0 : (float)Math.Pow(2, 10 * (p - 1));
                case Ease.OutQuart:
                    return 1 - (float)Math.Pow(1 - p, 4);
                case Ease.InOutQuart:
                    return p < 0.5f ? 8 * (float)Math.Pow(p, 4) : 1 - 8 * (float)Math.Pow(1 - p, 4);
                case Ease.OutCubic:
                    return 1 - (float)Math.Pow(1 - p, 3);
                case Ease.OutBounce:
                    if (p < 1 / 2.75f)
                    {
                        return 7.5625f * p * p;
                    }
                    if (p < 2 / 2.75f)
                    {
                        p -= 1.5f / 2.75f;
                        return 7.5625f * p * p + 0.75f;
                    }
                    if (p < 2.5f / 2.75f)
                    {
                        p -= 2.25f / 2.75f;
                        return 7.5625f * p * p + 0.9375f;
                    }
                    p -= 2.625f / 2.75f;
                    return 7.5625f * p * p + 0.984375f;
                default:
                    return 1 - (1 - p) * (1 - p);
            }
        }
    }

    public static class ShortcutExtensions
    {
        private static float Lerp(float from, float to, float p)
        {
            return from + (to - from) * p;
        }

        private static Vector3 Lerp(Vector3 from, Vector3 to, float p)
        {
            return from + (to - from) * p;
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.position.x;
            return Tweener.Start(target, duration, p => { Vector3 v = target.position; v.x = Lerp(from, endValue, p); target.position = v; });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.position.y;
            return Tweener.Start(target, duration, p => { Vector3 v = target.position; v.y = Lerp(from, endValue, p); target.position = v; });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return Tweener.Start(target, duration, p => target.position = Lerp(from, endValue, p));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localPosition;
            return Tweener.Start(target, duration, p => target.localPosition = Lerp(from, endValue, p));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.y;
            return Tweener.Start(target, duration, p => target.localPosition.y = Lerp(from, endValue, p));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return Tweener.Start(target, duration, p => target.localScale = Lerp(from, endValue, p));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = target.color.a;
            return Tweener.Start(target, duration, p => target.color.a = Lerp(from, endValue, p));
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float from = target.color.a;
            return Tweener.Start(target, duration, p => target.color.a = Lerp(from, endValue, p));
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float from = target.volume;
            return Tweener.Start(target, duration, p => target.volume = Lerp(from, endValue, p));
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            float from = target.orthographicSize;
            return Tweener.Start(target, duration, p => target.orthographicSize = Lerp(from, endValue, p));
        }

        /// <summary>
        /// This stub has no complete flag. DOTween's DOKill(complete) can first jump killed tweens
        /// to their end and fire OnComplete, while here they are always stopped where they stand.
        /// </summary>
        public static int DOKill(this Component target)
        {
            return Tweener.Kill(target);
        }
    }
}
