/*
 * A fixed dialog that shows eight labels and eight zone selectors down the left, and eight text
 * boxes across the top, each tied to project data by the index in its Tag. The constructor builds
 * the controls, then binds each one by type: selectors to an output channel, text boxes to a zone
 * name, labels to an output label.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Engineer.EngControls.Binding;
using Engineer.EngControls.UserControls;
using static Engineer.Static;

namespace Engineer.Forms
{
    public class ZonesWiz : Form
    {
        private IContainer components;
        private BoundZoneSelect boundZoneSelect1;
        private BoundZoneSelect boundZoneSelect2;
        private BoundZoneSelect boundZoneSelect3;
        private BoundZoneSelect boundZoneSelect4;
        private BoundZoneSelect boundZoneSelect5;
        private BoundZoneSelect boundZoneSelect6;
        private BoundZoneSelect boundZoneSelect7;
        private BoundZoneSelect boundZoneSelect8;
        private BindingTextbox tb_out1;
        private BindingTextbox bindingTextbox1;
        private BindingTextbox bindingTextbox2;
        private BindingTextbox bindingTextbox3;
        private BindingTextbox bindingTextbox4;
        private BindingTextbox bindingTextbox5;
        private BindingTextbox bindingTextbox6;
        private BindingTextbox bindingTextbox7;
        private Engi.BindingLabel bindingLabel1;
        private Engi.BindingLabel bindingLabel2;
        private Engi.BindingLabel bindingLabel3;
        private Engi.BindingLabel bindingLabel4;
        private Engi.BindingLabel bindingLabel5;
        private Engi.BindingLabel bindingLabel6;
        private Engi.BindingLabel bindingLabel7;
        private Engi.BindingLabel bindingLabel8;
        /// <summary>
        /// These are plain Labels, so the binding loop skips them even though they have a Tag.
        /// </summary>
        private Label bindingLabel9;
        private Label bindingLabel10;
        private Panel panel1;
        private Glass.GlassButton btn_cancel;

		public ZonesWiz()
		{
            StartPosition = FormStartPosition.CenterScreen;
			
			// Must run before binding, because the loop reads the Controls collection and Tag
			// strings that this call fills in.
			InitializeComponent();

            // Do bindings
            foreach (var control in Controls)
            {
                // Only top-level controls are visited, so nothing inside panel1 gets bound.
                // int.Parse throws if a matched control has a null or non-numeric Tag.
                if (control is BoundZoneSelect) (control as BoundZoneSelect).Bind(PresetPool.ProjectData.GetOutputChannel(int.Parse((control as BoundZoneSelect).Tag as string)));
                if (control is BindingTextbox) (control as BindingTextbox).Bind(PresetPool.ProjectData.GetZoneName(int.Parse((control as BindingTextbox).Tag as string)).NameString);
                if (control is Engi.BindingLabel) (control as Engi.BindingLabel).Bind(PresetPool.ProjectData.GetOutputLabel(int.Parse((control as Engi.BindingLabel).Tag as string)).NameString);
            }
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Tags "0" to "7" are the indices the constructor parses; for example, boundZoneSelect3
		/// has Tag "2", so it binds to GetOutputChannel(2). CancelButton lets Esc act like the Done
		/// button.
		/// </summary>
		void InitializeComponent()
		{
            this.bindingLabel8 = new Engi.BindingLabel();
            this.bindingLabel7 = new Engi.BindingLabel();
            this.bindingLabel6 = new Engi.BindingLabel();
            this.bindingLabel5 = new Engi.BindingLabel();
            this.bindingLabel4 = new Engi.BindingLabel();
            this.bindingLabel3 = new Engi.BindingLabel();
            this.bindingLabel2 = new Engi.BindingLabel();
            this.bindingLabel1 = new Engi.BindingLabel();
            this.bindingTextbox7 = new Engineer.EngControls.Binding.BindingTextbox();
            this.bindingTextbox6 = new Engineer.EngControls.Binding.BindingTextbox();
            this.bindingTextbox5 = new Engineer.EngControls.Binding.BindingTextbox();
            this.bindingTextbox4 = new Engineer.EngControls.Binding.BindingTextbox();
            this.bindingTextbox3 = new Engineer.EngControls.Binding.BindingTextbox();
            this.bindingTextbox2 = new Engineer.EngControls.Binding.BindingTextbox();
            this.bindingTextbox1 = new Engineer.EngControls.Binding.BindingTextbox();
            this.tb_out1 = new Engineer.EngControls.Binding.BindingTextbox();
            this.boundZoneSelect8 = new Engineer.EngControls.UserControls.BoundZoneSelect();
            this.boundZoneSelect7 = new Engineer.EngControls.UserControls.BoundZoneSelect();
            this.boundZoneSelect6 = new Engineer.EngControls.UserControls.BoundZoneSelect();
            this.boundZoneSelect5 = new Engineer.EngControls.UserControls.BoundZoneSelect();
            this.boundZoneSelect4 = new Engineer.EngControls.UserControls.BoundZoneSelect();
            this.boundZoneSelect3 = new Engineer.EngControls.UserControls.BoundZoneSelect();
            this.boundZoneSelect2 = new Engineer.EngControls.UserControls.BoundZoneSelect();
            this.boundZoneSelect1 = new Engineer.EngControls.UserControls.BoundZoneSelect();
            this.bindingLabel9 = new System.Windows.Forms.Label();
            this.bindingLabel10 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_cancel = new Glass.GlassButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindingLabel8
            // 
            this.bindingLabel8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingLabel8.ForeColor = System.Drawing.Color.White;
            this.bindingLabel8.Location = new System.Drawing.Point(6, 391);
            this.bindingLabel8.Name = "bindingLabel8";
            this.bindingLabel8.Size = new System.Drawing.Size(104, 17);
            this.bindingLabel8.TabIndex = 64;
            this.bindingLabel8.Tag = "7";
            this.bindingLabel8.Text = "WWWWWWWWWWW";
            this.bindingLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bindingLabel7
            // 
            this.bindingLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingLabel7.ForeColor = System.Drawing.Color.White;
            this.bindingLabel7.Location = new System.Drawing.Point(6, 349);
            this.bindingLabel7.Name = "bindingLabel7";
            this.bindingLabel7.Size = new System.Drawing.Size(104, 17);
            this.bindingLabel7.TabIndex = 63;
            this.bindingLabel7.Tag = "6";
            this.bindingLabel7.Text = "WWWWWWWWWWW";
            this.bindingLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bindingLabel6
            // 
            this.bindingLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingLabel6.ForeColor = System.Drawing.Color.White;
            this.bindingLabel6.Location = new System.Drawing.Point(6, 306);
            this.bindingLabel6.Name = "bindingLabel6";
            this.bindingLabel6.Size = new System.Drawing.Size(104, 17);
            this.bindingLabel6.TabIndex = 62;
            this.bindingLabel6.Tag = "5";
            this.bindingLabel6.Text = "WWWWWWWWWWW";
            this.bindingLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bindingLabel5
            // 
            this.bindingLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingLabel5.ForeColor = System.Drawing.Color.White;
            this.bindingLabel5.Location = new System.Drawing.Point(6, 264);
            this.bindingLabel5.Name = "bindingLabel5";
            this.bindingLabel5.Size = new System.Drawing.Size(104, 17);
            this.bindingLabel5.TabIndex = 61;
            this.bindingLabel5.Tag = "4";
            this.bindingLabel5.Text = "WWWWWWWWWWW";
            this.bindingLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bindingLabel4
            // 
            this.bindingLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingLabel4.ForeColor = System.Drawing.Color.White;
            this.bindingLabel4.Location = new System.Drawing.Point(6, 222);
            this.bindingLabel4.Name = "bindingLabel4";
            this.bindingLabel4.Size = new System.Drawing.Size(104, 17);
            this.bindingLabel4.TabIndex = 60;
            this.bindingLabel4.Tag = "3";
            this.bindingLabel4.Text = "WWWWWWWWWWW";
            this.bindingLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bindingLabel3
            // 
            this.bindingLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingLabel3.ForeColor = System.Drawing.Color.White;
            this.bindingLabel3.Location = new System.Drawing.Point(6, 181);
            this.bindingLabel3.Name = "bindingLabel3";
            this.bindingLabel3.Size = new System.Drawing.Size(104, 17);
            this.bindingLabel3.TabIndex = 59;
            this.bindingLabel3.Tag = "2";
            this.bindingLabel3.Text = "WWWWWWWWWWW";
            this.bindingLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bindingLabel2
            // 
            this.bindingLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingLabel2.ForeColor = System.Drawing.Color.White;
            this.bindingLabel2.Location = new System.Drawing.Point(6, 139);
            this.bindingLabel2.Name = "bindingLabel2";
            this.bindingLabel2.Size = new System.Drawing.Size(104, 17);
            this.bindingLabel2.TabIndex = 58;
            this.bindingLabel2.Tag = "1";
            this.bindingLabel2.Text = "WWWWWWWWWWW";
            this.bindingLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bindingLabel1
            // 
            this.bindingLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingLabel1.ForeColor = System.Drawing.Color.White;
            this.bindingLabel1.Location = new System.Drawing.Point(6, 101);
            this.bindingLabel1.Name = "bindingLabel1";
            this.bindingLabel1.Size = new System.Drawing.Size(104, 17);
            this.bindingLabel1.TabIndex = 57;
            this.bindingLabel1.Tag = "0";
            this.bindingLabel1.Text = "WWWWWWWWWWW";
            this.bindingLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bindingTextbox7
            // 
            this.bindingTextbox7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.bindingTextbox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bindingTextbox7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingTextbox7.ForeColor = System.Drawing.Color.White;
            this.bindingTextbox7.Location = new System.Drawing.Point(502, 11);
            this.bindingTextbox7.Multiline = true;
            this.bindingTextbox7.Name = "bindingTextbox7";
            this.bindingTextbox7.Size = new System.Drawing.Size(38, 68);
            this.bindingTextbox7.TabIndex = 56;
            this.bindingTextbox7.Tag = "7";
            this.bindingTextbox7.Text = "Output 1";
            this.bindingTextbox7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // bindingTextbox6
            // 
            this.bindingTextbox6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.bindingTextbox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bindingTextbox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingTextbox6.ForeColor = System.Drawing.Color.White;
            this.bindingTextbox6.Location = new System.Drawing.Point(458, 11);
            this.bindingTextbox6.Multiline = true;
            this.bindingTextbox6.Name = "bindingTextbox6";
            this.bindingTextbox6.Size = new System.Drawing.Size(38, 68);
            this.bindingTextbox6.TabIndex = 55;
            this.bindingTextbox6.Tag = "6";
            this.bindingTextbox6.Text = "Output 1";
            this.bindingTextbox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // bindingTextbox5
            // 
            this.bindingTextbox5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.bindingTextbox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bindingTextbox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingTextbox5.ForeColor = System.Drawing.Color.White;
            this.bindingTextbox5.Location = new System.Drawing.Point(414, 11);
            this.bindingTextbox5.Multiline = true;
            this.bindingTextbox5.Name = "bindingTextbox5";
            this.bindingTextbox5.Size = new System.Drawing.Size(38, 68);
            this.bindingTextbox5.TabIndex = 54;
            this.bindingTextbox5.Tag = "5";
            this.bindingTextbox5.Text = "Output 1";
            this.bindingTextbox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // bindingTextbox4
            // 
            this.bindingTextbox4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.bindingTextbox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bindingTextbox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingTextbox4.ForeColor = System.Drawing.Color.White;
            this.bindingTextbox4.Location = new System.Drawing.Point(370, 11);
            this.bindingTextbox4.Multiline = true;
            this.bindingTextbox4.Name = "bindingTextbox4";
            this.bindingTextbox4.Size = new System.Drawing.Size(38, 68);
            this.bindingTextbox4.TabIndex = 53;
            this.bindingTextbox4.Tag = "4";
            this.bindingTextbox4.Text = "Output 1";
            this.bindingTextbox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // bindingTextbox3
            // 
            this.bindingTextbox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.bindingTextbox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bindingTextbox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingTextbox3.ForeColor = System.Drawing.Color.White;
            this.bindingTextbox3.Location = new System.Drawing.Point(326, 11);
            this.bindingTextbox3.Multiline = true;
            this.bindingTextbox3.Name = "bindingTextbox3";
            this.bindingTextbox3.Size = new System.Drawing.Size(38, 68);
            this.bindingTextbox3.TabIndex = 52;
            this.bindingTextbox3.Tag = "3";
            this.bindingTextbox3.Text = "Output 1";
            this.bindingTextbox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // bindingTextbox2
            // 
            this.bindingTextbox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.bindingTextbox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bindingTextbox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingTextbox2.ForeColor = System.Drawing.Color.White;
            this.bindingTextbox2.Location = new System.Drawing.Point(282, 11);
            this.bindingTextbox2.Multiline = true;
            this.bindingTextbox2.Name = "bindingTextbox2";
            this.bindingTextbox2.Size = new System.Drawing.Size(38, 68);
            this.bindingTextbox2.TabIndex = 51;
            this.bindingTextbox2.Tag = "2";
            this.bindingTextbox2.Text = "Output 1";
            this.bindingTextbox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // bindingTextbox1
            // 
            this.bindingTextbox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.bindingTextbox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bindingTextbox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingTextbox1.ForeColor = System.Drawing.Color.White;
            this.bindingTextbox1.Location = new System.Drawing.Point(238, 11);
            this.bindingTextbox1.Multiline = true;
            this.bindingTextbox1.Name = "bindingTextbox1";
            this.bindingTextbox1.Size = new System.Drawing.Size(38, 68);
            this.bindingTextbox1.TabIndex = 50;
            this.bindingTextbox1.Tag = "1";
            this.bindingTextbox1.Text = "Output 1";
            this.bindingTextbox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tb_out1
            // 
            this.tb_out1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(120)))), ((int)(((byte)(120)))));
            this.tb_out1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_out1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_out1.ForeColor = System.Drawing.Color.White;
            this.tb_out1.Location = new System.Drawing.Point(194, 11);
            this.tb_out1.Multiline = true;
            this.tb_out1.Name = "tb_out1";
            this.tb_out1.Size = new System.Drawing.Size(38, 68);
            this.tb_out1.TabIndex = 49;
            this.tb_out1.Tag = "0";
            this.tb_out1.Text = "Output 1";
            this.tb_out1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // boundZoneSelect8
            // 
            this.boundZoneSelect8.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.boundZoneSelect8.Location = new System.Drawing.Point(110, 375);
            this.boundZoneSelect8.Name = "boundZoneSelect8";
            this.boundZoneSelect8.Size = new System.Drawing.Size(437, 43);
            this.boundZoneSelect8.TabIndex = 7;
            this.boundZoneSelect8.Tag = "7";
            // 
            // boundZoneSelect7
            // 
            this.boundZoneSelect7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.boundZoneSelect7.Location = new System.Drawing.Point(110, 333);
            this.boundZoneSelect7.Name = "boundZoneSelect7";
            this.boundZoneSelect7.Size = new System.Drawing.Size(437, 43);
            this.boundZoneSelect7.TabIndex = 6;
            this.boundZoneSelect7.Tag = "6";
            // 
            // boundZoneSelect6
            // 
            this.boundZoneSelect6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.boundZoneSelect6.Location = new System.Drawing.Point(110, 291);
            this.boundZoneSelect6.Name = "boundZoneSelect6";
            this.boundZoneSelect6.Size = new System.Drawing.Size(437, 43);
            this.boundZoneSelect6.TabIndex = 5;
            this.boundZoneSelect6.Tag = "5";
            // 
            // boundZoneSelect5
            // 
            this.boundZoneSelect5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.boundZoneSelect5.Location = new System.Drawing.Point(110, 249);
            this.boundZoneSelect5.Name = "boundZoneSelect5";
            this.boundZoneSelect5.Size = new System.Drawing.Size(437, 43);
            this.boundZoneSelect5.TabIndex = 4;
            this.boundZoneSelect5.Tag = "4";
            // 
            // boundZoneSelect4
            // 
            this.boundZoneSelect4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.boundZoneSelect4.Location = new System.Drawing.Point(110, 207);
            this.boundZoneSelect4.Name = "boundZoneSelect4";
            this.boundZoneSelect4.Size = new System.Drawing.Size(437, 43);
            this.boundZoneSelect4.TabIndex = 3;
            this.boundZoneSelect4.Tag = "3";
            // 
            // boundZoneSelect3
            // 
            this.boundZoneSelect3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.boundZoneSelect3.Location = new System.Drawing.Point(110, 166);
            this.boundZoneSelect3.Name = "boundZoneSelect3";
            this.boundZoneSelect3.Size = new System.Drawing.Size(437, 43);
            this.boundZoneSelect3.TabIndex = 2;
            this.boundZoneSelect3.Tag = "2";
            // 
            // boundZoneSelect2
            // 
            this.boundZoneSelect2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.boundZoneSelect2.Location = new System.Drawing.Point(110, 125);
            this.boundZoneSelect2.Name = "boundZoneSelect2";
            this.boundZoneSelect2.Size = new System.Drawing.Size(437, 43);
            this.boundZoneSelect2.TabIndex = 1;
            this.boundZoneSelect2.Tag = "1";
            // 
            // boundZoneSelect1
            // 
            this.boundZoneSelect1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.boundZoneSelect1.Location = new System.Drawing.Point(110, 85);
            this.boundZoneSelect1.Name = "boundZoneSelect1";
            this.boundZoneSelect1.Size = new System.Drawing.Size(437, 43);
            this.boundZoneSelect1.TabIndex = 0;
            this.boundZoneSelect1.Tag = "0";
            // 
            // bindingLabel9
            // 
            this.bindingLabel9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingLabel9.ForeColor = System.Drawing.Color.White;
            this.bindingLabel9.Location = new System.Drawing.Point(9, 62);
            this.bindingLabel9.Name = "bindingLabel9";
            this.bindingLabel9.Size = new System.Drawing.Size(101, 17);
            this.bindingLabel9.TabIndex = 65;
            this.bindingLabel9.Tag = "0";
            this.bindingLabel9.Text = "Outputchannel";
            this.bindingLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bindingLabel10
            // 
            this.bindingLabel10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bindingLabel10.ForeColor = System.Drawing.Color.White;
            this.bindingLabel10.Location = new System.Drawing.Point(143, 62);
            this.bindingLabel10.Name = "bindingLabel10";
            this.bindingLabel10.Size = new System.Drawing.Size(45, 17);
            this.bindingLabel10.TabIndex = 66;
            this.bindingLabel10.Tag = "0";
            this.bindingLabel10.Text = "Zone";
            this.bindingLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btn_cancel);
            this.panel1.Location = new System.Drawing.Point(0, 428);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(577, 52);
            this.panel1.TabIndex = 67;
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(468, 8);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.OuterBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 1;
            this.btn_cancel.Text = "Done";
            // 
            // ZonesWiz
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(559, 471);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bindingLabel10);
            this.Controls.Add(this.bindingLabel9);
            this.Controls.Add(this.bindingLabel8);
            this.Controls.Add(this.bindingLabel7);
            this.Controls.Add(this.bindingLabel6);
            this.Controls.Add(this.bindingLabel5);
            this.Controls.Add(this.bindingLabel4);
            this.Controls.Add(this.bindingLabel3);
            this.Controls.Add(this.bindingLabel2);
            this.Controls.Add(this.bindingLabel1);
            this.Controls.Add(this.bindingTextbox7);
            this.Controls.Add(this.bindingTextbox6);
            this.Controls.Add(this.bindingTextbox5);
            this.Controls.Add(this.bindingTextbox4);
            this.Controls.Add(this.bindingTextbox3);
            this.Controls.Add(this.bindingTextbox2);
            this.Controls.Add(this.bindingTextbox1);
            this.Controls.Add(this.tb_out1);
            this.Controls.Add(this.boundZoneSelect8);
            this.Controls.Add(this.boundZoneSelect7);
            this.Controls.Add(this.boundZoneSelect6);
            this.Controls.Add(this.boundZoneSelect5);
            this.Controls.Add(this.boundZoneSelect4);
            this.Controls.Add(this.boundZoneSelect3);
            this.Controls.Add(this.boundZoneSelect2);
            this.Controls.Add(this.boundZoneSelect1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.Name = "ZonesWiz";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Manage zones";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
