namespace T2Config
{

    // ------------------------------------------------------------------

    [System.CodeDom.Compiler.GeneratedCode("cxsc", "0.57.0.0")]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Serializable()]
    public class ModulationParameters
    {
        private ModulationParametersDvbT2 __DvbT2;
        private ModulationParametersChannelModellingCollection __ChannelModelling;
        private ModulationParametersIqOutput __IqOutput;
        private string __version;

        [System.Xml.Serialization.XmlElement("DvbT2", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public ModulationParametersDvbT2 _DvbT2
        {
            get { return this.__DvbT2; }
            set { this.__DvbT2 = value; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public ModulationParametersDvbT2 DvbT2
        {
            get
            {
                if (this.__DvbT2 == null)
                {
                    this.__DvbT2 = new ModulationParametersDvbT2();
                }
                return this.__DvbT2;
            }
            set { this.__DvbT2 = value; }
        }

        [System.Xml.Serialization.XmlElement("ChannelModelling", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public ModulationParametersChannelModelling[] _ChannelModelling
        {
            get { return ModulationParametersChannelModellingCollection.ToArray(this.__ChannelModelling); }
            set { this.__ChannelModelling = ModulationParametersChannelModellingCollection.FromArray(value); }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public ModulationParametersChannelModellingCollection ChannelModelling
        {
            get
            {
                if (this.__ChannelModelling == null)
                {
                    this.__ChannelModelling = new ModulationParametersChannelModellingCollection();
                }
                return this.__ChannelModelling;
            }
            set { this.__ChannelModelling = value; }
        }

        [System.Xml.Serialization.XmlElement("IqOutput", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public ModulationParametersIqOutput _IqOutput
        {
            get { return this.__IqOutput; }
            set { this.__IqOutput = value; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public ModulationParametersIqOutput IqOutput
        {
            get
            {
                if (this.__IqOutput == null)
                {
                    this.__IqOutput = new ModulationParametersIqOutput();
                }
                return this.__IqOutput;
            }
            set { this.__IqOutput = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string version
        {
            get { return this.__version; }
            set { this.__version = value; }
        }

        public virtual string Xml
        {
            get { return global::T2Config.Serializer.ToXml(this, this.GetType()); }
        }
        public static ModulationParameters FromXml(string Xml)
        {
            return (ModulationParameters)global::T2Config.Serializer.FromXml(Xml, typeof(ModulationParameters));
        }

        [System.Xml.Serialization.XmlAttribute(Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public virtual string noNamespaceSchemaLocation
        {
            get { return "DVB-T2ParamSchema.xsd"; }
            set {  }
        }
    }

    // ------------------------------------------------------------------

    [System.CodeDom.Compiler.GeneratedCode("cxsc", "0.57.0.0")]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Serializable()]
    public class General
    {
        private tBandwidth __bandwidth;
        private bool __bandwidth_ext;
        private tFftMode __fft_mode;
        private tGuardItv __guard_itv;
        private tL1Modulation __l1_modulation;
        private bool __l1_repetition;
        private int __l1_change_counter;
        private bool __l1_change_counterSpecified;
        private int __pilot;
        private tPapr __papr;
        private tMiso __miso;
        private int __nw_id;
        private int __t2_system_id;
        private int __cell_id;
        private int __l1_ext_len;
        private bool __l1_ext_lenSpecified;
        private tL1ExtDataType __l1_ext_data_type;
        private bool __l1_ext_data_typeSpecified;
        private tT2Version __t2_version;
        private bool __t2_versionSpecified;
        private tT2Profile __t2_profile;
        private bool __t2_profileSpecified;
        private bool __t2_base_lite;
        private bool __t2_base_liteSpecified;

        [System.Xml.Serialization.XmlAttribute()]
        public tBandwidth bandwidth
        {
            get { return this.__bandwidth; }
            set { this.__bandwidth = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public bool bandwidth_ext
        {
            get { return this.__bandwidth_ext; }
            set { this.__bandwidth_ext = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public tFftMode fft_mode
        {
            get { return this.__fft_mode; }
            set { this.__fft_mode = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public tGuardItv guard_itv
        {
            get { return this.__guard_itv; }
            set { this.__guard_itv = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public tL1Modulation l1_modulation
        {
            get { return this.__l1_modulation; }
            set { this.__l1_modulation = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public bool l1_repetition
        {
            get { return this.__l1_repetition; }
            set { this.__l1_repetition = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int l1_change_counter
        {
            get { return this.__l1_change_counter; }
            set { this.__l1_change_counter = value; this.l1_change_counterSpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool l1_change_counterSpecified
        {
            get { return this.__l1_change_counterSpecified; }
            set { this.__l1_change_counterSpecified = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int pilot
        {
            get { return this.__pilot; }
            set { this.__pilot = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public tPapr papr
        {
            get { return this.__papr; }
            set { this.__papr = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public tMiso miso
        {
            get { return this.__miso; }
            set { this.__miso = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int nw_id
        {
            get { return this.__nw_id; }
            set { this.__nw_id = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int t2_system_id
        {
            get { return this.__t2_system_id; }
            set { this.__t2_system_id = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int cell_id
        {
            get { return this.__cell_id; }
            set { this.__cell_id = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int l1_ext_len
        {
            get { return this.__l1_ext_len; }
            set { this.__l1_ext_len = value; this.l1_ext_lenSpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool l1_ext_lenSpecified
        {
            get { return this.__l1_ext_lenSpecified; }
            set { this.__l1_ext_lenSpecified = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public tL1ExtDataType l1_ext_data_type
        {
            get { return this.__l1_ext_data_type; }
            set { this.__l1_ext_data_type = value; this.l1_ext_data_typeSpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool l1_ext_data_typeSpecified
        {
            get { return this.__l1_ext_data_typeSpecified; }
            set { this.__l1_ext_data_typeSpecified = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public tT2Version t2_version
        {
            get { return this.__t2_version; }
            set { this.__t2_version = value; this.t2_versionSpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool t2_versionSpecified
        {
            get { return this.__t2_versionSpecified; }
            set { this.__t2_versionSpecified = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public tT2Profile t2_profile
        {
            get { return this.__t2_profile; }
            set { this.__t2_profile = value; this.t2_profileSpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool t2_profileSpecified
        {
            get { return this.__t2_profileSpecified; }
            set { this.__t2_profileSpecified = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public bool t2_base_lite
        {
            get { return this.__t2_base_lite; }
            set { this.__t2_base_lite = value; this.t2_base_liteSpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool t2_base_liteSpecified
        {
            get { return this.__t2_base_liteSpecified; }
            set { this.__t2_base_liteSpecified = value; }
        }

        public virtual string Xml
        {
            get { return global::T2Config.Serializer.ToXml(this, this.GetType()); }
        }
        public static General FromXml(string Xml)
        {
            return (General)global::T2Config.Serializer.FromXml(Xml, typeof(General));
        }
    }

    // ------------------------------------------------------------------

    [System.CodeDom.Compiler.GeneratedCode("cxsc", "0.57.0.0")]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Serializable()]
    public class T2Frame
    {
        private int __num_t2_frames;
        private int __num_subslices;
        private int __num_data_syms;
        private bool __rbm_validation;
        private bool __rbm_validationSpecified;

        [System.Xml.Serialization.XmlAttribute()]
        public int num_t2_frames
        {
            get { return this.__num_t2_frames; }
            set { this.__num_t2_frames = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int num_subslices
        {
            get { return this.__num_subslices; }
            set { this.__num_subslices = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int num_data_syms
        {
            get { return this.__num_data_syms; }
            set { this.__num_data_syms = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public bool rbm_validation
        {
            get { return this.__rbm_validation; }
            set { this.__rbm_validation = value; this.rbm_validationSpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool rbm_validationSpecified
        {
            get { return this.__rbm_validationSpecified; }
            set { this.__rbm_validationSpecified = value; }
        }

        public virtual string Xml
        {
            get { return global::T2Config.Serializer.ToXml(this, this.GetType()); }
        }
        public static T2Frame FromXml(string Xml)
        {
            return (T2Frame)global::T2Config.Serializer.FromXml(Xml, typeof(T2Frame));
        }
    }

    // ------------------------------------------------------------------

    [System.CodeDom.Compiler.GeneratedCode("cxsc", "0.57.0.0")]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Serializable()]
    public class Rf
    {
        private RfChannelCollection __Channel;
        private int __start_rf_idx;

        [System.Xml.Serialization.XmlElement("Channel", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public RfChannel[] _Channel
        {
            get { return RfChannelCollection.ToArray(this.__Channel); }
            set { this.__Channel = RfChannelCollection.FromArray(value); }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public RfChannelCollection Channel
        {
            get
            {
                if (this.__Channel == null)
                {
                    this.__Channel = new RfChannelCollection();
                }
                return this.__Channel;
            }
            set { this.__Channel = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int start_rf_idx
        {
            get { return this.__start_rf_idx; }
            set { this.__start_rf_idx = value; }
        }

        public virtual string Xml
        {
            get { return global::T2Config.Serializer.ToXml(this, this.GetType()); }
        }
        public static Rf FromXml(string Xml)
        {
            return (Rf)global::T2Config.Serializer.FromXml(Xml, typeof(Rf));
        }
    }

    // ------------------------------------------------------------------

    [System.CodeDom.Compiler.GeneratedCode("cxsc", "0.57.0.0")]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Serializable()]
    public class Papr
    {
        private bool __ace_enable;
        private double __ace_v_clip;
        private double __ace_g;
        private double __ace_l;
        private int __ace_interop_factor;
        private bool __tr_enable;
        private double __tr_v_clip;
        private int __tr_max_iterations;
        private bool __tr_p2_only;
        private bool __tr_p2_onlySpecified;
        private bool __l1_ace_enable;
        private bool __l1_ace_enableSpecified;
        private tPaprTrAlgorithm __tr_algorithm;
        private bool __tr_algorithmSpecified;
        private double __l1_ace_cmax;
        private bool __l1_ace_cmaxSpecified;
        private bool __l1_scrambling;
        private bool __l1_scramblingSpecified;
        private int __num_bias_balancing_cells;
        private bool __num_bias_balancing_cellsSpecified;
        private tBiasBalancing __bias_balancing;
        private bool __bias_balancingSpecified;

        [System.Xml.Serialization.XmlAttribute()]
        public bool ace_enable
        {
            get { return this.__ace_enable; }
            set { this.__ace_enable = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public double ace_v_clip
        {
            get { return this.__ace_v_clip; }
            set { this.__ace_v_clip = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public double ace_g
        {
            get { return this.__ace_g; }
            set { this.__ace_g = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public double ace_l
        {
            get { return this.__ace_l; }
            set { this.__ace_l = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int ace_interop_factor
        {
            get { return this.__ace_interop_factor; }
            set { this.__ace_interop_factor = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public bool tr_enable
        {
            get { return this.__tr_enable; }
            set { this.__tr_enable = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public double tr_v_clip
        {
            get { return this.__tr_v_clip; }
            set { this.__tr_v_clip = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int tr_max_iterations
        {
            get { return this.__tr_max_iterations; }
            set { this.__tr_max_iterations = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public bool tr_p2_only
        {
            get { return this.__tr_p2_only; }
            set { this.__tr_p2_only = value; this.tr_p2_onlySpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool tr_p2_onlySpecified
        {
            get { return this.__tr_p2_onlySpecified; }
            set { this.__tr_p2_onlySpecified = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public bool l1_ace_enable
        {
            get { return this.__l1_ace_enable; }
            set { this.__l1_ace_enable = value; this.l1_ace_enableSpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool l1_ace_enableSpecified
        {
            get { return this.__l1_ace_enableSpecified; }
            set { this.__l1_ace_enableSpecified = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public tPaprTrAlgorithm tr_algorithm
        {
            get { return this.__tr_algorithm; }
            set { this.__tr_algorithm = value; this.tr_algorithmSpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool tr_algorithmSpecified
        {
            get { return this.__tr_algorithmSpecified; }
            set { this.__tr_algorithmSpecified = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public double l1_ace_cmax
        {
            get { return this.__l1_ace_cmax; }
            set { this.__l1_ace_cmax = value; this.l1_ace_cmaxSpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool l1_ace_cmaxSpecified
        {
            get { return this.__l1_ace_cmaxSpecified; }
            set { this.__l1_ace_cmaxSpecified = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public bool l1_scrambling
        {
            get { return this.__l1_scrambling; }
            set { this.__l1_scrambling = value; this.l1_scramblingSpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool l1_scramblingSpecified
        {
            get { return this.__l1_scramblingSpecified; }
            set { this.__l1_scramblingSpecified = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int num_bias_balancing_cells
        {
            get { return this.__num_bias_balancing_cells; }
            set { this.__num_bias_balancing_cells = value; this.num_bias_balancing_cellsSpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool num_bias_balancing_cellsSpecified
        {
            get { return this.__num_bias_balancing_cellsSpecified; }
            set { this.__num_bias_balancing_cellsSpecified = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public tBiasBalancing bias_balancing
        {
            get { return this.__bias_balancing; }
            set { this.__bias_balancing = value; this.bias_balancingSpecified = true; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public bool bias_balancingSpecified
        {
            get { return this.__bias_balancingSpecified; }
            set { this.__bias_balancingSpecified = value; }
        }

        public virtual string Xml
        {
            get { return global::T2Config.Serializer.ToXml(this, this.GetType()); }
        }
        public static Papr FromXml(string Xml)
        {
            return (Papr)global::T2Config.Serializer.FromXml(Xml, typeof(Papr));
        }
    }

    // ------------------------------------------------------------------

    [System.CodeDom.Compiler.GeneratedCode("cxsc", "0.57.0.0")]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Serializable()]
    public class TxSig
    {
        private TxSigTxSigAux __TxSigAux;
        private TxSigTxSigFef __TxSigFef;

        [System.Xml.Serialization.XmlElement("TxSigAux", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public TxSigTxSigAux _TxSigAux
        {
            get { return this.__TxSigAux; }
            set { this.__TxSigAux = value; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public TxSigTxSigAux TxSigAux
        {
            get
            {
                if (this.__TxSigAux == null)
                {
                    this.__TxSigAux = new TxSigTxSigAux();
                }
                return this.__TxSigAux;
            }
            set { this.__TxSigAux = value; }
        }

        [System.Xml.Serialization.XmlElement("TxSigFef", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public TxSigTxSigFef _TxSigFef
        {
            get { return this.__TxSigFef; }
            set { this.__TxSigFef = value; }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public TxSigTxSigFef TxSigFef
        {
            get
            {
                if (this.__TxSigFef == null)
                {
                    this.__TxSigFef = new TxSigTxSigFef();
                }
                return this.__TxSigFef;
            }
            set { this.__TxSigFef = value; }
        }

        public virtual string Xml
        {
            get { return global::T2Config.Serializer.ToXml(this, this.GetType()); }
        }
        public static TxSig FromXml(string Xml)
        {
            return (TxSig)global::T2Config.Serializer.FromXml(Xml, typeof(TxSig));
        }
    }

    // ------------------------------------------------------------------

    [System.CodeDom.Compiler.GeneratedCode("cxsc", "0.57.0.0")]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Serializable()]
    public class Fef
    {
        private bool __enable;
        private int __type;
        private int __s1;
        private int __s2;
        private tFefSignal __signal;
        private int __length;
        private int __interval;

        [System.Xml.Serialization.XmlAttribute()]
        public bool enable
        {
            get { return this.__enable; }
            set { this.__enable = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int type
        {
            get { return this.__type; }
            set { this.__type = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int s1
        {
            get { return this.__s1; }
            set { this.__s1 = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int s2
        {
            get { return this.__s2; }
            set { this.__s2 = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public tFefSignal signal
        {
            get { return this.__signal; }
            set { this.__signal = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int length
        {
            get { return this.__length; }
            set { this.__length = value; }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int interval
        {
            get { return this.__interval; }
            set { this.__interval = value; }
        }

        public virtual string Xml
        {
            get { return global::T2Config.Serializer.ToXml(this, this.GetType()); }
        }
        public static Fef FromXml(string Xml)
        {
            return (Fef)global::T2Config.Serializer.FromXml(Xml, typeof(Fef));
        }
    }

    // ------------------------------------------------------------------

    [System.CodeDom.Compiler.GeneratedCode("cxsc", "0.57.0.0")]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Serializable()]
    public class Aux
    {
        private int __num_streams;

        [System.Xml.Serialization.XmlAttribute()]
        public int num_streams
        {
            get { return this.__num_streams; }
            set { this.__num_streams = value; }
        }

        public virtual string Xml
        {
            get { return global::T2Config.Serializer.ToXml(this, this.GetType()); }
        }
        public static Aux FromXml(string Xml)
        {
            return (Aux)global::T2Config.Serializer.FromXml(Xml, typeof(Aux));
        }
    }

    // ------------------------------------------------------------------

    [System.CodeDom.Compiler.GeneratedCode("cxsc", "0.57.0.0")]
    [System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Serializable()]
    public class TestPoint
    {
        private int __test_point;

        [System.Xml.Serialization.XmlAttribute()]
        public int test_point
        {
            get { return this.__test_point; }
            set { this.__test_point = value; }
        }

        public virtual string Xml
        {
            get { return global::T2Config.Serializer.ToXml(this, this.GetType()); }
        }
        public static TestPoint FromXml(string Xml)
        {
            return (TestPoint)global::T2Config.Serializer.FromXml(Xml, typeof(TestPoint));
        }
    }
}
