using System;
using System.ComponentModel;
using Engineer.Data.Engineer;
using Engineer.Data.General;

namespace Engineer.Data
{
    /// <summary>
    /// The Engineer's advanced block: the leveller, the low and high dynamic EQs, its three
    /// limiters (8, 9, 10) and the last autocatch reply of the unit.
    /// </summary>
    [Serializable]
    public class EngineerAdvancedData : IBaseDataContainer, ICloneable, INotifyPropertyChanged
    {
        private Leveller _leveller = new Leveller();
        private DynamicEqLow _deqLow = new DynamicEqLow();
        private DynamicEqHigh _deqHigh = new DynamicEqHigh();
        private Limiter _limiterLow = new Limiter(8);
        private Limiter _limiterMid = new Limiter(9);
        private Limiter _limiterHigh = new Limiter(10);
        private byte[] _autocatch = new byte[8];
        private bool _isSlave;

        public Leveller Leveller
        {
            get { return _leveller; }
        }

        public DynamicEq GetDEQ(DeqType t)
        {
            if (t == DeqType.Low) return _deqLow;
            return _deqHigh;
        }

        public Limiter GetLimiter(EngineerLimiterType t)
        {
            switch (t)
            {
                case EngineerLimiterType.Low:
                    return _limiterLow;
                case EngineerLimiterType.Mid:
                    return _limiterMid;
                default:
                    return _limiterHigh;
            }
        }

        public byte[] Autocatch
        {
            get { return _autocatch; }
        }

        /// <summary>
        /// The unit's autocatch reply: the settings it caught from the programme it hears, in the
        /// order leveller threshold and max boost, then threshold, max boost and max cut of the
        /// low and of the high dynamic EQ. Thresholds come as 6 - index, as in the leveller and
        /// dynamic EQ frames.
        /// </summary>
        public void SetAutocatchData(object sender, byte[] data)
        {
            _autocatch = data;
            _leveller.ActionThreshold.Index = 6 - data[0];
            _leveller.MaxBoostIndex.Index = data[1];
            Catch(_deqLow, data, 2);
            Catch(_deqHigh, data, 5);
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs("Autocatch"));
        }

        private static void Catch(DynamicEq deq, byte[] data, int first)
        {
            deq.ReactionThreshold.Index = 6 - data[first];
            deq.MaxBoostIndex.Index = data[first + 1];
            deq.MaxCutIndex.Index = data[first + 2];
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsSlave
        {
            get { return _isSlave; }
            set { _isSlave = value; }
        }

        public void SendData()
        {
            if (IsSlave) return;
            _leveller.SendData();
            _deqLow.SendData();
            _deqHigh.SendData();
            _limiterLow.SendData();
            _limiterMid.SendData();
            _limiterHigh.SendData();
        }

        /// <summary>
        /// The leveller's and dynamic EQs' own UnHook leave the listeners on their settings, so
        /// they are replaced by copies, which carry none.
        /// </summary>
        public void UnHook()
        {
            _leveller = _leveller.Clone() as Leveller;
            _deqLow = _deqLow.Clone() as DynamicEqLow;
            _deqHigh = _deqHigh.Clone() as DynamicEqHigh;
            _limiterLow.UnHook();
            _limiterMid.UnHook();
            _limiterHigh.UnHook();
        }

        public void Paste(IBaseDataContainer source)
        {
            throw new Exception("Paste not implemented for engineer data");
        }

        public object Clone()
        {
            return new EngineerAdvancedData
            {
                _leveller = _leveller.Clone() as Leveller,
                _deqLow = _deqLow.Clone() as DynamicEqLow,
                _deqHigh = _deqHigh.Clone() as DynamicEqHigh,
                _limiterLow = _limiterLow.Clone() as Limiter,
                _limiterMid = _limiterMid.Clone() as Limiter,
                _limiterHigh = _limiterHigh.Clone() as Limiter,
                _autocatch = _autocatch.Clone() as byte[]
            };
        }
    }
}
