/*
 * The factory registers one state object for each of seven SoldierStateId values, and each state
 * machine builds its own factory. The machine keeps the handler it was built for and exposes the
 * current state as SoldierStateBase together with that state's id.
 */
using Qarth;

namespace SydaTia.Game
{
    #region Factory

    public class SoldierStateFactory : FSMStateFactory<ISoldierStateHandler>
    {
        public SoldierStateFactory(bool alwaysCreate) : base(alwaysCreate)
        {
            RegisterState(SoldierStateId.Idle, new SoldierIdleState(SoldierStateId.Idle));
            RegisterState(SoldierStateId.Move, new SoldierMoveState(SoldierStateId.Move));
            RegisterState(SoldierStateId.RushMove, new SoldierRushMoveState(SoldierStateId.RushMove));
            RegisterState(SoldierStateId.Die, new SoldierDieState(SoldierStateId.Die));
            RegisterState(SoldierStateId.Attack, new SoldierAttackState(SoldierStateId.Attack));
            RegisterState(SoldierStateId.Cheer, new SoldierCheerState(SoldierStateId.Cheer));
            RegisterState(SoldierStateId.OutDoorRandomPos, new SoldierGoToDoorRandomPosMoveState(SoldierStateId.OutDoorRandomPos));
        }
    }

    #endregion

    #region StateMachine
    public class SoldierStateMachine : FSMStateMachine<ISoldierStateHandler>
    {
        private ISoldierStateHandler m_SoldierStateHandler;
        public SoldierStateMachine(ISoldierStateHandler entity) : base(entity)
        {
            // Passes false for alwaysCreate to the Qarth factory base.
            stateFactory = new SoldierStateFactory(false);
            m_SoldierStateHandler = entity;
        }

        /// <summary>
        /// Adds nothing beyond the base behaviour.
        /// </summary>
        protected override void OnCurrentStateChange()
        {
            base.OnCurrentStateChange();
        }

        public SoldierStateBase CurrentState
        {
            get { return currentState as SoldierStateBase; }
        }

        public SoldierStateId GetCurrentStateId
        {
            get
            {
                // Needs a current state that derives from SoldierStateBase; otherwise the cast
                // yields null and this line throws.
                return CurrentState.StateId;
            }
        }

    }
    #endregion

}
