/*
 * Soldier AI set up with a controller and target strategy, then Start, Update and Stop; exposes
 * current target and move position.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public interface ISoldierAI
    {
        void Init(ISoldierController controller, IFindTargetStrategy findTargetStrategy);

        void Update();

        void Start();

        void Stop();

        bool IsPlaying();

        IAttackableObj GetTargetAttackableObj();

        Vector3 GetMovePos();
    }
}
