using System.ComponentModel;
using System.Windows.Forms;
using Engineer.Tools;

namespace Engi
{
    /// <summary>
    /// Forwards every member to the item set last and raises PropertyChanged on the owner's
    /// UI thread, so a control bound to it once follows rebinding and cross-thread changes.
    /// </summary>
    internal sealed class MarshalledIndex : IRangedIndexItem
    {
        private readonly Control _owner;
        private IRangedIndexItem _target;

        public MarshalledIndex(Control owner)
        {
            _owner = owner;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Unhooks the previous item and hooks target.
        /// </summary>
        public void SetTarget(IRangedIndexItem target)
        {
            if (_target != null)
                _target.PropertyChanged -= TargetPropertyChanged;
            _target = target;
            _target.PropertyChanged += TargetPropertyChanged;
        }

        /// <summary>
        /// Unhooks the item, e.g. when the owner closes.
        /// </summary>
        public void Detach()
        {
            if (_target != null)
                _target.PropertyChanged -= TargetPropertyChanged;
        }

        public float Minimum { get { return _target.Minimum; } }
        public float Maximum { get { return _target.Maximum; } }
        public int Decimals { get { return _target.Decimals; } }
        public string Unit { get { return _target.Unit; } }

        public float Value
        {
            get { return _target.Value; }
            set { _target.Value = value; }
        }

        public int Index
        {
            get { return _target.Index; }
            set { _target.Index = value; }
        }

        public float[] GetRange()
        {
            return _target.GetRange();
        }

        private void TargetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_owner.InvokeRequired)
            {
                _owner.BeginInvoke(new MethodInvoker(() => Raise(e)));
                return;
            }
            Raise(e);
        }

        private void Raise(PropertyChangedEventArgs e)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}
