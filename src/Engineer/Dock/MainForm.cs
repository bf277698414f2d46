using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Engineer.Wizzards;

namespace Engineer.Dock
{
    /// <summary>
    /// The main window: the menus, the pages of the editor and the status bar.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Enables or disables editing, e.g. while a project is sent to or read from the unit.
        /// </summary>
        internal Action<bool> enabler;

        private string _pendingStatus;
        private Data.PresetData _boundWorkspace;

        public MainForm()
        {
            InitializeComponent();
            InitUnit();
            InitPages();
            InitFiles();
            Text = Static.VersionString;
            enabler = on =>
            {
                menu.Enabled = on;
                tabs.Enabled = on;
            };
        }

        /// <summary>
        /// Binds every page again to the current preset pool and workspace, then binds the
        /// workspace to the unit, so that an edit redraws its page and is sent once.
        /// </summary>
        public void BindAll()
        {
            // A workspace that was replaced (a project opened, a preset recalled) is let go of
            // first, so its filters stop redrawing the pages from their own threads.
            if (_boundWorkspace != null && _boundWorkspace != Static.Workspace)
                _boundWorkspace.UnHook();
            _boundWorkspace = Static.Workspace;
            Static.Workspace.UnHook();
            Static.Workspace.BassCreatorData.UnHook();
            Static.Workspace.EngineerSimpleData.UnHook();
            Static.PresetPool.ProjectData.UnHook();
            Static.Workspace.LinkData.EngageAll();

            BindPages();
            sidePanel.Bind();
            Static.FormsPool.BindBoundForms();

            Static.Workspace.BindToComdriver();
            Static.PresetPool.ProjectData.BindToComdriver();
        }

        /// <summary>
        /// Shows a text in the status bar; safe from any thread, and never throws.
        /// </summary>
        public void SetStatusLabel(string text)
        {
            ShowText(lbl_status, text);
            Trace.WriteLine(text);
        }

        /// <summary>
        /// Shows the port's state in the status bar; safe from any thread.
        /// </summary>
        public void SetComLabel(string text)
        {
            ShowText(lbl_com, text);
        }

        private void ShowText(ToolStripStatusLabel label, string text)
        {
            try
            {
                if (IsDisposed) return;
                if (!IsHandleCreated)
                {
                    if (label == lbl_status) _pendingStatus = text;
                    return;
                }
                if (InvokeRequired)
                    BeginInvoke(new MethodInvoker(() => label.Text = text));
                else
                    label.Text = text;
            }
            catch (Exception) { }
        }

        protected override void OnLoad(EventArgs e)
        {
            RestorePosition();
            base.OnLoad(e);
            BindAll();
            StartUnit();
        }

        /// <summary>
        /// A project file named on the command line opens through the load wizard.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (Program.args != null && Program.args.Length > 0)
                BeginInvoke(new MethodInvoker(() => new LoadFileWizzard()));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            StorePosition();
            base.OnFormClosing(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (_pendingStatus != null) lbl_status.Text = _pendingStatus;
        }

        /// <summary>
        /// Selects the page with this name, in any tab control of the window, together with the
        /// pages that hold it.
        /// </summary>
        public TabPage SelectTab(string name)
        {
            return SelectTab(this, name);
        }

        private static TabPage SelectTab(Control parent, string name)
        {
            foreach (Control c in parent.Controls)
            {
                TabPage found = null;
                if (c is TabPage && c.Name == name)
                    found = c as TabPage;
                else
                    found = SelectTab(c, name);
                if (found != null)
                {
                    if (c is TabPage)
                        ((TabControl)c.Parent).SelectedTab = c as TabPage;
                    return found;
                }
            }
            return null;
        }

        private void mi_exit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
