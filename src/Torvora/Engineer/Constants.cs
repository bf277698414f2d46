using System;
using System.Drawing;

namespace Torvora.Engineer
{
    /// <summary>
    /// The value tables the device's indexes point into, and the colours of the graphs. Every
    /// table sent as a byte index has at most 256 entries.
    /// </summary>
    public static class Constants
    {
        #region Value tables
        /// <summary>
        /// 241 log-spaced points from 20 Hz to 20 kHz (3k + 1 entries for the Bezier curves).
        /// </summary>
        public static readonly float[] FrequencyDomain = LogTable(20f, 20000f, 241, 1);

        /// <summary>
        /// EQ gain, -45 dB to +15 dB in 0.25 dB steps; index 180 is 0 dB.
        /// </summary>
        public static readonly float[] eqGainDomain = LinearTable(-45f, 0.25f, 241);
        public const int nullDbEqGain = 180;

        /// <summary>
        /// Node gain, -90 dB to +10 dB in 0.5 dB steps; index 180 is 0 dB.
        /// </summary>
        public static readonly float[] gainDomain = LinearTable(-90f, 0.5f, 201);
        public const int nullDbGain = 180;

        /// <summary>
        /// Q from 0.25 to 25, log-spaced.
        /// </summary>
        public static readonly float[] qDomain = LogTable(0.25f, 25f, 128, 3);

        /// <summary>
        /// Bandwidth in octaves of each qDomain entry (so it runs downwards).
        /// </summary>
        public static readonly float[] bandwidthDomain = Bandwidths(qDomain);

        /// <summary>
        /// Shelf slope S from 0.1 to 2.0 in steps of 0.05.
        /// </summary>
        public static readonly float[] sDomain = LinearTable(0.1f, 0.05f, 39);

        public static readonly float[] MicPreampGainDomain = LinearTable(0f, 1f, 61);

        /// <summary>
        /// The zones an output can belong to, numbered like the zone names.
        /// </summary>
        public static readonly float[] ZoneRange = LinearTable(0f, 1f, 8);

        /// <summary>
        /// Bass creator base frequency, 35 Hz to 150 Hz.
        /// </summary>
        public static readonly float[] BcrFrequencyRange = LinearTable(35f, 1f, 116);

        public static readonly float[] gridFrequencyDomain = { 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000 };
        public static readonly float[] gridGain = { -42, -36, -30, -24, -18, -12, -6, 0, 6, 12 };

        public static readonly string[] CrossOverNames = { "Bypass", "Bessel", "Butterworth", "Linkwitz-Riley" };
        #endregion

        #region Colours
        public static readonly Color[] AGGREGATE_COLORS =
        {
            Color.Red, Color.Orange, Color.Gold, Color.LimeGreen,
            Color.DeepSkyBlue, Color.Blue, Color.DarkViolet, Color.Magenta
        };
        public static readonly Color EQ_BACK_GRADIENT1 = Color.FromArgb(70, 70, 70);
        public static readonly Color EQ_BACK_GRADIENT2 = Color.FromArgb(110, 110, 110);
        public static readonly Color EQ_BACK_GRADIENT3 = Color.FromArgb(70, 70, 70);
        public static readonly Color EQ_CURVE_COLOR = Color.Yellow;
        public static readonly Color GRIDZERO = Color.FromArgb(200, 200, 200);
        public static readonly Color GRIDCOLOR = Color.FromArgb(140, 140, 140);
        public static readonly Color AGGREGATE_GRADIENT1 = Color.FromArgb(230, 230, 230);
        public static readonly Color AGGREGATE_GRADIENT2 = Color.White;
        public static readonly Color AGGREGATE_GRADIENT3 = Color.FromArgb(230, 230, 230);
        public static readonly Color AGGREGATE_GRID = Color.FromArgb(180, 180, 180);
        #endregion

        static float[] LinearTable(float first, float step, int count)
        {
            float[] t = new float[count];
            for (int i = 0; i < count; i++)
                t[i] = (float)Math.Round(first + i * step, 3);
            return t;
        }

        static float[] LogTable(float first, float last, int count, int decimals)
        {
            float[] t = new float[count];
            for (int i = 0; i < count; i++)
                t[i] = (float)Math.Round(first * Math.Pow(last / first, i / (double)(count - 1)), decimals);
            return t;
        }

        static float[] Bandwidths(float[] q)
        {
            float[] t = new float[q.Length];
            for (int i = 0; i < q.Length; i++)
            {
                double x = 1 / (2.0 * q[i]);
                t[i] = (float)Math.Round(2 / Math.Log(2) * Math.Log(x + Math.Sqrt(x * x + 1)), 3);
            }
            return t;
        }
    }
}
