using System;
using System.ComponentModel;

namespace Engineer.Data.General
{
    /// <summary>
    /// A boolean that raises PropertyChanged, under its own name, only when it really changes.
    /// </summary>
    [Serializable]
    public class NotifyingBoolean : INotifiedDataChange, ICloneable
    {
        private readonly string _name;
        private bool _value;

        public NotifyingBoolean() : this(null) { }

        public NotifyingBoolean(string name)
        {
            _name = name;
        }

        public bool Value
        {
            get { return _value; }
            set
            {
                if (_value == value) return;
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

        public object Clone()
        {
            return new NotifyingBoolean(_name) { _value = _value };
        }
    }
}
