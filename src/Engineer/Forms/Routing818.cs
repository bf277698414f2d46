/*
 * A WinForms control that shows an 8-by-8 routing matrix with editable input and output labels,
 * buttons that jump to channel tabs on the main form, and two checkbox panels whose state lights a
 * summary button. The constructor only lays out controls, so Bind must be called before the grid,
 * checkboxes and labels show project data. Click handlers build tab names from each button's Tag
 * and ask MainForm, looked up in the shared forms pool, to select that tab. PopupClicked shows the
 * same layout in a separate pooled window.
 */
namespace Engineer.Forms 
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Engineer.UIComponents.Base;

	using Engineer.Dock;
	using Engineer.EngControls.Base;

	/// <summary>
	/// Control Tags carry channel numbers. Gain/EQ buttons use 1 to 8, output EQ and X buttons use
	/// 0 to 7, and the checkboxes hold the first number of a bound pair.
	/// </summary>
	public class Routing818 : SecureControl 
	{
		private Glass.GlassButton btn_bcr;
		private Glass.GlassButton btn_eng;
		private Glass.GlassButton eButton1;
		private Glass.GlassButton eButton2;
		private Glass.GlassButton eButton3;
		private Glass.GlassButton eButton4;
		private Glass.GlassButton eButton5;
		private Glass.GlassButton eButton6;
		private Glass.GlassButton eButton7;
		private Glass.GlassButton eButton8;
		private Glass.GlassButton glassButton1;
		private Glass.GlassButton glassButton2;
		private Glass.GlassButton glassButton3;
		private Glass.GlassButton Button4;
		private Glass.GlassButton Button5;
		private Glass.GlassButton Button6;
		private Glass.GlassButton Button7;
		private Glass.GlassButton Button8;
		private Glass.GlassButton GlassButton4;
		private Glass.GlassButton GlassButton5;
		private Glass.GlassButton GlassButton6;
		private Glass.GlassButton GlassButton7;
		private Glass.GlassButton GlassButton8;
		private Glass.GlassButton GlassButton9;
		private Glass.GlassButton GlassButton10;
		
		private Engineer.EngControls.Binding.BindingTextbox tb_in1;
		private Engineer.EngControls.Binding.BindingTextbox tb_out1;
		private Engineer.EngControls.Binding.BindingTextbox tb_out2;
		private Engineer.EngControls.Binding.BindingTextbox tb_out3;
		private Engineer.EngControls.Binding.BindingTextbox tb_out4;
		private Engineer.EngControls.Binding.BindingTextbox tb_out5;
		private Engineer.EngControls.Binding.BindingTextbox tb_out6;
		private Engineer.EngControls.Binding.BindingTextbox tb_out7;
		private Engineer.EngControls.Binding.BindingTextbox tb_out8;
		private Engineer.EngControls.Binding.BindingTextbox tb_in2;
		private Engineer.EngControls.Binding.BindingTextbox tb_in3;
		private Engineer.EngControls.Binding.BindingTextbox tb_in4;
		private Engineer.EngControls.Binding.BindingTextbox tb_in5;
		private Engineer.EngControls.Binding.BindingTextbox tb_in6;
		private Engineer.EngControls.Binding.BindingTextbox tb_in7;
		
		/// <summary>
		/// Its minimum and maximum sizes are both 330 by 496, so auto-sizing cannot resize it.
		/// </summary>
		private Engineer.Routing.VisualMatrix818 grid;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// When any of these is checked, btn_eng turns lime.
		/// </summary>
		private Engineer.EngControls.Base.EngCheckbox chk_in78_eng;
		private Engineer.EngControls.Base.EngCheckbox chk_in56_eng;
		private Engineer.EngControls.Base.EngCheckbox chk_in34_eng;
		private Engineer.EngControls.Base.EngCheckbox chk_in12_eng;
		private System.Windows.Forms.Panel engPanel;
		private System.Windows.Forms.Panel bcrPanel;
		/// <summary>
		/// When any of these, chk_eng_bcr included, is checked, btn_bcr turns lime.
		/// </summary>
		private Engineer.EngControls.Base.BcrCheckbox chk_in78_bcr;
		private Engineer.EngControls.Base.BcrCheckbox chk_in56_bcr;
		private Engineer.EngControls.Base.BcrCheckbox chk_in34_bcr;
		private Engineer.EngControls.Base.BcrCheckbox chk_in12_bcr;
		private Engineer.EngControls.Base.BcrCheckbox chk_eng_bcr;
		private Glass.GlassButton glassButton19;
		private System.Windows.Forms.PictureBox pictureBox1;
		private PopupButton popupButton1;
		private Engineer.EngControls.Binding.BindingTextbox tb_in8;

		public Routing818() 
		{
			InitializeComponent ();
			
			// Replaces the Arrow cursor set during layout with the default cursor.
			chk_in12_eng.Cursor = Cursors.Default;
		}
		
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Routing818));
			this.tb_in1 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_out1 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_out2 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_out3 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_out4 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_out5 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_out6 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_out7 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_out8 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_in2 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_in3 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_in4 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_in5 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_in6 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_in7 = new Engineer.EngControls.Binding.BindingTextbox();
			this.tb_in8 = new Engineer.EngControls.Binding.BindingTextbox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.glassButton19 = new Glass.GlassButton();
			this.GlassButton9 = new Glass.GlassButton();
			this.GlassButton10 = new Glass.GlassButton();
			this.GlassButton6 = new Glass.GlassButton();
			this.GlassButton7 = new Glass.GlassButton();
			this.GlassButton5 = new Glass.GlassButton();
			this.GlassButton8 = new Glass.GlassButton();
			this.GlassButton4 = new Glass.GlassButton();
			this.engPanel = new System.Windows.Forms.Panel();
			this.chk_in78_eng = new Engineer.EngControls.Base.EngCheckbox();
			this.chk_in56_eng = new Engineer.EngControls.Base.EngCheckbox();
			this.chk_in34_eng = new Engineer.EngControls.Base.EngCheckbox();
			this.chk_in12_eng = new Engineer.EngControls.Base.EngCheckbox();
			this.btn_eng = new Glass.GlassButton();
			this.bcrPanel = new System.Windows.Forms.Panel();
			this.chk_eng_bcr = new Engineer.EngControls.Base.BcrCheckbox();
			this.chk_in78_bcr = new Engineer.EngControls.Base.BcrCheckbox();
			this.chk_in56_bcr = new Engineer.EngControls.Base.BcrCheckbox();
			this.chk_in12_bcr = new Engineer.EngControls.Base.BcrCheckbox();
			this.chk_in34_bcr = new Engineer.EngControls.Base.BcrCheckbox();
			this.btn_bcr = new Glass.GlassButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.grid = new Engineer.Routing.VisualMatrix818();
			this.glassButton1 = new Glass.GlassButton();
			this.glassButton2 = new Glass.GlassButton();
			this.glassButton3 = new Glass.GlassButton();
			this.Button4 = new Glass.GlassButton();
			this.Button5 = new Glass.GlassButton();
			this.Button6 = new Glass.GlassButton();
			this.Button7 = new Glass.GlassButton();
			this.Button8 = new Glass.GlassButton();
			this.eButton8 = new Glass.GlassButton();
			this.eButton7 = new Glass.GlassButton();
			this.eButton6 = new Glass.GlassButton();
			this.eButton5 = new Glass.GlassButton();
			this.eButton4 = new Glass.GlassButton();
			this.eButton3 = new Glass.GlassButton();
			this.eButton2 = new Glass.GlassButton();
			this.eButton1 = new Glass.GlassButton();
			this.popupButton1 = new PopupButton();
			this.panel2.SuspendLayout();
			this.engPanel.SuspendLayout();
			this.bcrPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// tb_in1
			// 
			this.tb_in1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_in1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_in1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_in1.ForeColor = System.Drawing.Color.White;
			this.tb_in1.Location = new System.Drawing.Point(8, 12);
			this.tb_in1.MaxLength = 12;
			this.tb_in1.Multiline = true;
			this.tb_in1.Name = "tb_in1";
			this.tb_in1.Size = new System.Drawing.Size(57, 35);
			this.tb_in1.TabIndex = 1;
			this.tb_in1.Tag = "1";
			this.tb_in1.Text = "Input 1";
			this.tb_in1.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_out1
			// 
			this.tb_out1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_out1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_out1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_out1.ForeColor = System.Drawing.Color.White;
			this.tb_out1.Location = new System.Drawing.Point(340, 597);
			this.tb_out1.MaxLength = 12;
			this.tb_out1.Multiline = true;
			this.tb_out1.Name = "tb_out1";
			this.tb_out1.Size = new System.Drawing.Size(35, 68);
			this.tb_out1.TabIndex = 9;
			this.tb_out1.Tag = "1";
			this.tb_out1.Text = "Output 1";
			this.tb_out1.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_out2
			// 
			this.tb_out2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_out2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_out2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_out2.ForeColor = System.Drawing.Color.White;
			this.tb_out2.Location = new System.Drawing.Point(381, 597);
			this.tb_out2.MaxLength = 12;
			this.tb_out2.Multiline = true;
			this.tb_out2.Name = "tb_out2";
			this.tb_out2.Size = new System.Drawing.Size(35, 68);
			this.tb_out2.TabIndex = 10;
			this.tb_out2.Tag = "2";
			this.tb_out2.Text = "Output 2";
			this.tb_out2.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_out3
			// 
			this.tb_out3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_out3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_out3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_out3.ForeColor = System.Drawing.Color.White;
			this.tb_out3.Location = new System.Drawing.Point(422, 597);
			this.tb_out3.MaxLength = 12;
			this.tb_out3.Multiline = true;
			this.tb_out3.Name = "tb_out3";
			this.tb_out3.Size = new System.Drawing.Size(35, 68);
			this.tb_out3.TabIndex = 11;
			this.tb_out3.Tag = "3";
			this.tb_out3.Text = "Output 3";
			this.tb_out3.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_out4
			// 
			this.tb_out4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_out4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_out4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_out4.ForeColor = System.Drawing.Color.White;
			this.tb_out4.Location = new System.Drawing.Point(463, 597);
			this.tb_out4.MaxLength = 12;
			this.tb_out4.Multiline = true;
			this.tb_out4.Name = "tb_out4";
			this.tb_out4.Size = new System.Drawing.Size(35, 68);
			this.tb_out4.TabIndex = 12;
			this.tb_out4.Tag = "4";
			this.tb_out4.Text = "Output 4";
			this.tb_out4.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_out5
			// 
			this.tb_out5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_out5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_out5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_out5.ForeColor = System.Drawing.Color.White;
			this.tb_out5.Location = new System.Drawing.Point(504, 597);
			this.tb_out5.MaxLength = 12;
			this.tb_out5.Multiline = true;
			this.tb_out5.Name = "tb_out5";
			this.tb_out5.Size = new System.Drawing.Size(35, 68);
			this.tb_out5.TabIndex = 13;
			this.tb_out5.Tag = "5";
			this.tb_out5.Text = "Output 5";
			this.tb_out5.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_out6
			// 
			this.tb_out6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_out6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_out6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_out6.ForeColor = System.Drawing.Color.White;
			this.tb_out6.Location = new System.Drawing.Point(545, 597);
			this.tb_out6.MaxLength = 12;
			this.tb_out6.Multiline = true;
			this.tb_out6.Name = "tb_out6";
			this.tb_out6.Size = new System.Drawing.Size(35, 68);
			this.tb_out6.TabIndex = 14;
			this.tb_out6.Tag = "6";
			this.tb_out6.Text = "Output 6";
			this.tb_out6.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_out7
			// 
			this.tb_out7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_out7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_out7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_out7.ForeColor = System.Drawing.Color.White;
			this.tb_out7.Location = new System.Drawing.Point(586, 597);
			this.tb_out7.MaxLength = 12;
			this.tb_out7.Multiline = true;
			this.tb_out7.Name = "tb_out7";
			this.tb_out7.Size = new System.Drawing.Size(35, 68);
			this.tb_out7.TabIndex = 15;
			this.tb_out7.Tag = "7";
			this.tb_out7.Text = "Output 7";
			this.tb_out7.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_out8
			// 
			this.tb_out8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_out8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_out8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_out8.ForeColor = System.Drawing.Color.White;
			this.tb_out8.Location = new System.Drawing.Point(627, 597);
			this.tb_out8.MaxLength = 12;
			this.tb_out8.Multiline = true;
			this.tb_out8.Name = "tb_out8";
			this.tb_out8.Size = new System.Drawing.Size(35, 68);
			this.tb_out8.TabIndex = 16;
			this.tb_out8.Tag = "8";
			this.tb_out8.Text = "Output 8";
			this.tb_out8.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_in2
			// 
			this.tb_in2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_in2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_in2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_in2.ForeColor = System.Drawing.Color.White;
			this.tb_in2.Location = new System.Drawing.Point(8, 54);
			this.tb_in2.MaxLength = 12;
			this.tb_in2.Multiline = true;
			this.tb_in2.Name = "tb_in2";
			this.tb_in2.Size = new System.Drawing.Size(57, 35);
			this.tb_in2.TabIndex = 2;
			this.tb_in2.Tag = "2";
			this.tb_in2.Text = "Input 2";
			this.tb_in2.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_in3
			// 
			this.tb_in3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_in3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_in3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_in3.ForeColor = System.Drawing.Color.White;
			this.tb_in3.Location = new System.Drawing.Point(8, 96);
			this.tb_in3.MaxLength = 12;
			this.tb_in3.Multiline = true;
			this.tb_in3.Name = "tb_in3";
			this.tb_in3.Size = new System.Drawing.Size(57, 35);
			this.tb_in3.TabIndex = 3;
			this.tb_in3.Tag = "3";
			this.tb_in3.Text = "Input 3";
			this.tb_in3.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_in4
			// 
			this.tb_in4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_in4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_in4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_in4.ForeColor = System.Drawing.Color.White;
			this.tb_in4.Location = new System.Drawing.Point(8, 138);
			this.tb_in4.MaxLength = 12;
			this.tb_in4.Multiline = true;
			this.tb_in4.Name = "tb_in4";
			this.tb_in4.Size = new System.Drawing.Size(57, 35);
			this.tb_in4.TabIndex = 4;
			this.tb_in4.Tag = "4";
			this.tb_in4.Text = "Input 4";
			this.tb_in4.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_in5
			// 
			this.tb_in5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_in5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_in5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_in5.ForeColor = System.Drawing.Color.White;
			this.tb_in5.Location = new System.Drawing.Point(8, 180);
			this.tb_in5.MaxLength = 12;
			this.tb_in5.Multiline = true;
			this.tb_in5.Name = "tb_in5";
			this.tb_in5.Size = new System.Drawing.Size(57, 35);
			this.tb_in5.TabIndex = 5;
			this.tb_in5.Tag = "5";
			this.tb_in5.Text = "Input 5";
			this.tb_in5.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_in6
			// 
			this.tb_in6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_in6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_in6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_in6.ForeColor = System.Drawing.Color.White;
			this.tb_in6.Location = new System.Drawing.Point(8, 222);
			this.tb_in6.MaxLength = 12;
			this.tb_in6.Multiline = true;
			this.tb_in6.Name = "tb_in6";
			this.tb_in6.Size = new System.Drawing.Size(57, 35);
			this.tb_in6.TabIndex = 6;
			this.tb_in6.Tag = "6";
			this.tb_in6.Text = "Input 6";
			this.tb_in6.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_in7
			// 
			this.tb_in7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_in7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_in7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_in7.ForeColor = System.Drawing.Color.White;
			this.tb_in7.Location = new System.Drawing.Point(8, 264);
			this.tb_in7.MaxLength = 12;
			this.tb_in7.Multiline = true;
			this.tb_in7.Name = "tb_in7";
			this.tb_in7.Size = new System.Drawing.Size(57, 35);
			this.tb_in7.TabIndex = 7;
			this.tb_in7.Tag = "7";
			this.tb_in7.Text = "Input 7";
			this.tb_in7.TextAlign = HorizontalAlignment.Center;
			// 
			// tb_in8
			// 
			this.tb_in8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
			this.tb_in8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_in8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tb_in8.ForeColor = System.Drawing.Color.White;
			this.tb_in8.Location = new System.Drawing.Point(8, 306);
			this.tb_in8.MaxLength = 12;
			this.tb_in8.Multiline = true;
			this.tb_in8.Name = "tb_in8";
			this.tb_in8.Size = new System.Drawing.Size(57, 35);
			this.tb_in8.TabIndex = 8;
			this.tb_in8.Tag = "8";
			this.tb_in8.Text = "Input 8";
			this.tb_in8.TextAlign = HorizontalAlignment.Center;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.panel1.Location = new System.Drawing.Point(335, 510);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(328, 82);
			this.panel1.TabIndex = 63;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.panel2.Controls.Add(this.glassButton19);
			this.panel2.Controls.Add(this.GlassButton9);
			this.panel2.Controls.Add(this.GlassButton10);
			this.panel2.Controls.Add(this.GlassButton6);
			this.panel2.Controls.Add(this.GlassButton7);
			this.panel2.Controls.Add(this.GlassButton5);
			this.panel2.Controls.Add(this.GlassButton8);
			this.panel2.Controls.Add(this.GlassButton4);
			this.panel2.Location = new System.Drawing.Point(70, 10);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(84, 335);
			this.panel2.TabIndex = 64;
			// 
			// glassButton19
			// 
			this.glassButton19.AllowDrop = true;
			this.glassButton19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.glassButton19.GlowColor = System.Drawing.Color.White;
			this.glassButton19.Location = new System.Drawing.Point(2, 2);
			this.glassButton19.Name = "glassButton19";
			this.glassButton19.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.glassButton19.Size = new System.Drawing.Size(78, 35);
			this.glassButton19.TabIndex = 67;
			this.glassButton19.Tag = "1";
			this.glassButton19.Text = "Gain/EQ";
			this.glassButton19.Click += new System.EventHandler(this.inputControlClicked);
			// 
			// GlassButton9
			// 
			this.GlassButton9.AllowDrop = true;
			this.GlassButton9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.GlassButton9.GlowColor = System.Drawing.Color.White;
			this.GlassButton9.Location = new System.Drawing.Point(2, 296);
			this.GlassButton9.Name = "GlassButton9";
			this.GlassButton9.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.GlassButton9.Size = new System.Drawing.Size(78, 35);
			this.GlassButton9.TabIndex = 31;
			this.GlassButton9.Tag = "8";
			this.GlassButton9.Text = "Gain/EQ";
			this.GlassButton9.Click += new System.EventHandler(this.inputControlClicked);
			// 
			// GlassButton10
			// 
			this.GlassButton10.AllowDrop = true;
			this.GlassButton10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.GlassButton10.GlowColor = System.Drawing.Color.White;
			this.GlassButton10.Location = new System.Drawing.Point(2, 254);
			this.GlassButton10.Name = "GlassButton10";
			this.GlassButton10.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.GlassButton10.Size = new System.Drawing.Size(78, 35);
			this.GlassButton10.TabIndex = 30;
			this.GlassButton10.Tag = "7";
			this.GlassButton10.Text = "Gain/EQ";
			this.GlassButton10.Click += new System.EventHandler(this.inputControlClicked);
			// 
			// GlassButton6
			// 
			this.GlassButton6.AllowDrop = true;
			this.GlassButton6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.GlassButton6.GlowColor = System.Drawing.Color.White;
			this.GlassButton6.Location = new System.Drawing.Point(2, 86);
			this.GlassButton6.Name = "GlassButton6";
			this.GlassButton6.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.GlassButton6.Size = new System.Drawing.Size(78, 35);
			this.GlassButton6.TabIndex = 26;
			this.GlassButton6.Tag = "3";
			this.GlassButton6.Text = "Gain/EQ";
			this.GlassButton6.Click += new System.EventHandler(this.inputControlClicked);
			// 
			// GlassButton7
			// 
			this.GlassButton7.AllowDrop = true;
			this.GlassButton7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.GlassButton7.GlowColor = System.Drawing.Color.White;
			this.GlassButton7.Location = new System.Drawing.Point(1, 211);
			this.GlassButton7.Name = "GlassButton7";
			this.GlassButton7.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.GlassButton7.Size = new System.Drawing.Size(78, 35);
			this.GlassButton7.TabIndex = 29;
			this.GlassButton7.Tag = "6";
			this.GlassButton7.Text = "Gain/EQ";
			this.GlassButton7.Click += new System.EventHandler(this.inputControlClicked);
			// 
			// GlassButton5
			// 
			this.GlassButton5.AllowDrop = true;
			this.GlassButton5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.GlassButton5.GlowColor = System.Drawing.Color.White;
			this.GlassButton5.Location = new System.Drawing.Point(2, 128);
			this.GlassButton5.Name = "GlassButton5";
			this.GlassButton5.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.GlassButton5.Size = new System.Drawing.Size(78, 35);
			this.GlassButton5.TabIndex = 27;
			this.GlassButton5.Tag = "4";
			this.GlassButton5.Text = "Gain/EQ";
			this.GlassButton5.Click += new System.EventHandler(this.inputControlClicked);
			// 
			// GlassButton8
			// 
			this.GlassButton8.AllowDrop = true;
			this.GlassButton8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.GlassButton8.GlowColor = System.Drawing.Color.White;
			this.GlassButton8.Location = new System.Drawing.Point(2, 170);
			this.GlassButton8.Name = "GlassButton8";
			this.GlassButton8.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.GlassButton8.Size = new System.Drawing.Size(78, 35);
			this.GlassButton8.TabIndex = 28;
			this.GlassButton8.Tag = "5";
			this.GlassButton8.Text = "Gain/EQ";
			this.GlassButton8.Click += new System.EventHandler(this.inputControlClicked);
			// 
			// GlassButton4
			// 
			this.GlassButton4.AllowDrop = true;
			this.GlassButton4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.GlassButton4.GlowColor = System.Drawing.Color.White;
			this.GlassButton4.Location = new System.Drawing.Point(2, 44);
			this.GlassButton4.Name = "GlassButton4";
			this.GlassButton4.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.GlassButton4.Size = new System.Drawing.Size(78, 35);
			this.GlassButton4.TabIndex = 25;
			this.GlassButton4.Tag = "2";
			this.GlassButton4.Text = "Gain/EQ";
			this.GlassButton4.Click += new System.EventHandler(this.inputControlClicked);
			// 
			// engPanel
			// 
			this.engPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.engPanel.Controls.Add(this.chk_in78_eng);
			this.engPanel.Controls.Add(this.chk_in56_eng);
			this.engPanel.Controls.Add(this.chk_in34_eng);
			this.engPanel.Controls.Add(this.chk_in12_eng);
			this.engPanel.Controls.Add(this.btn_eng);
			this.engPanel.Location = new System.Drawing.Point(158, 10);
			this.engPanel.Name = "engPanel";
			this.engPanel.Size = new System.Drawing.Size(85, 411);
			this.engPanel.TabIndex = 65;
			// 
			// chk_in78_eng
			// 
			this.chk_in78_eng.Checked = false;
			this.chk_in78_eng.ForeColor = System.Drawing.Color.White;
			this.chk_in78_eng.Location = new System.Drawing.Point(2, 249);
			this.chk_in78_eng.Name = "chk_in78_eng";
			this.chk_in78_eng.Size = new System.Drawing.Size(80, 80);
			this.chk_in78_eng.TabIndex = 3;
			this.chk_in78_eng.Tag = "118";
			this.chk_in78_eng.CheckedChanged += new System.EventHandler(this.checkbox_eng_checkChanged);
			// 
			// chk_in56_eng
			// 
			this.chk_in56_eng.Checked = false;
			this.chk_in56_eng.ForeColor = System.Drawing.Color.White;
			this.chk_in56_eng.Location = new System.Drawing.Point(2, 166);
			this.chk_in56_eng.Name = "chk_in56_eng";
			this.chk_in56_eng.Size = new System.Drawing.Size(80, 80);
			this.chk_in56_eng.TabIndex = 2;
			this.chk_in56_eng.Tag = "116";
			this.chk_in56_eng.CheckedChanged += new System.EventHandler(this.checkbox_eng_checkChanged);
			// 
			// chk_in34_eng
			// 
			this.chk_in34_eng.Checked = false;
			this.chk_in34_eng.ForeColor = System.Drawing.Color.White;
			this.chk_in34_eng.Location = new System.Drawing.Point(2, 83);
			this.chk_in34_eng.Name = "chk_in34_eng";
			this.chk_in34_eng.Size = new System.Drawing.Size(80, 80);
			this.chk_in34_eng.TabIndex = 1;
			this.chk_in34_eng.Tag = "114";
			this.chk_in34_eng.CheckedChanged += new System.EventHandler(this.checkbox_eng_checkChanged);
			// 
			// chk_in12_eng
			// 
			this.chk_in12_eng.Checked = false;
			this.chk_in12_eng.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.chk_in12_eng.ForeColor = System.Drawing.Color.White;
			this.chk_in12_eng.Location = new System.Drawing.Point(2, 0);
			this.chk_in12_eng.Name = "chk_in12_eng";
			this.chk_in12_eng.Size = new System.Drawing.Size(80, 80);
			this.chk_in12_eng.TabIndex = 0;
			this.chk_in12_eng.Tag = "112";
			this.chk_in12_eng.CheckedChanged += new System.EventHandler(this.checkbox_eng_checkChanged);
			// 
			// btn_eng
			// 
			this.btn_eng.AllowDrop = true;
			this.btn_eng.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.btn_eng.GlowColor = System.Drawing.Color.White;
			this.btn_eng.Location = new System.Drawing.Point(2, 332);
			this.btn_eng.Name = "btn_eng";
			this.btn_eng.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.btn_eng.Size = new System.Drawing.Size(80, 80);
			this.btn_eng.TabIndex = 3;
			this.btn_eng.Tag = "";
			this.btn_eng.Text = "Engineer";
			this.btn_eng.Click += new System.EventHandler(this.btn_eng_Click);
			// 
			// bcrPanel
			// 
			this.bcrPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.bcrPanel.Controls.Add(this.chk_eng_bcr);
			this.bcrPanel.Controls.Add(this.chk_in78_bcr);
			this.bcrPanel.Controls.Add(this.chk_in56_bcr);
			this.bcrPanel.Controls.Add(this.chk_in12_bcr);
			this.bcrPanel.Controls.Add(this.chk_in34_bcr);
			this.bcrPanel.Controls.Add(this.btn_bcr);
			this.bcrPanel.Location = new System.Drawing.Point(247, 10);
			this.bcrPanel.Name = "bcrPanel";
			this.bcrPanel.Size = new System.Drawing.Size(85, 494);
			this.bcrPanel.TabIndex = 66;
			// 
			// chk_eng_bcr
			// 
			this.chk_eng_bcr.Checked = false;
			this.chk_eng_bcr.ForeColor = System.Drawing.Color.White;
			this.chk_eng_bcr.Location = new System.Drawing.Point(3, 332);
			this.chk_eng_bcr.Name = "chk_eng_bcr";
			this.chk_eng_bcr.Size = new System.Drawing.Size(80, 80);
			this.chk_eng_bcr.TabIndex = 8;
			this.chk_eng_bcr.Tag = "128";
			this.chk_eng_bcr.CheckedChanged += new System.EventHandler(this.checkbox_bcr_checkChanged);
			// 
			// chk_in78_bcr
			// 
			this.chk_in78_bcr.Checked = false;
			this.chk_in78_bcr.ForeColor = System.Drawing.Color.White;
			this.chk_in78_bcr.Location = new System.Drawing.Point(3, 249);
			this.chk_in78_bcr.Name = "chk_in78_bcr";
			this.chk_in78_bcr.Size = new System.Drawing.Size(80, 80);
			this.chk_in78_bcr.TabIndex = 7;
			this.chk_in78_bcr.Tag = "126";
			this.chk_in78_bcr.CheckedChanged += new System.EventHandler(this.checkbox_bcr_checkChanged);
			// 
			// chk_in56_bcr
			// 
			this.chk_in56_bcr.Checked = false;
			this.chk_in56_bcr.ForeColor = System.Drawing.Color.White;
			this.chk_in56_bcr.Location = new System.Drawing.Point(3, 166);
			this.chk_in56_bcr.Name = "chk_in56_bcr";
			this.chk_in56_bcr.Size = new System.Drawing.Size(80, 80);
			this.chk_in56_bcr.TabIndex = 6;
			this.chk_in56_bcr.Tag = "124";
			this.chk_in56_bcr.CheckedChanged += new System.EventHandler(this.checkbox_bcr_checkChanged);
			// 
			// chk_in12_bcr
			// 
			this.chk_in12_bcr.Checked = false;
			this.chk_in12_bcr.ForeColor = System.Drawing.Color.White;
			this.chk_in12_bcr.Location = new System.Drawing.Point(2, 0);
			this.chk_in12_bcr.Name = "chk_in12_bcr";
			this.chk_in12_bcr.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chk_in12_bcr.Size = new System.Drawing.Size(80, 80);
			this.chk_in12_bcr.TabIndex = 4;
			this.chk_in12_bcr.Tag = "120";
			this.chk_in12_bcr.CheckedChanged += new System.EventHandler(this.checkbox_bcr_checkChanged);
			// 
			// chk_in34_bcr
			// 
			this.chk_in34_bcr.Checked = false;
			this.chk_in34_bcr.ForeColor = System.Drawing.Color.White;
			this.chk_in34_bcr.Location = new System.Drawing.Point(2, 83);
			this.chk_in34_bcr.Name = "chk_in34_bcr";
			this.chk_in34_bcr.Size = new System.Drawing.Size(80, 80);
			this.chk_in34_bcr.TabIndex = 5;
			this.chk_in34_bcr.Tag = "122";
			this.chk_in34_bcr.CheckedChanged += new System.EventHandler(this.checkbox_bcr_checkChanged);
			// 
			// btn_bcr
			// 
			this.btn_bcr.AllowDrop = true;
			this.btn_bcr.Cursor = Cursors.Default;
			this.btn_bcr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.btn_bcr.GlowColor = System.Drawing.Color.White;
			this.btn_bcr.Location = new System.Drawing.Point(3, 415);
			this.btn_bcr.Name = "btn_bcr";
			this.btn_bcr.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.btn_bcr.Size = new System.Drawing.Size(80, 80);
			this.btn_bcr.TabIndex = 1;
			this.btn_bcr.Tag = "";
			this.btn_bcr.Text = "Bass Creator";
			this.btn_bcr.Click += new System.EventHandler(this.btn_bcr_click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 626);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(52, 39);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 67;
			this.pictureBox1.TabStop = false;
			// 
			// grid
			// 
			this.grid.AutoSize = true;
			this.grid.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.grid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
			this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grid.Enabled = false;
			this.grid.Location = new System.Drawing.Point(335, 9);
			this.grid.Margin = new System.Windows.Forms.Padding(0);
			this.grid.MaximumSize = new System.Drawing.Size(330, 496);
			this.grid.MinimumSize = new System.Drawing.Size(330, 496);
			this.grid.Name = "grid";
			this.grid.SecurityLevel = ((byte)(0));
			this.grid.Size = new System.Drawing.Size(330, 496);
			this.grid.TabIndex = 0;
			// 
			// glassButton1
			// 
			this.glassButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.glassButton1.GlowColor = System.Drawing.Color.White;
			this.glassButton1.Location = new System.Drawing.Point(626, 554);
			this.glassButton1.Name = "glassButton1";
			this.glassButton1.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.glassButton1.Size = new System.Drawing.Size(35, 35);
			this.glassButton1.TabIndex = 23;
			this.glassButton1.Tag = "7";
			this.glassButton1.Text = "X";
			this.glassButton1.Click += new System.EventHandler(this.XOverClicked);
			// 
			// glassButton2
			// 
			this.glassButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.glassButton2.GlowColor = System.Drawing.Color.White;
			this.glassButton2.Location = new System.Drawing.Point(585, 554);
			this.glassButton2.Name = "glassButton2";
			this.glassButton2.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.glassButton2.Size = new System.Drawing.Size(35, 35);
			this.glassButton2.TabIndex = 22;
			this.glassButton2.Tag = "6";
			this.glassButton2.Text = "X";
			this.glassButton2.Click += new System.EventHandler(this.XOverClicked);
			// 
			// glassButton3
			// 
			this.glassButton3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.glassButton3.GlowColor = System.Drawing.Color.White;
			this.glassButton3.Location = new System.Drawing.Point(544, 554);
			this.glassButton3.Name = "glassButton3";
			this.glassButton3.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.glassButton3.Size = new System.Drawing.Size(35, 35);
			this.glassButton3.TabIndex = 21;
			this.glassButton3.Tag = "5";
			this.glassButton3.Text = "X";
			this.glassButton3.Click += new System.EventHandler(this.XOverClicked);
			// 
			// Button4
			// 
			this.Button4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Button4.GlowColor = System.Drawing.Color.White;
			this.Button4.Location = new System.Drawing.Point(503, 554);
			this.Button4.Name = "Button4";
			this.Button4.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.Button4.Size = new System.Drawing.Size(35, 35);
			this.Button4.TabIndex = 20;
			this.Button4.Tag = "4";
			this.Button4.Text = "X";
			this.Button4.Click += new System.EventHandler(this.XOverClicked);
			// 
			// Button5
			// 
			this.Button5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Button5.GlowColor = System.Drawing.Color.White;
			this.Button5.Location = new System.Drawing.Point(462, 554);
			this.Button5.Name = "Button5";
			this.Button5.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.Button5.Size = new System.Drawing.Size(35, 35);
			this.Button5.TabIndex = 19;
			this.Button5.Tag = "3";
			this.Button5.Text = "X";
			this.Button5.Click += new System.EventHandler(this.XOverClicked);
			// 
			// Button6
			// 
			this.Button6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Button6.GlowColor = System.Drawing.Color.White;
			this.Button6.Location = new System.Drawing.Point(421, 554);
			this.Button6.Name = "Button6";
			this.Button6.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.Button6.Size = new System.Drawing.Size(35, 35);
			this.Button6.TabIndex = 18;
			this.Button6.Tag = "2";
			this.Button6.Text = "X";
			this.Button6.Click += new System.EventHandler(this.XOverClicked);
			// 
			// Button7
			// 
			this.Button7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Button7.GlowColor = System.Drawing.Color.White;
			this.Button7.Location = new System.Drawing.Point(381, 554);
			this.Button7.Name = "Button7";
			this.Button7.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.Button7.Size = new System.Drawing.Size(35, 35);
			this.Button7.TabIndex = 17;
			this.Button7.Tag = "1";
			this.Button7.Text = "X";
			this.Button7.Click += new System.EventHandler(this.XOverClicked);
			// 
			// Button8
			// 
			this.Button8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Button8.GlowColor = System.Drawing.Color.White;
			this.Button8.Location = new System.Drawing.Point(339, 554);
			this.Button8.Name = "Button8";
			this.Button8.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.Button8.Size = new System.Drawing.Size(35, 35);
			this.Button8.TabIndex = 17;
			this.Button8.Tag = "0";
			this.Button8.Text = "X";
			this.Button8.Click += new System.EventHandler(this.XOverClicked);
			// 
			// eButton8
			// 
			this.eButton8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.eButton8.GlowColor = System.Drawing.Color.White;
			this.eButton8.Location = new System.Drawing.Point(626, 513);
			this.eButton8.Name = "eButton8";
			this.eButton8.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.eButton8.Size = new System.Drawing.Size(35, 35);
			this.eButton8.TabIndex = 15;
			this.eButton8.Tag = "7";
			this.eButton8.Text = "EQ";
			this.eButton8.Click += new System.EventHandler(this.EqClicked);
			// 
			// eButton7
			// 
			this.eButton7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.eButton7.GlowColor = System.Drawing.Color.White;
			this.eButton7.Location = new System.Drawing.Point(585, 513);
			this.eButton7.Name = "eButton7";
			this.eButton7.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.eButton7.Size = new System.Drawing.Size(35, 35);
			this.eButton7.TabIndex = 14;
			this.eButton7.Tag = "6";
			this.eButton7.Text = "EQ";
			this.eButton7.Click += new System.EventHandler(this.EqClicked);
			// 
			// eButton6
			// 
			this.eButton6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.eButton6.GlowColor = System.Drawing.Color.White;
			this.eButton6.Location = new System.Drawing.Point(544, 513);
			this.eButton6.Name = "eButton6";
			this.eButton6.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.eButton6.Size = new System.Drawing.Size(35, 35);
			this.eButton6.TabIndex = 13;
			this.eButton6.Tag = "5";
			this.eButton6.Text = "EQ";
			this.eButton6.Click += new System.EventHandler(this.EqClicked);
			// 
			// eButton5
			// 
			this.eButton5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.eButton5.GlowColor = System.Drawing.Color.White;
			this.eButton5.Location = new System.Drawing.Point(503, 513);
			this.eButton5.Name = "eButton5";
			this.eButton5.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.eButton5.Size = new System.Drawing.Size(35, 35);
			this.eButton5.TabIndex = 12;
			this.eButton5.Tag = "4";
			this.eButton5.Text = "EQ";
			this.eButton5.Click += new System.EventHandler(this.EqClicked);
			// 
			// eButton4
			// 
			this.eButton4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.eButton4.GlowColor = System.Drawing.Color.White;
			this.eButton4.Location = new System.Drawing.Point(462, 513);
			this.eButton4.Name = "eButton4";
			this.eButton4.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.eButton4.Size = new System.Drawing.Size(35, 35);
			this.eButton4.TabIndex = 11;
			this.eButton4.Tag = "3";
			this.eButton4.Text = "EQ";
			this.eButton4.Click += new System.EventHandler(this.EqClicked);
			// 
			// eButton3
			// 
			this.eButton3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.eButton3.GlowColor = System.Drawing.Color.White;
			this.eButton3.Location = new System.Drawing.Point(421, 513);
			this.eButton3.Name = "eButton3";
			this.eButton3.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.eButton3.Size = new System.Drawing.Size(35, 35);
			this.eButton3.TabIndex = 10;
			this.eButton3.Tag = "2";
			this.eButton3.Text = "EQ";
			this.eButton3.Click += new System.EventHandler(this.EqClicked);
			// 
			// eButton2
			// 
			this.eButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.eButton2.GlowColor = System.Drawing.Color.White;
			this.eButton2.Location = new System.Drawing.Point(381, 513);
			this.eButton2.Name = "eButton2";
			this.eButton2.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.eButton2.Size = new System.Drawing.Size(35, 35);
			this.eButton2.TabIndex = 9;
			this.eButton2.Tag = "1";
			this.eButton2.Text = "EQ";
			this.eButton2.Click += new System.EventHandler(this.EqClicked);
			// 
			// eButton1
			// 
			this.eButton1.AllowDrop = true;
			this.eButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.eButton1.GlowColor = System.Drawing.Color.White;
			this.eButton1.Location = new System.Drawing.Point(339, 513);
			this.eButton1.Name = "eButton1";
			this.eButton1.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
			this.eButton1.Size = new System.Drawing.Size(35, 35);
			this.eButton1.TabIndex = 8;
			this.eButton1.Tag = "0";
			this.eButton1.Text = "EQ";
			this.eButton1.Click += new System.EventHandler(this.EqClicked);
			// 
			// popupButton1
			// 
			this.popupButton1.BackColor = System.Drawing.Color.Transparent;
			this.popupButton1.Location = new System.Drawing.Point(668, 9);
			this.popupButton1.Name = "popupButton1";
			this.popupButton1.Size = new System.Drawing.Size(20, 20);
			this.popupButton1.TabIndex = 68;
			this.popupButton1.Click += new System.EventHandler(this.PopupClicked);
			// 
			// Routing818
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
			this.Controls.Add(this.popupButton1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.grid);
			this.Controls.Add(this.tb_in8);
			this.Controls.Add(this.tb_in7);
			this.Controls.Add(this.tb_in6);
			this.Controls.Add(this.tb_in5);
			this.Controls.Add(this.tb_in4);
			this.Controls.Add(this.tb_in3);
			this.Controls.Add(this.tb_in2);
			this.Controls.Add(this.tb_out8);
			this.Controls.Add(this.tb_out7);
			this.Controls.Add(this.tb_out6);
			this.Controls.Add(this.tb_out5);
			this.Controls.Add(this.tb_out4);
			this.Controls.Add(this.tb_out3);
			this.Controls.Add(this.tb_out2);
			this.Controls.Add(this.tb_out1);
			this.Controls.Add(this.tb_in1);
			this.Controls.Add(this.glassButton1);
			this.Controls.Add(this.glassButton2);
			this.Controls.Add(this.glassButton3);
			this.Controls.Add(this.Button4);
			this.Controls.Add(this.Button5);
			this.Controls.Add(this.Button6);
			this.Controls.Add(this.Button7);
			this.Controls.Add(this.Button8);
			this.Controls.Add(this.eButton8);
			this.Controls.Add(this.eButton7);
			this.Controls.Add(this.eButton6);
			this.Controls.Add(this.eButton5);
			this.Controls.Add(this.eButton4);
			this.Controls.Add(this.eButton3);
			this.Controls.Add(this.eButton2);
			this.Controls.Add(this.eButton1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.bcrPanel);
			this.Controls.Add(this.engPanel);
			this.Name = "Routing818";
			this.Size = new System.Drawing.Size(698, 680);
			this.panel2.ResumeLayout(false);
			this.engPanel.ResumeLayout(false);
			this.bcrPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Binds the grid, then each checkbox, then all sixteen labels. The label lookups use
		/// zero-based indexes, so tb_in1 reads GetInputLabel(0).
		/// </summary>
		public void Bind() 
		{
			this.grid.Bind();
			foreach (Control con in bcrPanel.Controls) 
			{
				BcrCheckbox ec = con as BcrCheckbox;
				if (ec == null) continue;
				// The Tag must be an integer string, because int.Parse throws otherwise. Each
				// checkbox binds its Tag and the next number, for example "120" gives {120, 121}.
				int num = int.Parse(ec.Tag as string);
				ec.Bind(new[] { num, num + 1 });
			}

			foreach (Control con in engPanel.Controls) 
			{
				// Controls that do not cast to RoutingCheckBox are skipped and their Tag is never
				// parsed.
				RoutingCheckBox ec = con as RoutingCheckBox;
				if (ec == null) continue;
				int num = int.Parse(ec.Tag as string);
				ec.Bind(new[] { num, num + 1 });
			}

			tb_in1.Bind(Static.PresetPool.ProjectData.GetInputLabel(0).NameString);
			tb_in2.Bind(Static.PresetPool.ProjectData.GetInputLabel(1).NameString);
			tb_in3.Bind(Static.PresetPool.ProjectData.GetInputLabel(2).NameString);
			tb_in4.Bind(Static.PresetPool.ProjectData.GetInputLabel(3).NameString);
			tb_in5.Bind(Static.PresetPool.ProjectData.GetInputLabel(4).NameString);
			tb_in6.Bind(Static.PresetPool.ProjectData.GetInputLabel(5).NameString);
			tb_in7.Bind(Static.PresetPool.ProjectData.GetInputLabel(6).NameString);
			tb_in8.Bind(Static.PresetPool.ProjectData.GetInputLabel(7).NameString);
			tb_out1.Bind(Static.PresetPool.ProjectData.GetOutputLabel(0).NameString);
			tb_out2.Bind(Static.PresetPool.ProjectData.GetOutputLabel(1).NameString);
			tb_out3.Bind(Static.PresetPool.ProjectData.GetOutputLabel(2).NameString);
			tb_out4.Bind(Static.PresetPool.ProjectData.GetOutputLabel(3).NameString);
			tb_out5.Bind(Static.PresetPool.ProjectData.GetOutputLabel(4).NameString);
			tb_out6.Bind(Static.PresetPool.ProjectData.GetOutputLabel(5).NameString);
			tb_out7.Bind(Static.PresetPool.ProjectData.GetOutputLabel(6).NameString);
			tb_out8.Bind(Static.PresetPool.ProjectData.GetOutputLabel(7).NameString);
		}

		/// <summary>
		/// Selects the output tab named from the sender's Tag, for example Tag "0" gives
		/// "tab_output0". It then switches the first ChannelUi found on that tab to its "EQ" page.
		/// If the tab has no ChannelUi, only the tab changes.
		/// </summary>
		private void EqClicked(object sender, EventArgs e) 
		{
			MainForm form = Static.FormsPool.GetForm<MainForm>(Formnames.MainForm);
			try 
			{
				// A null MainForm, or a sender that is not a Control, raises
				// NullReferenceException in this block. The catch ends the handler with no action.
				string tabName = "tab_output" + (sender as Control).Tag;
				System.Windows.Forms.TabPage TabPage = form.SelectTab(tabName);

				if (TabPage != null) 
				{
					foreach (Control C in TabPage.Controls) 
					{
						if (C is ChannelUi) 
						{
							var selected = C as ChannelUi;
							selected.tabEqXover.SelectTab("EQ");
							return;
						}
					}
				}
			}
			catch (NullReferenceException) 
			{
				return;
			}
		}

		/// <summary>
		/// Works like EqClicked, but selects the "Xover" page. The X buttons use the same 0 to 7
		/// Tags as the EQ buttons.
		/// </summary>
		private void XOverClicked(object sender, EventArgs e) 
		{
			MainForm form = Static.FormsPool.GetForm<MainForm>(Formnames.MainForm);

			try 
			{
				string tabName = "tab_output" + (sender as Control).Tag;
				System.Windows.Forms.TabPage TabPage = form.SelectTab(tabName);

				if (TabPage != null) 
				{
					foreach (Control C in TabPage.Controls) 
					{
						if (C is ChannelUi) 
						{
							var selected = C as ChannelUi;
							selected.tabEqXover.SelectTab("Xover");
							return;
						}
					}
				}
			}
			catch (NullReferenceException) 
			{
				return;
			}
		}

		/// <summary>
		/// Gain/EQ button Tags run from 1 to 8, so these buttons open "tab_input1" through
		/// "tab_input8". No inner page is chosen.
		/// </summary>
		private void inputControlClicked(object sender, EventArgs e) 
		{
			MainForm form = Static.FormsPool.GetForm<MainForm>(Formnames.MainForm);
			try 
			{
				string tabName = "tab_input" + (sender as Control).Tag;
				form.SelectTab(tabName);
			}
			catch (NullReferenceException) 
			{
				return;
			}
		}

		private void checkbox_eng_checkChanged(object sender, EventArgs e) 
		{
			// Recomputed from all four checkboxes on every change, so clearing one box keeps the
			// button lime while another box is still checked.
			btn_eng.BackColor = (chk_in12_eng.Checked || chk_in34_eng.Checked || chk_in56_eng.Checked || chk_in78_eng.Checked)
								? Color.Lime : Color.Black;
		}

		private void checkbox_bcr_checkChanged(object sender, EventArgs e) 
		{
			btn_bcr.BackColor = (chk_in12_bcr.Checked || chk_in34_bcr.Checked || chk_in56_bcr.Checked || chk_in78_bcr.Checked || chk_eng_bcr.Checked)
								? Color.Lime : Color.Black;
		}

		private void btn_bcr_click(object sender, EventArgs e) 
		{
			MainForm form = Static.FormsPool.GetForm<MainForm>(Formnames.MainForm);

			form.SelectTab("tab_bcr");
		}

		private void btn_eng_Click(object sender, EventArgs e) 
		{
			MainForm form = Static.FormsPool.GetForm<MainForm>(Formnames.MainForm);

			form.SelectTab("tab_engineer_simple");
		}
		/// <summary>
		/// Only one popup can exist under the name "Routing818". If the pool already holds it, that
		/// window is shown and raised, and no new instance is built.
		/// </summary>
		private void PopupClicked(object sender, EventArgs e) 
		{
			string FormName = "Routing818";
			if (Static.FormsPool.Contains(FormName)) 
			{

				Static.FormsPool.GetForm(FormName).Show();
				Static.FormsPool.GetForm(FormName).BringToFront();
				return;
			}
			
			BoundForm form = Static.FormsPool.GetForm<BoundForm>(FormName);
			form.AutoSize = true;
			form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			form.ShowIcon = false;
			form.TopMost = true;
			
			// A new instance is needed because a control has only one parent. Bind runs before the
			// control is added, since the constructor leaves it unbound.
			Routing818 routing = new Routing818();
			routing.Bind();
			
			form.Controls.Add(routing);
			form.AddBindEntry(routing, null);
			form.Text = "Routing";
			form.Show();
			form.BringToFront();
		}
	}
}
