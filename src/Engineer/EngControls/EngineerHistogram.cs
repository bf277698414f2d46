/*
 * Draws a rolling trace of level samples on a black picture box. A bound ILevel raises Level
 * changes, each sample is shifted and pushed into a fixed-size buffer, and a repaint is queued on
 * the UI thread; the paint handler then plots every buffer slot as one curve. Binding a DynamicEq
 * also tracks its boost and cut limits in _max and _min.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engineer.Data.Engineer;
using Engineer.EngControls.Engineer;

namespace Engineer.EngControls
{
    /// <summary>
    ///     A histogram control for a leveller or auto eq
    /// </summary>
    public class EngineerHistogram : PictureBox
    {
        private int _channel;

        /// <summary>
        /// The channel that this control is bound to
        /// </summary>
        [Description("The channel to bind to: 0 for leveller, 2 for auto eq Low and 3 for auto eq High")]
        public int BoundChannel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        private int _max = 32;

        private int _min = -32;

        private RunningBuffer level = new RunningBuffer(100);

        private ILevel _target;

        /// <summary>
        /// A histogram for a level
        /// </summary>
        public EngineerHistogram()
        {
            Paint += PaintHook;
            BackColor = Color.Black;
        }

        /// <summary>
        /// Bind this control
        /// </summary>
        /// <param name="target">The object to which it binds</param>
        public void Bind(ILevel target)
        {
            // Detaching from the old target first stops its changes from reaching this control
            // after a rebind; binding null leaves the control unbound.
            if (_target != null)
                _target.PropertyChanged -= target_PropertyChanged;
            _target = target;
            if (_target == null)
                return;
            _target.PropertyChanged += target_PropertyChanged;
            if (_target is DynamicEq)
                BindEq((DynamicEq)_target);
        }

        /// <summary>
        /// Adds each new level, centred on the idle level 32, and repaints; the unit's levels
        /// arrive on the serial thread.
        /// </summary>
        private void target_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ILevel source = sender as ILevel;
            if (source == null || e.PropertyName != "Level")
                return;
            level.Add(source.Level - 32);
            if (Visible && !Disposing)
                try
                {
                    // BeginInvoke runs Refresh on the control's thread; it throws
                    // InvalidOperationException when no window handle exists yet, which is ignored
                    // here so the sample is kept without a repaint.
                    BeginInvoke((MethodInvoker)Refresh);
                }
                catch (System.Reflection.TargetInvocationException)
                {
                }
                catch (InvalidOperationException)
                {
                }
        }

        private void BindEq(DynamicEq eq)
        {
            _max = eq.MaxBoost;
            _min = eq.MaxCut;
            // After the initial copy, these handlers follow later changes of the boost and cut
            // indexes.
            eq.MaxBoostIndex.PropertyChanged += (o, p) => { _max = eq.MaxBoostIndex.Index; };
            eq.MaxCutIndex.PropertyChanged += (o, p) => { _min = eq.MaxCutIndex.Index; };
        }

        private void protocolHandler_EngineerCorrectionMarkerDataReceived(object source, int channelIndex, int level)
        {
            if (channelIndex == BoundChannel)
            {
                // The sample is stored as it is, so a negative level stays negative.
                this.level.Add(level);
                if (Visible && !Disposing)
                    try
                    {
                        BeginInvoke((MethodInvoker)Refresh);
                    }
                    catch (System.Reflection.TargetInvocationException)
                    {
                    }
                    catch (InvalidOperationException)
                    {
                    }
            }
        }

        private void PaintHook(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            float subdivision, multiple, mid;

            // Worked example: a 200 by 128 client area with a 100-slot buffer gives subdivision 2,
            // multiple 2 and mid 64.
            subdivision = (float)ClientRectangle.Width / (float)level.Capacity;
            multiple = ClientRectangle.Height / 64f;
            mid = ClientRectangle.Height / 2f;

            PointF[] pts = new PointF[level.Capacity];

            for (int i = 0; i < pts.Length; i++)
            {

                // A sample of 10 lands at y = 64 + 2 * 10 = 84, below the middle since screen y
                // grows downward; the 64 in multiple means samples from -32 to 32 span the full
                // height.
                float y = mid + multiple * level.GetContent()[i];
                pts[i] = new PointF(i * subdivision, y);
            }

            // Any exception from drawing is swallowed, so a failed paint leaves just the cleared
            // background.
            try
            {
            g.DrawCurve(Pens.White, pts);
            }
            catch (Exception)
            {
            }
        }
    }
}
