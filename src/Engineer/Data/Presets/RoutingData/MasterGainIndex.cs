/*
 * Gain index with Maximum overridden to 0; everything else, including Minimum, is inherited from
 * GainIndex.
 */
using System;

using Engineer.Data.Engineer;
using Engineer.Data.ValueTypes;

namespace Engineer.Data.Presets.RoutingData {
    [Serializable]
    public class MasterGainIndex : GainIndex {
        public override float Maximum {
            get {
                return 0f;
            }
        }
        public MasterGainIndex(string name) : base(name) {
        }
    }
}
