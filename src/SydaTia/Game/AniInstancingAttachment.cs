/*
 * Attaches another object's instanced animation to this object's "joint8" joint. Only the first
 * call does anything. The lookup and attach run inside a callback passed to CallWithDelay, and
 * nothing happens if this object has no AnimationInstancing component.
 */
using AnimationInstancing;
using UnityEngine;

namespace SydaTia.Game
{
    public class AniInstancingAttachment : MonoBehaviour
    {
        bool initialize = false;
        public void Attach(GameObject attachment)
        {
            // The flag is set before the callback runs and is never reset, so a second call is
            // ignored even if it passes a different attachment.
            if (!initialize)
            {
                initialize = true;
                AnimationInstancing.AnimationInstancing instabcing = GetComponent<AnimationInstancing.AnimationInstancing>();
                this.CallWithDelay(() =>
                {
                    if (instabcing)
                    {
                        instabcing.GetAnimationCount();
                        AnimationInstancing.AnimationInstancing attachmentInstabcing = attachment.GetComponent<AnimationInstancing.AnimationInstancing>();
                        instabcing.Attach("joint8", attachmentInstabcing);
                    }
                });
            }
        }
    }
}
