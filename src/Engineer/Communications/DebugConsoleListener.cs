/*
 * Sends Trace and Debug output to a DebugConsole window. The listener creates that window, shows
 * it and keeps it on top when it is constructed.
 */
using System.Diagnostics;

namespace Engineer.Communications
{
    internal class DebugConsoleListener : TraceListener
    {
        private DebugConsole dc = new DebugConsole();

        public DebugConsoleListener()
            : base()
        {
           
            dc.Show();
            dc.TopMost = true;

            
        }

        public override void Write(string message)
        {
            dc.Write(message);
        }

        public override void WriteLine(string message)
        {
            dc.WriteLine(message);
        }
    }
}
