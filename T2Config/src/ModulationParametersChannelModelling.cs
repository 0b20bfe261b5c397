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
	public class ModulationParametersChannelModelling {
		
		private ModulationParametersChannelModellingNoise __Noise;
		
		private ModulationParametersChannelModellingTxmitPathCollection __TxmitPath;
		
		private bool __enable;
		
		private bool __paths_enable;
		
		[System.Xml.Serialization.XmlElementAttribute("Noise", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public ModulationParametersChannelModellingNoise _Noise {
			get {
				return this.__Noise;
			}
			set {
				this.__Noise = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public ModulationParametersChannelModellingNoise Noise {
			get {
				if ((this.__Noise == null)) {
					this.__Noise = new ModulationParametersChannelModellingNoise();
				}
				return this.__Noise;
			}
			set {
				this.__Noise = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("TxmitPath", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public ModulationParametersChannelModellingTxmitPath[] _TxmitPath {
			get {
				return ModulationParametersChannelModellingTxmitPathCollection.ToArray(this.__TxmitPath);
			}
			set {
				this.__TxmitPath = ModulationParametersChannelModellingTxmitPathCollection.FromArray(value);
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public ModulationParametersChannelModellingTxmitPathCollection TxmitPath {
			get {
				if ((this.__TxmitPath == null)) {
					this.__TxmitPath = new ModulationParametersChannelModellingTxmitPathCollection();
				}
				return this.__TxmitPath;
			}
			set {
				this.__TxmitPath = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool enable {
			get {
				return this.__enable;
			}
			set {
				this.__enable = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool paths_enable {
			get {
				return this.__paths_enable;
			}
			set {
				this.__paths_enable = value;
			}
		}
		
		public virtual string Xml {
			get {
				return Serializer.ToXml(this, this.GetType());
			}
		}
		
		public static ModulationParametersChannelModelling FromXml(string Xml) {
			return ((ModulationParametersChannelModelling)(Serializer.FromXml(Xml, typeof(ModulationParametersChannelModelling))));
		}
	}
	
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ModulationParametersChannelModellingNoise {
		
		private double __snr_db;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double snr_db {
			get {
				return this.__snr_db;
			}
			set {
				this.__snr_db = value;
			}
		}
		
		public virtual string Xml {
			get {
				return Serializer.ToXml(this, this.GetType());
			}
		}
		
		public static ModulationParametersChannelModellingNoise FromXml(string Xml) {
			return ((ModulationParametersChannelModellingNoise)(Serializer.FromXml(Xml, typeof(ModulationParametersChannelModellingNoise))));
		}
	}
	
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("cxsc", "0.57.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ModulationParametersChannelModellingTxmitPath {
		
		private tCmType __type;
		
		private double __atten_db;
		
		private double __delay_us;
		
		private double __phase_deg;
		
		private double __speed_kmph;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public tCmType type {
			get {
				return this.__type;
			}
			set {
				this.__type = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double atten_db {
			get {
				return this.__atten_db;
			}
			set {
				this.__atten_db = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double delay_us {
			get {
				return this.__delay_us;
			}
			set {
				this.__delay_us = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double phase_deg {
			get {
				return this.__phase_deg;
			}
			set {
				this.__phase_deg = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double speed_kmph {
			get {
				return this.__speed_kmph;
			}
			set {
				this.__speed_kmph = value;
			}
		}
		
		public virtual string Xml {
			get {
				return Serializer.ToXml(this, this.GetType());
			}
		}
		
		public static ModulationParametersChannelModellingTxmitPath FromXml(string Xml) {
			return ((ModulationParametersChannelModellingTxmitPath)(Serializer.FromXml(Xml, typeof(ModulationParametersChannelModellingTxmitPath))));
		}
	}
}
