using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Engineer.Data.ValueTypes;
using Engineer.EngControls.Engineer;

namespace Engineer.Data.Engineer {
    
    /// <summary>
    /// Leveller data container. has many getter setters for sending
    /// changes, and array for domains of each value.
    /// </summary>

    [Serializable]
    public class Leveller : IBaseDataContainer, ICloneable, ILevel, INotifyPropertyChanged {
        /// <summary>
        /// Not persisted through a property setter; SendData checks it so a slave leveller never
        /// sends its own settings.
        /// </summary>
        bool _isSlave;

        /// <summary>
        /// Used to jump to conclusion that this leveller belongs to a movement according to its state at loading time.
        /// (solve many circular references)
        /// </summary>
        public bool IsSlave {
            get {
                return this._isSlave;
            }
            set {
                this._isSlave = value;
            }
        }

        #region Persistent Members

        /// <summary>
        /// One of the levellers only setting which couldn't be find on master and vice versa.(fixed values)
        /// Modifiable with a different protocol.
        /// </summary>

        internal LevellerCorrectionSpeedIndex CorrectionSpeed = new LevellerCorrectionSpeedIndex("CorrectionSpeed");
        internal LevellerToleranceIndex Tolerance = new LevellerToleranceIndex("Tolerance");
        internal LevellerBoostIndex MaxBoostIndex = new LevellerBoostIndex("MaxBoost");
        internal MinRmsIndex ActionThreshold = new MinRmsIndex("ActionThreshold");
        internal ReactionTimeIndex ReactionTime = new ReactionTimeIndex("ReactionTime");
        internal LevellerHighpassFrequencyIndex HighpassFrequency = new LevellerHighpassFrequencyIndex("HighpassFrequency");
        internal LevellerLowpassFrequencyIndex LowpassFrequency = new LevellerLowpassFrequencyIndex("LowpassFrequency");
        #endregion

        /// <summary>
        /// changes with each level setting received by gsr
        /// </summary>
        [NonSerialized]
        private volatile byte _current_value = 32;

        /// <summary>
        /// The handler must be bound here and again after deserialization, because field
        /// initializers and constructors do not run when the binary formatter restores an object.
        /// </summary>
        public Leveller() {
            BindBoost();  
        }

        [System.Runtime.Serialization.OnDeserialized]
        void OnDeserialized(System.Runtime.Serialization.StreamingContext c)
        {
            BindBoost();
        }

        void BindBoost() {
            // Only MaxBoost changes are forwarded as property changes; the other indexes raise
            // nothing through this container.
            MaxBoostIndex.PropertyChanged += (sender, e) => { onPropertyChanged("MaxBoost"); };
        }

        public static float[] DomainSpeed {
            get {
                float[] speeds = new float[30];
                for (int i = 0; i < 30; i++) {
                    // Thirty steps from 0.1 to 3.0, for example index 4 gives 0.5.
                    speeds[i] = (i + 1) / 10f;
                };
                return speeds;
            }
        }

        public static float[] DomainReactionTime {
            get {
                float[] reactionTimes = new float[8];
                // The first step is half a second; the rest are whole seconds 1 to 7.
                reactionTimes[0] = .5f;
                for (int i = 1; i < 8; ++i) {
                    reactionTimes[i] = i;
                }

                return reactionTimes;
            }
        }
        public static float[] DomainTolerance {
            get {
                return new float[5] { 0, 1, 2, 3, 4 };
            }
        }
        public static float[] DomainMaxGain {
            get {
                float[] boosting_domain = new float[8];
                for (int i = 0; i < 8; i++) {
                    // Eight steps of 3 dB from 0 to 21, for example index 5 gives 15.
                    boosting_domain[i] = i * 3;
                }
                return boosting_domain;
            }
        }
        public static float[] DomainActionThreshold {
            get {
                float[] action_threshold_domain = new float[7];
                for (int i = 0; i < 7; i++) {
                    // Seven steps of 6 from -82 to -46, for example index 2 gives -70.
                    action_threshold_domain[i] = -82 + (i * 6);
                }
                return action_threshold_domain;
            }
        }   

        /// <summary>
        /// level getter. try to use GetIndex function on appropriate 'Index' property
        /// </summary>

