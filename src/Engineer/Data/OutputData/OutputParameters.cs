/*
 * Holds the output-stage settings: gain nodes, limiters, phase delays, zone gains, a master gain,
 * and the filter and crossover pools. Most keyed entries are created lazily, so a getter adds a
 * fresh node when its key is missing and returns the stored one on later calls. SendData pushes
 * every part out in a fixed order, UnHook detaches them, and Clone builds a new container holding
 * copies of each entry. Lazy getters replace null fields, which deserialization can leave behind,
 * before any of these run.
 */
using System;

using System.Runtime.Serialization;
using Engineer.Tools;
using Engineer.Data.ValueTypes;

namespace Engineer.Data.OutputData
{
  [Serializable()]
  public class OutputParameters:IBaseDataContainer, ICloneable
  {
        /// <summary>
        /// Keyed by gain-node index rather than by channel number. GetOutputNodeByChannel does the
        /// conversion.
        /// </summary>
        IndexedBaseDataCollection outputNodes = new IndexedBaseDataCollection();
        /// <summary>
        /// Keyed by zero-based index. Indices 8 to 10 are never stored here because
        /// GetLimiterByIndex serves them from the workspace.
        /// </summary>
        IndexedBaseDataCollection outputLimiters = new IndexedBaseDataCollection();
        IndexedBaseDataCollection phaseDelay = new IndexedBaseDataCollection();
        OutputFilterPool _outputFilters=new OutputFilterPool();
        CrossOverPool _crossoverFilters=new CrossOverPool();
        
        /// <summary>
        /// The field is created eagerly, but it can still be null after deserialization, which the
        /// MasterGain getter handles.
        /// </summary>
        Presets.RoutingData.MasterGainNode _masterGain=new Presets.RoutingData.MasterGainNode(135);

        public Presets.RoutingData.MasterGainNode MasterGain
        {
            get
            {
                if (ReferenceEquals(null, _masterGain))
                {
                    _masterGain = new Presets.RoutingData.MasterGainNode(135);
                }
                return _masterGain;
            }
        }

        /// <summary>
        /// Marked optional so that serialized data without zone gains still loads. The field is
        /// then null, and ZoneGains recreates it.
        /// </summary>
        [OptionalField()]
        public IndexedBaseDataCollection _zoneGains=new IndexedBaseDataCollection();

        public IndexedBaseDataCollection ZoneGains
        {
            get
            {
                if (ReferenceEquals(null, _zoneGains))
                {
                    _zoneGains = new IndexedBaseDataCollection();
                }
                return _zoneGains;
            }
        }

      public bool IsSlave
      {
        get
        {
          return false;
        }
        // Assignment always throws, so this container can never be marked as a slave.
        set
        {
          throw new Exception("Datapool cannot be enslaved");
        }
      }

      public void Paste(IBaseDataContainer data)
      {
        
      }

        internal CrossOverPool CrossOverFilters
        {
            get
            {
                return ToolBox.GetOrCreate<CrossOverPool>(ref _crossoverFilters);
            }
        }
        internal OutputFilterPool OutputFilters
        {
            get
            {
                if (_outputFilters == null)
                {
                    _outputFilters = new OutputFilterPool();
                }
                return _outputFilters;
            }
        }


        public GainNode GetZoneGain(int zone_nr)
        {
            GainNode retVal;
            // The dictionary key is zone_nr. The offset index is used only when creating a new
            // node, so zone 2 gets node index 138 stored under key 2.
            int index = zone_nr + 136;
            if (ZoneGains.ContainsKey(zone_nr))
            {
                retVal = _zoneGains[zone_nr] as GainNode;
                // Removing the handler before adding it keeps exactly one subscription, however
                // often the zone is fetched.
                retVal.Gain.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Gain_PropertyChanged);
                retVal.Gain.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Gain_PropertyChanged);

