using System;
using System.ComponentModel;
using System.Windows.Forms;
using Engineer.Data.General;

namespace Engi
{
    /// <summary>
    /// Keeps a check box and a NotifyingBoolean in step both ways. Data events from other
    /// threads are marshalled with BeginInvoke; a flag stops each side echoing the other.
    /// </summary>
    internal sealed class CheckBoxBinding
    {
        private readonly CheckBox _box;
        private readonly bool _inverted;
        private NotifyingBoolean _target;
        private bool _updating;

        /// <param name="inverted">True when the box is checked while the value is false</param>
        public CheckBoxBinding(CheckBox box, bool inverted)
        {
            _box = box;
            _inverted = inverted;
            _box.CheckedChanged += BoxCheckedChanged;
        }

        /// <summary>
        /// Moves the binding to target, unhooking the previous one, and shows its value.
        /// </summary>
        public void Bind(NotifyingBoolean target)
        {
            if (_target != null)
                _target.PropertyChanged -= TargetPropertyChanged;
            _target = target;
            _target.PropertyChanged += TargetPropertyChanged;
            ShowValue();
        }

        /// <summary>
        /// Lets go of the value, e.g. when the box is disposed.
        /// </summary>
        public void Unbind()
        {
            if (_target != null)
                _target.PropertyChanged -= TargetPropertyChanged;
            _target = null;
        }

        private void BoxCheckedChanged(object sender, EventArgs e)
        {
            if (_updating || _target == null) return;
            _updating = true;
            try
            {
                _target.Value = _box.Checked != _inverted;
            }
            finally
            {
                _updating = false;
            }
        }

        private void TargetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_box.InvokeRequired)
            {
                _box.BeginInvoke(new MethodInvoker(ShowValue));
                return;
            }
            // The change came from this box itself.
            if (_updating) return;
            ShowValue();
        }

        /// <summary>
        /// Reads the value when it runs, so a late marshalled call shows the current state.
        /// </summary>
        private void ShowValue()
        {
            if (_target == null) return;
            _updating = true;
            try
            {
                _box.Checked = _target.Value != _inverted;
            }
            finally
            {
                _updating = false;
            }
        }
    }
}
