/*
 * Computes second-order (biquad) IIR coefficients for the equalizer and crossover filter shapes,
 * plus two first-order variants, and evaluates the response of a stored coefficient set. Each
 * Calculate method takes a frequency, a sample rate and a shape parameter, fills the six ref
 * outputs, copies the same values into the filter's FilterCoefficients, and returns false on a
 * caught exception; most also return false for a non-positive frequency. Throughout, a0..a2 are
 * the denominator (feedback) terms and b0..b2 the numerator. GainAtFrequency and
 * CalculatePhaseShift read such a set back as magnitude in dB and phase in cycles, so a filter's
 * coefficients must be calculated before its phase is asked for. Four methods read the global
 * filter_selectivity setting, which changes how their Q argument is interpreted.
 */
using System;
using Engineer.Data;
using FilterType = Torvora.Engineer.FilterType;

namespace Engineer.Controller
{
    public static class DspMath
    {
        /// <summary>
        /// Single-precision 2π; every angular frequency below is TWOPI * f / fs, so 1000 Hz at
        /// 48000 Hz gives about 0.1309 rad.
        /// </summary>
        private const float TWOPI = 6.2831855f;

        /// <summary>
        /// Second-order all-pass, already divided through by (1 + alpha) so a0 is 1 and the
        /// numerator is the denominator reversed: b0 equals a2, b1 equals a1 and b2 equals a0. The
        /// magnitude is therefore flat and only the phase changes; gain is accepted but not used,
        /// and a non-positive frequency is not checked.
        /// </summary>
        public static bool CalculateAllPassCoefficients(ref float a0, ref float a1, ref float a2, ref float b0, ref float b1, ref float b2, float frequency, float qFactor, float gain, float fSample, Engineer.Data.OutputData.BaseFilter filter)
        {
            // With bandwidth selectivity the incoming value is inverted before use as Q, so 0.5
            // becomes 2; a value of 0 becomes infinity rather than throwing, since float division
            // does not throw.
            if (Static.UserSettings.filter_selectivity == Engineer.Data.UserSettings.FilterSelectivity.Bandwidth)
            {
                qFactor = 1 / qFactor;
            }
            try
            {
                float w = TWOPI * frequency / fSample;

                // alpha = sin(w)/(2Q); at 1000 Hz, 48000 Hz and Q 1 this is about 0.0653, giving
                // b0 = a2 ≈ 0.877.
                float alpha = (float)System.Math.Sin(w) / (2 * qFactor);

                b0 = (1 - alpha) / (1 + alpha);
                b1 = (-2 * (float)System.Math.Cos(w)) / (1 + alpha);
                b2 = 1;
                a0 = 1;
                a1 = (-2 * (float)System.Math.Cos(w)) / (1 + alpha);
                a2 = (1 - alpha) / (1 + alpha);

                // The filter object receives the same values as the ref outputs, so callers may
                // read either.
                filter.FilterCoefficients.a0 = a0;
                filter.FilterCoefficients.a1 = a1;
                filter.FilterCoefficients.a2 = a2;
                filter.FilterCoefficients.b0 = b0;
                filter.FilterCoefficients.b1 = b1;
                filter.FilterCoefficients.b2 = b2;

                return true;

            }
            catch
            {

                // Returns false without the all-ones fallback the other methods write; whatever
                // was assigned before the exception stays as it was.
                return false;
            }

        }

