/*
 * Master gain routing node that starts routed with a MasterGainIndex gain; Clone copies both
 * values.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Engineer.Data.ValueTypes;

namespace Engineer.Data.Presets.RoutingData
{
    [Serializable()]
    public class MasterGainNode : GainNode
	{
        public MasterGainNode(int index):base(index)
        {
            this._gain = new MasterGainIndex("Gain");
            this.Routed.Value =true;
        }

        public override object Clone()
        {
            // Nested initializers set Value on the Routed and Gain objects the constructor
            // created.
            return new MasterGainNode(this._index) { Routed = { Value = this.Routed.Value }, Gain = { Value = this.Gain.Value } };
        }

    }
}
