using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Engineer
{
    /// <summary>
    /// A floating window whose controls are bound again with the rest of the program
    /// (FormsPool.BindBoundForms). Closing it hides it, so the pool can show it again.
    /// </summary>
    public class BoundForm : Form
    {
        private readonly List<KeyValuePair<Control, object[]>> _entries = new List<KeyValuePair<Control, object[]>>();

        /// <summary>
        /// Registers a control whose Bind method is called with these arguments (null: none).
        /// </summary>
        public void AddBindEntry(Control control, object[] bindArgs)
        {
            _entries.Add(new KeyValuePair<Control, object[]>(control, bindArgs));
        }

        public void Rebind()
        {
            foreach (var entry in _entries)
            {
                object[] args = entry.Value ?? new object[0];
                Type[] types = Array.ConvertAll(args, a => a.GetType());
                MethodInfo bind = entry.Key.GetType().GetMethod("Bind", types);
                if (bind != null) bind.Invoke(entry.Key, args);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
