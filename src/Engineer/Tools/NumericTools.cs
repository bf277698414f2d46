using System;
using System.Globalization;

namespace Engineer.Tools
{
    /// <summary>
    /// Lookups in value tables and the short number texts of the graphs.
    /// </summary>
    public static class NumericTools
    {
        /// <summary>
        /// Index of the table entry nearest to value; the scan is linear, so descending tables
        /// work as well.
        /// </summary>
        public static int FindIndexInDoubleTable(float value, float[] table)
        {
            int best = 0;
            for (int i = 1; i < table.Length; i++)
            {
                if (Math.Abs(table[i] - value) < Math.Abs(table[best] - value))
                    best = i;
            }
            return best;
        }

        /// <summary>
        /// Short label for a grid line: 20, 100, 1k, 1.5k, 10k, -6.
        /// </summary>
        public static string DoubleToKSring(float value)
        {
            if (Math.Abs(value) >= 1000)
                return (value / 1000f).ToString("0.#", CultureInfo.InvariantCulture) + "k";
            return value.ToString("0.#", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses a typed value, which may end in "k" for thousands; bad text throws
        /// FormatException.
        /// </summary>
        public static double ToDouble(string text)
        {
            string t = text.Trim().Replace(',', '.');
            double factor = 1;
            if (t.EndsWith("k", StringComparison.OrdinalIgnoreCase))
            {
                factor = 1000;
                t = t.Substring(0, t.Length - 1);
            }
            return double.Parse(t, NumberStyles.Float, CultureInfo.InvariantCulture) * factor;
        }
    }
}
