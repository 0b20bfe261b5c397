/*
 * The writing half of T2ParsConverter: the mirror of PlpParamsFromApiParams and
 * T2CompParamsFromApiParams. Flags become 1 or 0 and enums their numeric codes. The structure's
 * m_PlpConfigs must point at room for every PLP of the component.
 */
using System;

namespace T2Config
{
    public partial class T2ParsConverter
    {
        /// <summary>
        /// Construct an API plp parameter set from the PLP parameters
        /// </summary>
        /// <param name="allPlpIds">Ids of all PLPs of the component: with AllOtherPlpInBand set (the
        /// PLP editor's way, with an empty list) every id but the PLP's own is written as in band</param>
        unsafe public static void PlpParamsToApiParams(TT2PlpParams plpPars, int[] allPlpIds, Dtapi.DtDvbT2PlpPars* pDtPars)
        {
            pDtPars->m_FfFlag = plpPars.FfFlag ? 1 : 0;
            pDtPars->m_FirstFrameIdx = plpPars.FirstFrameIdx;
            pDtPars->m_FirstRfIdx = plpPars.FirstRfIdx;
            pDtPars->m_FrameInterval = plpPars.FrameInterval;
            pDtPars->m_Hem = plpPars.Hem ? 1 : 0;
            pDtPars->m_InBandAflag = plpPars.InBandASig ? 1 : 0;
            pDtPars->m_InBandBflag = plpPars.InBandBSig ? 1 : 0;
            // Only the two ISSY forms named here get codes of their own: Shortform is written as
            // 1, LongAndShortForm as 2, and every other tIssy value falls to 0.
            switch (plpPars.Issy)
            {
                case tIssy.Shortform:
                    pDtPars->m_Issy = 1;
                    break;
                case tIssy.LongAndShortForm:
                    pDtPars->m_Issy = 2;
                    break;
                default:
                    pDtPars->m_Issy = 0;
                    break;
            }
            pDtPars->m_IssyBufs = plpPars.IssyBufs;
            pDtPars->m_IssyTdesign = plpPars.IssyTDesign;
            pDtPars->m_CompensatingDelay = plpPars.CompensatingDelay;
            pDtPars->m_Npd = plpPars.Npd ? 1 : 0;
            // The PLP's own id is read once so the filter below can leave it out of the
            // component's list.
            int ownId = plpPars.PlpId;
            // With AllOtherPlpInBand set, the in-band list is every component PLP but this one, in
            // component order. For example, allPlpIds {0, 1, 2} and PlpId 1 give {0, 2}, so
            // m_OtherInBand is 2. A repeated own id is dropped every time it appears. Without the
            // flag, the PLP's OtherPlpInBand array is used as it stands.
            int[] otherIds = plpPars.AllOtherPlpInBand ? Array.FindAll(allPlpIds, id => id != ownId) : plpPars.OtherPlpInBand;
            pDtPars->m_OtherInBand = otherIds.Length;
            // Ids are copied in order to m_OtherPlps[0..count-1], so the list must not be longer
            // than that array.
            for (int i = 0; i < otherIds.Length; i++)
                pDtPars->m_OtherPlps[i] = otherIds[i];
            pDtPars->m_CodeRate = (int)plpPars.CodeRate;
            pDtPars->m_FecType = (int)plpPars.FecType;
            pDtPars->m_GroupId = plpPars.GroupId;
            pDtPars->m_Id = plpPars.PlpId;
            pDtPars->m_Mod = (int)plpPars.Modulation;
            pDtPars->m_NumBlocks = plpPars.NumBlocks;
            pDtPars->m_Rotation = plpPars.Rotation ? 1 : 0;
            pDtPars->m_Type = (int)plpPars.Type;
            pDtPars->m_Mute = plpPars.Mute ? 1 : 0;
            pDtPars->m_TimeIlType = plpPars.TimeIlType;
            pDtPars->m_TimeIlLength = plpPars.TimeIlLength;
        }

