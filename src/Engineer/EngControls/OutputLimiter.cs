using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engi;
using Engineer.Data;
using Engineer.Data.General;
using Engineer.Data.ValueTypes;
using Engineer.Tools;
using Engineer.UIComponents;

namespace Engineer.EngControls
{
    /// <summary>
    /// The limiter of one output as ControlOverview shows it: the output's name, spin boxes for
    /// threshold, attack and release, and a bar with the gain reduction the unit reports.
    /// </summary>
    public class OutputLimiter : UserControl
    {
        /// <summary>
        /// Gain reduction that fills the whole bar; the unit's scale is not documented, the bar
        /// draws a grid line every 3.
        /// </summary>
        private const int GainReductionDomain = 30;

        private Label lblCaption;
        private Label lblThreshold;
        private BindingSpinbox spnThreshold;
        private Label lblThresholdUnit;
        private Label lblAttack;
        private BindingSpinbox spnAttack;
        private Label lblAttackUnit;
        private Label lblRelease;
        private BindingSpinbox spnRelease;
        private Label lblReleaseUnit;
        private Label lblReduction;
        private VuLimiter vuLimiter;

        /// <summary>
        /// The channel the bar was bound to, -1 before the first Bind. VuLimiter adds a handler
        /// on each Bind, so it is bound again only for another channel.
        /// </summary>
        private int _meterChannel = -1;

        /// <summary>
        /// The output's name shown in the caption.
        /// </summary>
        private NotifyingString _name;

        public OutputLimiter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the controls to the limiter of an output in Static.Workspace and to its meter.
        /// Calling it again moves the bindings to the current data objects.
        /// </summary>
        /// <param name="channel">The output, indexed from 0</param>
        public void Bind(int channel)
        {
            Limiter limiter = global::Engineer.Static.Workspace.Output.GetOutputLimiter(channel + 1);
            BindSpinbox(spnThreshold, lblThresholdUnit, limiter.Threshold);
            BindSpinbox(spnAttack, lblAttackUnit, limiter.AttackRate);
            BindSpinbox(spnRelease, lblReleaseUnit, limiter.ReleaseRate);

            if (_meterChannel != channel)
            {
                vuLimiter.Bind(channel, GainReductionDomain);
                _meterChannel = channel;
            }

            if (_name != null)
                _name.PropertyChanged -= name_PropertyChanged;
            // Limiters 8 to 10 are the Engineer's own low, mid and high limiters.
            _name = channel < 8 ? global::Engineer.Static.PresetPool.ProjectData.GetOutputLabel(channel).NameString
                                : new NotifyingString("Value") { Value = "Engineer " + (EngineerLimiterType)(channel - 8) };
            _name.PropertyChanged += name_PropertyChanged;
            ShowName();
        }

        private static void BindSpinbox(BindingSpinbox spinbox, Label unit, IRangedIndexItem target)
        {
            spinbox.Bind(target);
            unit.Text = target.Unit;
        }

