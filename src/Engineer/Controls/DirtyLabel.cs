using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Engineer.Controls
{
    class DirtyLabel: Label
    {
        private bool isDirty;

        public DirtyLabel()
        {
            Static.PoolChanged -= Static_PoolChanged;
            Static.PoolChanged += Static_PoolChanged;
        }

        void Static_PoolChanged(object sender, EventArgs e)
        {
            Bind();
        }

        public void Bind()
        {
            Static.PresetPool.ActivePreset.PropertyChanged += delegate
            {
                // Replacing the text drops any asterisk, so the flag is cleared with it.
                this.Text = Static.PresetPool.ActivePreset.Value;
                isDirty = false;
                Monitor(Static.Workspace);
            };

            this.Text = Static.PresetPool.ActivePreset.Value;
            // An empty preset name shows a placeholder instead of a blank label.
            if (this.Text.Equals(string.Empty))
                this.Text = "(No preset active)";
        }

        public void Monitor(object target)
        {
        }

        private void DirtyLabel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The flag stops a second asterisk being appended on later changes.
            if (!isDirty)
                this.Text += "*";
            isDirty = true;
        }
    }
}
