/*
 * Parse turns the table bytes into TDMainTask rows. It files each row in a dictionary by taskID
 * and, in file order, in a list. GetData, count and dataList only read those two collections, so
 * Parse has to run before any lookup.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// The rows of TDMainTaskTable, keyed by taskID; its metaData is in TDMainTaskTable.cs.
    /// </summary>
    public static partial class TDMainTaskTable
    {
        private static Dictionary<int, TDMainTask> m_DataCache = new Dictionary<int, TDMainTask>();
        private static List<TDMainTask> m_DataList = new List<TDMainTask>();

        #region Read
        public static void Parse(byte[] fileData)
        {
            // Clearing both collections first makes a second Parse replace the rows rather than
            // add to them.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rowCount = dataR.GetRowCount();
            // The field positions are looked up once for the whole file, and each row's ReadRow
            // uses them.
            int[] filedIndex = dataR.GetFieldIndex(TDMainTask.GetFieldHeadIndex());
            for (int i = 0; i < rowCount; ++i)
            {
                TDMainTask instance = new TDMainTask();
                instance.ReadRow(dataR, filedIndex);
                OnAddRow(instance);
                instance.Reset();
            }
            Log.i(string.Format("Parse Success TDMainTask"));
        }

        static void OnAddRow(TDMainTask memberInstance)
        {
            int key = memberInstance.taskID;
            // When a taskID repeats, the first row is kept and the later one is logged and left
            // out of both collections, so the list and the dictionary always hold the same rows.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDMainTaskTable Id already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }
        #endregion

        #region Interface
        public static int count { get { return m_DataCache.Count; } }
        /// <summary>
        /// This returns the list itself, not a copy, so a later Parse empties and refills the list
        /// that callers already hold.
        /// </summary>
        public static List<TDMainTask> dataList { get { return m_DataList; } }
        public static TDMainTask GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
                return m_DataCache[key];
            Log.w(string.Format("Can't find key {0} in TDMainTask", key));
            return null;
        }
        #endregion
    }
}
