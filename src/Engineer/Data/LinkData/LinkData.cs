using System;
using System.Collections.Generic;
using System.ComponentModel;
using Engineer.Data.OutputData;

namespace Engineer.Data.LinkData
{
    /// <summary>
    /// Channel links of a preset: each map takes a channel (1-8) to its master, itself when it
    /// is not linked. A slave's data is marked IsSlave, takes its master's settings and follows
    /// the master's later changes.
    /// </summary>
    [Serializable]
    public class LinkData : IBaseDataContainer, ICloneable
    {
        private Dictionary<int, int> _linkedOutputs = Identity();
        private Dictionary<int, int> _linkedInputs = Identity();

        /// <summary>
        /// The preset this belongs to; set by PresetData.LinkData. Kept as an object, so that
        /// ComBinding does not walk from here back into the preset.
        /// </summary>
        [NonSerialized]
        private object _owner;

        internal PresetData Owner
        {
            get { return _owner as PresetData; }
            set { _owner = value; }
        }

        [NonSerialized]
        private bool _sendingPaused;

        /// <summary>
        /// The handlers that let slaves follow their masters (keyed by the slave, negative for
        /// inputs), so they can be taken off again.
        /// </summary>
        [NonSerialized]
        private List<Tuple<int, INotifyPropertyChanged, PropertyChangedEventHandler>> _followers;

        public Dictionary<int, int> LinkedOutputs
        {
            get { return _linkedOutputs; }
            set { _linkedOutputs = value; }
        }

        public Dictionary<int, int> LinkedInputs
        {
            get { return _linkedInputs; }
            set { _linkedInputs = value; }
        }

        /// <summary>
        /// False while link frames of the unit are applied, so they are not sent back.
        /// </summary>
        public bool CanSend
        {
            get { return !_sendingPaused; }
            set { _sendingPaused = !value; }
        }

        public void EnslaveOutput(int master, int slave)
        {
            Enslave(true, master, slave);
        }

        public void EnslaveInput(int master, int slave)
        {
            Enslave(false, master, slave);
        }

        /// <summary>
        /// Unlinks every channel; nothing is sent.
        /// </summary>
        public void FreeAllSlaves()
        {
            for (int ch = 1; ch <= 8; ch++)
            {
                Apply(true, ch, ch);
                Apply(false, ch, ch);
            }
        }

        /// <summary>
        /// Applies the stored links again to the owner's data, e.g. after loading or unhooking.
        /// </summary>
        public void EngageAll()
        {
            if (Owner == null) return;
            RemoveFollowers();
            foreach (var link in new Dictionary<int, int>(_linkedOutputs))
                Apply(true, link.Value, link.Key);
            foreach (var link in new Dictionary<int, int>(_linkedInputs))
                Apply(false, link.Value, link.Key);
        }

        private void Enslave(bool output, int master, int slave)
        {
            Apply(output, master, slave);
            if (CanSend)
                Static.Communication.protocolHandler.SendLinkData(output, slave, master != slave);
        }

        private void Apply(bool output, int master, int slave)
        {
            (output ? _linkedOutputs : _linkedInputs)[slave] = master;
            if (Owner == null) return;
            RemoveFollowers(output ? slave : -slave);
            IBaseDataContainer[] slaves = ChannelData(output, slave);
            bool linked = master != slave;
            foreach (IBaseDataContainer s in slaves)
                s.IsSlave = linked;
            if (!linked) return;
            IBaseDataContainer[] masters = ChannelData(output, master);
            for (int i = 0; i < masters.Length; i++)
                Follow(output ? slave : -slave, masters[i], slaves[i]);
        }

        /// <summary>
        /// The data of one channel, in the same order for every channel.
        /// </summary>
        private IBaseDataContainer[] ChannelData(bool output, int channel)
        {
            var list = new List<IBaseDataContainer>();
            if (output)
            {
                OutputParameters o = Owner.Output;
                list.AddRange(o.OutputFilters.OutputEq(channel));
                list.AddRange(o.CrossOverFilters.GetCrossOvers(channel));
                list.Add(o.GetOutputNodeByChannel(channel));
                list.Add(o.GetPhaseDelay(channel - 1));
                list.Add(o.GetOutputLimiter(channel));
            }
            else
            {
                list.AddRange(Owner.Input.InputFilters.InputEq(channel));
                list.Add(Owner.Input.GetInputNodeByChannel(channel));
            }
            return list.ToArray();
        }

        /// <summary>
        /// Pastes the master into the slave now and whenever one of the master's values changes.
        /// </summary>
        private void Follow(int key, IBaseDataContainer master, IBaseDataContainer slave)
        {
            slave.Paste(master);
            PropertyChangedEventHandler handler = (sender, e) =>
            {
                if (e.PropertyName != "Spectrum") slave.Paste(master);
            };
            if (_followers == null)
                _followers = new List<Tuple<int, INotifyPropertyChanged, PropertyChangedEventHandler>>();
            foreach (INotifyPropertyChanged source in Notifiers(master))
            {
                source.PropertyChanged += handler;
                _followers.Add(Tuple.Create(key, source, handler));
            }
        }

        private static IEnumerable<INotifyPropertyChanged> Notifiers(IBaseDataContainer data)
        {
            if (data is BaseFilter) return new INotifyPropertyChanged[] { data as BaseFilter };
            if (data is GainNode) return new INotifyPropertyChanged[] { (data as GainNode).Gain, (data as GainNode).Routed };
            if (data is PhaseDelay) return new INotifyPropertyChanged[] { (data as PhaseDelay).Delay, (data as PhaseDelay).Phase };
            var limiter = data as General.Limiter;
            return new INotifyPropertyChanged[] { limiter.Threshold, limiter.AttackRate, limiter.ReleaseRate };
        }

        private void RemoveFollowers(int? key = null)
        {
            if (_followers == null) return;
            foreach (var f in _followers.ToArray())
            {
                if (key != null && f.Item1 != key) continue;
                f.Item2.PropertyChanged -= f.Item3;
                _followers.Remove(f);
            }
        }

        private static Dictionary<int, int> Identity()
        {
            var map = new Dictionary<int, int>();
            for (int ch = 1; ch <= 8; ch++)
                map[ch] = ch;
            return map;
        }

        #region IBaseDataContainer Members

        public bool IsSlave
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Sends the state of the four pairs of inputs and of outputs.
        /// </summary>
        public void SendData()
        {
            for (int slave = 2; slave <= 8; slave += 2)
            {
                Static.Communication.protocolHandler.SendLinkData(false, slave, _linkedInputs[slave] != slave);
                Static.Communication.protocolHandler.SendLinkData(true, slave, _linkedOutputs[slave] != slave);
            }
        }

        public void UnHook()
        {
            RemoveFollowers();
        }

        public void Paste(IBaseDataContainer source)
        {
            throw new Exception("Links can't be pasted");
        }

        public object Clone()
        {
            return new LinkData
            {
                _linkedOutputs = new Dictionary<int, int>(_linkedOutputs),
                _linkedInputs = new Dictionary<int, int>(_linkedInputs)
            };
        }

        #endregion
    }
}
