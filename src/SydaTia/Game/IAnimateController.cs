/*
 * Plays an animation, looping or not, chosen by integer id or by name.
 */
namespace SydaTia.Game
{
    public interface IAnimateController
    {
        void PlayAnim(int anim, bool loop);
        void PlayAnim(string anim, bool loop);
    }
}
