using System;
using System.Windows.Forms;

using Engineer.Tools;
using Engi;
using System.ComponentModel;

namespace EngiControls
{
    /// <summary>
    /// Keeps a TrackBar and a ranged setting in step both ways; the _updating flag stops each
    /// side's change handler from echoing back into the other.
    /// </summary>
    public class BindingSlidebar : TrackBar
    {
        private IRangedIndexItem _target;
        private bool _updating = false;
        public BindingSlidebar()
            : base()
        {
            // Removing before adding leaves exactly one handler attached.
            ValueChanged -= new EventHandler(BarValueChanged);
            ValueChanged += new EventHandler(BarValueChanged);
        }
        public void Bind(IRangedIndexItem target)
        {
            _target = target;
            Minimum = (int)_target.Minimum;
            Maximum = (int)_target.Maximum;
            int val = (int)_target.Value;
            // The setting's value is compared before truncation, so 7.9 against Maximum 7
            // truncates to 7 and 0.5 truncates to 0.
            if (_target.Value > Maximum)
                val = Maximum;
            if (_target.Value < Minimum)
                val = Minimum;
            _updating = true;
            Value = val;
            _updating = false;
            _target.PropertyChanged -= new PropertyChangedEventHandler(TargetPropertyChanged);
            _target.PropertyChanged += new PropertyChangedEventHandler(TargetPropertyChanged);
        }
        void BarValueChanged(object sender, EventArgs e)
        {
            if ((_target != null) && (_updating == false))
            {
                _updating = true;
                // The bar only sets the setting's Index, using the bar position looked up in the
                // setting's range table.
                _target.Index = NumericTools.FindIndexInDoubleTable(this.Value, _target.GetRange());
                _updating = false;
            }
        }
        void TargetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((_updating == false) && (_target != null))
            {
                _updating = true;
                float val = _target.Value;
                if (val > Maximum)
                    val = Maximum;
                if (val < Minimum)
                    val = Minimum;
                // Assigning only on change avoids raising ValueChanged needlessly.
                if (Value != (int)val)
                    Value = (int)val;
                _updating = false;
            }
        }
    }
}
