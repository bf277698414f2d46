/*
 * Draws, for each bound AggregateData, the summed response of its output EQ filters and crossover
 * filters as a curve over a gain grid, with an optional summed phase trace. Bind creates zeroed
 * arrays for each channel and subscribes to the channel and its filters. Their change events call
 * SpectrumUpdate, which refills every sum and requests a repaint, and OnPaint then reads the sums.
 * The _spectra dictionary is also the lock that guards both dictionaries between filter threads
 * and the UI thread. RecalcSize rebuilds the gradient brush that OnPaint fills the background
 * with.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using Engineer.Data.General;
using Engineer.Data.BindingData;
using Torvora.Engineer;
using Torvora.Eq;
using Engineer.Data.OutputData;
using Engineer.Tools;
using Torvora;
using System.Windows.Forms;
using Engineer.Data;
namespace Engineer.Eq
{
    class Aggregate : GraphicalEq
    {
        /// <summary>
        /// Per-channel gain sums, one value per frequency bin. The dictionary object doubles as the
        /// lock for _phase_spectra as well.
        /// </summary>
        Dictionary<AggregateData, float[]> _spectra = new Dictionary<AggregateData, float[]>();
        /// <summary>
        /// Per-channel phase sums. These stay zero unless _showPhaseShift was set when
        /// SpectrumUpdate last ran.
        /// </summary>
        Dictionary<AggregateData, float[]> _phase_spectra = new Dictionary<AggregateData, float[]>();
        private bool _showPhaseShift;

        /// <summary>
        /// These are the three blend stops RecalcSize pairs with positions 0, the zero-gain level
        /// and 1, i.e. the bottom, the zero line and the top of the brush.
        /// </summary>
        protected Color[] colors = new Color[] { 
            Constants.AGGREGATE_GRADIENT1,
            Constants.AGGREGATE_GRADIENT2,
            Constants.AGGREGATE_GRADIENT3
        };
        public Aggregate()
        { }
        public void Bind(params AggregateData[] data)
        {
            // Filter events come on the filters' own threads; the lock keeps them from seeing a
            // half-built set.
            lock (_spectra)
            {
                _spectra.Clear();
                _phase_spectra.Clear();
                // Dictionary.Add throws on a duplicate entry in data, leaving the dictionaries
                // only partly filled.
                foreach (var aggr in data)
                {
                    //Prepare the arrays
                    _spectra.Add(aggr, new float[Constants.FrequencyDomain.Length]);
                    _phase_spectra.Add(aggr, new float[Constants.FrequencyDomain.Length]);
                
                    //Hook the updates on the data
                    aggr.PropertyChanged -= ClientChannelChanged;
                    // Removing before adding keeps a single subscription when the same object is
                    // bound again.
                    aggr.PropertyChanged += ClientChannelChanged;
                    foreach (var filter in Static.Workspace.Output.CrossOverFilters.GetCrossOvers(aggr.OutputChannel))
                    {
                        filter.PropertyChanged -= FilterChanged;
                        filter.PropertyChanged += FilterChanged; ;
                    }
                    foreach (var filter in Static.Workspace.Output.OutputFilters.OutputEq(aggr.OutputChannel))
                    {
                        filter.PropertyChanged -= FilterChanged;
                        filter.PropertyChanged += FilterChanged;
                    }
                }
                //First draw
                SpectrumUpdate();
            }
        }

        /// <summary>
        /// Only "Spectrum" changes count. The sender is matched by Index against the EQ and
        /// crossover filters of each enabled channel. Every match triggers a full recompute, so one
        /// event can cause several.
        /// </summary>
        private void FilterChanged(object sender, PropertyChangedEventArgs e)
        {
            BaseFilter senderFilter = sender as BaseFilter;
            if (senderFilter != null)
            {
                if (e.PropertyName == "Spectrum")
                {
                    lock (_spectra)
                    {
                        foreach (var key in _spectra.Keys)
                        {
                            if (key.Enabled)
                            {
                                var lf_eqs = Static.Workspace.Output.OutputFilters.OutputEq(key.OutputChannel);
                                foreach (var filter in lf_eqs)
                                    if (senderFilter.Index == filter.Index)
                                    {
                                        SpectrumUpdate();
                                    }

                                var crossovers = Static.Workspace.Output.CrossOverFilters.GetCrossOvers(key.OutputChannel);
                                foreach (var crossover in crossovers)
                                    if (crossover.Index == senderFilter.Index)
                                    {
                                        SpectrumUpdate();
                                    }
                            }
                        }
                    }
                }
            }
        }
        private void ClientChannelChanged(object sender, PropertyChangedEventArgs e)
        {
            SpectrumUpdate();
        }
        /// <summary>
        /// For each bin, the sums are zeroed and then rebuilt by adding each filter's value. For
        /// example, EQ +3 and crossover -6 at a bin give -3. Disabled channels stay at zero. Phase
        /// is added only for non-Bypass filters, and only while _showPhaseShift is set.
        /// </summary>
        private void SpectrumUpdate()
        {
            this.SuspendLayout();
            lock (_spectra)
            {
                foreach (var aggr in _spectra.Keys)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        _spectra[aggr][i] = 0;
                        _phase_spectra[aggr][i] = 0;
                        if (aggr.Enabled)
                        {
                            //Get the Spectrum for all LF EQ's
                            foreach (var eq_filter in Static.Workspace.Output.OutputFilters.OutputEq(aggr.OutputChannel))
                            {
                                _spectra[aggr][i] += eq_filter.GetSpectrum()[i];
                                if (_showPhaseShift)
                                    if (eq_filter.FilterType.Value != FilterType.Bypass)
                                        _phase_spectra[aggr][i] += eq_filter.GetPhaseSpectrum()[i];
                            }

                            //Get the Spectrum for all X-Over's
                            foreach (var xover_filter in Static.Workspace.Output.CrossOverFilters.GetCrossOvers(aggr.OutputChannel))
                            {
                                _spectra[aggr][i] += xover_filter.GetSpectrum()[i];
                                if (_showPhaseShift)
                                    if (xover_filter.FilterType.Value != FilterType.Bypass)
                                        _phase_spectra[aggr][i] += xover_filter.GetPhaseSpectrum()[i];
                            }
                        }//is_Enabled
                    }//foreach bin
                }//foreach spectrum
            }
            this.ResumeLayout();
            // Filter events arrive off the UI thread. BeginInvoke posts Invalidate to the
            // control's thread without waiting for it.
            if (this.InvokeRequired)
                this.BeginInvoke((MethodInvoker)(Invalidate)); //Update the graph
            else
                this.Invalidate();
        }
        protected void RecalcSize()
        {
            // The -90 degree brush runs from the bottom upward, so the zero-gain gradient stop is
            // |minGain| / (|max| + |min|). For example, max 12 and min -24 give 24 / 36 = 0.667.
            // When both are zero this divides by zero.
            float windowHeight = Math.Abs(this._maxGain) + Math.Abs(this._minGain);
            float gradientZeroLevel = Math.Abs(_minGain) / windowHeight;
            blend.Positions = new float[] { 0, gradientZeroLevel, 1 };
            blend.Colors = colors;

            // The old brush is released before it is replaced, since a new one is made on every
            // call.
            if (brush != null) brush.Dispose();
            brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                this.ClientRectangle,
                Color.Pink,
                Color.Yellow,
                -90F);
            brush.InterpolationColors = blend;
        }

        /// <summary>
        /// Painting runs in this order: gradient background, frequency grid with labels, gain grid,
        /// zero line, optional phase labels, then one curve per enabled channel.
        /// </summary>
        protected sealed override void OnPaint(PaintEventArgs e)
        {
            float width = this.Width;
            float domain = Constants.FrequencyDomain.Length;
            float windowHeight = Math.Abs(this._maxGain) + Math.Abs(this._minGain);
            try
            {
                // When the settings object is not available, the default smoothing mode stays.
                e.Graphics.SmoothingMode = Static.UserSettings.smoothing_mode;
            }
            catch (NullReferenceException) { }
            //Draw the background and grid
            e.Graphics.FillRectangle(brush, this.ClientRectangle);
            foreach (var frequency in Constants.gridFrequencyDomain)
            {
                float pixelX = FrequencyToPixel(frequency);
                float size = 1;

                using (Pen gridPen = new Pen(Constants.AGGREGATE_GRID, size))
                    e.Graphics.DrawLine(gridPen,
                        pixelX, 0,
                        pixelX, this.Height);
                // The label sits just left of its line at the bottom edge.
                string Grid_text = NumericTools.DoubleToKSring(frequency);
                Size dims = TextRenderer.MeasureText(Grid_text, this.Font);
                e.Graphics.DrawString(Grid_text, this.Font, Brushes.Black,
                    new PointF(
                        pixelX - dims.Width,
                        this.Height - dims.Height
                        )
                    );
            }
            foreach (float gainValue in Constants.gridGain)
            {
                // Gain lines lie strictly inside the range, so lines at the limits themselves are
                // skipped.
                if (gainValue < _maxGain && gainValue > _minGain)
                {
                    int pixelY = (int)GainToPixels(gainValue);
                    int size = 1;
                    using (Pen gridPen = new Pen(Constants.AGGREGATE_GRID, size))
                        e.Graphics.DrawLine(gridPen,
                            0, pixelY, this.Width, pixelY);
                    string Grid_text = NumericTools.DoubleToKSring(gainValue);
                    Size dims = TextRenderer.MeasureText(Grid_text, this.Font);
                    e.Graphics.DrawString(Grid_text, this.Font, Brushes.Black,
                        new PointF(
                            this.Width - dims.Width,
                            pixelY + 2
                            )
                        );
                }
            }
            //Draw zero line
            int y_null = (int)(Math.Abs(this._maxGain) / windowHeight * this.Height);
            // The pen width uses integer division, so a height of 360 gives 1 and any height under
            // 200 gives 0.
            using (Pen zeroPen = new Pen(Constants.GRIDZERO, this.Height / 200))
                e.Graphics.DrawLine(zeroPen,
                     0, y_null,
                     this.Width, y_null);
            
            // These labels follow the mapping in DrawSummedPhase: -180 at the top, 0 on the zero
            // line, and 180 at twice the zero line's depth.
            if(_showPhaseShift)
            {
                //Draw Phaseshift help
                Font Small = new Font(this.Font.FontFamily, 7, FontStyle.Bold);
              
                try
                {
                    e.Graphics.DrawString("-180", Small, Brushes.DarkBlue, new PointF(2, 2));
                    e.Graphics.DrawString("-90", Small, Brushes.DarkBlue, new PointF(2, y_null / 2f));
                    e.Graphics.DrawString("0", Small, Brushes.DarkBlue, new PointF(2, y_null + 2));
                    e.Graphics.DrawString("90", Small, Brushes.DarkBlue, new PointF(2, y_null + y_null / 2f));
                    e.Graphics.DrawString("180", Small, Brushes.DarkBlue, new PointF(2, y_null * 2));
                }
                finally
                {
                    if (Small != null) Small.Dispose();
                }
            }

            //Draw curves
            // The filters' threads refill the sums meanwhile; the lock keeps them from changing
            // under the pen.
            lock (_spectra)
            {
                if (_spectra.Keys.Count > 0)
                {
                    foreach (var channel in _spectra.Keys)
                    {
                        if (channel.Enabled)
                        {
                            PointF[] points = new PointF[Constants.FrequencyDomain.Length];
                            for (int i = 0; i < points.Length; i++)
                            {
                                // Bin i maps to i / n of the width, so the last bin stops short of
                                // the right edge. With 100 bins and width 500 it lands at 495.
                                float x = i / domain * width;
                                float y = this.GainToPixels(this._spectra[channel][i]);
                                points[i] = new PointF(x, y);
                            }
                        
                            using (Pen pen = new Pen(channel.DisplayColor, 2f))
                            {
                                // A tension of 0 makes DrawCurve join the points with straight
                                // segments. It draws n - 1 segments starting at the first point.
                                e.Graphics.DrawCurve(pen, points, 0, Constants.FrequencyDomain.Length - 1, 0);
                            }
                            if(_showPhaseShift)
                                DrawSummedPhase(channel, channel.DisplayColor, e, width, domain, y_null);
                        }
                    }
                }
            }
        }

        public bool ShowPhaseShift
        {
            get
            {
                return this._showPhaseShift;
            }
            set
            {
                this._showPhaseShift = value;
                // Phase sums are only filled while the flag is set, so they must be recomputed
                // when it changes.
                SpectrumUpdate();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Called from OnPaint with that method's width, domain and zero-line position as breedte,
        /// domein and y_null, while the _spectra lock is held.
        /// </summary>
        private void DrawSummedPhase(AggregateData target, Color c, PaintEventArgs e, float breedte, float domein, int y_null)
        {
            PointF[] p_points = new PointF[Constants.FrequencyDomain.Length];
            for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
            {
                var x = i / domein * breedte;
                p_points[i] = new PointF(x, 0);
            }
            var phaseSpectrum = this._phase_spectra[target];
            for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
            {
                // Any exception here leaves that point at Y 0.
                try
                {
                    float fase = phaseSpectrum[i];
                    p_points[i] = new PointF(p_points[i].X, fase + p_points[i].Y);
                }
                catch (Exception) { }
            }

            // Each value is wrapped once into [-0.5, 0.5] and then scaled so that ±0.5 spans 0 to
            // twice y_null. For example, 0.7 becomes -0.3, and with y_null 120 that gives -0.3 *
            // 240 + 120 = 48. Values beyond ±1.5 stay outside that span.
            for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
            {
                if (p_points[i].Y > 0.5)
                {
                    p_points[i].Y -= 1;
                }
                else if (p_points[i].Y < -0.5)
                {
                    p_points[i].Y += 1;
                }
                p_points[i].Y *= y_null * 2;
                p_points[i].Y += y_null;
            }
            // The ends are pinned to the zero line at x 0 and at the client width. The first and
            // last bins replace the second and second-to-last points, which are dropped.
            p_points[1] = p_points[0];
            p_points[0] = new PointF(0, y_null);
            p_points[p_points.Length - 2] = p_points[p_points.Length - 1];
            p_points[p_points.Length - 1] = new PointF(this.ClientRectangle.Width, y_null);
            // DrawBeziers needs 3k + 1 points, so FrequencyDomain.Length must have that form.
            using (Pen phasePen = new Pen(c))
                e.Graphics.DrawBeziers(phasePen, p_points);
        }

    }
}
