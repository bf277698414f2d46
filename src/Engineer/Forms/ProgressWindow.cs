using System;
using System.Drawing;
using System.Windows.Forms;

namespace Engineer.Forms
{
    /// <summary>
    /// The values a progress window shows.
    /// </summary>
    public class PwStatusUpdate
    {
        public string MainText = "";
        public string SubText = "";
        public int NewMaximum = 1;
        public int CurrentValue;
    }

    /// <summary>
    /// A progress window, owned by the main window's UI thread. Every member may be called from
    /// any thread; it marshals itself.
    /// </summary>
    public class ProgressWindow : Form
    {
        private Label l_main;
        private Label l_sub;
        private ProgressBar bar;
        private Button btn_cancel;

        public event EventHandler CancelClicked;

        private ProgressWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the window on the main window's thread and returns once its handle exists.
        /// </summary>
        public static ProgressWindow Generate()
        {
            ProgressWindow window = null;
            MethodInvoker create = () =>
            {
                window = new ProgressWindow();
                IntPtr handle = window.Handle;
            };
            Form main = Static.FormsPool.GetForm(Formnames.MainForm);
            if (main.InvokeRequired) main.Invoke(create);
            else create();
            return window;
        }

        /// <summary>
        /// Copies the values now, since callers change the same object right after.
        /// </summary>
        public void SetStatus(PwStatusUpdate s)
        {
            string main = s.MainText, sub = s.SubText;
            int max = Math.Max(1, s.NewMaximum);
            int value = Math.Min(Math.Max(0, s.CurrentValue), max);
            Run(() =>
            {
                l_main.Text = main;
                l_sub.Text = sub;
                bar.Maximum = max;
                bar.Value = value;
            }, false);
        }

        public new void Show()
        {
            Run(() => base.Show(), true);
        }

        public new void Hide()
        {
            Run(() => base.Hide(), true);
        }

        /// <summary>
        /// Closes and disposes the window, also when it was never shown.
        /// </summary>
        public new void Close()
        {
            Run(() => { base.Close(); base.Dispose(); }, true);
        }

        public new void Dispose()
        {
            Run(() => base.Dispose(), true);
        }

        /// <summary>
        /// Runs the action on the window's thread; does nothing once the window is gone.
        /// </summary>
        private void Run(MethodInvoker action, bool wait)
        {
            try
            {
                if (IsDisposed) return;
                if (!InvokeRequired) action();
                else if (wait) Invoke(action);
                else BeginInvoke(action);
            }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            btn_cancel.Enabled = false;
            if (CancelClicked != null)
                CancelClicked(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            l_main = new Label();
            l_sub = new Label();
            bar = new ProgressBar();
            btn_cancel = new Button();
            SuspendLayout();
            l_main.Font = new Font(Font, FontStyle.Bold);
            l_main.Location = new Point(12, 12);
            l_main.Size = new Size(356, 18);
            l_sub.Location = new Point(12, 34);
            l_sub.Size = new Size(356, 18);
            bar.Location = new Point(12, 58);
            bar.Size = new Size(356, 20);
            btn_cancel.Location = new Point(293, 88);
            btn_cancel.Size = new Size(75, 23);
            btn_cancel.Text = "Cancel";
            btn_cancel.ForeColor = Color.Black;
            btn_cancel.BackColor = SystemColors.Control;
            btn_cancel.Click += new EventHandler(btn_cancel_Click);
            BackColor = Color.FromArgb(80, 80, 80);
            ForeColor = Color.White;
            ClientSize = new Size(380, 130);
            ControlBox = false;
            Controls.Add(l_main);
            Controls.Add(l_sub);
            Controls.Add(bar);
            Controls.Add(btn_cancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "ProgressWindow";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Please wait";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
