using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using Engineer.Communications;

namespace Engineer.UIComponents
{
    /// <summary>
    /// VU meter bar for one channel of the unit's meter frames: a green-yellow-red gradient that
    /// fills from the bottom (or the left when horizontal) in proportion to Level / domain.
    /// Levels come from the serial reader thread; the bar drops to 0 when none arrive for
    /// _time_out milliseconds. Also the base of VuLimiter.
    /// </summary>
    public class VuBar : PictureBox
    {
        /// <summary>
        /// Milliseconds without data after which the level falls back to 0.
        /// </summary>
        protected int _time_out = 1000;

        /// <summary>
        /// Colours and positions of the bar's gradient; 0 is the empty end of the bar.
        /// </summary>
        protected ColorBlend blend;

        /// <summary>
        /// The brush of the last paint, built from <see cref="blend"/>.
        /// </summary>
        protected LinearGradientBrush brush;

        /// <summary>
        /// The meter channel shown, 0-based as in the unit's meter frames.
        /// </summary>
        protected int channel;

        /// <summary>
        /// The level that fills the whole bar.
        /// </summary>
        protected int domain = 127;

        /// <summary>
        /// The level shown.
        /// </summary>
        protected int _level;

        /// <summary>
        /// Drops the level to 0 when it expires; restarted by each level received.
        /// </summary>
        protected System.Threading.Timer levelTimer;

        private Orientation _orientation = Orientation.Vertical;

        /// <summary>
        /// The handler attached by Bind, kept so that a later Bind or Dispose can remove it.
        /// </summary>
        private ProtocolHandler _boundHandler;

        /// <summary>
        /// Creates a new instance of <see cref="VuBar" />
        /// </summary>
        public VuBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = Color.FromArgb(40, 40, 40);

            blend = new ColorBlend(3);
            blend.Colors = new Color[] { Color.LimeGreen, Color.Yellow, Color.Red };
            blend.Positions = new float[] { 0, 0.7f, 1 };

            levelTimer = new System.Threading.Timer(LevelTimedOut, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// The level shown. Can be set from any thread; the bar repaints on its own thread.
        /// </summary>
        public int Level
        {
            get { return _level; }
            set
            {
                _level = value;
                if (IsDisposed || !IsHandleCreated)
                    return;
                try
                {
                    BeginInvoke(new MethodInvoker(Invalidate));
                }
                catch (InvalidOperationException)
                {
                    // The handle went away between the check and the call.
                }
            }
        }

        /// <summary>
        /// Vertical bars fill upwards, horizontal ones to the right.
        /// </summary>
        public Orientation Orientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Shows the level of meter channel <paramref name="channel"/> (0-based) from the unit's
        /// VU frames, full scale at <paramref name="domain"/>. Binding again replaces the channel.
        /// </summary>
        public void Bind(int channel, int domain)
        {
            this.channel = channel;
            if (domain > 0)
                this.domain = domain;
            Unbind();
            ProtocolHandler handler = global::Engineer.Static.Communication.protocolHandler;
            if (handler == null)
                return;
            handler.VuDataReceived += VuDataReceived;
            _boundHandler = handler;
        }

        private void Unbind()
        {
            if (_boundHandler != null)
            {
                _boundHandler.VuDataReceived -= VuDataReceived;
                _boundHandler = null;
            }
        }

        private void VuDataReceived(object source, int channelIndex, int level)
        {
            if (channelIndex == channel)
            {
                Level = level;
                levelTimer.Change(_time_out, Timeout.Infinite);
            }
        }

        private void LevelTimedOut(object state)
        {
            Level = 0;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Unbind();
                // Stopped, not disposed: VuLimiter keeps its data handler after disposal and
                // restarts the timer from the serial thread, which must not throw there.
                levelTimer.Change(Timeout.Infinite, Timeout.Infinite);
                if (brush != null)
                    brush.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            Rectangle area = ClientRectangle;
            if (area.Width <= 0 || area.Height <= 0)
                return;

            float fill = Math.Max(0f, Math.Min(1f, (float)_level / (float)domain));
            if (brush != null)
                brush.Dispose();

            if (Orientation != Orientation.Horizontal)
            {
                // -90 degrees runs the gradient from the bottom (position 0) to the top.
                brush = new LinearGradientBrush(area, Color.Black, Color.Black, -90f);
                brush.InterpolationColors = blend;
                int height = (int)(area.Height * fill);
                g.FillRectangle(brush, new Rectangle(0, area.Height - height, area.Width, height));
            }
            else
            {
                brush = new LinearGradientBrush(area, Color.Black, Color.Black, 0f);
                brush.InterpolationColors = blend;
                int width = (int)(area.Width * fill);
                g.FillRectangle(brush, new Rectangle(0, 0, width, area.Height));
            }
        }

        #endregion Drawing
    }
}
