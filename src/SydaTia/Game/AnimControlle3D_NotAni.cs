/*
 * Satisfies the animation controller interface with two play methods that do nothing.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class AnimControlle3D_NotAni : IAnimateController
    {
        public void PlayAnim(int anim, bool loop)
        {
        }
        public void PlayAnim(string anim, bool loop)
        {
        }
    }
}
