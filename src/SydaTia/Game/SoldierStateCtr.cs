/*
 * Owns the soldier's state machine and acts as the entity the states receive, giving them the
 * controller through GetCtr. Init must run before SetStateById, because the machine is only
 * created there. Update skips until then and otherwise advances the machine by Time.deltaTime.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class SoldierStateCtr : ISoldierStateHandler
    {
        //状态机
        private SoldierStateMachine m_StateMachine;
        private ISoldierController m_Ctr;
		public SoldierStateCtr(ISoldierController ctr)
		{
            m_Ctr = ctr;
		}
        public SoldierStateMachine GetStateMachine()
        {
            return m_StateMachine;
        }
        public ISoldierController GetCtr()
        {
            return m_Ctr;
        }

        public void Init()
        {
            m_StateMachine = new SoldierStateMachine(this);
        }

        public void SetStateById(SoldierStateId id)
        {
            m_StateMachine.SetCurrentStateByID(id);
            
        }

        public void Update()
        {
            if(m_StateMachine != null)
            {
                m_StateMachine.UpdateState(Time.deltaTime);
            }
        }
    }
}
