/*
 * Bass creator gain node that starts routed, with a BcrGainIndex labelled "Gain". Clone rebuilds
 * it from the same index with a cloned gain and routing flag, and copies the input and output
 * numbers.
 */
using System;
using Engineer.Data.General;

namespace Engineer.Data.BasscreatorData {
    [Serializable]
    public class BcrGainNode : GainNode {

        public BcrGainNode(int index)
            : base(index) {
            Gain = new BcrGainIndex("Gain");
            this.Routed.Value = true;
        }

        public override object Clone() {
            return new BcrGainNode(this._index) { Gain = this.Gain.Clone() as BcrGainIndex, Routed = this.Routed.Clone() as NotifyingBoolean, inputnr = this.inputnr, outputnr = this.outputnr };
        }
    }
}
