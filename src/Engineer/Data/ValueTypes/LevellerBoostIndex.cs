/*
 * Index type for a leveller's maximum gain in decibels, with selectable values taken from
 * Leveller.DomainMaxGain and shown with one decimal.
 */
using System;
using Engineer.Data.ValueTypes;
using Engineer.Properties;
using Engineer.Data.Engineer;

namespace Engineer.Data.ValueTypes
{
    [Serializable()]
    public class LevellerBoostIndex : ABoundIndex
    {
        public LevellerBoostIndex(string name)
            : base(name)
        { }
        ///////////////////////////////////////////////////////////////////////
        public override float[] GetRange()
        {
            // Returns the shared array itself, so Minimum and Maximum follow whatever that table
            // holds.
            return Engineer.Leveller.DomainMaxGain;
        }
        ///////////////////////////////////////////////////////////////////////
        public override string Unit
        {
            get { return "dB"; }
        }
        ///////////////////////////////////////////////////////////////////////
        public override void SendData()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        ///////////////////////////////////////////////////////////////////////
        public override float Minimum
        {
            get
            {
                // Minimum is the first entry and Maximum the last, so they describe the limits
                // only if the table is in rising order; an empty table makes both throw
                // IndexOutOfRangeException.
                return GetRange()[0];
            }
        }
        ///////////////////////////////////////////////////////////////////////
        public override float Maximum
        {
            get
            {
                return GetRange()[GetRange().Length - 1];
            }
        }
        ///////////////////////////////////////////////////////////////////////
        public override int Decimals
        {
            get
            {
                return 1;
            }
        }
        ///////////////////////////////////////////////////////////////////////
        public override object Clone()
        {
            // The copy carries the name and the index position of this instance.
            object o = new LevellerBoostIndex(_my_name);
            (o as LevellerBoostIndex)._index = _index;
            return o;
        }
    }
}