        /// <summary>
        /// Returns the phase of the filter's stored response at frequency in cycles (radians / 2π)
        /// with the sign flipped, so a phase of -π/2 is returned as +0.25. It takes the numerator's
        /// angle minus the denominator's, each from a single Atan, then moves the result by ±π per
        /// filter type where the Atan range puts it on the wrong branch. Any exception gives 0.
        /// </summary>
        public static float CalculatePhaseShift(float frequency, Engineer.Data.OutputData.BaseFilter filter)
        {
            float PhaseShift;
            float temp;

            try
            {
                // The locals are named the other way round from the stored fields: local b* hold
                // the stored denominator (a*) and local a* the stored numerator (b*), so the first
                // Atan below is the numerator's angle and the second, subtracted, is the
                // denominator's.
                float b0 = filter.FilterCoefficients.a0;
                float b1 = filter.FilterCoefficients.a1;
                float b2 = filter.FilterCoefficients.a2;

                float a0 = filter.FilterCoefficients.b0;
                float a1 = filter.FilterCoefficients.b1;
                float a2 = filter.FilterCoefficients.b2;

                float dbGain = filter.Gain.Value;
                float CenterFrequency = filter.Frequency.Value;

                // The sample rate is fixed at 48000 Hz here rather than passed in, so the result
                // matches the coefficients only when they were calculated for that rate.
                float w = TWOPI * frequency / 48000;

                //         -(g1*sin(z) + g2*sin(2*z))         |
                //Tan(z) = ---------------------------------  | From Antoniou  
                //           g0 + g1*cos(z) + g2*cos(2*z)     |

                temp = -(a1 * (float)System.Math.Sin(w) + a2 * (float)System.Math.Sin(2 * w));
                temp /= (a0 + a1 * (float)System.Math.Cos(w) + a2 * (float)System.Math.Cos(2 * w));
                // Atan returns values in (-π/2, π/2), so each term is correct only up to a
                // multiple of π and their difference lies in (-π, π).
                PhaseShift = (float)System.Math.Atan(temp);

                temp = -(b1 * (float)System.Math.Sin(w) + b2 * (float)System.Math.Sin(2 * w));
                temp /= (b0 + b1 * (float)System.Math.Cos(w) + b2 * (float)System.Math.Cos(2 * w));
                PhaseShift -= (float)System.Math.Atan(temp);

                FilterType type = filter.FilterType.Value;

                // Each case adds or subtracts π to put the difference on the branch expected for
                // that shape; Bypass, None and unlisted types keep it unchanged.
                switch (type)
                {
                    case FilterType.Bell:
                        // Only above the center frequency: a boost is forced to a non-positive
                        // phase and a cut to a non-negative one; a gain of exactly 0 is left
                        // alone.
                        if (frequency > CenterFrequency)
                        {
                            if (dbGain > 0.0)
                            {
                                if (PhaseShift > (float)0.0)
                                    PhaseShift -= (float)System.Math.PI;
                            }
                            else if (dbGain < (float)0.0 && PhaseShift < (float)0.0)
                                PhaseShift += (float)System.Math.PI;
                        }
                        break;

                    case FilterType.BandPass:
                        // Above the center, a band-pass phase that came out positive is pulled
                        // down by π.
                        if (frequency > CenterFrequency && PhaseShift > (float)0.0)
                            PhaseShift -= (float)System.Math.PI;
                        break;

                    case FilterType.BandReject:
                        // Above the center a phase below -π/2 is lifted by π, exactly at the
                        // center the phase is set to 0, and below it nothing changes.
                        if (frequency > CenterFrequency)
                        {
                            if (PhaseShift < -1.5707963267948966192f)
                                PhaseShift += (float)System.Math.PI;
                        }
                        else if (frequency == CenterFrequency)
                            PhaseShift = (float)0.0;
                        else if (frequency > CenterFrequency && PhaseShift < -1.5707963267948966192f)
                            PhaseShift += (float)System.Math.PI;
                        break;

                    case FilterType.HighShelf:
                        // The direction depends only on the gain sign, at every frequency: a cut
                        // forces a non-positive phase, a boost a non-negative one.
                        if (dbGain < (float)0.0 && PhaseShift > (float)0.0)
                            PhaseShift -= (float)System.Math.PI;
                        if (dbGain > (float)0.0 && PhaseShift < (float)0.0)
                            PhaseShift += (float)System.Math.PI;
                        break;

                    case FilterType.LowShelf:
                        if (dbGain > (float)0.0)
                        {
                            // Written as a negation so that a phase of exactly 0 is also shifted
                            // down by π for a boost; a cut lifts a negative phase by π.
                            if (!(PhaseShift < (float)0.0))
                                PhaseShift -= (float)System.Math.PI;
                        }
                        else if (dbGain < (float)0.0 && PhaseShift < (float)0.0)
                            PhaseShift += (float)System.Math.PI;
                        break;

                    case FilterType.AllPass:
                        // Keeps the phase non-positive below the center and non-negative above it.
                        if (frequency < CenterFrequency && PhaseShift > (float)0.0)
                            PhaseShift -= (float)System.Math.PI;
                        else if (frequency > CenterFrequency && PhaseShift < (float)0.0)
                            PhaseShift += (float)System.Math.PI;
                        break;

                    case FilterType.Butterworth:
                    case FilterType.Bessel:
                    case FilterType.LinkwitzRiley:
                        // Only CrossOverFilter instances carry IsLowPass; any other filter object
                        // with one of these types gets no correction. Low-pass results are kept
                        // non-positive, high-pass results non-negative.
                        Engineer.Data.OutputData.CrossOverFilter crossoverfilter = filter as Engineer.Data.OutputData.CrossOverFilter;
                        if (crossoverfilter != null)
                        {
                            if (crossoverfilter.IsLowPass == true)
                            {
                                if (PhaseShift > 0.0)
                                    PhaseShift -= (float)System.Math.PI;
                            }
                            else if (PhaseShift < (float)0.0)
                                PhaseShift += (float)System.Math.PI;
                        }
                        break;

                    case FilterType.Bypass:
                    case FilterType.None:
                        break;


                    default:
                        break;
                }

                // Radians to cycles, then sign inversion: -π/2 becomes -0.25 and then 0.25.
                PhaseShift = PhaseShift / TWOPI;
                PhaseShift = -PhaseShift;
            }
            catch (Exception)
            {

                // Any exception, such as from a null filter, returns 0 instead of propagating.
                PhaseShift = 0;
            }

            return PhaseShift;
        }


