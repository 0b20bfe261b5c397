/*
 * Converts DVB-T2 settings between the tool's model classes and the driver's unmanaged parameter
 * structures through raw pointers. Reading starts in T2ParamsFromApiParams. It fills the main
 * component, then builds one model object per FEF component, each through
 * T2CompParamsFromApiParams, which in turn builds one PLP object per PLP through
 * PlpParamsFromApiParams. Writing runs the other way through T2ParamsToApiParams, which after the
 * component fields also writes the FEF components and the T2-MI and IQ output settings. Model
 * lists are replaced rather than appended, so repeated reads leave no stale entries. The
 * pointed-to structure must stay valid for the whole call.
 */
using System;

namespace T2Config
{
    public partial class T2ParsConverter
    {
        /// <summary>
        /// Construct the PLP parameters from an API plp parameter set
        /// </summary>
        /// <param name="numPlps">Actual number of PLPs that are set</param>
        unsafe public static void PlpParamsFromApiParams(TT2PlpParams plpPars, int numPlps, Dtapi.DtDvbT2PlpPars* pDtPars)
        {
            // Driver flags are integers; any non-zero value becomes true, here and in every other
            // flag copy in this file.
            plpPars.FfFlag = (pDtPars->m_FfFlag != 0);
            plpPars.FirstFrameIdx = pDtPars->m_FirstFrameIdx;
            plpPars.FirstRfIdx = pDtPars->m_FirstRfIdx;
            plpPars.FrameInterval = pDtPars->m_FrameInterval;
            plpPars.Hem = (pDtPars->m_Hem != 0);
            plpPars.InBandASig = (pDtPars->m_InBandAflag != 0);
            plpPars.InBandBSig = (pDtPars->m_InBandBflag != 0);
            // Only 1 and 2 select an ISSY mode; 0 and any unknown code fall back to Off rather
            // than failing.
            switch (pDtPars->m_Issy)
            {
                case 1: 
                    plpPars.Issy = tIssy.Shortform; 
                    break;
                case 2: 
                    plpPars.Issy = tIssy.LongAndShortForm; 
                    break;
                default: 
                    plpPars.Issy = tIssy.Off; 
                    break;
            }
            plpPars.IssyBufs = pDtPars->m_IssyBufs;
            plpPars.IssyTDesign = pDtPars->m_IssyTdesign;
            plpPars.CompensatingDelay = pDtPars->m_CompensatingDelay;
            plpPars.Npd = (pDtPars->m_Npd != 0);
            // True only when this PLP lists every other PLP as in-band: with numPlps = 4 and
            // m_OtherInBand = 3 it is true, while a single PLP (numPlps = 1, count 0) gives false
            // even though 0 equals 0.
            plpPars.AllOtherPlpInBand = (pDtPars->m_OtherInBand == numPlps-1 && numPlps > 1);
            // The array is sized by the count, so only the first m_OtherInBand entries of the
            // driver list are read; a count of 0 yields an empty array.
            plpPars.OtherPlpInBand = new int[pDtPars->m_OtherInBand];
            for (int i=0; i<plpPars.OtherPlpInBand.Length; i++)
                plpPars.OtherPlpInBand[i] = pDtPars->m_OtherPlps[i];
            // Enum fields are plain casts, so a driver code with no matching member is kept as an
            // unnamed enum value instead of being rejected.
            plpPars.CodeRate = (tPlpCodeRate)pDtPars->m_CodeRate;
            plpPars.FecType = (tFecType)pDtPars->m_FecType;
            plpPars.GroupId = pDtPars->m_GroupId;
            plpPars.PlpId = pDtPars->m_Id;
            plpPars.Modulation = (tPlpModulation)pDtPars->m_Mod;
            plpPars.NumBlocks = pDtPars->m_NumBlocks;
            plpPars.Rotation = (pDtPars->m_Rotation != 0);
            plpPars.Type = (tPlpType)pDtPars->m_Type;
            plpPars.Mute = (pDtPars->m_Mute != 0);
            plpPars.TimeIlType = pDtPars->m_TimeIlType;
            plpPars.TimeIlLength = pDtPars->m_TimeIlLength;
        }

