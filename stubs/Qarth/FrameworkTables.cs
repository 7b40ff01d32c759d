// Stand-in for the Qarth framework (Qarth): the framework's own tables (constants, language texts, guides, ads, config).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Qarth
{
    /// <summary>
    /// One framework table: its rows as column name -> cell text, in file order.
    /// </summary>
    internal class FrameworkTable
    {
        public readonly List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
        public readonly TDTableMetaData metaData;
        private readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();

        public FrameworkTable(string name)
        {
            metaData = new TDTableMetaData(Parse, name);
        }

        private void Parse(byte[] data)
        {
            rows.Clear();
            m_Values.Clear();
            var reader = new DataStreamReader(data);
            for (int i = reader.GetRowCount(); i > 0; --i)
            {
                var row = new Dictionary<string, string>();
                int col;
                while ((col = reader.MoreFieldOnRow()) != -1)
                {
                    row[reader.head[col].Trim()] = reader.ReadString();
                }
                rows.Add(row);
                if (row.TryGetValue("id", out string id) && row.TryGetValue("value", out string value))
                {
                    m_Values[id] = value;
                }
            }
            Log.i("Parse Success {0}", metaData.tableName);
        }

        /// <summary>
        /// The "value" cell of the row whose "id" is id, or null.
        /// </summary>
        public string Get(string id)
        {
            return m_Values.TryGetValue(id, out string value) ? value : null;
        }
    }

    /// <summary>
    /// Columns id, value. InitArrays sets each static field of the type from the row named like it.
    /// </summary>
    public static class TDConstTable
    {
        private static readonly FrameworkTable s_Table = new FrameworkTable("Const");

        public static TDTableMetaData metaData => s_Table.metaData;

        public static void InitArrays(Type type)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                string value = s_Table.Get(field.Name);
                if (value != null && !field.IsLiteral)
                {
                    field.SetValue(null, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
                }
            }
        }
    }

    /// <summary>
    /// Columns id, value. Get answers the key itself (with a warning) when the key has no row.
    /// </summary>
    public static class TDLanguageTable
    {
        private static readonly FrameworkTable s_Table = new FrameworkTable("Language");

        public static TDTableMetaData GetLanguageMetaData()
        {
            return s_Table.metaData;
        }

        public static string Get(string key)
        {
            string value = s_Table.Get(key);
            if (value == null)
            {
                Log.w("No language text for key {0}", key);
                return key;
            }
            return value;
        }
    }

    /// <summary>
    /// Columns id, trigger: the trigger classes, ';'-separated, each "ClassName|param|param...".
    /// </summary>
    public static class TDGuideTable
    {
        internal static readonly FrameworkTable table = new FrameworkTable("Guide");

        public static TDTableMetaData metaData => table.metaData;
    }

    /// <summary>
    /// Columns id, guide, command: the step's command classes, ';'-separated, each "ClassName|param|...".
    /// A guide's steps run in id order.
    /// </summary>
    public static class TDGuideStepTable
    {
        internal static readonly FrameworkTable table = new FrameworkTable("GuideStep");

        public static TDTableMetaData metaData => table.metaData;
    }

    /// <summary>
    /// Columns id, value: the ad placements the game names (value: reward or interstitial).
    /// </summary>
    public static class TDAdPlacementTable
    {
        internal static readonly FrameworkTable table = new FrameworkTable("AdPlacement");

        public static TDTableMetaData metaData => table.metaData;
    }

    /// <summary>
    /// Columns id, value: the local values RemoteConfigMgr answers.
    /// </summary>
    public static class TDRemoteConfigTable
    {
        internal static readonly FrameworkTable table = new FrameworkTable("RemoteConfig");

        public static TDTableMetaData metaData => table.metaData;
    }

    // Columns id, value; nothing in the game reads their rows.
    public static class TDSocialAdapterTable
    {
        public static TDTableMetaData metaData { get; } = new FrameworkTable("SocialAdapter").metaData;
    }

    public static class TDAdConfigTable
    {
        public static TDTableMetaData metaData { get; } = new FrameworkTable("AdConfig").metaData;
    }

    public static class TDAppConfigTable
    {
        public static TDTableMetaData metaData { get; } = new FrameworkTable("AppConfig").metaData;
    }

    public static class TDPurchaseTable
    {
        public static TDTableMetaData metaData { get; } = new FrameworkTable("Purchase").metaData;
    }
}
