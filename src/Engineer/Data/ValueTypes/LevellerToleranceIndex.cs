/*
 * Index type for a leveller's tolerance in whole decibels, with selectable values taken from
 * Leveller.DomainTolerance.
 */
using System;
using Engineer.Data.ValueTypes;
using Engineer.Properties;
using Engineer.Data.Engineer;

namespace Engineer.Data.ValueTypes
{
    [Serializable()]
    public class LevellerToleranceIndex : ABoundIndex
    {
        public LevellerToleranceIndex(string name)
            : base(name)
        { }
        ///////////////////////////////////////////////////////////////////////
        public override float[] GetRange()
        {
            // Returns the shared array itself, so this index follows any change to that table.
            return Engineer.Leveller.DomainTolerance;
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
                // The first table entry is reported as Minimum and the last as Maximum; both throw
                // IndexOutOfRangeException on an empty table.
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
                // Zero decimals, so tolerance values are shown as whole numbers.
                return 0;
            }
        }
        ///////////////////////////////////////////////////////////////////////
        public override object Clone()
        {
            // Only the name and the index position pass to the copy.
            LevellerToleranceIndex neu = new LevellerToleranceIndex(_my_name);
            neu._index = this._index;
            return neu;
        }
    }
}
