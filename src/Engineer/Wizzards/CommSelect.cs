using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Communications;

namespace Engineer.Wizzards
{
    /// <summary>
    /// Picks the COM port of the unit: the ports the system reports, "No port", or a port number
    /// typed in (on Linux the system reports no COM names). The choice is kept in
    /// UserSettings.AutoConnectPort, -1 for none.
    /// </summary>
    public class CommSelect : UserControl
    {
        private const string NoPort = "No port (work offline)";
        private Label label;
        private ComboBox cb_port;

        public CommSelect()
        {
            InitializeComponent();
            cb_port.Items.Add(NoPort);
            foreach (KeyValuePair<int, Rs232Driver.PortAvailabillity> p in Rs232Driver.GetPorts())
            {
                cb_port.Items.Add("COM" + p.Key + (p.Value == Rs232Driver.PortAvailabillity.InUse ? " (in use)" : ""));
            }
            int port = Static.UserSettings.AutoConnectPort;
            cb_port.Text = port > 0 ? "COM" + port : NoPort;
            cb_port.TextChanged += (sender, e) => Static.UserSettings.AutoConnectPort = ComNr;
            cb_port.SelectedIndexChanged += (sender, e) => Static.UserSettings.AutoConnectPort = ComNr;
        }

        /// <summary>
        /// The chosen COM number, -1 for none.
        /// </summary>
        public int ComNr
        {
            get
            {
                Match m = Regex.Match(cb_port.Text, @"^\s*(COM)?\s*(\d+)", RegexOptions.IgnoreCase);
                int nr;
                if (m.Success && int.TryParse(m.Groups[2].Value, out nr) && nr > 0)
                    return nr;
                return -1;
            }
        }

        private void InitializeComponent()
        {
            label = new Label();
            cb_port = new ComboBox();
            SuspendLayout();
            label.AutoSize = true;
            label.ForeColor = Color.White;
            label.Location = new Point(16, 20);
            label.Text = "COM port of the Engineer (choose, or type its number):";
            cb_port.DropDownStyle = ComboBoxStyle.DropDown;
            cb_port.Location = new Point(19, 44);
            cb_port.Size = new Size(200, 21);
            cb_port.Name = "cb_port";
            Controls.Add(label);
            Controls.Add(cb_port);
            Name = "CommSelect";
            Size = new Size(419, 90);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
