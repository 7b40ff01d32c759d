/*
 * One-shot ad reward that runs a callback supplied in its arguments.
 */
using System;
using Qarth;

namespace SydaTia.Game
{
    public class InstantMethodAdHandler : InstantlyAdEffectHandler
    {
        public InstantMethodAdHandler(AdType adType) : base(adType)
        {
        }

        public override void Handle(object[] args)
        {
            base.Handle(args);
            Action method = null;
            // Empty args or a null first entry runs nothing; a non-Action entry fails the cast.
            if (args.Length > 0)
            {
                method = (Action)args[0];
            }
            method?.Invoke();
        }
    }
}
