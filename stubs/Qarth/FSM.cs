// Stand-in for the Qarth framework (Qarth): the finite state machine base classes.
using System;
using System.Collections.Generic;

namespace Qarth
{
    public class FSMState<T>
    {
        public virtual void Enter(T entity)
        {
        }

        public virtual void Execute(T entity, float dt)
        {
        }

        public virtual void Exit(T entity)
        {
        }

        public virtual void OnMsg(T entity, int key, params object[] args)
        {
        }
    }

    /// <summary>
    /// Holds the registered state instances by id (enum or int).
    /// </summary>
    public class FSMStateFactory<T>
    {
        private readonly Dictionary<int, FSMState<T>> m_States = new Dictionary<int, FSMState<T>>();

        // The registered instances are used as they are, whatever alwaysCreate says.
        public FSMStateFactory(bool alwaysCreate)
        {
        }

        public void RegisterState<K>(K id, FSMState<T> state) where K : IConvertible
        {
            m_States[Convert.ToInt32(id)] = state;
        }

        public FSMState<T> GetState<K>(K id) where K : IConvertible
        {
            return m_States.TryGetValue(Convert.ToInt32(id), out FSMState<T> state) ? state : null;
        }
    }

    public class FSMStateMachine<T>
    {
        private readonly T m_Entity;
        private FSMState<T> m_CurrentState;

        public FSMStateMachine(T entity)
        {
            m_Entity = entity;
        }

        public FSMStateFactory<T> stateFactory { get; set; }

        public FSMState<T> currentState => m_CurrentState;

        /// <summary>
        /// Exits the current state and enters the state of that id; setting the current state
        /// again, or an unknown id, does nothing.
        /// </summary>
        public void SetCurrentStateByID<K>(K id) where K : IConvertible
        {
            FSMState<T> state = stateFactory.GetState(id);
            if (state == null || state == m_CurrentState)
            {
                return;
            }
            m_CurrentState?.Exit(m_Entity);
            m_CurrentState = state;
            OnCurrentStateChange();
            state.Enter(m_Entity);
        }

        public void UpdateState(float dt)
        {
            m_CurrentState?.Execute(m_Entity, dt);
        }

        protected virtual void OnCurrentStateChange()
        {
        }
    }
}
