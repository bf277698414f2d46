using System.ComponentModel;
using System.Windows.Forms;
using Engineer.Data.ValueTypes;

namespace Engi
{
    /// <summary>
    /// Read-only counterpart of BindingTextbox: shows a NotifyingString and follows its changes,
    /// which may arrive from the serial reader thread.
    /// </summary>
    public class BindingLabel : Label
    {
        private NotifyingString _target;

        public void Bind(NotifyingString target)
        {
            if (_target != null)
            {
                _target.PropertyChanged -= TargetChanged;
            }
            _target = target;

            Text = target.ToString();
            target.PropertyChanged += TargetChanged;
        }

        private void TargetChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                try
                {
                    BeginInvoke(new MethodInvoker(ShowTarget));
                }
                catch (System.InvalidOperationException)
                {
                    // The window went away meanwhile; there is nothing left to show.
                }
                return;
            }
            ShowTarget();
        }

        private void ShowTarget()
        {
            if (_target != null && !IsDisposed)
            {
                Text = _target.ToString();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _target != null)
            {
                _target.PropertyChanged -= TargetChanged;
            }
            base.Dispose(disposing);
        }
    }
}
