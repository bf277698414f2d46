/*
 * Lays out eight fixed-size OutputLimiter panels in a four-row grid, with limiters 1, 3, 5, 7 on
 * the left, 2, 4, 6, 8 on the right and a narrow spacer column between. The constructor only
 * builds the layout. Bind then attaches each panel to an output index and reads the workspace link
 * data.
 */
using Engineer.UIComponents.Base;
using System.Drawing;
using System.Windows.Forms;

namespace Engineer.EngControls
{
    public class ControlOverview : SecureControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        OutputLimiter outputLimiter1;
        OutputLimiter outputLimiter2;
        OutputLimiter outputLimiter3;
        OutputLimiter outputLimiter4;
        OutputLimiter outputLimiter5;
        TableLayoutPanel tableLayoutPanel1;
        OutputLimiter outputLimiter6;
        OutputLimiter outputLimiter7;
        OutputLimiter outputLimiter8;

        /// <summary>
        /// The column percentages are 9/19, 1/19 and 9/19 of the width, and each row takes a
        /// quarter of the 913-pixel height.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            outputLimiter1 = new OutputLimiter();
            outputLimiter8 = new OutputLimiter();
            outputLimiter2 = new OutputLimiter();
            outputLimiter3 = new OutputLimiter();
            outputLimiter4 = new OutputLimiter();
            outputLimiter6 = new OutputLimiter();
            outputLimiter7 = new OutputLimiter();
            outputLimiter5 = new OutputLimiter();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            //
            // tableLayoutPanel1
            //
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 47.36842F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5.263158F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 47.36842F));
            tableLayoutPanel1.Controls.Add(outputLimiter1, 0, 0);
            tableLayoutPanel1.Controls.Add(outputLimiter8, 2, 3);
            tableLayoutPanel1.Controls.Add(outputLimiter2, 2, 0);
            tableLayoutPanel1.Controls.Add(outputLimiter3, 0, 1);
            tableLayoutPanel1.Controls.Add(outputLimiter4, 2, 1);
            tableLayoutPanel1.Controls.Add(outputLimiter6, 2, 2);
            tableLayoutPanel1.Controls.Add(outputLimiter7, 0, 3);
            tableLayoutPanel1.Controls.Add(outputLimiter5, 0, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Margin = new Padding(4);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.Size = new System.Drawing.Size(759, 913);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // outputLimiter1
            // 
            outputLimiter1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right)));
            outputLimiter1.AutoSize = true;
            outputLimiter1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            outputLimiter1.ForeColor = Color.White;
            outputLimiter1.Location = new System.Drawing.Point(5, 5);
            outputLimiter1.Margin = new Padding(5);
            outputLimiter1.MaximumSize = new System.Drawing.Size(353, 217);
            outputLimiter1.MinimumSize = new System.Drawing.Size(353, 217);
            outputLimiter1.Name = "outputLimiter1";
            outputLimiter1.Size = new System.Drawing.Size(353, 217);
            outputLimiter1.TabIndex = 0;
            // 
            // outputLimiter8
            // 
            outputLimiter8.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right)));
            outputLimiter8.AutoSize = true;
            outputLimiter8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            outputLimiter8.ForeColor = Color.White;
            outputLimiter8.Location = new System.Drawing.Point(403, 689);
            outputLimiter8.Margin = new Padding(5);
            outputLimiter8.MaximumSize = new System.Drawing.Size(353, 217);
            outputLimiter8.MinimumSize = new System.Drawing.Size(353, 217);
            outputLimiter8.Name = "outputLimiter8";
            outputLimiter8.Size = new System.Drawing.Size(353, 217);
            outputLimiter8.TabIndex = 7;
            // 
            // outputLimiter2
            // 
            outputLimiter2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right)));
            outputLimiter2.AutoSize = true;
            outputLimiter2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            outputLimiter2.ForeColor = Color.White;
            outputLimiter2.Location = new System.Drawing.Point(403, 5);
            outputLimiter2.Margin = new Padding(5);
            outputLimiter2.MaximumSize = new System.Drawing.Size(353, 217);
            outputLimiter2.MinimumSize = new System.Drawing.Size(353, 217);
            outputLimiter2.Name = "outputLimiter2";
            outputLimiter2.Size = new System.Drawing.Size(353, 217);
            outputLimiter2.TabIndex = 1;
            // 
            // outputLimiter3
            // 
            outputLimiter3.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right)));
            outputLimiter3.AutoSize = true;
            outputLimiter3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            outputLimiter3.ForeColor = Color.White;
            outputLimiter3.Location = new System.Drawing.Point(5, 233);
            outputLimiter3.Margin = new Padding(5);
            outputLimiter3.MaximumSize = new System.Drawing.Size(353, 217);
            outputLimiter3.MinimumSize = new System.Drawing.Size(353, 217);
            outputLimiter3.Name = "outputLimiter3";
            outputLimiter3.Size = new System.Drawing.Size(353, 217);
            outputLimiter3.TabIndex = 2;
            // 
            // outputLimiter4
            // 
            outputLimiter4.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right)));
            outputLimiter4.AutoSize = true;
            outputLimiter4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            outputLimiter4.ForeColor = Color.White;
            outputLimiter4.Location = new System.Drawing.Point(403, 233);
            outputLimiter4.Margin = new Padding(5);
            outputLimiter4.MaximumSize = new System.Drawing.Size(353, 217);
            outputLimiter4.MinimumSize = new System.Drawing.Size(353, 217);
            outputLimiter4.Name = "outputLimiter4";
            outputLimiter4.Size = new System.Drawing.Size(353, 217);
            outputLimiter4.TabIndex = 3;
            // 
            // outputLimiter6
            // 
            outputLimiter6.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right)));
            outputLimiter6.AutoSize = true;
            outputLimiter6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            outputLimiter6.ForeColor = Color.White;
            outputLimiter6.Location = new System.Drawing.Point(403, 461);
            outputLimiter6.Margin = new Padding(5);
            outputLimiter6.MaximumSize = new System.Drawing.Size(353, 217);
            outputLimiter6.MinimumSize = new System.Drawing.Size(353, 217);
            outputLimiter6.Name = "outputLimiter6";
            outputLimiter6.Size = new System.Drawing.Size(353, 217);
            outputLimiter6.TabIndex = 5;
            // 
            // outputLimiter7
            // 
            outputLimiter7.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right)));
            outputLimiter7.AutoSize = true;
            outputLimiter7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            outputLimiter7.ForeColor = Color.White;
            outputLimiter7.Location = new System.Drawing.Point(5, 689);
            outputLimiter7.Margin = new Padding(5);
            outputLimiter7.MaximumSize = new System.Drawing.Size(353, 217);
            outputLimiter7.MinimumSize = new System.Drawing.Size(353, 217);
            outputLimiter7.Name = "outputLimiter7";
            outputLimiter7.Size = new System.Drawing.Size(353, 217);
            outputLimiter7.TabIndex = 6;
            // 
            // outputLimiter5
            // 
            outputLimiter5.AutoSize = true;
            outputLimiter5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            outputLimiter5.ForeColor = Color.White;
            outputLimiter5.Location = new System.Drawing.Point(5, 461);
            outputLimiter5.Margin = new Padding(5);
            outputLimiter5.MaximumSize = new System.Drawing.Size(353, 217);
            outputLimiter5.MinimumSize = new System.Drawing.Size(353, 217);
            outputLimiter5.Name = "outputLimiter5";
            outputLimiter5.Size = new System.Drawing.Size(353, 217);
            outputLimiter5.TabIndex = 4;
            // 
            // ControlOverview
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            Controls.Add(tableLayoutPanel1);
            Margin = new Padding(4);
            MaximumSize = new System.Drawing.Size(759, 913);
            MinimumSize = new System.Drawing.Size(759, 913);
            Name = "ControlOverview";
            Size = new System.Drawing.Size(759, 913);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Component Designer generated code

        public ControlOverview()
        {
            InitializeComponent();
        }

        public void Bind()
        {
            outputLimiter1.Bind(0);
            outputLimiter2.Bind(1);
            outputLimiter3.Bind(2);
            outputLimiter4.Bind(3);
            outputLimiter5.Bind(4);
            outputLimiter6.Bind(5);
            outputLimiter7.Bind(6);
            outputLimiter8.Bind(7);

            // Each right-column panel is enabled only while LinkedOutputs at 2, 4, 6 or 8 holds
            // that same number; any other value disables it.
            outputLimiter2.Enabled = Static.Workspace.LinkData.LinkedOutputs[2] == 2;
            outputLimiter4.Enabled = Static.Workspace.LinkData.LinkedOutputs[4] == 4;
            outputLimiter6.Enabled = Static.Workspace.LinkData.LinkedOutputs[6] == 6;
            outputLimiter8.Enabled = Static.Workspace.LinkData.LinkedOutputs[8] == 8;
        }
    }
}
