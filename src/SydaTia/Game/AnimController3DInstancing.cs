/*
 * Wraps an AnimationInstancing component and passes play requests by index to it, skipping a
 * request that repeats the current index; the loop flag and name requests are ignored.
 */
using AnimationInstancing;
using UnityEngine;

namespace SydaTia.Game
{
    public class AnimController3DInstancing : IAnimateController
    {
        private AnimationInstancing.AnimationInstancing m_Instance;
        /// <summary>
        /// Starts at -1 so the first request always plays.
        /// </summary>
        private int m_CurAnimId = -1;
        public AnimController3DInstancing(AnimationInstancing.AnimationInstancing instance)
        {
            m_Instance = instance;
        }

        public void PlayAnim(int anim, bool loop)
        {
            if (m_CurAnimId != anim)
            {
                m_CurAnimId = anim;
                m_Instance.PlayAnimation(anim);
            }
        }

        public void PlayAnim(string anim, bool loop)
        {
        }
    }
}
