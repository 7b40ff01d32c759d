using System;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// One active main task, built from its table row: the row's ConditionType and RewardType name
    /// the checker and reward handler classes, which Init with the row's values.
    /// </summary>
    public class TaskItem
    {
        private int m_Id;
        private IConditionChecker m_Checker;
        private IRewardHandler m_RewardHandler;
        private Action<TaskItem> m_OnStateChanged;
        private bool m_IsRewardClaimed;

        public int JobId { get { return m_Id; } }

        /// <summary>
        /// tableName is the class holding the rows (GetData by task id).
        /// </summary>
        public TaskItem(int id, string tableName, Action<TaskItem> onStateChanged)
        {
            m_Id = id;
            m_OnStateChanged = onStateChanged;

            TDMainTask data = (TDMainTask)FindType(tableName).GetMethod("GetData").Invoke(null, new object[] { id });
            m_Checker = (IConditionChecker)Create(data.conditionType, data.conditionValue);
            m_RewardHandler = (IRewardHandler)Create(data.rewardType, data.rewardValue);

            // The checkers count coins, so progress can change whenever coins do.
            TSingleton<EventSystem>.S.Register(EventID.OnAddCoinNum, OnProgressChanged);
        }

        public int GetId()
        {
            return m_Id;
        }

        public bool IsFinished()
        {
            return m_Checker.IsFinished();
        }

        public float GetProgressPercent()
        {
            return m_Checker.GetProgressPercent();
        }

        /// <summary>
        /// Pays the reward the first time only.
        /// </summary>
        public void ClaimReward()
        {
            if (m_IsRewardClaimed)
            {
                return;
            }
            m_IsRewardClaimed = true;
            TSingleton<EventSystem>.S.UnRegister(EventID.OnAddCoinNum, OnProgressChanged);
            m_RewardHandler.OnRewardClaimed();
        }

        private void OnProgressChanged(int key, params object[] param)
        {
            m_OnStateChanged(this);
        }

        private static Type FindType(string className)
        {
            return Type.GetType(typeof(TaskItem).Namespace + "." + className);
        }

        private static object Create(string className, string value)
        {
            Type type = FindType(className);
            object obj = Activator.CreateInstance(type);
            type.GetMethod("Init").Invoke(obj, new object[] { value });
            return obj;
        }
    }
}
