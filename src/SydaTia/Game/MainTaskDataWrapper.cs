/*
 * Answers task queries from the saved main-task data fetched in Init, which must run before any
 * query. Task ids run from 1 up to Define.MAIN_TASK_MAX_COUNT inclusive, and a task counts as
 * claimed only when some entry in the finished list has its id and its claim flag set.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class MainTaskDataWrapper
    {
        private MainTaskData m_Data;

        public void Init()
        {
            m_Data = TSingleton<GameDataMgr>.S.GetMainTaskData();
        }
        
        public int GetFirstUnclaimedTaskId(int fromId)
        {
            // For example, if tasks 1 and 2 are claimed, fromId 1 returns 3, while -1 comes back
            // when every id up to the maximum is claimed or fromId is past it.
            for(int i = fromId; i <= Define.MAIN_TASK_MAX_COUNT; i++)
            {
                if (!IsTaskRewardClaimed(i))
                {
                    return i;
                }
            }
            return -1;
        }

        private bool IsTaskFinished(int taskId)
        {
            bool finished = false;

            // Any entry carrying the id marks the task as finished, whatever its claim flag says.
            foreach (var itemData in m_Data.finishedTaskList)
            {
                if(itemData.taskId == taskId)
                {
                    finished = true;
                    break;
                }
            }
            return finished;
        }

        private bool IsTaskRewardClaimed(int taskId)
        {
            bool claimed = false;

            foreach (var itemData in m_Data.finishedTaskList)
            {
                // When several entries share the id, one with the flag set is enough.
                if (itemData.taskId == taskId && itemData.isRewardClaimed)
                {
                    claimed = true;
                    break;
                }
            }
            return claimed;
        }
    }
}
