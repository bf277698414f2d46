using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engi;
using Engineer.Data.General;
using Engineer.Data.Presets.MicGainData;

namespace Engineer.MicPreAmp
{
    /// <summary>
    /// The preamp of one mic input: gain and 48 V phantom power, bound to the project data of
    /// the channel given by ChannelIndex. MicPreampGroup holds eight of them.
    /// </summary>
    public class MicPreAmp : UserControl
    {
        private Label lblCaption;
        private Label lblGain;
        private BindingSpinbox spnGain;
        private Label lblGainUnit;
        private CheckBox chkPhantom;

        private int _channelIndex;

        private CheckBoxBinding _phantom;

        public MicPreAmp()
        {
            InitializeComponent();
            _phantom = new CheckBoxBinding(chkPhantom, false);
            ShowCaption();
        }

        /// <summary>
        /// The mic channel, 0 to 7; shown as "Mic 1" to "Mic 8". Takes effect on data at the next
        /// Bind.
        /// </summary>
        [DefaultValue(0)]
        public int ChannelIndex
        {
            get { return _channelIndex; }
            set
            {
                _channelIndex = value;
                ShowCaption();
            }
        }

        /// <summary>
        /// Binds the gain and phantom controls to the channel's data in
        /// Static.PresetPool.ProjectData, leaving no handler on previously bound data.
        /// </summary>
        public void Bind()
        {
            var projectData = global::Engineer.Static.PresetPool.ProjectData;
            MicGainIndex gain = projectData.GetMicGain(_channelIndex).Gain;
            spnGain.Bind(gain);
            lblGainUnit.Text = gain.Unit;

            _phantom.Bind(projectData.GetMicPhantom(_channelIndex).Phantom);
        }

        private void ShowCaption()
        {
            lblCaption.Text = "Mic " + (_channelIndex + 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _phantom.Unbind();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblGain = new System.Windows.Forms.Label();
            this.spnGain = new Engi.BindingSpinbox();
            this.lblGainUnit = new System.Windows.Forms.Label();
            this.chkPhantom = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.spnGain)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblCaption.Location = new System.Drawing.Point(8, 8);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(45, 17);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "Mic 1";
            // 
            // lblGain
            // 
            this.lblGain.AutoSize = true;
            this.lblGain.Location = new System.Drawing.Point(10, 50);
            this.lblGain.Name = "lblGain";
            this.lblGain.Size = new System.Drawing.Size(29, 13);
            this.lblGain.TabIndex = 1;
            this.lblGain.Text = "Gain";
            // 
            // spnGain
            // 
            this.spnGain.Location = new System.Drawing.Point(70, 47);
            this.spnGain.Name = "spnGain";
            this.spnGain.Size = new System.Drawing.Size(80, 20);
            this.spnGain.TabIndex = 2;
            // 
            // lblGainUnit
            // 
            this.lblGainUnit.AutoSize = true;
            this.lblGainUnit.Location = new System.Drawing.Point(156, 50);
            this.lblGainUnit.Name = "lblGainUnit";
            this.lblGainUnit.Size = new System.Drawing.Size(20, 13);
            this.lblGainUnit.TabIndex = 3;
            this.lblGainUnit.Text = "dB";
            // 
            // chkPhantom
            // 
            this.chkPhantom.AutoSize = true;
            this.chkPhantom.Location = new System.Drawing.Point(10, 90);
            this.chkPhantom.Name = "chkPhantom";
            this.chkPhantom.Size = new System.Drawing.Size(46, 17);
            this.chkPhantom.TabIndex = 4;
            this.chkPhantom.Text = "48V";
            this.chkPhantom.UseVisualStyleBackColor = false;
            // 
            // MicPreAmp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.lblGain);
            this.Controls.Add(this.spnGain);
            this.Controls.Add(this.lblGainUnit);
            this.Controls.Add(this.chkPhantom);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "MicPreAmp";
            this.Size = new System.Drawing.Size(270, 136);
            ((System.ComponentModel.ISupportInitialize)(this.spnGain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
