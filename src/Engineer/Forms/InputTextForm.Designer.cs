namespace Engineer.Forms {
	partial class InputTextForm {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label;
		private Glass.GlassButton glassButton1;

		protected override void Dispose( bool disposing ) {
			if ( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			textBox1 = new System.Windows.Forms.TextBox();
			label = new System.Windows.Forms.Label();
			glassButton1 = new Glass.GlassButton();
			SuspendLayout();
			//
			// textBox1
			//
			textBox1.Location = new System.Drawing.Point( 33, 36 );
			textBox1.MaxLength = 12;
			textBox1.Name = "textBox1";
			textBox1.Size = new System.Drawing.Size( 127, 20 );
			textBox1.TabIndex = 0;
			//
			// label
			//
			label.AutoSize = true;
			label.Location = new System.Drawing.Point( 18, 9 );
			label.Name = "label";
			label.Size = new System.Drawing.Size( 113, 13 );
			label.TabIndex = 1;
			label.Text = "Please enter text here.";
			//
			// glassButton1
			//
			glassButton1.Location = new System.Drawing.Point( 130, 68 );
			glassButton1.Name = "glassButton1";
			glassButton1.Size = new System.Drawing.Size( 54, 23 );
			glassButton1.TabIndex = 2;
			glassButton1.Text = "OK";
			glassButton1.Click += new System.EventHandler( glassButton1_Click );
			//
			// InputTextForm
			//
			AutoScaleDimensions = new System.Drawing.SizeF( 6f, 13f );
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.FromArgb( 80, 80, 80 );
			ClientSize = new System.Drawing.Size( 196, 103 );
			ControlBox = false;
			Controls.Add( glassButton1 );
			Controls.Add( label );
			Controls.Add( textBox1 );
			ForeColor = System.Drawing.Color.White;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "InputTextForm";
			ResumeLayout( false );
			PerformLayout();
		}
	}
}
