/*
 * Computes DVB-T2 frame timing and sub-slice choices from a TDvbT2CompParams and its list of
 * TT2PlpParams. Lookup methods turn FFT mode, guard interval and bandwidth into Tu, Delta, Np2 and
 * the elementary period. GetTf combines these into a frame length in elementary periods, which
 * GetTsf and GetOutputDelay then scale by frame counts, FEF settings and the longest
 * time-interleaving span. GetNcells feeds IsValidNumSubSlices, and the three search methods call
 * that check once for each candidate count between 1 and 6480. All methods are static and keep no
 * state, and most report an unsupported input with -1 rather than an exception.
 */
using System;
using System.Collections;
using T2Config;

namespace Calcs
{
    // consolidated calculations that will be used
    // for calculating various generated stream characteristics
    public class T2FrameCalcs
    {
        /// <summary>
        /// Np2 halves as the FFT size doubles, from 16 at 1K down to 2 at 8K, then stays at 1 for
        /// both 16K and 32K; an unknown mode gives -1.
        /// </summary>
        public static int GetNp2(tFftMode mode)
        {
            switch (mode)
            {
                case tFftMode.T2_MODE_1K:
                    {
                        return 16;
                    }
                case tFftMode.T2_MODE_2K:
                    {
                        return 8;
                    }
                case tFftMode.T2_MODE_4K:
                    {
                        return 4;
                    }
                case tFftMode.T2_MODE_8K:
                    {
                        return 2;
                    }
                case tFftMode.T2_MODE_16K:
                    {
                        return 1;
                    }
                case tFftMode.T2_MODE_32K:
                    {
                        return 1;
                    }
                default:
                    {
                        return -1;
                    }
            }
        }

        // Get the value of Delta (Length of guard interval in samples)
        // given the guard interval and the fft mode
        public static int GetDelta(tGuardItv guardItv, tFftMode mode)
        {
            // Each value is Tu times the guard fraction, e.g. 1/8 in 8K is 8192 / 8 = 1024. Pairs
            // not listed, such as 1/128 in 2K or 1/4 in 32K, fall to the default of -1.
            switch (guardItv)
            {
                // 1/128
                case tGuardItv.T2_GUARD_1_128:
                    {
                        switch (mode)
                        {
                            case tFftMode.T2_MODE_8K:
                                {
                                    return 64;
                                }
                            case tFftMode.T2_MODE_16K:
                                {
                                    return 128;
                                }
                            case tFftMode.T2_MODE_32K:
                                {
                                    return 256;
                                }
                            default:
                                {
                                    return -1;
                                }
                        }
                    }
                // 1/32
                case tGuardItv.T2_GUARD_1_32:
                    {
                        switch (mode)
                        {
                            case tFftMode.T2_MODE_2K:
                                {
                                    return 64;
                                }
                            case tFftMode.T2_MODE_4K:
                                {
                                    return 128;
                                }
                            case tFftMode.T2_MODE_8K:
                                {
                                    return 256;
                                }
                            case tFftMode.T2_MODE_16K:
                                {
                                    return 512;
                                }
                            case tFftMode.T2_MODE_32K:
                                {
                                    return 1024;
                                }
                            default:
                                {
                                    return -1;
                                }
                        }
                    }
                // 1/16
                case tGuardItv.T2_GUARD_1_16:
                    {
                        switch (mode)
                        {
                            case tFftMode.T2_MODE_1K:
                                {
                                    return 64;
                                }
                            case tFftMode.T2_MODE_2K:
                                {
                                    return 128;
                                }
                            case tFftMode.T2_MODE_4K:
                                {
                                    return 256;
                                }
                            case tFftMode.T2_MODE_8K:
                                {
                                    return 512;
                                }
                            case tFftMode.T2_MODE_16K:
                                {
                                    return 1024;
                                }
                            case tFftMode.T2_MODE_32K:
                                {
                                    return 2048;
                                }
                            default:
                                {
                                    return -1;
                                }
                        }
                    }
                // 19/256
                case tGuardItv.T2_GUARD_19_256:
                    {
                        // The 19/256 values are Tu * 19 / 256 and are offered only for 8K and
                        // larger, e.g. 16384 * 19 / 256 = 1216.
                        switch (mode)
                        {
                            case tFftMode.T2_MODE_8K:
                                {
                                    return 608;
                                }
                            case tFftMode.T2_MODE_16K:
                                {
                                    return 1216;
                                }
                            case tFftMode.T2_MODE_32K:
                                {
                                    return 2432;
                                }
                            default:
                                {
                                    return -1;
                                }
                        }
                    }
                // 1/8
                case tGuardItv.T2_GUARD_1_8:
                    {
                        switch (mode)
                        {
                            case tFftMode.T2_MODE_1K:
                                {
                                    return 128;
                                }
                            case tFftMode.T2_MODE_2K:
                                {
                                    return 256;
                                }
                            case tFftMode.T2_MODE_4K:
                                {
                                    return 512;
                                }
                            case tFftMode.T2_MODE_8K:
                                {
                                    return 1024;
                                }
                            case tFftMode.T2_MODE_16K:
                                {
                                    return 2048;
                                }
                            case tFftMode.T2_MODE_32K:
                                {
                                    return 4096;
                                }
                            default:
                                {
                                    return -1;
                                }
                        }
                    }
                // 19/128
                case tGuardItv.T2_GUARD_19_128:
                    {
                        switch (mode)
                        {
                            case tFftMode.T2_MODE_8K:
                                {
                                    return 1216;
                                }
                            case tFftMode.T2_MODE_16K:
                                {
                                    return 2432;
                                }
                            case tFftMode.T2_MODE_32K:
                                {
                                    return 4864;
                                }
                            default:
                                {
                                    return -1;
                                }
                        }
                    }
                // 1/4
                case tGuardItv.T2_GUARD_1_4:
                    {
                        switch (mode)
                        {
                            case tFftMode.T2_MODE_1K:
                                {
                                    return 256;
                                }
                            case tFftMode.T2_MODE_2K:
                                {
                                    return 512;
                                }
                            case tFftMode.T2_MODE_4K:
                                {
                                    return 1024;
                                }
                            case tFftMode.T2_MODE_8K:
                                {
                                    return 2048;
                                }
                            case tFftMode.T2_MODE_16K:
                                {
                                    return 4096;
                                }
                            default:
                                {
                                    return -1;
                                }
                        }
                    }
                // A guard value outside the listed ones breaks out here and reaches the -1 below.
                default:
                    {
                        break;
                    }
            }
            return -1;
        }

