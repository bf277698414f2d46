using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engi;
using EngiControls;
using Engineer.Tools;

namespace Engineer.EngControls.UserControls
{
    /// <summary>
    /// A larger editor for one setting, opened at the mouse by a double-click on its spin box: a
    /// slide bar and a spin box bound to the same setting. Return, Escape or leaving it closes it.
    /// </summary>
    public class UpDownPopup : Form
    {
        private BindingSlidebar slidebar;
        private BindingSpinbox spinbox;
        private Label l_unit;

        public UpDownPopup(IRangedIndexItem target)
        {
            InitializeComponent();
            l_unit.Text = target.Unit;
            Link link = new Link(target, this);
            slidebar.Bind(link);
            spinbox.Bind(link);
            Location = Cursor.Position;
            spinbox.CommandCharPressed += (sender, e) => Close();
            Deactivate += (sender, e) => Close();
            FormClosed += (sender, e) => link.Detach();
        }

        /// <summary>
        /// Stands between the setting and the popup's controls, which never unbind, so that
        /// the setting forgets the popup when it closes; changes reach the controls on their
        /// own thread.
        /// </summary>
        private class Link : IRangedIndexItem
        {
            private readonly IRangedIndexItem _target;
            private readonly Control _owner;

            public Link(IRangedIndexItem target, Control owner)
            {
                _target = target;
                _owner = owner;
                _target.PropertyChanged += TargetChanged;
            }

            public void Detach()
            {
                _target.PropertyChanged -= TargetChanged;
            }

            private void TargetChanged(object sender, PropertyChangedEventArgs e)
            {
                if (_owner.IsDisposed || !_owner.IsHandleCreated) return;
                if (_owner.InvokeRequired)
                    _owner.BeginInvoke(new MethodInvoker(() => TargetChanged(sender, e)));
                else if (PropertyChanged != null)
                    PropertyChanged(this, e);
            }

            public event PropertyChangedEventHandler PropertyChanged;
            public float Minimum { get { return _target.Minimum; } }
            public float Maximum { get { return _target.Maximum; } }
            public int Decimals { get { return _target.Decimals; } }
            public string Unit { get { return _target.Unit; } }
            public float Value { get { return _target.Value; } set { _target.Value = value; } }
            public int Index { get { return _target.Index; } set { _target.Index = value; } }
            public float[] GetRange() { return _target.GetRange(); }
        }

        private void InitializeComponent()
        {
            slidebar = new BindingSlidebar();
            spinbox = new BindingSpinbox();
            l_unit = new Label();
            SuspendLayout();
            slidebar.Location = new Point(4, 4);
            slidebar.Size = new Size(220, 45);
            slidebar.TickStyle = TickStyle.None;
            spinbox.Location = new Point(228, 8);
            spinbox.Size = new Size(70, 20);
            spinbox.ShowPopup = false;
            l_unit.Location = new Point(302, 10);
            l_unit.Size = new Size(70, 18);
            BackColor = Color.FromArgb(80, 80, 80);
            ForeColor = Color.White;
            ClientSize = new Size(376, 40);
            Controls.Add(slidebar);
            Controls.Add(spinbox);
            Controls.Add(l_unit);
            FormBorderStyle = FormBorderStyle.None;
            Name = "UpDownPopup";
            ShowInTaskbar = false;
            ResumeLayout(false);
        }
    }
}
