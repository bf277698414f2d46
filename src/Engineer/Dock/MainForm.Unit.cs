using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Engineer.Communications;
using Engineer.Controller;
using Engineer.Wizzards;

namespace Engineer.Dock
{
    /// <summary>
    /// The main window's commands that talk to the unit: connect, upload, download, passwords,
    /// the unit's clock and daylight saving, and the debug console.
    /// </summary>
    partial class MainForm
    {
        private ToolStripMenuItem mi_unit;
        private ToolStripStatusLabel lbl_clock;
        private DebugConsoleListener _debugListener;

        private void InitUnit()
        {
            mi_unit = new ToolStripMenuItem("&Unit");
            mi_unit.DropDownItems.AddRange(new ToolStripItem[]
            {
                new ToolStripMenuItem("&Connect...", null, (s, e) => ConnectDialog()),
                new ToolStripMenuItem("&Upload project to the unit", null, (s, e) => Static.Synchronize()),
                new ToolStripMenuItem("&Download project from the unit", null, (s, e) => Static.Communication.protocolHandler.StartDownSync()),
                new ToolStripSeparator(),
                new ToolStripMenuItem("Change &password...", null, (s, e) => ChangePasswordDialog()),
                new ToolStripMenuItem("Read the unit's &clock", null, (s, e) => Static.Communication.protocolHandler.RequestTime()),
                new ToolStripMenuItem("Daylight &saving...", null, (s, e) => DaylightSavingDialog()),
                new ToolStripSeparator(),
                new ToolStripMenuItem("De&bug console", null, (s, e) => ShowDebugConsole())
            });
            menu.Items.Add(mi_unit);
            lbl_clock = new ToolStripStatusLabel();
            statusStrip.Items.Add(lbl_clock);
        }

        /// <summary>
        /// Hooks the clock; connects at start when the preferences ask for it, else works
        /// offline.
        /// </summary>
        private void StartUnit()
        {
            Static.Communication.protocolHandler.DateTimeReceived += (s, t) => Static.TickingClock.Start(ProtocolHandler.CheckTime(t));
            Static.TickingClock.ClockChanged += (s, t) => ShowText(lbl_clock, "Engineer clock: " + t.ToString("g"));
            if (Static.UserSettings.AutoConnect)
                Connect(Static.UserSettings.AutoConnectPort, Static.UserSettings.AutoSync);
            else
                SecurityControl.AccessLevel.Value = 3;
        }

        private void ConnectDialog()
        {
            using (Form f = Dialog("Connect", 440, 150))
            {
                CommSelect select = new CommSelect { Dock = DockStyle.Fill, BackColor = f.BackColor };
                f.Controls.Add(select);
                if (f.ShowDialog(this) == DialogResult.OK && select.ComNr > 0)
                    Connect(select.ComNr, false);
            }
        }

        /// <summary>
        /// Opens the port on a worker thread and logs in, asks the unit's time, binds the pages to
        /// the model it reported and, when asked, synchronises in the preferred direction. Without
        /// a unit the program goes on offline.
        /// </summary>
        private void Connect(int port, bool sync)
        {
            Static.UserSettings.AutoConnectPort = port;
            Thread t = new Thread(() =>
            {
                ProtocolHandler ph = Static.Communication.protocolHandler;
                ph.Initialize(port);
                if (!ph.ComDriver.IsConnected) return;
                // As Login does, but here, so that the clock is asked only after the passwords.
                while (!ph.RequestUserAuthentication(true)) { }
                ph.ComDriver.StartLogger();
                ph.RequestTime();
                BeginInvoke(new MethodInvoker(() =>
                {
                    BindAll();
                    if (!sync) return;
                    if (Static.UserSettings.DefaultSyncDirection == SyncDirection.FromHardware)
                        ph.StartDownSync();
                    else
                        Static.Synchronize();
                }));
            });
            t.Name = "Connect";
            t.IsBackground = true;
            t.Start();
        }

