/*
 * Turns a NumericUpDown into an editor bound to an IRangedIndexItem. Typed values snap to the
 * nearest entry in the target's range table, and the chosen index is written back to the target.
 * When the target raises PropertyChanged, its value is pushed into the control on the UI thread.
 * The _update flag stops the control's own Value writes from feeding back into the target. Return
 * and Escape raise CommandCharPressed, and a double-click away from the spin buttons opens a
 * popup.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Engineer.EngControls.UserControls;
using Engineer.Tools;

namespace Engi
{
    class BindingSpinbox : NumericUpDown
    {
        public event EventHandler CommandCharPressed;

        private IRangedIndexItem _target = null;
        /// <summary>
        /// Set while the control writes Value itself, so valuechangedHandler skips those changes
        /// instead of treating them as user input.
        /// </summary>
        private bool _update = false;

        private bool _showpopup = true;

        public bool ShowPopup
        {
            get { return _showpopup; }
            set { _showpopup = value; }
        }

        public BindingSpinbox()
        {
            this.Font = new Font("Arial", 8f, FontStyle.Bold);

            ValueChanged -= valuechangedHandler;
            MouseDoubleClick -= MouseWasDoubleClicked;

            ValueChanged += valuechangedHandler;
            MouseDoubleClick += MouseWasDoubleClicked;
            // Selects the whole number on focus, so typing replaces it.
            this.GotFocus += (sender, e) => this.Select(0, this.Value.ToString().Length);
            this.KeyDown += BindingSpinbox_KeyDown;
        }

        void BindingSpinbox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return || e.KeyData == Keys.Escape)
            {
                if (CommandCharPressed != null)
                    CommandCharPressed(this, EventArgs.Empty);
            }
        }

        public void Bind(IRangedIndexItem target)
        {
            _update = true;
            if (_target != null)
                _target.PropertyChanged -= target_propertychanged;
            _target = target;
            // The bounds are ordered even if the target reports them inverted: for example,
            // Minimum 10 and Maximum 2 give a range of 2 to 10.
            Minimum = (decimal)(_target.Minimum > _target.Maximum ? _target.Maximum : _target.Minimum);
            Maximum = (decimal)(_target.Maximum < _target.Minimum ? _target.Minimum : _target.Maximum);

            this.DecimalPlaces = _target.Decimals;
            try
            {
                // NumericUpDown throws when Value lies outside Minimum..Maximum, so an
                // out-of-range target value falls back to Minimum.
                this.Value = (decimal)_target.Value;
            }
            catch (ArgumentOutOfRangeException)
            {
                Value = Minimum;
            }
            this.DecimalPlaces = 2;

            // Removing the handler before adding it keeps only one subscription when the same
            // target is bound again.
            _target.PropertyChanged -= target_propertychanged;
            _target.PropertyChanged += target_propertychanged;
            _update = false;
        }
        private void valuechangedHandler(object sender, EventArgs e)
        {
            if (_target != null && !_update)
            {
                _update = true;
                // Maps the typed value to an index in the range table, then shows that table entry
                // clamped to the bounds. Setting Value on the next lines raises ValueChanged
                // again, which _update blocks.
                int newIndex = NumericTools.FindIndexInDoubleTable((float)Value, _target.GetRange());
                decimal newVal = (decimal)_target.GetRange()[newIndex];
                if (newVal > this.Maximum)
                    newVal = this.Maximum;
                if (newVal < this.Minimum)
                    newVal = this.Minimum;
                this.Value = newVal;

                _target.Index = newIndex;
                _update = false;
            }
        }
        void target_propertychanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // PropertyChanged may come from a worker thread. Invoke runs the update
                // synchronously on the control's thread.
                this.Invoke(new MethodInvoker(UpdateFromData));
                return;
            }
            UpdateFromData();
        }

        void UpdateFromData()
        {
            decimal newVal = (decimal)_target.Value;
            if (newVal > this.Maximum)
                newVal = this.Maximum;
            if (newVal < this.Minimum)
                newVal = this.Minimum;
            // Assigning only on a real change avoids raising a redundant ValueChanged.
            if (Value != newVal)
                Value = newVal;
        }

        private void MouseWasDoubleClicked(object sender, MouseEventArgs e)
        {
            // Double-clicks in the rightmost 21 pixels, where the spin buttons sit, open no popup.
            if (e.X < this.Width - 21 && _showpopup)
            {
                using (Form f = new UpDownPopup(this._target) { StartPosition = FormStartPosition.Manual, TopMost = true })
                    f.ShowDialog();
            }
        }

        /// <summary>
        /// The arrows step the target's index rather than Value, and the display follows when the
        /// target raises PropertyChanged.
        /// </summary>
        public override void DownButton()
        {
            _target.Index--;
        }

        public override void UpButton()
        {
            _target.Index++;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // The wheel moves the index by exactly one step per event, whatever the delta. _update
            // is held around the base call so any ValueChanged it raises does not reach the index.
            _target.Index += (e.Delta > 0 ? 1 : -1);
            _update = true;
            base.OnMouseWheel(e);
            _update = false;
        }
    }
}
