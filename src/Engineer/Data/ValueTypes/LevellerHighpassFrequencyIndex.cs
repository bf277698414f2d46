/*
 * Frequency index for a leveller's high-pass filter, fixed to 100 to 500 Hz on the shared
 * frequency table and shown without decimals.
 */
using System;
using Engineer.Data.ValueTypes;
using Engineer.Data.Engineer;
using System.Windows;
using Engineer.Properties;

namespace Engineer.Data.ValueTypes
{
    [Serializable()]
    public class LevellerHighpassFrequencyIndex : FrequencyIndex
    {
        /// <summary>
        /// The base constructor stores 100 and 500 as the bounds that SetMinMax compares and clamps
        /// against.
        /// </summary>
        public LevellerHighpassFrequencyIndex(string name)
            : base(name, 100, 500)
        { ;}
        ///////////////////////////////////////////////////////////////////////
        public override float[] GetRange()
        {
            return global::Torvora.Engineer.Constants.FrequencyDomain;
        }
        ///////////////////////////////////////////////////////////////////////
        public override string Unit
        {
            get { return "Hz"; }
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
                // Minimum and Maximum return constants rather than the stored bounds, so after
                // SetMinMax(200, 400) the value is clamped to 200 to 400, yet the limits still
                // read 100 and 500.
                return 100;
            }
        }
        ///////////////////////////////////////////////////////////////////////
        public override float Maximum
        {
            get
            {
                return 500;
            }
        }
        ///////////////////////////////////////////////////////////////////////
        public override int Decimals
        {
            get { return 0; }
        }
        ///////////////////////////////////////////////////////////////////////
        public override object Clone()
        {
            // Built through its own constructor, so the copy always starts with bounds 100 to 500
            // even if SetMinMax changed them here; only the index position is copied.
            LevellerHighpassFrequencyIndex lhfr = new LevellerHighpassFrequencyIndex(_my_name);
            lhfr._index = _index;
            return lhfr;
        }
    }
}
