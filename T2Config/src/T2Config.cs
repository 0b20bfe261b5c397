/*
 * Holds the setup values for a modulator configuration as plain, mutable objects: a PLP source
 * model built from two parallel per-chapter arrays, the IQ output and transport settings, the PAPR
 * settings and the transmitter-signature settings. Each class keeps private fields behind get/set
 * properties, compares them field by field in an Equals overload, and copies another instance into
 * itself with op_Assign, which returns this. The output, PAPR and signature classes fill their
 * defaults in SetDefault from the constructor and convert to and from XML-bound parameter objects.
 * Each FromXmlParams calls SetDefault first, so an optional value whose Specified flag is false
 * gets its default rather than a value left from an earlier load. TPlpVvModel has no defaults: its
 * constructor builds it whole and MyClone duplicates it.
 */
namespace T2Config
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A TPlpSource whose chapters are described by the RunLengths and NumRepetitions arrays, plus
    /// scalar stream values and a TS file name and rate. The constructor, MyClone and op_Assign all
    /// clone the arrays, so models built or copied that way never share an array. The RunLengths
    /// and NumRepetitions properties, by contrast, return the stored array itself and store the
    /// caller's array as given.
    /// </summary>
    public class TPlpVvModel : TPlpSource
    {
        /// <summary>
        /// The constructor and op_Assign set this to a private clone. It can become null only
        /// through the RunLengths setter, and a null here makes Equals return false.
        /// </summary>
        private int[] m_RunLengths;
        private int[] m_NumRepetitions;
        private int m_ComSlotItv;
        private int m_NumEitPackets;
        private int m_PlpIdInCommonPlp;
        private string m_TsFile;
        private int m_TsFileRate;
        /// <summary>
        /// Unlike the other fields, this one is read and written through the virtual PlpTsRate
        /// property in the constructor, MyClone, Equals and op_Assign. An override of that property
        /// therefore decides what is stored, copied and compared.
        /// </summary>
        private int m_PlpTsRate;

        /// <summary>
        /// The getter and setter pass the array reference through without cloning, so a caller that
        /// edits the returned array changes this model and any later Equals result.
        /// </summary>
        public int[] RunLengths
        {
            get
            {
                return this.m_RunLengths;
            }
            set
            {
                this.m_RunLengths = value;
            }
        }

        public int[] NumRepetitions
        {
            get
            {
                return this.m_NumRepetitions;
            }
            set
            {
                this.m_NumRepetitions = value;
            }
        }

        public int ComSlotItv
        {
            get
            {
                return this.m_ComSlotItv;
            }
            set
            {
                this.m_ComSlotItv = value;
            }
        }

        public int NumEitPackets
        {
            get
            {
                return this.m_NumEitPackets;
            }
            set
            {
                this.m_NumEitPackets = value;
            }
        }

        public int PlpIdInCommonPlp
        {
            get
            {
                return this.m_PlpIdInCommonPlp;
            }
            set
            {
                this.m_PlpIdInCommonPlp = value;
            }
        }

        public string TsFile
        {
            get
            {
                return this.m_TsFile;
            }
            set
            {
                this.m_TsFile = value;
            }
        }

        public int TsFileRate
        {
            get
            {
                return this.m_TsFileRate;
            }
            set
            {
                this.m_TsFileRate = value;
            }
        }

        /// <summary>
        /// Virtual, and used by every method of this class in place of m_PlpTsRate.
        /// </summary>
        public virtual int PlpTsRate
        {
            get
            {
                return this.m_PlpTsRate;
            }
            set
            {
                this.m_PlpTsRate = value;
            }
        }

        /// <summary>
        /// Both arrays must be non-null: Clone is called on each, and a null argument throws
        /// NullReferenceException before any field is set. Array.Clone makes a shallow copy, which
        /// for int[] is an independent copy of all values. The two arrays are not checked to have
        /// the same length.
        /// </summary>
        public TPlpVvModel(int[] runLengths, int[] numReps, int comSlotItv, int numEit, int plpId, int plprate, string filename, int filerate)
        {
            this.m_RunLengths = (int[]) runLengths.Clone();
            this.m_NumRepetitions = (int[]) numReps.Clone();
            this.m_ComSlotItv = comSlotItv;
            this.m_NumEitPackets = numEit;
            this.m_PlpIdInCommonPlp = plpId;
            // The rate goes through the virtual setter rather than the field. In a derived class
            // an override therefore runs here, before the derived constructor body has run.
            this.PlpTsRate = plprate;
            this.m_TsFile = filename;
            this.m_TsFileRate = filerate;
        }

        /// <summary>
        /// Passes this model's own arrays to the constructor, which clones them, so the copy can be
        /// changed without touching this model. It builds a TPlpVvModel, so a derived class gets a
        /// copy of the base type unless it overrides this method. Null arrays in this model make
        /// the constructor throw.
        /// </summary>
        public virtual TPlpSource MyClone()
        {
            return new TPlpVvModel(this.m_RunLengths, this.m_NumRepetitions, this.m_ComSlotItv, this.m_NumEitPackets, this.m_PlpIdInCommonPlp, this.PlpTsRate, this.m_TsFile, this.m_TsFileRate);
        }

        /// <summary>
        /// Overloads Equals for a TPlpSource argument. The type test uses exact GetType, so an
        /// instance of a subclass of TPlpVvModel never matches, and a null config throws at
        /// GetType. MarshalAs(U1) makes the bool result cross interop as a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Equals(TPlpSource config)
        {
            if (config.GetType() != typeof(TPlpVvModel))
            {
                return false;
            }
            TPlpVvModel vvModel = (TPlpVvModel) config;
            // The run lengths are compared as sequences: chapter i of one model must have the same
            // run length as chapter i of the other, so {3,1,2} does not match {1,2,3}.
            int[] runLengths = this.m_RunLengths;
            int[] otherRunLengths = vvModel.m_RunLengths;
            // A null array on either side gives false, even when both are null. A model whose
            // RunLengths was set to null is therefore not equal even to itself.
            if ((runLengths == null) || (otherRunLengths == null))
            {
                return false;
            }
            // The length test runs first, so the loop never indexes past the shorter array. For
            // example, {4, 2} against {4, 2, 1} returns false here without looking at any element.
            if (runLengths.Length != otherRunLengths.Length)
            {
                return false;
            }
            for (int i = 0; i < runLengths.Length; i++)
            {
                if (runLengths[i] != otherRunLengths[i])
                {
                    return false;
                }
            }
            // The repetition counts are compared by position too, so each chapter keeps its own
            // pairing of run length and repetition count.
            int[] numReps = this.m_NumRepetitions;
            int[] otherNumReps = vvModel.m_NumRepetitions;
            // The same null rule applies as for the run lengths: a null on either side, or on
            // both, returns false.
            if ((numReps == null) || (otherNumReps == null))
            {
                return false;
            }
            if (numReps.Length != otherNumReps.Length)
            {
                return false;
            }
            for (int i = 0; i < numReps.Length; i++)
            {
                if (numReps[i] != otherNumReps[i])
                {
                    return false;
                }
            }
            // The scalar fields are compared only after both arrays match, in declaration order;
            // the first mismatch returns false.
            if (this.m_ComSlotItv != vvModel.m_ComSlotItv)
            {
                return false;
            }
            if (this.m_NumEitPackets != vvModel.m_NumEitPackets)
            {
                return false;
            }
            if (this.m_PlpIdInCommonPlp != vvModel.m_PlpIdInCommonPlp)
            {
                return false;
            }
            // Compared through the virtual property, so an override's value is what counts.
            if (this.PlpTsRate != vvModel.PlpTsRate)
            {
                return false;
            }
            // The C# string != compares contents ordinally and case-sensitively. Two separate
            // strings with the same path text are equal, two null names are equal, and the same
            // name in different letter case is a mismatch.
            if (this.m_TsFile != vvModel.m_TsFile)
            {
                return false;
            }
            return this.m_TsFileRate == vvModel.m_TsFileRate;
        }

        /// <summary>
        /// Copies every field of vvModel into this model and returns this, cloning the arrays so
        /// the two models stay independent afterwards. A null vvModel throws. A null RunLengths in
        /// the source throws before anything changes, while a null NumRepetitions throws after
        /// m_RunLengths has already been replaced.
        /// </summary>
        public TPlpVvModel op_Assign(TPlpVvModel vvModel)
        {
            // Returns before copying when vvModel is this same object, so self-assignment does no
            // cloning.
            if (this == vvModel)
            {
                return this;
            }
            this.m_RunLengths = (int[]) vvModel.m_RunLengths.Clone();
            this.m_NumRepetitions = (int[]) vvModel.m_NumRepetitions.Clone();
            this.m_ComSlotItv = vvModel.m_ComSlotItv;
            this.m_NumEitPackets = vvModel.m_NumEitPackets;
            this.m_PlpIdInCommonPlp = vvModel.m_PlpIdInCommonPlp;
            // Written through the virtual property, as in the constructor.
            this.PlpTsRate = vvModel.PlpTsRate;
            this.m_TsFile = vvModel.m_TsFile;
            this.m_TsFileRate = vvModel.m_TsFileRate;
            return this;
        }
    }

    /// <summary>
    /// Output settings: file base name and append mode, super-frame count, IQ format and gain, the
    /// T2mi PIDs, stream ids, rate, timestamping and related switches, and the output device, RF
    /// and IP transport values. Instances start from SetDefault and are filled from, or written to,
    /// a ModulationParametersIqOutput. T2miTimestamping and OutpIpProtocol have no public setter,
    /// so only SetDefault, FromXmlParams and op_Assign change them.
    /// </summary>
    public class TIqOutput
    {
        private string m_Basename;
        private bool m_AppendFiles;
        private int m_NumSuperFrames;
        private tIqFormat m_IqFormat;
        private double m_Gain;
        private int m_T2miPid;
        private int m_T2miStreamId;
        private int m_T2miPid2;
        private int m_T2miStreamId2;
        private int m_T2miPcrPid;
        private int m_T2miPmtPid;
        private int m_T2miRate;
        private tT2Timestamping m_T2miTimestamping;
        private int m_T2miTimeoffset;
        private bool m_T2miTrefEnable;
        private bool m_T2miEncodeFef;
        /// <summary>
        /// A long, unlike the other output fields. SetDefault puts -1 here, and FromXmlParams
        /// always overwrites it from outp_serial.
        /// </summary>
        private long m_OutpSerial;
        private int m_OutpPort;
        private double m_OutpRfChannel;
        private double m_OutpRfLevel;
        /// <summary>
        /// The values m_OutpIp0 to m_OutpIp3 are kept as separate ints with no range check. Each is
        /// loaded from the XML only when its own Specified flag is set, so a partly specified
        /// address mixes loaded parts with default parts.
        /// </summary>
        private int m_OutpIp0;
        private int m_OutpIp1;
        private int m_OutpIp2;
        private int m_OutpIp3;
        private int m_OutpIpPort;
        private int m_OutpIpTtl;
        private tIpProtocol m_OutpIpProtocol;
        private int m_OutpIpTppIp;
        private int m_OutpIpFecMode;

        public string Basename
        {
            get
            {
                return this.m_Basename;
            }
            set
            {
                this.m_Basename = value;
            }
        }

        /// <summary>
        /// The MarshalAs(U1) attributes make the bool cross interop as a single byte. The other
        /// bool properties in this document carry the same pair of attributes.
        /// </summary>
        public bool AppendFiles
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_AppendFiles;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_AppendFiles = value;
            }
        }

        public int NumSuperFrames
        {
            get
            {
                return this.m_NumSuperFrames;
            }
            set
            {
                this.m_NumSuperFrames = value;
            }
        }

        public tIqFormat IqFormat
        {
            get
            {
                return this.m_IqFormat;
            }
            set
            {
                this.m_IqFormat = value;
            }
        }

        /// <summary>
        /// Computed from m_IqFormat on every read rather than stored. It follows IqFormat changes
        /// at once and needs no place of its own in Equals, op_Assign or the XML mapping.
        /// </summary>
        public bool IsT2miOut
        {
            get
            {
                return this.m_IqFormat == tIqFormat.T2MiTs;
            }
        }

        public double Gain
        {
            get
            {
                return this.m_Gain;
            }
            set
            {
                this.m_Gain = value;
            }
        }

        public int T2miPid
        {
            get
            {
                return this.m_T2miPid;
            }
            set
            {
                this.m_T2miPid = value;
            }
        }

        public int T2miStreamId
        {
            get
            {
                return this.m_T2miStreamId;
            }
            set
            {
                this.m_T2miStreamId = value;
            }
        }

        public int T2miPid2
        {
            get
            {
                return this.m_T2miPid2;
            }
            set
            {
                this.m_T2miPid2 = value;
            }
        }

        public int T2miStreamId2
        {
            get
            {
                return this.m_T2miStreamId2;
            }
            set
            {
                this.m_T2miStreamId2 = value;
            }
        }

        public int T2miPcrPid
        {
            get
            {
                return this.m_T2miPcrPid;
            }
            set
            {
                this.m_T2miPcrPid = value;
            }
        }

        public int T2miPmtPid
        {
            get
            {
                return this.m_T2miPmtPid;
            }
            set
            {
                this.m_T2miPmtPid = value;
            }
        }

        public int T2miRate
        {
            get
            {
                return this.m_T2miRate;
            }
            set
            {
                this.m_T2miRate = value;
            }
        }

        /// <summary>
        /// Read-only from outside. The value comes from SetDefault, from t2mi_timestamping when its
        /// Specified flag is set, or from op_Assign.
        /// </summary>
        public tT2Timestamping T2miTimestamping
        {
            get
            {
                return this.m_T2miTimestamping;
            }
        }

        public int T2miTimeoffset
        {
            get
            {
                return this.m_T2miTimeoffset;
            }
            set
            {
                this.m_T2miTimeoffset = value;
            }
        }

        public bool T2miTrefEnable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_T2miTrefEnable;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_T2miTrefEnable = value;
            }
        }

        public bool T2miEncodeFef
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_T2miEncodeFef;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_T2miEncodeFef = value;
            }
        }

        public long OutpSerial
        {
            get
            {
                return this.m_OutpSerial;
            }
            set
            {
                this.m_OutpSerial = value;
            }
        }

        public int OutpPort
        {
            get
            {
                return this.m_OutpPort;
            }
            set
            {
                this.m_OutpPort = value;
            }
        }

        public double OutpRfChannel
        {
            get
            {
                return this.m_OutpRfChannel;
            }
            set
            {
                this.m_OutpRfChannel = value;
            }
        }

        public double OutpRfLevel
        {
            get
            {
                return this.m_OutpRfLevel;
            }
            set
            {
                this.m_OutpRfLevel = value;
            }
        }

        public int OutpIp0
        {
            get
            {
                return this.m_OutpIp0;
            }
            set
            {
                this.m_OutpIp0 = value;
            }
        }

        public int OutpIp1
        {
            get
            {
                return this.m_OutpIp1;
            }
            set
            {
                this.m_OutpIp1 = value;
            }
        }

        public int OutpIp2
        {
            get
            {
                return this.m_OutpIp2;
            }
            set
            {
                this.m_OutpIp2 = value;
            }
        }

        public int OutpIp3
        {
            get
            {
                return this.m_OutpIp3;
            }
            set
            {
                this.m_OutpIp3 = value;
            }
        }

        public int OutpIpPort
        {
            get
            {
                return this.m_OutpIpPort;
            }
            set
            {
                this.m_OutpIpPort = value;
            }
        }

        public int OutpIpTtl
        {
            get
            {
                return this.m_OutpIpTtl;
            }
            set
            {
                this.m_OutpIpTtl = value;
            }
        }

        /// <summary>
        /// Read-only like T2miTimestamping; only outp_ip_protocol with its Specified flag set,
        /// SetDefault or op_Assign changes it.
        /// </summary>
        public tIpProtocol OutpIpProtocol
        {
            get
            {
                return this.m_OutpIpProtocol;
            }
        }

        public int OutpIpTppIp
        {
            get
            {
                return this.m_OutpIpTppIp;
            }
            set
            {
                this.m_OutpIpTppIp = value;
            }
        }

        public int OutpIpFecMode
        {
            get
            {
                return this.m_OutpIpFecMode;
            }
            set
            {
                this.m_OutpIpFecMode = value;
            }
        }

        /// <summary>
        /// Compares all 29 fields in declaration order and stops at the first difference. Gain,
        /// OutpRfChannel and OutpRfLevel are doubles compared with exact !=, so 5000.0 and
        /// 5000.0000001 differ, and a NaN makes the object unequal even to itself. A null config
        /// throws NullReferenceException on the first field access.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(TIqOutput config)
        {
            // Compared by content and case-sensitively; "" and null are not equal.
            if (this.m_Basename != config.m_Basename)
            {
                return false;
            }
            if (this.m_AppendFiles != config.m_AppendFiles)
            {
                return false;
            }
            if (this.m_NumSuperFrames != config.m_NumSuperFrames)
            {
                return false;
            }
            if (this.m_IqFormat != config.m_IqFormat)
            {
                return false;
            }
            if (this.m_Gain != config.m_Gain)
            {
                return false;
            }
            if (this.m_T2miPid != config.m_T2miPid)
            {
                return false;
            }
            if (this.m_T2miStreamId != config.m_T2miStreamId)
            {
                return false;
            }
            if (this.m_T2miPid2 != config.m_T2miPid2)
            {
                return false;
            }
            if (this.m_T2miStreamId2 != config.m_T2miStreamId2)
            {
                return false;
            }
            if (this.m_T2miPcrPid != config.m_T2miPcrPid)
            {
                return false;
            }
            if (this.m_T2miPmtPid != config.m_T2miPmtPid)
            {
                return false;
            }
            if (this.m_T2miRate != config.m_T2miRate)
            {
                return false;
            }
            if (this.m_T2miTimestamping != config.m_T2miTimestamping)
            {
                return false;
            }
            if (this.m_T2miTimeoffset != config.m_T2miTimeoffset)
            {
                return false;
            }
            if (this.m_T2miTrefEnable != config.m_T2miTrefEnable)
            {
                return false;
            }
            if (this.m_T2miEncodeFef != config.m_T2miEncodeFef)
            {
                return false;
            }
            if (this.m_OutpSerial != config.m_OutpSerial)
            {
                return false;
            }
            if (this.m_OutpPort != config.m_OutpPort)
            {
                return false;
            }
            if (this.m_OutpRfChannel != config.m_OutpRfChannel)
            {
                return false;
            }
            if (this.m_OutpRfLevel != config.m_OutpRfLevel)
            {
                return false;
            }
            if (this.m_OutpIp0 != config.m_OutpIp0)
            {
                return false;
            }
            if (this.m_OutpIp1 != config.m_OutpIp1)
            {
                return false;
            }
            if (this.m_OutpIp2 != config.m_OutpIp2)
            {
                return false;
            }
            if (this.m_OutpIp3 != config.m_OutpIp3)
            {
                return false;
            }
            if (this.m_OutpIpPort != config.m_OutpIpPort)
            {
                return false;
            }
            if (this.m_OutpIpTtl != config.m_OutpIpTtl)
            {
                return false;
            }
            if (this.m_OutpIpProtocol != config.m_OutpIpProtocol)
            {
                return false;
            }
            if (this.m_OutpIpTppIp != config.m_OutpIpTppIp)
            {
                return false;
            }
            return this.m_OutpIpFecMode == config.m_OutpIpFecMode;
        }

        /// <summary>
        /// Starts from SetDefault, so a new instance has an empty, non-null Basename.
        /// </summary>
        public TIqOutput()
        {
            this.SetDefault();
        }

        /// <summary>
        /// Single source of default values, used by the constructor and at the start of
        /// FromXmlParams. In an XML load only the defaults of fields guarded by a Specified flag
        /// survive: AppendFiles, the second T2mi PID, both stream ids, the PCR and PMT PIDs,
        /// timestamping, time offset, the two T2mi switches and all OutpIp values. The rest, such
        /// as Gain 5000.0 and T2miPid 0x1000, are always replaced from the XML.
        /// </summary>
        private void SetDefault()
        {
            this.m_Basename = "";
            this.m_AppendFiles = false;
            this.m_NumSuperFrames = 1;
            this.m_IqFormat = tIqFormat.IqPhaseQuadrature;
            this.m_Gain = 5000.0;
            this.m_T2miPid = 0x1000;
            this.m_T2miStreamId = 0;
            this.m_T2miPid2 = 0x1001;
            this.m_T2miStreamId2 = 0;
            // These -1 values remain after an XML load unless t2mi_pcr_pid or t2mi_pmt_pid is
            // flagged as specified. ToXmlParams writes them out unchanged.
            this.m_T2miPcrPid = -1;
            this.m_T2miPmtPid = -1;
            this.m_T2miRate = 0;
            this.m_T2miTimestamping = tT2Timestamping.None;
            this.m_T2miTimeoffset = 50000;
            this.m_T2miTrefEnable = false;
            this.m_T2miEncodeFef = true;
            this.m_OutpSerial = -1L;
            this.m_OutpPort = -1;
            this.m_OutpRfChannel = 0.0;
            this.m_OutpRfLevel = -27.0;
            this.m_OutpIp0 = 192;
            this.m_OutpIp1 = 168;
            this.m_OutpIp2 = 1;
            this.m_OutpIp3 = 100;
            this.m_OutpIpPort = 1234;
            this.m_OutpIpTtl = 1;
            this.m_OutpIpProtocol = tIpProtocol.UdpIp;
            this.m_OutpIpTppIp = 7;
            this.m_OutpIpFecMode = 0;
        }

        /// <summary>
        /// Copies all 29 fields from iqOut and returns this; when iqOut is this same object it
        /// returns at once. Basename is copied by reference, and since strings cannot change, a
        /// later change to either object's Basename replaces that object's reference instead of
        /// altering shared text. A null iqOut throws on the first field read.
        /// </summary>
        public TIqOutput op_Assign(TIqOutput iqOut)
        {
            if (this == iqOut)
            {
                return this;
            }
            this.m_Basename = iqOut.m_Basename;
            this.m_AppendFiles = iqOut.m_AppendFiles;
            this.m_NumSuperFrames = iqOut.m_NumSuperFrames;
            this.m_IqFormat = iqOut.m_IqFormat;
            this.m_Gain = iqOut.m_Gain;
            this.m_T2miPid = iqOut.m_T2miPid;
            this.m_T2miStreamId = iqOut.m_T2miStreamId;
            this.m_T2miPid2 = iqOut.m_T2miPid2;
            this.m_T2miStreamId2 = iqOut.m_T2miStreamId2;
            this.m_T2miPcrPid = iqOut.m_T2miPcrPid;
            this.m_T2miPmtPid = iqOut.m_T2miPmtPid;
            this.m_T2miRate = iqOut.m_T2miRate;
            this.m_T2miTimestamping = iqOut.m_T2miTimestamping;
            this.m_T2miTimeoffset = iqOut.m_T2miTimeoffset;
            this.m_T2miTrefEnable = iqOut.m_T2miTrefEnable;
            this.m_T2miEncodeFef = iqOut.m_T2miEncodeFef;
            this.m_OutpSerial = iqOut.m_OutpSerial;
            this.m_OutpPort = iqOut.m_OutpPort;
            this.m_OutpRfChannel = iqOut.m_OutpRfChannel;
            this.m_OutpRfLevel = iqOut.m_OutpRfLevel;
            this.m_OutpIp0 = iqOut.m_OutpIp0;
            this.m_OutpIp1 = iqOut.m_OutpIp1;
            this.m_OutpIp2 = iqOut.m_OutpIp2;
            this.m_OutpIp3 = iqOut.m_OutpIp3;
            this.m_OutpIpPort = iqOut.m_OutpIpPort;
            this.m_OutpIpTtl = iqOut.m_OutpIpTtl;
            this.m_OutpIpProtocol = iqOut.m_OutpIpProtocol;
            this.m_OutpIpTppIp = iqOut.m_OutpIpTppIp;
            this.m_OutpIpFecMode = iqOut.m_OutpIpFecMode;
            return this;
        }

        /// <summary>
        /// SetDefault runs first, so nothing from a previous load or from earlier setter calls
        /// survives. Mandatory values are then copied as they are, and each optional one only when
        /// its Specified flag is true, following the System.Xml.Serialization convention for
        /// optional members. A null extIqOut throws at the first read, leaving this object already
        /// reset to defaults.
        /// </summary>
        public void FromXmlParams(ModulationParametersIqOutput extIqOut)
        {
            this.SetDefault();
            // A null basename in the XML leaves the empty string, so Basename is never null after
            // a load.
            this.m_Basename = "";
            if (extIqOut.basename != null)
            {
                this.m_Basename = extIqOut.basename;
            }
            if (extIqOut.append_filesSpecified)
            {
                this.m_AppendFiles = extIqOut.append_files;
            }
            // These nine values have no Specified flag and always overwrite the defaults, with no
            // range checks. For example, a gain of 0 in the XML object is stored as 0 and is not
            // replaced by 5000.0.
            this.m_NumSuperFrames = extIqOut.num_super_frames;
            this.m_IqFormat = extIqOut.iq_format;
            this.m_Gain = extIqOut.gain;
            this.m_T2miPid = extIqOut.t2mi_pid;
            if (extIqOut.t2mi_streamidSpecified)
            {
                this.m_T2miStreamId = extIqOut.t2mi_streamid;
            }
            if (extIqOut.t2mi_pid2Specified)
            {
                this.m_T2miPid2 = extIqOut.t2mi_pid2;
            }
            if (extIqOut.t2mi_streamid2Specified)
            {
                this.m_T2miStreamId2 = extIqOut.t2mi_streamid2;
            }
            this.m_T2miRate = extIqOut.t2mi_rate;
            this.m_OutpSerial = extIqOut.outp_serial;
            this.m_OutpPort = extIqOut.outp_port;
            this.m_OutpRfChannel = extIqOut.outp_rf_channel;
            this.m_OutpRfLevel = extIqOut.outp_rf_level;
            if (extIqOut.outp_ip_ip0Specified)
            {
                this.m_OutpIp0 = extIqOut.outp_ip_ip0;
            }
            if (extIqOut.outp_ip_ip1Specified)
            {
                this.m_OutpIp1 = extIqOut.outp_ip_ip1;
            }
            if (extIqOut.outp_ip_ip2Specified)
            {
                this.m_OutpIp2 = extIqOut.outp_ip_ip2;
            }
            if (extIqOut.outp_ip_ip3Specified)
            {
                this.m_OutpIp3 = extIqOut.outp_ip_ip3;
            }
            if (extIqOut.outp_ip_portSpecified)
            {
                this.m_OutpIpPort = extIqOut.outp_ip_port;
            }
            if (extIqOut.outp_ip_ttlSpecified)
            {
                this.m_OutpIpTtl = extIqOut.outp_ip_ttl;
            }
            // One of only two paths, besides op_Assign, that can set the protocol, because the
            // property has no setter.
            if (extIqOut.outp_ip_protocolSpecified)
            {
                this.m_OutpIpProtocol = extIqOut.outp_ip_protocol;
            }
            if (extIqOut.outp_ip_tppipSpecified)
            {
                this.m_OutpIpTppIp = extIqOut.outp_ip_tppip;
            }
            if (extIqOut.outp_ip_fecmodeSpecified)
            {
                this.m_OutpIpFecMode = extIqOut.outp_ip_fecmode;
            }
            if (extIqOut.t2mi_timestampingSpecified)
            {
                this.m_T2miTimestamping = extIqOut.t2mi_timestamping;
            }
            if (extIqOut.t2mi_timeoffsetSpecified)
            {
                this.m_T2miTimeoffset = extIqOut.t2mi_timeoffset;
            }
            if (extIqOut.t2mi_ext_tref_enableSpecified)
            {
                this.m_T2miTrefEnable = extIqOut.t2mi_ext_tref_enable;
            }
            if (extIqOut.t2mi_encode_fefSpecified)
            {
                this.m_T2miEncodeFef = extIqOut.t2mi_encode_fef;
            }
            if (extIqOut.t2mi_pcr_pidSpecified)
            {
                this.m_T2miPcrPid = extIqOut.t2mi_pcr_pid;
            }
            if (extIqOut.t2mi_pmt_pidSpecified)
            {
                this.m_T2miPmtPid = extIqOut.t2mi_pmt_pid;
            }
        }

        /// <summary>
        /// Builds a new ModulationParametersIqOutput from the current values without validation;
        /// for example, a NumSuperFrames of 0 is written as 0. Every value except basename is
        /// written unconditionally. This method sets none of the Specified flags, so those flags
        /// keep whatever value the new object starts with.
        /// </summary>
        public ModulationParametersIqOutput ToXmlParams()
        {
            ModulationParametersIqOutput output = new ModulationParametersIqOutput();
            // With the default empty Basename, basename is not assigned at all. A null Basename
            // still passes this test and is written as null.
            if (this.m_Basename != "")
            {
                output.basename = this.m_Basename;
            }
            output.append_files = this.m_AppendFiles;
            output.num_super_frames = this.m_NumSuperFrames;
            output.iq_format = this.m_IqFormat;
            output.gain = this.m_Gain;
            output.t2mi_pid = this.m_T2miPid;
            output.t2mi_streamid = this.m_T2miStreamId;
            output.t2mi_pid2 = this.m_T2miPid2;
            output.t2mi_streamid2 = this.m_T2miStreamId2;
            output.t2mi_rate = this.m_T2miRate;
            output.t2mi_timestamping = this.m_T2miTimestamping;
            output.t2mi_timeoffset = this.m_T2miTimeoffset;
            output.t2mi_ext_tref_enable = this.m_T2miTrefEnable;
            output.t2mi_encode_fef = this.m_T2miEncodeFef;
            output.outp_serial = this.m_OutpSerial;
            output.outp_port = this.m_OutpPort;
            output.outp_rf_channel = this.m_OutpRfChannel;
            output.outp_rf_level = this.m_OutpRfLevel;
            output.outp_ip_ip0 = this.m_OutpIp0;
            output.outp_ip_ip1 = this.m_OutpIp1;
            output.outp_ip_ip2 = this.m_OutpIp2;
            output.outp_ip_ip3 = this.m_OutpIp3;
            output.outp_ip_port = this.m_OutpIpPort;
            output.outp_ip_ttl = this.m_OutpIpTtl;
            output.outp_ip_protocol = this.m_OutpIpProtocol;
            output.outp_ip_tppip = this.m_OutpIpTppIp;
            output.outp_ip_fecmode = this.m_OutpIpFecMode;
            output.t2mi_pcr_pid = this.m_T2miPcrPid;
            output.t2mi_pmt_pid = this.m_T2miPmtPid;
            return output;
        }
    }

    /// <summary>
    /// PAPR settings: the Ace values, the Tr values and algorithm, the L1 switches and extension
    /// values, and bias balancing. It follows the same pattern as TIqOutput: defaults from
    /// SetDefault, an exact field-by-field Equals, a copying op_Assign and conversion through a
    /// Papr object. On load, the two clip levels are range-checked.
    /// </summary>
    public class TPaprParams
    {
        private bool m_AceEnable;
        private double m_AceVclip;
        private double m_AceG;
        private double m_AceL;
        private int m_AceInterpFactor;
        private bool m_TrEnable;
        private double m_TrVclip;
        private int m_TrMaxIter;
        private bool m_L1AceEnable;
        private bool m_TrP2Only;
        private double m_L1AceCMax;
        private bool m_L1Scrambling;
        private int m_L1ExtLength;
        private tL1ExtDataType m_L1ExtDataType;
        private tPaprTrAlgorithm m_TrAlgorithm;
        private tBiasBalancing m_BiasBalancing;
        private int m_NumBiasBalancingCells;

        public bool AceEnable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_AceEnable;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_AceEnable = value;
            }
        }

        public double AceVclip
        {
            get
            {
                return this.m_AceVclip;
            }
            set
            {
                this.m_AceVclip = value;
            }
        }

        public double AceG
        {
            get
            {
                return this.m_AceG;
            }
            set
            {
                this.m_AceG = value;
            }
        }

        public double AceL
        {
            get
            {
                return this.m_AceL;
            }
            set
            {
                this.m_AceL = value;
            }
        }

        public int AceInterpFactor
        {
            get
            {
                return this.m_AceInterpFactor;
            }
            set
            {
                this.m_AceInterpFactor = value;
            }
        }

        public bool TrEnable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_TrEnable;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_TrEnable = value;
            }
        }

        public double TrVclip
        {
            get
            {
                return this.m_TrVclip;
            }
            set
            {
                this.m_TrVclip = value;
            }
        }

        public int TrMaxIter
        {
            get
            {
                return this.m_TrMaxIter;
            }
            set
            {
                this.m_TrMaxIter = value;
            }
        }

        public bool L1AceEnable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_L1AceEnable;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_L1AceEnable = value;
            }
        }

        public bool TrP2Only
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_TrP2Only;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_TrP2Only = value;
            }
        }

        public double L1AceCMax
        {
            get
            {
                return this.m_L1AceCMax;
            }
            set
            {
                this.m_L1AceCMax = value;
            }
        }

        public bool L1Scrambling
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_L1Scrambling;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_L1Scrambling = value;
            }
        }

        public int L1ExtLength
        {
            get
            {
                return this.m_L1ExtLength;
            }
            set
            {
                this.m_L1ExtLength = value;
            }
        }

        public tL1ExtDataType L1ExtDataType
        {
            get
            {
                return this.m_L1ExtDataType;
            }
            set
            {
                this.m_L1ExtDataType = value;
            }
        }

        public tPaprTrAlgorithm TrAlgorithm
        {
            get
            {
                return this.m_TrAlgorithm;
            }
            set
            {
                this.m_TrAlgorithm = value;
            }
        }

        public tBiasBalancing BiasBalancing
        {
            get
            {
                return this.m_BiasBalancing;
            }
            set
            {
                this.m_BiasBalancing = value;
            }
        }

        public int NumBiasBalancingCells
        {
            get
            {
                return this.m_NumBiasBalancingCells;
            }
            set
            {
                this.m_NumBiasBalancingCells = value;
            }
        }

        /// <summary>
        /// Compares all 17 fields in declaration order. AceVclip, AceG, AceL, TrVclip and L1AceCMax
        /// are doubles compared exactly, so a NaN in any of them makes the object unequal to
        /// itself. A null config throws.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(TPaprParams config)
        {
            if (this.m_AceEnable != config.m_AceEnable)
            {
                return false;
            }
            if (this.m_AceVclip != config.m_AceVclip)
            {
                return false;
            }
            if (this.m_AceG != config.m_AceG)
            {
                return false;
            }
            if (this.m_AceL != config.m_AceL)
            {
                return false;
            }
            if (this.m_AceInterpFactor != config.m_AceInterpFactor)
            {
                return false;
            }
            if (this.m_TrEnable != config.m_TrEnable)
            {
                return false;
            }
            if (this.m_TrVclip != config.m_TrVclip)
            {
                return false;
            }
            if (this.m_TrMaxIter != config.m_TrMaxIter)
            {
                return false;
            }
            if (this.m_L1AceEnable != config.m_L1AceEnable)
            {
                return false;
            }
            if (this.m_TrP2Only != config.m_TrP2Only)
            {
                return false;
            }
            if (this.m_L1AceCMax != config.m_L1AceCMax)
            {
                return false;
            }
            if (this.m_L1Scrambling != config.m_L1Scrambling)
            {
                return false;
            }
            if (this.m_L1ExtLength != config.m_L1ExtLength)
            {
                return false;
            }
            if (this.m_L1ExtDataType != config.m_L1ExtDataType)
            {
                return false;
            }
            if (this.m_TrAlgorithm != config.m_TrAlgorithm)
            {
                return false;
            }
            if (this.m_BiasBalancing != config.m_BiasBalancing)
            {
                return false;
            }
            return this.m_NumBiasBalancingCells == config.m_NumBiasBalancingCells;
        }

        /// <summary>
        /// Starts from SetDefault, so a fresh instance has ACE, TR and bias balancing all off.
        /// </summary>
        public TPaprParams()
        {
            this.SetDefault();
        }

        /// <summary>
        /// Both clip levels start at 1.0, the same value FromXmlParams falls back to for an
        /// out-of-range clip level.
        /// </summary>
        private void SetDefault()
        {
            this.m_AceEnable = false;
            this.m_AceVclip = 1.0;
            this.m_AceG = 0.0;
            this.m_AceL = 0.7;
            this.m_AceInterpFactor = 4;
            this.m_TrEnable = false;
            this.m_TrVclip = 1.0;
            this.m_TrMaxIter = 1;
            this.m_L1AceEnable = false;
            this.m_TrP2Only = false;
            this.m_L1AceCMax = 0.1;
            this.m_L1Scrambling = false;
            this.m_L1ExtLength = 0;
            this.m_L1ExtDataType = tL1ExtDataType.Off;
            this.m_TrAlgorithm = tPaprTrAlgorithm.Standard;
            this.m_BiasBalancing = tBiasBalancing.Off;
            this.m_NumBiasBalancingCells = 0;
        }

        /// <summary>
        /// Copies all 17 fields, which are all numbers, bools or t-prefixed enumerated values, and
        /// returns this. It returns at once for the same instance and throws on a null papr.
        /// </summary>
        public TPaprParams op_Assign(TPaprParams papr)
        {
            if (this == papr)
            {
                return this;
            }
            this.m_AceEnable = papr.m_AceEnable;
            this.m_AceVclip = papr.m_AceVclip;
            this.m_AceG = papr.m_AceG;
            this.m_AceL = papr.m_AceL;
            this.m_AceInterpFactor = papr.m_AceInterpFactor;
            this.m_TrEnable = papr.m_TrEnable;
            this.m_TrVclip = papr.m_TrVclip;
            this.m_TrMaxIter = papr.m_TrMaxIter;
            this.m_L1AceEnable = papr.m_L1AceEnable;
            this.m_TrP2Only = papr.m_TrP2Only;
            this.m_L1AceCMax = papr.m_L1AceCMax;
            this.m_L1Scrambling = papr.m_L1Scrambling;
            this.m_L1ExtLength = papr.m_L1ExtLength;
            this.m_L1ExtDataType = papr.m_L1ExtDataType;
            this.m_TrAlgorithm = papr.m_TrAlgorithm;
            this.m_BiasBalancing = papr.m_BiasBalancing;
            this.m_NumBiasBalancingCells = papr.m_NumBiasBalancingCells;
            return this;
        }

        /// <summary>
        /// Resets to defaults, then, if papr is non-null, copies the always-present values and the
        /// optional ones whose Specified flag is set. A null papr is allowed and leaves every
        /// default in place, whereas TIqOutput.FromXmlParams throws on null.
        /// </summary>
        public void FromXmlParams(Papr papr)
        {
            this.SetDefault();
            if (papr != null)
            {
                this.m_AceEnable = papr.ace_enable;
                double ace_v_clip = papr.ace_v_clip;
                this.m_AceVclip = ace_v_clip;
                // Values outside 1.0 to 4.32 are replaced by 1.0 rather than pulled to the nearer
                // bound. So 0.5 gives 1.0 and 5.0 also gives 1.0, while 2.5 and 4.32 are kept. A
                // NaN fails both comparisons and is stored unchanged.
                if ((ace_v_clip < 1.0) || (ace_v_clip > 4.32))
                {
                    this.m_AceVclip = 1.0;
                }
                // AceG, AceL, the interpolation factor and, below, the TR iteration count are
                // taken without any range check.
                this.m_AceG = papr.ace_g;
                this.m_AceL = papr.ace_l;
                this.m_AceInterpFactor = papr.ace_interop_factor;
                this.m_TrEnable = papr.tr_enable;
                double tr_v_clip = papr.tr_v_clip;
                this.m_TrVclip = tr_v_clip;
                // Same rule for the TR clip level, checked independently of the ACE one. One level
                // can fall back to 1.0 while the other keeps its loaded value.
                if ((tr_v_clip < 1.0) || (tr_v_clip > 4.32))
                {
                    this.m_TrVclip = 1.0;
                }
                this.m_TrMaxIter = papr.tr_max_iterations;
                // Each optional value below keeps its SetDefault value when its Specified flag is
                // false. For example, an absent tr_algorithm leaves tPaprTrAlgorithm.Standard.
                if (papr.l1_ace_enableSpecified)
                {
                    this.m_L1AceEnable = papr.l1_ace_enable;
                }
                if (papr.tr_p2_onlySpecified)
                {
                    this.m_TrP2Only = papr.tr_p2_only;
                }
                if (papr.l1_ace_cmaxSpecified)
                {
                    this.m_L1AceCMax = papr.l1_ace_cmax;
                }
                if (papr.l1_scramblingSpecified)
                {
                    this.m_L1Scrambling = papr.l1_scrambling;
                }
                if (papr.tr_algorithmSpecified)
                {
                    this.m_TrAlgorithm = papr.tr_algorithm;
                }
                if (papr.bias_balancingSpecified)
                {
                    this.m_BiasBalancing = papr.bias_balancing;
                }
                if (papr.num_bias_balancing_cellsSpecified)
                {
                    this.m_NumBiasBalancingCells = papr.num_bias_balancing_cells;
                }
            }
        }

        /// <summary>
        /// Writes the values into a new Papr without range checks, and sets none of the Specified
        /// flags. A clip level set through the property outside 1.0 to 4.32 is written as is and
        /// only falls back to 1.0 on the next FromXmlParams.
        /// </summary>
        public Papr ToXmlParams()
        {
            Papr xmlPapr = new Papr();
            xmlPapr.ace_enable = this.m_AceEnable;
            xmlPapr.ace_v_clip = this.m_AceVclip;
            xmlPapr.ace_g = this.m_AceG;
            xmlPapr.ace_l = this.m_AceL;
            xmlPapr.ace_interop_factor = this.m_AceInterpFactor;
            xmlPapr.tr_enable = this.m_TrEnable;
            xmlPapr.tr_v_clip = this.m_TrVclip;
            xmlPapr.tr_max_iterations = this.m_TrMaxIter;
            xmlPapr.l1_ace_enable = this.m_L1AceEnable;
            xmlPapr.tr_p2_only = this.m_TrP2Only;
            xmlPapr.l1_ace_cmax = this.m_L1AceCMax;
            xmlPapr.l1_scrambling = this.m_L1Scrambling;
            xmlPapr.tr_algorithm = this.m_TrAlgorithm;
            xmlPapr.bias_balancing = this.m_BiasBalancing;
            xmlPapr.num_bias_balancing_cells = this.m_NumBiasBalancingCells;
            return xmlPapr;
        }
    }

    /// <summary>
    /// Two optional signature groups, Aux (an id with P, Q and R) and Fef (two ids), each with an
    /// enable flag. The flags follow whether the matching sub-object exists in an XML TxSig, and
    /// ToXmlParams writes only the groups that are enabled.
    /// </summary>
    public class TTxSigParams
    {
        /// <summary>
        /// Set to true by FromXmlParams only when the Aux sub-object is present; there is no
        /// separate enable value in the XML.
        /// </summary>
        private bool m_TxSigAuxEnable;
        private int m_TxSigAuxId;
        private int m_TxSigAuxP;
        private int m_TxSigAuxQ;
        private int m_TxSigAuxR;
        private bool m_TxSigFefEnable;
        private int m_TxSigFefId1;
        private int m_TxSigFefId2;

        public bool TxSigAuxEnable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_TxSigAuxEnable;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_TxSigAuxEnable = value;
            }
        }

        public int TxSigAuxId
        {
            get
            {
                return this.m_TxSigAuxId;
            }
            set
            {
                this.m_TxSigAuxId = value;
            }
        }

        public int TxSigAuxP
        {
            get
            {
                return this.m_TxSigAuxP;
            }
            set
            {
                this.m_TxSigAuxP = value;
            }
        }

        public int TxSigAuxQ
        {
            get
            {
                return this.m_TxSigAuxQ;
            }
            set
            {
                this.m_TxSigAuxQ = value;
            }
        }

        public int TxSigAuxR
        {
            get
            {
                return this.m_TxSigAuxR;
            }
            set
            {
                this.m_TxSigAuxR = value;
            }
        }

        public bool TxSigFefEnable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_TxSigFefEnable;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_TxSigFefEnable = value;
            }
        }

        public int TxSigFefId1
        {
            get
            {
                return this.m_TxSigFefId1;
            }
            set
            {
                this.m_TxSigFefId1 = value;
            }
        }

        public int TxSigFefId2
        {
            get
            {
                return this.m_TxSigFefId2;
            }
            set
            {
                this.m_TxSigFefId2 = value;
            }
        }

        /// <summary>
        /// Compares all eight fields, including the values of a disabled group. Two configs with
        /// both groups off but different stored ids are therefore unequal. A null config throws.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(TTxSigParams config)
        {
            if (this.m_TxSigAuxEnable != config.m_TxSigAuxEnable)
            {
                return false;
            }
            if (this.m_TxSigAuxId != config.m_TxSigAuxId)
            {
                return false;
            }
            if (this.m_TxSigAuxP != config.m_TxSigAuxP)
            {
                return false;
            }
            if (this.m_TxSigAuxQ != config.m_TxSigAuxQ)
            {
                return false;
            }
            if (this.m_TxSigAuxR != config.m_TxSigAuxR)
            {
                return false;
            }
            if (this.m_TxSigFefEnable != config.m_TxSigFefEnable)
            {
                return false;
            }
            if (this.m_TxSigFefId1 != config.m_TxSigFefId1)
            {
                return false;
            }
            return this.m_TxSigFefId2 == config.m_TxSigFefId2;
        }

        public TTxSigParams()
        {
            this.SetDefault();
        }

        /// <summary>
        /// Everything off and zero, which is also the state FromXmlParams leaves for any group
        /// missing from the XML.
        /// </summary>
        private void SetDefault()
        {
            this.m_TxSigAuxEnable = false;
            this.m_TxSigAuxId = 0;
            this.m_TxSigAuxP = 0;
            this.m_TxSigAuxQ = 0;
            this.m_TxSigAuxR = 0;
            this.m_TxSigFefEnable = false;
            this.m_TxSigFefId1 = 0;
            this.m_TxSigFefId2 = 0;
        }

        /// <summary>
        /// Copies all eight fields and returns this, skipping the work when txSig is this same
        /// object; a null txSig throws.
        /// </summary>
        public TTxSigParams op_Assign(TTxSigParams txSig)
        {
            if (this == txSig)
            {
                return this;
            }
            this.m_TxSigAuxEnable = txSig.m_TxSigAuxEnable;
            this.m_TxSigAuxId = txSig.m_TxSigAuxId;
            this.m_TxSigAuxP = txSig.m_TxSigAuxP;
            this.m_TxSigAuxQ = txSig.m_TxSigAuxQ;
            this.m_TxSigAuxR = txSig.m_TxSigAuxR;
            this.m_TxSigFefEnable = txSig.m_TxSigFefEnable;
            this.m_TxSigFefId1 = txSig.m_TxSigFefId1;
            this.m_TxSigFefId2 = txSig.m_TxSigFefId2;
            return this;
        }

        /// <summary>
        /// Resets, then enables each group whose sub-object is present and copies its values.
        /// Presence is tested on the _TxSigAux and _TxSigFef fields, while the values are read
        /// through the TxSigAux and TxSigFef properties. A null txSig, or a TxSig with neither
        /// sub-object, leaves both groups disabled with zero values.
        /// </summary>
        public void FromXmlParams(TxSig txSig)
        {
            this.SetDefault();
            if (txSig != null)
            {
                if (txSig._TxSigAux != null)
                {
                    // Presence alone turns the group on, even when all of its ids and parameters
                    // are zero.
                    this.m_TxSigAuxEnable = true;
                    this.m_TxSigAuxId = txSig.TxSigAux.TxId;
                    this.m_TxSigAuxP = txSig.TxSigAux.P;
                    this.m_TxSigAuxQ = txSig.TxSigAux.Q;
                    this.m_TxSigAuxR = txSig.TxSigAux.R;
                }
                if (txSig._TxSigFef != null)
                {
                    this.m_TxSigFefEnable = true;
                    this.m_TxSigFefId1 = txSig.TxSigFef.Id1;
                    this.m_TxSigFefId2 = txSig.TxSigFef.Id2;
                }
            }
        }

        /// <summary>
        /// Returns null when both groups are off, so no TxSig is produced at all; otherwise a new
        /// TxSig receives the values of each enabled group only. The writes go through the TxSigAux
        /// and TxSigFef properties of the new object, so those properties must return an object to
        /// write into.
        /// </summary>
        public TxSig ToXmlParams()
        {
            // For example, with both flags false and TxSigAuxId 5, the result is null. The id is
            // dropped, and loading that null back through FromXmlParams gives 0.
            if (!this.m_TxSigAuxEnable && !this.m_TxSigFefEnable)
            {
                return null;
            }
            TxSig sig = new TxSig();
            if (this.m_TxSigAuxEnable)
            {
                sig.TxSigAux.TxId = this.m_TxSigAuxId;
                sig.TxSigAux.P = this.m_TxSigAuxP;
                sig.TxSigAux.Q = this.m_TxSigAuxQ;
                sig.TxSigAux.R = this.m_TxSigAuxR;
            }
            if (this.m_TxSigFefEnable)
            {
                sig.TxSigFef.Id1 = this.m_TxSigFefId1;
                sig.TxSigFef.Id2 = this.m_TxSigFefId2;
            }
            return sig;
        }
    }
}
