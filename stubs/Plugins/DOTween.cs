// Stand-in for DOTween (DG.Tweening): a small replacement of the called tweens; each moves its value linearly from the start to the end over the duration, driven by the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd
    }

    public class Tweener
    {
        private readonly UnityEngine.Object target;
        private readonly float duration;
        private readonly Action<float> apply;
        private float elapsed;

        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
        }

        /// <summary>
        /// Moves on by deltaTime and applies the value; true when the tween is over, or its target
        /// is destroyed.
        /// </summary>
        internal bool Advance(float deltaTime)
        {
            if (target == null)
            {
                return true;
            }
            elapsed += deltaTime;
            float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            apply(t);
            return t >= 1f;
        }
    }

    /// <summary>
    /// The hidden object whose Update advances every running tween by Time.deltaTime.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;

        private readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Play(UnityEngine.Object target, float duration, Action<float> apply)
        {
            Tweener tween = new Tweener(target, duration, apply);
            if (duration <= 0f)
            {
                tween.Advance(0f);
                return tween;
            }
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            instance.tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Tweens run in the order they were started, so of two tweens on the same value the later
        /// one wins.
        /// </summary>
        void Update()
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.Advance(Time.deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = target.localPosition;
            return TweenRunner.Play(target, duration, t =>
            {
                Vector3 v = Vector3.Lerp(start, endValue, t);
                target.localPosition = snapping ? new Vector3(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y), Mathf.RoundToInt(v.z)) : v;
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.localPosition.x;
            return TweenRunner.Play(target, duration, t =>
            {
                Vector3 v = target.localPosition;
                v.x = Mathf.Lerp(start, endValue, t);
                if (snapping)
                {
                    v.x = Mathf.RoundToInt(v.x);
                }
                target.localPosition = v;
            });
        }

        /// <summary>
        /// Fast takes the shortest way to the end angles; FastBeyond360 turns the full difference
        /// (0 to 360 is one whole turn); the two Add modes turn by endValue from the start.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = target.localEulerAngles;
            Vector3 end = endValue;
            if (mode == RotateMode.Fast)
            {
                end = start + new Vector3(ShortestTurn(start.x, endValue.x), ShortestTurn(start.y, endValue.y), ShortestTurn(start.z, endValue.z));
            }
            else if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd)
            {
                end = start + endValue;
            }
            return TweenRunner.Play(target, duration, t =>
            {
                target.localEulerAngles = Vector3.Lerp(start, end, t);
            });
        }

        private static float ShortestTurn(float from, float to)
        {
            float turn = (to - from) % 360f;
            if (turn > 180f)
            {
                turn -= 360f;
            }
            else if (turn < -180f)
            {
                turn += 360f;
            }
            return turn;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color start = target.color;
            return TweenRunner.Play(target, duration, t =>
            {
                target.color = Color.Lerp(start, endValue, t);
            });
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            Color start = target.color;
            return TweenRunner.Play(target, duration, t =>
            {
                target.color = Color.Lerp(start, endValue, t);
            });
        }
    }
}
