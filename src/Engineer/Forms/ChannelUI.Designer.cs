namespace Engineer.Forms {
    partial class ChannelUi {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tabEqXover = new System.Windows.Forms.TabControl();
            this.EQ = new System.Windows.Forms.TabPage();
            this.Xover = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.aggregate = new Engineer.Forms.AggregateControl();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnRead = new Glass.GlassButton();
            this.btnStore = new Glass.GlassButton();
            this.btnCopy = new Glass.GlassButton();
            this.btnPaste = new Glass.GlassButton();
            this.outputSettings1 = new Engineer.UIComponents.OutputControl.OutputSettings();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabEqXover.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tabEqXover, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.ForeColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 58.77888F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.04352F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 29.1776F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1063, 967);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tabEqXover
            // 
            this.tabEqXover.Controls.Add(this.EQ);
            this.tabEqXover.Controls.Add(this.Xover);
            this.tabEqXover.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabEqXover.Location = new System.Drawing.Point(391, 4);
            this.tabEqXover.Margin = new System.Windows.Forms.Padding(4);
            this.tabEqXover.Name = "tabEqXover";
            this.tabEqXover.SelectedIndex = 0;
            this.tabEqXover.Size = new System.Drawing.Size(668, 560);
            this.tabEqXover.TabIndex = 1;
            this.tabEqXover.SelectedIndexChanged += new System.EventHandler(this.ChangeTab);
            // 
            // EQ
            // 
            this.EQ.Location = new System.Drawing.Point(4, 25);
            this.EQ.Margin = new System.Windows.Forms.Padding(4, 4, 0, 4);
            this.EQ.Name = "EQ";
            this.EQ.Padding = new System.Windows.Forms.Padding(4, 4, 0, 4);
            this.EQ.Size = new System.Drawing.Size(660, 531);
            this.EQ.TabIndex = 0;
            this.EQ.Text = "EQ";
            this.EQ.UseVisualStyleBackColor = true;
            // 
            // Xover
            // 
            this.Xover.Location = new System.Drawing.Point(4, 25);
            this.Xover.Margin = new System.Windows.Forms.Padding(4);
            this.Xover.Name = "Xover";
            this.Xover.Padding = new System.Windows.Forms.Padding(4);
            this.Xover.Size = new System.Drawing.Size(660, 531);
            this.Xover.TabIndex = 1;
            this.Xover.Text = "Cross-over";
            this.Xover.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.aggregate);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(391, 572);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.tableLayoutPanel1.SetRowSpan(this.panel1, 2);
            this.panel1.Size = new System.Drawing.Size(668, 391);
            this.panel1.TabIndex = 2;
            // 
            // aggregate
            // 
            this.aggregate.BackColor = System.Drawing.Color.WhiteSmoke;
            this.aggregate.ChannelNr = 1;
            this.aggregate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.aggregate.ForeColor = System.Drawing.Color.Black;
            this.aggregate.Location = new System.Drawing.Point(0, 21);
            this.aggregate.Margin = new System.Windows.Forms.Padding(8, 4, 4, 4);
            this.aggregate.Name = "aggregate";
            this.aggregate.Size = new System.Drawing.Size(668, 370);
            this.aggregate.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.label1.Size = new System.Drawing.Size(39, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Sum";
            // 
            // panel2
            // 
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel2.Controls.Add(this.btnRead);
            this.panel2.Controls.Add(this.btnStore);
            this.panel2.Controls.Add(this.btnCopy);
            this.panel2.Controls.Add(this.btnPaste);
            this.panel2.Controls.Add(this.outputSettings1);
            this.panel2.Location = new System.Drawing.Point(4, 4);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.tableLayoutPanel1.SetRowSpan(this.panel2, 3);
            this.panel2.Size = new System.Drawing.Size(379, 713);
            this.panel2.TabIndex = 3;
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(87, 4);
            this.btnRead.Margin = new System.Windows.Forms.Padding(4);
            this.btnRead.Name = "btnRead";
            this.btnRead.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.btnRead.Size = new System.Drawing.Size(79, 28);
            this.btnRead.TabIndex = 5;
            this.btnRead.Text = "Load";
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnStore
            // 
            this.btnStore.Location = new System.Drawing.Point(5, 4);
            this.btnStore.Margin = new System.Windows.Forms.Padding(4);
            this.btnStore.Name = "btnStore";
            this.btnStore.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.btnStore.Size = new System.Drawing.Size(79, 28);
            this.btnStore.TabIndex = 4;
            this.btnStore.Text = "Save";
            this.btnStore.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(196, 4);
            this.btnCopy.Margin = new System.Windows.Forms.Padding(4);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.btnCopy.Size = new System.Drawing.Size(79, 28);
            this.btnCopy.TabIndex = 3;
            this.btnCopy.Text = "Copy";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.Location = new System.Drawing.Point(277, 4);
            this.btnPaste.Margin = new System.Windows.Forms.Padding(4);
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.btnPaste.Size = new System.Drawing.Size(79, 28);
            this.btnPaste.TabIndex = 2;
            this.btnPaste.Text = "Paste";
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            // 
            // outputSettings1
            // 
            this.outputSettings1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.outputSettings1.BackColor = System.Drawing.Color.Transparent;
            this.outputSettings1.Location = new System.Drawing.Point(4, 41);
            this.outputSettings1.Margin = new System.Windows.Forms.Padding(5);
            this.outputSettings1.MinimumSize = new System.Drawing.Size(268, 512);
            this.outputSettings1.Name = "outputSettings1";
            this.outputSettings1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.outputSettings1.Size = new System.Drawing.Size(361, 655);
            this.outputSettings1.TabIndex = 1;
            // 
            // ChannelUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ChannelUi";
            this.SecurityLevel = 0;
            this.Size = new System.Drawing.Size(1063, 967);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabEqXover.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TabPage EQ;
        private System.Windows.Forms.TabPage Xover;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private UIComponents.OutputControl.OutputSettings outputSettings1;
        private AggregateControl aggregate;
        private Glass.GlassButton btnCopy;
        private Glass.GlassButton btnPaste;
        internal System.Windows.Forms.TabControl tabEqXover;
        private Glass.GlassButton btnStore;
        private Glass.GlassButton btnRead;
    }
}
