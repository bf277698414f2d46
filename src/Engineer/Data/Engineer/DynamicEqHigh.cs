/*
 * Concrete dynamic equaliser whose cutoff frequency is bounded to 2000 to 10000 Hz; everything
 * else comes from DynamicEq.
 */
using System;
using Engineer.Tools;
using Engineer.EngControls;
using Engineer.Data.ValueTypes;

namespace Engineer.Data.Engineer
{
    [Serializable()]
    public class DynamicEqHigh : DynamicEq
    {
        private FrequencyIndex _cutoff = new FrequencyIndex("CutoffFrequency", 2000, 10000);

        public override FrequencyIndex CutoffFrequency
        {
            get
            {
                // If the field is null it is recreated with the same bounds, so the getter never
                // returns null.
                if (null == _cutoff)
                {
                    _cutoff = new FrequencyIndex("CutoffFrequency", 2000, 10000);
                }
                return _cutoff;
            }
        }
    }

}
