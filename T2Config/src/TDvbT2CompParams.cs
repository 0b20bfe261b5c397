/*
 * Holds the settings for one DVB-T2 modulation component and moves them between the XML-bound
 * classes and this object model. FromXmlParams first resets everything with SetDefault. Each
 * private section reader then overwrites fields from one XML section, so optional XML values that
 * are absent keep their defaults. ToXmlParams and ToXmlFefComponent run the public section writers
 * in the same order to build a new XML object. op_Assign deep-copies the settings, and Equals
 * compares every field, including nested objects and lists in order.
 */
using System;
using System.Xml.Serialization;

namespace T2Config
{
	public class TDvbT2CompParams
	{
		private tBandwidth m_bandwidth;

		private bool m_bandwidthExt;

		private int m_cellId;

		private tFftMode m_fftMode;

		private tGuardItv m_guardItv;

		private tL1Modulation m_l1Modulation;

		private bool m_l1Repetition;

		private int m_l1ChangeCounter;

		private tMiso m_miso;

		private int m_nwId;

		private int m_t2SystemId;

		private tPapr m_papr;

		private int m_pilot;

		private tT2Version m_t2Version;

		private bool m_t2BaseLite;

		private tT2Profile m_t2Profile;

		private int m_numDataSyms;

		private int m_numSubslices;

		private int m_numT2Frames;

		private bool m_rbmValidation;

		/// <summary>
		/// Sized exactly to the number of test points; SetDefault and the XML reader both leave a
		/// zero-length array when there are none.
		/// </summary>
		private int[] m_testPoints;

		/// <summary>
		/// Written only to FEF component XML; the top-level DvbT2 reader fixes it at 0.
		/// </summary>
		private int m_componentStartTime;

		private int m_numRfChans;

		private int m_startRfIdx;

		/// <summary>
		/// SetDefault allocates 7 slots, and only the first m_numRfChans entries count. The XML
		/// reader and op_Assign write into this existing array rather than replacing it.
		/// </summary>
		private int[] m_rfChanFreqs;

		private bool m_fefEnable;

		private int m_fefInterval;

		private int m_fefLength;

		private int m_fefS1;

		private int m_fefS2;

		private tFefSignal m_fefSignal;

		private int m_fefType;

		private int m_auxNumStreams;

		private TPaprParams m_paprConfig;

		private TTxSigParams m_txSigConfig;

		/// <summary>
		/// ArrayList of TT2PlpParams in XML order; Equals and PlpsToXmlParams both depend on that
		/// order.
		/// </summary>
		private System.Collections.ArrayList m_plpConfigs;

		public tBandwidth Bandwidth
		{
			get { return m_bandwidth; }
			set { m_bandwidth = value; }
		}

		public bool BandwidthExt
		{
			get { return m_bandwidthExt; }
			set { m_bandwidthExt = value; }
		}

		public tFftMode FftMode
		{
			get { return m_fftMode; }
			set { m_fftMode = value; }
		}

		public tGuardItv GuardItv
		{
			get { return m_guardItv; }
			set { m_guardItv = value; }
		}

		public tL1Modulation L1Modulation
		{
			get { return m_l1Modulation; }
			set { m_l1Modulation = value; }
		}

		public bool L1Repetition
		{
			get { return m_l1Repetition; }
			set { m_l1Repetition = value; }
		}

		public int L1ChangeCounter
		{
			get { return m_l1ChangeCounter; }
			set { m_l1ChangeCounter = value; }
		}

		public int Pilot
		{
			get { return m_pilot; }
			set { m_pilot = value; }
		}

		public tPapr Papr
		{
			get { return m_papr; }
			set { m_papr = value; }
		}

		public tMiso Miso
		{
			get { return m_miso; }
			set { m_miso = value; }
		}

		public int NwId
		{
			get { return m_nwId; }
			set { m_nwId = value; }
		}

		public int T2SystemId
		{
			get { return m_t2SystemId; }
			set { m_t2SystemId = value; }
		}

