/************************************************************
** THIS CODE CREATE BY A TOOL, DON'T CHANGE IT PLEASE
**	Navicat MySQL Data Transfer
**	
**	File Encoding         : 65001
**	Date: 2020-08-11 15:57:09
*************************************************************/
using System.IO;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// This holds one achievement row, whose fields are set only by ReadRow and exposed read-only.
    /// </summary>
    public class TDAchievementType
    {

        private EInt m_Id = (EInt)0;		//成就 ID
        private string m_Process;		//与process字段内容对应

        /// <summary>
        /// Unitypackage like "new" syntax 
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// 成就 ID
        /// </summary>
        public int id { get { return (int)m_Id; } }

        /// <summary>
        /// 与process字段内容对应
        /// </summary> 
        public string process { get { return m_Process; } }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int filedIndexValue = 0;
            // This reads fields until MoreFieldOnRow returns -1. Each position is mapped through
            // filedIndex to a slot, and slots with no case read nothing here.
            while ((filedIndexValue = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[filedIndexValue])
                {
                    case 0:
                        m_Id = (EInt)dataR.ReadInt();
                        break;
                    case 1:
                        m_Process = dataR.ReadString();
                        break;
                }//switch
            }//while
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // These names must match the header text, and their values must match the ReadRow
            // cases; for example, "Process" maps to 1, which reads a string.
            Dictionary<string, int> fieldHead = new Dictionary<string, int>(2);
            fieldHead.Add("Id", 0);
            fieldHead.Add("Process", 1);
            return fieldHead;
        }
    }

}
