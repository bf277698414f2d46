using System;

namespace Engineer.Data.ValueTypes
{
    /// <summary>
    /// A string, empty at first, that raises PropertyChanged, under its own name, only when it
    /// really changes.
    /// </summary>
    [Serializable]
    public class NotifyingString : NotifiedValue<string>, ICloneable
    {
        public NotifyingString(string name) : base(name)
        {
            Value = "";
        }

        public override string ToString()
        {
            return Value;
        }

        public object Clone()
        {
            return new NotifyingString(_name) { Value = Value };
        }
    }
}
