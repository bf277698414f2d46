/*
 * Bundles an input filter pool, a set of simple engineer settings and a cache of routing gain
 * nodes into one cloneable, serializable preset. A gain node is fetched from the workspace routing
 * data the first time it is requested by index or channel and is then kept in the preset, so later
 * lookups and SendData reuse the same objects. SendData pushes the filters first, then the simple
 * settings, then the gain nodes; UnHook detaches the filters and the gain nodes.
 */
using System;
using Engineer.Data.OutputData;
using System.Runtime.Serialization;
using Engineer.Data.Engineer;

namespace Engineer.Data
{
    [Serializable()]
    public class InputPreset : IBaseDataContainer, ICloneable
    {
        /// <summary>
        /// Marked optional for deserialization, so it can come back null; the GainNodes getter
        /// replaces a null with an empty collection.
        /// </summary>
        [OptionalField()]
        private IndexedBaseDataCollection _gainNodes = new IndexedBaseDataCollection();

        public IndexedBaseDataCollection GainNodes
        {
            get
            {
                if (object.ReferenceEquals(null, _gainNodes))
                    GainNodes = new IndexedBaseDataCollection();
                return _gainNodes;
            }
            private set
            {
                _gainNodes = value;
            }
        }

        public InputFilterPool InputFilters = new InputFilterPool();

        EngineerSimple _engineerSimple = new EngineerSimple();


        /// <summary>
        /// Uses the same lazy replacement as GainNodes, so callers never see a null settings
        /// object.
        /// </summary>
        internal EngineerSimple _engineerSimpleData
        {
            get
            {
                if (object.ReferenceEquals(null, _engineerSimple))
                    _engineerSimple = new EngineerSimple();
                return _engineerSimple;
            }
            set
            {
                _engineerSimple = value;
            }
        }

        #region IBaseDataContainer Members

        public void Paste(IBaseDataContainer data)
        {
            throw new Exception("Paste not implemented for presets");
        }

        /// <summary>
        /// Always false; assigning any value throws.
        /// </summary>
        public bool IsSlave
        {
            get
            {
                return false;
            }
            set
            {
                throw new Exception("Preset data cannot be enslaved");
            }
        }

        #endregion

        public GainNode GetInputNodeByChannel(int channel)
        {
            // Channel 1 maps to index 104 and channel 24 to 127; no range check is done here.
            int index = channel + 104 - 1;//(1 - 24 kanaler)
            return GetInputNodeByIndex(index); 
        }

        public GainNode GetInputNodeByIndex(int i)
        {
            // Returns the cached node; a stored entry that is not a GainNode comes back as null
            // through the as cast.
            if (GainNodes.ContainsKey(i))
            {
                return GainNodes[i] as GainNode;
            }
            // On the first lookup for this index the node is fetched from the routing data and
            // cached, so later calls return the same object.
            GainNode returnValue = GetInputNode(i);
            GainNodes.Add(i, returnValue);
            return returnValue;
        }

        public GainNode GetInputNode(int index)
        {	
            GainNode returnValue = Static.Workspace.RoutingData.InputNode(index);

            // For indices 130 to 135 inclusive the node is marked as routed, with the driver's
            // CanSend switched off around the assignment and back on afterwards. Channels 1 to 24
            // map below this range.
            if ((index >= 130) && (index <= 135))
            {
                Static.Communication.protocolHandler.ComDriver.CanSend = false;
                returnValue.Routed.Value = true;
                Static.Communication.protocolHandler.ComDriver.CanSend = true;
            }

            return returnValue;
        }
        #region ICloneable Members

        public object Clone()
        {
            // This makes a deep copy of the filters, simple settings and gain nodes. It reads them
            // through the getters, so a preset saved without the gain nodes copies an empty set.
            return new InputPreset() 
            { 
                InputFilters = InputFilters.Clone() as InputFilterPool,
                _engineerSimple = _engineerSimpleData.Clone() as EngineerSimple,
                _gainNodes = GainNodes.Clone() as IndexedBaseDataCollection
            };
        }

        #endregion

        #region IBaseDataContainer Members


        public void SendData()
        {
            if (IsSlave)
                return;
            foreach (var filter in InputFilters.Values)
            {
                filter.SendData();
            }
            _engineerSimpleData.SendData();
            GainNodes.SendData();
        }

        #endregion


        public void UnHook()
        {
            foreach (BaseFilter filter in InputFilters.Values)
            {
                filter.UnHook();
            }
            GainNodes.UnHook();
        }

        #region INamed Members

        public string Name
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion
    }
}
