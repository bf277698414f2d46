/*
 * Describes a frequency value bounded to 2000 to 10000 Hz, limits passed to the FrequencyIndex
 * base and repeated by Minimum and Maximum, with its steps taken from the shared
 * Constants.FrequencyDomain table.
 */
using System;
using Torvora.Engineer;


namespace Engineer.Data.ValueTypes
{
    [Serializable]
    public class LevellerLowpassFrequencyIndex : FrequencyIndex
    {
        public LevellerLowpassFrequencyIndex(string name)
            : base(name,2000,10000)
        {

        }

        public override float[] GetRange()
        {
            return Constants.FrequencyDomain;
        }

        public override string Unit
        {
            get { return "Hz"; }
        }

        public override float Minimum
        {
            get { return 2000; }
        }

        public override void SendData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override float Maximum
        {
            get { return 10000; }
        }

        /// <summary>
        /// Zero decimals means the value is shown in whole hertz.
        /// </summary>
        public override int Decimals
        {
            get { return 0; }
        }

        #region ICloneable Members

        public override object Clone()
        {
            // Copies _index directly in the initializer rather than through a setter.
            return new LevellerLowpassFrequencyIndex(this._my_name) { _index=this._index};
        }

        #endregion

    }
}
