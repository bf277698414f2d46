/*
 * Index type for an equaliser's maximum boost or cut in decibels, shown with one decimal. Its
 * selectable values come from DynamicEq.Domain, so it spans 0 to 31.
 */
using System;
using Engineer.Data.ValueTypes;
using Engineer.Properties;
using Engineer.Data.Engineer;

namespace Engineer.Data.ValueTypes
{
    [Serializable()]
    public class EqBoostIndex : ABoundIndex
    {
        public EqBoostIndex(string name)
            : base(name)
        { }
        ///////////////////////////////////////////////////////////////////////
        public override float[] GetRange()
        {
            // Returns the shared static array itself rather than a copy, so any change to it
            // affects every boost and cut index.
            return Engineer.DynamicEq.Domain;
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
                return GetRange()[0];
            }
        }
        ///////////////////////////////////////////////////////////////////////
        public override float Maximum
        {
            get
            {
                // The first and last entries of Domain give 0 and 31; GetRange is called twice but
                // returns the same array each time.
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
            // The copy gets the name and the index position of this instance.
            return new EqBoostIndex(_my_name) {_index = _index};
        }
    }
}
