using System;
using System.Collections.Generic;
using System.Text;
using Engineer.Dock;
using static Engineer.Static;

namespace Engineer
{
    /// <summary>
    /// Shows short messages in the main window's status label through a shared buffer.
    /// </summary>
    public static class EngDebug
    {
        private static object locker = new object();
        private static StringBuilder sb = new StringBuilder();

        public static void WriteLine(String s)
        {
            try
            {
                // The buffer holds only the latest message, so it is cleared before each write.
                sb.Remove(0, sb.Length);
                lock (locker)
                    sb.Append(s);
                // The prefix is added after the text, so a caller's string never precedes it.
                sb.Insert(0, "Status: ");
                FormsPool.GetForm<MainForm>(Formnames.MainForm).SetStatusLabel(sb.ToString());
            }
            catch(ArgumentOutOfRangeException){ }
        }

        /// <summary>
        /// Builds a timestamped message in the buffer without showing it.
        /// </summary>
        public static void Write(String s)
        {
            try
            {
                if (sb.Length > 0)
                    sb.Remove(0, sb.Length);
                lock (locker)
                {
                    AppendTime();
                    sb.Append(s);
                }
            }
            catch { }
        }

        private static void AppendTime()
        {
            // The timestamp is hour:minute:second, with the seconds padded to two digits.
            sb.Append(String.Format(" ({0:d}:{1:d}:{2:d2}) ",
                    DateTime.Now.Hour,
                    DateTime.Now.Minute,
                    DateTime.Now.Second,
                    DateTime.Now.Millisecond));
        }

    }
}
