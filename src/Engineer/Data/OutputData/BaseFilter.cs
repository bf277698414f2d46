/*
 * Base for frequency-domain filter models. Its frequency, gain, type, Q and S members raise change
 * events into one shared handler. That handler forwards the change to the filter's own subscribers
 * and bumps a pending-update counter, which starts a background thread on first use. The thread
 * waits on an auto-reset event, clears the counter, calls the derived RecalcSpectrum and raises a
 * "Spectrum" change. Dispose or UnHook detaches the thread by clearing its reference and waking
 * it, so it exits; after binary deserialization the OnDeserialized hook rewires the member
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;
using Engineer.Data.ValueTypes;
using Engineer.Data.General;

namespace Engineer.Data.OutputData
{
    /// <summary>
    /// The frequency domain representation of a basic filter, without it's abstract methods implemented
    /// </summary>
    [Serializable()]
    public abstract class BaseFilter : IBaseDataContainer, ICloneable, INotifyPropertyChanged, IDisposable
    {
        #region Constructor
        /// <summary>
        /// Subscribes MemberChanged to every parameter member, so any edit reaches subscribers and
        /// schedules a recalculation.
        /// </summary>
        public BaseFilter()
        {
            HookMembers();
        }
        #endregion
        #region Data Members
        [NonSerialized()]
        public FilterCoefficientSet FilterCoefficients;
        protected byte _index;
        private bool _isSlave;
        [NonSerialized()]
        private Thread bgw;
        [NonSerialized()]
        public bool UpdateSpectrum = true;
        /// <summary>
        /// Limited to 20 to 20000.
        /// </summary>
        protected ABoundIndex _frequency = new FrequencyIndex("Frequency", 20f, 20000f);
        protected EqGainIndex _gain = new EqGainIndex("Gain");
        protected NotifiedFiltertype _type = new NotifiedFiltertype();
        internal QBoundIndex Q = new QBoundIndex("Q");
        internal SBoundIndex S = new SBoundIndex("S");
        internal string Name = "";
        [NonSerialized()]
        private int _update_count = 1;
        [NonSerialized()]
        private AutoResetEvent rev = new AutoResetEvent(true);
        [NonSerialized()]
        protected bool _cansend = true;
        /// <summary>
        /// One value per point of the shared frequency domain; it is not serialized, so GetSpectrum
        /// rebuilds it when null.
        /// </summary>
        [NonSerialized()]
        protected float[] spectrum = new float[Torvora.Engineer.Constants.FrequencyDomain.Length];
        [NonSerialized()]
        protected float[] phase_shift = new float[Torvora.Engineer.Constants.FrequencyDomain.Length];
        #endregion
        #region Functions
        /// <summary>
        /// Called on the spectrum worker thread, not on the caller's thread.
        /// </summary>
        internal abstract void RecalcSpectrum();
        internal abstract void SetFrequencyIndexAndAbsoluteGain(byte frequencyIndex, float absoluteGain, object sender);
        public abstract void Paste(IBaseDataContainer source);
        public abstract void SendData();

        public float[] GetSpectrum()
        {
            if (spectrum == null)
            {
                spectrum = new float[Torvora.Engineer.Constants.FrequencyDomain.Length];
            }
            return spectrum;
        }

        public float[] GetPhaseSpectrum()
        {
            return phase_shift;
        }
        #endregion
        #region Properties
        internal ABoundIndex Frequency
        {
            get
            {
                return _frequency;
            }
            // Replacing the index does not move the MemberChanged subscription to the new object;
            // HookMembers must run again for the new index's changes to be seen.
            set
            {
                _frequency = value;
            }
        }

        public EqGainIndex Gain
        {
            get
            {
                return _gain;
            }
        }

        public NotifiedFiltertype FilterType
        {
            get
            {
                return _type;
            }
        }

        public bool IsSlave
        {
            get
            {
                return _isSlave;
            }
            set
            {
                _isSlave = value;
            }
        }

        public bool CanSend
        {
            get
            {
                return _cansend;
            }
            set
            {
                _cansend = value;
            }
        }

        public byte Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }
        #endregion

        /// <summary>
        /// BinaryFormatter builds the object without calling the constructor, so the member
        /// handlers are attached here instead.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext s)
        {
            HookMembers();
        }

        /// <summary>
        /// Removing before adding keeps exactly one subscription per member, so calls from the
        /// constructor, deserialization and UnHook never double the handler.
        /// </summary>
        internal virtual void HookMembers()
        { // One single backing for all members
            Frequency.PropertyChanged -= MemberChanged;
            Gain.PropertyChanged -= MemberChanged;
            _type.PropertyChanged -= MemberChanged;
            Q.PropertyChanged -= MemberChanged;
            S.PropertyChanged -= MemberChanged;

            Frequency.PropertyChanged += MemberChanged;
            Gain.PropertyChanged += MemberChanged;
            _type.PropertyChanged += MemberChanged;
            Q.PropertyChanged += MemberChanged;
            S.PropertyChanged += MemberChanged;
        }

        protected virtual void MemberChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards the member's own event args, so subscribers see the member's property name
            // rather than a filter-level one.
            if (fb != null) { fb.Invoke(this, e); }
            if (e.PropertyName == "FilterType")
            {
                // Whenever the type changes to one of these, the gain is reset to 0.
                if (FilterType.Value == Torvora.Engineer.FilterType.AllPass ||
                    FilterType.Value == Torvora.Engineer.FilterType.BandReject ||
                    FilterType.Value == Torvora.Engineer.FilterType.BandPass ||
                    FilterType.Value == Torvora.Engineer.FilterType.Bessel ||
                    FilterType.Value == Torvora.Engineer.FilterType.Butterworth ||
                    FilterType.Value == Torvora.Engineer.FilterType.LinkwitzRiley)
                {
                    Gain.Value = 0f;
                }
            }
            // Counted only when someone listens, so a filter without subscribers never starts a
            // worker thread.
            if (fb != null)
            {
                Updater += 1;
            }
        }

        /// <summary>
        /// Forces a recalculation and starts the worker if none is running.
        /// </summary>
        public void Refresh()
        {
            Updater = 1;
        }

        protected int Updater
        {
            get
            {
                return _update_count;
            }
            set
            {
                // Started on the first change, as a background thread so it does not keep the
                // process alive.
                if (bgw == null)
                {
                    bgw = new Thread(SpectrumUpdater);
                    bgw.IsBackground = true;
                    bgw.Start();
                    bgw.Name = "basefilter thread bgw " + this.ToString();    
                    
                }
                // Example: three edits during one RecalcSpectrum leave the count at 3, and the
                // worker then makes one more pass that covers all three.
                _update_count = value;
                if (object.ReferenceEquals(null, rev))
                {
                    rev = new AutoResetEvent(false);
                }
                rev.Set();
            }
        }

        private void SpectrumUpdater()
        {
            if (object.ReferenceEquals(null, rev))
            {
                rev = new AutoResetEvent(true);
            }

            // Runs until Dispose or UnHook lets go of it; the next change starts a new one.
            while (true)
            {
                AutoResetEvent wake = rev;
                if (wake == null || bgw != Thread.CurrentThread) { return; }
                // Waits only when nothing is pending; a count above 0 means a change arrived
                // during the last pass, so the loop goes straight into another recalculation.
                if (_update_count == 0) { wake.WaitOne(); }
                // Dispose sets the event to wake a waiting worker; this check makes that wake-up
                // end the thread instead of recalculating.
                if (bgw != Thread.CurrentThread) { return; }
                // Cleared before RecalcSpectrum, so a change that arrives during the calculation
                // is not lost.
                _update_count = 0;
                RecalcSpectrum();
                // Raised on the worker thread, so subscribers that touch UI must marshal the call
                // themselves.
                if (fb != null) { fb.Invoke(this, new PropertyChangedEventArgs("Spectrum")); }
            }
        }
#region IBaseDataContainer implementation
        public void UnHook()
        {
            if (fb != null)
            {
                // Removes each subscriber from the backing delegate one by one, leaving fb null.
                Delegate[] subscribers = fb.GetInvocationList();
                foreach (Delegate subscriber in subscribers)
                {
                    fb -= subscriber as PropertyChangedEventHandler;
                }
            }
            Gain.UnHook();
            Q.UnHook();
            S.UnHook();
            Frequency.UnHook();
            FilterType.UnHook();
            // Re-attaches the filter's own handler to the members after their UnHook calls, so the
            // filter still reacts to its parameters.
            HookMembers();
            // Ends the worker; a later change starts a fresh one.
            Dispose();
        }

        public virtual object Clone()
        {
            // Needs a parameterless constructor on every derived type. Only the indices and the
            // type value are copied; IsSlave, Name, CanSend and the coefficients keep their
            // defaults. The copy has no subscribers, so these assignments start no worker.
            BaseFilter bf = Activator.CreateInstance(this.GetType()) as BaseFilter;
            bf._frequency.Index = this._frequency.Index;
            bf._gain.Index = this._gain.Index;
            bf._index = this._index;
            bf._type.Value = this.FilterType.Value;
            bf.Q.Index = this.Q.Index;
            bf.S.Index = this.S.Index;
            return bf;
        }
        #endregion

#region INotifyPropertyChanged
        /// <summary>
        /// Reference to all subscribers of this class
        /// </summary>
        private PropertyChangedEventHandler fb = null;

        /// <summary>
        /// Allow the events to jump right over the class boundaries
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized locks on the instance, so concurrent adds and removes cannot lose a
            // subscriber.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                fb += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                fb -= value;
            }
        }

        protected void OnPropertyChanged(string name)
        {
            if (fb != null) { fb.Invoke(this, new PropertyChangedEventArgs(name)); }
        }
#endregion

        #region IDisposable implementation
        public void Dispose()
        {
            // Kept in a local because rev is cleared next, yet a worker blocked on it must still
            // be woken.
            AutoResetEvent wake = rev;
            if (bgw != null)
            {
                bgw = null;
            }
            rev = null;
            // Wakes the spectrum worker, which then sees it is let go and ends.
            if (wake != null) { wake.Set(); }
        }
        #endregion
    }
}
