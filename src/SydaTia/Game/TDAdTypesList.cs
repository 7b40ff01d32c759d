/************************************************************
** THIS CODE CREATE BY A TOOL, DON'T CHANGE IT PLEASE
**	Navicat MySQL Data Transfer
**	
**	File Encoding         : 65001
**	Date: 2023-08-23 20:15:22
*************************************************************/
using System.IO;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// One row of the AdTypesList table. Its fields start unset (m_AdType 0, strings null) and only
    /// ReadRow fills them, while the properties expose them read-only.
    /// </summary>
    public class TDAdTypesList
    {

        /// <summary>
        /// This is also the key TDAdTypesListTable uses to index rows, so a row that repeats an
        /// earlier name is dropped there.
        /// </summary>
        private string m_AdTypeName;		//广告名称ID
        private EInt m_AdType = (EInt)0;		//广告类型
        private string m_AdShowName;		//广告展示名称
        private string m_AdDescription;		//广告类型描述
        private string m_AdPictureRes;		//广告图片资源
        private string m_AdButtonName;		//按钮显示名称

        /// <summary>
        /// Unitypackage like "new" syntax 
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// 广告名称ID
        /// </summary> 
        public string adTypeName { get { return m_AdTypeName; } }

        /// <summary>
        /// 广告类型
        /// </summary> 
        public int adType { get { return (int)m_AdType; } }

        /// <summary>
        /// 广告展示名称
        /// </summary> 
        public string adShowName { get { return m_AdShowName; } }

        /// <summary>
        /// 广告类型描述
        /// </summary> 
        public string adDescription { get { return m_AdDescription; } }

        /// <summary>
        /// 广告图片资源
        /// </summary> 
        public string adPictureRes { get { return m_AdPictureRes; } }

        /// <summary>
        /// 按钮显示名称
        /// </summary> 
        public string adButtonName { get { return m_AdButtonName; } }

        /// <summary>
        /// Reads the current row column by column until MoreFieldOnRow returns -1. filedIndex maps
        /// each column position to a field number from GetFieldHeadIndex, so with filedIndex {1, 0}
        /// the first column goes to m_AdType and the second to m_AdTypeName. A field whose column
        /// is absent keeps its initial value, and a mapped value outside 0–5 matches no case and
        /// sets nothing.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int filedIndexValue = 0;
            while ((filedIndexValue = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[filedIndexValue])
                {
                    case 0:
                        m_AdTypeName = dataR.ReadString();
                        break;
                    case 1:
                        m_AdType = (EInt)dataR.ReadInt();
                        break;
                    case 2:
                        m_AdShowName = dataR.ReadString();
                        break;
                    case 3:
                        m_AdDescription = dataR.ReadString();
                        break;
                    case 4:
                        m_AdPictureRes = dataR.ReadString();
                        break;
                    case 5:
                        m_AdButtonName = dataR.ReadString();
                        break;
                }//switch
            }//while
        }

        /// <summary>
        /// Each number here is the ReadRow case that fills that column, so a renamed header or a
        /// changed number has to change in both places. The capacity 6 matches the entry count, and
        /// Add would throw on a repeated name.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldHead = new Dictionary<string, int>(6);
            fieldHead.Add("AdTypeName", 0);
            fieldHead.Add("AdType", 1);
            fieldHead.Add("AdShowName", 2);
            fieldHead.Add("AdDescription", 3);
            fieldHead.Add("AdPictureRes", 4);
            fieldHead.Add("AdButtonName", 5);
            return fieldHead;
        }
    }

}