		public int CellId
		{
			get { return m_cellId; }
			set { m_cellId = value; }
		}

		public tT2Version T2Version
		{
			get { return m_t2Version; }
			set { m_t2Version = value; }
		}

		public bool T2BaseLite
		{
			get { return m_t2BaseLite; }
			set { m_t2BaseLite = value; }
		}

		public tT2Profile T2Profile
		{
			get { return m_t2Profile; }
			set { m_t2Profile = value; }
		}

		public int NumT2Frames
		{
			get { return m_numT2Frames; }
			set { m_numT2Frames = value; }
		}

		public int NumSubslices
		{
			get { return m_numSubslices; }
			set { m_numSubslices = value; }
		}

		public int NumDataSyms
		{
			get { return m_numDataSyms; }
			set { m_numDataSyms = value; }
		}

		public bool RbmValidation
		{
			get { return m_rbmValidation; }
			set { m_rbmValidation = value; }
		}

		public int[] TestPoints
		{
			get { return m_testPoints; }
			set { m_testPoints = value; }
		}

		public int ComponentStartTime
		{
			get { return m_componentStartTime; }
			set { m_componentStartTime = value; }
		}

		public int NumRfChans
		{
			get { return m_numRfChans; }
			set { m_numRfChans = value; }
		}

		public int StartRfIdx
		{
			get { return m_startRfIdx; }
			set { m_startRfIdx = value; }
		}

		public int[] RfChanFreqs
		{
			get { return m_rfChanFreqs; }
			set { m_rfChanFreqs = value; }
		}

		public bool FefEnable
		{
			get { return m_fefEnable; }
			set { m_fefEnable = value; }
		}

		public int FefType
		{
			get { return m_fefType; }
			set { m_fefType = value; }
		}

		public int FefS1
		{
			get { return m_fefS1; }
			set { m_fefS1 = value; }
		}

		public int FefS2
		{
			get { return m_fefS2; }
			set { m_fefS2 = value; }
		}

		public tFefSignal FefSignal
		{
			get { return m_fefSignal; }
			set { m_fefSignal = value; }
		}

		public int FefLength
		{
			get { return m_fefLength; }
			set { m_fefLength = value; }
		}

		public int FefInterval
		{
			get { return m_fefInterval; }
			set { m_fefInterval = value; }
		}

		public int AuxNumStreams
		{
			get { return m_auxNumStreams; }
			set { m_auxNumStreams = value; }
		}

		public TPaprParams PaprConfig
		{
			get { return m_paprConfig; }
			set { m_paprConfig = value; }
		}

		public TTxSigParams TxSigConfig
		{
			get { return m_txSigConfig; }
			set { m_txSigConfig = value; }
		}

		public System.Collections.ArrayList PlpConfigs
		{
			get { return m_plpConfigs; }
			set { m_plpConfigs = value; }
		}