                (_zoneGains[zone_nr] as GainNode).Routed.Value = true;
                return retVal;
            }
            else
            {
                retVal = new GainNode(index);
                retVal.Gain.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Gain_PropertyChanged);
                retVal.Gain.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Gain_PropertyChanged);
                retVal.Routed.Value = true;
                _zoneGains.Add(zone_nr, retVal);
                return retVal;
            }
        }

        /// <summary>
        /// Clamps any zone gain that is raised above 0 back to 0, so zone gains never go positive.
        /// </summary>
        void Gain_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            GainIndex param = sender as GainIndex;
            if (param.Value > 0)
            {
                param.Value = 0;
            }
        }

        public PhaseDelay GetPhaseDelay(int channel)
        {
            // Phase delays are keyed directly by channel, and each is created on its first
            // request.
            if (phaseDelay.ContainsKey(channel))
            {
                return phaseDelay[channel] as PhaseDelay;
            }
            else
            {
                PhaseDelay newNode = new PhaseDelay(channel);
                phaseDelay.Add(channel, newNode);
                return newNode;
            }

        }

        public GainNode GetOutputNodeByChannel(int channel)
        {
            // Channel numbers are one-based, so channel 1 maps to index 96 and channel 8 maps to
            // index 103.
            int index = (channel + 96) - 1;

            return GetOutputNodeByIndex(index);
        }

        public GainNode GetOutputNodeByIndex(int index)
        {
            if (outputNodes.ContainsKey(index))
            {
                return outputNodes[index] as GainNode;
            }

            else
            {

                GainNode newNode;
                newNode = new GainNode(index);

                outputNodes.Add(index, newNode);
                return newNode;
            }
        }

        internal global::Engineer.Data.General.Limiter GetOutputLimiter(int channel)
        {
            // Converts a one-based channel to a zero-based index: channel 1 becomes 0 and channel
            // 8 becomes 7.
            int index = channel - 1;
            return GetLimiterByIndex(index);
        }

        internal Data.General.Limiter GetLimiterByIndex(int index)
        {
            // The lock makes the lookup-then-add atomic, so concurrent callers for the same index
            // do not both insert a new limiter.
            lock (outputLimiters)
            {
                // Indices 8, 9 and 10 come from the workspace's advanced data as the low, mid and
                // high limiters. Any other index above 7 falls through and is created locally.
                if (index > 7)
                {
                    switch (index)
                    {
                        case 8:
                            return Static.Workspace.EngineerAdvancedData.GetLimiter(EngineerLimiterType.Low);
                        case 9:
                            return Static.Workspace.EngineerAdvancedData.GetLimiter(EngineerLimiterType.Mid);
                        case 10:
                            return Static.Workspace.EngineerAdvancedData.GetLimiter(EngineerLimiterType.High);
                    }
                }
                if (outputLimiters.ContainsKey(index))
                {
                    return outputLimiters[index] as global::Engineer.Data.General.Limiter;
                }

                else
                {

                    global::Engineer.Data.General.Limiter newNode;
                    newNode = new global::Engineer.Data.General.Limiter(index);

                    outputLimiters.Add(index, newNode);
                    return newNode;
                }
            }
        }
    

    public object Clone()
    {
        // Each keyed entry is cloned one at a time into the new instance's empty collections, so
        // the copy shares no nodes with the original.
        OutputParameters newData = new OutputParameters();
        foreach (int i in outputNodes.Keys)
        {
          newData.outputNodes.Add(i, (outputNodes[i].Clone() as GainNode));
        }
        foreach (int i in outputLimiters.Keys)
        {
          newData.outputLimiters.Add(i, (outputLimiters[i].Clone() as global::Engineer.Data.General.Limiter));
        }

        foreach (int i in phaseDelay.Keys)
        {
            newData.phaseDelay.Add(i, (phaseDelay[i].Clone() as PhaseDelay));
        }

        // Reading through the getters replaces any null field first, so Clone is never called on
        // null.
        newData._outputFilters = OutputFilters.Clone() as OutputFilterPool;
        newData._crossoverFilters = CrossOverFilters.Clone() as CrossOverPool;
        newData._masterGain = MasterGain.Clone() as Presets.RoutingData.MasterGainNode;
        newData._zoneGains = ZoneGains.Clone() as IndexedBaseDataCollection;
        return newData;
    }

    

    public string Name
    {
      get { throw new Exception("The method or operation is not implemented."); }
    }


    public void SendData()
    {
      if (IsSlave) return;


      foreach (GainNode node in outputNodes.Values)
      {
        node.SendData();
      }

        phaseDelay.SendData();

      OutputFilters.SendData();
      CrossOverFilters.SendData();

      MasterGain.SendData();

      // Fetching through GetOutputLimiter creates any missing limiter for channels 1 to 8 before
      // sending it, so all eight are sent every time.
      for (int i = 1; i <= 8; i++)
      {

        GetOutputLimiter(i).SendData();

      }

      foreach (IBaseDataContainer node in ZoneGains.Values)
      {
          // Waits for the driver before and after each zone gain, so each zone's data goes out
          // only when the driver is not busy.
          Static.Communication.protocolHandler.ComDriver.BlockWhileBusy();
          node.SendData();
          Static.Communication.protocolHandler.ComDriver.BlockWhileBusy();
      }
    }



    public void UnHook()
    {
      foreach (GainNode node in outputNodes.Values)
      {
        node.UnHook();
      }
      // Each limiter is unhooked here, and the limiter collection itself is unhooked further down.
      foreach (global::Engineer.Data.General.Limiter node in outputLimiters.Values)
      {
        node.UnHook();
      }

        foreach (PhaseDelay node in phaseDelay.Values)
        {
            node.UnHook();
        }
        
        OutputFilters.UnHook();
    
      CrossOverFilters.UnHook();

      MasterGain.UnHook();
      outputLimiters.UnHook();
      ZoneGains.UnHook();
    }

    public void BindToComdriver()
    {
      // Passes the whole container to ComBinding, which binds it to the communication driver.
      ComBinding.BindToComdriver(this);
    }

  }

    

}
