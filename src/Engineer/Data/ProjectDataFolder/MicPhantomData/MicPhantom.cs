using System;
using Engineer.Data.General;
using Engineer.Tools;

namespace Engineer.Data.ProjectDataFolder.MicPhantomData
{
    /// <summary>
    /// Mic Channel Data
    /// </summary>
    [Serializable]
    public class MicPhantom : IBaseDataContainer, ICloneable
    {
        /// <summary>
        /// Hardware MIC Channel number
        /// </summary>
        int _index;
        /// <summary>
        /// MIC Channel 48V or not...
        /// </summary>
        NotifyingBoolean _phantom = new NotifyingBoolean("MicPhantom");
        /// <summary>
        /// Create a new MIC Channel object
        /// </summary>
        /// <param name="channel">Hardware number</param>
        public MicPhantom(int channel)
        {
            _index = channel;
        }
        /// <summary>
        /// On or Off?
        /// </summary>
        public NotifyingBoolean Phantom
        {
            get
            {
                // Every access goes through ToolBox.GetOrCreate on the field rather than returning
                // it directly.
                return ToolBox.GetOrCreate<NotifyingBoolean>(ref _phantom);
            }
            private set
            {
                _phantom = value;
            }
        }
        /// <summary>
        /// Hardware channel number
        /// </summary>
        public int ChannelIndex
        {
            get { return _index; }
        }

        #region IBaseDataContainer Members

        /// <summary>
        /// Detaches listeners from the phantom switch only. The channel index has no events.
        /// </summary>
        public void UnHook()
        {
            Phantom.UnHook();
        }

        public void SendData()
        { }
        public void Paste(IBaseDataContainer source)
        { }

        #endregion

        /// <summary>
        /// Always reports false. Assignments are ignored.
        /// </summary>
        public bool IsSlave { get { return false; } set { } }

        #region IClonable Members

        /// <summary>
        /// The channel index is copied. The phantom flag comes from Phantom.Clone() rather than
        /// sharing this object's field, so the clone gets its own notifier object.
        /// </summary>
        public object Clone()
        {
            return new MicPhantom(this._index)
            {
                _phantom = this.Phantom.Clone() as NotifyingBoolean
            };
        }

        #endregion
    }
}
