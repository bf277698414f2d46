using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Torvora.Engineer;
using Engineer.Data.OutputData;
using Engineer.Forms;
using static Engineer.Static;
using Engineer.Tools;
using Engineer.Data;

using System.Drawing.Drawing2D;
using System.ComponentModel;

using Filter = Engineer.Data.OutputData.BaseFilter;

namespace Torvora.Eq
{
    /// <summary>
    /// PictureBox that paints the summed response of the bound filters over a gain grid, with
    /// draggable handles that move each filter's frequency and gain.
    /// </summary>
    public class GraphicalEq : PictureBox
    {
        #region Public fields
        public delegate void SpectrumChangedHandler(object source);
        #endregion

        #region Protected fields

        /// <summary>
        /// Summed gain in dB, one value per point of Constants.FrequencyDomain; CalculateSpectrum
        /// rebuilds it.
        /// </summary>
        private float[] _spectrum = new float[Constants.FrequencyDomain.Length];

        protected ColorBlend blend = new ColorBlend();
        protected Color[] backColors =
            new Color[]{Constants.EQ_BACK_GRADIENT1,
                  Constants.EQ_BACK_GRADIENT2,
                  Constants.EQ_BACK_GRADIENT3};
        private Color _drawColor = Constants.EQ_CURVE_COLOR;
        private int cursorWidth = 8;
        private int cursorHeight = 8;
        private float emSize = 10;
        private Font font = new Font("Verdana", 6);
        /// <summary>
        /// Gain range shown from top (_maxGain) to bottom (_minGain); ScalePercent overwrites both.
        /// </summary>
        protected float _minGain = -27.5f;
        protected float _maxGain = 15.0f;
        private int _scalePercent = 50;
        /// <summary>
        /// Pixel position of each filter's handle, refreshed by CalculateSpectrum and used for hit
        /// testing and for drawing labels.
        /// </summary>
        private Dictionary<Filter, Point> filter_tops
            = new Dictionary<Filter, Point>();
        protected bool _showPhaseShift = true;

        #endregion

        #region Public properties
        [Description("Show phase characteristic?")]
        public bool ShowPhaseShift
        {
            get { return _showPhaseShift; }
            set 
            {
                _showPhaseShift = value;
                Invalidate();
            }
        }

        #endregion

        #region Private fields
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Filter[] filters;
        private int mouse_x;
        private int mouse_y;
        private volatile bool drag = false;
        private volatile bool drag_right = false;
        /// <summary>
        /// Filter picked by the last left click on a handle; it stays set after release, so the
        /// wheel keeps acting on it.
        /// </summary>
        private volatile Filter selectedFilter = null;
        #endregion

        #region Protected fields
        protected LinearGradientBrush brush;
        private SolidBrush _curve_fill;
        #endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Returns the cached handle position. An unknown filter is stored at (0,0) until
        /// CalculateSpectrum places it.
        /// </summary>
        private Point GetTop(Filter filter)
        {
            Point result;
            if (filter_tops.ContainsKey(filter))
                result = filter_tops[filter];
            else
            {
                result = new Point();
                filter_tops.Add(filter, result);
            }
            return result;
        }

        #region Public events
        public event SpectrumChangedHandler SpectrumChanged;
        #endregion

        #region Public properties
        public float MaxGain
        {
            get { return _maxGain; }
            set { _maxGain = value; }
        }

        public float MinGain
        {
            get { return _minGain; }
            set { _minGain = value; }
        }

