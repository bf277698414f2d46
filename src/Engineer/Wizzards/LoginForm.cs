using System;
using System.Drawing;
using System.Windows.Forms;
using Engineer.Controller;

namespace Engineer.Wizzards
{
    /// <summary>
    /// Asks for one of the unit's passwords; OK logs in with it (SecurityControl.Login) and a
    /// wrong password keeps the dialog open. Cancel leaves the access level as it is.
    /// </summary>
    public class LoginForm : Form
    {
        private Label label;
        private TextBox tb_password;
        private Button btn_ok;
        private Button btn_cancel;

        public LoginForm()
        {
            InitializeComponent();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            if (SecurityControl.Login(tb_password.Text.Trim()))
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            MessageBox.Show(this, "The password is not correct.", "Login failed",
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
            tb_password.SelectAll();
            tb_password.Focus();
        }

        private void InitializeComponent()
        {
            label = new Label();
            tb_password = new TextBox();
            btn_ok = new Button();
            btn_cancel = new Button();
            SuspendLayout();
            label.AutoSize = true;
            label.Location = new Point(12, 12);
            label.Text = "Please enter your password for the Engineer:";
            tb_password.Location = new Point(15, 36);
            tb_password.Size = new Size(250, 20);
            tb_password.MaxLength = 12;
            tb_password.UseSystemPasswordChar = true;
            btn_ok.Location = new Point(109, 68);
            btn_ok.Size = new Size(75, 23);
            btn_ok.Text = "OK";
            btn_ok.ForeColor = Color.Black;
            btn_ok.BackColor = SystemColors.Control;
            btn_ok.Click += new EventHandler(btn_ok_Click);
            btn_cancel.Location = new Point(190, 68);
            btn_cancel.Size = new Size(75, 23);
            btn_cancel.Text = "Cancel";
            btn_cancel.ForeColor = Color.Black;
            btn_cancel.BackColor = SystemColors.Control;
            btn_cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btn_ok;
            CancelButton = btn_cancel;
            BackColor = Color.FromArgb(80, 80, 80);
            ForeColor = Color.White;
            ClientSize = new Size(280, 103);
            Controls.Add(label);
            Controls.Add(tb_password);
            Controls.Add(btn_ok);
            Controls.Add(btn_cancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LoginForm";
            ShowInTaskbar = false;
            Text = "Login";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