        /// <summary>
        /// Peaking (bell) biquad: A = 10^(gain/40) sets the boost or cut at the center, and
        /// numerator and denominator differ only in whether alpha is multiplied or divided by A. At
        /// 1000 Hz, 48000 Hz, Q 1 and 6 dB, alpha ≈ 0.0653 and A ≈ 1.413, giving a0 ≈ 1.046, b0 ≈
        /// 1.092 and a1 = b1 ≈ -1.983. The result is not normalized to a0 = 1.
        /// </summary>
        public static bool CalculateBellCoefficients(ref float a0, ref float a1, ref float a2, ref float b0, ref float b1, ref float b2, float frequency, float qFactor, float gain, float fSample, Engineer.Data.OutputData.BaseFilter filter)
        {
            if (Static.UserSettings.filter_selectivity == Engineer.Data.UserSettings.FilterSelectivity.Bandwidth)
            {
                qFactor = 1 / qFactor;
            }
            float omega = 0;
            float sn = 0;
            float c_alpha = 0;
            float alpha = 0;
            float A = 0;
            // Halved again by the Sqrt below, so 0 dB gives A = 1 and a numerator equal to the
            // denominator.
            double dB_gain = gain / 20d;

            bool ok = true;

            // A non-positive frequency is replaced by 20 Hz and still produces and stores
            // coefficients, but the call reports false.
            if (frequency <= 0) { ok = false; frequency = 20; }

            try
            {
                omega = (float)System.Math.Cos(TWOPI * (frequency / fSample));
                sn = (float)System.Math.Sin(TWOPI * (frequency / fSample));
                c_alpha = (1f / (2f * qFactor));
                alpha = (float)(sn * (double)c_alpha);
                A = (float)(System.Math.Sqrt(System.Math.Pow(10, dB_gain)));
                a0 = 1 + alpha / A;
                a1 = (float)(-2.0 * omega);
                a2 = 1 - alpha / A;
                b0 = 1 + alpha * A;
                b1 = (float)(-2.0 * omega);
                b2 = 1 - alpha * A;

            }
            catch
            {
                // The all-ones fallback is stored below like a normal result.
                a0 = 1;
                a1 = 1;
                a2 = 1;
                b0 = 1;
                b1 = 1;
                b2 = 1;
                ok = false;

            }

            // Stored outside the try, so the fallback also reaches the filter; a null filter
            // throws here to the caller.
            filter.FilterCoefficients.a0 = a0;
            filter.FilterCoefficients.a1 = a1;
            filter.FilterCoefficients.a2 = a2;
            filter.FilterCoefficients.b0 = b0;
            filter.FilterCoefficients.b1 = b1;
            filter.FilterCoefficients.b2 = b2;

            return ok;
        }

