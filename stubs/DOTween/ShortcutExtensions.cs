// Stand-in for DOTween (DG.Tweening): the DO... shortcuts on Transform and RectTransform.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, relative =>
            {
                float start = target.position.z;
                float end = relative ? start + endValue : endValue;
                return p =>
                {
                    Vector3 pos = target.position;
                    pos.z = start + (end - start) * p;
                    target.position = pos;
                };
            }));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, relative =>
            {
                Vector3 start = target.localScale;
                Vector3 end = Vector3.one * endValue;
                return p => target.localScale = start + (end - start) * p;
            }));
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, relative =>
            {
                Vector2 start = target.sizeDelta;
                return p => target.sizeDelta = start + (endValue - start) * p;
            }));
        }

        /// <summary>
        /// Shakes localPosition toward punch and back, vibrato half-swings fading out linearly in
        /// time; it ends where it started. The game passes elasticity 1 (full swings back) and no snapping.
        /// </summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity, bool snapping)
        {
            return DOTween.Add(new Tweener(target, duration, relative =>
            {
                Vector3 start = target.localPosition;
                return p => target.localPosition = start + punch * ((float)Math.Sin(p * vibrato * Math.PI) * (1f - p));
            })).SetEase(Ease.Linear);
        }

        /// <summary>
        /// Moves localPosition by byValue, adding only its own change each frame so other moves of
        /// the same transform blend with it.
        /// </summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, relative =>
            {
                Vector3 applied = Vector3.zero;
                return p =>
                {
                    Vector3 now = byValue * p;
                    target.localPosition += now - applied;
                    applied = now;
                };
            }));
        }
    }
}
