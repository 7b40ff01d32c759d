// Stand-in for Animation Instancing (GPU-instanced skinned animation): the component playing a model's baked animations.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationInstancing
{
    /// <summary>
    /// Records the animation playing and what is attached to which bone; nothing is drawn.
    /// </summary>
    public class AnimationInstancing : MonoBehaviour
    {
        private int m_PlayingIndex = -1;
        private readonly Dictionary<string, AnimationInstancing> m_Attachments = new Dictionary<string, AnimationInstancing>();

        /// <summary>
        /// No baked animation data is loaded (there is no art), so the count is zero.
        /// </summary>
        public int GetAnimationCount()
        {
            return 0;
        }

        public void PlayAnimation(int animationIndex)
        {
            m_PlayingIndex = animationIndex;
        }

        public void Attach(string boneName, AnimationInstancing attachment)
        {
            m_Attachments[boneName] = attachment;
        }
    }
}
