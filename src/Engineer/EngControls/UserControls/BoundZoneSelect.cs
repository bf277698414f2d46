using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engineer.Data;
using Engineer.EngControls.Base;

namespace Engineer.EngControls.UserControls
{
    /// <summary>
    /// One output's row in the zones dialog: eight toggle buttons, one under each zone name,
    /// choose the zone the output belongs to, and the strip on the left shows the zone's number
    /// (1-8 for ZoneNr.Index 0-7). It writes only ZoneNr; sending is left to the output's binding.
    /// </summary>
    public class BoundZoneSelect : UserControl
    {
        private const int ZoneCount = 8;

        private OutputChannel _channel;
        private Label lbl_zone;
        private ThemedCheckbox[] btn_zones;

        public BoundZoneSelect()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lbl_zone = new Label();
            btn_zones = new ThemedCheckbox[ZoneCount];
            SuspendLayout();
            //
            // lbl_zone
            //
            lbl_zone.BackColor = Color.FromArgb(80, 80, 80);
            lbl_zone.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lbl_zone.ForeColor = Color.White;
            lbl_zone.Location = new Point(33, 16);
            lbl_zone.Name = "lbl_zone";
            lbl_zone.Size = new Size(45, 17);
            lbl_zone.TabIndex = 0;
            lbl_zone.Text = "-";
            lbl_zone.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(lbl_zone);
            //
            // btn_zones: one under each zone name box of the dialog (form x = 194 + 44k)
            //
            for (int k = 0; k < ZoneCount; k++)
            {
                ThemedCheckbox b = new ThemedCheckbox();
                b.Appearance = Appearance.Button;
                b.AutoCheck = false;
                b.ForeColor = Color.Black;
                b.Location = new Point(84 + 44 * k, 12);
                b.Name = "btn_zone" + (k + 1);
                b.Size = new Size(38, 25);
                b.TabIndex = k + 1;
                b.Tag = k;
                b.Text = (k + 1).ToString();
                b.Click += new EventHandler(ZoneClicked);
                btn_zones[k] = b;
                Controls.Add(b);
            }
            //
            // BoundZoneSelect
            //
            BackColor = Color.FromArgb(40, 40, 40);
            ForeColor = Color.White;
            Name = "BoundZoneSelect";
            Size = new Size(437, 43);
            ResumeLayout(false);
        }

        /// <summary>
        /// Shows the channel's zone and follows it; the previously bound channel is let go.
        /// </summary>
        public void Bind(OutputChannel channel)
        {
            if (_channel != null)
            {
                _channel.ZoneNr.PropertyChanged -= ZoneChanged;
            }
            _channel = channel;
            channel.ZoneNr.PropertyChanged += ZoneChanged;
            ShowZone();
        }

        private void ZoneClicked(object sender, EventArgs e)
        {
            if (_channel != null)
            {
                _channel.ZoneNr.Index = (int)(sender as Control).Tag;
            }
        }

        /// <summary>
        /// ZoneNr changes also come from the serial reader thread.
        /// </summary>
        private void ZoneChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                try
                {
                    BeginInvoke(new MethodInvoker(ShowZone));
                }
                catch (InvalidOperationException)
                {
                    // The window went away meanwhile; there is nothing left to show.
                }
                return;
            }
            ShowZone();
        }

        private void ShowZone()
        {
            if (_channel == null || IsDisposed)
            {
                return;
            }
            int zone = _channel.ZoneNr.Index;
            lbl_zone.Text = (zone + 1).ToString();
            for (int k = 0; k < ZoneCount; k++)
            {
                btn_zones[k].Checked = k == zone;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _channel != null)
            {
                _channel.ZoneNr.PropertyChanged -= ZoneChanged;
            }
            base.Dispose(disposing);
        }
    }
}
