/*
 * Runs one second-order recursive filter over double samples. SetFilter turns a mode, a frequency
 * given as a fraction of the sample rate, a gain, a q and a shelf or peak gain into five
 * coefficients, normalised so the leading denominator term is 1. NextSample then passes each input
 * through those coefficients and two delay values. Changing the settings clears the delays, while
 * Reset also clears the coefficients.
 */
using System;

namespace Solrovan.ManCamSystem.Objects
{
    public class BiquadFilter
    {
        /// <summary>
        /// All coefficients stay zero here, so NextSample returns 0 for any input until SetFilter
        /// is called.
        /// </summary>
        public BiquadFilter()
        {
            Reset();
        }

        public BiquadFilter(FilterType t, double f, double a = 1.0f, double q = 1.0f, double shgain = 0.01)
        {
            Reset();
            SetFilter(t, f, a, q, shgain);
        }

        public void Reset()
        {
            a2 = b2 = a1 = b1 = b0 = d1 = d2 = 0;
        }

        /// <summary>
        /// The delays are cleared after the new coefficients are in place, so state built under the
        /// old settings does not feed the new recursion.
        /// </summary>
        public void SetFilter(FilterType mode, double freq, double amp = 1.0f, double q = 1.0f, double shgain = 0.01)
        {
            CalculateCoefficients(mode, freq, amp, q, shgain);

            // reset process buffer
            d2 = d1 = 0;
        }

        void CalculateCoefficients(FilterType mode, double freq, double amp = 1.0f, double q = 1.0f, double shgain = 0.01)
        {
            // freq is in cycles per sample and must lie strictly between 0 and 0.5; for example,
            // 400 Hz at a 48000 Hz rate is 0.0083. Any value outside that range makes the filter a
            // pass-through, and q is then clamped to the range 0.01 to 100.
            if (freq <= 0 || freq >= 0.5)
            {
                mode = FilterType.Off;
            }

            if (q <= 0.01)
            {
                q = 0.01;
            }

            if (q >= 100)
            {
                q = 100;
            }

            // Off, and any enum value above BND, gives b0 = 1 with the rest zero, so NextSample
            // returns each input unchanged.
            if (mode == FilterType.Off || (uint)mode > (uint)FilterType.BND)
            {
                // no filter
                b0 = 1f;
                a1 = b1 = 0;
                a2 = b2 = 0;
                return;
            }

            double 
            omega = System.Math.PI * 2.0f * freq,
            c = System.Math.Cos(omega),
            s = System.Math.Sin(omega),
            alpha;

            switch (mode)
            {
                default:
                    return;
                case FilterType.LPF:
                case FilterType.HPF:
                case FilterType.RES:
                case FilterType.REJ:
                case FilterType.ROT:
                {
                    // The five modes in this group share one denominator, and dividing by a0 makes
                    // its leading term 1, which NextSample relies on.
                    alpha = s / (2f * q);
                    double 
                        a0 = 1f + alpha;
                    a1 = -2f * c / a0;
                    a2 = (1f - alpha) / a0;
                    switch (mode)
                    {
                        case FilterType.LPS:
                            break;
                        case FilterType.HPS:
                            break;
                        default:

                            return;
                        case FilterType.LPF:
                            // The numerator taps sum to 2*amp*(1-c)/a0, which is amp times the
                            // denominator's sum, so the gain at zero frequency is exactly amp.
                            b0 = b2 = amp * (1f - c) / (2f * a0);
                            b1 = 2f * b0;
                            break;
                        case FilterType.HPF:
                            // Because b1 is negative, the alternating tap sum matches the
                            // denominator's, so the gain at half the sample rate is amp.
                            b0 = b2 = amp * (1f + c) / (2f * a0);
                            b1 = -2f * b0;
                            break;
                        case FilterType.RES:
                            // Setting b1 = 0 and b2 = -b0 makes the numerator vanish both at zero
                            // frequency and at half the sample rate.
                            b0 = amp * s / (2f * a0);
                            b1 = 0f;
                            b2 = -b0;
                            break;
                        case FilterType.REJ:
                            // The numerator is amp*(1, -2c, 1)/a0, which is zero at freq itself.
                            b0 = b2 = amp / a0;
                            b1 = amp * a1;
                            break;
                        case FilterType.ROT:
                            // The numerator is the denominator in reverse order, scaled by amp, so
                            // the magnitude is amp at every frequency and only the phase varies.
                            b0 = amp * a2;
                            b1 = amp * a1;
                            b2 = amp;
                            break;
                    }
                    break;
                }

                case FilterType.LPS:
                case FilterType.HPS:
                    double
                            At,
                            beta;
                    // With shgain 0.01 and q = 1, At is 0.1 and beta is about 0.316.
                    At = Math.Sqrt(shgain);            // so shgain always must be positive
                    beta = Math.Sqrt(At) / q;
                    double 
                        ap1 = At + 1.0f,
                        am1 = At - 1.0f;


                    // In the LPS branch the gain is amp at zero frequency and amp*shgain at half
                    // the sample rate, and the HPS branch is the mirror image. With shgain 0.01
                    // the far side of freq therefore drops by 40 dB.
                    if (mode == FilterType.LPS)
                    {
                        double 
                            a0 = ap1 - am1 * c + beta * s;
                        a1 = 2.0f * (am1 - ap1 * c) / a0;
                        a2 = (ap1 - am1 * c - beta * s) / a0;
                        b0 = amp * At * (ap1 + am1 * c + beta * s) / a0;
                        b1 = amp * -2.0f * At * (am1 + ap1 * c) / a0;
                        b2 = amp * At * (ap1 + am1 * c - beta * s) / a0;
                    }
                    else
                    {
                        double 
                            a0 = ap1 + am1 * c + beta * s;
                        a1 = -2.0f * (am1 + ap1 * c) / a0;
                        a2 = (ap1 + am1 * c - beta * s) / a0;
                        b0 = amp * At * (ap1 - am1 * c + beta * s) / a0;
                        b1 = amp * 2.0f * At * (am1 - ap1 * c) / a0;
                        b2 = amp * At * (ap1 - am1 * c - beta * s) / a0;
                    }
                    break;
                case FilterType.BND:
                {
                    // The gain is amp at zero frequency and at half the sample rate, and
                    // amp*shgain at freq, because A multiplies alpha in the numerator and divides
                    // it in the denominator.
                    double 
                        A = Math.Sqrt(shgain),
                        a0;
                    alpha = s / (2.0f * q);
                    a0 = 1 + alpha/A;
                    a1 = (-2.0 * c) / a0;
                    a2 = (1.0f - alpha/A) / a0;
                    b0 = amp * (1 + alpha*A) / a0 ;
                    b1 = amp * (-2.0f * c ) / a0;
                    b2 = amp * (1 - alpha*A) / a0 ;
                    break;
                }
            } // switch
        }
        double a2, b2, a1, b1, b0; // filter coefficients
        double d1, d2;             // state for delays

        /// <summary>
        /// Each call derives a new delay value from the input and both stored delays, forms the
        /// output from all three, and then shifts the delays.
        /// </summary>
        public double NextSample(double xn)
        {
            double newState = xn - a2 * d2 - a1 * d1;
            double res = b2 * d2 + b1 * d1 + newState * b0;

            // shift delay buffers
            d2 = d1;
            d1 = newState;

            return res;
        }
    }
}
