// Stand-in for the Qarth framework (Qarth): the table module and the reader of the tab-separated table files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace Qarth
{
    /// <summary>
    /// A table: its name (the data file is &lt;streamingAssetsPath&gt;/&lt;name&gt;.txt) and the delegate that parses its bytes.
    /// </summary>
    public class TDTableMetaData
    {
        public readonly Action<byte[]> onParse;
        public readonly string tableName;

        public TDTableMetaData(Action<byte[]> parse, string name)
        {
            onParse = parse;
            tableName = name;
        }
    }

    public static class TableConfig
    {
        public static TDTableMetaData[] preLoadTableArray;
    }

    /// <summary>
    /// In Awake: InitPreLoadTableMetaData, then every TableConfig.preLoadTableArray table is read and
    /// parsed, then OnTableLoadFinish; isTableLoadFinish is then true.
    /// </summary>
    public abstract class AbstractTableModule : MonoBehaviour
    {
        public bool isTableLoadFinish { get; private set; }

        protected abstract void InitPreLoadTableMetaData();

        protected virtual void OnTableLoadFinish()
        {
        }

        protected virtual void Awake()
        {
            InitPreLoadTableMetaData();
            foreach (TDTableMetaData table in TableConfig.preLoadTableArray)
            {
                string path = Path.Combine(Application.streamingAssetsPath, table.tableName + ".txt");
                if (!File.Exists(path))
                {
                    Log.e("Table file not found: {0}", path);
                    continue;
                }
                table.onParse(File.ReadAllBytes(path));
            }
            OnTableLoadFinish();
            isTableLoadFinish = true;
        }
    }

    /// <summary>
    /// Reads UTF-8 tab-separated text: the first line holds the column names, each further non-blank
    /// line is a row. Missing or empty cells read as 0 or "".
    /// </summary>
    public class DataStreamReader
    {
        private readonly string[] m_Head;
        private readonly List<string[]> m_Rows = new List<string[]>();
        private int m_Row;
        private int m_Col = -1;

        public DataStreamReader(byte[] data)
        {
            string[] lines = Encoding.UTF8.GetString(data).TrimStart('\uFEFF').Split('\n');
            m_Head = lines[0].TrimEnd('\r').Split('\t');
            for (int i = 1; i < lines.Length; ++i)
            {
                string line = lines[i].TrimEnd('\r');
                if (line.Trim().Length > 0)
                {
                    m_Rows.Add(line.Split('\t'));
                }
            }
        }

        internal string[] head => m_Head;

        public int GetRowCount()
        {
            return m_Rows.Count;
        }

        /// <summary>
        /// For each column position, the field index its name has in fieldHead, or -1.
        /// </summary>
        public int[] GetFieldIndex(Dictionary<string, int> fieldHead)
        {
            var result = new int[m_Head.Length];
            for (int i = 0; i < m_Head.Length; ++i)
            {
                result[i] = fieldHead.TryGetValue(m_Head[i].Trim(), out int index) ? index : -1;
            }
            return result;
        }

        /// <summary>
        /// The next column position on the current row; -1 at the row's end, which moves to the next row.
        /// </summary>
        public int MoreFieldOnRow()
        {
            if (++m_Col < m_Head.Length)
            {
                return m_Col;
            }
            m_Col = -1;
            m_Row++;
            return -1;
        }

        public string ReadString()
        {
            string[] row = m_Rows[m_Row];
            return m_Col < row.Length ? row[m_Col].Trim() : "";
        }

        public int ReadInt()
        {
            string s = ReadString();
            return s.Length == 0 ? 0 : int.Parse(s, CultureInfo.InvariantCulture);
        }

        public float ReadFloat()
        {
            string s = ReadString();
            return s.Length == 0 ? 0f : float.Parse(s, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A table int (the original hides the value in memory; here it is the plain value).
    /// </summary>
    public struct EInt
    {
        private int m_Value;

        public static implicit operator EInt(int v) => new EInt { m_Value = v };
        public static implicit operator int(EInt v) => v.m_Value;
        public override string ToString() => m_Value.ToString();
    }

    /// <summary>
    /// A table float, kept as the plain value.
    /// </summary>
    public struct EFloat
    {
        private float m_Value;

        public static implicit operator EFloat(float v) => new EFloat { m_Value = v };
        public static implicit operator float(EFloat v) => v.m_Value;
        public override string ToString() => m_Value.ToString(CultureInfo.InvariantCulture);
    }
}
