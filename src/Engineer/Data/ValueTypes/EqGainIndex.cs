/*
 * Gain index for equalizer gains. It starts at Constants.nullDbEqGain, and its range, hence its
 * Minimum and Maximum, comes from Constants.eqGainDomain.
 */
using System;
using Torvora.Engineer;

namespace Engineer.Data.ValueTypes
{
    [Serializable]
    public class EqGainIndex : GainIndex
    {
        public EqGainIndex(string name) : base(name) { this._index = Constants.nullDbEqGain; }

        public override float[] GetRange()
        {
            return Constants.eqGainDomain;
        }
    }
}
