/*
 * Holds a dynamic equaliser's settings as index objects and republishes their changes through one
 * PropertyChanged event. The settings are correction speed, tolerance, maximum boost and cut,
 * reaction threshold and time, and a cutoff frequency that each subclass supplies. Changes to the
 * boost and cut indexes are forwarded as MaxBoost and MaxCut notifications. The current level is
 * kept out of serialization and is changed only through SetLevel. SendData pushes the whole object
 * to the protocol handler unless it is a slave, and Clone builds a new instance of the same
 * concrete type with every index position copied.
 */
using System;
using Engineer.Tools;
using Engineer.EngControls;
using Engineer.Data.ValueTypes;
using System.ComponentModel;
using Engineer.Data.General;

namespace Engineer.Data.Engineer
{
    [Serializable()]
    public abstract class DynamicEq : IBaseDataContainer, ICloneable, global::Engineer.EngControls.Engineer.ILevel, INotifyPropertyChanged
    {
        internal LevellerCorrectionSpeedIndex CorrectionSpeed = new LevellerCorrectionSpeedIndex("CorrectionSpeed");
        internal LevellerToleranceIndex Tolerance = new LevellerToleranceIndex("Tolerance");
        internal EqBoostIndex MaxBoostIndex = new EqBoostIndex("MaxBoost");
        internal EqBoostIndex MaxCutIndex = new EqBoostIndex("MaxCut");
        internal MinRmsIndex ReactionThreshold = new MinRmsIndex("ReactionThreshold");
        internal ReactionTimeIndex ReactionTime = new ReactionTimeIndex("ReactionTime");
        public abstract FrequencyIndex CutoffFrequency { get; }
        private bool _isSlave;

        public DynamicEq()
        {
            // Wires the boost and cut forwarding at construction; the deserialization hook repeats
            // it because deserialization does not run constructors.
            BindCutNBoost();
        }

        [System.Runtime.Serialization.OnDeserialized]
        protected void Deserialized(System.Runtime.Serialization.StreamingContext c)
        {
            BindCutNBoost();
        }

        private void BindCutNBoost()
        {
            // Whatever property name the index reports, the container raises its own MaxBoost or
            // MaxCut name so bindings on those byte properties refresh.
            MaxBoostIndex.PropertyChanged += (sender, e) => { onPropertyChanged("MaxBoost"); };
            MaxCutIndex.PropertyChanged += (sender, e) => { onPropertyChanged("MaxCut"); };
        }

        /// <summary>
        /// The index is cast straight to byte; Domain has 32 entries, each equal to its position,
        /// so index and dB value coincide.
        /// </summary>
        public byte MaxBoost { get { return (byte)MaxBoostIndex.Index; } }
        public byte MaxCut { get { return (byte)MaxCutIndex.Index; } }

        [NonSerialized()]
        private volatile byte _current_level = 32;
        public byte Level
        {
            get
            {
                return _current_level;
            }
        }

        /// <summary>
        /// The sender is ignored, and Level is raised only when the value actually changes, so
        /// repeating the same value causes no notification.
        /// </summary>
        public void SetLevel(object sender, byte value)
        { 
            if (_current_level != value)
            {
                _current_level = value;
                onPropertyChanged("Level");
            }
        }

        /// <summary>
        /// Shared by every EqBoostIndex as its range, so MaxBoost and MaxCut both run from 0 to 31
        /// dB.
        /// </summary>
        public static float[] Domain = new float[]
        {
            0.0f, 1.0f, 2.0f, 3.0f, 4.0f, 5.0f, 6.0f, 7.0f, 8.0f, 9.0f,
            10.0f, 11.0f, 12.0f, 13.0f, 14.0f, 15.0f, 16.0f, 17.0f, 18.0f, 19.0f,
            20.0f, 21.0f, 22.0f, 23.0f, 24.0f, 25.0f, 26.0f, 27.0f, 28.0f, 29.0f,
            30.0f, 31.0f
        };

        [NonSerialized()]
        private PropertyChangedEventHandler _propertyChanged;


        private void onPropertyChanged(string name)
        {
            // Copied to a local so that a handler removed on another thread between the null check
            // and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = _propertyChanged;
            if (null != handler) handler(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Synchronized locks on the instance, as the add and remove accessors do, so clearing
        /// cannot interleave with a subscription; each delegate in the invocation list is removed
        /// in turn, leaving no subscribers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void UnHook()
        {
            if (null != _propertyChanged)
            {
                Delegate[] fs = _propertyChanged.GetInvocationList();
                foreach (Delegate f in fs)
                    _propertyChanged -= f as PropertyChangedEventHandler;
            }
        }
        public void SendData()
        {
            // A slave never transmits; the object is passed both as the sender and as the data
            // sent.
            if (IsSlave) return;
            Static.Communication.protocolHandler.SendDynamicEq(this, this);
        }

        public object Clone()
        {
            // The concrete type needs a public parameterless constructor; the copy gets fresh
            // indexes and takes each index position, while Level, IsSlave and subscribers are not
            // copied.
            DynamicEq res = Activator.CreateInstance(this.GetType()) as DynamicEq;
            res.Tolerance.Index = Tolerance.Index;
            res.ReactionTime.Index = ReactionTime.Index;
            res.CutoffFrequency.Index = CutoffFrequency.Index;
            res.MaxBoostIndex.Index = MaxBoostIndex.Index;
            res.MaxCutIndex.Index = MaxCutIndex.Index;
            res.ReactionThreshold.Index = ReactionThreshold.Index;
            res.CorrectionSpeed.Index = CorrectionSpeed.Index;
            return res;
        }

        public void Paste(IBaseDataContainer data)
        {
            throw new Exception("Paste not supporter for dynamic eq's");
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _propertyChanged += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _propertyChanged -= value; }
        }
        public void BindToComdriver()
        {
            ComBinding.BindToComdriver(this);
        }
        public bool IsSlave { get { return _isSlave; } set { _isSlave = value; } }

    }
}
