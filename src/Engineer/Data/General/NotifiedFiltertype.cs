/*
 * Holds one FilterType and raises PropertyChanged, named "FilterType" rather than "Value", only
 * when a different value is assigned. Every handler is detached before serialization. A clone
 * carries the value but no subscribers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Torvora.Engineer;
using System.Runtime.Serialization;
namespace Engineer.Data.General
{
    [Serializable]
    public class NotifiedFiltertype : INotifiedDataChange, INotifyPropertyChanged, ICloneable
    {
        FilterType _type;
        public FilterType Value
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("FilterType"));
                }
            }
        }

        [OnSerializing]
        public void OnSerializing(StreamingContext c)
        {
            // Handlers are removed for good and not restored after serializing, so earlier
            // subscribers stay unhooked afterwards and the formatter does not write them out with
            // the event.
            UnHook();
        }

        public void UnHook()
        {

            if (PropertyChanged != null)
            {
                Delegate[] delList = PropertyChanged.GetInvocationList();
                foreach (Delegate del in delList)
                {
                    PropertyChanged -= del as PropertyChangedEventHandler;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region IClonable Members

        public object Clone()
        {
            // Sets the field directly, so cloning raises no event.
            return new NotifiedFiltertype { _type = this.Value };
        }

        #endregion
    }
}