        /// <summary>
        /// Notch: the numerator 1, -2cos(w), 1 puts zeros on the unit circle at the center
        /// frequency, so the gain there is zero in exact arithmetic; alpha sets only the width,
        /// through the denominator.
        /// </summary>
        public static bool CalculateBandRejectCoefficients(ref float a0, ref float a1, ref float a2, ref float b0, ref float b1, ref float b2, float frequency, float qFactor, float fSample, Engineer.Data.OutputData.BaseFilter filter)
        {
            if (Static.UserSettings.filter_selectivity == Engineer.Data.UserSettings.FilterSelectivity.Bandwidth)
            {
                qFactor = 1 / qFactor;
            }
            float omega = 0;
            float sn = 0;
            float c_alpha = 0;
            float alpha = 0;

            bool ok = true;

            if (frequency <= 0) { ok = false; frequency = 20; }

            try
            {
                omega = (float)System.Math.Cos(TWOPI * (frequency / fSample));
                sn = (float)System.Math.Sin(TWOPI * (frequency / fSample));
                c_alpha = (1 / (2 * qFactor));
                alpha = (float)(sn * (double)c_alpha);
                a0 = 1 + alpha;
                a1 = (float)(-2.0 * omega);
                a2 = 1 - alpha;
                b0 = 1;
                b1 = (float)(-2.0 * omega);
                b2 = 1;

            }
            catch
            {
                a0 = 1;
                a1 = 1;
                a2 = 1;
                b0 = 1;
                b1 = 1;
                b2 = 1;
                ok = false;

            }

            filter.FilterCoefficients.a0 = a0;
            filter.FilterCoefficients.a1 = a1;
            filter.FilterCoefficients.a2 = a2;
            filter.FilterCoefficients.b0 = b0;
            filter.FilterCoefficients.b1 = b1;
            filter.FilterCoefficients.b2 = b2;

            return ok;
        }

        /// <summary>
        /// Band pass with numerator alpha, 0, -alpha over the same denominator as the notch: the
        /// numerator vanishes at DC and at Nyquist, and the gain at the center is 1. It takes
        /// Engineer.Data.Filter rather than an OutputData filter.
        /// </summary>
        public static bool CalculateBandPassCoefficients(ref float a0, ref float a1, ref float a2, ref float b0, ref float b1, ref float b2, float frequency, float qFactor, float fSample, Engineer.Data.Filter filter)
        {
            if (Static.UserSettings.filter_selectivity == Engineer.Data.UserSettings.FilterSelectivity.Bandwidth)
            {
                qFactor = 1 / qFactor;
            }
            float omega = 0;
            float sn = 0;
            float c_alpha = 0;
            float alpha = 0;

            bool ok = true;

            if (frequency <= 0) { ok = false; frequency = 20; }

            try
            {
                omega = (float)System.Math.Cos(TWOPI * (frequency / fSample));
                sn = (float)System.Math.Sin(TWOPI * (frequency / fSample));
                c_alpha = (1 / (2 * qFactor));
                alpha = (float)(sn * (double)c_alpha);
                a0 = 1 + alpha;
                a1 = (float)(-2.0 * omega);
                a2 = 1 - alpha;
                b0 = alpha;
                b1 = 0;
                b2 = -1 * alpha;

            }
            catch
            {
                a0 = 1;
                a1 = 1;
                a2 = 1;
                b0 = 1;
                b1 = 1;
                b2 = 1;
                ok = false;

            }

            filter.FilterCoefficients.a0 = a0;
            filter.FilterCoefficients.a1 = a1;
            filter.FilterCoefficients.a2 = a2;
            filter.FilterCoefficients.b0 = b0;
            filter.FilterCoefficients.b1 = b1;
            filter.FilterCoefficients.b2 = b2;

            return ok;
        }