        /// <summary>
        /// Construct the internal T2 parameter type from the API parameter type
        /// </summary>
        unsafe public static void T2CompParamsFromApiParams(TDvbT2CompParams t2CompPars, Dtapi.DtDvbT2ComponentPars* pDtPars)
        {
            // Copy parameters
            if (pDtPars != null)
            {
                // Reached only for a non-null pointer; with null the model keeps all its previous
                // values.
                t2CompPars.Bandwidth = (tBandwidth)pDtPars->m_Bandwidth;
                t2CompPars.BandwidthExt = (pDtPars->m_BandwidthExt != 0);
                t2CompPars.CellId = pDtPars->m_CellId;
                t2CompPars.FefEnable = (pDtPars->m_FefEnable != 0);
                // With FEF enabled the driver's FEF settings are taken as they are; otherwise
                // fixed defaults are written, so the model never keeps the driver's values for a
                // disabled FEF.
                if (t2CompPars.FefEnable)
                {
                    t2CompPars.FefInterval = pDtPars->m_FefInterval;
                    t2CompPars.FefLength = pDtPars->m_FefLength;
                    t2CompPars.FefS1 = pDtPars->m_FefS1;
                    t2CompPars.FefS2 = pDtPars->m_FefS2;
                    t2CompPars.FefSignal = (tFefSignal)pDtPars->m_FefSignal;
                    t2CompPars.FefType = pDtPars->m_FefType;
                }
                else
                {
                    t2CompPars.FefType = 0;
                    t2CompPars.FefS1 = 2;
                    t2CompPars.FefS2 = 1;
                    t2CompPars.FefSignal = tFefSignal.FefAllZeroIQ;
                    t2CompPars.FefLength = 78848;
                    t2CompPars.FefInterval = 2;
                }
                t2CompPars.FftMode = (tFftMode)pDtPars->m_FftMode;
                t2CompPars.GuardItv = (tGuardItv)pDtPars->m_GuardItv;
                t2CompPars.L1Modulation = (tL1Modulation)pDtPars->m_L1Modulation;
                t2CompPars.L1Repetition = (pDtPars->m_L1Repetition != 0);
                t2CompPars.L1ChangeCounter = pDtPars->m_L1ChangeCounter;
                // Driver codes 1 to 4 map to the four MISO modes; 0 or any other code gives
                // NoMiso.
                switch (pDtPars->m_Miso)
                {
                    case 1: t2CompPars.Miso = tMiso.MisoOff; break;
                    case 2: t2CompPars.Miso = tMiso.MisoOn; break;
                    case 3: t2CompPars.Miso = tMiso.MisoSM1; break;
                    case 4: t2CompPars.Miso = tMiso.MisoSM2; break;
                    default: t2CompPars.Miso = tMiso.NoMiso; break;
                }
                t2CompPars.NumDataSyms = pDtPars->m_NumDataSyms;
                t2CompPars.NumSubslices = pDtPars->m_NumSubslices;
                t2CompPars.NwId = pDtPars->m_NwId;
                t2CompPars.NumT2Frames = pDtPars->m_NumT2Frames;
                t2CompPars.Papr = (tPapr)pDtPars->m_Papr;
                t2CompPars.Pilot = pDtPars->m_Pilot;
                t2CompPars.AuxNumStreams = pDtPars->m_AuxNumStreams;
                t2CompPars.RbmValidation = (pDtPars->m_RbmValidation != 0);
                t2CompPars.T2Version = (tT2Version)pDtPars->m_T2Version;
                t2CompPars.T2Profile = (tT2Profile)pDtPars->m_T2Profile;
                t2CompPars.T2BaseLite = (pDtPars->m_T2BaseLite != 0);
                // PAPR reduction
                t2CompPars.PaprConfig.AceEnable = (pDtPars->m_AceEnable != 0);
                // ACE, TR and L1-ACE detail values are copied only when their feature is enabled;
                // when disabled the model keeps whatever it held before, unlike the FEF block
                // above, which writes defaults.
                if (t2CompPars.PaprConfig.AceEnable)
                {
                    t2CompPars.PaprConfig.AceG = pDtPars->m_AceG;
                    t2CompPars.PaprConfig.AceL = pDtPars->m_AceL;
                    t2CompPars.PaprConfig.AceVclip = pDtPars->m_AceVclip;
                    t2CompPars.PaprConfig.AceInterpFactor = pDtPars->m_AceInterpFactor;
                }
                t2CompPars.PaprConfig.TrEnable = (pDtPars->m_TrEnable != 0);
                if (t2CompPars.PaprConfig.TrEnable)
                {
                    t2CompPars.PaprConfig.TrMaxIter = pDtPars->m_TrMaxIter;
                    t2CompPars.PaprConfig.TrVclip = pDtPars->m_TrVClip;
                    t2CompPars.PaprConfig.TrP2Only = (pDtPars->m_TrP2Only != 0);
                    t2CompPars.PaprConfig.TrAlgorithm = (tPaprTrAlgorithm)pDtPars->m_TrAlgorithm;
                }
                t2CompPars.PaprConfig.L1AceEnable = (pDtPars->m_L1AceEnable != 0);
                if (t2CompPars.PaprConfig.L1AceEnable)
                    t2CompPars.PaprConfig.L1AceCMax = pDtPars->m_L1AceCMax;
                t2CompPars.PaprConfig.L1Scrambling = (pDtPars->m_L1Scrambling != 0);
                t2CompPars.PaprConfig.L1ExtLength = pDtPars->m_L1ExtLength;
                // The extension data type is always reset to 0, whatever the driver holds.
                t2CompPars.PaprConfig.L1ExtDataType = 0;
                t2CompPars.PaprConfig.BiasBalancing = (tBiasBalancing)pDtPars->m_BiasBalMode;
                t2CompPars.PaprConfig.NumBiasBalancingCells = pDtPars->m_NumBiasBalCells;
                // Tx-SIG options
                t2CompPars.TxSigConfig.TxSigAuxEnable = (pDtPars->m_TxSig != 0);
                t2CompPars.TxSigConfig.TxSigAuxId = pDtPars->m_AuxId;
                t2CompPars.TxSigConfig.TxSigAuxP = pDtPars->m_P;
                t2CompPars.TxSigConfig.TxSigAuxQ = pDtPars->m_Q;
                t2CompPars.TxSigConfig.TxSigAuxR = pDtPars->m_R;
                t2CompPars.TxSigConfig.TxSigFefEnable = (pDtPars->m_TxSigFefEnable != 0);
                t2CompPars.TxSigConfig.TxSigFefId1 = pDtPars->m_FefPpFactor;
                t2CompPars.TxSigConfig.TxSigFefId2 = pDtPars->m_FefScatPilotConfig;
                // PLP configs
                t2CompPars.PlpConfigs = new System.Collections.ArrayList();
                for (int i = 0; i < pDtPars->m_NumPlps; i++)
                {
                    TT2PlpParams plpPars = new TT2PlpParams(0);
                    // The address of each array element is passed, so the PLP converter reads the
                    // driver structure in place.
                    PlpParamsFromApiParams(plpPars, pDtPars->m_NumPlps, &pDtPars->m_PlpConfigs[i]);
                    t2CompPars.PlpConfigs.Add(plpPars);
                }
                // RF channels
                t2CompPars.NumRfChans = pDtPars->m_NumRfChans;
                t2CompPars.StartRfIdx = pDtPars->m_StartRfIdx;
                // Frequencies are written into the model's existing RfChanFreqs array, which must
                // already hold at least NumRfChans entries or an IndexOutOfRangeException is
                // thrown.
                for (int i = 0; i < t2CompPars.NumRfChans; i++ )
                    t2CompPars.RfChanFreqs[i] = pDtPars->m_RfFreqList[i];
                t2CompPars.T2SystemId = pDtPars->m_T2SystemId;
            }
        }


