/*
 * A DomainUpDown that steps through a bound float array by index rather than through its Items
 * list, showing the selected value as its text. Arrow keys, spin buttons and Return all go through
 * the range-checked selectedIndex setter and then raise IndexChanged; until BindDomain supplies an
 * array, the setter ignores every step.
 */
using System;
using System.Windows.Forms;
using Engineer.Tools;

namespace Engineer.UIComponents
{
    public class DomainControl : DomainUpDown
    {
        public delegate void IndexChangedHandle(object sender);
        public event IndexChangedHandle IndexChanged;
        protected float[] domain;
        private int _selectedIndex = 0;

        protected void OnIndexchanged() { if (IndexChanged != null) IndexChanged(this); }

        /// <summary>
        /// Out-of-range values are dropped silently, so stepping past either end leaves the index
        /// where it was.
        /// </summary>
        protected int selectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                if (domain == null) return;
                if (value >= domain.Length) return;
                if (value < 0) return;
                _selectedIndex = value;
                if (!string.IsNullOrEmpty(domain[_selectedIndex].ToString()))
                    SetText();
            }
        }

        public void SetText()
        {
            if (InvokeRequired)
            {
                // Text must be set on the UI thread, so calls from other threads are re-run there
                // through Invoke.
                Invoke(new MethodInvoker(SetText));
                return;
            }
            Text = domain[_selectedIndex].ToString();
        }

        public DomainControl()
            : base()
        {
            // OnKeyDown steps on the arrow keys itself; the base would step a second time.
            InterceptArrowKeys = false;
        }


        /// <summary>
        /// Binding resets neither the index nor the text; both stay as they were until the next
        /// step.
        /// </summary>
        public bool BindDomain(float[] domain)
        {
            this.domain = domain;
            return true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Down)
            {
                selectedIndex -= 1;
                // Raised after every attempt, even when the setter rejected it at an end of the
                // domain.
                OnIndexchanged();
            }
            if (e.KeyData == Keys.Up)
            {
                selectedIndex += 1;
                OnIndexchanged();
            }

            if (e.KeyData == Keys.Return)
            {
                try
                {
                    float value = (float)NumericTools.ToDouble(Text);
                    // The typed value is mapped to an index through NumericTools; text that fails
                    // to parse is replaced by the current value, and IndexChanged fires either
                    // way.
                    selectedIndex = NumericTools.FindIndexInDoubleTable(value, domain);
                }
                catch (System.FormatException)
                {
                    Text = domain[_selectedIndex].ToString();
                }
                finally
                {
                    OnIndexchanged();
                }
            }
            base.OnKeyDown(e);
        }

        public override void UpButton()
        {
            selectedIndex += 1;
            OnIndexchanged();
        }

        public override void DownButton()
        {
            selectedIndex -= 1;
            OnIndexchanged();
        }
    }
}
