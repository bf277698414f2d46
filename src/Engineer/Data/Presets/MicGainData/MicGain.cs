/*
 * Holds one channel's microphone gain setting and its channel number, which is set only at
 * construction. The Gain getter creates a MicGainIndex when the field is null, and Clone gives the
 * copy its own cloned gain. Sending and pasting do nothing for this type.
 */
using System;
using Engineer.Data.OutputData;
using Engineer.Tools;

namespace Engineer.Data.Presets.MicGainData
{
    [System.Serializable]
    public class MicGain : IBaseDataContainer, ICloneable
    {
        private Int32 _index;
        public MicGain(int channel)
        {
            ChannelIndex = channel;
        }

        private MicGainIndex _gain = new MicGainIndex();
        public MicGainIndex Gain
        {
            get
            {
                // GetOrCreate swallows constructor exceptions, so this can still return null if
                // creating the index fails.
                return ToolBox.GetOrCreate(ref _gain);
            }
            private set
            {
                _gain = value;
            }
        }

        public Int32 ChannelIndex
        {
            get
            {
                return _index;
            }
            private set
            {
                _index = value;
            }
        }
        #region IBaseDataContainer Members

        public void UnHook()
        {
            this.Gain.UnHook();
        }

        public void SendData()
        {
        }

        public void Paste(IBaseDataContainer source)
        {
        }

        //Not a channel type
        public bool IsSlave
        {
            get { return false; }
            // Writes are ignored; a mic gain is never a slave.
            set { }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Reads through Gain so that a null field is created before cloning; the copy gets a
            // separate MicGainIndex rather than a shared one.
            return new MicGain(this.ChannelIndex) { _gain = this.Gain.Clone() as MicGainIndex };
        }

        #endregion
    }
}
