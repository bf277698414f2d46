/*
 * Models one crossover section whose direction comes from the parity of its index. The order is
 * snapped to the values each crossover family supports (Bessel 1–4, Butterworth 2–4,
 * Linkwitz-Riley 2 or 4). Every change that alters the order is mirrored into OrderFix, sent
 * through the protocol handler and announced. RecalcSpectrum rebuilds the magnitude and phase
 * arrays by cascading second- and first-order sections at a 48000 sample rate. Paste and Clone
 * copy the filter type before the order, because the allowed orders depend on the type.
 */
using System;
using System.Linq;
using Torvora.Engineer;
using System.ComponentModel;
using Engineer.Data.General;
using Engineer.Data.ValueTypes;


namespace Engineer.Data.OutputData
{
    [Serializable()]
    public class CrossOverFilter : BaseFilter
    {
        /// <summary>
        /// Little hack for adding a scroll bar in order parameter
        /// </summary>
        [NonSerialized()]
        public NotifiedValue<int> OrderFix = new NotifiedValue<int>();

        /// <summary>
        /// Little hack for adding a scroll bar in order parameter
        /// </summary>
        internal override void HookMembers()
        {
            // OrderFix is not serialized, so after deserialization it is null and must be
            // recreated before its handler is attached.
            if (object.ReferenceEquals(null, OrderFix))
                OrderFix = new NotifiedValue<int>();
            base.HookMembers();
            // Removing the handler before adding it keeps exactly one subscription when
            // HookMembers runs more than once.
            OrderFix.PropertyChanged -= new PropertyChangedEventHandler(OrderFix_PropertyChanged);
            OrderFix.PropertyChanged += new PropertyChangedEventHandler(OrderFix_PropertyChanged);
        }

        /// <summary>
        /// Routes UI edits of OrderFix through the Order setter so they are snapped like any other
        /// order. SetOrder then writes the snapped value back to OrderFix, which fires this handler
        /// again, but the setter sees an unchanged order and stops there.
        /// </summary>
        private void OrderFix_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Order = OrderFix.Value;
        }


        /// <summary>
        /// A true value indicates that the filter is a low pass filter otherwise it's a high pass filter. This only applies to
        /// Crossover Filters in the speaker matrix
        /// </summary>
        public bool IsLowPass
        {
            get
            {
                // Indices 0, 2 and 4 give low pass; 1, 3 and 5 give high pass.
                return _index % 2 == 0;
            }
        }

        /// <summary>
        /// Only this constructor resets the gain to the null dB value, though
        /// SetFrequencyIndexAndAbsoluteGain also resets it.
        /// </summary>
        public CrossOverFilter()
        {
            this.Gain.Index = Constants.nullDbEqGain;
        }

        /// <summary>
        /// The name is the index as text, so index 3 gives "3", and the frequency is limited to
        /// 20..15000.
        /// </summary>
        public CrossOverFilter(byte index)
        {
            _index = index;
            this.Name = index.ToString();
            ((FrequencyIndex)(this.Frequency)).SetMinMax(20, 15000);
                
        }

        /// <summary>
        /// Uses the given FrequencyIndex as this filter's frequency and subscribes MemberChanged,
        /// so edits to it trigger order re-validation; removing before adding avoids a double
        /// subscription.
        /// </summary>
        public CrossOverFilter(byte index, FrequencyIndex target)
        {
            _index = index;
            this.Name = index.ToString();	
            _frequency = target;
            _frequency.PropertyChanged -= base.MemberChanged;
            _frequency.PropertyChanged += base.MemberChanged;
            ((FrequencyIndex)(this.Frequency)).SetMinMax(20, 15000);
        }

        #region IFilter Members

        

        /// <summary>
        /// The gain is always reset to the null dB value, even when the frequency index is rejected
        /// or unchanged.
        /// </summary>
        internal override void SetFrequencyIndexAndAbsoluteGain(byte target_frequencyIndex, float absoluteGain, object sender)
        {
            Gain.Index = Constants.nullDbEqGain;
            // Accepts indices 1 through FrequencyDomain.Length - 1; an index of 0 or anything at
            // or past the end is ignored.
            if (target_frequencyIndex < Constants.FrequencyDomain.Length && target_frequencyIndex > 0)
            {
                if (Frequency.Index == target_frequencyIndex)
                    return;
                Frequency.Index = target_frequencyIndex;
            }
        }


