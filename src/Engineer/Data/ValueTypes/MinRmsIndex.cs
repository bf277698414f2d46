using System;

namespace Engineer.Data.ValueTypes
{
    /// <summary>
    /// Action threshold in dB, stepping over Leveller.DomainActionThreshold; the device gets 6 - Index.
    /// </summary>
    [Serializable()]
    public class MinRmsIndex : ABoundIndex
    {
        public MinRmsIndex(string name)
            : base(name)
        { }
        ///////////////////////////////////////////////////////////////////////
        public override float[] GetRange()
        {
            return Engineer.Leveller.DomainActionThreshold;
        }
        ///////////////////////////////////////////////////////////////////////
        public override string Unit
        {
            get { return "dB"; }
        }
        ///////////////////////////////////////////////////////////////////////
        public override void SendData()
        {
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
                return GetRange()[GetRange().Length - 1];
            }
        }
        ///////////////////////////////////////////////////////////////////////
        public override int Decimals
        {
            get
            {
                return 0;
            }
        }
        ///////////////////////////////////////////////////////////////////////
        public override object Clone()
        {
            MinRmsIndex neu = new MinRmsIndex(_my_name);
            neu._index = this._index;
            return neu;
        }
    }
}
