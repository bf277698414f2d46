using System;
using System.Runtime.Serialization;
using Engineer.Data.Presets.MicGainData;
using Engineer.Data.ProjectDataFolder.MicPhantomData;
using Engineer.Data.ValueTypes;

namespace Engineer.Data
{
    /// <summary>
    /// Data of the whole project, outside any preset: the stored preset types of the unit, the
    /// strings (by their device slot), the outputs' zones and the mic preamps.
    /// </summary>
    [Serializable]
    public class ProjectData : IBaseDataContainer, ICloneable
    {
        private PresetType[] _storedTypes;
        private StoredBoundString[] _strings;
        private OutputChannel[] _outputChannels;
        private MicGain[] _micGains;
        private MicPhantom[] _micPhantoms;

        public ProjectData()
        {
            Complete(new StreamingContext());
        }

        /// <summary>
        /// Creates what is missing, also in a project saved before a member existed.
        /// </summary>
        [OnDeserialized]
        private void Complete(StreamingContext c)
        {
            if (_storedTypes == null)
            {
                _storedTypes = new PresetType[28];
                for (int i = 0; i < 28; i++)
                    _storedTypes[i] = PresetType.Undefined;
            }
            if (_strings == null) _strings = new StoredBoundString[56];
            for (int slot = 0; slot < 56; slot++)
            {
                if (_strings[slot] == null)
                    _strings[slot] = new StoredBoundString(slot, "Value") { Value = DefaultText(slot) };
            }
            if (_outputChannels == null) _outputChannels = new OutputChannel[8];
            if (_micGains == null) _micGains = new MicGain[8];
            if (_micPhantoms == null) _micPhantoms = new MicPhantom[8];
            for (int ch = 0; ch < 8; ch++)
            {
                if (_outputChannels[ch] == null) _outputChannels[ch] = new OutputChannel(ch);
                if (_micGains[ch] == null) _micGains[ch] = new MicGain(ch);
                if (_micPhantoms[ch] == null) _micPhantoms[ch] = new MicPhantom(ch);
            }
        }

        private static string DefaultText(int slot)
        {
            if (slot >= 1 && slot <= 8) return "Input " + slot;
            if (slot >= 9 && slot <= 16) return "Output " + (slot - 8);
            if (slot >= 47) return "Zone " + (slot - 46);
            return "";
        }

        public PresetType[] StoredTypes
        {
            get { return _storedTypes; }
        }

        public StoredBoundString ProjectName
        {
            get { return _strings[0]; }
        }

        public StoredBoundString GetInputLabel(int i)
        {
            return _strings[1 + i];
        }

        public StoredBoundString GetOutputLabel(int i)
        {
            return _strings[9 + i];
        }

        public StoredBoundString GetPresetLabel(int i)
        {
            return _strings[17 + i];
        }

        public StoredBoundString GetZoneName(int i)
        {
            return _strings[47 + i];
        }

        public OutputChannel GetOutputChannel(int ch)
        {
            return _outputChannels[ch];
        }

        public MicGain GetMicGain(int ch)
        {
            return _micGains[ch];
        }

        public MicPhantom GetMicPhantom(int ch)
        {
            return _micPhantoms[ch];
        }

        /// <summary>
        /// Binds the strings and zones so that a change is sent to the unit.
        /// </summary>
        public void BindToComdriver()
        {
            ComBinding.BindToComdriver(this);
        }

        #region IBaseDataContainer Members

        public bool IsSlave
        {
            get { return false; }
            set { throw new Exception("Project data cannot be enslaved"); }
        }

        /// <summary>
        /// Sends every string and every zone selection.
        /// </summary>
        public void SendData()
        {
            foreach (StoredBoundString s in _strings)
                s.SendData();
            foreach (OutputChannel o in _outputChannels)
                o.SendData();
        }

        public void UnHook()
        {
            foreach (StoredBoundString s in _strings)
                s.UnHook();
            foreach (OutputChannel o in _outputChannels)
                o.UnHook();
            foreach (MicGain g in _micGains)
                g.UnHook();
            foreach (MicPhantom p in _micPhantoms)
                p.UnHook();
        }

        public void Paste(IBaseDataContainer source)
        {
            throw new Exception("Project data can't be pasted");
        }

        public object Clone()
        {
            throw new Exception("Project data can't be cloned");
        }

        #endregion
    }
}