        public Color Drawcolor
        {
            get { return _drawColor; }
            set
            {
                _drawColor = value;
                // The response fill uses the curve colour at alpha 80, so the grid stays visible
                // through it.
                _curve_fill = new SolidBrush(Color.FromArgb(80, value));
                Refresh();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the live buffer, not a copy, so callers see later recalculations.
        /// </summary>
        public float[] GetSpectrum()
        {
            return _spectrum;
        }

        #endregion

        #region Constructor and destructors

        public GraphicalEq()
        {

            BorderStyle = BorderStyle.None;

            // Opaque plus AllPaintingInWmPaint means PaintEq must cover the whole client area; the
            // gradient fill does this.
            SetStyle(System.Windows.Forms.ControlStyles.Opaque, true);
            SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.UserMouse, true);
            SetStyle(System.Windows.Forms.ControlStyles.Selectable, true);

            UpdateStyles();

            // Removing the handlers before adding them keeps each one attached only once.
            Paint -= new PaintEventHandler(this.PaintEq);
            Resize -= new EventHandler(this.GraphicalEq_Resize);
            SizeChanged -= new EventHandler(this.GraphicalEq_Resize);
            DockChanged -= new EventHandler(this.GraphicalEq_Resize);
            MouseEnter -= new EventHandler(GraphicalEq_MouseEnter);

            Paint += new PaintEventHandler(this.PaintEq);
            Resize += new EventHandler(this.GraphicalEq_Resize);
            SizeChanged += new EventHandler(this.GraphicalEq_Resize);
            DockChanged += new EventHandler(this.GraphicalEq_Resize);
            MouseEnter += new EventHandler(GraphicalEq_MouseEnter);

            // Font grows one point per 150 pixels of height, e.g. Height 300 gives 6 + 2 = 8.
            emSize = 6 + Height / 150;
            font = new Font("Verdana", emSize);

            RecalcSize();

        }
        #endregion

        #region Public methods

        /// <summary>
        /// Moves the PropertyChanged subscriptions from the previous filter set to this one,
        /// recalculates every filter, then rebuilds the summed curve.
        /// </summary>
        public void Bind(ref Filter[] filters)
        {

            //Remove binding with current filter
            if (this.filters != null)
                foreach (Filter f in this.filters)
                    f.PropertyChanged -=
                        new PropertyChangedEventHandler(FilterChanged);

            //set new filter
            this.filters = filters;

            //Bind to new filter
            foreach (Filter f in filters)
            {
                f.RecalcSpectrum();
                // Removing first keeps a filter that is in both the old and the new set from being
                // subscribed twice.
                f.PropertyChanged -=
                    new PropertyChangedEventHandler(FilterChanged);
                f.PropertyChanged +=
                    new PropertyChangedEventHandler(FilterChanged);
            }

            //recalc spectrum
            CalculateSpectrum();

            // Bind may be called off the UI thread; the repaint is queued to the control's thread.
            if (InvokeRequired)
                BeginInvoke((MethodInvoker)delegate
                {
                    Invalidate();
                });
            else
                Invalidate();
        }
        #endregion

        #region Size and minimum functions
        private void GraphicalEq_Resize(object sender, EventArgs e)
        {
            // The font is rescaled with the height so the grid labels keep their proportion.
            float emSize = 6 + Height / 150;
            this.Font = new Font("Verdana", emSize);

            RecalcSize();
            // Handle positions depend on Width and Height, so they are recomputed after every
            // resize.
            CalculateSpectrum();

            Refresh();
        }

        /// <summary>
        /// Rebuilds the background gradient so its middle colour lands on the 0 dB row. A
        /// zero-sized client area skips the brush and keeps the previous one.
        /// </summary>
        protected void RecalcSize()
        {
            try
            {
                if (this.ClientRectangle.Size.Height > 0)
                {
                    if (this.ClientRectangle.Size.Width > 0)
                    {
                        float total = Math.Abs(_maxGain) +
                            Math.Abs(_minGain);
                        // The -90 degree brush runs upward, so the stop is the fraction of the
                        // height below 0 dB, e.g. 27.5 / (15 + 27.5) ≈ 0.647.
                        float zero = Math.Abs(_minGain) / total;

                        blend.Positions = new Single[] { 0.0f, zero, 1.0f };
                        blend.Colors = backColors;

                        if (brush != null) brush.Dispose();
                        brush =
                            new LinearGradientBrush(ClientRectangle,
                            Color.Black, Color.Black, -90);
                        brush.InterpolationColors = blend;
                    }
                }
                emSize = 6 + Height / 150;
                font.Dispose();
                font = new Font("Verdana", emSize);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Only a "Spectrum" change affects the drawing; other property changes are ignored.
        /// </summary>
        private void FilterChanged(object sender, PropertyChangedEventArgs e)
        {
            //if the gain of a filter was changed
            if (e.PropertyName == "Spectrum")
            {
                //recalculate the spectrum
                CalculateSpectrum();

                //repaint
                if (InvokeRequired)
                    Invoke((MethodInvoker)delegate
                    {
                        this.Invalidate();
                    });
                else
                    Invalidate();
            }
        }

        /// <summary>
        /// Scales the gain range. 100 shows +12 to -45 dB and 50 shows +6 to -22.5 dB. Values
        /// outside 0..100 are ignored without changing anything.
        /// </summary>
        public int ScalePercent
        {
            get { return _scalePercent; }
            set
            {
                if (value > 100)
                    return;
                if (value < 0)
                    return;

                _scalePercent = value;

                float multi = (float)value / 100.0f;

                _maxGain = 12.0f * multi;
                _minGain = -45.0f * multi;

                if (InvokeRequired)
                    BeginInvoke(new MethodInvoker(Invalidate));
                else
                    Invalidate();
            }
        }

        /// <summary>
        /// Each wheel notch moves the bandwidth index one step, whatever the size of Delta. Shelf
        /// filters step S, all other types step Q.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if ((selectedFilter != null) &&
                (selectedFilter.FilterType.Value != FilterType.None))
            {

                if (selectedFilter.FilterType.Value != FilterType.LowShelf &&
                    selectedFilter.FilterType.Value != FilterType.HighShelf)
                    selectedFilter.Q.Index +=
                        e.Delta > 0 ? 1 : -1;
                else
                    selectedFilter.S.Index +=
                        e.Delta > 0 ? 1 : -1;
            }
            base.OnMouseWheel(e);
            Invalidate();
        }

        /// <summary>
        /// Takes focus on hover so the wheel reaches this control, except while a tree label in the
        /// side panel is being edited, where taking focus would end the edit.
        /// </summary>
        private void GraphicalEq_MouseEnter(object sender, EventArgs e)
        {
            if (FormsPool.GetForm(global::Engineer.Formnames.MainForm).ActiveControl is SidePanelControl)
            {
                SidePanelControl spc = FormsPool.GetForm(global::Engineer.Formnames.MainForm).ActiveControl as SidePanelControl;

                if (spc.ActiveControl is TreeView)
                {
                    TreeView tv = spc.ActiveControl as TreeView;
                    if (tv.LabelEdit)
                        return;
                }
            }
            this.Focus();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {

            // When several handles overlap, the loop keeps the last matching filter in the array.
            if (e.Button == MouseButtons.Left && !drag && filters != null)
            {
                foreach (Filter f in filters)
                {
                    // The hit box is ±cursorWidth by ±cursorHeight around the handle, twice the
                    // size of the drawn dot.
                    if (e.X < GetTop(f).X + cursorWidth)
                        if (e.X > GetTop(f).X - cursorWidth)
                            if (e.Y < GetTop(f).Y + cursorHeight)
                                if (e.Y > GetTop(f).Y - cursorHeight)
                                    if (f.FilterType.Value != FilterType.None)
                                    {
                                        selectedFilter = f;
                                        drag = true;
                                    }
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (!Enabled)
                return;

            // Dragging stops updating once the pointer leaves the horizontal span 1..Width-1. The
            // vertical position is not limited here, and GainToPixels clamps it when drawing.
            if (drag && selectedFilter != null &&
                    e.X < Width && e.X > 0)
            {
                // Passing this as the sender lets listeners tell which changes came from the
                // control.
                selectedFilter.SetFrequencyIndexAndAbsoluteGain(
                    PixelToFindex(e.X),
                    PixelToGain(e.Y), this);

                //force refresh
                if (InvokeRequired)
                    BeginInvoke((MethodInvoker)delegate
                    {
                        this.Invalidate();
                    });
                else
                    this.Invalidate();

                // While dragging, the hover-cursor update and the right-button crosshair are both
                // skipped.
                return;
            }
            else
                if (filters != null)
            {
                // The cursor resets to default and changes to a hand only while over an active
                // handle.
                Cursor = System.Windows.Forms.Cursors.Default;
                foreach (Filter f in filters)
                {
                    if (e.X < GetTop(f).X + cursorWidth)
                        if (e.X > GetTop(f).X - cursorWidth)
                            if (e.Y < GetTop(f).Y + cursorHeight)
                                if (e.Y > GetTop(f).Y - cursorHeight)
                                    if (f.FilterType.Value != FilterType.None)
                                    {
                                        Cursor = System.Windows.Forms.Cursors.Hand;
                                    }
                }
            }

            //force refresh
            if (e.Button == MouseButtons.Right)
            {
                drag_right = true;
                // The crosshair X stays within 0..Width so PixelToFindex stays inside the
                // frequency table.
                mouse_x = e.X < 0 ? 0 : e.X;
                mouse_x = mouse_x > ClientRectangle.Width ? ClientRectangle.Width : mouse_x;
                mouse_y = e.Y;
                if (InvokeRequired)
                    BeginInvoke((MethodInvoker)delegate
                    {
                        this.Invalidate();
                    });
                else
                    this.Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Any button release ends both the handle drag and the crosshair.
            drag = false;
            drag_right = false;
            base.OnMouseUp(e);

            if (InvokeRequired)
                BeginInvoke((MethodInvoker)delegate
                {
                    this.Invalidate();
                });
            else
                this.Invalidate();
        }

        /// <summary>
        /// Paints the background, the grid, the 0 dB line, the optional phase scale, the summed
        /// curve, and then either all handles or the dragged filter with its readout.
        /// </summary>
        protected void PaintEq(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            float breedte = Width;
            float domein = Constants.FrequencyDomain.Length;

            try
            {
                e.Graphics.SmoothingMode = global::Engineer.Static.UserSettings.smoothing_mode;
            }
            catch (NullReferenceException)
            {
                e.Graphics.SmoothingMode = SmoothingMode.Default;
            }
            //Draw simple background
            e.Graphics.FillRectangle(brush, ClientRectangle);

            //Add the time lines
            DrawGrid(e);

            //Determine the Y position of Gain = 0
            float total = Math.Abs(_maxGain) +
                            Math.Abs(_minGain);
            // Row of 0 dB, e.g. 15 / 42.5 * 425 = 150 pixels from the top.
            int y_null = (int)(Math.Abs(_maxGain) / total * Height);

            //Add a 0.0 db line
            e.Graphics.DrawLine(new Pen(Constants.GRIDZERO, (float)(Height / 200)),
                                    0, y_null, Width, y_null);

            //if needed, draw phase information
            if (_showPhaseShift)
            {
                using (Font strFont = new Font(Font.FontFamily, 7, FontStyle.Bold))
                {
                    // The phase scale uses y_null as half its height, so -180..180 spans
                    // 0..2*y_null. This matches the wrapping in DrawSinglePhase and
                    // DrawSummedPhase.
                    e.Graphics.DrawString("-180",
                                            strFont,
                                            Brushes.DarkBlue,
                                            new PointF(2, 2));
                    e.Graphics.DrawString("-90",
                                            strFont,
                                            Brushes.DarkBlue,
                                            new PointF(2, y_null / 2f));

                    e.Graphics.DrawString("0",
                                            strFont,
                                            Brushes.DarkBlue,
                                            new PointF(2, y_null + 2));

                    e.Graphics.DrawString("90",
                                            strFont,
                                            Brushes.DarkBlue,
                                            new PointF(2, y_null + y_null / 2f));

                    e.Graphics.DrawString("180",
                                            strFont,
                                            Brushes.DarkBlue,
                                            new PointF(2, y_null * 2));
                }
            }

            PointF[] shape = new PointF[Constants.FrequencyDomain.Length];

            for (int n = 0; n < Constants.FrequencyDomain.Length; n++)
            {
                try
                {
                    //the horizontal position of the drawing point
                    float x = n / domein * breedte;

                    //the current gain for we want to draw in dB
                    float y = GainToPixels(_spectrum[n]);

                    //the spectrum
                    shape[n] = new PointF(x, y);
                }
                catch (Exception)
                {
                }
            }

            // Draw the filter response.
            Pen p = new Pen(Drawcolor, 2);
            // The tension of 0 gives straight segments between the spectrum points.
            e.Graphics.DrawCurve(p, shape, 0, Constants.FrequencyDomain.Length - 1, 0);

            //Draw the handles of the filters
            if (filters == null)
                return;

            // While dragging, only the selected filter is shown, with its filled response and a
            // readout; otherwise every handle and the summed phase are drawn.
            if (drag == false)
            {
                if (_showPhaseShift)
                    DrawSummedPhase(e, breedte, domein, y_null, shape);

                if (Enabled)
                    foreach (Filter f in filters)
                        DrawFilterHandle(e, f);
            }
            else
            {
                // The selection is copied once because selectedFilter is volatile and used several
                // times below.
                Filter f = selectedFilter;
                if (f != null)
                {
                    if (_showPhaseShift)
                        DrawSinglePhase(e, breedte, domein, y_null, shape, f);

                    DrawSelectedFilter(e, breedte, domein, y_null, shape, f);
                    StringBuilder str = new StringBuilder(f.Frequency.Value.ToString());
                    str.Append(" Hz ");
                    str.Append(f.Gain.Value);
                    str.Append(" dB ");

                    string text = str.ToString();

                    Size size = TextRenderer.MeasureText(text, font);
                    Point p2 = new Point();
                        // The readout is placed up and to the right of the handle and kept inside
                        // the control.
                        p2.X = GetTop(f).X + Width / 100;
                        if (p2.X > Width - size.Width)
                            p2.X = Width - size.Width;
                        if (p2.X < 0) p2.X = 0;

                        p2.Y = GetTop(f).Y - size.Height;
                        if (p2.Y > Height)
                            p2.Y = Height - size.Height;
                        if (p2.Y < 0) p2.Y = 0;

                        using (SolidBrush brush = new SolidBrush(Color.FromArgb(90, Color.Black)))
                            e.Graphics.FillRectangle(brush,
                                new Rectangle(p2.X - 2, p2.Y - 2,
                                    size.Width + 2, size.Height + 2));

                        e.Graphics.DrawString(text
                        , font, Brushes.White, p2);
                }
            }

            if (drag_right)
                DrawCrossHatch(e);
        }

        /// <summary>
        /// Draws the right-button crosshair with a label giving the frequency and gain under the
        /// pointer.
        /// </summary>
        private void DrawCrossHatch(PaintEventArgs e)
        {
            using (Pen p = new Pen(Brushes.White, 2))
            {
                e.Graphics.DrawLine(p, 0, mouse_y, ClientRectangle.Width, mouse_y);
                e.Graphics.DrawLine(p, mouse_x, 0, mouse_x, ClientRectangle.Height);
            }

            // make text
            float gain = PixelToGain(mouse_y);
            // mouse_x is already clamped to 0..Width, and PixelToFindex clamps the index to the
            // last table entry.
            float freq = Constants.FrequencyDomain[PixelToFindex(mouse_x)];

            StringBuilder str = new StringBuilder(freq.ToString());
            str.Append(" Hz ");
            str.Append(gain.ToString("0.00"));
            str.Append(" dB ");

            string text = str.ToString();

            Size size = TextRenderer.MeasureText(text, font);

            Point p2 = new Point();
            p2.X = mouse_x + 10 + Width / 100;
            if (p2.X > Width - size.Width)
                p2.X = Width - size.Width;
            if (p2.X < 0) p2.X = 0;

            p2.Y = mouse_y + 10;
            if (p2.Y > Height)
                p2.Y = Height - size.Height;
            if (p2.Y < 0) p2.Y = 0;

            using (SolidBrush brush = new SolidBrush(Color.FromArgb(90, Color.Black)))
                e.Graphics.FillRectangle(brush,
                    new Rectangle(p2.X - 2, p2.Y - 2,
                        size.Width + 2, size.Height + 2));

            e.Graphics.DrawString(text
                , font, Brushes.White, p2);
        }

        private void DrawGrid(PaintEventArgs e)
        {
            // The vertical lines are placed at the nearest point of the frequency table, so they
            // share the spacing of the curve.
            foreach (float f in Constants.gridFrequencyDomain)
            {
                float x = FrequencyToPixel(f);
                float width = 1;

                e.Graphics.DrawLine(new Pen(
                     Constants.GRIDCOLOR, width), x, 0, x, Height);
                string str = NumericTools.DoubleToKSring(f);
                Size textsize = TextRenderer.MeasureText(str, Font);
                e.Graphics.DrawString(str, Font, Brushes.Black,
                        new PointF(x - textsize.Width,
                            Height - textsize.Height));
            }

            foreach (float gain in Constants.gridGain)
            {
                // Only gain lines strictly inside the current range are drawn; the limits
                // themselves get no line.
                if (gain < _maxGain && gain > _minGain)
                {
                    int i = (int)GainToPixels(gain);
                    int wid = 1;

                    e.Graphics.DrawLine(new Pen(
                         Constants.GRIDCOLOR, wid), 0, i, Width, i);

                    string str = NumericTools.DoubleToKSring(gain);
                    Size textsize = TextRenderer.MeasureText(str, Font);
                    e.Graphics.DrawString(str, Font, Brushes.Black,
                            new PointF(Width - textsize.Width, i + 2));
                }
            }
        }


        /// <summary>
        /// Fills the selected filter's own response between its curve and the 0 dB line. The shape
        /// array is reused as a buffer.
        /// </summary>
        private void DrawSelectedFilter(PaintEventArgs e,
           float breedte,
           float domein,
           int y_null,
           PointF[] shape,
           Filter f)
        {
            //Draw the box for the current selected filter
            e.Graphics.FillEllipse(Brushes.YellowGreen,
                    GetTop(f).X - cursorWidth / 2,
                    GetTop(f).Y - cursorHeight / 2,
                    cursorWidth,
                    cursorHeight);

            for (int n = 0; n < Constants.FrequencyDomain.Length; n++)
            {
                try
                {
                    //the horizontal position of the drawing point
                    float x = n / domein * breedte;

                    float y = GainToPixels(f.GetSpectrum()[n]);

                    //the spectrum
                    shape[n] = new PointF(x, y);
                }
                catch (Exception)
                {
                }
            }
            // The first and last points are replaced by points on the 0 dB row at the left and
            // right edges, so the polygon closes along the 0 dB line. The second and
            // second-to-last points take over the replaced curve values.
            shape[1] = shape[0];
            shape[0] = new PointF(0, y_null);
            shape[Constants.FrequencyDomain.Length - 2] = shape[Constants.FrequencyDomain.Length - 1];
            shape[Constants.FrequencyDomain.Length - 1] = new PointF(ClientRectangle.Width, y_null);

            // Fill the filter response curve.
            e.Graphics.FillPolygon(_curve_fill, shape);
        }

        private void DrawFilterHandle(PaintEventArgs e,
                                    Filter f)
        {
            // Filters of type None get no handle and no label; the hit tests skip them the same
            // way.
            if (f.FilterType.Value != FilterType.None)
            {
                e.Graphics.FillEllipse(Brushes.White,
                GetTop(f).X - cursorWidth / 2,
                GetTop(f).Y - cursorHeight / 2,
                cursorWidth,
                cursorHeight);

                string text = f.Name;

                Size size = TextRenderer.MeasureText(text, font);

                Point p = new Point();
                {
                    p.X = GetTop(f).X + Width / 100;
                    if (p.X > Width - size.Width)
                        p.X = Width - size.Width;
                    if (p.X < 0) p.X = 0;

                    p.Y = GetTop(f).Y - size.Height;
                    if (p.Y > Height)
                        p.Y = Height - size.Height;
                    if (p.Y < 0) p.Y = 0;

                    e.Graphics.DrawString(text
                                    , font, Brushes.White, p);
                }
            }
        }

        /// <summary>
        /// Draws one filter's phase. The array is reset to X positions with Y = 0 first, so a type
        /// of None leaves nothing drawn.
        /// </summary>
        private void DrawSinglePhase(PaintEventArgs e,
            float breedte, float domein,
            int y_null, PointF[] shape, Filter f)
        {
            for (int n = 0; n < Constants.FrequencyDomain.Length; n++)
            {
                //the horizontal position of the drawing point
                float x = n / domein * breedte;

                shape[n] = new PointF(x, 0);
            }
            if (f.FilterType.Value != FilterType.None)
            {
                for (int n = 0; n < Constants.FrequencyDomain.Length; n++)
                {
                    try
                    {
                        float y = f.GetPhaseSpectrum()[n];
                        // Phase is wrapped into -0.5..0.5, read as a fraction of a cycle, and then
                        // mapped onto 0..2*y_null; 0 lands on the 0 dB row.
                        if (y > 0.5)
                            y -= 1;
                        else
                            if (y < -0.5)
                                y += 1;
                        y *= (float)y_null * 2;
                        y += (float)y_null;
                        shape[n] = new PointF(shape[n].X, y);
                    }
                    catch (Exception)
                    {
                    }
                }
                shape[1] = shape[0];
                shape[0] = new PointF(0, y_null);
                shape[Constants.FrequencyDomain.Length - 2] = shape[Constants.FrequencyDomain.Length - 1];
                shape[Constants.FrequencyDomain.Length - 1] = new PointF(ClientRectangle.Width, y_null);

                using (Pen p = new Pen(Color.DarkGreen))
                    e.Graphics.DrawBeziers(p, shape);
            }
        }

        /// <summary>
        /// Sums the phase of all active filters point by point, then wraps and scales the sum the
        /// same way as DrawSinglePhase.
        /// </summary>
        private void DrawSummedPhase(PaintEventArgs e,
            float breedte, float domein,
            int y_null, PointF[] shape)
        {

            //calculate the size of the shape
            for (int n = 0; n < Constants.FrequencyDomain.Length; n++)
            {
                //the horizontal position of the drawing point
                float x = n / domein * breedte;

                shape[n] = new PointF(x, 0);
            }

            foreach (Filter f in filters)
            {
                if (f.FilterType.Value != FilterType.None)
                {
                    for (int n = 0; n < Constants.FrequencyDomain.Length; n++)
                    {
                        try
                        {
                            float y = f.GetPhaseSpectrum()[n];
                            shape[n] =
                                new PointF(shape[n].X, y + shape[n].Y);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            //Convert to pixel information
            for (int n = 0; n < Constants.FrequencyDomain.Length; n++)
            {
                //check to make sure
                if (shape[n].Y > 0.5) shape[n].Y -= 1;
                else if (shape[n].Y < -0.5) shape[n].Y += 1;

                shape[n].Y *= (float)y_null * 2;
                shape[n].Y += (float)y_null;
            }
            shape[1] = shape[0];
            shape[0] = new PointF(0, y_null);
            shape[Constants.FrequencyDomain.Length - 2] = shape[Constants.FrequencyDomain.Length - 1];
            shape[Constants.FrequencyDomain.Length - 1] = new PointF(ClientRectangle.Width, y_null);

            // Draw the summed filter phase.
            e.Graphics.DrawBeziers(Pens.DarkBlue, shape);
        }

        /// <summary>
        /// Rebuilds the summed curve. Gains in dB are added, which equals multiplying the linear
        /// responses. Also moves every handle and raises SpectrumChanged. Does nothing before Bind.
        /// </summary>
        public void CalculateSpectrum()
        {
            if (filters != null)
            {
                //clear the curve information
                for (int n = 0; n < Constants.FrequencyDomain.Length; n++)
                {
                    _spectrum[n] = 0;
                }

                //calculate the new curve information
                foreach (Filter f in filters)
                {
                    for (int n = 0; n < Constants.FrequencyDomain.Length; n++)
                        _spectrum[n] += f.GetSpectrum()[n];

                    // The handle X is the frequency index scaled to the width, e.g. index 60 of
                    // 120 points at width 600 gives 300.
                    int x = (int)(f.Frequency.Index *
                        ((float)Width / (float)Constants.FrequencyDomain.Length));

                    // The handle Y is the filter's gain clamped to the visible range.
                    int y = (int)GainToPixels(f.Gain.Value);

                    filter_tops[f] = new Point(x, y);
                }

                if (SpectrumChanged != null)
                {     //if not empty
                    SpectrumChanged(this);
                }
            }
        }

        /// <summary>
        /// Maps a gain to a Y pixel, with _maxGain at 0 and _minGain at Height. With +15/-27.5 and
        /// Height 425: 15 gives 0, 0 gives 150, -27.5 gives 425.
        /// </summary>
        protected float GainToPixels(float g)
        {
            //check for limits
            if (g > _maxGain) g = _maxGain;
            if (g < _minGain) g = _minGain;

            //varibales
            float totaal = Math.Abs(_minGain) + Math.Abs(_maxGain);
            float hoogte = Height;
            float res = g / totaal * hoogte;

            res = (_maxGain / totaal) * hoogte - res;

            return res;
        }


        /// <summary>
        /// Inverse of GainToPixels without clamping, e.g. y = 150 with Height 425 gives (275 * 0.1)
        /// - 27.5 = 0 dB.
        /// </summary>
        private float PixelToGain(int y)
        {
            float totaal = Math.Abs(_minGain) + Math.Abs(_maxGain);
            float hoogte = (float)(Height);
            float gain = (Height - y) * (totaal / hoogte);

            return ((float)(gain + _minGain));
        }

        /// <summary>
        /// Maps an X pixel to a frequency-table index clamped to the last entry, e.g. x = 300 of
        /// 600 with 120 points gives 60. The result is a byte.
        /// </summary>
        private byte PixelToFindex(int x)
        {
            byte result = (byte)((float)x /
                  (float)(Width) * Constants.FrequencyDomain.Length);
            if (result > Constants.FrequencyDomain.Length -1)
                return (byte)(Constants.FrequencyDomain.Length - 1);
            if (result < 0)
                return 0;
            return result;
        }

        /// <summary>
        /// Positions follow table indices, not Hz, so the spacing matches the drawn curve.
        /// </summary>
        protected float FrequencyToPixel(float f)
        {
            // calculate where f falls on the frequency domain
            int index = NumericTools.FindIndexInDoubleTable(f, Constants.FrequencyDomain);

            // return the coordinate relative to the panel width
            return (float)(index) * (float)Width / Constants.FrequencyDomain.Length;
        }

    }
}
