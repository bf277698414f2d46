using System;
using System.ComponentModel;

namespace Engineer.Data.ValueTypes
{
    /// <summary>
    /// A string that raises PropertyChanged, under its own name, only when it really changes.
    /// </summary>
    [Serializable]
    public class NotifyingString : INotifiedDataChange, ICloneable
    {
        private readonly string _name;
        private string _value = "";

        public NotifyingString(string name)
        {
            _name = name;
        }

        public string Value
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

        public override string ToString()
        {
            return _value;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void UnHook()
        {
            PropertyChanged = null;
        }

        public object Clone()
        {
            return new NotifyingString(_name) { _value = _value };
        }
    }
}