        // Get Tu - Active symbol period in elementary periods
        // for a given FFT mode
        public static int GetTu(tFftMode mode)
        {
            // Tu equals the FFT size in points, from 1024 for 1K up to 32768 for 32K, and is -1
            // for an unknown mode.
            switch (mode)
            {
                case tFftMode.T2_MODE_1K:
                    {
                        return 1024;
                    }
                case tFftMode.T2_MODE_2K:
                    {
                        return 2048;
                    }
                case tFftMode.T2_MODE_4K:
                    {
                        return 4096;
                    }
                case tFftMode.T2_MODE_8K:
                    {
                        return 8192;
                    }
                case tFftMode.T2_MODE_16K:
                    {
                        return 16384;
                    }
                case tFftMode.T2_MODE_32K:
                    {
                        return 32768;
                    }
                default:
                    {
                        return -1;
                    }
            }
        }

        // Get T (Elementary Period) in microseconds as a fraction
        // for a given bandwidth
        public static void GetT(tBandwidth tBw, ref int num, ref int den)
        {
            // Both outputs are zeroed first, so an unlisted bandwidth returns 0/0 and a caller
            // must check den before dividing by it.
            num = den = 0;
            switch (tBw)
            {
                case tBandwidth.T2_BW_1_7_MHZ:
                    {
                        num = 71;
                        den = 131;
                        break;
                    }
                case tBandwidth.T2_BW_5_MHZ:
                    {
                        num = 7;
                        den = 40;
                        break;
                    }
                case tBandwidth.T2_BW_6_MHZ:
                    {
                        num = 7;
                        den = 48;
                        break;
                    }
                // For 7 MHz, T is exactly 1/8 µs, so an 8K Tu of 8192 periods lasts 8192 / 8 =
                // 1024 µs.
                case tBandwidth.T2_BW_7_MHZ:
                    {
                        num = 1;
                        den = 8;
                        break;
                    }
                case tBandwidth.T2_BW_8_MHZ:
                    {
                        // A length in elementary periods multiplied by num and divided by den
                        // gives microseconds; here 1024 * 7 / 64 = 112 µs.
                        num = 7;
                        den = 64;
                        break;
                    }
                case tBandwidth.T2_BW_10_MHZ:
                    {
                        num = 7;
                        den = 80;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// The frame holds NumDataSyms data symbols plus Np2 further symbols, each lasting Delta +
        /// Tu elementary periods, and a fixed 2048 periods are added once per frame.
        /// </summary>
        public static int GetTf(TDvbT2CompParams t2Pars)
        {
            // returned value depends on: FFT mode, guard interval and number of ofdm symbols per frame

            int tu;
            int delta, np2, tf;

            // These switches give the same tu and np2 values as GetTu and GetNp2.
            switch (t2Pars.FftMode)
            {
                case tFftMode.T2_MODE_1K:
                    tu = 1024;
                    break;
                case tFftMode.T2_MODE_2K:
                    tu = 2048;
                    break;
                case tFftMode.T2_MODE_4K:
                    tu = 4096;
                    break;
                case tFftMode.T2_MODE_8K:
                    tu = 8192;
                    break;
                case tFftMode.T2_MODE_16K:
                    tu = 16384;
                    break;
                case tFftMode.T2_MODE_32K:
                    tu = 32768;
                    break;
                default:
                    tu = -1;
                    break;
            }
            // Delta, tu and np2 go into the product unchecked, so an unsupported mode or guard
            // pair puts -1 values into the result; callers should pass only pairs that GetDelta
            // supports.
            delta = GetDelta(t2Pars.GuardItv, t2Pars.FftMode);
            switch (t2Pars.FftMode)
            {
                case tFftMode.T2_MODE_1K:
                    np2 = 16;
                    break;
                case tFftMode.T2_MODE_2K:
                    np2 = 8;
                    break;
                case tFftMode.T2_MODE_4K:
                    np2 = 4;
                    break;
                case tFftMode.T2_MODE_8K:
                    np2 = 2;
                    break;
                case tFftMode.T2_MODE_16K:
                    np2 = 1;
                    break;
                case tFftMode.T2_MODE_32K:
                    np2 = 1;
                    break;
                default:
                    np2 = -1;
                    break;
            }
            // Example for 32K, guard 1/128 and 59 data symbols: (59 + 1) * (256 + 32768) + 2048 =
            // 60 * 33024 + 2048 = 1983488.
            tf = (t2Pars.NumDataSyms + np2) * (delta + tu) + 2048;

            return tf;
        }


        // GetTsf
        public static int GetTsf(TDvbT2CompParams t2Pars)
        {
            // returned value depends on Frame length (Tf), FEF interval, FEF length,
            // odfm symbols per frame, guard interval and FFT mode

            int num_t2frames;
            int num_fefs;

            int feflength;

            // Tf
            int tf_len;

            // Tsf is the length of every T2 frame plus that of every FEF placed between them.
            num_t2frames = t2Pars.NumT2Frames;

            // FEFs are counted only when enabled and when FefInterval is positive, which also
            // keeps the division away from zero. Integer division drops a partial interval, so 5
            // frames with interval 2 count 2 FEFs.
            num_fefs = 0;
            if (t2Pars.FefEnable && t2Pars.FefInterval > 0)
                num_fefs = num_t2frames / t2Pars.FefInterval;

            // FefLength is added as is, so it must be in the same unit as Tf, which is elementary
            // periods.
            feflength = t2Pars.FefLength;

            // get Tf
            tf_len = GetTf(t2Pars);

            // Example: Tf 1983488, 4 frames, interval 2 and FEF length 100000 give 1983488 * 4 +
            // 100000 * 2 = 8133952.
            return (tf_len * num_t2frames + feflength * num_fefs);
        }


        // GetOutputDelay
        public static int GetOutputDelay(TDvbT2CompParams t2Pars)
        {
            // returned value depends on Frame length (Tf), FEF interval and FEF length,
            // odfm symbols per frame, guard interval ,FFT mode and ALSO on max interleaver length

            // max length interleaver in T2-Frames
            int i_max, i, interleaver_length, frame_interval;

            int feflength;
            int fefinterval;
            int tframes;

            // Tf
            int tf_len;

            // set it -1 so we know that it is not changed
            i_max = -1;
            i = 0;

            // Only PLPs with TimeIlType 1 count. Each spans FrameInterval * TimeIlLength frames
            // and the largest span is kept, so spans of 2 * 3 and 1 * 4 give i_max 6. Each element
            // is cast to TT2PlpParams, so any other object in the list throws
            // InvalidCastException.
            if (0 < t2Pars.PlpConfigs.Count)
            {
                do
                {
                    TT2PlpParams pPar = (TT2PlpParams)t2Pars.PlpConfigs[i];
                    if (pPar.TimeIlType == 1)
                    {
                        interleaver_length = pPar.TimeIlLength;
                        frame_interval = pPar.FrameInterval;
                        i_max = System.Math.Max(i_max, frame_interval * interleaver_length);
                    }
                    i++;
                }
                while (i < t2Pars.PlpConfigs.Count);
            }

            // get Tf
            tf_len = GetTf(t2Pars);

            // if i_max is still negative then there is no PLP with time interleaving,
            // so the frame length alone is returned
            if (i_max < 0)
                return tf_len;

            feflength = t2Pars.FefLength;
            fefinterval = t2Pars.FefInterval;
            // Without FEFs, tframes is just Tf. With FEFs, the FEF length is spread over its
            // interval by integer division and added to each frame, so a FEF length of 100000
            // every 2 frames adds 50000 to Tf.
            tframes = tf_len;
            if ((t2Pars.FefEnable) && (fefinterval > 0))
                tframes = (feflength / fefinterval) + tf_len;

            // The product is plain int arithmetic, which wraps without an exception unless the
            // build enables overflow checking. Tf 2033488 with i_max 6 gives 12200928 and fits
            // easily, but i_max above about 1050 at that frame length would not.
            return (tframes * i_max);
        }


        // GetNcells - No of Ncells for specific fec and modulation
        public static int GetNcells(tFecType fec, tPlpModulation mod)
        {
            // Long FECFRAME uses the first table. Any other FEC type falls through to the second
            // table, whose values are a quarter of the long ones, e.g. 32400 / 4 = 8100.
            if (fec == tFecType.T2_LONG_FECFRAME)
            {
                switch (mod)
                {
                        // QPSK
                    case tPlpModulation.T2_MOD_MODE_QPSK:
                        // Within each table the count is the QPSK value divided by 1, 2, 3 and 4
                        // in turn, e.g. 32400 / 3 = 10800 for 64QAM.
                        return 32400;
                    
                        // 16QAM
                    case tPlpModulation.T2_MOD_MODE_16QAM:
                        return 16200;
                    
                        // 64QAM
                    case tPlpModulation.T2_MOD_MODE_64QAM:
                        return 10800;
                    
                        // 256QAM
                    case tPlpModulation.T2_MOD_MODE_256QAM:
                        return 8100;
                    // An unknown modulation gives -1 in either table. IsValidNumSubSlices then
                    // rejects it, because -1 is never a multiple of a divisor that contains the
                    // factor 5.
                    default:
                        return -1;
                }
            }

            switch (mod)
            {
                // QPSK
                case tPlpModulation.T2_MOD_MODE_QPSK:
                    return 8100;
                
                    // 16QAM
                case tPlpModulation.T2_MOD_MODE_16QAM:
                    return 4050;
                
                    // 64QAM
                case tPlpModulation.T2_MOD_MODE_64QAM:
                    return 2700;
                
                    // 256QAM
                case tPlpModulation.T2_MOD_MODE_256QAM:
                    return 2025;
                default:
                    return -1;
            }
        }

        // checks if a given numSubSlices value is valid for a given number of RF
        // channels and for a given set of PLPs.
        static public bool IsValidNumSubSlices(TDvbT2CompParams t2Pars, int numSubSlices)
        {
            int i, ncells;
            TT2PlpParams pPar;
            // The flag starts true, so an empty PLP list or one with no type-2 PLPs is valid. Once
            // a PLP fails, the check below skips the remaining PLPs, but the loop still runs to
            // the end of the list.
            bool valid = true;

            i = 0;
            if (0 < t2Pars.PlpConfigs.Count)
            {
                do
                {
                    pPar = (TT2PlpParams)t2Pars.PlpConfigs[i];
                    if (valid)
                    {
                        tPlpModulation mod;
                        int interleaver_loops;
                        int num_rf_ch_times_xsubslice;

                        // A numSubSlices, NumRfChans or TimeIlLength of 0 makes the divisor below
                        // zero, and the % then throws DivideByZeroException for a type-2 PLP.
                        num_rf_ch_times_xsubslice = t2Pars.NumRfChans * numSubSlices;

                        // only for type 2 we have valid num sub slices
                        if (pPar.Type == tPlpType.T2_DATA_PLP_TYPE_2)
                        {
                            // TimeIlLength enters the divisor only when TimeIlType is 1; otherwise
                            // that factor is 1.
                            mod = pPar.Modulation;
                            // Example for a long-frame 64QAM type-2 PLP without time interleaving
                            // on 1 RF channel: with 4 sub-slices the divisor is 1 * 1 * 4 * 5 = 20
                            // and 10800 % 20 = 0, so 4 is valid. With 7 sub-slices the divisor is
                            // 35 and the remainder is 20, so 7 is not valid.
                            ncells = GetNcells(pPar.FecType, mod);

                            // Time Interleaving enabled or not
                            if (pPar.TimeIlType == 1)
                                interleaver_loops = pPar.TimeIlLength;
                            else
                                interleaver_loops = 1;

                            // if it is not multiple then return false
                            if (ncells % (interleaver_loops * num_rf_ch_times_xsubslice * 5) == 0)
                                valid = true;
                            else
                                valid = false;
                        }

                    }
                    i++;
                } while ((i < t2Pars.PlpConfigs.Count));
            }

            return valid;
        }


        // ContainsType2Plps - Check if we have any type 2 data PLPs
        public static bool ContainsType2Plps(TDvbT2CompParams t2Pars)
        {
            // The first type-2 PLP sets the flag, and the loop condition stops the scan at that
            // point; an empty list gives false.
            bool type2_plps = false;

            int i;

            i = 0;
            if (0 < t2Pars.PlpConfigs.Count)
            {
                do
                {
                    TT2PlpParams pPar = (TT2PlpParams)t2Pars.PlpConfigs[i];
                    if (pPar.Type == tPlpType.T2_DATA_PLP_TYPE_2)
                        type2_plps |= true;

                    i++;
                } while ((i < t2Pars.PlpConfigs.Count) && (!type2_plps));
            }

            return type2_plps;
        }

        // get the largest numSubSlices value that is valid for a given number of
        // RF channels with a given set of PLPs
        public static int GetOptNumSubSlices(TDvbT2CompParams t2Pars)
        {
            int i, slices;
            // assumes slices will not be equal or less than 0 (INVALID)
            slices = -1;

            // we get the optimum here only if we have type 2 Plps
            if (ContainsType2Plps(t2Pars) == false)
                return 1;

            // Every count from 1 to 6480 is tried and the last one that passes is kept. The result
            // is therefore the largest valid count, or -1 if none passes, at the cost of 6480 full
            // passes over the PLP list.
            i = 1;
            while (true)
            {
                if (IsValidNumSubSlices(t2Pars, i))
                    slices = i;

                i++;
                if (i > 6480)
                    break;
            }

            return slices;
        }

        // get the next valid numSubSlices starting from a given numSubSlices value
        public static int GetNextNumSubSlices(TDvbT2CompParams t2Pars, int numSubSlices)
        {
            int i;

            // we get the next number of sub-slices only if we have type 2 Plps
            if (ContainsType2Plps(t2Pars) == false)
                return 1;

            // The start value itself is tested first, so a valid numSubSlices comes back
            // unchanged. The search climbs to 6480 and gives -1 beyond it, and a start above 6480
            // gives -1 at once. A start of 0 makes IsValidNumSubSlices divide by zero.
            i = numSubSlices;
            if (i <= 6480)
            {
                while (true)
                {
                    if (IsValidNumSubSlices(t2Pars, i))
                        break;

                    i++;
                    if (i > 6480)
                        break;
                }
            }
            return ((i <= 6480) ? (i) : (-1));
        }

        // get the previous valid numSubSlices starting from a given numSubSlices value
        public static int GetPrevNumSubSlices(TDvbT2CompParams t2Pars, int numSubSlices)
        {
            int i;

            // we get the previous number of sub-slices only if we have type 2 Plps
            if (ContainsType2Plps(t2Pars) == false)
                return 1;

            // The search starts one below the given value, so any result is strictly smaller. A
            // given value of 1 or less returns -1 without any test, and unlike the upward search
            // no 6480 limit applies to the start.
            i = (numSubSlices - 1);
            if (i > 0)
            {
                while (true)
                {
                    if (IsValidNumSubSlices(t2Pars, i))
                        break;

                    i--;
                    if (i <= 0)
                        break;
                }
            }
            return ((i > 0) ? (i) : (-1));
        }


        // T2-Frame delay of a PLP: frame interval times time interleaving length
        public static int GetPlpT2FrameDelay(TT2PlpParams plpPars)
        {
            int timeil_length, frame_interval;

            // Without time interleaving the delay is just FrameInterval, so interval 2 gives 2.
            // With TimeIlType 1 and TimeIlLength 3 the same interval gives 6.
            timeil_length = 1;
            // the time interleaving length only counts when time interleaving type is 1
            if (plpPars.TimeIlType == 1)
                timeil_length = plpPars.TimeIlLength;

            frame_interval = plpPars.FrameInterval;

            return (frame_interval * timeil_length);
        }

        // greatest common divisor between two integers
        private static int GetGreatestCommonDivisor(int a, int b)
        {
            // Counts down from the smaller value until x divides both. For (6, 4), 4 fails on 6, 3
            // fails on 4, and 2 divides both and is returned. Coprime values stop at 1. A smaller
            // value of 1 or less is returned without any test, so an input of 0 or a negative one
            // comes back as is.
            int x = System.Math.Min(a, b);
            if (x > 1)
            {
                while ((a % x != 0) || (b % x != 0))
                {
                    x--;
                    if (x <= 1)
                    {
                        break;
                    }
                }
            }

            return x;
        }

        // get the common PLP T2-Frame delay for all PLPs of a group
        // first PLP of the group is the reference one; at least one
        // PLP of the group must have time interleaving enabled
        public static int GetCommonPlpT2FrameDelay(ArrayList plps, int groupId)
        {
            int i, j, val1, val2, gcd;

            // search reference
            i = 0;
            // The first PLP whose GroupId matches becomes the reference, and the fold below starts
            // from it. An empty list, or a group with no members, returns -1.
            if (0 < plps.Count)
            {
                do
                {
                    if (((TT2PlpParams)plps[i]).GroupId == groupId)
                    {
                        break;
                    }

                    i++;
                } while (i < plps.Count);
            }
            if (i >= plps.Count)
                return -1;

            // A second scan requires at least one group member with TimeIlType 1, otherwise -1 is
            // returned; that member need not be the reference PLP.
            j = 0;
            if (0 < plps.Count)
            {
                do
                {
                    TT2PlpParams pPar = (TT2PlpParams)plps[j];
                    if (pPar.GroupId == groupId && pPar.TimeIlType == 1)
                    {
                        break;
                    }

                    j++;
                } while (j < plps.Count);
            }
            if (j >= plps.Count)
                return -1;

            // the Least Common Multiple IS the value 
            val1 = GetPlpT2FrameDelay((TT2PlpParams)plps[i]);
            // The fold continues after the reference PLP and skips PLPs of other groups.
            i++;
            if (i < plps.Count)
            {
                do
                {
                    if (((TT2PlpParams)(plps[i])).GroupId == groupId)
                    {
                        val2 = GetPlpT2FrameDelay((TT2PlpParams)plps[i]);
                        gcd = GetGreatestCommonDivisor(val1, val2);
                        // Each member is folded in as val1 * val2 / gcd. For delays 6, 4 and 3
                        // this gives 6 * 4 / 2 = 12, then 12 * 3 / 3 = 12. The multiply happens
                        // before the divide, so large delays can overflow int first, and a zero
                        // delay gives a gcd of 0 and a DivideByZeroException.
                        val1 = val2 * val1 / gcd;
                    }
                    i++;
                } while (i < plps.Count);
            }

            return val1;
        }

    } // class
} // namespace
