using System;
using Engineer.Data.BasscreatorData;
using Engineer.Data.ValueTypes;

namespace Engineer.Data
{
    /// <summary>
    /// The Bass Creator: its base frequency and its input and output volumes (nodes 130, 131).
    /// The three are fields of their own types, so ComBinding sends them when they change.
    /// </summary>
    [Serializable]
    public class BassCreatorData : IBaseDataContainer, ICloneable
    {
        private BcrGainNode _inputVolume = new BcrGainNode(130);
        private BcrGainNode _outputVolume = new BcrGainNode(131);
        private BcrFrequencyIndex _baseFrequency = new BcrFrequencyIndex();
        private bool _isSlave;

        public BcrGainNode InputVolume
        {
            get { return _inputVolume; }
        }

        public BcrGainNode OutputVolume
        {
            get { return _outputVolume; }
        }

        public BcrFrequencyIndex BaseFrequency
        {
            get { return _baseFrequency; }
        }

        public bool IsSlave
        {
            get { return _isSlave; }
            set { _isSlave = value; }
        }

        public void SendData()
        {
            if (IsSlave) return;
            Static.Communication.protocolHandler.SendBassBaseFrequency(BaseFrequency.Index, this);
            InputVolume.SendData();
            OutputVolume.SendData();
        }

        public void UnHook()
        {
            _inputVolume.UnHook();
            _outputVolume.UnHook();
            _baseFrequency.UnHook();
        }

        public void Paste(IBaseDataContainer source)
        {
            throw new Exception("Paste not implemented for bass creator data");
        }

        /// <summary>
        /// The frequency is copied by index: FrequencyIndex.Clone would give a plain
        /// FrequencyIndex over the wrong table.
        /// </summary>
        public object Clone()
        {
            BassCreatorData clone = new BassCreatorData();
            clone._inputVolume = _inputVolume.Clone() as BcrGainNode;
            clone._outputVolume = _outputVolume.Clone() as BcrGainNode;
            clone._baseFrequency.Index = _baseFrequency.Index;
            return clone;
        }
    }
}
