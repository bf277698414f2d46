using System.Windows.Forms;
using Engineer;
using Engineer.Data;
using Engineer.Dock;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Engineer.Tests
{
    /// <summary>
    /// Puts the program into the state its start leaves it in: preferences loaded and the main
    /// window pooled, so the code that looks it up finds it.
    /// </summary>
    static class App
    {
        internal static MainForm Start()
        {
            if (Static.UserSettings == null)
                Static.UserSettings = new UserSettings();
            MainForm mf = Static.FormsPool.GetForm<MainForm>(Formnames.MainForm);
            if (!mf.IsHandleCreated)
            {
                var h = mf.Handle;
            }
            return mf;
        }
    }
}
