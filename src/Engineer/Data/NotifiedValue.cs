using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Engineer.Data
{
    /// <summary>
    /// A value of type T that raises PropertyChanged, under its name ("Value" unless a subclass
    /// gives another), when it really changes.
    /// </summary>
    [Serializable]
    public class NotifiedValue<T> : INotifiedDataChange
    {
        protected readonly string _name;
        private T _value;

        public NotifiedValue() : this("Value") { }

        protected NotifiedValue(string name)
        {
            _name = name;
        }

        public T Value
        {
            get { return _value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value)) return;
                _value = value;
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(_name));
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
