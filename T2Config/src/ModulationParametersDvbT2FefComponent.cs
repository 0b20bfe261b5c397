using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;

namespace T2Config
{
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ModulationParametersDvbT2FefComponent {
		
		private General __General;
		
		private T2Frame __T2Frame;
		
		private Rf __Rf;
		
		private Papr __Papr;
		
		private TxSig __TxSig;
		
		private Fef __Fef;
		
		private Aux __Aux;
		
		private PlpCollection __Plp;
		
		private TestPointCollection __TestPoint;
		
		private int __start_time;
		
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
		public General General {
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
		public T2Frame T2Frame {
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
		public Rf Rf {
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
		public Papr Papr {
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
		public TxSig TxSig {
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
		public Fef Fef {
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
		public Aux Aux {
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
		public PlpCollection Plp {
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
		public TestPointCollection TestPoint {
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
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int start_time {
			get {
				return this.__start_time;
			}
			set {
				this.__start_time = value;
			}
		}
		
		public virtual string Xml {
			get {
				return Serializer.ToXml(this, this.GetType());
			}
		}
		
		public static ModulationParametersDvbT2FefComponent FromXml(string Xml) {
			return ((ModulationParametersDvbT2FefComponent)(Serializer.FromXml(Xml, typeof(ModulationParametersDvbT2FefComponent))));
		}
	}
}
