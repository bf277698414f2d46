using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engi;
using EngiControls;
using Engineer.Data;
using Engineer.Data.General;
using Engineer.Data.OutputData;
using Engineer.Tools;

namespace Engineer.UIComponents.OutputControl
{
    /// <summary>
    /// The settings of one output other than its EQ: gain and mute, delay and phase, and the
    /// output limiter. Shown in the left column of each output channel page.
    /// </summary>
    public class OutputSettings : UserControl
    {
        private GroupBox grpOutput;
        private BindingSlidebar sldGain;
        private Label lblGain;
        private BindingSpinbox spnGain;
        private Label lblGainUnit;
        private CheckBox chkMute;

        private GroupBox grpDelay;
        private Label lblDelay;
        private BindingSpinbox spnDelay;
        private Label lblDelayUnit;
        private CheckBox chkPhase;

        private GroupBox grpLimiter;
        private Label lblThreshold;
        private BindingSpinbox spnThreshold;
        private Label lblThresholdUnit;
        private Label lblAttack;
        private BindingSpinbox spnAttack;
        private Label lblAttackUnit;
        private Label lblRelease;
        private BindingSpinbox spnRelease;
        private Label lblReleaseUnit;

        /// <summary>
        /// What the gain slide bar is bound to. BindingSlidebar neither unhooks its previous
        /// target nor marshals data events, so it is bound once to this stand-in, which does both.
        /// </summary>
        private MarshalledIndex _gainForSlidebar;
        private CheckBoxBinding _muteBinding;
        private CheckBoxBinding _phaseBinding;

        public OutputSettings()
        {
            InitializeComponent();
            _gainForSlidebar = new MarshalledIndex(this);
            // Routed true means the output plays, so the mute box shows the opposite.
            _muteBinding = new CheckBoxBinding(chkMute, true);
            _phaseBinding = new CheckBoxBinding(chkPhase, false);
        }

        /// <summary>
        /// Binds all controls to the output's data in Static.Workspace. Calling it again, also
        /// with the same channel after the workspace was replaced, moves every binding to the
        /// current data objects and leaves no handler on the previous ones.
        /// </summary>
        /// <param name="channel">The output channel, indexed from 1</param>
        public void Bind(int channel)
        {
            OutputParameters output = global::Engineer.Static.Workspace.Output;
            GainNode node = output.GetOutputNodeByChannel(channel);
            PhaseDelay phaseDelay = output.GetPhaseDelay(channel - 1);
            Limiter limiter = output.GetOutputLimiter(channel);

            _gainForSlidebar.SetTarget(node.Gain);
            sldGain.Bind(_gainForSlidebar);
            BindSpinbox(spnGain, lblGainUnit, node.Gain);
            _muteBinding.Bind(node.Routed);

            BindSpinbox(spnDelay, lblDelayUnit, phaseDelay.Delay);
            _phaseBinding.Bind(phaseDelay.Phase);

            BindSpinbox(spnThreshold, lblThresholdUnit, limiter.Threshold);
            BindSpinbox(spnAttack, lblAttackUnit, limiter.AttackRate);
            BindSpinbox(spnRelease, lblReleaseUnit, limiter.ReleaseRate);
        }

        private static void BindSpinbox(BindingSpinbox spinbox, Label unit, IRangedIndexItem target)
        {
            spinbox.Bind(target);
            unit.Text = target.Unit;
        }

