/*
 * Models one equalizer filter band. It snaps gain values onto a fixed gain table, copies and
 * clones its settings, sends itself through the protocol handler, and rebuilds its magnitude and
 * phase curves. For band-pass, band-reject and all-pass types, the gain index is pinned to the
 * null dB entry both when gains are set and when the spectrum is recalculated. Paste and Clone
 * switch sending off while fields are copied. Paste then refreshes, raises change notifications
 * and sends once.
 */
using System;
using System.Linq;
using Engineer.Data.OutputData;
using Engineer.Controller;
using Engineer.Tools;

namespace Engineer.Data
{
    [Serializable]
    public class Filter : BaseFilter, ICloneable
    {
        internal override void SetFrequencyIndexAndAbsoluteGain(byte frequencyIndex, float absoluteGain, Object sender)
        {
            // The gain is snapped to the index found in eqGainDomain. The check below compares
            // that index, not the raw float, so a gain landing on the current entry with an
            // unchanged frequency changes nothing.
            byte index = (byte)NumericTools.FindIndexInDoubleTable(absoluteGain, Torvora.Engineer.Constants.eqGainDomain);
            if (index == Gain.Index && Frequency.Index == frequencyIndex) return;
            // These three types carry no gain, so the looked-up index is discarded and the null dB
            // entry is stored instead.
            if (FilterType.Value == Torvora.Engineer.FilterType.AllPass || FilterType.Value == Torvora.Engineer.FilterType.BandReject || FilterType.Value == Torvora.Engineer.FilterType.BandPass)
            {
                Gain.Index = Torvora.Engineer.Constants.nullDbEqGain;
            }
            else
            {
                Gain.Index = index;
            }
            Frequency.Index = frequencyIndex;
        }

        public Filter(byte index)
        {
            // Name is the index in decimal; for example, index 3 gives Name "3".
            _index = index;
            this.Name = index.ToString();
        }
        public Filter()
        {
        }

        /// <summary>
        /// Paste the source into it
        /// </summary>
        public override void Paste(IBaseDataContainer source)
        {
            // Requires the exact same runtime type, so a null source or a subclass instance is
            // silently ignored.
            if ((source != null) && (source.GetType() == this.GetType()))
            {
                Filter _filter = source as Filter;
                // _cansend is cleared while the five settings are copied one by one. It is
                // restored only after the refresh and notifications, followed by a single SendData
                // call.
                _cansend = false;
                FilterType.Value = _filter.FilterType.Value;
                Frequency.Index = _filter.Frequency.Index;
                Gain.Index = _filter.Gain.Index;
                Q.Index = _filter.Q.Index;
                S.Index = _filter.S.Index;
                UpdateSpectrum = true;
                this.Refresh();

                OnPropertyChanged("FilterType");
                OnPropertyChanged("Spectrum");


                _cansend = true;
                SendData();
            }
        }
        /// <summary>
        /// Set the gain of the current filter.
        /// </summary>
        public void setGain(float g, Object sender)
        {
            // For these types the g argument is ignored entirely and the null dB entry is stored.
            if (FilterType.Value == Torvora.Engineer.FilterType.AllPass || FilterType.Value == Torvora.Engineer.FilterType.BandReject || FilterType.Value == Torvora.Engineer.FilterType.BandPass)
                Gain.Index = Torvora.Engineer.Constants.nullDbEqGain;
            else
            {
                byte index = (byte)NumericTools.FindIndexInDoubleTable(g, Torvora.Engineer.Constants.eqGainDomain);
                // If the snapped index is unchanged, the method returns early, so nearby gains
                // that map to the same table entry leave Gain untouched.
                if (index == Gain.Index) return;
                Gain.Index = index;
            }

        }