		[System.Runtime.CompilerServices.SpecialName]
		public TDvbT2CompParams op_Assign(TDvbT2CompParams @params)
		{
			if (this == @params) {
				return this;
			}
			m_bandwidth = @params.m_bandwidth;
			m_bandwidthExt = @params.m_bandwidthExt;
			m_cellId = @params.m_cellId;
			m_fftMode = @params.m_fftMode;
			m_guardItv = @params.m_guardItv;
			m_l1Modulation = @params.m_l1Modulation;
			m_l1Repetition = @params.m_l1Repetition;
			m_l1ChangeCounter = @params.m_l1ChangeCounter;
			m_miso = @params.m_miso;
			m_nwId = @params.m_nwId;
			m_t2SystemId = @params.m_t2SystemId;
			m_papr = @params.m_papr;
			m_pilot = @params.m_pilot;
			m_t2Version = @params.m_t2Version;
			m_t2BaseLite = @params.m_t2BaseLite;
			m_t2Profile = @params.m_t2Profile;
			m_numDataSyms = @params.m_numDataSyms;
			m_numSubslices = @params.m_numSubslices;
			m_numT2Frames = @params.m_numT2Frames;
			m_rbmValidation = @params.m_rbmValidation;
			// Clone gives this object its own array, so editing one object's test points leaves
			// the other's unchanged.
			m_testPoints = (int[])@params.m_testPoints.Clone();
			m_componentStartTime = @params.m_componentStartTime;
			m_numRfChans = @params.m_numRfChans;
			m_startRfIdx = @params.m_startRfIdx;
			// Only the first m_numRfChans frequencies are copied, using the count just taken from
			// @params; later slots keep whatever this array held. Example: with 2 channels and the
			// default 7-slot array, slots 0 and 1 are copied and slots 2 to 6 are left alone.
			int i = 0;
			if (0 < m_numRfChans) {
				do {
					m_rfChanFreqs[i] = @params.m_rfChanFreqs[i];
					i++;
				} while (i < m_numRfChans);
			}
			m_fefEnable = @params.m_fefEnable;
			m_fefInterval = @params.m_fefInterval;
			m_fefLength = @params.m_fefLength;
			m_fefS1 = @params.m_fefS1;
			m_fefS2 = @params.m_fefS2;
			m_fefSignal = @params.m_fefSignal;
			m_fefType = @params.m_fefType;
			// These two settings objects are copied into new ones, so either copy can be changed
			// alone.
			m_paprConfig = new T2Config.TPaprParams().op_Assign(@params.m_paprConfig);
			m_txSigConfig = new T2Config.TTxSigParams().op_Assign(@params.m_txSigConfig);
			m_auxNumStreams = @params.m_auxNumStreams;
			// The PLP list is rebuilt, not reused: each entry of @params becomes a new
			// TT2PlpParams filled by op_Assign, in the same order.
			m_plpConfigs = new System.Collections.ArrayList();
			int j = 0;
			if (0 < @params.m_plpConfigs.Count) {
				do {
					T2Config.TT2PlpParams plpParams = new T2Config.TT2PlpParams(0);
					plpParams.op_Assign((T2Config.TT2PlpParams)@params.m_plpConfigs[j]);
					m_plpConfigs.Add(plpParams);
					j++;
				} while (j < @params.m_plpConfigs.Count);
			}
			return this;
		}

