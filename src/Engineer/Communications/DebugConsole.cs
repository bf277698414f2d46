using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Engineer.Communications
{
    /// <summary>
    /// A read-only window that shows the program's trace output. Write and WriteLine may come from
    /// any thread; text that comes before the window exists is kept until it does.
    /// </summary>
    public class DebugConsole : Form
    {
        private TextBox tb_output;
        private readonly StringBuilder _pending = new StringBuilder();

        public DebugConsole()
        {
            tb_output = new TextBox();
            tb_output.Multiline = true;
            tb_output.ReadOnly = true;
            tb_output.ScrollBars = ScrollBars.Both;
            tb_output.WordWrap = false;
            tb_output.Dock = DockStyle.Fill;
            tb_output.Font = new Font(FontFamily.GenericMonospace, 8.25f);
            Controls.Add(tb_output);
            ClientSize = new Size(600, 300);
            Name = "DebugConsole";
            Text = "Debug console";
        }

        public void Write(string message)
        {
            lock (_pending)
                _pending.Append(message);
            Flush();
        }

        public void WriteLine(string message)
        {
            Write(message + Environment.NewLine);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Flush();
        }

        private void Flush()
        {
            if (!IsHandleCreated || IsDisposed) return;
            if (InvokeRequired)
            {
                try { BeginInvoke(new MethodInvoker(Flush)); }
                catch (InvalidOperationException) { }
                return;
            }
            string text;
            lock (_pending)
            {
                text = _pending.ToString();
                _pending.Length = 0;
            }
            if (text.Length > 0) tb_output.AppendText(text);
        }
    }
}
