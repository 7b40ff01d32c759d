// Stand-in for DOTween (DG.Tweening): tweens, sequences and their settings (loops, ease, relative, OnComplete, Kill).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// A timed change played over its loops (-1 loops: forever). A tween reads its start values on
    /// its first frame, so settings made right after creation still apply.
    /// </summary>
    public abstract class Tween
    {
        internal UnityEngine.Object m_Target;
        internal float m_Duration;
        internal int m_Loops = 1;
        internal LoopType m_LoopType = LoopType.Restart;
        internal Ease m_Ease = Ease.Linear;
        internal bool m_IsRelative;
        internal Action m_OnComplete;
        internal bool m_IsKilled;
        private bool m_Started;
        private float m_Elapsed;
        private int m_CompletedLoops;

        /// <summary>
        /// Stops the tween where it is.
        /// </summary>
        public void Kill(bool complete = false)
        {
            m_IsKilled = true;
        }

        // Reads the start values.
        protected abstract void Begin();

        // Sets the target at the eased position (0 = start, 1 = end) of one loop.
        protected abstract void Apply(float position);

        internal void Advance(float deltaTime)
        {
            if (m_IsKilled)
            {
                return;
            }
            if (!ReferenceEquals(m_Target, null) && m_Target == null)
            {
                m_IsKilled = true;
                return;
            }
            StartOnce();
            m_Elapsed += deltaTime;
            while (m_Elapsed >= m_Duration)
            {
                Goto(1f);
                m_CompletedLoops++;
                if (m_Loops >= 0 && m_CompletedLoops >= m_Loops)
                {
                    Complete();
                    return;
                }
                m_Elapsed -= m_Duration;
                if (m_Duration <= 0f)
                {
                    return;
                }
            }
            Goto(m_Elapsed / m_Duration);
        }

        // Plays the first loop at the given time (used by a sequence holding this tween).
        internal void GotoTime(float time)
        {
            StartOnce();
            Goto(m_Duration > 0f ? Math.Min(time / m_Duration, 1f) : 1f);
        }

        private void StartOnce()
        {
            if (!m_Started)
            {
                m_Started = true;
                Begin();
            }
        }

        private void Goto(float fraction)
        {
            if (m_LoopType == LoopType.Yoyo && m_CompletedLoops % 2 == 1)
            {
                fraction = 1f - fraction;
            }
            Apply(Evaluate(m_Ease, fraction));
        }

        private void Complete()
        {
            m_IsKilled = true;
            if (m_OnComplete != null)
            {
                m_OnComplete();
            }
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return t * (2f - t);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * (2.70158f * t + 1.70158f) + 1f;
                default:
                    return t;
            }
        }
    }

    /// <summary>
    /// A tween of one target value, made by the DO... shortcuts. Default ease: OutQuad.
    /// </summary>
    public class Tweener : Tween
    {
        // Given whether the tween is relative, reads the start value and returns the setter.
        private readonly Func<bool, Action<float>> m_Setup;
        private Action<float> m_Set;

        internal Tweener(UnityEngine.Object target, float duration, Func<bool, Action<float>> setup)
        {
            m_Target = target;
            m_Duration = duration;
            m_Ease = Ease.OutQuad;
            m_Setup = setup;
        }

        protected override void Begin()
        {
            m_Set = m_Setup(m_IsRelative);
        }

        protected override void Apply(float position)
        {
            m_Set(position);
        }
    }

    /// <summary>
    /// Plays its appended tweens one after another; each starts from where the one before ended.
    /// </summary>
    public class Sequence : Tween
    {
        private readonly List<Tween> m_Tweens = new List<Tween>();

        internal Sequence()
        {
        }

        public Sequence Append(Tween tween)
        {
            DOTween.Remove(tween);
            m_Tweens.Add(tween);
            m_Duration += tween.m_Duration;
            return this;
        }

        protected override void Begin()
        {
        }

        protected override void Apply(float position)
        {
            float time = position * m_Duration;
            float start = 0f;
            foreach (Tween tween in m_Tweens)
            {
                if (time < start)
                {
                    break;
                }
                tween.GotoTime(time - start);
                start += tween.m_Duration;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            tween.m_Loops = loops;
            tween.m_LoopType = loopType;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.m_Ease = ease;
            return tween;
        }

        // The end value is taken as an offset from the start value.
        public static T SetRelative<T>(this T tween, bool isRelative) where T : Tween
        {
            tween.m_IsRelative = isRelative;
            return tween;
        }

        public static T OnComplete<T>(this T tween, Action action) where T : Tween
        {
            tween.m_OnComplete = action;
            return tween;
        }
    }
}
