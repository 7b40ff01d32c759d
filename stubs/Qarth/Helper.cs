// Stand-in for the Qarth framework (Qarth): parsing and formatting helpers.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Qarth
{
    public static class Helper
    {
        public static int String2Int(string s)
        {
            return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
        }

        /// <summary>
        /// "x,y,z" to a Vector3.
        /// </summary>
        public static Vector3 String2Vector3(string s)
        {
            string[] p = s.Split(',');
            return new Vector3(ParseFloat(p, 0), ParseFloat(p, 1), ParseFloat(p, 2));
        }

        /// <summary>
        /// "RRGGBB" or "RRGGBBAA" (hex) to a Color.
        /// </summary>
        public static Color String2ColorHex(string hex)
        {
            hex = hex.TrimStart('#');
            float Part(int i) => i + 2 <= hex.Length ? Convert.ToInt32(hex.Substring(i, 2), 16) / 255f : 1f;
            return new Color(Part(0), Part(2), Part(4), Part(6));
        }

        private static float ParseFloat(string[] p, int i)
        {
            return i < p.Length ? float.Parse(p[i], CultureInfo.InvariantCulture) : 0f;
        }

        // The concrete class of that name deriving from baseType, in any loaded assembly.
        internal static Type FindType(string name, Type baseType)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type type in types)
                {
                    if (type != null && type.Name == name && !type.IsAbstract && baseType.IsAssignableFrom(type))
                    {
                        return type;
                    }
                }
            }
            throw new ArgumentException("No class " + name + " of " + baseType.Name);
        }
    }

    public static class StringHelper
    {
        private static readonly string[] s_Units = { "", "K", "M", "B", "T" };

        /// <summary>
        /// Short number text: 950 -> "950", 1500 -> "1.5K", 2.5e6 -> "2.5M"; past T the units run
        /// aa, ab, ... az, ba, ...
        /// </summary>
        public static string MinifyFormat(double value)
        {
            int unit = 0;
            while (Math.Abs(value) >= 1000 && unit < 4 + 26 * 26)
            {
                value /= 1000;
                unit++;
            }
            if (unit == 0)
            {
                return Math.Floor(value).ToString("0", CultureInfo.InvariantCulture);
            }
            string name = unit < s_Units.Length ? s_Units[unit]
                : new string(new[] { (char)('a' + (unit - 5) / 26), (char)('a' + (unit - 5) % 26) });
            return (Math.Floor(value * 100) / 100).ToString("0.##", CultureInfo.InvariantCulture) + name;
        }

        /// <summary>
        /// Seconds as "mm:ss", or "h:mm:ss" from an hour up.
        /// </summary>
        public static string FormatTime(double seconds)
        {
            var t = TimeSpan.FromSeconds(Math.Max(0, Math.Floor(seconds)));
            return t.TotalHours >= 1 ? string.Format("{0}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds)
                : string.Format("{0:00}:{1:00}", t.Minutes, t.Seconds);
        }

        /// <summary>
        /// Seconds as words: "2h 5m", "5m 3s", "40s".
        /// </summary>
        public static string ToLanguageTime(double seconds)
        {
            var t = TimeSpan.FromSeconds(Math.Max(0, Math.Floor(seconds)));
            if (t.TotalHours >= 1)
            {
                return string.Format("{0}h {1}m", (int)t.TotalHours, t.Minutes);
            }
            return t.Minutes > 0 ? string.Format("{0}m {1}s", t.Minutes, t.Seconds) : string.Format("{0}s", t.Seconds);
        }

        public static T ParseStringToEnum<T>(string s)
        {
            return (T)Enum.Parse(typeof(T), s);
        }
    }

    public static class RandomHelper
    {
        /// <summary>
        /// The seed set at start (kept; the game draws from UnityEngine.Random).
        /// </summary>
        public static int seed { get; set; }
    }
}