        /// <summary>
        /// Second-order high pass; qFactor is used directly, without the bandwidth inversion of the
        /// peaking, notch and band-pass methods. The numerator sums to 0, so DC is rejected, and at
        /// Nyquist the gain is 2(1+cos w)/(2+2cos w) = 1.
        /// </summary>
        public static bool CalculateHighPassCoefficients(ref float a0, ref float a1, ref float a2, ref float b0, ref float b1, ref float b2, float frequency, float qFactor, float fSample, Engineer.Data.OutputData.CrossOverFilter filter)
        {
            float omega = 0;
            float sn = 0;
            float c_alpha = 0;
            float alpha = 0;

            bool ok = true;

            if (frequency <= 0) { ok = false; frequency = 20; }

            try
            {
                omega = (float)System.Math.Cos(TWOPI * (frequency / fSample));
                sn = (float)System.Math.Sin(TWOPI * (frequency / fSample));
                c_alpha = (1f / (2f * qFactor));
                alpha = (float)(sn * (double)c_alpha);
                a0 = 1f + alpha;
                a1 = -2f * omega;
                a2 = 1f - alpha;
                b0 = (1f + omega) / 2f;
                b1 = -1f - omega;
                b2 = (1f + omega) / 2f;

            }
            catch
            {
                a0 = 1;
                a1 = 1;
                a2 = 1;
                b0 = 1;
                b1 = 1;
                b2 = 1;
                ok = false;

            }




            filter.FilterCoefficients.a0 = a0;
            filter.FilterCoefficients.a1 = a1;
            filter.FilterCoefficients.a2 = a2;
            filter.FilterCoefficients.b0 = b0;
            filter.FilterCoefficients.b1 = b1;
            filter.FilterCoefficients.b2 = b2;

            return ok;
        }

        /// <summary>
        /// First-order low pass from the pole p = e^(-w): a1 = -p and b0 = (1 - p)/1.12 with b1 =
        /// 0.12·b0, so b0 + b1 = 1 - p and the DC gain (b0 + b1)/(1 + a1) is exactly 1. At 1000 Hz
        /// and 48000 Hz, p ≈ 0.877, b0 ≈ 0.110 and b1 ≈ 0.013. The second-order slots stay 0, and
        /// there is no frequency check.
        /// </summary>
        public static bool CalculateLowPassFirstOrder(ref float a0, ref float a1, ref float a2, ref float b0, ref float b1, ref float b2, float frequency, float fSample, Engineer.Data.OutputData.CrossOverFilter filter)
        {
            float power = (float)Math.E;
            double exponent = TWOPI * frequency / fSample;

            try
            {
                b0 = (float)((1 - System.Math.Pow(power, -exponent)) / 1.12f);
                b1 = 0.12f * b0;
                b2 = (float)(0);
                a0 = (float)(1);
                a1 = (float)(-1 * System.Math.Pow(power, -exponent));
                a2 = (float)(0);
            }
            catch (Exception)
            {
                // Returns before anything is stored, so the filter keeps its previous
                // coefficients.
                a0 = 1;
                a1 = 1;
                a2 = 0;
                b0 = 1;
                b1 = 1;
                b2 = 0;
                return false;
            }

            filter.FilterCoefficients.a0 = a0;
            filter.FilterCoefficients.a1 = a1;
            filter.FilterCoefficients.a2 = a2;
            filter.FilterCoefficients.b0 = b0;
            filter.FilterCoefficients.b1 = b1;
            filter.FilterCoefficients.b2 = b2;

            return true;
        }

        /// <summary>
        /// First-order high pass from the same pole p = e^(-w): the numerator (1+p)/2, -(1+p)/2
        /// sums to 0, so DC is rejected, and at Nyquist the gain (b0 - b1)/(1 - a1) = (1+p)/(1+p)
        /// is 1.
        /// </summary>
        public static bool CalculateHighPassFirstOrder(ref float a0, ref float a1, ref float a2, ref float b0, ref float b1, ref float b2, float frequency, float fSample, Engineer.Data.OutputData.CrossOverFilter filter)
        {
            // The frequency is raised by the factor 1 + (f/12000)^3 before the pole is computed:
            // 1000 Hz barely moves (about 1000.6 Hz), while 6000 Hz becomes 6750 Hz.
            frequency = (float)(frequency * (1 + (System.Math.Pow((double)(frequency / 12000), 3.0))));

            float power = (float)Math.E;
            double exponent = TWOPI * frequency / fSample;

            try
            {
                b0 = (float)((1 + System.Math.Pow(power, -exponent)) / 2);
                b1 = (float)((-1 - System.Math.Pow(power, -exponent)) / 2);
                b2 = (float)(0);
                a0 = (float)(1);
                a1 = (float)(-1 * System.Math.Pow(power, -exponent));
                a2 = (float)(0);
            }
            catch (Exception)
            {
                // As in the first-order low pass, returns before storing, so the filter keeps its
                // previous coefficients.
                a0 = 1;
                a1 = 1;
                a2 = 1;
                b0 = 1;
                b1 = 1;
                b2 = 1;
                return false;
            }
            filter.FilterCoefficients.a0 = a0;
            filter.FilterCoefficients.a1 = a1;
            filter.FilterCoefficients.a2 = a2;
            filter.FilterCoefficients.b0 = b0;
            filter.FilterCoefficients.b1 = b1;
            filter.FilterCoefficients.b2 = b2;

            return true;
        }