        private void InitializeComponent()
        {
            this.grpOutput = new System.Windows.Forms.GroupBox();
            this.sldGain = new EngiControls.BindingSlidebar();
            this.lblGain = new System.Windows.Forms.Label();
            this.spnGain = new Engi.BindingSpinbox();
            this.lblGainUnit = new System.Windows.Forms.Label();
            this.chkMute = new System.Windows.Forms.CheckBox();
            this.grpDelay = new System.Windows.Forms.GroupBox();
            this.lblDelay = new System.Windows.Forms.Label();
            this.spnDelay = new Engi.BindingSpinbox();
            this.lblDelayUnit = new System.Windows.Forms.Label();
            this.chkPhase = new System.Windows.Forms.CheckBox();
            this.grpLimiter = new System.Windows.Forms.GroupBox();
            this.lblThreshold = new System.Windows.Forms.Label();
            this.spnThreshold = new Engi.BindingSpinbox();
            this.lblThresholdUnit = new System.Windows.Forms.Label();
            this.lblAttack = new System.Windows.Forms.Label();
            this.spnAttack = new Engi.BindingSpinbox();
            this.lblAttackUnit = new System.Windows.Forms.Label();
            this.lblRelease = new System.Windows.Forms.Label();
            this.spnRelease = new Engi.BindingSpinbox();
            this.lblReleaseUnit = new System.Windows.Forms.Label();
            this.grpOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sldGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnGain)).BeginInit();
            this.grpDelay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spnDelay)).BeginInit();
            this.grpLimiter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spnThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnAttack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnRelease)).BeginInit();
            this.SuspendLayout();
            // 
            // grpOutput
            // 
            this.grpOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOutput.Controls.Add(this.sldGain);
            this.grpOutput.Controls.Add(this.lblGain);
            this.grpOutput.Controls.Add(this.spnGain);
            this.grpOutput.Controls.Add(this.lblGainUnit);
            this.grpOutput.Controls.Add(this.chkMute);
            this.grpOutput.ForeColor = System.Drawing.Color.White;
            this.grpOutput.Location = new System.Drawing.Point(3, 3);
            this.grpOutput.Name = "grpOutput";
            this.grpOutput.Size = new System.Drawing.Size(355, 300);
            this.grpOutput.TabIndex = 0;
            this.grpOutput.TabStop = false;
            this.grpOutput.Text = "Output";
            // 
            // sldGain
            // 
            this.sldGain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.sldGain.LargeChange = 6;
            this.sldGain.Location = new System.Drawing.Point(10, 20);
            this.sldGain.Name = "sldGain";
            this.sldGain.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.sldGain.Size = new System.Drawing.Size(45, 270);
            this.sldGain.TabIndex = 0;
            this.sldGain.TickFrequency = 10;
            this.sldGain.TickStyle = System.Windows.Forms.TickStyle.Both;
            // 
            // lblGain
            // 
            this.lblGain.AutoSize = true;
            this.lblGain.Location = new System.Drawing.Point(70, 24);
            this.lblGain.Name = "lblGain";
            this.lblGain.Size = new System.Drawing.Size(29, 13);
            this.lblGain.TabIndex = 1;
            this.lblGain.Text = "Gain";
            // 
            // spnGain
            // 
            this.spnGain.Location = new System.Drawing.Point(70, 42);
            this.spnGain.Name = "spnGain";
            this.spnGain.Size = new System.Drawing.Size(80, 20);
            this.spnGain.TabIndex = 2;
            // 
            // lblGainUnit
            // 
            this.lblGainUnit.AutoSize = true;
            this.lblGainUnit.Location = new System.Drawing.Point(156, 45);
            this.lblGainUnit.Name = "lblGainUnit";
            this.lblGainUnit.Size = new System.Drawing.Size(20, 13);
            this.lblGainUnit.TabIndex = 3;
            this.lblGainUnit.Text = "dB";
            // 
            // chkMute
            // 
            this.chkMute.AutoSize = true;
            this.chkMute.Location = new System.Drawing.Point(70, 76);
            this.chkMute.Name = "chkMute";
            this.chkMute.Size = new System.Drawing.Size(50, 17);
            this.chkMute.TabIndex = 4;
            this.chkMute.Text = "Mute";
            this.chkMute.UseVisualStyleBackColor = false;
            // 
            // grpDelay
            // 
            this.grpDelay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDelay.Controls.Add(this.lblDelay);
            this.grpDelay.Controls.Add(this.spnDelay);
            this.grpDelay.Controls.Add(this.lblDelayUnit);
            this.grpDelay.Controls.Add(this.chkPhase);
            this.grpDelay.ForeColor = System.Drawing.Color.White;
            this.grpDelay.Location = new System.Drawing.Point(3, 309);
            this.grpDelay.Name = "grpDelay";
            this.grpDelay.Size = new System.Drawing.Size(355, 78);
            this.grpDelay.TabIndex = 1;
            this.grpDelay.TabStop = false;
            this.grpDelay.Text = "Delay / Phase";
            // 
            // lblDelay
            // 
            this.lblDelay.AutoSize = true;
            this.lblDelay.Location = new System.Drawing.Point(10, 24);
            this.lblDelay.Name = "lblDelay";
            this.lblDelay.Size = new System.Drawing.Size(34, 13);
            this.lblDelay.TabIndex = 0;
            this.lblDelay.Text = "Delay";
            // 
            // spnDelay
            // 
            this.spnDelay.Location = new System.Drawing.Point(90, 21);
            this.spnDelay.Name = "spnDelay";
            this.spnDelay.Size = new System.Drawing.Size(80, 20);
            this.spnDelay.TabIndex = 1;
            // 
            // lblDelayUnit
            // 
            this.lblDelayUnit.AutoSize = true;
            this.lblDelayUnit.Location = new System.Drawing.Point(176, 24);
            this.lblDelayUnit.Name = "lblDelayUnit";
            this.lblDelayUnit.Size = new System.Drawing.Size(20, 13);
            this.lblDelayUnit.TabIndex = 2;
            this.lblDelayUnit.Text = "ms";
            // 
            // chkPhase
            // 
            this.chkPhase.AutoSize = true;
            this.chkPhase.Location = new System.Drawing.Point(10, 50);
            this.chkPhase.Name = "chkPhase";
            this.chkPhase.Size = new System.Drawing.Size(86, 17);
            this.chkPhase.TabIndex = 3;
            this.chkPhase.Text = "Invert phase";
            this.chkPhase.UseVisualStyleBackColor = false;
            // 
            // grpLimiter
            // 
            this.grpLimiter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLimiter.Controls.Add(this.lblThreshold);
            this.grpLimiter.Controls.Add(this.spnThreshold);
            this.grpLimiter.Controls.Add(this.lblThresholdUnit);
            this.grpLimiter.Controls.Add(this.lblAttack);
            this.grpLimiter.Controls.Add(this.spnAttack);
            this.grpLimiter.Controls.Add(this.lblAttackUnit);
            this.grpLimiter.Controls.Add(this.lblRelease);
            this.grpLimiter.Controls.Add(this.spnRelease);
            this.grpLimiter.Controls.Add(this.lblReleaseUnit);
            this.grpLimiter.ForeColor = System.Drawing.Color.White;
            this.grpLimiter.Location = new System.Drawing.Point(3, 393);
            this.grpLimiter.Name = "grpLimiter";
            this.grpLimiter.Size = new System.Drawing.Size(355, 108);
            this.grpLimiter.TabIndex = 2;
            this.grpLimiter.TabStop = false;
            this.grpLimiter.Text = "Limiter";
            // 
            // lblThreshold
            // 
            this.lblThreshold.AutoSize = true;
            this.lblThreshold.Location = new System.Drawing.Point(10, 24);
            this.lblThreshold.Name = "lblThreshold";
            this.lblThreshold.Size = new System.Drawing.Size(54, 13);
            this.lblThreshold.TabIndex = 0;
            this.lblThreshold.Text = "Threshold";
            // 
            // spnThreshold
            // 
            this.spnThreshold.Location = new System.Drawing.Point(90, 21);
            this.spnThreshold.Name = "spnThreshold";
            this.spnThreshold.Size = new System.Drawing.Size(80, 20);
            this.spnThreshold.TabIndex = 1;
            // 
            // lblThresholdUnit
            // 
            this.lblThresholdUnit.AutoSize = true;
            this.lblThresholdUnit.Location = new System.Drawing.Point(176, 24);
            this.lblThresholdUnit.Name = "lblThresholdUnit";
            this.lblThresholdUnit.Size = new System.Drawing.Size(20, 13);
            this.lblThresholdUnit.TabIndex = 2;
            this.lblThresholdUnit.Text = "dB";
            // 
            // lblAttack
            // 
            this.lblAttack.AutoSize = true;
            this.lblAttack.Location = new System.Drawing.Point(10, 52);
            this.lblAttack.Name = "lblAttack";
            this.lblAttack.Size = new System.Drawing.Size(38, 13);
            this.lblAttack.TabIndex = 3;
            this.lblAttack.Text = "Attack";
            // 
            // spnAttack
            // 
            this.spnAttack.Location = new System.Drawing.Point(90, 49);
            this.spnAttack.Name = "spnAttack";
            this.spnAttack.Size = new System.Drawing.Size(80, 20);
            this.spnAttack.TabIndex = 4;
            // 
            // lblAttackUnit
            // 
            this.lblAttackUnit.AutoSize = true;
            this.lblAttackUnit.Location = new System.Drawing.Point(176, 52);
            this.lblAttackUnit.Name = "lblAttackUnit";
            this.lblAttackUnit.Size = new System.Drawing.Size(30, 13);
            this.lblAttackUnit.TabIndex = 5;
            this.lblAttackUnit.Text = "1/rel";
            // 
            // lblRelease
            // 
            this.lblRelease.AutoSize = true;
            this.lblRelease.Location = new System.Drawing.Point(10, 80);
            this.lblRelease.Name = "lblRelease";
            this.lblRelease.Size = new System.Drawing.Size(46, 13);
            this.lblRelease.TabIndex = 6;
            this.lblRelease.Text = "Release";
            // 
            // spnRelease
            // 
            this.spnRelease.Location = new System.Drawing.Point(90, 77);
            this.spnRelease.Name = "spnRelease";
            this.spnRelease.Size = new System.Drawing.Size(80, 20);
            this.spnRelease.TabIndex = 7;
            // 
            // lblReleaseUnit
            // 
            this.lblReleaseUnit.AutoSize = true;
            this.lblReleaseUnit.Location = new System.Drawing.Point(176, 80);
            this.lblReleaseUnit.Name = "lblReleaseUnit";
            this.lblReleaseUnit.Size = new System.Drawing.Size(20, 13);
            this.lblReleaseUnit.TabIndex = 8;
            this.lblReleaseUnit.Text = "ms";
            // 
            // OutputSettings
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.Controls.Add(this.grpOutput);
            this.Controls.Add(this.grpDelay);
            this.Controls.Add(this.grpLimiter);
            this.ForeColor = System.Drawing.Color.White;
            this.MinimumSize = new System.Drawing.Size(268, 512);
            this.Name = "OutputSettings";
            this.Size = new System.Drawing.Size(361, 655);
            this.grpOutput.ResumeLayout(false);
            this.grpOutput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sldGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnGain)).EndInit();
            this.grpDelay.ResumeLayout(false);
            this.grpDelay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spnDelay)).EndInit();
            this.grpLimiter.ResumeLayout(false);
            this.grpLimiter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spnThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnAttack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnRelease)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
