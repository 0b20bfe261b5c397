/*
 * Holds the full modulation setup: optional DVB-T2 parameters, up to two channel-modelling
 * entries, and an IQ output object that construction, copying and reading always create. Null
 * marks an absent optional part, and copying, comparing and both XML directions keep that
 * distinction. Each part converts itself, so this class only decides which parts exist and where
 * they go.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace T2Config
{
	public class TModParams
	{
		private T2Config.TDvbT2Params m_dvbT2Params;

		/// <summary>
		/// First channel-modelling entry; null when the XML had none.
		/// </summary>
		private T2Config.TChanModParams m_chanModParams0;

		/// <summary>
		/// Second channel-modelling entry; null when the XML had fewer than two.
		/// </summary>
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

		[System.Runtime.CompilerServices.SpecialName]
		public T2Config.TModParams op_Assign(T2Config.TModParams @params)
		{
			if (this == @params) {
				return this;
			}
			m_dvbT2Params = null;
			if (@params.m_dvbT2Params != null) {
				m_dvbT2Params = new T2Config.TDvbT2Params();
				m_dvbT2Params.op_Assign(@params.m_dvbT2Params);
			}
			m_chanModParams0 = null;
			if (@params.m_chanModParams0 != null) {
				m_chanModParams0 = new T2Config.TChanModParams();
				m_chanModParams0.op_Assign(@params.m_chanModParams0);
			}
			m_chanModParams1 = null;
			if (@params.m_chanModParams1 != null) {
				m_chanModParams1 = new T2Config.TChanModParams();
				m_chanModParams1.op_Assign(@params.m_chanModParams1);
			}
			m_iqOutput = new T2Config.TIqOutput();
			m_iqOutput.op_Assign(@params.m_iqOutput);
			return this;
		}

		/// <summary>
		/// For each optional part, equal references, including both null, count as a match. If only
		/// one side is null the objects differ; otherwise the part's own Equals decides. Example:
		/// both DvbT2 parts null passes, while null against a loaded one returns false.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool Equals(T2Config.TModParams config)
		{
			if (m_dvbT2Params != config.m_dvbT2Params) {
				if (m_dvbT2Params == null) {
					return false;
				}
				if (config.m_dvbT2Params == null) {
					return false;
				}
				if (!m_dvbT2Params.Equals(config.m_dvbT2Params)) {
					return false;
				}
			}
			if (m_chanModParams0 != config.m_chanModParams0) {
				if (m_chanModParams0 == null) {
					return false;
				}
				if (config.m_chanModParams0 == null) {
					return false;
				}
				if (!m_chanModParams0.Equals(config.m_chanModParams0)) {
					return false;
				}
			}
			if (m_chanModParams1 != config.m_chanModParams1) {
				if (m_chanModParams1 == null) {
					return false;
				}
				if (config.m_chanModParams1 == null) {
					return false;
				}
				if (!m_chanModParams1.Equals(config.m_chanModParams1)) {
					return false;
				}
			}
			return m_iqOutput.Equals(config.m_iqOutput);
		}

		public TModParams()
		{
			m_dvbT2Params = null;
			m_chanModParams0 = null;
			m_chanModParams1 = null;
			m_iqOutput = new T2Config.TIqOutput();
		}

		/// <summary>
		/// Replaces every part from the XML. DvbT2 is loaded only when present. The first two
		/// ChannelModelling entries fill the two slots in order, and any further entries are
		/// ignored. Example: with one entry, slot 0 is filled and slot 1 stays null.
		/// </summary>
		public void FromXmlParams(T2Config.ModulationParameters extParams)
		{
			m_dvbT2Params = null;
			if (extParams._DvbT2 != null) {
				m_dvbT2Params = new T2Config.TDvbT2Params();
				m_dvbT2Params.FromXmlParams(extParams.DvbT2);
			}
			m_chanModParams0 = null;
			m_chanModParams1 = null;
			if (extParams.ChannelModelling.Count >= 1) {
				m_chanModParams0 = new T2Config.TChanModParams();
				m_chanModParams0.FromXmlParams(extParams.ChannelModelling[0]);
			}
			if (extParams.ChannelModelling.Count >= 2) {
				m_chanModParams1 = new T2Config.TChanModParams();
				m_chanModParams1.FromXmlParams(extParams.ChannelModelling[1]);
			}
			m_iqOutput = new T2Config.TIqOutput();
			m_iqOutput.FromXmlParams(extParams.IqOutput);
		}

		/// <summary>
		/// Adds only the non-null parts. Channel-modelling entries are appended, so if only the
		/// second slot is set, it is written as the first entry and reads back into slot 0.
		/// </summary>
		public T2Config.ModulationParameters ToXmlParams()
		{
			T2Config.ModulationParameters modulationParameters = new T2Config.ModulationParameters();
			if (m_dvbT2Params != null) {
				modulationParameters.DvbT2 = m_dvbT2Params.ToXmlParams();
			}
			if (m_chanModParams0 != null) {
				modulationParameters.ChannelModelling.Add(m_chanModParams0.ToXmlParams());
			}
			if (m_chanModParams1 != null) {
				modulationParameters.ChannelModelling.Add(m_chanModParams1.ToXmlParams());
			}
			modulationParameters.IqOutput = m_iqOutput.ToXmlParams();
			return modulationParameters;
		}
	}
}
