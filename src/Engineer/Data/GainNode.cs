using System;
using System.Linq;
using Engineer.Data.ValueTypes;
using Engineer.Data.General;


namespace Engineer.Data
{
    /// <summary>
    /// Base Class for a Node that has a Gain and a SignalRouter 
    /// 
    /// normaly all "Gain" instances need to have this signal route, too.
    /// </summary>
    [Serializable]
    public class GainNode : IBaseDataContainer, System.ICloneable
    {
        private bool _isSlave;
        public bool IsSlave
        {
            get { return _isSlave; }
            set { _isSlave = value; }
        }
        /// <summary>
        /// Constructor. Pass it the Index of this object as a string
        /// </summary>
        /// <param name="index"></param>
        public  GainNode(int index) 
        {
            this._index = index;
        }
        /// <summary>
        /// Routed and Gain are fields that ComBinding finds by reflection. Once the node is bound,
        /// changing either one triggers SendData for the whole node.
        /// </summary>
        public  NotifyingBoolean Routed = new NotifyingBoolean("Routed");
        protected GainIndex _gain;
        protected int _index;

        public GainIndex Gain
        {
            get
            {
                // Creates a default gain on first access, so readers never get null.
                if (_gain == null) 
                {
                    _gain = new GainIndex("Gain");
                }
                return _gain;
            }
            // Null assignments are ignored, which keeps Gain non-null.
            set { if (value != null) { _gain = value; }}
        }
        /// <summary>
        /// This Property has to be set correctly when creating child objects of GainNode
        /// == the same as the Nodes index in the protocol context
        /// </summary>

        public int NodeIndex
        {
            get 
            {
                if (object.ReferenceEquals(_index, null)) { _index = 0; }
                return _index; 
            }
        }
        public int outputnr;
        public int inputnr;
        /// <summary>
        /// Both Signalrouter and Gain should be Cloneable, so every object inheritating from GainNode needs to be cloneable too
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // Gain and Routed are cloned, and NodeIndex and the input/output numbers are copied.
            // IsSlave is not copied. The clone is not bound, so it sends nothing until
            // BindToComdriver is called on it.
            return new GainNode(_index) { Gain = Gain.Clone() as GainIndex, Routed = Routed.Clone() as NotifyingBoolean,inputnr=this.inputnr,outputnr=this.outputnr};
        }

        public int GainIndex
        {
            get { return Gain.Index; }
        }
        public void UnHook()
        {
            if (Gain != null)
            {
                Gain.UnHook();
            }
            if (Routed != null)
                Routed.UnHook();
        }
        public void SetGainIndex(int gindex, object sender)
        {
            Gain.Index = gindex;

        }
        /// <summary>
        /// Send Data (gainindex is mandatory) to device
        /// </summary>
        public void SendData()
        {
            // The node passes itself as both the data and the sender.
            Static.Communication.protocolHandler.SendGainNodeData(this, this);
        }

        /// <summary>
        /// data must be a GainNode. Any other IBaseDataContainer leaves copy null and throws on the
        /// next line.
        /// </summary>
        public void Paste(IBaseDataContainer data)
        {
            if (data != null)
            {
                var copy = data as GainNode;
                Gain.Paste(copy.Gain);
                this.Routed.Value = copy.Routed.Value;
                // Sends once, after both gain and routing have been updated.
                this.SendData();
               
            }
        }

        public void BindToComdriver()
        {
            ComBinding.BindToComdriver(this);
        }
    }
}
