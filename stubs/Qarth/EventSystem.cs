// Stand-in for the Qarth framework (Qarth): the event bus (enum or int keys, params object[] arguments) and the engine's events.
using System;
using System.Collections.Generic;

namespace Qarth
{
    public delegate void Run(int key, params object[] param);

    /// <summary>
    /// Sent by AbstractApplicationMgr with the bool as args[0] (none for quit). The values stay clear
    /// of a game's own event enum, which starts at 0.
    /// </summary>
    public enum EngineEventID
    {
        OnApplicationPauseChange = 100000,
        OnApplicationFocusChange,
        OnApplicationQuit,
    }

    public class EventSystem : TSingleton<EventSystem>
    {
        private readonly Dictionary<int, List<Run>> m_Handlers = new Dictionary<int, List<Run>>();

        /// <summary>
        /// A handler already registered on the key is not added twice.
        /// </summary>
        public void Register<T>(T key, Run fun) where T : IConvertible
        {
            int id = Convert.ToInt32(key);
            if (!m_Handlers.TryGetValue(id, out List<Run> list))
            {
                list = new List<Run>();
                m_Handlers.Add(id, list);
            }
            if (!list.Contains(fun))
            {
                list.Add(fun);
            }
        }

        public void UnRegister<T>(T key, Run fun) where T : IConvertible
        {
            if (m_Handlers.TryGetValue(Convert.ToInt32(key), out List<Run> list))
            {
                list.Remove(fun);
            }
        }

        /// <summary>
        /// Calls the handlers registered when the send starts, in registration order.
        /// </summary>
        public void Send<T>(T key, params object[] args) where T : IConvertible
        {
            int id = Convert.ToInt32(key);
            if (m_Handlers.TryGetValue(id, out List<Run> list))
            {
                foreach (Run fun in list.ToArray())
                {
                    fun(id, args);
                }
            }
        }
    }
}
