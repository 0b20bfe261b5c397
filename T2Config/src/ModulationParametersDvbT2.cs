namespace T2Config {
    using System.Xml.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Plp {
        
        private PlpSource __Source;
        
        private PlpOtherPlpInBandCollection __OtherPlpInBand;
        
        private int __format;
        
        private int __plp_id;
        
        private int __group_id;
        
        private tPlpType __type;
        
        private bool __mute;
        
        private bool __muteSpecified;
        
        private tPlpModulation __modulation;
        
        private tPlpCodeRate __code_rate;
        
        private tFecType __fec_type;
        
        private int __frame_interval;
        
        private int __time_il_length;
        
        private int __time_il_type;
        
        private int __first_frame_idx;
        
        private bool __hem;
        
        private tIssy __issy;
        
        private int __issy_bufs;
        
        private int __issy_t_design;
        
        private bool __null_packet_deletion;
        
        private bool __rotation;
        
        private bool __in_band_signalling;
        
        private bool __ff_flag;
        
        private int __first_rf_idx;
        
        private int __num_blocks;
        
        private tPlpPayload __payload_type;
        
        private bool __payload_typeSpecified;
        
        private bool __in_band_b_flag;
        
        private bool __in_band_b_flagSpecified;
        
        private int __compensating_delay;
        
        private bool __compensating_delaySpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("Source", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public PlpSource _Source {
            get {
                return this.__Source;
            }
            set {
                this.__Source = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public T2Config.PlpSource Source {
            get {
                if ((this.__Source == null)) {
                    this.__Source = new PlpSource();
                }
                return this.__Source;
            }
            set {
                this.__Source = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OtherPlpInBand", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public PlpOtherPlpInBand[] _OtherPlpInBand {
            get {
                return PlpOtherPlpInBandCollection.ToArray(this.__OtherPlpInBand);
            }
            set {
                this.__OtherPlpInBand = PlpOtherPlpInBandCollection.FromArray(value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public T2Config.PlpOtherPlpInBandCollection OtherPlpInBand {
            get {
                if ((this.__OtherPlpInBand == null)) {
                    this.__OtherPlpInBand = new PlpOtherPlpInBandCollection();
                }
                return this.__OtherPlpInBand;
            }
            set {
                this.__OtherPlpInBand = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int format {
            get {
                return this.__format;
            }
            set {
                this.__format = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int plp_id {
            get {
                return this.__plp_id;
            }
            set {
                this.__plp_id = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int group_id {
            get {
                return this.__group_id;
            }
            set {
                this.__group_id = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public T2Config.tPlpType type {
            get {
                return this.__type;
            }
            set {
                this.__type = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool mute {
            get {
                return this.__mute;
            }
            set {
                this.__mute = value;
                this.muteSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool muteSpecified {
            get {
                return this.__muteSpecified;
            }
            set {
                this.__muteSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public T2Config.tPlpModulation modulation {
            get {
                return this.__modulation;
            }
            set {
                this.__modulation = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public T2Config.tPlpCodeRate code_rate {
            get {
                return this.__code_rate;
            }
            set {
                this.__code_rate = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public T2Config.tFecType fec_type {
            get {
                return this.__fec_type;
            }
            set {
                this.__fec_type = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int frame_interval {
            get {
                return this.__frame_interval;
            }
            set {
                this.__frame_interval = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int time_il_length {
            get {
                return this.__time_il_length;
            }
            set {
                this.__time_il_length = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int time_il_type {
            get {
                return this.__time_il_type;
            }
            set {
                this.__time_il_type = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int first_frame_idx {
            get {
                return this.__first_frame_idx;
            }
            set {
                this.__first_frame_idx = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool hem {
            get {
                return this.__hem;
            }
            set {
                this.__hem = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public T2Config.tIssy issy {
            get {
                return this.__issy;
            }
            set {
                this.__issy = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int issy_bufs {
            get {
                return this.__issy_bufs;
            }
            set {
                this.__issy_bufs = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int issy_t_design {
            get {
                return this.__issy_t_design;
            }
            set {
                this.__issy_t_design = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool null_packet_deletion {
            get {
                return this.__null_packet_deletion;
            }
            set {
                this.__null_packet_deletion = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool rotation {
            get {
                return this.__rotation;
            }
            set {
                this.__rotation = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool in_band_signalling {
            get {
                return this.__in_band_signalling;
            }
            set {
                this.__in_band_signalling = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ff_flag {
            get {
                return this.__ff_flag;
            }
            set {
                this.__ff_flag = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int first_rf_idx {
            get {
                return this.__first_rf_idx;
            }
            set {
                this.__first_rf_idx = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int num_blocks {
            get {
                return this.__num_blocks;
            }
            set {
                this.__num_blocks = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public T2Config.tPlpPayload payload_type {
            get {
                return this.__payload_type;
            }
            set {
                this.__payload_type = value;
                this.payload_typeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool payload_typeSpecified {
            get {
                return this.__payload_typeSpecified;
            }
            set {
                this.__payload_typeSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool in_band_b_flag {
            get {
                return this.__in_band_b_flag;
            }
            set {
                this.__in_band_b_flag = value;
                this.in_band_b_flagSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool in_band_b_flagSpecified {
            get {
                return this.__in_band_b_flagSpecified;
            }
            set {
                this.__in_band_b_flagSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int compensating_delay {
            get {
                return this.__compensating_delay;
            }
            set {
                this.__compensating_delay = value;
                this.compensating_delaySpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool compensating_delaySpecified {
            get {
                return this.__compensating_delaySpecified;
            }
            set {
                this.__compensating_delaySpecified = value;
            }
        }
        
        public virtual string Xml {
            get {
                return Serializer.ToXml(this, this.GetType());
            }
        }
        
        public static T2Config.Plp FromXml(string Xml) {
            return ((T2Config.Plp)(Serializer.FromXml(Xml, typeof(T2Config.Plp))));
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ModulationParametersDvbT2 {
        
        private General __General;
        
        private T2Frame __T2Frame;
        
        private Rf __Rf;
        
        private Papr __Papr;
        
        private TxSig __TxSig;
        
        private Fef __Fef;
        
        private Aux __Aux;
        
        private PlpCollection __Plp;
        
        private TestPointCollection __TestPoint;
        
        private ModulationParametersDvbT2FefComponentCollection __FefComponent;
        
        [System.Xml.Serialization.XmlElementAttribute("General", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public General _General {
            get {
                return this.__General;
            }
            set {
                this.__General = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public T2Config.General General {
            get {
                if ((this.__General == null)) {
                    this.__General = new General();
                }
                return this.__General;
            }
            set {
                this.__General = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("T2Frame", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public T2Frame _T2Frame {
            get {
                return this.__T2Frame;
            }
            set {
                this.__T2Frame = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public T2Config.T2Frame T2Frame {
            get {
                if ((this.__T2Frame == null)) {
                    this.__T2Frame = new T2Frame();
                }
                return this.__T2Frame;
            }
            set {
                this.__T2Frame = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Rf", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public Rf _Rf {
            get {
                return this.__Rf;
            }
            set {
                this.__Rf = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public T2Config.Rf Rf {
            get {
                if ((this.__Rf == null)) {
                    this.__Rf = new Rf();
                }
                return this.__Rf;
            }
            set {
                this.__Rf = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Papr", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public Papr _Papr {
            get {
                return this.__Papr;
            }
            set {
                this.__Papr = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public T2Config.Papr Papr {
            get {
                if ((this.__Papr == null)) {
                    this.__Papr = new Papr();
                }
                return this.__Papr;
            }
            set {
                this.__Papr = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TxSig", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public TxSig _TxSig {
            get {
                return this.__TxSig;
            }
            set {
                this.__TxSig = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public T2Config.TxSig TxSig {
            get {
                if ((this.__TxSig == null)) {
                    this.__TxSig = new TxSig();
                }
                return this.__TxSig;
            }
            set {
                this.__TxSig = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Fef", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public Fef _Fef {
            get {
                return this.__Fef;
            }
            set {
                this.__Fef = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public T2Config.Fef Fef {
            get {
                if ((this.__Fef == null)) {
                    this.__Fef = new Fef();
                }
                return this.__Fef;
            }
            set {
                this.__Fef = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Aux", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public Aux _Aux {
            get {
                return this.__Aux;
            }
            set {
                this.__Aux = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public T2Config.Aux Aux {
            get {
                if ((this.__Aux == null)) {
                    this.__Aux = new Aux();
                }
                return this.__Aux;
            }
            set {
                this.__Aux = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Plp", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public Plp[] _Plp {
            get {
                return PlpCollection.ToArray(this.__Plp);
            }
            set {
                this.__Plp = PlpCollection.FromArray(value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public T2Config.PlpCollection Plp {
            get {
                if ((this.__Plp == null)) {
                    this.__Plp = new PlpCollection();
                }
                return this.__Plp;
            }
            set {
                this.__Plp = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TestPoint", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public TestPoint[] _TestPoint {
            get {
                return TestPointCollection.ToArray(this.__TestPoint);
            }
            set {
                this.__TestPoint = TestPointCollection.FromArray(value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public T2Config.TestPointCollection TestPoint {
            get {
                if ((this.__TestPoint == null)) {
                    this.__TestPoint = new TestPointCollection();
                }
                return this.__TestPoint;
            }
            set {
                this.__TestPoint = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FefComponent", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public ModulationParametersDvbT2FefComponent[] _FefComponent {
            get {
                return ModulationParametersDvbT2FefComponentCollection.ToArray(this.__FefComponent);
            }
            set {
                this.__FefComponent = ModulationParametersDvbT2FefComponentCollection.FromArray(value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public T2Config.ModulationParametersDvbT2FefComponentCollection FefComponent {
            get {
                if ((this.__FefComponent == null)) {
                    this.__FefComponent = new ModulationParametersDvbT2FefComponentCollection();
                }
                return this.__FefComponent;
            }
            set {
                this.__FefComponent = value;
            }
        }
        
        public virtual string Xml {
            get {
                return Serializer.ToXml(this, this.GetType());
            }
        }
        
        public static T2Config.ModulationParametersDvbT2 FromXml(string Xml) {
            return ((T2Config.ModulationParametersDvbT2)(Serializer.FromXml(Xml, typeof(T2Config.ModulationParametersDvbT2))));
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class RfChannel {
        
        private int __freq;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int freq {
            get {
                return this.__freq;
            }
            set {
                this.__freq = value;
            }
        }
        
        public virtual string Xml {
            get {
                return Serializer.ToXml(this, this.GetType());
            }
        }
        
        public static T2Config.RfChannel FromXml(string Xml) {
            return ((T2Config.RfChannel)(Serializer.FromXml(Xml, typeof(T2Config.RfChannel))));
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class TxSigTxSigAux {
        
        private int __TxId;
        
        private int __P;
        
        private int __Q;
        
        private int __R;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TxId {
            get {
                return this.__TxId;
            }
            set {
                this.__TxId = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int P {
            get {
                return this.__P;
            }
            set {
                this.__P = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Q {
            get {
                return this.__Q;
            }
            set {
                this.__Q = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int R {
            get {
                return this.__R;
            }
            set {
                this.__R = value;
            }
        }
        
        public virtual string Xml {
            get {
                return Serializer.ToXml(this, this.GetType());
            }
        }
        
        public static T2Config.TxSigTxSigAux FromXml(string Xml) {
            return ((T2Config.TxSigTxSigAux)(Serializer.FromXml(Xml, typeof(T2Config.TxSigTxSigAux))));
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class TxSigTxSigFef {
        
        private int __Id1;
        
        private int __Id2;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Id1 {
            get {
                return this.__Id1;
            }
            set {
                this.__Id1 = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Id2 {
            get {
                return this.__Id2;
            }
            set {
                this.__Id2 = value;
            }
        }
        
        public virtual string Xml {
            get {
                return Serializer.ToXml(this, this.GetType());
            }
        }
        
        public static T2Config.TxSigTxSigFef FromXml(string Xml) {
            return ((T2Config.TxSigTxSigFef)(Serializer.FromXml(Xml, typeof(T2Config.TxSigTxSigFef))));
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PlpSource {
        
        private object __Item;
        
        private int __ts_rate;
        
        [System.Xml.Serialization.XmlElementAttribute("PsTsFile", typeof(PlpSourcePsTsFile), Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.Xml.Serialization.XmlElementAttribute("TsFile", typeof(PlpSourceTsFile), Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.Xml.Serialization.XmlElementAttribute("VvModel", typeof(PlpSourceVvModel), Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.Xml.Serialization.XmlElementAttribute("Prbs", typeof(PlpSourcePrbs), Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public object Item {
            get {
                return this.__Item;
            }
            set {
                this.__Item = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ts_rate {
            get {
                return this.__ts_rate;
            }
            set {
                this.__ts_rate = value;
            }
        }
        
        public virtual string Xml {
            get {
                return Serializer.ToXml(this, this.GetType());
            }
        }
        
        public static T2Config.PlpSource FromXml(string Xml) {
            return ((T2Config.PlpSource)(Serializer.FromXml(Xml, typeof(T2Config.PlpSource))));
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PlpSourcePrbs {
        
        private int __pid;
        
        private int __p;
        
        private int __q;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int pid {
            get {
                return this.__pid;
            }
            set {
                this.__pid = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int p {
            get {
                return this.__p;
            }
            set {
                this.__p = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int q {
            get {
                return this.__q;
            }
            set {
                this.__q = value;
            }
        }
        
        public virtual string Xml {
            get {
                return Serializer.ToXml(this, this.GetType());
            }
        }
        
        public static T2Config.PlpSourcePrbs FromXml(string Xml) {
            return ((T2Config.PlpSourcePrbs)(Serializer.FromXml(Xml, typeof(T2Config.PlpSourcePrbs))));
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PlpSourcePsTsFile {
        
        private string __in_file;
        
        private int __file_rate;
        
        private bool __file_rateSpecified;
        
        private int __svc_id;
        
        private int __new_ts_id;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string in_file {
            get {
                return this.__in_file;
            }
            set {
                this.__in_file = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int file_rate {
            get {
                return this.__file_rate;
            }
            set {
                this.__file_rate = value;
                this.file_rateSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool file_rateSpecified {
            get {
                return this.__file_rateSpecified;
            }
            set {
                this.__file_rateSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int svc_id {
            get {
                return this.__svc_id;
            }
            set {
                this.__svc_id = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int new_ts_id {
            get {
                return this.__new_ts_id;
            }
            set {
                this.__new_ts_id = value;
            }
        }
        
        public virtual string Xml {
            get {
                return Serializer.ToXml(this, this.GetType());
            }
        }
        
        public static T2Config.PlpSourcePsTsFile FromXml(string Xml) {
            return ((T2Config.PlpSourcePsTsFile)(Serializer.FromXml(Xml, typeof(T2Config.PlpSourcePsTsFile))));
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PlpSourceTsFile {
        
        private string __in_file;
        
        private int __file_rate;
        
        private bool __file_rateSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string in_file {
            get {
                return this.__in_file;
            }
            set {
                this.__in_file = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int file_rate {
            get {
                return this.__file_rate;
            }
            set {
                this.__file_rate = value;
                this.file_rateSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool file_rateSpecified {
            get {
                return this.__file_rateSpecified;
            }
            set {
                this.__file_rateSpecified = value;
            }
        }
        
        public virtual string Xml {
            get {
                return Serializer.ToXml(this, this.GetType());
            }
        }
        
        public static T2Config.PlpSourceTsFile FromXml(string Xml) {
            return ((T2Config.PlpSourceTsFile)(Serializer.FromXml(Xml, typeof(T2Config.PlpSourceTsFile))));
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PlpSourceVvModel {
        
        private PlpSourceVvModelChapterCollection __Chapter;
        
        private int __common_slot_itv;
        
        private int __n_eit;
        
        private int __plp_id_in_common_plp;
        
        private string __in_file;
        
        private int __file_rate;
        
        private bool __file_rateSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("Chapter", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public PlpSourceVvModelChapter[] _Chapter {
            get {
                return PlpSourceVvModelChapterCollection.ToArray(this.__Chapter);
            }
            set {
                this.__Chapter = PlpSourceVvModelChapterCollection.FromArray(value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public T2Config.PlpSourceVvModelChapterCollection Chapter {
            get {
                if ((this.__Chapter == null)) {
                    this.__Chapter = new PlpSourceVvModelChapterCollection();
                }
                return this.__Chapter;
            }
            set {
                this.__Chapter = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int common_slot_itv {
            get {
                return this.__common_slot_itv;
            }
            set {
                this.__common_slot_itv = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int n_eit {
            get {
                return this.__n_eit;
            }
            set {
                this.__n_eit = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int plp_id_in_common_plp {
            get {
                return this.__plp_id_in_common_plp;
            }
            set {
                this.__plp_id_in_common_plp = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string in_file {
            get {
                return this.__in_file;
            }
            set {
                this.__in_file = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int file_rate {
            get {
                return this.__file_rate;
            }
            set {
                this.__file_rate = value;
                this.file_rateSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool file_rateSpecified {
            get {
                return this.__file_rateSpecified;
            }
            set {
                this.__file_rateSpecified = value;
            }
        }
        
        public virtual string Xml {
            get {
                return Serializer.ToXml(this, this.GetType());
            }
        }
        
        public static T2Config.PlpSourceVvModel FromXml(string Xml) {
            return ((T2Config.PlpSourceVvModel)(Serializer.FromXml(Xml, typeof(T2Config.PlpSourceVvModel))));
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PlpSourceVvModelChapter {
        
        private int __run_length;
        
        private int __num_repetitions;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int run_length {
            get {
                return this.__run_length;
            }
            set {
                this.__run_length = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int num_repetitions {
            get {
                return this.__num_repetitions;
            }
            set {
                this.__num_repetitions = value;
            }
        }
        
        public virtual string Xml {
            get {
                return Serializer.ToXml(this, this.GetType());
            }
        }
        
        public static T2Config.PlpSourceVvModelChapter FromXml(string Xml) {
            return ((T2Config.PlpSourceVvModelChapter)(Serializer.FromXml(Xml, typeof(T2Config.PlpSourceVvModelChapter))));
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PlpOtherPlpInBand {
        
        private int __plp_id;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int plp_id {
            get {
                return this.__plp_id;
            }
            set {
                this.__plp_id = value;
            }
        }
        
        public virtual string Xml {
            get {
                return Serializer.ToXml(this, this.GetType());
            }
        }
        
        public static T2Config.PlpOtherPlpInBand FromXml(string Xml) {
            return ((T2Config.PlpOtherPlpInBand)(Serializer.FromXml(Xml, typeof(T2Config.PlpOtherPlpInBand))));
        }
    }
}