        private void ChangePasswordDialog()
        {
            using (Form f = Dialog("Change password", 300, 130))
            {
                ComboBox level = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 12), Width = 170 };
                for (int i = 1; i <= 4; i++)
                    level.Items.Add("Level " + i);
                level.SelectedIndex = 0;
                TextBox pass = new TextBox { Location = new Point(110, 42), Width = 170, MaxLength = 12 };
                f.Controls.Add(new Label { Text = "Access level:", Location = new Point(12, 15), AutoSize = true });
                f.Controls.Add(new Label { Text = "New password:", Location = new Point(12, 45), AutoSize = true });
                f.Controls.Add(level);
                f.Controls.Add(pass);
                if (f.ShowDialog(this) == DialogResult.OK && pass.Text.Trim().Length > 0)
                    SecurityControl.ChangePassword(level.SelectedIndex + 1, pass.Text.Trim().ToUpper(), this);
            }
        }

        /// <summary>
        /// Reads the unit's daylight-saving dates, shows them, and sends them back on OK.
        /// </summary>
        private void DaylightSavingDialog()
        {
            ProtocolHandler ph = Static.Communication.protocolHandler;
            if (ph.ComDriver.IsConnected)
            {
                ph.RequestDaylightSavingStart();
                ph.RequestDaylightSavingEnd();
                Thread.Sleep(300);
            }
            using (Form f = Dialog("Daylight saving", 330, 160))
            {
                CheckBox enabled = new CheckBox { Text = "Daylight saving on", Checked = Static.DayLightSavingEnabled, Location = new Point(12, 10), AutoSize = true };
                DateTimePicker start = Picker(Static.ds_start, 40);
                DateTimePicker end = Picker(Static.ds_end, 70);
                f.Controls.Add(new Label { Text = "Starts:", Location = new Point(12, 43), AutoSize = true });
                f.Controls.Add(new Label { Text = "Ends:", Location = new Point(12, 73), AutoSize = true });
                f.Controls.AddRange(new Control[] { enabled, start, end });
                if (f.ShowDialog(this) != DialogResult.OK) return;
                Static.DayLightSavingEnabled = enabled.Checked;
                Static.ds_start = start.Value;
                Static.ds_end = end.Value;
                ph.SetDaylightSaving(enabled.Checked, start.Value, end.Value);
            }
        }

        private static DateTimePicker Picker(DateTime value, int y)
        {
            return new DateTimePicker
            {
                Format = DateTimePickerFormat.Custom,
                CustomFormat = "dd MMMM HH:mm",
                Value = value,
                Location = new Point(80, y),
                Width = 220
            };
        }

        /// <summary>
        /// Shows a new debug console in place of the trace listener of the last one.
        /// </summary>
        private void ShowDebugConsole()
        {
            if (_debugListener != null)
                Trace.Listeners.Remove(_debugListener);
            _debugListener = new DebugConsoleListener();
            Trace.Listeners.Add(_debugListener);
        }

        /// <summary>
        /// A small dark dialog with OK and Cancel at its foot.
        /// </summary>
        private Form Dialog(string title, int width, int height)
        {
            Form f = new Form
            {
                Text = title,
                ClientSize = new Size(width, height),
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterParent,
                MaximizeBox = false,
                MinimizeBox = false,
                ShowInTaskbar = false,
                BackColor = Color.FromArgb(80, 80, 80),
                ForeColor = Color.White
            };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, ForeColor = Color.Black, BackColor = SystemColors.Control };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, ForeColor = Color.Black, BackColor = SystemColors.Control };
            ok.Location = new Point(width - 170, height - 33);
            cancel.Location = new Point(width - 85, height - 33);
            f.Controls.Add(ok);
            f.Controls.Add(cancel);
            f.AcceptButton = ok;
            f.CancelButton = cancel;
            return f;
        }
    }
}
