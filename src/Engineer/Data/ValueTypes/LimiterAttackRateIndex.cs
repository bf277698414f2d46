/*
 * A bound index whose steps come from Limiter.AttackRange and which is shown with no decimals.
 * Minimum and Maximum read the first and last entries of that array, so an empty range makes both
 * throw.
 */
using System;

using Engineer.Data.General;

namespace Engineer.Data.ValueTypes
{
    [Serializable]
    public class LimiterAttackRateIndex : ABoundIndex
    {
        public LimiterAttackRateIndex(string name) : base(name) { }

        public override float[] GetRange()
        {
            return Limiter.AttackRange;
        }
        public override string Unit
        {
            get { return "1/rel"; }
        }

        public override void SendData() { }

        public override float Minimum
        {
            get
            {
                return GetRange()[0];
            }
        }

        public override float Maximum
        {
            get
            {
                return GetRange()[GetRange().Length - 1];
            }
        }

        public override int Decimals
        {
            get
            {
                return 0;
            }
        }

        public override object Clone()
        {
            // Copies only the name and the current index. The range itself is always read from
            // Limiter.
            return new LimiterAttackRateIndex(this._my_name) { _index = this._index };
        }
    }
}