        /// <summary>
        /// Second-order low pass with qFactor used directly. The numerator vanishes at Nyquist, and
        /// the DC gain is (2 - 2cos w)/(2 - 2cos w) = 1.
        /// </summary>
        public static bool CalculateLowPassCoefficients(ref float a0, ref float a1, ref float a2, ref float b0, ref float b1, ref float b2, float frequency, float qFactor, float fSample, Engineer.Data.OutputData.CrossOverFilter filter)
        {
            float omega = 0;
            float sn = 0;
            float c_alpha = 0;
            float alpha = 0;

            bool ok = true;

            if (frequency <= 0) { ok = false; frequency = 20; }

            try
            {
                omega = (float)System.Math.Cos(TWOPI * (frequency / fSample));
                sn = (float)System.Math.Sin(TWOPI * (frequency / fSample));
                c_alpha = (1 / (2 * qFactor));
                alpha = (float)(sn * (double)c_alpha);
                a0 = 1 + alpha;
                a1 = (float)(-2.0 * omega);
                a2 = 1 - alpha;
                b0 = (1 - omega) / 2f;
                b1 = 1 - omega;
                b2 = (1 - omega) / 2f;

            }
            catch
            {
                a0 = 1f;
                a1 = 1f;
                a2 = 1f;
                b0 = 1f;
                b1 = 1f;
                b2 = 1f;
                ok = false;

            }

            filter.FilterCoefficients.a0 = a0;
            filter.FilterCoefficients.a1 = a1;
            filter.FilterCoefficients.a2 = a2;
            filter.FilterCoefficients.b0 = b0;
            filter.FilterCoefficients.b1 = b1;
            filter.FilterCoefficients.b2 = b2;

            return ok;
        }

        /// <summary>
        /// Low-shelf biquad with a slope instead of Q: Beta = sqrt((A² + 1)/slope - (A - 1)²) takes
        /// the place of alpha, and the DC gain is A², the full gain in dB. At 0 dB, A is 1, so
        /// numerator and denominator coincide and the response is flat; with slope 1, Beta is then
        /// √2.
        /// </summary>
        public static bool CalculateLowShelfCoefficients(ref float a0, ref float a1, ref float a2, ref float b0, ref float b1, ref float b2, float frequency, float slope, float gain, float fSample, Engineer.Data.OutputData.BaseFilter filter)
        {
            float omega = 0;
            float sn = 0;
            float Beta = 0;
            float A = 0;

            bool ok = true;

            if (frequency <= 0) { ok = false; frequency = 20; }

            try
            {
                omega = (float)System.Math.Cos(TWOPI * (frequency / fSample));
                sn = (float)System.Math.Sin(TWOPI * (frequency / fSample));
                A = (float)(System.Math.Sqrt(System.Math.Pow(10, gain / 20d)));
                // A slope that makes the radicand negative gives NaN from Math.Sqrt without
                // throwing, so NaN coefficients are stored and the call still returns true; a
                // slope of 0 gives infinity the same way.
                Beta = (float)System.Math.Sqrt(((float)System.Math.Pow(A, 2) + 1) / slope - ((float)System.Math.Pow((A - 1), 2)));

                b0 = A * ((A + 1) - (A - 1) * omega + Beta * sn);
                b1 = 2 * A * ((A - 1) - (A + 1) * omega);
                b2 = A * ((A + 1) - (A - 1) * omega - Beta * sn);
                a0 = A + 1 + (A - 1) * omega + Beta * sn;
                a1 = -2 * ((A - 1) + (A + 1) * omega);
                a2 = A + 1 + (A - 1) * omega - Beta * sn;
            }
            catch
            {
                a0 = 1;
                a1 = 1;
                a2 = 1;
                b0 = 1;
                b1 = 1;
                b2 = 1;
                ok = false;

            }

            filter.FilterCoefficients.a0 = a0;
            filter.FilterCoefficients.a1 = a1;
            filter.FilterCoefficients.a2 = a2;
            filter.FilterCoefficients.b0 = b0;
            filter.FilterCoefficients.b1 = b1;
            filter.FilterCoefficients.b2 = b2;

            return ok;
        }

