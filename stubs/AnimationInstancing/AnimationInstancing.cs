// Stand-in for Animation Instancing (GPU-instanced skinned animation): the component playing a model's baked animations.
using UnityEngine;

namespace AnimationInstancing
{
    /// <summary>
    /// Nothing is drawn, so playing and attaching keep nothing.
    /// </summary>
    public class AnimationInstancing : MonoBehaviour
    {
        /// <summary>
        /// No baked animation data is loaded (there is no art), so the count is zero.
        /// </summary>
        public int GetAnimationCount()
        {
            return 0;
        }

        public void PlayAnimation(int animationIndex)
        {
        }

        public void Attach(string boneName, AnimationInstancing attachment)
        {
        }
    }
}
