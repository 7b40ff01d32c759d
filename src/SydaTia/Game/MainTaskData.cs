using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Saved main-task progress: one entry per finished task, flagged once its reward is claimed.
    /// </summary>
    public class MainTaskData : DataDirtyHandler
    {
        public List<TaskItemData> finishedTaskList = new List<TaskItemData>();

        public void SetDefaultValue()
        {
            finishedTaskList.Clear();
            SetDataDirty();
        }

        public void OnTaskFinished(int taskId)
        {
            if (GetItemData(taskId) == null)
            {
                finishedTaskList.Add(new TaskItemData { taskId = taskId });
                SetDataDirty();
                Log.i("Main task finished: " + taskId);
            }
        }

        /// <summary>
        /// A claimed task counts as finished too, so its entry is added when missing.
        /// </summary>
        public void OnTaskRewardClaimed(int taskId)
        {
            TaskItemData itemData = GetItemData(taskId);
            if (itemData == null)
            {
                itemData = new TaskItemData { taskId = taskId };
                finishedTaskList.Add(itemData);
            }
            itemData.isRewardClaimed = true;
            SetDataDirty();
        }

        private TaskItemData GetItemData(int taskId)
        {
            foreach (var itemData in finishedTaskList)
            {
                if (itemData.taskId == taskId)
                {
                    return itemData;
                }
            }
            return null;
        }

        public class TaskItemData
        {
            public int taskId;
            public bool isRewardClaimed;
        }
    }
}
