using System;
using System.Windows.Forms;
using Engineer.Data;
using Engineer.Dock;

namespace Engineer
{
    /// <summary>
    /// Starts the editor: loads the preferences, runs the main window, and at exit saves the
    /// preferences and closes the port.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The command line; a first argument is a project file to open.
        /// </summary>
        internal static string[] args;

        /// <summary>
        /// The firmware version this editor works with; any other closes it.
        /// </summary>
        internal const float firmware_version = 1.42f;

        [STAThread]
        static void Main(string[] args)
        {
            Program.args = args;
            UserSettings.LoadFromFile();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm mf = Static.FormsPool.GetForm<MainForm>(Formnames.MainForm);
            mf.FormClosing += (sender, e) =>
            {
                UserSettings.SaveToFile();
                Static.Communication.protocolHandler.ComDriver.CloseConnection();
            };
            Application.Run(mf);
        }
    }
}
