/************************************************************
** THIS CODE CREATE BY A TOOL, DON'T CHANGE IT PLEASE
**	Navicat MySQL Data Transfer
**	
**	File Encoding         : 65001
**	Date: 2023-07-28 13:57:49
*************************************************************/
using System.IO;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// One row of the MainTask table. Every column except TaskID is kept as a raw string, so any
    /// numeric use of the condition and reward values needs its own conversion.
    /// </summary>
    public class TDMainTask
    {

        /// <summary>
        /// Stays 0 when the row has no TaskID column.
        /// </summary>
        private EInt m_TaskID = (EInt)0;		//主线任务ID
        private string m_TaskDescription;		//任务描述
        private string m_ConditionType;		//完成条件类型
        private string m_ConditionValue;		//完成条件数值
        private string m_RewardType;		//奖励类型
        private string m_RewardValue;		//奖励数值
        /// <summary>
        /// If the row lacks this column, the field stays null rather than "None".
        /// </summary>
        private string m_TaskEvent;		//要触发的事件，如果没有，就为“None”

        /// <summary>
        /// Unitypackage like "new" syntax 
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// 主线任务ID
        /// </summary> 
        public int taskID { get { return (int)m_TaskID; } }

        /// <summary>
        /// 任务描述
        /// </summary> 
        public string taskDescription { get { return m_TaskDescription; } }

        /// <summary>
        /// 完成条件类型
        /// </summary> 
        public string conditionType { get { return m_ConditionType; } }

        /// <summary>
        /// 完成条件数值
        /// </summary> 
        public string conditionValue { get { return m_ConditionValue; } }

        /// <summary>
        /// 奖励类型
        /// </summary> 
        public string rewardType { get { return m_RewardType; } }

        /// <summary>
        /// 奖励数值
        /// </summary> 
        public string rewardValue { get { return m_RewardValue; } }

        /// <summary>
        /// 要触发的事件，如果没有，就为“None”
        /// </summary> 
        public string taskEvent { get { return m_TaskEvent; } }

        /// <summary>
        /// Walks the current row: MoreFieldOnRow yields the next column position, or -1 to stop,
        /// and filedIndex turns that position into a field number 0–6. For example, filedIndex {6,
        /// 0} sends the first column to m_TaskEvent and the second to m_TaskID. Numbers outside 0–6
        /// fall through the switch and set nothing.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int filedIndexValue = 0;
            while ((filedIndexValue = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[filedIndexValue])
                {
                    case 0:
                        m_TaskID = (EInt)dataR.ReadInt();
                        break;
                    case 1:
                        m_TaskDescription = dataR.ReadString();
                        break;
                    case 2:
                        m_ConditionType = dataR.ReadString();
                        break;
                    case 3:
                        m_ConditionValue = dataR.ReadString();
                        break;
                    case 4:
                        m_RewardType = dataR.ReadString();
                        break;
                    case 5:
                        m_RewardValue = dataR.ReadString();
                        break;
                    case 6:
                        m_TaskEvent = dataR.ReadString();
                        break;
                }//switch
            }//while
        }

        /// <summary>
        /// Each number here is the ReadRow case that fills that column, so a renamed header or a
        /// changed number must change in both places. The capacity 7 matches the seven header
        /// names, and a duplicate name would make Add throw.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldHead = new Dictionary<string, int>(7);
            fieldHead.Add("TaskID", 0);
            fieldHead.Add("TaskDescription", 1);
            fieldHead.Add("ConditionType", 2);
            fieldHead.Add("ConditionValue", 3);
            fieldHead.Add("RewardType", 4);
            fieldHead.Add("RewardValue", 5);
            fieldHead.Add("TaskEvent", 6);
            return fieldHead;
        }
    }

}
