using System;
using System.Windows.Forms;
using System.Text;

namespace Engineer.Wizzards {
	public partial class LoadFileWizzard : Form {
		/// <summary>
		/// Shows the wizard modally, so the constructor returns only after the dialog has closed.
		/// </summary>
		public LoadFileWizzard() {
			InitializeComponent();
			// Both Next and Back run StepChanges, so the step list is rebuilt whichever way the
			// user moves.
			wizardControl.NextButtonClick += new WizardBase.WizardNextButtonClickEventHandler( StepChanges );
			wizardControl.BackButtonClick += new WizardBase.WizardClickEventHandler( StepChanges );

			StartPosition = FormStartPosition.CenterScreen;
			ShowDialog();
		}

		private void StepChanges( WizardBase.WizardControl sender, WizardBase.WizardClickEventArgs args ) {
			// Step 1? show communication ?
			if ( wizardControl.CurrentStepIndex == 1 ) {
				// A port of -1 (or 0) means no serial port is configured, so the sync step is
				// dropped and Next goes straight to finish.
				if ( Static.UserSettings.AutoConnectPort <= 0 ) {
					// no comport, so remove unnecessary step
					if ( wizardControl.WizardSteps.Contains( step_sync ) ) {
						wizardControl.WizardSteps.Remove( step_sync );
					}

				} else {
					// use comport, so show communicationstep
					if ( !wizardControl.WizardSteps.Contains( step_sync ) ) {
						// The whole list is rebuilt rather than inserted into, so the sync step
						// always sits between comms and finish.
						wizardControl.WizardSteps.Clear();
						wizardControl.WizardSteps.Add( step_start );
						wizardControl.WizardSteps.Add( intermediateStep1 );
						wizardControl.WizardSteps.Add( step_sync );
						wizardControl.WizardSteps.Add( step_finnish );
					}
				}
			}

			// reset steps
			if ( wizardControl.WizardSteps.Count == 0 ) {
				wizardControl.WizardSteps.Add( step_start );
				wizardControl.WizardSteps.Add( intermediateStep1 );
				wizardControl.WizardSteps.Add( step_sync );
				wizardControl.WizardSteps.Add( step_finnish );
			}
			// The finish page text is refreshed on every step change, so it reflects the latest
			// radio button choice.
			Invoke( new MethodInvoker( SetStatus ) );
		}

		private void SetStatus() {
			var s = new StringBuilder();
			s.AppendLine( "- The file " + Program.args[0] + " will be loaded." );
			s.AppendLine();
			if ( Static.UserSettings.AutoConnectPort > 0 ) {
				s.AppendLine( "- A connection on comport " + Static.UserSettings.AutoConnectPort + " will be opened" );
				s.AppendLine();
				if ( rb_sync.Checked ) {
					s.AppendLine( "- The project in this file will be transfered to the Engineer" );
				}
				if ( rb_nosync.Checked ) {
					s.AppendLine( "- The project will not be synchronized (not recommended)" );
				}
				s.AppendLine();

			} else {
				s.AppendLine( "- No connection will be established" );
				s.AppendLine();

			}
			l_status.Text = s.ToString();
		}

		// ------------------------------------------------------------------ FINISH OFF
		private void FinnishClicked( object sender, EventArgs e ) {
			FinishOff();
		}

		/// <summary>
		/// Method is invoked with the Main form as Invocant!
		/// </summary>
		private void FinishOff() {
			// When called off the UI thread, the method re-runs itself on the main form's thread
			// and returns, so the body runs once, on that thread.
			var frm = Static.FormsPool.GetForm( Formnames.MainForm );
			if ( frm.InvokeRequired ) {
				frm.Invoke( new MethodInvoker( FinishOff ) );
				return;
			}
			var pw = Forms.ProgressWindow.Generate();
			var setup = new Forms.PwStatusUpdate();
			// Progress runs in five stages. The sync branch stops at 3 and hides the window; the
			// offline branch jumps to 5.
			setup.NewMaximum = 5;
			setup.CurrentValue = 1;
			setup.MainText = "Initializing project";
			setup.SubText = "Loading file";
			pw.SetStatus( setup );
			pw.Show();

			// The loaded file replaces the global preset pool before anything is bound to it. A
			// file that is refused, with its message, leaves the project and the unit as they are.
			Data.PresetPool pool = Data.PresetPool.FromFile( Program.args[0] );
			if ( pool == null ) {
				pw.Close();
				Close();
				return;
			}
			Static.PresetPool = pool;

			setup.CurrentValue = 2;
			setup.SubText = "Setting up communication";
			pw.SetStatus( setup );

			Close();
			System.Threading.Thread.Sleep( 100 );

			setup.CurrentValue = 3;
			setup.SubText = "Binding data";
			pw.SetStatus( setup );

			if ( rb_sync.Checked && Static.UserSettings.AutoConnectPort > 0 ) {
				pw.Hide();

				Form f = Static.FormsPool.GetForm( Formnames.MainForm );
				f.Invoke( new MethodInvoker( () => {
					// Opens the port picked on the comms step. Visuals are enabled only in the
					// callback passed to Synchronize.
					Static.Communication.protocolHandler.Initialize( step_comms.ComNr );
					Static.Synchronize( new MethodInvoker( () => { Static.Communication.protocolHandler.VisualsEnabled = true; } ) );
				} ) );
			} else {
				setup.CurrentValue = 5;
				setup.SubText = "Synchronizing project";
				pw.SetStatus( setup );

				Static.Workspace.BindToComdriver();
				Controller.SecurityControl.AccessLevel.Value = 3;
			}
			var mainForm = Static.FormsPool.GetForm( Formnames.MainForm ) as Dock.MainForm;
			// Both branches end here, after the data has been loaded.
			mainForm.BindAll();
			pw.Close();
		}
	}
}