        /// <summary>
        /// Construct the API component parameters from the internal T2 parameter type
        /// </summary>
        unsafe public static void T2CompParamsToApiParams(TDvbT2CompParams t2CompPars, Dtapi.DtDvbT2ComponentPars* pDtPars)
        {
            // A null target returns with nothing written. PlpParamsToApiParams has no such check
            // and needs a valid pointer.
            if (pDtPars == null)
                return;
            pDtPars->m_Bandwidth = (int)t2CompPars.Bandwidth;
            pDtPars->m_BandwidthExt = t2CompPars.BandwidthExt ? 1 : 0;
            pDtPars->m_CellId = t2CompPars.CellId;
            pDtPars->m_FefEnable = t2CompPars.FefEnable ? 1 : 0;
            pDtPars->m_FefInterval = t2CompPars.FefInterval;
            pDtPars->m_FefLength = t2CompPars.FefLength;
            pDtPars->m_FefS1 = t2CompPars.FefS1;
            pDtPars->m_FefS2 = t2CompPars.FefS2;
            pDtPars->m_FefSignal = (int)t2CompPars.FefSignal;
            pDtPars->m_FefType = t2CompPars.FefType;
            pDtPars->m_FftMode = (int)t2CompPars.FftMode;
            pDtPars->m_GuardItv = (int)t2CompPars.GuardItv;
            pDtPars->m_L1Modulation = (int)t2CompPars.L1Modulation;
            pDtPars->m_L1Repetition = t2CompPars.L1Repetition ? 1 : 0;
            pDtPars->m_L1ChangeCounter = t2CompPars.L1ChangeCounter;
            // Only the four values listed get codes 1 to 4. Any other tMiso value, such as the
            // Both and Sum that Encoder checks for, is written as 0.
            switch (t2CompPars.Miso)
            {
                case tMiso.MisoOff: pDtPars->m_Miso = 1; break;
                case tMiso.MisoOn: pDtPars->m_Miso = 2; break;
                case tMiso.MisoSM1: pDtPars->m_Miso = 3; break;
                case tMiso.MisoSM2: pDtPars->m_Miso = 4; break;
                default: pDtPars->m_Miso = 0; break;
            }
            pDtPars->m_NumDataSyms = t2CompPars.NumDataSyms;
            pDtPars->m_NumSubslices = t2CompPars.NumSubslices;
            pDtPars->m_NwId = t2CompPars.NwId;
            pDtPars->m_NumT2Frames = t2CompPars.NumT2Frames;
            pDtPars->m_Papr = (int)t2CompPars.Papr;
            pDtPars->m_Pilot = t2CompPars.Pilot;
            pDtPars->m_AuxNumStreams = t2CompPars.AuxNumStreams;
            pDtPars->m_RbmValidation = t2CompPars.RbmValidation ? 1 : 0;
            pDtPars->m_T2Version = (int)t2CompPars.T2Version;
            pDtPars->m_T2Profile = (int)t2CompPars.T2Profile;
            pDtPars->m_T2BaseLite = t2CompPars.T2BaseLite ? 1 : 0;
            // PAPR reduction
            TPaprParams papr = t2CompPars.PaprConfig;
            pDtPars->m_AceEnable = papr.AceEnable ? 1 : 0;
            pDtPars->m_AceG = papr.AceG;
            pDtPars->m_AceL = papr.AceL;
            pDtPars->m_AceVclip = papr.AceVclip;
            pDtPars->m_AceInterpFactor = papr.AceInterpFactor;
            pDtPars->m_TrEnable = papr.TrEnable ? 1 : 0;
            pDtPars->m_TrMaxIter = papr.TrMaxIter;
            pDtPars->m_TrVClip = papr.TrVclip;
            pDtPars->m_TrP2Only = papr.TrP2Only ? 1 : 0;
            pDtPars->m_TrAlgorithm = (int)papr.TrAlgorithm;
            pDtPars->m_L1AceEnable = papr.L1AceEnable ? 1 : 0;
            pDtPars->m_L1AceCMax = papr.L1AceCMax;
            pDtPars->m_L1Scrambling = papr.L1Scrambling ? 1 : 0;
            pDtPars->m_L1ExtLength = papr.L1ExtLength;
            pDtPars->m_BiasBalMode = (int)papr.BiasBalancing;
            pDtPars->m_NumBiasBalCells = papr.NumBiasBalancingCells;
            // Tx-SIG options
            TTxSigParams txSig = t2CompPars.TxSigConfig;
            // The Tx-SIG aux fields P, Q and R and the two FEF ids go into differently named API
            // fields: TxSigFefId1 becomes m_FefPpFactor and TxSigFefId2 becomes
            // m_FefScatPilotConfig.
            pDtPars->m_TxSig = txSig.TxSigAuxEnable ? 1 : 0;
            pDtPars->m_AuxId = txSig.TxSigAuxId;
            pDtPars->m_P = txSig.TxSigAuxP;
            pDtPars->m_Q = txSig.TxSigAuxQ;
            pDtPars->m_R = txSig.TxSigAuxR;
            pDtPars->m_TxSigFefEnable = txSig.TxSigFefEnable ? 1 : 0;
            pDtPars->m_FefPpFactor = txSig.TxSigFefId1;
            pDtPars->m_FefScatPilotConfig = txSig.TxSigFefId2;
            // PLP configs
            int numPlps = t2CompPars.PlpConfigs.Count;
            // All ids are gathered before any PLP is written. That way PLP i's in-band list can
            // also name PLPs that come after it in PlpConfigs.
            int[] allPlpIds = new int[numPlps];
            for (int i = 0; i < numPlps; i++)
                allPlpIds[i] = ((TT2PlpParams)t2CompPars.PlpConfigs[i]).PlpId;
            pDtPars->m_NumPlps = numPlps;
            // PLP i goes to m_PlpConfigs[i], keeping the model's order. An element of PlpConfigs
            // that is not a TT2PlpParams throws InvalidCastException at the cast.
            for (int i = 0; i < numPlps; i++)
                PlpParamsToApiParams((TT2PlpParams)t2CompPars.PlpConfigs[i], allPlpIds, &pDtPars->m_PlpConfigs[i]);
            // RF channels
            pDtPars->m_NumRfChans = t2CompPars.NumRfChans;
            pDtPars->m_StartRfIdx = t2CompPars.StartRfIdx;
            // NumRfChans frequencies are read from RfChanFreqs, so RfChanFreqs must hold at least
            // that many entries. With NumRfChans 0, nothing is copied.
            for (int i = 0; i < t2CompPars.NumRfChans; i++)
                pDtPars->m_RfFreqList[i] = t2CompPars.RfChanFreqs[i];
            pDtPars->m_T2SystemId = t2CompPars.T2SystemId;
        }
    }
}
