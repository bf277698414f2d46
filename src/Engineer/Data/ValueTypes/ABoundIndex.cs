using System;
using System.ComponentModel;
using Engineer.Tools;

namespace Engineer.Data.ValueTypes
{
    /// <summary>
    /// An index into the table GetRange() returns; the index is what is stored and sent to the
    /// device, Value is the table entry it points at.
    /// </summary>
    [Serializable]
    public abstract class ABoundIndex : INotifiedDataChange, IRangedIndexItem, ICloneable
    {
        protected string _my_name;
        protected int _index;

        protected ABoundIndex() { }

        protected ABoundIndex(string name)
        {
            _my_name = name;
        }

        #region abstract members
        public abstract float[] GetRange();
        public abstract float Minimum { get; }
        public abstract float Maximum { get; }
        public abstract int Decimals { get; }
        public abstract string Unit { get; }
        public abstract void SendData();
        public abstract object Clone();
        #endregion

        /// <summary>
        /// Clamped into the table; PropertyChanged is raised only when the index changes.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set
            {
                int last = GetRange().Length - 1;
                if (value > last) value = last;
                if (value < 0) value = 0;
                if (value == _index) return;
                _index = value;
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(_my_name));
            }
        }

        /// <summary>
        /// Setting a value snaps it to the nearest table entry.
        /// </summary>
        public float Value
        {
            get { return GetRange()[_index]; }
            set { Index = NumericTools.FindIndexInDoubleTable(value, GetRange()); }
        }

        public void Paste(ABoundIndex source)
        {
            Index = source.Index;
        }

        public override string ToString()
        {
            return Value.ToString("F" + Decimals) + " " + Unit;
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void UnHook()
        {
            PropertyChanged = null;
        }
    }
}