        public byte Level {
            get {
                return this._current_value;
            }
        }

        /// <summary>
        /// We need to get notified about levels from multiple movements,
        /// by "subscribing" we can't simply subscribe to this instance as PropertyNotifier
        /// as it belongs to one movement only (won't propagate changes from other leveller)
        /// Remedy: get the levels from the event delegate itself (useless sender)
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="value">Value.</param>
        public void SetLevel(object sender, byte value) {
            // Raises Level only on an actual change, so repeated equal readings cause no refresh.
            if (value != this._current_value) {
                _current_value = value;
                onPropertyChanged("Level");
            }
        }


        /// <summary>
        /// This is maximum boost value. Rises levels only, based on
        /// magnitude difference between current movement and source movement
        /// (might be splitting delta as well). The variable is gain based, and
        /// could assume "min" and "max" values according to engineer hardware limitations.
        /// </summary>
        public byte MaxBoost {
            get {
                // Returns the index, not the gain in the domain; index 3 stands for 9 in
                // DomainMaxGain.
                return (byte)this.MaxBoostIndex.Index;
            }
        }

        public byte MaxCut {
            get {
                return 0;
            }
        }

        void onPropertyChanged(string property_name) {

            // The delegate is copied to a local first, so UnHook on another thread cannot empty
            // it between the check and the call.
            PropertyChangedEventHandler handler = this._propertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(property_name));
            }
        }


        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UnHook() {
            if (_propertyChanged != null)
            {
                // Removes every subscriber so that a discarded leveller keeps no listeners alive.
                var invokes = _propertyChanged.GetInvocationList();
                foreach (var inv in invokes)
                {
                    _propertyChanged -= inv as PropertyChangedEventHandler;
                }
            }
        }
        #region ISendData Members

        public void SendData() {
            // Slave levellers follow another movement, so only the master pushes settings to
            // hardware.
            if (this.IsSlave) { return; }
            Static.Communication.protocolHandler.SendLeveller(this, this);
        }
        #endregion

        
        #region IBaseDataContainer Members

        /// <summary>
        /// Paste Levels From persist object.
        /// </summary>
        /// <param name="data">Data.</param>
        public void Paste(IBaseDataContainer data) {
            var paste = data as Leveller;
            if (paste != null) {
                // Each index is copied on its own; the existing index objects and their
                // subscriptions stay in place.
                this.HighpassFrequency.Index = paste.HighpassFrequency.Index;
                this.LowpassFrequency.Index = paste.LowpassFrequency.Index;
                this.Tolerance.Index = paste.Tolerance.Index;
                this.ReactionTime.Index = paste.ReactionTime.Index;
                this.MaxBoostIndex.Index = paste.MaxBoostIndex.Index;
                this.ActionThreshold.Index = paste.ActionThreshold.Index;
                this.CorrectionSpeed.Index = paste.CorrectionSpeed.Index;

                // One send after all fields are copied, so the hardware gets the complete set at
                // once.
                this.SendData();
            }
        }
        #endregion


        #region ICloneable Members


        /// <summary>
        /// Creates a copy of the leveller settings.
        /// </summary>
        /// <returns>
        /// A <see cref="System.Object"/>
        /// </returns>
        public object Clone() {
            // Object initializers set Index on the new instance's own index objects, so the copy
            // shares no index objects with this one; IsSlave and Level are not copied.
            return new Leveller() {
                HighpassFrequency = { Index = this.HighpassFrequency.Index },
                LowpassFrequency = { Index = this.LowpassFrequency.Index },

                Tolerance = { Index = this.Tolerance.Index },
                ReactionTime = { Index = this.ReactionTime.Index },
                MaxBoostIndex = { Index = this.MaxBoostIndex.Index },
                ActionThreshold = { Index = this.ActionThreshold.Index },
                CorrectionSpeed = { Index = this.CorrectionSpeed.Index }
            };
        }
        #endregion

        #region INotifyPropertyChanged Members

        [NonSerialized]
        PropertyChangedEventHandler _propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged {
            // Synchronized accessors lock the instance while subscribers are added or removed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _propertyChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _propertyChanged -= value;
            }
        }
        #endregion
    }
}
