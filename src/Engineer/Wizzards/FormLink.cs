/*
 * Lets the user link eight output channels and eight input channels to master channels through two
 * triangular grids of toggle buttons, then writes the result into the workspace link data. Each
 * grid row is a channel and each column a candidate master, with buttons only where column ≤ row.
 * A button's Tag holds its column number. The constructor copies the workspace maps into
 * LinkedOutputs and LinkedInputs, and Init redraws both grids from those maps. Toggle handlers
 * edit a map and call Init again, the Reset buttons reload one map from the workspace, and Done
 * installs both maps and enslaves each channel to its master.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Engineer.Data.LinkData;
using Engineer.Dock;
using Engineer.EngControls.Base;
using Engineer.EngControls.UserControls;
using Glass;
using static Engineer.Static;

namespace Engineer.Wizzards
{
    public class FormLink : ChildForm
    {
        #region Windows Form Designer generated code

        private IContainer components;
        private Panel panel1;
        private TableLayoutPanel output_table;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label1;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private ThemedCheckbox checkBox21;
        private ThemedCheckbox checkBox20;
        private ThemedCheckbox checkBox1;
        private ThemedCheckbox checkBox2;
        private ThemedCheckbox checkBox5;
        private ThemedCheckbox checkBox14;
        private ThemedCheckbox checkBox24;
        private ThemedCheckbox checkBox22;
        private ThemedCheckbox checkBox23;
        private ThemedCheckbox checkBox37;
        private ThemedCheckbox checkBox26;
        private ThemedCheckbox checkBox27;
        private GlassButton btn_ok;
        private GlassButton btn_reset_outputs;
        private TabControl tabControl;
        private TabPage output_link;
        private TabPage tabPage2;
        private TableLayoutPanel input_table;
        private ThemedCheckbox checkBox3;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private Label label18;
        private ThemedCheckbox checkBox15;
        private ThemedCheckbox checkBox45;
        private ThemedCheckbox checkBox46;
        private ThemedCheckbox checkBox47;
        private ThemedCheckbox checkBox56;
        private ThemedCheckbox checkBox63;
        private ThemedCheckbox checkBox64;
        private ThemedCheckbox checkBox65;
        private ThemedCheckbox checkBox66;
        private GlassButton glassButton1;
        private ThemedCheckbox checkBox16;
        private ThemedCheckbox checkBox44;
        private PictureBox pictureBox1;
        private Label label26;
        private Label label25;
        private Label label24;
        private Label label23;
        private Label label22;
        private Label label21;
        private Label label10;
        private Label label9;
        private Label label19;
        private PictureBox pictureBox2;
        private Label label20;
        private Label label27;
        private Label label28;
        private Label label29;
        private Label label30;
        private Label label31;
        private Label label32;
        /// <summary>
        /// Set by Init while it changes Checked, so the CheckedChanged handlers ignore the events
        /// these programmatic changes raise instead of writing to the maps and calling Init again.
        /// </summary>
        private bool updating;

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds two identical 9×9 grids: row 0 holds column headers and column 0 holds row
        /// labels, with a fixed 60-pixel first column and eight 12.5% columns. Every toggle sits at
        /// (column, row) with column ≤ row and a Tag equal to its column, which Init and the
        /// handlers rely on.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager( typeof( FormLink ) );
            panel1 = new Panel();
            btn_reset_outputs = new GlassButton();
            output_table = new TableLayoutPanel();
            checkBox1 = new ThemedCheckbox();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label1 = new Label();
            label5 = new Label();
            label6 = new Label();
            label7 = new Label();
            label8 = new Label();
            checkBox37 = new ThemedCheckbox();
            checkBox2 = new ThemedCheckbox();
            checkBox26 = new ThemedCheckbox();
            checkBox27 = new ThemedCheckbox();
            checkBox5 = new ThemedCheckbox();
            checkBox24 = new ThemedCheckbox();
            checkBox21 = new ThemedCheckbox();
            checkBox14 = new ThemedCheckbox();
            checkBox20 = new ThemedCheckbox();
            checkBox22 = new ThemedCheckbox();
            checkBox23 = new ThemedCheckbox();
            btn_ok = new GlassButton();
            tabControl = new TabControl();
            output_link = new TabPage();
            tabPage2 = new TabPage();
            glassButton1 = new GlassButton();
            input_table = new TableLayoutPanel();
            checkBox3 = new ThemedCheckbox();
            label11 = new Label();
            label12 = new Label();
            label13 = new Label();
            label14 = new Label();
            label15 = new Label();
            label16 = new Label();
            label17 = new Label();
            label18 = new Label();
            checkBox15 = new ThemedCheckbox();
            checkBox16 = new ThemedCheckbox();
            checkBox44 = new ThemedCheckbox();
            checkBox45 = new ThemedCheckbox();
            checkBox46 = new ThemedCheckbox();
            checkBox47 = new ThemedCheckbox();
            checkBox56 = new ThemedCheckbox();
            checkBox63 = new ThemedCheckbox();
            checkBox64 = new ThemedCheckbox();
            checkBox65 = new ThemedCheckbox();
            checkBox66 = new ThemedCheckbox();
            pictureBox1 = new PictureBox();
            label9 = new Label();
            label10 = new Label();
            label21 = new Label();
            label22 = new Label();
            label23 = new Label();
            label24 = new Label();
            label25 = new Label();
            label26 = new Label();
            pictureBox2 = new PictureBox();
            label19 = new Label();
            label20 = new Label();
            label27 = new Label();
            label28 = new Label();
            label29 = new Label();
            label30 = new Label();
            label31 = new Label();
            label32 = new Label();
            panel1.SuspendLayout();
            output_table.SuspendLayout();
            tabControl.SuspendLayout();
            output_link.SuspendLayout();
            tabPage2.SuspendLayout();
            input_table.SuspendLayout();
            ( (ISupportInitialize)pictureBox1 ).BeginInit();
            ( (ISupportInitialize)pictureBox2 ).BeginInit();
            this.SuspendLayout();
            //
            // panel1
            //
            panel1.BackColor = Color.FromArgb( 80, 80, 80 );
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Controls.Add( btn_reset_outputs );
            panel1.Controls.Add( output_table );
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point( 3, 3 );
            panel1.Name = "panel1";
            panel1.Size = new Size( 465, 421 );
            panel1.TabIndex = 0;
            //
            // btn_reset_outputs
            //
            btn_reset_outputs.Location = new Point( 374, 394 );
            btn_reset_outputs.Name = "btn_reset_outputs";
            btn_reset_outputs.OuterBorderColor = Color.FromArgb( 80, 80, 80 );
            btn_reset_outputs.Size = new Size( 75, 23 );
            btn_reset_outputs.TabIndex = 2;
            btn_reset_outputs.Text = "Reset";
            btn_reset_outputs.Click += new EventHandler( btn_reset_outputs_Click );
            //
            // output_table
            //
            output_table.ColumnCount = 9;
            output_table.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 60F ) );
            output_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            output_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            output_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            output_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            output_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            output_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            output_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            output_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            output_table.Controls.Add( label26, 8, 0 );
            output_table.Controls.Add( label25, 7, 0 );
            output_table.Controls.Add( label24, 6, 0 );
            output_table.Controls.Add( label23, 5, 0 );
            output_table.Controls.Add( label22, 4, 0 );
            output_table.Controls.Add( label21, 3, 0 );
            output_table.Controls.Add( label10, 2, 0 );
            output_table.Controls.Add( label9, 1, 0 );
            output_table.Controls.Add( checkBox1, 1, 1 );
            output_table.Controls.Add( label2, 0, 1 );
            output_table.Controls.Add( label3, 0, 2 );
            output_table.Controls.Add( label4, 0, 3 );
            output_table.Controls.Add( label1, 0, 4 );
            output_table.Controls.Add( label5, 0, 5 );
            output_table.Controls.Add( label6, 0, 6 );
            output_table.Controls.Add( label7, 0, 7 );
            output_table.Controls.Add( label8, 0, 8 );
            output_table.Controls.Add( checkBox37, 5, 5 );
            output_table.Controls.Add( checkBox2, 1, 2 );
            output_table.Controls.Add( checkBox26, 3, 4 );
            output_table.Controls.Add( checkBox27, 4, 4 );
            output_table.Controls.Add( checkBox5, 3, 3 );
            output_table.Controls.Add( checkBox24, 2, 2 );
            output_table.Controls.Add( checkBox21, 5, 6 );
            output_table.Controls.Add( checkBox14, 7, 7 );
            output_table.Controls.Add( checkBox20, 6, 6 );
            output_table.Controls.Add( checkBox22, 8, 8 );
            output_table.Controls.Add( checkBox23, 7, 8 );
            output_table.Controls.Add( pictureBox1, 0, 0 );
            output_table.Location = new Point( 4, 10 );
            output_table.Name = "output_table";
            output_table.RowCount = 9;
            output_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            output_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            output_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            output_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            output_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            output_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            output_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            output_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            output_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            output_table.Size = new Size( 448, 373 );
            output_table.TabIndex = 0;
            //
            // checkBox1
            //
            checkBox1.Appearance = Appearance.Button;
            checkBox1.Checked = true;
            checkBox1.CheckState = CheckState.Checked;
            checkBox1.Dock = DockStyle.Fill;
            checkBox1.Enabled = false;
            checkBox1.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox1.ForeColor = Color.Black;
            checkBox1.Location = new Point( 63, 44 );
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size( 42, 35 );
            checkBox1.TabIndex = 1;
            checkBox1.Tag = "1";
            checkBox1.Text = "1";
            checkBox1.TextAlign = ContentAlignment.MiddleCenter;
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.CheckedChanged += new EventHandler( CheckChanged );
            //
            // label2
            //
            label2.Dock = DockStyle.Fill;
            label2.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label2.Location = new Point( 3, 41 );
            label2.Name = "label2";
            label2.Size = new Size( 54, 41 );
            label2.TabIndex = 1;
            label2.Text = "1";
            label2.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label3
            //
            label3.Dock = DockStyle.Fill;
            label3.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label3.Location = new Point( 3, 82 );
            label3.Name = "label3";
            label3.Size = new Size( 54, 41 );
            label3.TabIndex = 2;
            label3.Text = "2";
            label3.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label4
            //
            label4.Dock = DockStyle.Fill;
            label4.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label4.Location = new Point( 3, 123 );
            label4.Name = "label4";
            label4.Size = new Size( 54, 41 );
            label4.TabIndex = 3;
            label4.Text = "3";
            label4.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label1
            //
            label1.Dock = DockStyle.Fill;
            label1.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label1.Location = new Point( 3, 164 );
            label1.Name = "label1";
            label1.Size = new Size( 54, 41 );
            label1.TabIndex = 0;
            label1.Text = "4";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label5
            //
            label5.Dock = DockStyle.Fill;
            label5.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label5.Location = new Point( 3, 205 );
            label5.Name = "label5";
            label5.Size = new Size( 54, 41 );
            label5.TabIndex = 4;
            label5.Text = "5";
            label5.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label6
            //
            label6.Dock = DockStyle.Fill;
            label6.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label6.Location = new Point( 3, 246 );
            label6.Name = "label6";
            label6.Size = new Size( 54, 41 );
            label6.TabIndex = 5;
            label6.Text = "6";
            label6.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label7
            //
            label7.Dock = DockStyle.Fill;
            label7.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label7.Location = new Point( 3, 287 );
            label7.Name = "label7";
            label7.Size = new Size( 54, 41 );
            label7.TabIndex = 6;
            label7.Text = "7";
            label7.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label8
            //
            label8.Dock = DockStyle.Fill;
            label8.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label8.Location = new Point( 3, 328 );
            label8.Name = "label8";
            label8.Size = new Size( 54, 45 );
            label8.TabIndex = 7;
            label8.Text = "8";
            label8.TextAlign = ContentAlignment.MiddleCenter;
            //
            // checkBox37
            //
            checkBox37.Appearance = Appearance.Button;
            checkBox37.Dock = DockStyle.Fill;
            checkBox37.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox37.ForeColor = Color.Black;
            checkBox37.Location = new Point( 255, 208 );
            checkBox37.Name = "checkBox37";
            checkBox37.Size = new Size( 42, 35 );
            checkBox37.TabIndex = 43;
            checkBox37.Tag = "5";
            checkBox37.Text = "5";
            checkBox37.TextAlign = ContentAlignment.MiddleCenter;
            checkBox37.UseVisualStyleBackColor = true;
            checkBox37.CheckedChanged += new EventHandler( CheckChanged );
            //
            // checkBox2
            //
            checkBox2.Appearance = Appearance.Button;
            checkBox2.Dock = DockStyle.Fill;
            checkBox2.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox2.ForeColor = Color.Black;
            checkBox2.Location = new Point( 63, 85 );
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new Size( 42, 35 );
            checkBox2.TabIndex = 8;
            checkBox2.Tag = "1";
            checkBox2.Text = "1";
            checkBox2.TextAlign = ContentAlignment.MiddleCenter;
            checkBox2.UseVisualStyleBackColor = true;
            checkBox2.CheckedChanged += new EventHandler( CheckChanged );
            //
            // checkBox26
            //
            checkBox26.Appearance = Appearance.Button;
            checkBox26.Dock = DockStyle.Fill;
            checkBox26.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox26.ForeColor = Color.Black;
            checkBox26.Location = new Point( 159, 167 );
            checkBox26.Name = "checkBox26";
            checkBox26.Size = new Size( 42, 35 );
            checkBox26.TabIndex = 32;
            checkBox26.Tag = "3";
            checkBox26.Text = "3";
            checkBox26.TextAlign = ContentAlignment.MiddleCenter;
            checkBox26.UseVisualStyleBackColor = true;
            checkBox26.CheckedChanged += new EventHandler( CheckChanged );
            //
            // checkBox27
            //
            checkBox27.Appearance = Appearance.Button;
            checkBox27.Dock = DockStyle.Fill;
            checkBox27.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox27.ForeColor = Color.Black;
            checkBox27.Location = new Point( 207, 167 );
            checkBox27.Name = "checkBox27";
            checkBox27.Size = new Size( 42, 35 );
            checkBox27.TabIndex = 33;
            checkBox27.Tag = "4";
            checkBox27.Text = "4";
            checkBox27.TextAlign = ContentAlignment.MiddleCenter;
            checkBox27.UseVisualStyleBackColor = true;
            checkBox27.CheckedChanged += new EventHandler( CheckChanged );
            //
            // checkBox5
            //
            checkBox5.Appearance = Appearance.Button;
            checkBox5.Dock = DockStyle.Fill;
            checkBox5.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox5.ForeColor = Color.Black;
            checkBox5.Location = new Point( 159, 126 );
            checkBox5.Name = "checkBox5";
            checkBox5.Size = new Size( 42, 35 );
            checkBox5.TabIndex = 11;
            checkBox5.Tag = "3";
            checkBox5.Text = "3";
            checkBox5.TextAlign = ContentAlignment.MiddleCenter;
            checkBox5.UseVisualStyleBackColor = true;
            checkBox5.CheckedChanged += new EventHandler( CheckChanged );
            //
            // checkBox24
            //
            checkBox24.Appearance = Appearance.Button;
            checkBox24.Dock = DockStyle.Fill;
            checkBox24.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox24.ForeColor = Color.Black;
            checkBox24.Location = new Point( 111, 85 );
            checkBox24.Name = "checkBox24";
            checkBox24.Size = new Size( 42, 35 );
            checkBox24.TabIndex = 30;
            checkBox24.Tag = "2";
            checkBox24.Text = "2";
            checkBox24.TextAlign = ContentAlignment.MiddleCenter;
            checkBox24.UseVisualStyleBackColor = true;
            checkBox24.CheckedChanged += new EventHandler( CheckChanged );
            //
            // checkBox21
            //
            checkBox21.Appearance = Appearance.Button;
            checkBox21.Dock = DockStyle.Fill;
            checkBox21.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox21.ForeColor = Color.Black;
            checkBox21.Location = new Point( 255, 249 );
            checkBox21.Name = "checkBox21";
            checkBox21.Size = new Size( 42, 35 );
            checkBox21.TabIndex = 27;
            checkBox21.Tag = "5";
            checkBox21.Text = "5";
            checkBox21.TextAlign = ContentAlignment.MiddleCenter;
            checkBox21.UseVisualStyleBackColor = true;
            checkBox21.CheckedChanged += new EventHandler( CheckChanged );
            //
            // checkBox14
            //
            checkBox14.Appearance = Appearance.Button;
            checkBox14.Dock = DockStyle.Fill;
            checkBox14.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox14.ForeColor = Color.Black;
            checkBox14.Location = new Point( 351, 290 );
            checkBox14.Name = "checkBox14";
            checkBox14.Size = new Size( 42, 35 );
            checkBox14.TabIndex = 20;
            checkBox14.Tag = "7";
            checkBox14.Text = "7";
            checkBox14.TextAlign = ContentAlignment.MiddleCenter;
            checkBox14.UseVisualStyleBackColor = true;
            checkBox14.CheckedChanged += new EventHandler( CheckChanged );
            //
            // checkBox20
            //
            checkBox20.Appearance = Appearance.Button;
            checkBox20.Dock = DockStyle.Fill;
            checkBox20.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox20.ForeColor = Color.Black;
            checkBox20.Location = new Point( 303, 249 );
            checkBox20.Name = "checkBox20";
            checkBox20.Size = new Size( 42, 35 );
            checkBox20.TabIndex = 26;
            checkBox20.Tag = "6";
            checkBox20.Text = "6";
            checkBox20.TextAlign = ContentAlignment.MiddleCenter;
            checkBox20.UseVisualStyleBackColor = true;
            checkBox20.CheckedChanged += new EventHandler( CheckChanged );
            //
            // checkBox22
            //
            checkBox22.Appearance = Appearance.Button;
            checkBox22.Dock = DockStyle.Fill;
            checkBox22.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox22.ForeColor = Color.Black;
            checkBox22.Location = new Point( 399, 331 );
            checkBox22.Name = "checkBox22";
            checkBox22.Size = new Size( 46, 39 );
            checkBox22.TabIndex = 28;
            checkBox22.Tag = "8";
            checkBox22.Text = "8";
            checkBox22.TextAlign = ContentAlignment.MiddleCenter;
            checkBox22.UseVisualStyleBackColor = true;
            checkBox22.CheckedChanged += new EventHandler( CheckChanged );
            //
            // checkBox23
            //
            checkBox23.Appearance = Appearance.Button;
            checkBox23.Dock = DockStyle.Fill;
            checkBox23.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox23.ForeColor = Color.Black;
            checkBox23.Location = new Point( 351, 331 );
            checkBox23.Name = "checkBox23";
            checkBox23.Size = new Size( 42, 39 );
            checkBox23.TabIndex = 29;
            checkBox23.Tag = "7";
            checkBox23.Text = "7";
            checkBox23.TextAlign = ContentAlignment.MiddleCenter;
            checkBox23.UseVisualStyleBackColor = true;
            checkBox23.CheckedChanged += new EventHandler( CheckChanged );
            //
            // btn_ok
            //
            btn_ok.Location = new Point( 387, 462 );
            btn_ok.Name = "btn_ok";
            btn_ok.OuterBorderColor = Color.FromArgb( 80, 80, 80 );
            btn_ok.Size = new Size( 75, 23 );
            btn_ok.TabIndex = 1;
            btn_ok.Text = "Done";
            btn_ok.Click += new EventHandler( btn_ok_Click );
            //
            // tabControl
            //
            tabControl.Controls.Add( output_link );
            tabControl.Controls.Add( tabPage2 );
            tabControl.HotTrack = true;
            tabControl.Location = new Point( 5, 5 );
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size( 479, 453 );
            tabControl.TabIndex = 2;
            //
            // output_link
            //
            output_link.BackColor = Color.FromArgb( 40, 40, 40 );
            output_link.Controls.Add( panel1 );
            output_link.Location = new Point( 4, 22 );
            output_link.Name = "output_link";
            output_link.Padding = new Padding( 3 );
            output_link.Size = new Size( 471, 427 );
            output_link.TabIndex = 0;
            output_link.Text = "Outputs";
            //
            // tabPage2
            //
            tabPage2.BackColor = Color.FromArgb( 80, 80, 80 );
            tabPage2.Controls.Add( glassButton1 );
            tabPage2.Controls.Add( input_table );
            tabPage2.Location = new Point( 4, 22 );
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding( 3 );
            tabPage2.Size = new Size( 471, 427 );
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Inputs";
            //
            // glassButton1
            //
            glassButton1.Location = new Point( 378, 398 );
            glassButton1.Name = "glassButton1";
            glassButton1.OuterBorderColor = Color.FromArgb( 80, 80, 80 );
            glassButton1.Size = new Size( 75, 23 );
            glassButton1.TabIndex = 3;
            glassButton1.Text = "Reset";
            glassButton1.Click += new EventHandler( glassButton1_Click );
            //
            // input_table
            //
            input_table.ColumnCount = 9;
            input_table.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 60F ) );
            input_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            input_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            input_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            input_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            input_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            input_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            input_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            input_table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 12.5F ) );
            input_table.Controls.Add( label19, 0, 8 );
            input_table.Controls.Add( checkBox3, 1, 1 );
            input_table.Controls.Add( label11, 0, 1 );
            input_table.Controls.Add( label12, 0, 2 );
            input_table.Controls.Add( label13, 0, 3 );
            input_table.Controls.Add( label14, 0, 4 );
            input_table.Controls.Add( label15, 0, 5 );
            input_table.Controls.Add( label16, 0, 6 );
            input_table.Controls.Add( label17, 0, 7 );
            input_table.Controls.Add( checkBox15, 5, 5 );
            input_table.Controls.Add( checkBox16, 1, 2 );
            input_table.Controls.Add( checkBox44, 3, 4 );
            input_table.Controls.Add( checkBox45, 4, 4 );
            input_table.Controls.Add( checkBox46, 3, 3 );
            input_table.Controls.Add( checkBox47, 2, 2 );
            input_table.Controls.Add( checkBox56, 5, 6 );
            input_table.Controls.Add( checkBox63, 7, 7 );
            input_table.Controls.Add( checkBox64, 6, 6 );
            input_table.Controls.Add( checkBox65, 8, 8 );
            input_table.Controls.Add( checkBox66, 7, 8 );
            input_table.Controls.Add( pictureBox2, 0, 0 );
            input_table.Controls.Add( label18, 1, 0 );
            input_table.Controls.Add( label20, 2, 0 );
            input_table.Controls.Add( label27, 3, 0 );
            input_table.Controls.Add( label28, 4, 0 );
            input_table.Controls.Add( label29, 5, 0 );
            input_table.Controls.Add( label30, 6, 0 );
            input_table.Controls.Add( label31, 7, 0 );
            input_table.Controls.Add( label32, 8, 0 );
            input_table.Location = new Point( 8, 14 );
            input_table.Name = "input_table";
            input_table.RowCount = 9;
            input_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            input_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            input_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            input_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            input_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            input_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            input_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            input_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            input_table.RowStyles.Add( new RowStyle( SizeType.Percent, 11.11111F ) );
            input_table.Size = new Size( 448, 373 );
            input_table.TabIndex = 1;
            //
            // checkBox3
            //
            checkBox3.Appearance = Appearance.Button;
            checkBox3.Checked = true;
            checkBox3.CheckState = CheckState.Checked;
            checkBox3.Dock = DockStyle.Fill;
            checkBox3.Enabled = false;
            checkBox3.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox3.ForeColor = Color.Black;
            checkBox3.Location = new Point( 63, 44 );
            checkBox3.Name = "checkBox3";
            checkBox3.Size = new Size( 42, 35 );
            checkBox3.TabIndex = 1;
            checkBox3.Tag = "1";
            checkBox3.Text = "1";
            checkBox3.TextAlign = ContentAlignment.MiddleCenter;
            checkBox3.UseVisualStyleBackColor = true;
            checkBox3.CheckedChanged += new EventHandler( InputCheckChanged );
            //
            // label11
            //
            label11.Dock = DockStyle.Fill;
            label11.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label11.Location = new Point( 3, 41 );
            label11.Name = "label11";
            label11.Size = new Size( 54, 41 );
            label11.TabIndex = 1;
            label11.Text = "1";
            label11.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label12
            //
            label12.Dock = DockStyle.Fill;
            label12.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label12.Location = new Point( 3, 82 );
            label12.Name = "label12";
            label12.Size = new Size( 54, 41 );
            label12.TabIndex = 2;
            label12.Text = "2";
            label12.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label13
            //
            label13.Dock = DockStyle.Fill;
            label13.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label13.Location = new Point( 3, 123 );
            label13.Name = "label13";
            label13.Size = new Size( 54, 41 );
            label13.TabIndex = 3;
            label13.Text = "3";
            label13.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label14
            //
            label14.Dock = DockStyle.Fill;
            label14.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label14.Location = new Point( 3, 164 );
            label14.Name = "label14";
            label14.Size = new Size( 54, 41 );
            label14.TabIndex = 0;
            label14.Text = "4";
            label14.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label15
            //
            label15.Dock = DockStyle.Fill;
            label15.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label15.Location = new Point( 3, 205 );
            label15.Name = "label15";
            label15.Size = new Size( 54, 41 );
            label15.TabIndex = 4;
            label15.Text = "5";
            label15.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label16
            //
            label16.Dock = DockStyle.Fill;
            label16.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label16.Location = new Point( 3, 246 );
            label16.Name = "label16";
            label16.Size = new Size( 54, 41 );
            label16.TabIndex = 5;
            label16.Text = "6";
            label16.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label17
            //
            label17.Dock = DockStyle.Fill;
            label17.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label17.Location = new Point( 3, 287 );
            label17.Name = "label17";
            label17.Size = new Size( 54, 41 );
            label17.TabIndex = 6;
            label17.Text = "7";
            label17.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label18
            //
            label18.Dock = DockStyle.Fill;
            label18.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label18.Location = new Point( 63, 0 );
            label18.Name = "label18";
            label18.Size = new Size( 42, 41 );
            label18.TabIndex = 7;
            label18.Text = "1";
            label18.TextAlign = ContentAlignment.MiddleCenter;
            //
            // checkBox15
            //
            checkBox15.Appearance = Appearance.Button;
            checkBox15.Dock = DockStyle.Fill;
            checkBox15.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox15.ForeColor = Color.Black;
            checkBox15.Location = new Point( 255, 208 );
            checkBox15.Name = "checkBox15";
            checkBox15.Size = new Size( 42, 35 );
            checkBox15.TabIndex = 43;
            checkBox15.Tag = "5";
            checkBox15.Text = "5";
            checkBox15.TextAlign = ContentAlignment.MiddleCenter;
            checkBox15.UseVisualStyleBackColor = true;
            checkBox15.CheckedChanged += new EventHandler( InputCheckChanged );
            //
            // checkBox16
            //
            checkBox16.Appearance = Appearance.Button;
            checkBox16.Dock = DockStyle.Fill;
            checkBox16.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox16.ForeColor = Color.Black;
            checkBox16.Location = new Point( 63, 85 );
            checkBox16.Name = "checkBox16";
            checkBox16.Size = new Size( 42, 35 );
            checkBox16.TabIndex = 8;
            checkBox16.Tag = "1";
            checkBox16.Text = "1";
            checkBox16.TextAlign = ContentAlignment.MiddleCenter;
            checkBox16.UseVisualStyleBackColor = true;
            checkBox16.CheckedChanged += new EventHandler( InputCheckChanged );
            //
            // checkBox44
            //
            checkBox44.Appearance = Appearance.Button;
            checkBox44.Dock = DockStyle.Fill;
            checkBox44.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox44.ForeColor = Color.Black;
            checkBox44.Location = new Point( 159, 167 );
            checkBox44.Name = "checkBox44";
            checkBox44.Size = new Size( 42, 35 );
            checkBox44.TabIndex = 32;
            checkBox44.Tag = "3";
            checkBox44.Text = "3";
            checkBox44.TextAlign = ContentAlignment.MiddleCenter;
            checkBox44.UseVisualStyleBackColor = true;
            checkBox44.CheckedChanged += new EventHandler( InputCheckChanged );
            //
            // checkBox45
            //
            checkBox45.Appearance = Appearance.Button;
            checkBox45.Dock = DockStyle.Fill;
            checkBox45.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox45.ForeColor = Color.Black;
            checkBox45.Location = new Point( 207, 167 );
            checkBox45.Name = "checkBox45";
            checkBox45.Size = new Size( 42, 35 );
            checkBox45.TabIndex = 33;
            checkBox45.Tag = "4";
            checkBox45.Text = "4";
            checkBox45.TextAlign = ContentAlignment.MiddleCenter;
            checkBox45.UseVisualStyleBackColor = true;
            checkBox45.CheckedChanged += new EventHandler( InputCheckChanged );
            //
            // checkBox46
            //
            checkBox46.Appearance = Appearance.Button;
            checkBox46.Dock = DockStyle.Fill;
            checkBox46.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox46.ForeColor = Color.Black;
            checkBox46.Location = new Point( 159, 126 );
            checkBox46.Name = "checkBox46";
            checkBox46.Size = new Size( 42, 35 );
            checkBox46.TabIndex = 11;
            checkBox46.Tag = "3";
            checkBox46.Text = "3";
            checkBox46.TextAlign = ContentAlignment.MiddleCenter;
            checkBox46.UseVisualStyleBackColor = true;
            checkBox46.CheckedChanged += new EventHandler( InputCheckChanged );
            //
            // checkBox47
            //
            checkBox47.Appearance = Appearance.Button;
            checkBox47.Dock = DockStyle.Fill;
            checkBox47.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox47.ForeColor = Color.Black;
            checkBox47.Location = new Point( 111, 85 );
            checkBox47.Name = "checkBox47";
            checkBox47.Size = new Size( 42, 35 );
            checkBox47.TabIndex = 30;
            checkBox47.Tag = "2";
            checkBox47.Text = "2";
            checkBox47.TextAlign = ContentAlignment.MiddleCenter;
            checkBox47.UseVisualStyleBackColor = true;
            checkBox47.CheckedChanged += new EventHandler( InputCheckChanged );
            //
            // checkBox56
            //
            checkBox56.Appearance = Appearance.Button;
            checkBox56.Dock = DockStyle.Fill;
            checkBox56.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox56.ForeColor = Color.Black;
            checkBox56.Location = new Point( 255, 249 );
            checkBox56.Name = "checkBox56";
            checkBox56.Size = new Size( 42, 35 );
            checkBox56.TabIndex = 27;
            checkBox56.Tag = "5";
            checkBox56.Text = "5";
            checkBox56.TextAlign = ContentAlignment.MiddleCenter;
            checkBox56.UseVisualStyleBackColor = true;
            checkBox56.CheckedChanged += new EventHandler( InputCheckChanged );
            //
            // checkBox63
            //
            checkBox63.Appearance = Appearance.Button;
            checkBox63.Dock = DockStyle.Fill;
            checkBox63.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox63.ForeColor = Color.Black;
            checkBox63.Location = new Point( 351, 290 );
            checkBox63.Name = "checkBox63";
            checkBox63.Size = new Size( 42, 35 );
            checkBox63.TabIndex = 20;
            checkBox63.Tag = "7";
            checkBox63.Text = "7";
            checkBox63.TextAlign = ContentAlignment.MiddleCenter;
            checkBox63.UseVisualStyleBackColor = true;
            checkBox63.CheckedChanged += new EventHandler( InputCheckChanged );
            //
            // checkBox64
            //
            checkBox64.Appearance = Appearance.Button;
            checkBox64.Dock = DockStyle.Fill;
            checkBox64.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox64.ForeColor = Color.Black;
            checkBox64.Location = new Point( 303, 249 );
            checkBox64.Name = "checkBox64";
            checkBox64.Size = new Size( 42, 35 );
            checkBox64.TabIndex = 26;
            checkBox64.Tag = "6";
            checkBox64.Text = "6";
            checkBox64.TextAlign = ContentAlignment.MiddleCenter;
            checkBox64.UseVisualStyleBackColor = true;
            checkBox64.CheckedChanged += new EventHandler( InputCheckChanged );
            //
            // checkBox65
            //
            checkBox65.Appearance = Appearance.Button;
            checkBox65.Dock = DockStyle.Fill;
            checkBox65.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox65.ForeColor = Color.Black;
            checkBox65.Location = new Point( 399, 331 );
            checkBox65.Name = "checkBox65";
            checkBox65.Size = new Size( 46, 39 );
            checkBox65.TabIndex = 28;
            checkBox65.Tag = "8";
            checkBox65.Text = "8";
            checkBox65.TextAlign = ContentAlignment.MiddleCenter;
            checkBox65.UseVisualStyleBackColor = true;
            checkBox65.CheckedChanged += new EventHandler( InputCheckChanged );
            //
            // checkBox66
            //
            checkBox66.Appearance = Appearance.Button;
            checkBox66.Dock = DockStyle.Fill;
            checkBox66.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            checkBox66.ForeColor = Color.Black;
            checkBox66.Location = new Point( 351, 331 );
            checkBox66.Name = "checkBox66";
            checkBox66.Size = new Size( 42, 39 );
            checkBox66.TabIndex = 29;
            checkBox66.Tag = "7";
            checkBox66.Text = "7";
            checkBox66.TextAlign = ContentAlignment.MiddleCenter;
            checkBox66.UseVisualStyleBackColor = true;
            checkBox66.CheckedChanged += new EventHandler( InputCheckChanged );
            //
            // pictureBox1
            //
            pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBox1.Dock = DockStyle.Fill;
            pictureBox1.Image = (Image)resources.GetObject( "pictureBox1.Image" );
            pictureBox1.Location = new Point( 3, 3 );
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size( 54, 35 );
            pictureBox1.TabIndex = 49;
            pictureBox1.TabStop = false;
            //
            // label9
            //
            label9.Dock = DockStyle.Fill;
            label9.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label9.Location = new Point( 63, 0 );
            label9.Name = "label9";
            label9.Size = new Size( 42, 41 );
            label9.TabIndex = 50;
            label9.Text = "1";
            label9.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label10
            //
            label10.Dock = DockStyle.Fill;
            label10.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label10.Location = new Point( 111, 0 );
            label10.Name = "label10";
            label10.Size = new Size( 42, 41 );
            label10.TabIndex = 51;
            label10.Text = "2";
            label10.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label21
            //
            label21.Dock = DockStyle.Fill;
            label21.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label21.Location = new Point( 159, 0 );
            label21.Name = "label21";
            label21.Size = new Size( 42, 41 );
            label21.TabIndex = 52;
            label21.Text = "3";
            label21.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label22
            //
            label22.Dock = DockStyle.Fill;
            label22.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label22.Location = new Point( 207, 0 );
            label22.Name = "label22";
            label22.Size = new Size( 42, 41 );
            label22.TabIndex = 53;
            label22.Text = "4";
            label22.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label23
            //
            label23.Dock = DockStyle.Fill;
            label23.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label23.Location = new Point( 255, 0 );
            label23.Name = "label23";
            label23.Size = new Size( 42, 41 );
            label23.TabIndex = 54;
            label23.Text = "5";
            label23.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label24
            //
            label24.Dock = DockStyle.Fill;
            label24.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label24.Location = new Point( 303, 0 );
            label24.Name = "label24";
            label24.Size = new Size( 42, 41 );
            label24.TabIndex = 55;
            label24.Text = "6";
            label24.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label25
            //
            label25.Dock = DockStyle.Fill;
            label25.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label25.Location = new Point( 351, 0 );
            label25.Name = "label25";
            label25.Size = new Size( 42, 41 );
            label25.TabIndex = 56;
            label25.Text = "7";
            label25.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label26
            //
            label26.Dock = DockStyle.Fill;
            label26.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label26.Location = new Point( 399, 0 );
            label26.Name = "label26";
            label26.Size = new Size( 46, 41 );
            label26.TabIndex = 57;
            label26.Text = "8";
            label26.TextAlign = ContentAlignment.MiddleCenter;
            //
            // pictureBox2
            //
            pictureBox2.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBox2.Dock = DockStyle.Fill;
            pictureBox2.Image = (Image)resources.GetObject( "pictureBox2.Image" );
            pictureBox2.Location = new Point( 3, 3 );
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size( 54, 35 );
            pictureBox2.TabIndex = 50;
            pictureBox2.TabStop = false;
            //
            // label19
            //
            label19.Dock = DockStyle.Fill;
            label19.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label19.Location = new Point( 3, 328 );
            label19.Name = "label19";
            label19.Size = new Size( 54, 45 );
            label19.TabIndex = 51;
            label19.Text = "8";
            label19.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label20
            //
            label20.Dock = DockStyle.Fill;
            label20.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label20.Location = new Point( 111, 0 );
            label20.Name = "label20";
            label20.Size = new Size( 42, 41 );
            label20.TabIndex = 52;
            label20.Text = "2";
            label20.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label27
            //
            label27.Dock = DockStyle.Fill;
            label27.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label27.Location = new Point( 159, 0 );
            label27.Name = "label27";
            label27.Size = new Size( 42, 41 );
            label27.TabIndex = 53;
            label27.Text = "3";
            label27.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label28
            //
            label28.Dock = DockStyle.Fill;
            label28.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label28.Location = new Point( 207, 0 );
            label28.Name = "label28";
            label28.Size = new Size( 42, 41 );
            label28.TabIndex = 54;
            label28.Text = "4";
            label28.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label29
            //
            label29.Dock = DockStyle.Fill;
            label29.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label29.Location = new Point( 255, 0 );
            label29.Name = "label29";
            label29.Size = new Size( 42, 41 );
            label29.TabIndex = 55;
            label29.Text = "5";
            label29.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label30
            //
            label30.Dock = DockStyle.Fill;
            label30.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label30.Location = new Point( 303, 0 );
            label30.Name = "label30";
            label30.Size = new Size( 42, 41 );
            label30.TabIndex = 56;
            label30.Text = "6";
            label30.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label31
            //
            label31.Dock = DockStyle.Fill;
            label31.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label31.Location = new Point( 351, 0 );
            label31.Name = "label31";
            label31.Size = new Size( 42, 41 );
            label31.TabIndex = 57;
            label31.Text = "7";
            label31.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label32
            //
            label32.Dock = DockStyle.Fill;
            label32.Font = new Font( "Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0 );
            label32.Location = new Point( 399, 0 );
            label32.Name = "label32";
            label32.Size = new Size( 46, 41 );
            label32.TabIndex = 58;
            label32.Text = "8";
            label32.TextAlign = ContentAlignment.MiddleCenter;
            //
            // FormLink
            //
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb( 80, 80, 80 );
            this.ClientSize = new Size( 492, 490 );
            this.ControlBox = false;
            this.Controls.Add( tabControl );
            this.Controls.Add( btn_ok );
            this.ForeColor = Color.White;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "FormLink";
            this.Text = "FormLink";
            panel1.ResumeLayout( false );
            output_table.ResumeLayout( false );
            tabControl.ResumeLayout( false );
            output_link.ResumeLayout( false );
            tabPage2.ResumeLayout( false );
            input_table.ResumeLayout( false );
            ( (ISupportInitialize)pictureBox1 ).EndInit();
            ( (ISupportInitialize)pictureBox2 ).EndInit();
            this.ResumeLayout( false );
        }

        #endregion

        #region Managedcode

        /// <summary>
        /// Working copy of the output links: the key is a channel from 1 to 8 and the value is its
        /// master, so a value equal to its key means the channel is its own master. Init and the
        /// Done handler index keys 1 to 8 directly, so a missing key throws KeyNotFoundException.
        /// </summary>
        private Dictionary<Int32, Int32> LinkedOutputs = new Dictionary<int, int>();
        /// <summary>
        /// Same scheme as LinkedOutputs, for input channels.
        /// </summary>
        private Dictionary<Int32, Int32> LinkedInputs = new Dictionary<int, int>();

        public FormLink()
        {
            InitializeComponent();
            // Both maps must be filled before Init, which reads every key from 1 to 8.
            ReInitInputs();
            ReInitOutputs();
            Init();
        }

        /// <summary>
        /// Re- Inits Channel-Links for outputs
        /// </summary>
        private void ReInitOutputs()
        {
            // Cleared first so a reset discards edits; without it the Add calls would throw on
            // duplicate keys.
            LinkedOutputs.Clear();
            foreach( Int32 i in Static.Workspace.LinkData.LinkedOutputs.Keys )
            {
                LinkedOutputs.Add( i, Static.Workspace.LinkData.LinkedOutputs[i] );
            }
        }

        private void ReInitInputs()
        {
            LinkedInputs.Clear();
            foreach ( Int32 i in Static.Workspace.LinkData.LinkedInputs.Keys )
            {
                LinkedInputs.Add( i, Static.Workspace.LinkData.LinkedInputs[i] );
            }
        }

        private void Init()
        {
            updating = true;
            output_table.SuspendLayout();
            foreach ( System.Windows.Forms.Control con in output_table.Controls )
            {
                CheckBox b = con as CheckBox;
                if ( b != null && b.Tag != null )
                {
                    // The Tag is the column, the channel this button would make master. A channel
                    // that is itself linked to another master cannot serve as master, so every
                    // button in its column is disabled.
                    Int32 channel = Convert.ToInt16( b.Tag );
                    if( LinkedOutputs[channel] != channel)
                    {
                        b.Enabled = false;
                    }
                    else
                    {
                        b.Enabled = true;
                    }
                }
            }

            // Walks the lower triangle: row i is the channel and ii its candidate master. Cells
            // without a button return null and are skipped.
            for( Int32 i = 1; i <= 8; i++ )
            {
                for( Int32 ii = 1; ii <= i; ii++ )
                {
                    CheckBox cb = output_table.GetControlFromPosition( ii, i ) as CheckBox;
                    if( cb != null )
                    {
                        // At most one cell per row ends checked, the one matching the channel's
                        // master, and it is re-enabled even if the first pass disabled its column.
                        // Example: LinkedOutputs[4] = 3 checks (3,4) and unchecks (4,4), which the
                        // first pass already disabled because channel 4 is not its own master.
                        if( LinkedOutputs[i] == ii )
                        {
                            cb.Checked = cb.Enabled = true;
                        }
                        else
                        {
                            cb.Checked = false;
                        }
                    }
                }
            }
            output_table.ResumeLayout();

            // Same two passes as above, applied to input_table and LinkedInputs.
            input_table.SuspendLayout();
            foreach( System.Windows.Forms.Control con in input_table.Controls )
            {
                CheckBox b = con as CheckBox;
                if( b != null && b.Tag != null )
                {
                    Int32 channel = Convert.ToInt16( b.Tag );
                    if( LinkedInputs[channel] != channel )
                    {
                        b.Enabled = false;

                    }
                    else
                    {
                        b.Enabled = true;
                    }
                }
            }

            for( Int32 i = 1; i <= 8; i++ )
            {
                for( Int32 ii = 1; ii <= i; ii++ )
                {
                    CheckBox cb = input_table.GetControlFromPosition( ii, i ) as CheckBox;
                    if( cb != null )
                    {
                        if( LinkedInputs[i] == ii )
                        {
                            cb.Checked = cb.Enabled = true;
                        }
                        else
                        {
                            cb.Checked = false;
                        }
                    }
                }
            }
            input_table.ResumeLayout();
            updating = false;
        }

        /// <summary>
        /// Done.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            LinkData ld = Static.Workspace.LinkData;
            // Shown before anything changes, with only an OK button, so the user cannot cancel at
            // this point.
            MessageBox.Show("All settings from the master channel will now be set to their respective slave-channels. This can result in sudden changes in level, tone and phase on the slave-channels.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            // UnHook and FreeAllSlaves run before the new maps are assigned, so they act on the
            // previous link state.
            Static.Workspace.UnHook();
            Static.Workspace.LinkData.FreeAllSlaves();

            Static.Workspace.LinkData.LinkedOutputs = LinkedOutputs;
            Static.Workspace.LinkData.LinkedInputs = LinkedInputs;
            // assigning to output and input channels their masters
            for( Int32 i = 1; i < 9; i++ )
            {
                // For each channel i, EnslaveOutput and EnslaveInput are called as (master,
                // channel) when the master is ii. An unlinked channel gets a call with itself,
                // e.g. (5, 5), and a master above i gets no call.
                for( Int32 ii = 1; ii <= i; ii++ )
                {
                    if( LinkedOutputs[i] == ii )
                    {
                        ld.EnslaveOutput( ii, i );
                    }
                    if( LinkedInputs[i] == ii)
                    {
                        ld.EnslaveInput( ii, i );
                    }
                }
            }


            (FormsPool.GetForm<MainForm>( Formnames.MainForm ) ).BindAll();
            // Closes only after the main form's BindAll has run with the new link data installed.
            this.Close();
        }

        /// <summary>
        /// Checkbox for output links changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckChanged(object sender, EventArgs e)
        {
            if( updating == false )
            {
                CheckBox cb = sender as CheckBox;
                Int32 column, row;
                // The grid cell, not the Tag, decides the link: the column is the master and the
                // row the channel.
                column = output_table.GetPositionFromControl( cb ).Column;
                row = output_table.GetPositionFromControl( cb ).Row;

                // Checking links the row to the column, and unchecking sets the channel back to
                // itself. Unchecking a diagonal button therefore writes row = row, and the
                // following Init checks it again. The diagonal can only be cleared by choosing
                // another master.
                if( cb.Checked )
                {
                    LinkedOutputs[row] = column;
                }
                else
                {
                    LinkedOutputs[row] = row;
                }
                // Redraws both grids so buttons are enabled or disabled to match the changed
                // master.
                Init();
            }
        }// eo checkbox checked

        /// <summary>
        /// Checkbox for input links changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputCheckChanged(object sender, EventArgs e)
        {
            if( updating == false )
            {
                CheckBox cb = sender as CheckBox;
                Int32 column, row;
                column = input_table.GetPositionFromControl( cb ).Column;
                row = input_table.GetPositionFromControl( cb ).Row;

                if( cb.Checked )
                {
                    // Mirrors CheckChanged for input_table and LinkedInputs. For example, checking
                    // (1,2) sets LinkedInputs[2] = 1, after which Init disables the buttons tagged
                    // 2.
                    LinkedInputs[row] = column;
                }
                else
                {
                    LinkedInputs[row] = row;
                }
                Init();
            }
        }// eo checkbox checked

        /// <summary>
        /// Reset Button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_reset_outputs_Click(object sender, EventArgs e)
        {
            // Reloads only the output map from the workspace, discarding its edits. Init then
            // redraws both grids, so pending input edits stay.
            ReInitOutputs();
            Init();
        }

        /// <summary>
        /// Reset Button for inputs clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void glassButton1_Click(object sender, EventArgs e)
        {
            // Reloads only the input map from the workspace. Pending output edits survive the
            // redraw.
            ReInitInputs();
            Init();
        }


        #endregion Managedcode

    }
}
