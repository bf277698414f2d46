namespace Engineer.Wizzards {
	partial class LoadFileWizzard {
		private System.ComponentModel.IContainer components;
		private WizardBase.WizardControl wizardControl;
		private WizardBase.StartStep step_start;
		private WizardBase.IntermediateStep intermediateStep1;
		private WizardBase.FinishStep step_finnish;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private CommSelect step_comms;
		private WizardBase.IntermediateStep step_sync;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.RadioButton rb_nosync;
		private System.Windows.Forms.RadioButton rb_sync;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label l_status;
		private System.Windows.Forms.Label label6;

		protected override void Dispose( bool disposing ) {
			if ( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			var resources = new System.ComponentModel.ComponentResourceManager( typeof( LoadFileWizzard ) );
			wizardControl = new WizardBase.WizardControl();
			step_start = new WizardBase.StartStep();
			label4 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			intermediateStep1 = new WizardBase.IntermediateStep();
			step_comms = new CommSelect();
			step_sync = new WizardBase.IntermediateStep();
			rb_nosync = new System.Windows.Forms.RadioButton();
			label1 = new System.Windows.Forms.Label();
			rb_sync = new System.Windows.Forms.RadioButton();
			flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			step_finnish = new WizardBase.FinishStep();
			l_status = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			step_start.SuspendLayout();
			intermediateStep1.SuspendLayout();
			step_sync.SuspendLayout();
			step_finnish.SuspendLayout();
			SuspendLayout();
			//
			// wizardControl
			//
			wizardControl.BackButtonEnabled = true;
			wizardControl.BackButtonVisible = true;
			wizardControl.CancelButtonEnabled = true;
			wizardControl.CancelButtonVisible = false;
			wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
			wizardControl.HelpButtonEnabled = true;
			wizardControl.HelpButtonVisible = false;
			wizardControl.Location = new System.Drawing.Point( 0, 0 );
			wizardControl.Name = "wizardControl";
			wizardControl.NextButtonEnabled = true;
			wizardControl.NextButtonVisible = true;
			wizardControl.Size = new System.Drawing.Size( 419, 299 );
			wizardControl.WizardSteps.Add( step_start );
			wizardControl.WizardSteps.Add( intermediateStep1 );
			wizardControl.WizardSteps.Add( step_sync );
			wizardControl.WizardSteps.Add( step_finnish );
			wizardControl.FinishButtonClick += new System.EventHandler( FinnishClicked );
			//
			// step_start
			//
			step_start.BackgroundImage = (System.Drawing.Image)resources.GetObject( "step_start.BackgroundImage" );
			step_start.BindingImage = (System.Drawing.Image)resources.GetObject( "step_start.BindingImage" );
			step_start.Controls.Add( label4 );
			step_start.Controls.Add( label3 );
			step_start.Controls.Add( label2 );
			step_start.Icon = (System.Drawing.Image)resources.GetObject( "step_start.Icon" );
			step_start.Name = "step_start";
			step_start.Subtitle = "Load a file from disk";
			step_start.SubtitleFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25f );
			step_start.Title = "Welcome";
			step_start.TitleFont = new System.Drawing.Font( "Verdana", 12f, System.Drawing.FontStyle.Bold );
			//
			// label4
			//
			label4.BackColor = System.Drawing.Color.Transparent;
			label4.Location = new System.Drawing.Point( 82, 119 );
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size( 145, 22 );
			label4.TabIndex = 3;
			label4.Text = "Press \"next\" to continue.";
			//
			// label3
			//
			label3.BackColor = System.Drawing.Color.Transparent;
			label3.Location = new System.Drawing.Point( 82, 84 );
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size( 288, 35 );
			label3.TabIndex = 2;
			label3.Text = "You've selected a file to load from disk. Please make a decision on what to do with it.";
			//
			// label2
			//
			label2.AutoSize = true;
			label2.BackColor = System.Drawing.Color.Transparent;
			label2.Location = new System.Drawing.Point( 82, 63 );
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size( 270, 13 );
			label2.TabIndex = 1;
			label2.Text = "Welcome to the Alnevan Audio Engineer control software.";
			//
			// intermediateStep1
			//
			intermediateStep1.BackColor = System.Drawing.Color.FromArgb( 80, 80, 80 );
			intermediateStep1.BindingImage = (System.Drawing.Image)resources.GetObject( "intermediateStep1.BindingImage" );
			intermediateStep1.Controls.Add( step_comms );
			intermediateStep1.Name = "intermediateStep1";
			intermediateStep1.Subtitle = "Select the Engineer COM port";
			intermediateStep1.SubtitleFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25f );
			intermediateStep1.Title = "Communication";
			intermediateStep1.TitleFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold );
			//
			// step_comms
			//
			step_comms.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			step_comms.BackColor = System.Drawing.Color.FromArgb( 80, 80, 80 );
			step_comms.Dock = System.Windows.Forms.DockStyle.Bottom;
			step_comms.Location = new System.Drawing.Point( 0, 60 );
			step_comms.Margin = new System.Windows.Forms.Padding( 4 );
			step_comms.Name = "step_comms";
			step_comms.Size = new System.Drawing.Size( 419, 199 );
			step_comms.TabIndex = 1;
			//
			// step_sync
			//
			step_sync.BackColor = System.Drawing.Color.FromArgb( 80, 80, 80 );
			step_sync.BindingImage = (System.Drawing.Image)resources.GetObject( "step_sync.BindingImage" );
			step_sync.Controls.Add( rb_nosync );
			step_sync.Controls.Add( label1 );
			step_sync.Controls.Add( rb_sync );
			step_sync.Controls.Add( flowLayoutPanel1 );
			step_sync.Name = "step_sync";
			step_sync.Subtitle = "";
			step_sync.SubtitleFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25f );
			step_sync.Title = "Syncronization";
			step_sync.TitleFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold );
			//
			// rb_nosync
			//
			rb_nosync.AutoSize = true;
			rb_nosync.Location = new System.Drawing.Point( 114, 151 );
			rb_nosync.Name = "rb_nosync";
			rb_nosync.Size = new System.Drawing.Size( 287, 17 );
			rb_nosync.TabIndex = 0;
			rb_nosync.Text = "Load on your computer, keep existing project on device";
			rb_nosync.UseVisualStyleBackColor = true;
			//
			// label1
			//
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point( 50, 76 );
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size( 264, 13 );
			label1.TabIndex = 1;
			label1.Text = "Please select what to do with the project you selected.";
			//
			// rb_sync
			//
			rb_sync.AutoSize = true;
			rb_sync.Checked = true;
			rb_sync.Location = new System.Drawing.Point( 114, 178 );
			rb_sync.Name = "rb_sync";
			rb_sync.Size = new System.Drawing.Size( 277, 17 );
			rb_sync.TabIndex = 1;
			rb_sync.TabStop = true;
			rb_sync.Text = "Load project and use it on the device (recommended)";
			rb_sync.UseVisualStyleBackColor = true;
			//
			// flowLayoutPanel1
			//
			flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			flowLayoutPanel1.Location = new System.Drawing.Point( 65, 264 );
			flowLayoutPanel1.Name = "flowLayoutPanel1";
			flowLayoutPanel1.Size = new System.Drawing.Size( 316, 52 );
			flowLayoutPanel1.TabIndex = 0;
			//
			// step_finnish
			//
			step_finnish.BackgroundImage = (System.Drawing.Image)resources.GetObject( "step_finnish.BackgroundImage" );
			step_finnish.Controls.Add( l_status );
			step_finnish.Controls.Add( label6 );
			step_finnish.Controls.Add( label5 );
			step_finnish.Name = "step_finnish";
			//
			// l_status
			//
			l_status.AutoSize = true;
			l_status.BackColor = System.Drawing.Color.Transparent;
			l_status.Location = new System.Drawing.Point( 141, 93 );
			l_status.Name = "l_status";
			l_status.Size = new System.Drawing.Size( 144, 13 );
			l_status.TabIndex = 3;
			l_status.Text = "(no actions will be performed)";
			//
			// label6
			//
			label6.BackColor = System.Drawing.Color.Transparent;
			label6.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			label6.ForeColor = System.Drawing.Color.White;
			label6.Location = new System.Drawing.Point( 140, 17 );
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size( 111, 25 );
			label6.TabIndex = 2;
			label6.Text = "Ready to go!";
			//
			// label5
			//
			label5.AutoSize = true;
			label5.BackColor = System.Drawing.Color.Transparent;
			label5.Location = new System.Drawing.Point( 141, 56 );
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size( 225, 13 );
			label5.TabIndex = 0;
			label5.Text = "Press \"Finish\" to perform the following actions:";
			//
			// LoadFileWizzard
			//
			AutoScaleDimensions = new System.Drawing.SizeF( 6f, 13f );
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size( 419, 299 );
			Controls.Add( wizardControl );
			ForeColor = System.Drawing.Color.White;
			Name = "LoadFileWizzard";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			TopMost = true;
			step_start.ResumeLayout( false );
			step_start.PerformLayout();
			intermediateStep1.ResumeLayout( false );
			step_sync.ResumeLayout( false );
			step_sync.PerformLayout();
			step_finnish.ResumeLayout( false );
			step_finnish.PerformLayout();
			ResumeLayout( false );
		}
	}
}
