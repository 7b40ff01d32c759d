// Stand-in for DOTween (DG.Tweening): the tween manager, run on the game time of the player loop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LogBehaviour
    {
        ErrorsOnly
    }

    /// <summary>
    /// Holds every live tween; a hidden driver object advances them each frame by Time.deltaTime.
    /// After EngineHost.Reset the tweens are dropped and the driver is made again when needed.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static GameObject s_Driver;

        static DOTween()
        {
            EngineHost.OnReset += () =>
            {
                s_Tweens.Clear();
                s_Driver = null;
            };
        }

        /// <summary>
        /// Tweens are never recycled and are always killed when their target is destroyed (safe
        /// mode); nothing is logged.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
            EnsureDriver();
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            EnsureDriver();
            s_Tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            s_Tweens.Remove(tween);
        }

        internal static void Update(float deltaTime)
        {
            // Tweens made during this pass (in OnComplete) start on the next frame.
            foreach (Tween tween in s_Tweens.ToArray())
            {
                tween.Advance(deltaTime);
            }
            s_Tweens.RemoveAll(t => t.m_IsKilled);
        }

        private static void EnsureDriver()
        {
            if (s_Driver == null)
            {
                s_Driver = new GameObject("[DOTween]");
                s_Driver.AddComponent<DOTweenDriver>();
            }
        }
    }

    internal class DOTweenDriver : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