        public override void SendData()
        {
            // The counter advances before the slave and CanSend checks, so it counts every call
            // even when nothing is sent.
            this.Updater++;
            if (IsSlave)
                return;
            if (CanSend)
            {
                Static.Communication.protocolHandler.SendCrossOverData(this,this);
            }
        }

        public override void Paste(IBaseDataContainer source)
        {
            if (source != null)
            {
                // Only a source of exactly the same runtime type is pasted; other sources,
                // including null, are ignored without notice.
                if (source.GetType() == this.GetType())
                {

                    CrossOverFilter filter = source as CrossOverFilter;
                    
                    // _cansend stays cleared while the fields are copied and is restored before
                    // the single SendData call at the end.
                    _cansend = false;

                    // FilterType is copied first because SetOrder below snaps the order against
                    // the current type. Copying the order first could snap it against the old
                    // type: order 1 from a Bessel source onto a Linkwitz-Riley target would become
                    // 2.
                    this.FilterType.Value       = filter.FilterType.Value;
                    this.Frequency.Index        = filter.Frequency.Index;
                    this.Gain.Index             = filter.Gain.Index;
                    this.Q.Index                = filter.Q.Index;
                    this.S.Index                = filter.S.Index;
                    // Goes through SetOrder rather than the Order setter, so the pasted order is
                    // snapped against the freshly copied type; the Order notification is raised
                    // explicitly below.
                    this.SetOrder(null,filter.Order);
                    UpdateSpectrum              = true;
                    Refresh();
                    OnPropertyChanged("FilterType");
                    OnPropertyChanged("Order");
                    OnPropertyChanged("Spectrum");
                    _cansend = true;
                    SendData();
                }
            }
        }

        #endregion

        #region CrossOver Spesific

        /// <summary>
        /// 2 is in every crossover family's allowed list, so a new filter starts with a valid order
        /// for any crossover type.
        /// </summary>
        int _order = 2;
        /// <summary>
        /// Indicates the "strength" of the filter, by defining the number of biquad filters to be cascaded.
        /// </summary>
        public int Order
        {
            get { return _order; }
            set
            {
                // The comparison uses the requested value, so an order that snaps back to the
                // current one still raises an Order change and bindings can read the snapped
                // value. Linkwitz-Riley at 2 given 3 snaps to 2 and still notifies. When the order
                // does change, Order is announced twice, once in SetOrder and once here.
                if (value != _order)
                {
                    this.SetOrder(null, value);
                    this.OnPropertyChanged("Order");
                }
            }
        }


        protected override void MemberChanged(object sender, PropertyChangedEventArgs e)
        {
            base.MemberChanged(sender, e);
            // Re-snaps the current order after any member change, so switching the type moves an
            // order the new type lacks. Bessel order 1 switched to Linkwitz-Riley becomes 2, and
            // Butterworth order 3 switched to Linkwitz-Riley also becomes 2.
            SetOrder(null, _order);
        }

        /// <summary>
        /// Nothing happens unless snapping changes the stored order. When it does, OrderFix is
        /// synced, data is sent, Order is announced and Updater is raised a second time on top of
        /// SendData's own increment.
        /// </summary>
        public void SetOrder(object changer, int order)
        {
            int old_order = _order;
            DetermineOrder(order);
            if (old_order != _order)
            {
                // Keeps the UI-bound OrderFix equal to the snapped order; the resulting OrderFix
                // event re-enters the Order setter as a no-op.
                this.OrderFix.Value = _order;
                this.SendData();
                OnPropertyChanged("Order");
                this.Updater++;
            }
        }

