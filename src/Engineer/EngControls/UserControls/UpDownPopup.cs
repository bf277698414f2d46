using System;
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
            // The popup's controls never unbind, so they are bound to a stand-in that lets go of
            // the setting when the popup closes.
            MarshalledIndex link = new MarshalledIndex(this);
            link.SetTarget(target);
            slidebar.Bind(link);
            spinbox.Bind(link);
            Location = Cursor.Position;
            spinbox.CommandCharPressed += (sender, e) => Close();
            Deactivate += (sender, e) => Close();
            FormClosed += (sender, e) => link.Detach();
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
