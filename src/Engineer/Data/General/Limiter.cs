using System;
using Engineer.Data.ValueTypes;

namespace Engineer.Data.General
{
    /// <summary>
    /// A limiter of the unit: 0 to 7 for outputs 1 to 8, 8 to 10 for the Engineer's own.
    /// The three settings are fields, so ComBinding sends the limiter when one changes.
    /// </summary>
    [Serializable]
    public class Limiter : IBaseDataContainer, ICloneable
    {
        private readonly int _index;
        private bool _isSlave;
        public GainIndex Threshold = new GainIndex("Threshold");
        public LimiterAttackRateIndex AttackRate = new LimiterAttackRateIndex("AttackRate");
        public LimiterReleaseRateIndex ReleaseRate = new LimiterReleaseRateIndex("ReleaseRate");

        /// <summary>
        /// Attack as a fraction of the release: 1/1 to 1/32.
        /// </summary>
        public static float[] AttackRange = Table(1, 1, 32);

        /// <summary>
        /// Release in ms, 10 to 1000 in steps of 10.
        /// </summary>
        public static float[] ReleaseRange = Table(10, 10, 100);

        public Limiter(int index)
        {
            _index = index;
        }

        public int Index
        {
            get { return _index; }
        }

        public bool IsSlave
        {
            get { return _isSlave; }
            set { _isSlave = value; }
        }

        public void SendData()
        {
            if (IsSlave) return;
            Static.Communication.protocolHandler.SendLimiterData(this, this);
        }

        /// <summary>
        /// Copies the three settings, then sends once.
        /// </summary>
        public void Paste(IBaseDataContainer source)
        {
            var limiter = source as Limiter;
            if (limiter == null) return;
            Static.Communication.protocolHandler.ComDriver.CanSend = false;
            Threshold.Index = limiter.Threshold.Index;
            AttackRate.Index = limiter.AttackRate.Index;
            ReleaseRate.Index = limiter.ReleaseRate.Index;
            Static.Communication.protocolHandler.ComDriver.CanSend = true;
            SendData();
        }

        public void UnHook()
        {
            Threshold.UnHook();
            AttackRate.UnHook();
            ReleaseRate.UnHook();
        }

        public object Clone()
        {
            return new Limiter(_index)
            {
                Threshold = Threshold.Clone() as GainIndex,
                AttackRate = AttackRate.Clone() as LimiterAttackRateIndex,
                ReleaseRate = ReleaseRate.Clone() as LimiterReleaseRateIndex
            };
        }

        private static float[] Table(float first, float step, int count)
        {
            float[] t = new float[count];
            for (int i = 0; i < count; i++)
                t[i] = first + i * step;
            return t;
        }
    }
}
