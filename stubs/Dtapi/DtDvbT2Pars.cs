// Plain stand-in of the vendor's device API: the DVB-T2 parameter structures that T2ParsConverter
// fills and reads. Each DVB-T2 code is a plain int; the model's enums carry the same numbers.
// The PLP and FEF arrays are reached through pointers that the caller points at its own storage
// (at least m_NumPlps / m_NumFefComponents entries), so no structure comes near Mono's 1 MB limit.
namespace Dtapi
{
    public unsafe struct DtDvbT2PlpPars
    {
        public const int NumPlpMax = 255;
        public int m_FfFlag, m_FirstFrameIdx, m_FirstRfIdx, m_FrameInterval, m_Hem;
        public int m_InBandAflag, m_InBandBflag;
        public int m_Issy;                      // 0 = off, 1 = short, 2 = long and short
        public int m_IssyBufs, m_IssyTdesign, m_CompensatingDelay, m_Npd;
        public int m_OtherInBand;               // number of valid entries in m_OtherPlps
        public fixed int m_OtherPlps[NumPlpMax];
        public int m_CodeRate, m_FecType, m_GroupId, m_Id, m_Mod, m_NumBlocks, m_Rotation, m_Type, m_Mute;
        public int m_TimeIlType, m_TimeIlLength;
    }

    public unsafe struct DtDvbT2ComponentPars
    {
        public const int NumRfMax = 7;
        public int m_Bandwidth, m_BandwidthExt, m_CellId;
        public int m_FefEnable, m_FefInterval, m_FefLength, m_FefS1, m_FefS2, m_FefSignal, m_FefType;
        public int m_FftMode, m_GuardItv, m_L1Modulation, m_L1Repetition, m_L1ChangeCounter;
        public int m_Miso;                      // 0 = none, 1..4 = the four MISO modes
        public int m_NumDataSyms, m_NumSubslices, m_NwId, m_NumT2Frames, m_Papr, m_Pilot, m_AuxNumStreams;
        public int m_RbmValidation, m_T2Version, m_T2Profile, m_T2BaseLite;
        public int m_AceEnable, m_AceInterpFactor;
        public double m_AceG, m_AceL, m_AceVclip;
        public int m_TrEnable, m_TrMaxIter, m_TrP2Only, m_TrAlgorithm;
        public double m_TrVClip;
        public int m_L1AceEnable;
        public double m_L1AceCMax;
        public int m_L1Scrambling, m_L1ExtLength, m_BiasBalMode, m_NumBiasBalCells;
        public int m_TxSig, m_AuxId, m_P, m_Q, m_R, m_TxSigFefEnable, m_FefPpFactor, m_FefScatPilotConfig;
        public int m_NumPlps;
        public DtDvbT2PlpPars* m_PlpConfigs;
        public int m_NumRfChans, m_StartRfIdx;
        public fixed int m_RfFreqList[NumRfMax];
        public int m_T2SystemId;
    }

    /// <summary>
    /// The whole DVB-T2 signal: the main component first, so a pointer to this structure is also
    /// a pointer to that component.
    /// </summary>
    public unsafe struct DtDvbT2Pars
    {
        public DtDvbT2ComponentPars m_Component;
        public int m_NumFefComponents;
        public DtDvbT2ComponentPars* m_FefComponents;
        public bool m_T2miOut, m_T2miEncodeFef, m_T2miTrefEnable;
        public int m_T2miPid, m_T2miStreamId, m_T2miPid2, m_T2miStreamId2, m_T2miPmtPid, m_T2miPcrPid;
        public int m_T2miRate, m_T2miTimestamping, m_T2miTs10Mhz, m_T2miTimeZone;
        public int m_GenIq, m_IqFormat;         // m_IqFormat: 0 = 12/14-bit, 1 = 16-bit, 2 = I2Q2
        public double m_IqGain;
    }
}
