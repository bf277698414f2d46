/*
 * Pairs an output channel's delay index and phase flag, sends both to the protocol handler
 * together, and copies them between channels. Paste silences the communication driver while both
 * values change and then sends once. DelayRange builds, on first use, the shared table of
 * selectable delays in milliseconds.
 */
using System;
using Engineer.Data.ValueTypes;
using Engineer.Data.General;

namespace Engineer.Data.OutputData
{
    [Serializable()]
    public class PhaseDelay : IBaseDataContainer, ICloneable
    {
        private int _channel;
        /// <summary>
        /// Recreates the field if it is null so callers never receive null; Phase does the same.
        /// </summary>
        public DelayIndex Delay { get { if (object.ReferenceEquals(null, _delay)) { _delay = new DelayIndex("Delay"); } return _delay; } }
        public DelayIndex _delay = new DelayIndex("Delay");
        public NotifyingBoolean Phase { get { if (object.ReferenceEquals(null, _phase)) { _phase = new NotifyingBoolean("Phase"); } return _phase; } }
        public NotifyingBoolean _phase = new NotifyingBoolean("Phase");
        private bool _isSlave;
        private static float[] _delayrange;

        public PhaseDelay(int channel)
        {
            _channel = channel;
        }

        public void UnHook()
        {
            Phase.UnHook();
            Delay.UnHook();
        }
        public void SendData()
        {
            if (IsSlave) return;
            Static.Communication.protocolHandler.SendOutputDelay(this, this);
            Static.Communication.protocolHandler.SendOutputPhase(this, this);
        }

        public void Paste(IBaseDataContainer data)
        {
            PhaseDelay source = data as PhaseDelay;
            if (null != source)
            {
                // Sending is switched off while both values are copied, then one SendData
                // transmits delay and phase together.
                Static.Communication.protocolHandler.ComDriver.CanSend = false;
                Delay.Index = source.Delay.Index;
                Phase.Value = source.Phase.Value;
                Static.Communication.protocolHandler.ComDriver.CanSend = true;
                SendData();
            }
        }

        public bool IsSlave { get { return _isSlave; } set { _isSlave = value; } }


        public object Clone()
        {
            // Inside the initializer the right-hand Phase.Value reads this instance, so the copy
            // gets the same channel, a cloned delay and the same phase flag.
            return new PhaseDelay(_channel) { _delay = (Delay.Clone() as DelayIndex), Phase = { Value = Phase.Value } };
        }

        public int Channel { get { return _channel; } }

        public static float[] DelayRange
        {
            get
            {
                if (null == _delayrange)
                {
                    // Built once and cached in a static field, so the size chosen by
                    // HasMemoryExpansion at first access is kept from then on.
                    int max = Static.HasMemoryExpansion ? 65536 : 512;
                    _delayrange = new float[max];
                    for (int i = 0; i < max; i++)
                    {
                        // Entry i is i+1 sample periods at 48000 per second: i=0 gives 0.02083 ms,
                        // i=47 gives 1 ms, and the last of 512 entries is 10.66667 ms (65536
                        // entries reach 1365.33333 ms).
                        float delayMs = (float)(i + 1) * (1000.0f / 48000.0f);
                        _delayrange[i] = (float)Math.Round(delayMs, 5);
                    }
                }
                return _delayrange;
            }
        }

        public void BindToComdriver()
        {
            ComBinding.BindToComdriver(this);
        }
    }
}