        /// <summary>
        /// Construct the internal T2 parameter type from the API parameter type
        /// </summary>
        unsafe public static void
            T2ParamsFromApiParams(TDvbT2Params t2Params, Dtapi.DtDvbT2Pars* pDtPars)
        {
            // Copy parameters
            if (pDtPars != null)
            {
                // The pointer cast reads the start of the full structure as a component structure,
                // so the main component's fields land on t2Params itself before the FEF components
                // are added.
                T2CompParamsFromApiParams(t2Params, (Dtapi.DtDvbT2ComponentPars*)pDtPars);
                // Each FEF component becomes a new model object in a fresh list; with
                // m_NumFefComponents = 0 the list is simply empty.
                t2Params.FefComponents = new System.Collections.ArrayList();
                for (int i = 0; i < pDtPars->m_NumFefComponents; i++)
                {
                    TDvbT2CompParams t2CompParams = new TDvbT2CompParams();
                    T2CompParamsFromApiParams(t2CompParams, &pDtPars->m_FefComponents[i]);
                    t2Params.FefComponents.Add(t2CompParams);
                }
            }
        }

        /// <summary>
        /// Construct API parameters from internal components
        /// </summary>
        unsafe public static void T2ParamsToApiParams(TDvbT2Params t2Params, TIqOutput iqOutp, Dtapi.DtDvbT2Pars* pDtPars)
        {
            // Copy parameters
            if (pDtPars != null)
            {
                // The main component is written through the same pointer cast, then each FEF
                // component in list order; the count written here tells the driver how many array
                // entries are valid.
                T2CompParamsToApiParams(t2Params, (Dtapi.DtDvbT2ComponentPars*)pDtPars);
                // FEF components
                pDtPars->m_NumFefComponents = t2Params.FefComponents.Count;
                for (int i = 0; i < t2Params.FefComponents.Count; i++)
                    T2CompParamsToApiParams((TDvbT2CompParams)t2Params.FefComponents[i], &pDtPars->m_FefComponents[i]);
                // Copy output parameters
                pDtPars->m_T2miOut = iqOutp.IsT2miOut;
                if (iqOutp.IsT2miOut)
                {
                    pDtPars->m_T2miPid = iqOutp.T2miPid;
                    pDtPars->m_T2miStreamId = iqOutp.T2miStreamId;
                    pDtPars->m_T2miPid2 = iqOutp.T2miPid2;
                    pDtPars->m_T2miStreamId2 = iqOutp.T2miStreamId2;
                    pDtPars->m_T2miPmtPid = iqOutp.T2miPmtPid;
                    pDtPars->m_T2miPcrPid = iqOutp.T2miPcrPid;
                    pDtPars->m_T2miEncodeFef = iqOutp.T2miEncodeFef;
                    pDtPars->m_T2miRate = iqOutp.T2miRate;
                    pDtPars->m_T2miTrefEnable = iqOutp.T2miTrefEnable;
                    pDtPars->m_T2miTimestamping = (int)iqOutp.T2miTimestamping;
                    pDtPars->m_T2miTs10Mhz = 0;
                    pDtPars->m_T2miTimeZone = 0;
                }
                // The IQ format decides whether the driver generates IQ and in which format: the
                // 16-bit hardware format gives 1, the 14- and 12-bit hardware formats share 0, and
                // I2Q2 gives 2 without a gain. The three 0 dB and auto formats switch generation
                // off; any unlisted format leaves all three fields unchanged.
                switch (iqOutp.IqFormat)
                {
                    case tIqFormat.I16Q16Hw:
                        pDtPars->m_GenIq = 1;
                        pDtPars->m_IqFormat = 1;
                        pDtPars->m_IqGain = iqOutp.Gain;
                        break;
                    case tIqFormat.I14Q14Hw:
                    case tIqFormat.I12Q12Hw:
                        pDtPars->m_GenIq = 1;
                        pDtPars->m_IqFormat = 0;
                        pDtPars->m_IqGain = iqOutp.Gain;
                        break;
                    case tIqFormat.I2Q2:
                        pDtPars->m_GenIq = 1;
                        pDtPars->m_IqFormat = 2;
                        break;
                    case tIqFormat.Iq0dB:
                    case tIqFormat.IqAuto0dB:
                    case tIqFormat.IqAuto:
                        pDtPars->m_GenIq = 0;
                        break;
                }
            }
        }
    }
}