        private void name_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                try
                {
                    BeginInvoke(new MethodInvoker(ShowName));
                }
                catch (InvalidOperationException)
                {
                }
                return;
            }
            ShowName();
        }

        /// <summary>
        /// Reads the name when it runs, so a late marshalled call shows the current one.
        /// </summary>
        private void ShowName()
        {
            if (_name != null)
                lblCaption.Text = _name.Value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _name != null)
            {
                _name.PropertyChanged -= name_PropertyChanged;
                _name = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblThreshold = new System.Windows.Forms.Label();
            this.spnThreshold = new Engi.BindingSpinbox();
            this.lblThresholdUnit = new System.Windows.Forms.Label();
            this.lblAttack = new System.Windows.Forms.Label();
            this.spnAttack = new Engi.BindingSpinbox();
            this.lblAttackUnit = new System.Windows.Forms.Label();
            this.lblRelease = new System.Windows.Forms.Label();
            this.spnRelease = new Engi.BindingSpinbox();
            this.lblReleaseUnit = new System.Windows.Forms.Label();
            this.lblReduction = new System.Windows.Forms.Label();
            this.vuLimiter = new global::Engineer.UIComponents.VuLimiter();
            ((System.ComponentModel.ISupportInitialize)(this.spnThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnAttack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnRelease)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vuLimiter)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.AutoEllipsis = true;
            this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblCaption.Location = new System.Drawing.Point(8, 8);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(230, 20);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "Output";
            // 
            // lblThreshold
            // 
            this.lblThreshold.AutoSize = true;
            this.lblThreshold.Location = new System.Drawing.Point(10, 45);
            this.lblThreshold.Name = "lblThreshold";
            this.lblThreshold.Size = new System.Drawing.Size(54, 13);
            this.lblThreshold.TabIndex = 1;
            this.lblThreshold.Text = "Threshold";
            // 
            // spnThreshold
            // 
            this.spnThreshold.Location = new System.Drawing.Point(85, 42);
            this.spnThreshold.Name = "spnThreshold";
            this.spnThreshold.Size = new System.Drawing.Size(75, 20);
            this.spnThreshold.TabIndex = 2;
            // 
            // lblThresholdUnit
            // 
            this.lblThresholdUnit.AutoSize = true;
            this.lblThresholdUnit.Location = new System.Drawing.Point(166, 45);
            this.lblThresholdUnit.Name = "lblThresholdUnit";
            this.lblThresholdUnit.Size = new System.Drawing.Size(20, 13);
            this.lblThresholdUnit.TabIndex = 3;
            this.lblThresholdUnit.Text = "dB";
            // 
            // lblAttack
            // 
            this.lblAttack.AutoSize = true;
            this.lblAttack.Location = new System.Drawing.Point(10, 85);
            this.lblAttack.Name = "lblAttack";
            this.lblAttack.Size = new System.Drawing.Size(38, 13);
            this.lblAttack.TabIndex = 4;
            this.lblAttack.Text = "Attack";
            // 
            // spnAttack
            // 
            this.spnAttack.Location = new System.Drawing.Point(85, 82);
            this.spnAttack.Name = "spnAttack";
            this.spnAttack.Size = new System.Drawing.Size(75, 20);
            this.spnAttack.TabIndex = 5;
            // 
            // lblAttackUnit
            // 
            this.lblAttackUnit.AutoSize = true;
            this.lblAttackUnit.Location = new System.Drawing.Point(166, 85);
            this.lblAttackUnit.Name = "lblAttackUnit";
            this.lblAttackUnit.Size = new System.Drawing.Size(30, 13);
            this.lblAttackUnit.TabIndex = 6;
            this.lblAttackUnit.Text = "1/rel";
            // 
            // lblRelease
            // 
            this.lblRelease.AutoSize = true;
            this.lblRelease.Location = new System.Drawing.Point(10, 125);
            this.lblRelease.Name = "lblRelease";
            this.lblRelease.Size = new System.Drawing.Size(46, 13);
            this.lblRelease.TabIndex = 7;
            this.lblRelease.Text = "Release";
            // 
            // spnRelease
            // 
            this.spnRelease.Location = new System.Drawing.Point(85, 122);
            this.spnRelease.Name = "spnRelease";
            this.spnRelease.Size = new System.Drawing.Size(75, 20);
            this.spnRelease.TabIndex = 8;
            // 
            // lblReleaseUnit
            // 
            this.lblReleaseUnit.AutoSize = true;
            this.lblReleaseUnit.Location = new System.Drawing.Point(166, 125);
            this.lblReleaseUnit.Name = "lblReleaseUnit";
            this.lblReleaseUnit.Size = new System.Drawing.Size(20, 13);
            this.lblReleaseUnit.TabIndex = 9;
            this.lblReleaseUnit.Text = "ms";
            // 
            // lblReduction
            // 
            this.lblReduction.AutoSize = true;
            this.lblReduction.Location = new System.Drawing.Point(248, 8);
            this.lblReduction.Name = "lblReduction";
            this.lblReduction.Size = new System.Drawing.Size(23, 13);
            this.lblReduction.TabIndex = 10;
            this.lblReduction.Text = "GR";
            // 
            // vuLimiter
            // 
            this.vuLimiter.Location = new System.Drawing.Point(250, 26);
            this.vuLimiter.Name = "vuLimiter";
            this.vuLimiter.Size = new System.Drawing.Size(30, 165);
            this.vuLimiter.TabIndex = 11;
            this.vuLimiter.TabStop = false;
            // 
            // OutputLimiter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.lblThreshold);
            this.Controls.Add(this.spnThreshold);
            this.Controls.Add(this.lblThresholdUnit);
            this.Controls.Add(this.lblAttack);
            this.Controls.Add(this.spnAttack);
            this.Controls.Add(this.lblAttackUnit);
            this.Controls.Add(this.lblRelease);
            this.Controls.Add(this.spnRelease);
            this.Controls.Add(this.lblReleaseUnit);
            this.Controls.Add(this.lblReduction);
            this.Controls.Add(this.vuLimiter);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "OutputLimiter";
            this.Size = new System.Drawing.Size(353, 217);
            ((System.ComponentModel.ISupportInitialize)(this.spnThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnAttack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnRelease)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vuLimiter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
