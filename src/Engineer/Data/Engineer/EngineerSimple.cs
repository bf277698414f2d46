/*
 * Holds three gain nodes for the overall, treble and bass levels and hands them out through
 * getters that rebuild a missing node and mark it routed. The nodes are sent, unhooked or cloned
 * as a group. SendData does nothing while IsSlave is set, and Paste is not supported.
 */
using System;
using Engineer.Data.BasscreatorData;

namespace Engineer.Data.Engineer
{
    [Serializable]
    class EngineerSimple : IBaseDataContainer, ICloneable
    {
        private BcrGainNode _overall_gain = new BcrGainNode(134);
        public GainNode OverallGain
        {
            get
            {
                // A null field is replaced with a fresh node built with the same constructor
                // argument as the initializer. A null can come, for example, from an as-cast in
                // Clone that failed.
                if (object.ReferenceEquals(null, _overall_gain)) _overall_gain = new BcrGainNode(134);
                // Every read marks the node as routed, so callers never get an unrouted gain
                // through this property.
                _overall_gain.Routed.Value = true;
                return _overall_gain;
            }
        }

        private BcrGainNode _treble_gain = new BcrGainNode(133);
        public GainNode TrebleGain
        {
            get
            {
                if (object.ReferenceEquals(null, _treble_gain)) _treble_gain = new BcrGainNode(133);
                _treble_gain.Routed.Value = true;
                return _treble_gain;
            }
        }

        private BcrGainNode _bass_gain = new BcrGainNode(132);
        public GainNode BassGain
        {
            get
            {
                if (object.ReferenceEquals(null, _bass_gain)) _bass_gain = new BcrGainNode(132);
                _bass_gain.Routed.Value = true;
                return _bass_gain;
            }
        }
        private bool _isSlave;
        public bool IsSlave
        {
            get
            {
                return _isSlave;
            }
            set
            {
                _isSlave = value;
            }
        }
        public void UnHook()
        {
            _overall_gain.UnHook();
            _treble_gain.UnHook();
            _bass_gain.UnHook();
        }
        public void SendData()
        {
            if (IsSlave) return;
            // Sends in the order overall, bass, treble, which is not the order the fields are
            // declared in.
            OverallGain.SendData();
            BassGain.SendData();
            TrebleGain.SendData();
        }

        public object Clone()
        {
            EngineerSimple es = new EngineerSimple();
            // Reading through the getters marks the source nodes routed before they are cloned.
            // The copy's IsSlave stays at its default of false because only the three gains are
            // copied.
            es._bass_gain = this.BassGain.Clone() as BcrGainNode;
            es._overall_gain = this.OverallGain.Clone() as BcrGainNode;
            es._treble_gain = this.TrebleGain.Clone() as BcrGainNode;
            return es;
        }


        public void Paste(IBaseDataContainer data)
        {
            throw new Exception("Paste not implemented for engineer data");
        }
    }
}