        /// <summary>
        /// Special order algorithm for crossover filters
        /// </summary>
        private void DetermineOrder(int order)
        {


            // Allowed orders per family, listed in ascending order; the fallback loops below rely
            // on that sorting.
            int[] bessel_orders = { 1, 2, 3, 4 };
            int[] linkwitz_orders = { 2, 4 };
            int[] butterworth_orders = { 2, 3, 4 };

            switch (this.FilterType.Value)
            {
                case Torvora.Engineer.FilterType.Bessel:
                    {
                        int[] ordersArray = bessel_orders;
                        foreach (int o in ordersArray)
                        {
                            if (order == o)
                            {
                                _order = order;
                                return;
                            }
                        }
                        // With no exact match, this picks the largest allowed order at or below
                        // the request, or the smallest one when the request is below all of them.
                        // For Bessel, 0 or -1 gives 1, and 7 gives 4 because the loop reaches the
                        // last entry without breaking.
                        for (int i = 0; i < ordersArray.Length; i++)
                        {
                            // True only on the last element (i equals Length - 1), which is
                            // reached only if no next element exceeded the request.
                            if (ordersArray.Length < i+2)
                            {
                                _order = ordersArray[i];

                            }
                            else
                                if (ordersArray[i + 1] > order)
                            {
                                _order = ordersArray[i];
                                break;
                            }
                        }
                    }
                    break;

                // For Butterworth, a request of 1 gives 2 and a request of 6 gives 4.
                case Torvora.Engineer.FilterType.Butterworth:
                    {
                        int[] ordersArray = butterworth_orders;
                        foreach (int o in ordersArray)
                        {
                            if (order == o)
                            {
                                _order = order;
                                return;
                            }
                        }
                        for (int i = 0; i < ordersArray.Length; i++)
                        {
                            if (ordersArray.Length < i + 2)
                            {
                                _order = ordersArray[i];

                            }
                            else
                                if (ordersArray[i + 1] > order)
                            {
                                _order = ordersArray[i];
                                break;
                            }
                        }
                    }
                    break;

                // With allowed orders 2 and 4, requests of 3 or below give 2 and requests of 5 or
                // above give 4.
                case Torvora.Engineer.FilterType.LinkwitzRiley:
                    {
                        int[] ordersArray = linkwitz_orders;
                        foreach (int o in ordersArray)
                        {
                            if (order == o)
                            {
                                _order = order;
                                return;
                            }
                        }
                        for(int i = 0; i < ordersArray.Length; i++)
                        {
                            if (ordersArray.Length < i + 2)
                            {
                                _order = ordersArray[i];
                            }
                            else if (ordersArray[i+1] > order)
                            {
                                _order = ordersArray[i];
                                break;
                            }
                        }
                    }
                    break;
                // Non-crossover types take any requested order unchanged, with no range check.
                case Torvora.Engineer.FilterType.Bypass:
                case Torvora.Engineer.FilterType.Bell:
                case Torvora.Engineer.FilterType.BandPass:
                case Torvora.Engineer.FilterType.BandReject:
                case Torvora.Engineer.FilterType.HighShelf:
                case Torvora.Engineer.FilterType.LowShelf:
                case Torvora.Engineer.FilterType.AllPass:
                    _order = order;
                    break;
                // Any other type leaves the current order as it was.
                default:
                    
                    break;
            }
            
            
            
        }
        #endregion

        #region CrossOver Spesific Members


        //PhaseShift Cache Variables: Cached to speed up the calculation of the Magnitude Plot
        [NonSerialized()]
        public FilterCoefficientSet? SecondaryFilterCoeffients = null;

