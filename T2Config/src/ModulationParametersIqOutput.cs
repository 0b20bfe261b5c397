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
	public class ModulationParametersIqOutput {
		
		private tIqFormat __iq_format;
		
		private double __gain;
		
		private int __num_super_frames;
		
		private string __basename;
		
		private bool __append_files;
		
		private bool __append_filesSpecified;
		
		private int __t2mi_pid;
		
		private int __t2mi_streamid;
		
		private bool __t2mi_streamidSpecified;
		
		private int __t2mi_pid2;
		
		private bool __t2mi_pid2Specified;
		
		private int __t2mi_streamid2;
		
		private bool __t2mi_streamid2Specified;
		
		private int __t2mi_pcr_pid;
		
		private bool __t2mi_pcr_pidSpecified;
		
		private int __t2mi_pmt_pid;
		
		private bool __t2mi_pmt_pidSpecified;
		
		private int __t2mi_rate;
		
		private tT2Timestamping __t2mi_timestamping;
		
		private bool __t2mi_timestampingSpecified;
		
		private int __t2mi_timeoffset;
		
		private bool __t2mi_timeoffsetSpecified;
		
		private bool __t2mi_ext_tref_enable;
		
		private bool __t2mi_ext_tref_enableSpecified;
		
		private bool __t2mi_encode_fef;
		
		private bool __t2mi_encode_fefSpecified;
		
		private long __outp_serial;
		
		private bool __outp_serialSpecified;
		
		private int __outp_port;
		
		private bool __outp_portSpecified;
		
		private double __outp_rf_channel;
		
		private bool __outp_rf_channelSpecified;
		
		private double __outp_rf_level;
		
		private bool __outp_rf_levelSpecified;
		
		private int __outp_ip_ip0;
		
		private bool __outp_ip_ip0Specified;
		
		private int __outp_ip_ip1;
		
		private bool __outp_ip_ip1Specified;
		
		private int __outp_ip_ip2;
		
		private bool __outp_ip_ip2Specified;
		
		private int __outp_ip_ip3;
		
		private bool __outp_ip_ip3Specified;
		
		private int __outp_ip_port;
		
		private bool __outp_ip_portSpecified;
		
		private int __outp_ip_ttl;
		
		private bool __outp_ip_ttlSpecified;
		
		private int __outp_ip_tppip;
		
		private bool __outp_ip_tppipSpecified;
		
		private int __outp_ip_fecmode;
		
		private bool __outp_ip_fecmodeSpecified;
		
		private tIpProtocol __outp_ip_protocol;
		
		private bool __outp_ip_protocolSpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public tIqFormat iq_format {
			get {
				return this.__iq_format;
			}
			set {
				this.__iq_format = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double gain {
			get {
				return this.__gain;
			}
			set {
				this.__gain = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int num_super_frames {
			get {
				return this.__num_super_frames;
			}
			set {
				this.__num_super_frames = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string basename {
			get {
				return this.__basename;
			}
			set {
				this.__basename = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool append_files {
			get {
				return this.__append_files;
			}
			set {
				this.__append_files = value;
				this.append_filesSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool append_filesSpecified {
			get {
				return this.__append_filesSpecified;
			}
			set {
				this.__append_filesSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int t2mi_pid {
			get {
				return this.__t2mi_pid;
			}
			set {
				this.__t2mi_pid = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int t2mi_streamid {
			get {
				return this.__t2mi_streamid;
			}
			set {
				this.__t2mi_streamid = value;
				this.t2mi_streamidSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool t2mi_streamidSpecified {
			get {
				return this.__t2mi_streamidSpecified;
			}
			set {
				this.__t2mi_streamidSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int t2mi_pid2 {
			get {
				return this.__t2mi_pid2;
			}
			set {
				this.__t2mi_pid2 = value;
				this.t2mi_pid2Specified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool t2mi_pid2Specified {
			get {
				return this.__t2mi_pid2Specified;
			}
			set {
				this.__t2mi_pid2Specified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int t2mi_streamid2 {
			get {
				return this.__t2mi_streamid2;
			}
			set {
				this.__t2mi_streamid2 = value;
				this.t2mi_streamid2Specified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool t2mi_streamid2Specified {
			get {
				return this.__t2mi_streamid2Specified;
			}
			set {
				this.__t2mi_streamid2Specified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int t2mi_pcr_pid {
			get {
				return this.__t2mi_pcr_pid;
			}
			set {
				this.__t2mi_pcr_pid = value;
				this.t2mi_pcr_pidSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool t2mi_pcr_pidSpecified {
			get {
				return this.__t2mi_pcr_pidSpecified;
			}
			set {
				this.__t2mi_pcr_pidSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int t2mi_pmt_pid {
			get {
				return this.__t2mi_pmt_pid;
			}
			set {
				this.__t2mi_pmt_pid = value;
				this.t2mi_pmt_pidSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool t2mi_pmt_pidSpecified {
			get {
				return this.__t2mi_pmt_pidSpecified;
			}
			set {
				this.__t2mi_pmt_pidSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int t2mi_rate {
			get {
				return this.__t2mi_rate;
			}
			set {
				this.__t2mi_rate = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public tT2Timestamping t2mi_timestamping {
			get {
				return this.__t2mi_timestamping;
			}
			set {
				this.__t2mi_timestamping = value;
				this.t2mi_timestampingSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool t2mi_timestampingSpecified {
			get {
				return this.__t2mi_timestampingSpecified;
			}
			set {
				this.__t2mi_timestampingSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int t2mi_timeoffset {
			get {
				return this.__t2mi_timeoffset;
			}
			set {
				this.__t2mi_timeoffset = value;
				this.t2mi_timeoffsetSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool t2mi_timeoffsetSpecified {
			get {
				return this.__t2mi_timeoffsetSpecified;
			}
			set {
				this.__t2mi_timeoffsetSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool t2mi_ext_tref_enable {
			get {
				return this.__t2mi_ext_tref_enable;
			}
			set {
				this.__t2mi_ext_tref_enable = value;
				this.t2mi_ext_tref_enableSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool t2mi_ext_tref_enableSpecified {
			get {
				return this.__t2mi_ext_tref_enableSpecified;
			}
			set {
				this.__t2mi_ext_tref_enableSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool t2mi_encode_fef {
			get {
				return this.__t2mi_encode_fef;
			}
			set {
				this.__t2mi_encode_fef = value;
				this.t2mi_encode_fefSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool t2mi_encode_fefSpecified {
			get {
				return this.__t2mi_encode_fefSpecified;
			}
			set {
				this.__t2mi_encode_fefSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public long outp_serial {
			get {
				return this.__outp_serial;
			}
			set {
				this.__outp_serial = value;
				this.outp_serialSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool outp_serialSpecified {
			get {
				return this.__outp_serialSpecified;
			}
			set {
				this.__outp_serialSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int outp_port {
			get {
				return this.__outp_port;
			}
			set {
				this.__outp_port = value;
				this.outp_portSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool outp_portSpecified {
			get {
				return this.__outp_portSpecified;
			}
			set {
				this.__outp_portSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double outp_rf_channel {
			get {
				return this.__outp_rf_channel;
			}
			set {
				this.__outp_rf_channel = value;
				this.outp_rf_channelSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool outp_rf_channelSpecified {
			get {
				return this.__outp_rf_channelSpecified;
			}
			set {
				this.__outp_rf_channelSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double outp_rf_level {
			get {
				return this.__outp_rf_level;
			}
			set {
				this.__outp_rf_level = value;
				this.outp_rf_levelSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool outp_rf_levelSpecified {
			get {
				return this.__outp_rf_levelSpecified;
			}
			set {
				this.__outp_rf_levelSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int outp_ip_ip0 {
			get {
				return this.__outp_ip_ip0;
			}
			set {
				this.__outp_ip_ip0 = value;
				this.outp_ip_ip0Specified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool outp_ip_ip0Specified {
			get {
				return this.__outp_ip_ip0Specified;
			}
			set {
				this.__outp_ip_ip0Specified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int outp_ip_ip1 {
			get {
				return this.__outp_ip_ip1;
			}
			set {
				this.__outp_ip_ip1 = value;
				this.outp_ip_ip1Specified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool outp_ip_ip1Specified {
			get {
				return this.__outp_ip_ip1Specified;
			}
			set {
				this.__outp_ip_ip1Specified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int outp_ip_ip2 {
			get {
				return this.__outp_ip_ip2;
			}
			set {
				this.__outp_ip_ip2 = value;
				this.outp_ip_ip2Specified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool outp_ip_ip2Specified {
			get {
				return this.__outp_ip_ip2Specified;
			}
			set {
				this.__outp_ip_ip2Specified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int outp_ip_ip3 {
			get {
				return this.__outp_ip_ip3;
			}
			set {
				this.__outp_ip_ip3 = value;
				this.outp_ip_ip3Specified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool outp_ip_ip3Specified {
			get {
				return this.__outp_ip_ip3Specified;
			}
			set {
				this.__outp_ip_ip3Specified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int outp_ip_port {
			get {
				return this.__outp_ip_port;
			}
			set {
				this.__outp_ip_port = value;
				this.outp_ip_portSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool outp_ip_portSpecified {
			get {
				return this.__outp_ip_portSpecified;
			}
			set {
				this.__outp_ip_portSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int outp_ip_ttl {
			get {
				return this.__outp_ip_ttl;
			}
			set {
				this.__outp_ip_ttl = value;
				this.outp_ip_ttlSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool outp_ip_ttlSpecified {
			get {
				return this.__outp_ip_ttlSpecified;
			}
			set {
				this.__outp_ip_ttlSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int outp_ip_tppip {
			get {
				return this.__outp_ip_tppip;
			}
			set {
				this.__outp_ip_tppip = value;
				this.outp_ip_tppipSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool outp_ip_tppipSpecified {
			get {
				return this.__outp_ip_tppipSpecified;
			}
			set {
				this.__outp_ip_tppipSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int outp_ip_fecmode {
			get {
				return this.__outp_ip_fecmode;
			}
			set {
				this.__outp_ip_fecmode = value;
				this.outp_ip_fecmodeSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool outp_ip_fecmodeSpecified {
			get {
				return this.__outp_ip_fecmodeSpecified;
			}
			set {
				this.__outp_ip_fecmodeSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public tIpProtocol outp_ip_protocol {
			get {
				return this.__outp_ip_protocol;
			}
			set {
				this.__outp_ip_protocol = value;
				this.outp_ip_protocolSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool outp_ip_protocolSpecified {
			get {
				return this.__outp_ip_protocolSpecified;
			}
			set {
				this.__outp_ip_protocolSpecified = value;
			}
		}
		
		public virtual string Xml {
			get {
				return Serializer.ToXml(this, this.GetType());
			}
		}
		
		public static ModulationParametersIqOutput FromXml(string Xml) {
			return ((ModulationParametersIqOutput)(Serializer.FromXml(Xml, typeof(ModulationParametersIqOutput))));
		}
	}
}
