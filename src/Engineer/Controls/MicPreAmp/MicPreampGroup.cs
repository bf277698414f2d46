/*
 * Shows eight mic preamp channel controls in a two-column, four-row table beneath two notice
 * labels, and sets which channels are enabled from the connection state and the input board types.
 * Channels fill the grid row by row, with even channel indices in the left column and odd ones in
 * the right. The constructor builds the layout. Bind must then be called to bind each channel and
 * work out the enabled states, which it reads fresh on every call.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Engineer.Controls.MicPreAmp
{
    /// <summary>
    /// MicPreampGroup class.
    /// </summary>
    public class MicPreampGroup : Engineer.UIComponents.Base.SecureControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Layout panel holding the preamp controls.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Preamp control for the first channel.
        /// </summary>
        private Engineer.MicPreAmp.MicPreAmp micPreAmp1;

        /// <summary>
        /// The number in each channel control's name is one more than its ChannelIndex; for
        /// example, micPreAmp3 has ChannelIndex 2.
        /// </summary>
        private Engineer.MicPreAmp.MicPreAmp micPreAmp3;

        private Engineer.MicPreAmp.MicPreAmp micPreAmp5;

        private Engineer.MicPreAmp.MicPreAmp micPreAmp7;

        private Engineer.MicPreAmp.MicPreAmp micPreAmp2;

        private Engineer.MicPreAmp.MicPreAmp micPreAmp4;

        private Engineer.MicPreAmp.MicPreAmp micPreAmp6;

        private Engineer.MicPreAmp.MicPreAmp micPreAmp8;

        /// <summary>
        /// These notice labels explain how preset storage works. Bind enables them only when at
        /// least one board group can be in use.
        /// </summary>
        private System.Windows.Forms.Label l_notInPresetMessage2;
        private System.Windows.Forms.Label l_notInPresetMessage1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>

        protected override void Dispose(bool disposing)
        {
            // Designer-owned components are disposed only on explicit disposal, and the base class
            // then releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.micPreAmp3 = new Engineer.MicPreAmp.MicPreAmp();
            this.micPreAmp5 = new Engineer.MicPreAmp.MicPreAmp();
            this.micPreAmp7 = new Engineer.MicPreAmp.MicPreAmp();
            this.micPreAmp2 = new Engineer.MicPreAmp.MicPreAmp();
            this.micPreAmp4 = new Engineer.MicPreAmp.MicPreAmp();
            this.micPreAmp6 = new Engineer.MicPreAmp.MicPreAmp();
            this.micPreAmp8 = new Engineer.MicPreAmp.MicPreAmp();
            this.micPreAmp1 = new Engineer.MicPreAmp.MicPreAmp();
            this.l_notInPresetMessage2 = new System.Windows.Forms.Label();
            this.l_notInPresetMessage1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 292F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 646F));
            this.tableLayoutPanel1.Controls.Add(this.micPreAmp3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.micPreAmp5, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.micPreAmp7, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.micPreAmp2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.micPreAmp4, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.micPreAmp6, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.micPreAmp8, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.micPreAmp1, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 55);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 24.27921F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23.67223F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23.67223F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28.22458F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(928, 659);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // micPreAmp3
            // 
            this.micPreAmp3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.micPreAmp3.ChannelIndex = 2;
            this.micPreAmp3.ForeColor = System.Drawing.Color.White;
            this.micPreAmp3.Location = new System.Drawing.Point(5, 170);
            this.micPreAmp3.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
            this.micPreAmp3.Name = "micPreAmp3";
            this.micPreAmp3.Size = new System.Drawing.Size(270, 136);
            this.micPreAmp3.TabIndex = 1;
            // 
            // micPreAmp5
            // 
            this.micPreAmp5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.micPreAmp5.ChannelIndex = 4;
            this.micPreAmp5.ForeColor = System.Drawing.Color.White;
            this.micPreAmp5.Location = new System.Drawing.Point(5, 326);
            this.micPreAmp5.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
            this.micPreAmp5.Name = "micPreAmp5";
            this.micPreAmp5.Size = new System.Drawing.Size(270, 136);
            this.micPreAmp5.TabIndex = 2;
            // 
            // micPreAmp7
            // 
            this.micPreAmp7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.micPreAmp7.ChannelIndex = 6;
            this.micPreAmp7.ForeColor = System.Drawing.Color.White;
            this.micPreAmp7.Location = new System.Drawing.Point(5, 482);
            this.micPreAmp7.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
            this.micPreAmp7.Name = "micPreAmp7";
            this.micPreAmp7.Size = new System.Drawing.Size(270, 143);
            this.micPreAmp7.TabIndex = 3;
            // 
            // micPreAmp2
            // 
            this.micPreAmp2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.micPreAmp2.ChannelIndex = 1;
            this.micPreAmp2.ForeColor = System.Drawing.Color.White;
            this.micPreAmp2.Location = new System.Drawing.Point(304, 10);
            this.micPreAmp2.Margin = new System.Windows.Forms.Padding(10);
            this.micPreAmp2.Name = "micPreAmp2";
            this.micPreAmp2.Size = new System.Drawing.Size(266, 140);
            this.micPreAmp2.TabIndex = 4;
            // 
            // micPreAmp4
            // 
            this.micPreAmp4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.micPreAmp4.ChannelIndex = 3;
            this.micPreAmp4.ForeColor = System.Drawing.Color.White;
            this.micPreAmp4.Location = new System.Drawing.Point(304, 170);
            this.micPreAmp4.Margin = new System.Windows.Forms.Padding(10);
            this.micPreAmp4.Name = "micPreAmp4";
            this.micPreAmp4.Size = new System.Drawing.Size(266, 136);
            this.micPreAmp4.TabIndex = 5;
            // 
            // micPreAmp6
            // 
            this.micPreAmp6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.micPreAmp6.ChannelIndex = 5;
            this.micPreAmp6.ForeColor = System.Drawing.Color.White;
            this.micPreAmp6.Location = new System.Drawing.Point(304, 326);
            this.micPreAmp6.Margin = new System.Windows.Forms.Padding(10);
            this.micPreAmp6.Name = "micPreAmp6";
            this.micPreAmp6.Size = new System.Drawing.Size(266, 136);
            this.micPreAmp6.TabIndex = 6;
            // 
            // micPreAmp8
            // 
            this.micPreAmp8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.micPreAmp8.ChannelIndex = 7;
            this.micPreAmp8.ForeColor = System.Drawing.Color.White;
            this.micPreAmp8.Location = new System.Drawing.Point(304, 482);
            this.micPreAmp8.Margin = new System.Windows.Forms.Padding(10);
            this.micPreAmp8.Name = "micPreAmp8";
            this.micPreAmp8.Size = new System.Drawing.Size(266, 135);
            this.micPreAmp8.TabIndex = 7;
            // 
            // micPreAmp1
            // 
            this.micPreAmp1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.micPreAmp1.ChannelIndex = 0;
            this.micPreAmp1.ForeColor = System.Drawing.Color.White;
            this.micPreAmp1.Location = new System.Drawing.Point(5, 10);
            this.micPreAmp1.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
            this.micPreAmp1.Name = "micPreAmp1";
            this.micPreAmp1.Size = new System.Drawing.Size(276, 140);
            this.micPreAmp1.TabIndex = 0;
            // 
            // l_notInPresetMessage2
            // 
            this.l_notInPresetMessage2.AutoSize = true;
            this.l_notInPresetMessage2.ForeColor = System.Drawing.Color.White;
            this.l_notInPresetMessage2.Location = new System.Drawing.Point(12, 28);
            this.l_notInPresetMessage2.Name = "l_notInPresetMessage2";
            this.l_notInPresetMessage2.Size = new System.Drawing.Size(477, 13);
            this.l_notInPresetMessage2.TabIndex = 9;
            this.l_notInPresetMessage2.Text = "Mic Preamp settings are stored globally in the project file and do not change whe" +
                "n recalling  presets.";
            // 
            // l_notInPresetMessage1
            // 
            this.l_notInPresetMessage1.AutoSize = true;
            this.l_notInPresetMessage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.l_notInPresetMessage1.ForeColor = System.Drawing.Color.White;
            this.l_notInPresetMessage1.Location = new System.Drawing.Point(12, 12);
            this.l_notInPresetMessage1.Name = "l_notInPresetMessage1";
            this.l_notInPresetMessage1.Size = new System.Drawing.Size(464, 15);
            this.l_notInPresetMessage1.TabIndex = 8;
            this.l_notInPresetMessage1.Text = "Please note that the Mic Preamp settings are NOT stored  within the preset structu" +
                "re.";
            // 
            // MicPreampGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.Controls.Add(this.l_notInPresetMessage2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.l_notInPresetMessage1);
            this.Name = "MicPreampGroup";
            this.SecurityLevel = 3;
            this.Size = new System.Drawing.Size(928, 757);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Initializes a new instance of the MicPreampGroup class.
        /// </summary>
        public MicPreampGroup()
        {
            // The InitializeComponent() call is required for Windows Forms designer support.
            InitializeComponent();
        }

        /// <summary>
        /// Binds all eight channels first, then sets the enabled state for each board's group of
        /// four and for the notice labels.
        /// </summary>
        public void Bind()
        {
            this.micPreAmp1.Bind();
            this.micPreAmp3.Bind();
            this.micPreAmp5.Bind();
            this.micPreAmp7.Bind();
            this.micPreAmp2.Bind();
            this.micPreAmp4.Bind();
            this.micPreAmp6.Bind();
            this.micPreAmp8.Bind();

            // Board A drives channel indices 0 to 3, which are the top two grid rows. While
            // disconnected they stay enabled whatever the board type, so a disconnected non-Mic
            // board A still enables them.
            if (Static.InputBoardAType == InputBoardType.Mic || !Static.Communication.protocolHandler.ComDriver.IsConnected)
            {
                this.micPreAmp1.Enabled = true;
                this.micPreAmp2.Enabled = true;
                this.micPreAmp3.Enabled = true;
                this.micPreAmp4.Enabled = true;
            }
            else
            {
                this.micPreAmp1.Enabled = false;
                this.micPreAmp2.Enabled = false;
                this.micPreAmp3.Enabled = false;
                this.micPreAmp4.Enabled = false;
            }

            // Board B drives channel indices 4 to 7, the bottom two grid rows, under the same
            // rule.
            if (Static.InputBoardBType == InputBoardType.Mic || !Static.Communication.protocolHandler.ComDriver.IsConnected)
            {
                this.micPreAmp5.Enabled = true;
                this.micPreAmp6.Enabled = true;
                this.micPreAmp7.Enabled = true;
                this.micPreAmp8.Enabled = true;
            }
            else
            {
                this.micPreAmp5.Enabled = false;
                this.micPreAmp6.Enabled = false;
                this.micPreAmp7.Enabled = false;
                this.micPreAmp8.Enabled = false;
            }

            // The labels are enabled if either board is Mic or there is no connection. Only two
            // connected non-Mic boards disable them.
            if (Static.InputBoardAType == InputBoardType.Mic || Static.InputBoardBType == InputBoardType.Mic || !Static.Communication.protocolHandler.ComDriver.IsConnected)
            {
                l_notInPresetMessage1.Enabled = true;
                l_notInPresetMessage2.Enabled = true;
            }
            else
            {
                l_notInPresetMessage1.Enabled = false;
                l_notInPresetMessage2.Enabled = false;
            }
        }
    }
}
