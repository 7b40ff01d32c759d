using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Plays the soldier's animations through its Animator. The Animator's states set looping, so
    /// the loop flag is not used.
    /// </summary>
    public class AnimController3D : IAnimateController
    {
        private Animator m_Animator;
        /// <summary>
        /// The state playing now, so calling PlayAnim every frame does not restart it.
        /// </summary>
        private string m_CurAnim;

        public AnimController3D(Animator animator)
        {
            m_Animator = animator;
        }

        public void PlayAnim(int anim, bool loop)
        {
            m_CurAnim = null;
            m_Animator.Play(anim);
        }

        public void PlayAnim(string anim, bool loop)
        {
            if (m_CurAnim != anim)
            {
                m_CurAnim = anim;
                m_Animator.Play(anim);
            }
        }
    }
}
