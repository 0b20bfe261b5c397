namespace T2Config
{
    // The enums of the model and of its XML classes. The numeric values are the driver codes that
    // T2ParsConverter casts to and from (the DVB-T2 L1 signalling codes where one exists). The
    // files of this program name some values in more than one way; each extra name is an alias of
    // one value. XmlSerializer reads every name and writes the first one declared for a value.

    public enum tBandwidth
    {
        T2_BW_1_7_MHZ = 0,
        T2_BW_5_MHZ = 1,
        T2_BW_6_MHZ = 2,
        T2_BW_7_MHZ = 3,
        T2_BW_8_MHZ = 4,
        T2_BW_10_MHZ = 5,
        BW_8MHZ = T2_BW_8_MHZ,
    }

    public enum tFftMode
    {
        T2_MODE_1K = 0,
        T2_MODE_2K = 1,
        T2_MODE_4K = 2,
        T2_MODE_8K = 3,
        T2_MODE_16K = 4,
        T2_MODE_32K = 5,
        FFT_32K = T2_MODE_32K,
    }

    public enum tGuardItv
    {
        T2_GUARD_1_32 = 0,
        T2_GUARD_1_16 = 1,
        T2_GUARD_1_8 = 2,
        T2_GUARD_1_4 = 3,
        T2_GUARD_1_128 = 4,
        T2_GUARD_19_128 = 5,
        T2_GUARD_19_256 = 6,
        GI_1_128 = T2_GUARD_1_128,
    }

    public enum tL1Modulation
    {
        L1_BPSK = 0,
        L1_QPSK = 1,
        L1_16QAM = 2,
        L1_64QAM = 3,
    }

    /// <summary>
    /// The encoder's names (Tx1, Tx2, Both, Sum) and the converter's names (MisoOff ... MisoSM2)
    /// are the same four MISO modes, driver codes 1 to 4; Both and Sum give two signals per RF
    /// channel. The encoder's names come first: they are the ones the XML carries.
    /// </summary>
    public enum tMiso
    {
        MISO_NONE = 0,
        Tx1 = 1,
        Tx2 = 2,
        Both = 3,
        Sum = 4,
        MisoOff = Tx1,
        MisoOn = Tx2,
        MisoSM1 = Both,
        MisoSM2 = Sum,
        NoMiso = MISO_NONE,
        None = MISO_NONE,
    }

    public enum tPapr
    {
        PAPR_NONE = 0,
        PAPR_ACE_ONLY = 1,
        PAPR_TR_ONLY = 2,
        PAPR_ACE_AND_TR = 3,
    }

    public enum tT2Version
    {
        T2_1V1_1 = 0,
        T2_1V3_1 = 2,
        ETSI_V111 = T2_1V1_1,
        T2Version1 = T2_1V1_1,
        T2_1_3 = T2_1V3_1,
    }

    public enum tT2Profile
    {
        BASE_PROFILE = 0,
        Base = BASE_PROFILE,
        tT2_Base = BASE_PROFILE,
    }

    public enum tFefSignal
    {
        NULL_CELLS = 0,
        FefAllZeroIQ = NULL_CELLS,
    }

    public enum tPlpType
    {
        Common = 0,
        Type1 = 1,
        Type2 = 2,
        eType1 = Type1,
        T2_DATA_PLP_TYPE_2 = Type2,
    }

    public enum tPlpModulation
    {
        QPSK = 0,
        QAM16 = 1,
        QAM64 = 2,
        QAM256 = 3,
        eModQAM16 = QAM16,
        T2_MOD_MODE_QPSK = QPSK,
        T2_MOD_MODE_16QAM = QAM16,
        T2_MOD_MODE_64QAM = QAM64,
        T2_MOD_MODE_256QAM = QAM256,
    }

    public enum tPlpCodeRate
    {
        R_1_2 = 0,
        R_3_5 = 1,
        R_2_3 = 2,
        R_3_4 = 3,
        R_4_5 = 4,
        R_5_6 = 5,
        R_1_3 = 6,
        R_2_5 = 7,
        eCodeRate3_5 = R_3_5,
        PlpCR1_2 = R_1_2,
        PlpCR3_5 = R_3_5,
        PlpCR2_3 = R_2_3,
        PlpCR3_4 = R_3_4,
        PlpCR4_5 = R_4_5,
        PlpCR5_6 = R_5_6,
        PlpCR1_3 = R_1_3,
        PlpCR2_5 = R_2_5,
    }

    public enum tFecType
    {
        Long16k = 0,
        Long64k = 1,
        eFec16k = Long16k,
        FEC16K = Long16k,
        FEC64K = Long64k,
        T2_LONG_FECFRAME = Long64k,
    }

    public enum tIssy
    {
        None = 0,
        Short = 1,
        Long = 2,
        Off = None,
        eIssyOff = None,
        ISSY_OFF = None,
        Shortform = Short,
        LongAndShortForm = Long,
    }

    /// <summary>
    /// The encoder's names (Iq16Bit ... VirtualOutput) and the converter's names (I16Q16Hw ...
    /// IqAuto) name the same seven outputs, group to group: Iq16Bit, Iq32Bit, Iq16BitHexText and
    /// VirtualOutput take I/Q samples from the driver; T2MiTs, DtaOutput and DtaIpOutput do not.
    /// The encoder's names come first; the model's default IqPhaseQuadrature is the plain 16-bit
    /// I/Q file.
    /// </summary>
    public enum tIqFormat
    {
        Iq16Bit = 0,
        Iq32Bit = 1,
        Iq16BitHexText = 2,
        T2MiTs = 3,
        DtaOutput = 4,
        DtaIpOutput = 5,
        VirtualOutput = 6,
        I16Q16Hw = Iq16Bit,
        I14Q14Hw = Iq32Bit,
        I12Q12Hw = Iq16BitHexText,
        I2Q2 = VirtualOutput,
        Iq0dB = T2MiTs,
        IqAuto0dB = DtaOutput,
        IqAuto = DtaIpOutput,
        IqPhaseQuadrature = Iq16Bit,
    }

    public enum tT2Timestamping
    {
        None = 0,
    }

    public enum tIpProtocol
    {
        UdpIp = 0,
    }

    public enum tL1ExtDataType
    {
        Off = 0,
    }

    public enum tPaprTrAlgorithm
    {
        PaprTrV110 = 0,
        PaprTrV131 = 1,
        Standard = PaprTrV110,
    }

    public enum tBiasBalancing
    {
        OFF = 0,
        ON = 1,
        TEST = 2,
        Off = OFF,
    }

    public enum tCmType
    {
        No = 0,
        uqCONSTANT_DELAY = 1,
        uqCONSTANT_DOPPLER = 2,
        uqRAYLEIGH_JAKES = 3,
        uqRAYLEIGH_GAUSSIAN = 4,
    }

    /// <summary>
    /// XmlSerializer refuses an enum without members: the four DVB-T2 payload types.
    /// </summary>
    public enum tPlpPayload
    {
        GFPS = 0,
        GCS = 1,
        GSE = 2,
        TS = 3,
    }
}
