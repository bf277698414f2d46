using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Engineer.Data
{
    /// <summary>
    /// A value of type T that raises PropertyChanged("Value") when it really changes.
    /// </summary>
    [Serializable]
    public class NotifiedValue<T> : INotifiedDataChange
    {
        private T _value;

        public T Value
        {
            get { return _value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value)) return;
                _value = value;
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("Value"));
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void UnHook()
        {
            PropertyChanged = null;
        }
    }
}