        /// <summary>
        /// High shelf, mirroring the low shelf with the signs of the cos w terms swapped so that
        /// the shelf gain acts at high frequencies; Beta behaves the same on a negative radicand or
        /// a zero slope. It takes Engineer.Data.Filter.
        /// </summary>
        public static bool CalculateHighShelfCoefficients(ref float a0, ref float a1, ref float a2, ref float b0, ref float b1, ref float b2, float frequency, float slope, float gain, float fSample, Engineer.Data.Filter filter)
        {
            float omega = 0;
            float sn = 0;
            float Beta = 0;
            float A = 0;

            bool ok = true;

            if (frequency <= 0) { ok = false; frequency = 20; }

            try
            {
                omega = (float)System.Math.Cos(TWOPI * (frequency / fSample));
                sn = (float)System.Math.Sin(TWOPI * (frequency / fSample));
                A = (float)(System.Math.Sqrt(System.Math.Pow(10, gain / 20d)));
                Beta = (float)System.Math.Sqrt(((System.Math.Pow(A, 2) + 1) / slope) - (System.Math.Pow(A - 1, 2)));
                b0 = A * ((A + 1) + (A - 1) * omega + Beta * sn);
                b1 = -2 * A * ((A - 1) + (A + 1) * omega);
                b2 = A * ((A + 1) + (A - 1) * omega - Beta * sn);
                a0 = A + 1 - (A - 1) * omega + Beta * sn;
                a1 = 2 * ((A - 1) - (A + 1) * omega);
                a2 = A + 1 - (A - 1) * omega - Beta * sn;
            }
            catch
            {
                a0 = 1;
                a1 = 1;
                a2 = 1;
                b0 = 1;
                b1 = 1;
                b2 = 1;
                ok = false;

            }

            filter.FilterCoefficients.a0 = a0;
            filter.FilterCoefficients.a1 = a1;
            filter.FilterCoefficients.a2 = a2;
            filter.FilterCoefficients.b0 = b0;
            filter.FilterCoefficients.b1 = b1;
            filter.FilterCoefficients.b2 = b2;

            return ok;
        }

        /// <summary>
        /// Magnitude in dB of a biquad at one frequency: |Σ b_k e^(-jkw)| over |Σ a_k e^(-jkw)|,
        /// each squared magnitude expanded into cosine and sine sums. Because it is a ratio, the
        /// coefficients need not be normalized to a0 = 1. For the 6 dB bell example above,
        /// evaluated at its 1000 Hz center, it returns about 6 dB.
        /// </summary>
        public static float GainAtFrequency(float a0, float a1, float a2, float b0, float b1, float b2, float frequency, float fsample)
        {
            float Gain = 0f;
            float magnitude;
            float W;
            float TwoW;
            float outSine;
            float outCosine;
            float inSine;
            float inCosine;
            float DB = 0;


            // Calculate Frequency in radians = 2*pi*f/fs
            W = TWOPI * frequency / fsample;
            TwoW = 2 * W;
            // Calculate sin and cosine of W and of 2W
            outSine = (float)System.Math.Sin(TwoW);
            outCosine = (float)System.Math.Cos(TwoW);
            inSine = (float)System.Math.Sin(W);
            inCosine = (float)System.Math.Cos(W);

            float temp = (float)System.Math.Pow((b0 + b1 * inCosine + b2 * outCosine), 2) + (float)System.Math.Pow((b1 * inSine + b2 * outSine), 2);
            magnitude = (float)System.Math.Pow((a0 + a1 * inCosine + a2 * outCosine), 2) + (float)System.Math.Pow((a1 * inSine + a2 * outSine), 2);
            Gain = (float)System.Math.Sqrt(temp) / (float)System.Math.Sqrt(magnitude);


            // A gain of 0, or NaN from a 0/0 ratio, fails this test and is reported as -500 dB in
            // place of negative infinity.
            if (Gain > 0)
            {
                DB = (float)(20 * System.Math.Log10(Gain));
            }
            else
                DB = -500;

            return DB;
        }

    }
}
