using System;
using Engineer.Data.ValueTypes;

namespace Engineer.Data
{
    /// <summary>
    /// Project data of one output (0-7): the zone it belongs to.
    /// </summary>
    [Serializable]
    public class OutputChannel : IBaseDataContainer, ICloneable
    {
        private readonly int _channel;
        public ZoneIndex ZoneNr = new ZoneIndex();

        public OutputChannel(int channel)
        {
            _channel = channel;
        }

        public bool IsSlave
        {
            get { return false; }
            set { }
        }

        public void SendData()
        {
            Static.Communication.protocolHandler.SendChannelZoneSelect(ZoneNr.Index, _channel);
        }

        public void UnHook()
        {
            ZoneNr.UnHook();
        }

        public void Paste(IBaseDataContainer source)
        {
            ZoneNr.Index = (source as OutputChannel).ZoneNr.Index;
        }

        public object Clone()
        {
            return new OutputChannel(_channel) { ZoneNr = ZoneNr.Clone() as ZoneIndex };
        }
    }
}
