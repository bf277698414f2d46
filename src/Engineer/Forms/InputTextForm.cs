/*
 * Shows a modal prompt centred on the main form and returns the typed text, which is at most 12
 * characters.
 */
using System;
using System.Windows.Forms;

namespace Engineer.Forms {
	public partial class InputTextForm : Form {
		public InputTextForm() {
			InitializeComponent();

			Form main = Static.FormsPool.GetForm( Formnames.MainForm );
			StartPosition = FormStartPosition.Manual;
			Location = Tools.ToolBox.DetermineCenter( main.Bounds, this.Size );
		}

		public static string ShowDialog( string text ) {
			using ( var form = new InputTextForm() ) {
				form.label.Text = text;
				form.ShowDialog();

				return form.textBox1.Text;
			}
		}

		private void glassButton1_Click( object sender, EventArgs e ) {
			// Pressing OK with an empty box leaves the dialog open.
			if ( textBox1.Text.Length > 0 ) {
				Close();
			}
		}
	}
}
