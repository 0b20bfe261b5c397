using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace T2Config
{
	/// <summary>
	/// The top-level configuration: an optional main DVB-T2 signal, up to two optional channel
	/// models, and the IQ output settings.
	/// </summary>
	public class TModParams
	{
		private T2Config.TDvbT2Params m_dvbT2Params;

		private T2Config.TChanModParams m_chanModParams0;

		private T2Config.TChanModParams m_chanModParams1;

		private T2Config.TIqOutput m_iqOutput;

		public T2Config.TDvbT2Params DvbT2Params
		{
			get { return this.m_dvbT2Params; }
			set { this.m_dvbT2Params = value; }
		}

		public T2Config.TChanModParams ChanModParams0
		{
			get { return this.m_chanModParams0; }
			set { this.m_chanModParams0 = value; }
		}

		public T2Config.TChanModParams ChanModParams1
		{
			get { return this.m_chanModParams1; }
			set { this.m_chanModParams1 = value; }
		}

		public T2Config.TIqOutput IqOutput
		{
			get { return this.m_iqOutput; }
			set { this.m_iqOutput = value; }
		}

		/// <summary>
		/// Each optional part is cleared to null, then deep-copied into a new object only if the
		/// source has one. IQ output is always copied, so the source's IQ output must not be null.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public T2Config.TModParams op_Assign(T2Config.TModParams @params)
		{
			if (this == @params) {
				return this;
			}
			m_dvbT2Params = null;
			if (@params.m_dvbT2Params != null) {
				T2Config.TDvbT2Params tDvbT2Params = new T2Config.TDvbT2Params();
				m_dvbT2Params = tDvbT2Params;
				tDvbT2Params.op_Assign(@params.m_dvbT2Params);
			}
			m_chanModParams0 = null;
			if (@params.m_chanModParams0 != null) {
				T2Config.TChanModParams tChanModParams = new T2Config.TChanModParams();
				m_chanModParams0 = tChanModParams;
				tChanModParams.op_Assign(@params.m_chanModParams0);
			}
			m_chanModParams1 = null;
			if (@params.m_chanModParams1 != null) {
				T2Config.TChanModParams tChanModParams2 = new T2Config.TChanModParams();
				m_chanModParams1 = tChanModParams2;
				tChanModParams2.op_Assign(@params.m_chanModParams1);
			}
			T2Config.TIqOutput tIqOutput = new T2Config.TIqOutput();
			m_iqOutput = tIqOutput;
			tIqOutput.op_Assign(@params.m_iqOutput);
			return this;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool Equals(T2Config.TModParams config)
		{
			// Two parts are equal when both are null, both are the same object, or both are set
			// and compare equal; one null and one set counts as unequal.
			T2Config.TDvbT2Params tDvbT2Params = m_dvbT2Params;
			T2Config.TDvbT2Params tDvbT2Params2 = config.m_dvbT2Params;
			if (tDvbT2Params != tDvbT2Params2) {
				if (tDvbT2Params == null) {
					return false;
				}
				if (tDvbT2Params2 == null) {
					return false;
				}
				T2Config.TDvbT2Params other = tDvbT2Params2;
				if (!tDvbT2Params.Equals(other)) {
					return false;
				}
			}
			T2Config.TChanModParams tChanModParams = m_chanModParams0;
			T2Config.TChanModParams tChanModParams2 = config.m_chanModParams0;
			if (tChanModParams != tChanModParams2) {
				if (tChanModParams == null) {
					return false;
				}
				if (tChanModParams2 == null) {
					return false;
				}
				T2Config.TChanModParams other2 = tChanModParams2;
				if (!tChanModParams.Equals(other2)) {
					return false;
				}
			}
			T2Config.TChanModParams tChanModParams3 = m_chanModParams1;
			T2Config.TChanModParams tChanModParams4 = config.m_chanModParams1;
			if (tChanModParams3 != tChanModParams4) {
				if (tChanModParams3 == null) {
					return false;
				}
				if (tChanModParams4 == null) {
					return false;
				}
				T2Config.TChanModParams other3 = tChanModParams4;
				if (!tChanModParams3.Equals(other3)) {
					return false;
				}
			}
			T2Config.TIqOutput tIqOutput = config.m_iqOutput;
			return m_iqOutput.Equals(tIqOutput);
		}

		/// <summary>
		/// The signal and both channel models start as null meaning "not configured"; the IQ output
		/// always exists.
		/// </summary>
		public TModParams()
		{
			m_dvbT2Params = null;
			m_chanModParams0 = null;
			m_chanModParams1 = null;
			m_iqOutput = new T2Config.TIqOutput();
		}

		/// <summary>
		/// Only the first two ChannelModelling entries are loaded and any further ones are ignored.
		/// A missing entry leaves its slot null.
		/// </summary>
		public void FromXmlParams(T2Config.ModulationParameters extParams)
		{
			m_dvbT2Params = null;
			if (extParams._DvbT2 != null) {
				T2Config.TDvbT2Params tDvbT2Params = new T2Config.TDvbT2Params();
				m_dvbT2Params = tDvbT2Params;
				tDvbT2Params.FromXmlParams(extParams.DvbT2);
			}
			m_chanModParams0 = null;
			m_chanModParams1 = null;
			if (extParams.ChannelModelling.Count >= 1) {
				T2Config.TChanModParams tChanModParams = new T2Config.TChanModParams();
				m_chanModParams0 = tChanModParams;
				tChanModParams.FromXmlParams(extParams.ChannelModelling[0]);
			}
			if (extParams.ChannelModelling.Count >= 2) {
				T2Config.TChanModParams tChanModParams2 = new T2Config.TChanModParams();
				m_chanModParams1 = tChanModParams2;
				tChanModParams2.FromXmlParams(extParams.ChannelModelling[1]);
			}
			T2Config.TIqOutput tIqOutput = new T2Config.TIqOutput();
			m_iqOutput = tIqOutput;
			tIqOutput.FromXmlParams(extParams.IqOutput);
		}

		/// <summary>
		/// Only the parts that are set are written, so an empty channel-model slot leaves no
		/// ChannelModelling entry behind.
		/// </summary>
		public T2Config.ModulationParameters ToXmlParams()
		{
			T2Config.ModulationParameters modulationParameters = new T2Config.ModulationParameters();
			if (m_dvbT2Params != null) {
				T2Config.TDvbT2Params tDvbT2Params = m_dvbT2Params;
				modulationParameters.DvbT2 = tDvbT2Params.ToXmlParams();
			}
			if (m_chanModParams0 != null) {
				T2Config.TChanModParams tChanModParams = m_chanModParams0;
				T2Config.ModulationParametersChannelModelling item = tChanModParams.ToXmlParams();
				modulationParameters.ChannelModelling.Add(item);
			}
			if (m_chanModParams1 != null) {
				T2Config.TChanModParams tChanModParams2 = m_chanModParams1;
				T2Config.ModulationParametersChannelModelling item2 = tChanModParams2.ToXmlParams();
				modulationParameters.ChannelModelling.Add(item2);
			}
			T2Config.TIqOutput tIqOutput = m_iqOutput;
			modulationParameters.IqOutput = tIqOutput.ToXmlParams();
			return modulationParameters;
		}
	}
}
