/*
 * Limiter level bar for one channel. Bind stores the channel and scale domain and subscribes to
 * the protocol handler's limiter data; each matching message sets Level and restarts levelTimer
 * with a _time_out delay. OnPaint draws an orange-to-red gradient bar scaled by level over domain,
 * growing down from the top when vertical and left from the right edge when horizontal, with a
 * grid line every 3 units.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Torvora.Engineer;
using Engineer;
using Engineer.Communications;

namespace Engineer.UIComponents {
    /// <summary>
    /// VUMeter mono level bar
    /// </summary>
    class VuLimiter : VuBar {
        protected int _time_out = 10000; //10s -> dirty hack to fix cardioid display issue (no timeout for limiter display anymore)

        Pen gridPen = new Pen(Color.FromArgb(175, 175, 175));

        /// <summary>
        /// Creates a new instance of <see cref="VuLimiter" />
        /// </summary>
        public VuLimiter() {
            // Orange at the start, orange-red halfway and red at the end; OnPaint applies this
            // blend to each new brush.
            this.blend.Colors = new Color[]
	            {
		            Color.Orange,
                    Color.OrangeRed,
		            Color.Red
	            };

            this.blend.Positions = new float[]{ 
                0, 
                0.5f, 
                1
            };
            this.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Adds the handler on each call. A NullReferenceException while subscribing is swallowed,
        /// leaving channel and domain set but no data arriving.
        /// </summary>
        public void Bind(int channel, int domain) {
            this.channel = channel;
            this.domain = domain;
            try {
                Static.Communication.protocolHandler.LimiterDataReceived += new Engineer.Communications.ProtocolHandler.VuDataReceivedHandler(NewDataReceived);
            }
            catch (NullReferenceException) {
            }
        }

        /// <summary>
        /// Messages for other channels are ignored; a match updates Level and resets levelTimer's
        /// due time to _time_out milliseconds with -1 as the period.
        /// </summary>
        private void NewDataReceived(object source, int channelIndex, int level) {
            if(channel == channelIndex) {
                Level = level;
                levelTimer.Change(_time_out, -1);
            }
        }

        # region Drawing

        protected override void OnPaint(PaintEventArgs e) {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighSpeed;
            g.InterpolationMode = InterpolationMode.Low;
            g.Clear(Color.FromArgb(110, 110, 110));

            float height = 0;

            // Each paint makes its own brush; the last one goes first.
            if (this.brush != null) {
                this.brush.Dispose();
            }

            if (Orientation != Orientation.Horizontal) {
                // *** VVErrtiKALL
                this.brush = new LinearGradientBrush(this.ClientRectangle, Color.Black, Color.Black, -90);

                this.brush.InterpolationColors = this.blend;

                // Bar length is Height times level over domain, filled from the top. Example:
                // Height 150, domain 30 and level 15 give a 75 px bar.
                height = Height * ((float)_level / (float)domain);

                Rectangle bounds = new Rectangle(0, 0, this.Width, (int)height);

                g.FillRectangle(this.brush, bounds);

                // Lines fall at each multiple of 3 up to domain; with domain 30 and Height 150
                // they sit at y = 15, 30, … 150, ten lines in all.
                for (int i = 3; i <= domain; i += 3) {
                    float y = ((float)i / (float)domain) * Height;
                    g.DrawLine(gridPen, new PointF(0, y), new PointF(Width, y));
                }

                g.DrawRectangle(Pens.Black, new Rectangle(0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1));
                return;
            }

            this.brush = new LinearGradientBrush(this.ClientRectangle, Color.Black, Color.Black, 45);

            this.brush.InterpolationColors = this.blend;

            height = Width * ((float)_level / (float)domain);

            // The fill starts at Width minus the bar length and runs to the right edge. Example:
            // Width 131, domain 30 and level 10 give 43.67, cast to 43, so the fill starts at x =
            // 88.
            Rectangle horizontalBounds = new Rectangle(Width - (int)height, 0, this.Width, this.Height);

            g.FillRectangle(this.brush, horizontalBounds);
            for (int i = 3; i <= domain; i += 3) {
                float x = ((float)i / (float)domain) * Width;
                g.DrawLine(gridPen, new PointF(x, 0), new PointF(x, Height));
            }
            g.DrawRectangle(Pens.Black, new Rectangle(0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1));
        }
        # endregion Drawing

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // VuLimiter
            // 
            this.Name = "VuLimiter";
            this.Size = new System.Drawing.Size(131, 150);
            this.ResumeLayout(false);

        }
    }
}