		/// <summary>
		/// Returns true only when every setting matches, stopping at the first difference. Test
		/// points are compared element by element after their lengths match. RF frequencies are
		/// compared over the first m_numRfChans entries, and PAPR and transmit-signal settings
		/// through their own Equals. PLPs are compared pairwise by position, so the same PLPs in
		/// another order compare unequal. MarshalAs makes interop callers see the result as a
		/// one-byte boolean.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool Equals(T2Config.TDvbT2CompParams config)
		{
			if (m_bandwidth != config.m_bandwidth) {
				return false;
			}
			if (m_bandwidthExt != config.m_bandwidthExt) {
				return false;
			}
			if (m_cellId != config.m_cellId) {
				return false;
			}
			if (m_fftMode != config.m_fftMode) {
				return false;
			}
			if (m_guardItv != config.m_guardItv) {
				return false;
			}
			if (m_l1Modulation != config.m_l1Modulation) {
				return false;
			}
			if (m_l1Repetition != config.m_l1Repetition) {
				return false;
			}
			if (m_l1ChangeCounter != config.m_l1ChangeCounter) {
				return false;
			}
			if (m_miso != config.m_miso) {
				return false;
			}
			if (m_nwId != config.m_nwId) {
				return false;
			}
			if (m_t2SystemId != config.m_t2SystemId) {
				return false;
			}
			if (m_papr != config.m_papr) {
				return false;
			}
			if (m_pilot != config.m_pilot) {
				return false;
			}
			if (m_t2Version != config.m_t2Version) {
				return false;
			}
			if (m_t2BaseLite != config.m_t2BaseLite) {
				return false;
			}
			if (m_t2Profile != config.m_t2Profile) {
				return false;
			}
			if (m_numDataSyms != config.m_numDataSyms) {
				return false;
			}
			if (m_numSubslices != config.m_numSubslices) {
				return false;
			}
			if (m_rbmValidation != config.m_rbmValidation) {
				return false;
			}
			if (m_numT2Frames != config.m_numT2Frames) {
				return false;
			}
			if (m_testPoints.Length != config.m_testPoints.Length) {
				return false;
			}
			int i = 0;
			if (0 < m_testPoints.Length) {
				do {
					if (m_testPoints[i] != config.m_testPoints[i]) {
						return false;
					}
					i++;
				} while (i < m_testPoints.Length);
			}
			if (m_componentStartTime != config.m_componentStartTime) {
				return false;
			}
			if (m_numRfChans != config.m_numRfChans) {
				return false;
			}
			if (m_startRfIdx != config.m_startRfIdx) {
				return false;
			}
			// The RF array lengths are not compared; once the counts match, only the used entries
			// matter. Example: two objects with 1 channel at frequency 1 are equal even if slot 3
			// differs.
			int j = 0;
			if (0 < m_numRfChans) {
				do {
					if (m_rfChanFreqs[j] != config.m_rfChanFreqs[j]) {
						return false;
					}
					j++;
				} while (j < m_numRfChans);
			}
			if (m_fefEnable != config.m_fefEnable) {
				return false;
			}
			if (m_fefInterval != config.m_fefInterval) {
				return false;
			}
			if (m_fefLength != config.m_fefLength) {
				return false;
			}
			if (m_fefS1 != config.m_fefS1) {
				return false;
			}
			if (m_fefS2 != config.m_fefS2) {
				return false;
			}
			if (m_fefSignal != config.m_fefSignal) {
				return false;
			}
			if (m_fefType != config.m_fefType) {
				return false;
			}
			if (m_auxNumStreams != config.m_auxNumStreams) {
				return false;
			}
			if (!m_paprConfig.Equals(config.m_paprConfig)) {
				return false;
			}
			if (!m_txSigConfig.Equals(config.m_txSigConfig)) {
				return false;
			}
			// Counts are checked first so the pairwise loop below can index both lists with the
			// same k.
			if (m_plpConfigs.Count != config.m_plpConfigs.Count) {
				return false;
			}
			int k = 0;
			if (0 < config.m_plpConfigs.Count) {
				do {
					T2Config.TT2PlpParams plpParams = (T2Config.TT2PlpParams)m_plpConfigs[k];
					T2Config.TT2PlpParams otherPlpParams = (T2Config.TT2PlpParams)config.m_plpConfigs[k];
					if (!plpParams.Equals(otherPlpParams)) {
						return false;
					}
					k++;
				} while (k < config.m_plpConfigs.Count);
			}
			return true;
		}

		/// <summary>
		/// Every new instance starts with SetDefault's values, including the 7-slot RF array and
		/// the empty lists that the readers and loops use.
		/// </summary>
		public TDvbT2CompParams()
		{
			SetDefault();
		}

