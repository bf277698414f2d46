using System;

namespace Engineer.Data.ValueTypes
{
    /// <summary>
    /// Correction speed, stepping over Leveller.DomainSpeed.
    /// </summary>
    [Serializable()]
    public class LevellerCorrectionSpeedIndex : ABoundIndex
    {
        public LevellerCorrectionSpeedIndex(string name)
            : base(name)
        { }
        ///////////////////////////////////////////////////////////////////////
        public override float[] GetRange()
        {
            return Engineer.Leveller.DomainSpeed;
        }
        ///////////////////////////////////////////////////////////////////////
        public override string Unit
        {
            get { return "s"; }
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
                return 1;
            }
        }
        ///////////////////////////////////////////////////////////////////////
        public override object Clone()
        {
            LevellerCorrectionSpeedIndex neu = new LevellerCorrectionSpeedIndex(_my_name);
            neu._index = this._index;
            return neu;
        }
    }
}
