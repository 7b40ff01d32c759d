/*
 * Keeps up to three active main tasks, picked as the lowest unclaimed ids in the saved data.
 * Claiming a reward saves the claim, runs the task's own claim, drops the task and refills the
 * list with the lowest unclaimed id not already shown. Each task reports its state changes through
 * OnTaskStateChanged, which notifies the registered observers and saves finished tasks. Init must
 * run before the list is used.
 */
using UnityEngine;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class MainTaskMgr : TSingleton<MainTaskMgr>
    {
        private string m_MainTaskTableName = "TDMainTaskTable";
        private MainTaskDataWrapper m_MainTaskData = new MainTaskDataWrapper();
        private List<TaskItem> m_CurTaskList = new List<TaskItem>();
        /// <summary>
        /// Only InitTaskList fills up to this cap; ClaimReward removes one task and adds at most
        /// one.
        /// </summary>
        private const int CUR_TASK_MAX_COUNT = 3;
        private List<IMainTaskObserver> m_MainTaskObserverList = new List<IMainTaskObserver>();

        public List<TaskItem> CurTaskList { get { return m_CurTaskList; } }

        public void Init()
        {
            // The data wrapper must be initialised first, because building the task list reads
            // from it.
            m_MainTaskData.Init();
            InitTaskList();
        }

        public void ClaimReward(TaskItem taskItem)
        {
            // The claim is saved before the list changes, so the search below, which reads the
            // saved data, can pass over this id.
            TSingleton<GameDataMgr>.S.GetMainTaskData().OnTaskRewardClaimed(taskItem.GetId());

            taskItem.ClaimReward();
            if (m_CurTaskList.Contains(taskItem))
            {
                m_CurTaskList.Remove(taskItem);
            }

            int nextTaskId = m_MainTaskData.GetFirstUnclaimedTaskId(1);
            // The search starts from 1 so that a gap left behind is filled first: if 2 and 3 are
            // shown after claiming 1, it finds 2, skips to 3, then to 4, which is added.
            while (nextTaskId != -1 && IsTaskInCurList(nextTaskId))
            {
                nextTaskId = m_MainTaskData.GetFirstUnclaimedTaskId(nextTaskId + 1);
            }
            if (nextTaskId != -1)
            {
                AddTask(nextTaskId);
            }
        }

        public void AddMainTaskObserver(IMainTaskObserver ob)
        {
            // Registering the same observer again has no effect.
            if(!m_MainTaskObserverList.Contains(ob))
            {
                m_MainTaskObserverList.Add(ob);
            }
        }
        public void RemoveMainTaskObserver(IMainTaskObserver ob)
        {
            if (m_MainTaskObserverList.Contains(ob))
            {
                m_MainTaskObserverList.Remove(ob);
            }
        }

        private bool IsTaskInCurList(int id)
        {
            foreach (var task in m_CurTaskList)
            {
                if (task.GetId() == id)
                {
                    return true;
                }
            }
            return false;
        }

        private void InitTaskList()
        {
            int fromId = 1;//比ID大1，减少查找
            for (int i = 0; i < CUR_TASK_MAX_COUNT; i++)
            {
                // Each search starts one past the last id found, so the picks are distinct, for
                // example unclaimed ids 2, 5 and 6.
                int taskId = m_MainTaskData.GetFirstUnclaimedTaskId(fromId);
                if(taskId != -1)
                {
                    AddTask(taskId);
                    fromId = taskId + 1;
                }
                else
                {
                    //已经没有任务了
                    break;
                }
            }
        }

        private void NotifyObserver(TaskItem task)
        {
            foreach (var observer in m_MainTaskObserverList)
            {
                observer.OnTaskStateChanged(task);
            }
        }

        private void AddTask(int id)
        {
            // Each task gets OnTaskStateChanged as its callback, which is how its changes reach
            // the observers.
            TaskItem newTask = new TaskItem(id, m_MainTaskTableName, OnTaskStateChanged);
            m_CurTaskList.Add(newTask);
        }
        
        private void OnTaskStateChanged(TaskItem taskItem)
        {
            NotifyObserver(taskItem);
            // Observers hear every change, but only a finished task is written to the saved data.
            if (taskItem.IsFinished())
            {
                TSingleton<GameDataMgr>.S.GetMainTaskData().OnTaskFinished(taskItem.GetId());
            }
        }
    }
}
