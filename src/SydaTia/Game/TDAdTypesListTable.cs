/*****************************************
	*Created by TableTools.
	*File         TDAdTypesListTable.cs
	*Date         20230823201522
	*Version      1.0
 *****************************************/
using UnityEngine;
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Static lookup over AdTypesList rows, filled by Parse and keyed by adTypeName. m_DataCache
    /// and m_DataList always hold the same rows, so count equals dataList.Count.
    /// </summary>
    public static class TDAdTypesListTable
    {
        #region MetaData
        /// <summary>
        /// Pairs Parse with the table name AdTypesList; TableModule puts this metadata in its
        /// preload array.
        /// </summary>
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "AdTypesList");
        public static TDTableMetaData metaData { get { return (m_MetaData); } }
        #endregion

        private static Dictionary<System.String, TDAdTypesList> m_DataCache = new Dictionary<System.String, TDAdTypesList>();
        private static List<TDAdTypesList> m_DataList = new List<TDAdTypesList>();

        #region Read
        private static void CompleteRowAdd(TDAdTypesList tdData)
        {
        }

        /// <summary> 从表格数据流中解析出来 </summary>
        public static void Parse(byte[] fileData)
        {
            // Clearing first makes a second Parse, for example through Reload, replace the earlier
            // rows instead of adding to them.
            m_DataCache.Clear();
			m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rowCount = dataR.GetRowCount();
            // 解析各字段列
            int[] filedIndex = dataR.GetFieldIndex(TDAdTypesList.GetFieldHeadIndex());
            //读取数据
            for (int i = 0; i < rowCount; ++i)
            {
                TDAdTypesList instance = new TDAdTypesList();
                instance.ReadRow(dataR, filedIndex);
                // OnAddRow runs before the empty Reset and CompleteRowAdd hooks, and those two are
                // still called for rows rejected as duplicates.
                OnAddRow(instance);
                instance.Reset();
                CompleteRowAdd(instance);
            }
            Log.i(string.Format("Parse Success TDAdTypesList"));
        }

        static void OnAddRow(TDAdTypesList memberInstance)
        {
            string key = memberInstance.adTypeName;
            // A repeated adTypeName is logged and the later row is kept out of both collections,
            // so the first row with that name wins.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDAdTypesListTable Id already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }
        #endregion

        #region Interface
        public static int count { get { return m_DataCache.Count; } }
        /// <summary>
        /// Returns the table's own list, so changes a caller makes to it alter the table's
        /// contents.
        /// </summary>
        public static List<TDAdTypesList> dataList { get { return m_DataList; } }
        /// <summary>
        /// A missing key logs a warning and returns null, so callers need a null check.
        /// </summary>
        public static TDAdTypesList GetData(System.String key)
        {
            if (m_DataCache.ContainsKey(key))
                return m_DataCache[key];
            Log.w(string.Format("Can't find key {0} in TDAdTypesList", key));
            return null;
        }
        #endregion
    }

}
