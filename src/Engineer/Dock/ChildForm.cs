using System;
using System.Windows.Forms;
using Engineer.Tools;

namespace Engineer.Dock
{
    /// <summary>
    /// Base of the main window's dialogs: when shown, it is owned by the main window and placed
    /// at the centre of it.
    /// </summary>
    public class ChildForm : Form
    {
        public ChildForm()
        {
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// Takes the pooled main window as owner and centres on it. Without a pooled, visible
        /// main window the dialog centres on the screen.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Contains is asked first, because GetForm would otherwise pool a plain Form under
            // the main window's name.
            Form main = null;
            if (Static.FormsPool.Contains(Formnames.MainForm))
            {
                main = Static.FormsPool.GetForm(Formnames.MainForm);
            }

            if (main != null && main != this && !main.IsDisposed && main.Visible)
            {
                if (Owner == null)
                {
                    Owner = main;
                }
                Location = ToolBox.DetermineCenter(main.Bounds, Size);
            }
            else
            {
                Location = ToolBox.DetermineCenter(Screen.FromPoint(Cursor.Position).WorkingArea, Size);
            }
            base.OnLoad(e);
        }
    }
}
