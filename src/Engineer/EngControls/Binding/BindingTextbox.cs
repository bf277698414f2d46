/*
 * Keeps a text box and a NotifyingString in step both ways: typing writes the text into the
 * string's Value, and a change on the string rewrites the text.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Engineer.Data.ValueTypes;

namespace Engineer.EngControls.Binding
{
    public class BindingTextbox : TextBox
    {
        private NotifyingString _target;

        public void Bind(NotifyingString target)
        {
            if (_target != null)
                _target.PropertyChanged -= TargetChanged;
            _target = target;

            Text = target.ToString();

            KeyPress += BindingTextbox_KeyPress;

            // Removing before adding keeps one subscription even when the same target is bound
            // again.
            target.PropertyChanged -= TargetChanged;
            target.PropertyChanged += TargetChanged;


            TextChanged -= TextChangedHere;
            TextChanged += TextChangedHere;
        }

        private void BindingTextbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if(e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }

        private void TextChangedHere(object sender, System.EventArgs e)
        {
            _target.Value = Text;
        }

        private void TargetChanged(object sender, PropertyChangedEventArgs e)
        {
                // The comparison stops the echo: setting Text raises TextChanged, which writes
                // Value back and raises this handler again, where the strings now match.
                if(Text != _target.ToString())
                {
                    Text = _target.ToString();
                    
                }
        }
    }

    
}
