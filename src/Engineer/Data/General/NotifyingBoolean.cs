using System;

namespace Engineer.Data.General
{
    /// <summary>
    /// A boolean that raises PropertyChanged, under its own name, only when it really changes.
    /// </summary>
    [Serializable]
    public class NotifyingBoolean : NotifiedValue<bool>, ICloneable
    {
        public NotifyingBoolean() : base(null) { }

        public NotifyingBoolean(string name) : base(name) { }

        public object Clone()
        {
            return new NotifyingBoolean(_name) { Value = Value };
        }
    }
}