        public override void SendData()
        {
            if (IsSlave) return;
            // The filter is passed both as the data to send and as the sender argument.
            Static.Communication.protocolHandler.SendFilterData(this, this);
        }
        internal override void RecalcSpectrum()
        {
            // The array is sized to FrequencyDomain once and then reused. It is zeroed on every
            // call because each case adds into it with +=.
            if (object.ReferenceEquals(spectrum, null)) spectrum = new float[Torvora.Engineer.Constants.FrequencyDomain.Length]; ;
            for (int t = 0; t < spectrum.Length; t++)
            {
                spectrum[t] = 0;
            }
            float b0 = 0.0f, b1 = 0.0f, b2 = 0.0f, a0 = 0.0f, a1 = 0.0f, a2 = 0.0f;

            switch (FilterType.Value)
            {
                case Torvora.Engineer.FilterType.BandPass:
                    // Every case uses a fixed 48000 Hz sample rate. Band-pass and band-reject use
                    // only Q, Bell uses Q and Gain, and the shelves take their slope from S
                    // instead of Q.
                    DspMath.CalculateBandPassCoefficients(ref b0, ref b1, ref b2, ref a0, ref a1, ref a2, Frequency.Value, Q.Value, 48000f, this);
                    // Because the type is BandPass, setGain takes its first branch and pins
                    // Gain.Index to nullDbEqGain; the 0 passed in is never used.
                    setGain(0, this);
                    for (int i = 0; i < Torvora.Engineer.Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += DspMath.GainAtFrequency(b0, b1, b2, a0, a1, a2, Torvora.Engineer.Constants.FrequencyDomain[i], 48000f);
                    }
                    break;
                case Torvora.Engineer.FilterType.BandReject:
                    DspMath.CalculateBandRejectCoefficients(ref b0, ref b1, ref b2, ref a0, ref a1, ref a2, Frequency.Value, Q.Value, 48000f, this);
                    setGain(0, this);
                    for (int i = 0; i < Torvora.Engineer.Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += DspMath.GainAtFrequency(b0, b1, b2, a0, a1, a2, Torvora.Engineer.Constants.FrequencyDomain[i], 48000f);
                    }
                    break;
                case Torvora.Engineer.FilterType.Bell:
                    DspMath.CalculateBellCoefficients(ref b0, ref b1, ref b2, ref a0, ref a1, ref a2, Frequency.Value, Q.Value, Gain.Value, 48000f, this);
                    for (int i = 0; i < Torvora.Engineer.Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += DspMath.GainAtFrequency(b0, b1, b2, a0, a1, a2, Torvora.Engineer.Constants.FrequencyDomain[i], 48000f);
                    }
                    break;
                case Torvora.Engineer.FilterType.LowShelf:
                    DspMath.CalculateLowShelfCoefficients(ref b0, ref b1, ref b2, ref a0, ref a1, ref a2, Frequency.Value, S.Value, Gain.Value, 48000f, this);
                    for (int i = 0; i < Torvora.Engineer.Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += DspMath.GainAtFrequency(b0, b1, b2, a0, a1, a2, Torvora.Engineer.Constants.FrequencyDomain[i], 48000f);
                    }
                    break;
                case Torvora.Engineer.FilterType.HighShelf:
                    DspMath.CalculateHighShelfCoefficients(ref b0, ref b1, ref b2, ref a0, ref a1, ref a2, Frequency.Value, S.Value, Gain.Value, 48000f, this);
                    for (int i = 0; i < Torvora.Engineer.Constants.FrequencyDomain.Length; i++)
                    {
                        spectrum[i] += DspMath.GainAtFrequency(b0, b1, b2, a0, a1, a2, Torvora.Engineer.Constants.FrequencyDomain[i], 48000f);
                    }
                    break;
                case Torvora.Engineer.FilterType.AllPass:
                    DspMath.CalculateAllPassCoefficients(ref b0, ref b1, ref b2, ref a0, ref a1, ref a2, Frequency.Value, this.Q.Value, this.Gain.Value, 48000f, this);
                    // All-pass coefficients are computed but not added to the spectrum, so its
                    // magnitude curve stays all zero, just as with Bypass.
                    break;
                case Torvora.Engineer.FilterType.Bypass:
                    break;
            }

            // The phase curve is recomputed for every type, including Bypass, from the filter
            // itself rather than from the local coefficients.
            if (phase_shift == null)
                phase_shift = new float[Torvora.Engineer.Constants.FrequencyDomain.Length];

            for (int i = 0; i < phase_shift.Length; i++)
            {
                phase_shift[i] = DspMath.CalculatePhaseShift(Torvora.Engineer.Constants.FrequencyDomain[i], this);
            }

        }

        public object Clone()
        {
            Filter filter = new Filter();
            // CanSend is off while the indices and type are copied and is switched back on just
            // before the clone is returned.
            filter.CanSend = false;

            filter.Frequency.Index = Frequency.Index;
            filter.Gain.Index = Gain.Index;
            filter._index = this._index;
            filter.Q.Index = Q.Index;
            filter._type.Value = this._type.Value;
            filter.S.Index = S.Index;
            filter.CanSend = true;
            return filter;
        }
    }
}
