/*
 * Stand-in for DOTween (DG.Tweening), written from the game's callers. A tween runs on the frame
 * call (Time.Frame), linearly from the target's value when it was made to the end value, with
 * loops (Restart or Yoyo); OnComplete runs after its last loop. DOComplete jumps a target's
 * running tweens to their end and fires their callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        Fast,
        LocalAxisAdd
    }

    public enum ScrambleMode
    {
        None,
        All
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> s_Tweens = new List<Tweener>();

        internal static void Step(float seconds)
        {
            foreach (Tweener tween in s_Tweens.ToArray())
            {
                if (s_Tweens.Contains(tween))
                {
                    tween.Step(seconds);
                }
            }
        }
    }

    public abstract class Tween
    {
    }

    public class Tweener : Tween
    {
        internal readonly object m_Target;
        readonly float m_Duration;
        readonly Action<float> m_Apply;
        float m_Elapsed;
        int m_Loops = 1;
        LoopType m_LoopType;
        TweenCallback m_OnComplete;

        /// <summary>
        /// apply sets the target at a progress from 0 (start value) to 1 (end value).
        /// </summary>
        internal Tweener(object target, float duration, Action<float> apply)
        {
            m_Target = target;
            m_Duration = duration;
            m_Apply = apply;
            DOTween.s_Tweens.Add(this);
        }

        /// <summary>
        /// -1 loops for ever.
        /// </summary>
        public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            m_Loops = loops;
            m_LoopType = loopType;
            return this;
        }

        /// <summary>
        /// Replaces the callback; null clears it.
        /// </summary>
        public Tweener OnComplete(TweenCallback action)
        {
            m_OnComplete = action;
            return this;
        }

        internal void Step(float seconds)
        {
            if (m_Target is UnityEngine.Object target && target == null)
            {
                DOTween.s_Tweens.Remove(this);
                return;
            }
            m_Elapsed += seconds;
            if (m_Loops >= 0 && m_Elapsed >= m_Duration * m_Loops)
            {
                Complete();
                return;
            }
            int loop = (int)(m_Elapsed / m_Duration);
            float progress = (m_Elapsed - loop * m_Duration) / m_Duration;
            m_Apply(m_LoopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - progress : progress);
        }

        internal void Complete()
        {
            DOTween.s_Tweens.Remove(this);
            m_Apply(m_LoopType == LoopType.Yoyo && m_Loops % 2 == 0 ? 0 : 1);
            m_OnComplete?.Invoke();
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float start = target.color.a;
            return new Tweener(target, duration, t =>
            {
                Color color = target.color;
                color.a = Lerp(start, endValue, t);
                target.color = color;
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color start = target.color;
            return new Tweener(target, duration, t => target.color = Color.Lerp(start, endValue, t));
        }

        /// <summary>
        /// LocalAxisAdd adds endValue to the angles; Fast turns to endValue.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = target.localEulerAngles;
            Vector3 end = mode == RotateMode.LocalAxisAdd ? start + endValue : endValue;
            return new Tweener(target, duration, t => target.localEulerAngles = new Vector3(Lerp(start.x, end.x, t), Lerp(start.y, end.y, t), Lerp(start.z, end.z, t)));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 start = target.anchoredPosition;
            return new Tweener(target, duration, t => target.anchoredPosition = new Vector2(Lerp(start.x, endValue.x, t), Lerp(start.y, endValue.y, t)));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float start = target.localPosition.x;
            return new Tweener(target, duration, t => target.localPosition = new Vector3(Lerp(start, endValue, t), target.localPosition.y, target.localPosition.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = target.localPosition.y;
            return new Tweener(target, duration, t => target.localPosition = new Vector3(target.localPosition.x, Lerp(start, endValue, t), target.localPosition.z));
        }

        /// <summary>
        /// The text is set when the tween ends.
        /// </summary>
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None)
        {
            return new Tweener(target, duration, t =>
            {
                if (t >= 1)
                {
                    target.text = endValue;
                }
            });
        }

        /// <summary>
        /// Jumps the target's running tweens to their end and fires their callbacks.
        /// </summary>
        public static int DOComplete(this Component target)
        {
            Tweener[] running = DOTween.s_Tweens.Where(tween => ReferenceEquals(tween.m_Target, target)).ToArray();
            foreach (Tweener tween in running)
            {
                tween.Complete();
            }
            return running.Length;
        }
    }

    /// <summary>
    /// A tween set up in the inspector: a plain component whose DOPlay starts it playing.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public bool isPlaying { get; private set; }

        public void DOPlay()
        {
            isPlaying = true;
        }
    }
}