		/// <summary>
		/// Resets every field to a baseline configuration and allocates a fresh RF array, test
		/// point array, PAPR, transmit-signal and PLP objects. FromXmlParams calls this first, so
		/// any optional XML field that is absent keeps the value set here. The RF array gets 7
		/// slots with one active channel whose frequency value is 1.
		/// </summary>
		public void SetDefault()
		{
			m_bandwidth = tBandwidth.BW_8MHZ;
			m_bandwidthExt = true;
			m_fftMode = tFftMode.FFT_32K;
			m_guardItv = tGuardItv.GI_1_128;
			m_l1Modulation = tL1Modulation.L1_64QAM;
			m_l1Repetition = false;
			m_l1ChangeCounter = 0;
			m_pilot = 7;
			m_papr = tPapr.PAPR_NONE;
			m_miso = tMiso.MISO_NONE;
			m_nwId = 1;
			m_t2SystemId = 1;
			m_cellId = 1;
			m_t2Version = tT2Version.ETSI_V111;
			m_t2BaseLite = false;
			m_t2Profile = tT2Profile.BASE_PROFILE;
			m_numT2Frames = 2;
			m_numSubslices = 1;
			m_componentStartTime = 0;
			m_rbmValidation = false;
			m_testPoints = new int[0];
			m_numDataSyms = 59;
			m_numRfChans = 1;
			m_startRfIdx = 0;
			m_rfChanFreqs = new int[7];
			m_rfChanFreqs[0] = 1;
			m_fefEnable = false;
			m_fefType = 0;
			m_fefS1 = 2;
			m_fefS2 = 1;
			m_fefSignal = tFefSignal.NULL_CELLS;
			m_fefLength = 78848;
			m_fefInterval = 2;
			m_auxNumStreams = 0;
			m_paprConfig = new T2Config.TPaprParams();
			m_txSigConfig = new T2Config.TTxSigParams();
			m_plpConfigs = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Copies the General section. Fields that have a matching Specified flag are optional in
		/// the XML and are copied only when that flag is set; otherwise the SetDefault value stays.
		/// Example: when t2_versionSpecified is false, T2Version remains ETSI_V111.
		/// </summary>
		private void GeneralFromXmlParams(T2Config.General extParams)
		{
			m_bandwidth = extParams.bandwidth;
			m_bandwidthExt = extParams.bandwidth_ext;
			m_cellId = extParams.cell_id;
			m_fftMode = extParams.fft_mode;
			m_guardItv = extParams.guard_itv;
			m_l1Modulation = extParams.l1_modulation;
			m_l1Repetition = extParams.l1_repetition;
			if (extParams.l1_change_counterSpecified) {
				m_l1ChangeCounter = extParams.l1_change_counter;
			}
			m_miso = extParams.miso;
			m_nwId = extParams.nw_id;
			m_t2SystemId = extParams.t2_system_id;
			m_papr = extParams.papr;
			m_pilot = extParams.pilot;
			if (extParams.t2_versionSpecified) {
				m_t2Version = extParams.t2_version;
			}
			if (extParams.t2_base_liteSpecified) {
				m_t2BaseLite = extParams.t2_base_lite;
			}
			if (extParams.t2_profileSpecified) {
				m_t2Profile = extParams.t2_profile;
			}
		}

		/// <summary>
		/// rbm_validation follows the same Specified rule, so when it is absent it stays false from
		/// SetDefault.
		/// </summary>
		private void T2FrameFromXmlParams(T2Config.T2Frame extParams)
		{
			m_numDataSyms = extParams.num_data_syms;
			m_numSubslices = extParams.num_subslices;
			if (extParams.rbm_validationSpecified) {
				m_rbmValidation = extParams.rbm_validation;
			}
			m_numT2Frames = extParams.num_t2_frames;
		}

		/// <summary>
		/// Takes the channel count from the XML list length and writes each frequency into the
		/// array SetDefault allocated, so SetDefault must run before this.
		/// </summary>
		private void RfChannelFromXmlParams(T2Config.Rf extParams)
		{
			m_numRfChans = extParams.Channel.Count;
			m_startRfIdx = extParams.start_rf_idx;
			int i = 0;
			if (0 < extParams.Channel.Count) {
				do {
					m_rfChanFreqs[i] = extParams.Channel[i].freq;
					i++;
				} while (i < extParams.Channel.Count);
			}
		}

		/// <summary>
		/// Replaces the test points with a new array sized to the XML collection; an empty
		/// collection gives a zero-length array.
		/// </summary>
		private void TestPointFromXmlParams(T2Config.TestPointCollection testPoints)
		{
			m_testPoints = new int[testPoints.Count];
			int i = 0;
			if (0 < testPoints.Count) {
				do {
					m_testPoints[i] = testPoints[i].test_point;
					i++;
				} while (i < testPoints.Count);
			}
		}

		/// <summary>
		/// Copies every FEF field as given; none of them is guarded by a Specified flag.
		/// </summary>
		private void FefFromXmlParams(T2Config.Fef extParams)
		{
			m_fefEnable = extParams.enable;
			m_fefInterval = extParams.interval;
			m_fefLength = extParams.length;
			m_fefS1 = extParams.s1;
			m_fefS2 = extParams.s2;
			m_fefSignal = extParams.signal;
			m_fefType = extParams.type;
		}

		/// <summary>
		/// A null Aux section leaves the stream count unchanged, which is 0 after SetDefault.
		/// </summary>
		private void AuxFromXmlParams(T2Config.Aux aux)
		{
			if (aux != null) {
				m_auxNumStreams = aux.num_streams;
			}
		}

		/// <summary>
		/// Builds a fresh PAPR object and lets it read its own section. The L1 extension values
		/// that FromXmlParams applies afterwards land on this new object.
		/// </summary>
		private void PaprFromXmlParams(T2Config.Papr papr)
		{
			m_paprConfig = new T2Config.TPaprParams();
			m_paprConfig.FromXmlParams(papr);
		}

		private void TxSigFromXmlParams(T2Config.TxSig txsig)
		{
			m_txSigConfig = new T2Config.TTxSigParams();
			m_txSigConfig.FromXmlParams(txsig);
		}

		/// <summary>
		/// Rebuilds the PLP list in XML order, passing each PLP reader the total PLP count along
		/// with its own entry.
		/// </summary>
		private void PlpsFromXmlParams(T2Config.PlpCollection plps)
		{
			m_plpConfigs = new System.Collections.ArrayList();
			int i = 0;
			if (0 < plps.Count) {
				do {
					T2Config.TT2PlpParams plpParams = new T2Config.TT2PlpParams(0);
					plpParams.FromXmlParams(plps[i], plps.Count);
					m_plpConfigs.Add(plpParams);
					i++;
				} while (i < plps.Count);
			}
		}

		/// <summary>
		/// Loads a FEF component: it resets to defaults, takes the component's own start time, then
		/// reads each section. The L1 extension length and data type come from the General section
		/// but are stored on the PAPR object. They are therefore set only after PaprFromXmlParams
		/// has replaced m_paprConfig; set any earlier, they would be lost with the old object.
		/// </summary>
		public void FromXmlParams(T2Config.ModulationParametersDvbT2FefComponent extParams)
		{
			SetDefault();
			m_componentStartTime = extParams.start_time;
			GeneralFromXmlParams(extParams.General);
			T2FrameFromXmlParams(extParams.T2Frame);
			RfChannelFromXmlParams(extParams.Rf);
			TestPointFromXmlParams(extParams.TestPoint);
			FefFromXmlParams(extParams.Fef);
			// A missing Aux section keeps the stream count from SetDefault.
			T2Config.Aux aux = extParams._Aux;
			if (aux != null) {
				m_auxNumStreams = aux.num_streams;
			}
			PaprFromXmlParams(extParams._Papr);
			TxSigFromXmlParams(extParams._TxSig);
			PlpsFromXmlParams(extParams.Plp);
			if (extParams.General.l1_ext_lenSpecified) {
				m_paprConfig.L1ExtLength = extParams.General.l1_ext_len;
			}
			if (extParams.General.l1_ext_data_typeSpecified) {
				m_paprConfig.L1ExtDataType = extParams.General.l1_ext_data_type;
			}
		}

		/// <summary>
		/// Loads top-level DvbT2 parameters with the same steps as the FEF component reader. No
		/// start time is read here, so the component start time is fixed at 0.
		/// </summary>
		public void FromXmlParams(T2Config.ModulationParametersDvbT2 extParams)
		{
			SetDefault();
			m_componentStartTime = 0;
			GeneralFromXmlParams(extParams.General);
			T2FrameFromXmlParams(extParams.T2Frame);
			RfChannelFromXmlParams(extParams.Rf);
			TestPointFromXmlParams(extParams.TestPoint);
			FefFromXmlParams(extParams.Fef);
			T2Config.Aux aux = extParams._Aux;
			if (aux != null) {
				m_auxNumStreams = aux.num_streams;
			}
			PaprFromXmlParams(extParams._Papr);
			TxSigFromXmlParams(extParams._TxSig);
			PlpsFromXmlParams(extParams.Plp);
			if (extParams.General.l1_ext_lenSpecified) {
				m_paprConfig.L1ExtLength = extParams.General.l1_ext_len;
			}
			if (extParams.General.l1_ext_data_typeSpecified) {
				m_paprConfig.L1ExtDataType = extParams.General.l1_ext_data_type;
			}
		}

		/// <summary>
		/// Writes every General field, including the ones the reader treats as optional.
		/// </summary>
		public void GeneralToXmlParams(T2Config.General extParams)
		{
			extParams.bandwidth = m_bandwidth;
			extParams.bandwidth_ext = m_bandwidthExt;
			extParams.cell_id = m_cellId;
			extParams.fft_mode = m_fftMode;
			extParams.guard_itv = m_guardItv;
			extParams.l1_modulation = m_l1Modulation;
			extParams.l1_repetition = m_l1Repetition;
			extParams.l1_change_counter = m_l1ChangeCounter;
			extParams.miso = m_miso;
			extParams.nw_id = m_nwId;
			extParams.t2_system_id = m_t2SystemId;
			extParams.papr = m_papr;
			extParams.pilot = m_pilot;
			extParams.t2_version = m_t2Version;
			extParams.t2_base_lite = m_t2BaseLite;
			extParams.t2_profile = m_t2Profile;
		}

		public void T2FrameToXmlParams(T2Config.T2Frame extParams)
		{
			extParams.num_data_syms = m_numDataSyms;
			extParams.num_subslices = m_numSubslices;
			extParams.rbm_validation = m_rbmValidation;
			extParams.num_t2_frames = m_numT2Frames;
		}

		/// <summary>
		/// Appends one RfChannel per used frequency to the existing Channel list. No count is
		/// written, because the reader takes the count from the list length. Example: with 2
		/// channels, two entries holding the first two frequencies are added.
		/// </summary>
		public void RfChannelToXmlParams(T2Config.Rf extParams)
		{
			extParams.start_rf_idx = m_startRfIdx;
			int i = 0;
			if (0 < m_numRfChans) {
				do {
					T2Config.RfChannel rfChannel = new T2Config.RfChannel();
					rfChannel.freq = m_rfChanFreqs[i];
					extParams.Channel.Add(rfChannel);
					i++;
				} while (i < m_numRfChans);
			}
		}

		/// <summary>
		/// Appends one TestPoint entry per stored value, in order.
		/// </summary>
		private void TestPointsToXmlParams(T2Config.TestPointCollection testPoints)
		{
			int i = 0;
			if (0 < m_testPoints.Length) {
				do {
					T2Config.TestPoint testPoint = new T2Config.TestPoint();
					testPoint.test_point = m_testPoints[i];
					testPoints.Add(testPoint);
					i++;
				} while (i < m_testPoints.Length);
			}
		}

		public void FefToXmlParams(T2Config.Fef extParams)
		{
			extParams.enable = m_fefEnable;
			extParams.interval = m_fefInterval;
			extParams.length = m_fefLength;
			extParams.s1 = m_fefS1;
			extParams.s2 = m_fefS2;
			extParams.signal = m_fefSignal;
			extParams.type = m_fefType;
		}

		public void AuxToXmlParams(T2Config.Aux extParams)
		{
			extParams.num_streams = m_auxNumStreams;
		}

		/// <summary>
		/// Replaces the caller's reference with the object built from the PAPR settings, which is
		/// why the parameter is ref.
		/// </summary>
		public void PaprToXmlParams(ref T2Config.Papr papr)
		{
			papr = m_paprConfig.ToXmlParams();
		}

		public void TxSigToXmlParams(ref T2Config.TxSig txsig)
		{
			txsig = m_txSigConfig.ToXmlParams();
		}

		/// <summary>
		/// Collects every PLP id first, then passes that full id array to each PLP's ToXmlParams.
		/// Two passes are needed because the array must be complete before the first PLP is
		/// written. Example: PLPs with ids 0 and 1 each receive {0, 1}.
		/// </summary>
		public void PlpsToXmlParams(T2Config.PlpCollection plps)
		{
			int[] plpIds = new int[m_plpConfigs.Count];
			int i = 0;
			if (0 < m_plpConfigs.Count) {
				do {
					T2Config.TT2PlpParams plpParams = (T2Config.TT2PlpParams)m_plpConfigs[i];
					plpIds[i] = plpParams.PlpId;
					i++;
				} while (i < m_plpConfigs.Count);
			}
			int j = 0;
			if (0 < m_plpConfigs.Count) {
				do {
					T2Config.TT2PlpParams plpConfig = (T2Config.TT2PlpParams)m_plpConfigs[j];
					plps.Add(plpConfig.ToXmlParams(plpIds));
					j++;
				} while (j < m_plpConfigs.Count);
			}
		}

		/// <summary>
		/// Builds a new top-level XML object, filling its sections in the order the reader uses.
		/// The L1 extension values are copied from the PAPR object back into General, mirroring
		/// FromXmlParams. The component start time is not written here; only ToXmlFefComponent
		/// writes it.
		/// </summary>
		public T2Config.ModulationParametersDvbT2 ToXmlParams()
		{
			T2Config.ModulationParametersDvbT2 modulationParametersDvbT2 = new T2Config.ModulationParametersDvbT2();
			GeneralToXmlParams(modulationParametersDvbT2.General);
			T2FrameToXmlParams(modulationParametersDvbT2.T2Frame);
			RfChannelToXmlParams(modulationParametersDvbT2.Rf);
			TestPointsToXmlParams(modulationParametersDvbT2.TestPoint);
			FefToXmlParams(modulationParametersDvbT2.Fef);
			// Sets the Aux stream count directly on the new object's Aux section, with the same
			// effect as AuxToXmlParams.
			modulationParametersDvbT2.Aux.num_streams = m_auxNumStreams;
			modulationParametersDvbT2.Papr = m_paprConfig.ToXmlParams();
			modulationParametersDvbT2.TxSig = m_txSigConfig.ToXmlParams();
			PlpsToXmlParams(modulationParametersDvbT2.Plp);
			modulationParametersDvbT2.General.l1_ext_len = m_paprConfig.L1ExtLength;
			modulationParametersDvbT2.General.l1_ext_data_type = m_paprConfig.L1ExtDataType;
			return modulationParametersDvbT2;
		}

		/// <summary>
		/// Same steps as ToXmlParams, but it builds a FEF component, which also carries the start
		/// time.
		/// </summary>
		public T2Config.ModulationParametersDvbT2FefComponent ToXmlFefComponent()
		{
			T2Config.ModulationParametersDvbT2FefComponent modulationParametersDvbT2FefComponent = new T2Config.ModulationParametersDvbT2FefComponent();
			modulationParametersDvbT2FefComponent.start_time = m_componentStartTime;
			GeneralToXmlParams(modulationParametersDvbT2FefComponent.General);
			T2FrameToXmlParams(modulationParametersDvbT2FefComponent.T2Frame);
			RfChannelToXmlParams(modulationParametersDvbT2FefComponent.Rf);
			TestPointsToXmlParams(modulationParametersDvbT2FefComponent.TestPoint);
			FefToXmlParams(modulationParametersDvbT2FefComponent.Fef);
			modulationParametersDvbT2FefComponent.Aux.num_streams = m_auxNumStreams;
			modulationParametersDvbT2FefComponent.Papr = m_paprConfig.ToXmlParams();
			modulationParametersDvbT2FefComponent.TxSig = m_txSigConfig.ToXmlParams();
			PlpsToXmlParams(modulationParametersDvbT2FefComponent.Plp);
			modulationParametersDvbT2FefComponent.General.l1_ext_len = m_paprConfig.L1ExtLength;
			modulationParametersDvbT2FefComponent.General.l1_ext_data_type = m_paprConfig.L1ExtDataType;
			return modulationParametersDvbT2FefComponent;
		}
	}
}