        /// <summary>
        /// Recomputes spectrum and phase_shift, one entry per point of Constants.FrequencyDomain,
        /// for the current type, direction and order. At most one branch below matches, since each
        /// tests a distinct combination. A type outside the three crossover families, or an order
        /// with no branch, leaves the spectrum at zero.
        /// </summary>
        internal override void RecalcSpectrum()
        {
            // Cached secondary coefficients are dropped on every recalculation.
            SecondaryFilterCoeffients = null;
            // Both arrays are allocated lazily. phase_shift is not cleared here because the first
            // section of each branch overwrites it with = and later sections add to it with +=.
            if (phase_shift == null)
            {
                phase_shift = new float[Constants.FrequencyDomain.Length];
            }

            if (object.ReferenceEquals(null, spectrum))
            {
                spectrum = new float[Constants.FrequencyDomain.Length];
            }
            
            // spectrum must start at zero because every branch adds its section gains with +=.
            for (int i = 0; i < spectrum.Length; i++)
			{
			    spectrum[i] = 0;
			}

            // Every section reuses the same six coefficient variables; each Calculate call
            // overwrites them, and ret records whether it succeeded.
            bool ret=true;
            float a0=0, a1=0, a2=0, a3=0, a4=0, a5=0;
            // Second-order Linkwitz-Riley is one section with 0.5 where the Butterworth branches
            // pass 1/√2; here the spectrum is added without checking ret.
            if (FilterType.Value == Torvora.Engineer.FilterType.LinkwitzRiley && IsLowPass && Order == 2) //Linkwitz-Riley 2nd order Low-Pass
            {
                

                ret = Controller.DspMath.CalculateLowPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value, 0.5f, 48000f, this);
                for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                {
                    spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000f);
                }
                for (int i = 0; i < phase_shift.Length; i++)
                {
                    phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                }
            }


            // High-pass counterpart with the same 0.5 argument; like the low-pass branch, it adds
            // the spectrum without checking ret.
            if (FilterType.Value == Torvora.Engineer.FilterType.LinkwitzRiley && !IsLowPass && Order == 2) //Linkwitz-Riley 2nd order High-Pass
            {

                ret = Controller.DspMath.CalculateHighPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value, 0.5f, 48000f, this);
                for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                {
                    spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000f);
                }
                for (int i = 0; i < phase_shift.Length; i++)
                {
                    phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                }
            }




            // Fourth order is built from one section with 1/√2 (about 0.7071) whose spectrum and
            // phase are doubled, so it counts as two identical cascaded sections.
            if (FilterType.Value == Torvora.Engineer.FilterType.LinkwitzRiley && IsLowPass && Order == 4) //Linkwitz-Riley 4th order low-pass
            {

                ret = Controller.DspMath.CalculateLowPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value, 1f/(float)Math.Sqrt(2f), 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        // The single section's gain is added twice per point through the factor 2.
                        spectrum[i] += 2f * Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                }
                for (int i = 0; i < phase_shift.Length; i++)
                {
                    phase_shift[i] = 2f * Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                }

            }


            // Uses the same doubled single-section scheme for the fourth-order high pass.
            if (FilterType.Value == Torvora.Engineer.FilterType.LinkwitzRiley && !IsLowPass && Order == 4) //Linkwitz-Riley 4th order High-pass
            {

                ret = Controller.DspMath.CalculateHighPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value, 1f / (float)Math.Sqrt(2f), 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += 2f * Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                }
                for (int i = 0; i < phase_shift.Length; i++)
                {
                    phase_shift[i] = 2f * Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                }

            }






            // Second-order Butterworth is a single section with 1/√2.
            if (FilterType.Value == Torvora.Engineer.FilterType.Butterworth && IsLowPass && Order == 2)//Butterworth 2nd order low-pass
            {
                ret = Controller.DspMath.CalculateLowPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value, 1f / (float)Math.Sqrt(2f), 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                }
                for (int i = 0; i < phase_shift.Length; i++)
                {
                    phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                }

            }


            // Unlike the second-order low pass, this branch returns when the coefficients fail,
            // after the spectrum was skipped and the phase was still written.
            if (FilterType.Value == Torvora.Engineer.FilterType.Butterworth && !IsLowPass && Order == 2)//Butterworth 2nd order High-pass
            {
                ret = Controller.DspMath.CalculateHighPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value, 1f / (float)Math.Sqrt(2f), 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                }
                for (int i = 0; i < phase_shift.Length; i++)
                {
                    phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                }
                if (ret == false)    //Found a bug! Filter can't be calculated, we don't need any more calculations. 
                {
                    return;
                }

            }

            //3th order Butterworth Low-pass HP = 1

            if (FilterType.Value == Torvora.Engineer.FilterType.Butterworth && IsLowPass && Order == 3)//Butterworth 3nd order low-pass
            {
                // Third order cascades a section with argument 1 and a first-order section at the
                // same frequency. If the first section fails, the method returns before the
                // first-order section.
                ret = Controller.DspMath.CalculateLowPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value, 1, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }

                if (ret == false)    //Found a bug! Filter can't be calculated, we don't need any more calculations. 
                {
                    return;
                }

                // Reached only when the second-order section succeeded; the first-order section
                // then reuses the coefficient variables.
                ret = Controller.DspMath.CalculateLowPassFirstOrder(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        // += accumulates onto the phase written by the first section; using = here
                        // would drop that section's contribution.
                        phase_shift[i] += Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }
            }

            //3th order Butterworth High-pass HP = 1

            if (FilterType.Value == Torvora.Engineer.FilterType.Butterworth && !IsLowPass && Order == 3)//Butterworth 3nd order High-pass
            {
                ret = Controller.DspMath.CalculateHighPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value, 1, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }

                if (ret == false)    //Found a bug! Filter can't be calculated, we don't need any more calculations. 
                {
                    return;
                }

                // First-order high-pass section that completes the third-order high pass.
                ret = Controller.DspMath.CalculateHighPassFirstOrder(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] += Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }

            }



            //4th order Butterworth Low-pass FC 5411.96, HP = 0.541196
            //4th order Butterworth Low-pass FC 1306.56, HP = 1.306563
            if (FilterType.Value == Torvora.Engineer.FilterType.Butterworth && IsLowPass && Order == 4)//Butterworth 4nd order low-pass
            {
                // Fourth order cascades two sections at the cutoff, with 0.5411961 and 1.306563;
                // the 1f factor leaves the frequency unchanged.
                ret = Controller.DspMath.CalculateLowPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, 1f*Frequency.Value, 0.5411961f, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }

                if (ret == false)    //Found a bug! Filter can't be calculated, we don't need any more calculations. 
                {
                    return;
                }

                // Second section, reached only after the first succeeded; its phase adds to the
                // first section's phase.
                ret = Controller.DspMath.CalculateLowPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, 1f*Frequency.Value, 1.306563f, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] += Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }
            }


            if (FilterType.Value == Torvora.Engineer.FilterType.Butterworth && !IsLowPass && Order == 4)//Butterworth 4nd order High-pass
            {
                ret = Controller.DspMath.CalculateHighPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, 1f*Frequency.Value, 0.5411961f, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }

                if (ret == false)    //Found a bug! Filter can't be calculated, we don't need any more calculations. 
                {
                    return;
                }

                // Second high-pass section with 1.306563, added on top of the first.
                ret = Controller.DspMath.CalculateHighPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, 1f*Frequency.Value, 1.306563f, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] += Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }
            }


            // First-order Bessel is a single first-order section at the unscaled cutoff.
            if (FilterType.Value == Torvora.Engineer.FilterType.Bessel && IsLowPass && Order == 1)//Bessel 1st order Low Pass
            {
                ret = Controller.DspMath.CalculateLowPassFirstOrder(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }

            }

            if (FilterType.Value == Torvora.Engineer.FilterType.Bessel && !IsLowPass && Order == 1)//Bessel 1st order High-pass
            {
                // Single first-order high-pass section at the unscaled cutoff.
                ret = Controller.DspMath.CalculateHighPassFirstOrder(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }
            }

            if (FilterType.Value == Torvora.Engineer.FilterType.Bessel && IsLowPass && Order == 2)//Bessel 2nd order Low-pass
            {

                // Bessel sections are placed off the nominal cutoff: the low pass multiplies it by
                // a factor and the matching high pass divides by the same factor. At 1000 the
                // low-pass section sits at 1272.02 and the high-pass one at 786.15, both paired
                // with 1/√3 (about 0.5774).
                ret = Controller.DspMath.CalculateLowPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, 1.2720196f * Frequency.Value, 1f / (float)Math.Sqrt(3f), 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }

                if (ret == false)    //Found a bug! Filter can't be calculated, we don't need any more calculations. 
                {
                    return;
                }

            }


            if (FilterType.Value == Torvora.Engineer.FilterType.Bessel && !IsLowPass && Order == 2)//Bessel 2nd order High-pass
            {
                ret = Controller.DspMath.CalculateHighPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value / 1.2720196f, 1f / (float)Math.Sqrt(3f), 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }

                if (ret == false)    //Found a bug! Filter can't be calculated, we don't need any more calculations. 
                {
                    return;
                }
            }





            if (FilterType.Value == Torvora.Engineer.FilterType.Bessel && IsLowPass && Order == 3)//Bessel 3nd order low-pass
            {
                // Third order uses a section at 1.4476172 times the cutoff with 0.69104666, then a
                // first-order section at 1.3226758 times the cutoff, giving 1447.6 and 1322.7 at
                // 1000.
                ret = Controller.DspMath.CalculateLowPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, 1.4476172f * Frequency.Value, 0.69104666f, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }

                if (ret == false)    //Found a bug! Filter can't be calculated, we don't need any more calculations. 
                {
                    return;
                }

                // Here the first-order section also sits off the cutoff, unlike the third-order
                // Butterworth, where it sits at the cutoff.
                ret = Controller.DspMath.CalculateLowPassFirstOrder(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value * 1.3226758f, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] += Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }
            }


            if (FilterType.Value == Torvora.Engineer.FilterType.Bessel && !IsLowPass && Order == 3)//Bessel 3nd order High-pass
            {
                // High-pass mirror of the third-order Bessel: both sections divide the cutoff by
                // the low-pass factors, giving about 690.8 and 756.0 at 1000.
                ret = Controller.DspMath.CalculateHighPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value / 1.4476172f, 0.69104666f, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }

                if (ret == false)    //Found a bug! Filter can't be calculated, we don't need any more calculations. 
                {
                    return;
                }

                ret = Controller.DspMath.CalculateHighPassFirstOrder(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value / 1.3226758f, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] += Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }
            }

            if (FilterType.Value == Torvora.Engineer.FilterType.Bessel && IsLowPass && Order == 4)//Bessel 4nd order low-pass
            {
                // Fourth order cascades sections at 1.6033576 and 1.4301716 times the cutoff.
                // Unlike the other two-section branches, the second section is computed even when
                // the first fails, and the return comes only afterwards.
                ret = Controller.DspMath.CalculateLowPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, 1.6033576f * Frequency.Value, 0.8055383f, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }

                // Second low-pass section, with 0.52193457.
                ret = Controller.DspMath.CalculateLowPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, 1.4301716f * Frequency.Value, 0.52193457f, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] += Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }

                // This check sees only the second section's result.
                if (ret == false)    //Found a bug! Filter can't be calculated, we don't need any more calculations. 
                {
                    return;
                }
            }



            if (FilterType.Value == Torvora.Engineer.FilterType.Bessel && !IsLowPass && Order == 4)//Bessel 4nd order High-pass
            {
                // The fourth-order high pass divides the cutoff by the same two factors, giving
                // about 623.7 and 699.2 at 1000; this branch has no early return.
                ret = Controller.DspMath.CalculateHighPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value / 1.6033576f, 0.8055383394825431f, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] = Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }

                ret = Controller.DspMath.CalculateHighPassCoefficients(ref a0, ref a1, ref a2, ref a3, ref a4, ref a5, Frequency.Value / 1.4301716f, 0.52193457f, 48000, this);

                if (ret)
                {
                    for (int i = 0; i < Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += Controller.DspMath.GainAtFrequency(a0, a1, a2, a3, a4, a5, Constants.FrequencyDomain[i], 48000);
                    }
                    for (int i = 0; i < phase_shift.Length; i++)
                    {
                        phase_shift[i] += Controller.DspMath.CalculatePhaseShift(Constants.FrequencyDomain[i], this);
                    }
                }
            }
        }

        /// <summary>
        /// The clone is built with the same index, so its name and frequency limits match; then the
        /// type, order and frequency index are copied.
        /// </summary>
        public override object Clone()
        {
            CrossOverFilter clone = new CrossOverFilter(_index);
            // _cansend stays cleared while the clone is set up and is set again before the clone
            // is returned.
            clone._cansend = false;
            // The type is copied before SetOrder, since the order is snapped against the clone's
            // type.
            clone._type.Value = _type.Value;
            clone.SetOrder(this,_order);
            // This also resets the clone's gain to the null dB value, and a source frequency index
            // of 0 is not copied.
            clone.SetFrequencyIndexAndAbsoluteGain((byte)(this.Frequency.Index), 0, this);
            clone._cansend = true;
            return clone;
        }

        #endregion
    }
}
