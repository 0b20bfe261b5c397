/*
 * Edits one PLP source of a T2 configuration in a form. SetPlpSource fills the fields from a
 * TPlpInFile, TPlpPsInFile, TPlpInPrbs or TPlpVvModel, and the user picks a source kind (PRBS, TS
 * file or V&V model) and a mode. OkButton_Click checks the fields of that kind before closing with
 * OK, and GetPlpSource builds a new source object from the fields. The typed properties are the
 * shared state: each reads or writes one text box, with -1 or null shown as an empty box.
 * PreventRecursion keeps onSourceChanged quiet while code sets the radio buttons and combo boxes.
 */
using System;
using System.Runtime.ExceptionServices;
namespace T2Controls {
	/// <summary>
	/// Summary description for PlpSourceDialog.
	/// </summary>
	public partial class  PlpSourceDialog : global::System.Windows.Forms.Form {
		/// <summary>
		/// While true, onSourceChanged returns at once. UserInit, SetPlpSource and GetPlpSource set
		/// it while they change checks and selections themselves, so no field is cleared halfway
		/// through.
		/// </summary>
		private bool PreventRecursion;
		/// <summary>
		/// Given by SetPlpSource. When false, the PLP TS rate box stays disabled for PRBS and
		/// GetPlpSource passes rate 0 to TPlpInPrbs.
		/// </summary>
		private bool m_PrbsRateEnabled;
		/// <summary>
		/// Holds the boxed TsSvcIdPair of each entry in cbSvcSelPsd, in the same order, so an index
		/// into the combo box is also an index here.
		/// </summary>
		private System.Collections.ArrayList m_SvcIds;
		/// <summary>
		/// These TsMode_ values are used as SelectedIndex values of cbTsMode.
		/// </summary>
		private const int TsMode_FullTs = 0;
		private const int TsMode_DataPsTs = 1;
		private const int TsMode_CommonPsTs = 2;
		/// <summary>
		/// These VvMode_ values are used as SelectedIndex values of cbVvModelMode.
		/// </summary>
		private const int VvMode_DataPlp = 0;
		private const int VvMode_CommonPlp = 1;
		private const int VvMode_DataPlpInCommonPlp = 2;
		private const int VvMode_TsFileInCommonPlp = 3;
		/// <summary>
		/// Service id chosen in cbSvcSelPsd; -1 means that no service is chosen.
		/// </summary>
		private int m_SvcId;

		/// <summary>
		/// One service found by AnalyseTsFile. It is stored boxed in m_SvcIds and unboxed again in
		/// OnSelectedSvcChanged.
		/// </summary>
		public struct TsSvcIdPair {
			public int SvcId;
			public int TsId;
			public TsSvcIdPair(int svcId, int tsId) {
				SvcId = svcId;
				TsId = tsId;
			}
		}

		public PlpSourceDialog (string formText) {
			InitializeComponent();
			UserInit(formText);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose (bool disposing) {
			// components is disposed inside try so that base.Dispose still runs if disposing a
			// component throws.
			if (disposing) {
				try {
					DisposeComponents ();
				} finally {
					base.Dispose (true);
				}
			} else
                base.Dispose(false);
		}
private void DisposeComponents () {
			if (components!=null)
			{
				components.Dispose();
			}
		}
		//////////////////////////////////////////////////////////////////////////////
		private void UserInit (string formText) {
			// These rate, Q and P boxes start at "0" so that their int.Parse getters do not throw
			// before a source is set.
			tbTsFileRate.Text="0";
			tbVvTsFileRate.Text="0";
			tbPlpTsRate.Text="0";			// 0 bits/s
			tbQ.Text="0";			// always first null-packet
			tbP.Text="0";			// no null-packets
			m_PrbsRateEnabled=false;

			Text=formText;
			// PreventRecursion is held up while PRBS and the first modes are chosen, so
			// onSourceChanged does not clear fields or change enabling during set-up.
			PreventRecursion=true;
			rbPrbs.Checked=true;
			EnableControls(true, false,false,false, false,false,false,false);
			cbTsMode.SelectedIndex=TsMode_FullTs;
			cbVvModelMode.SelectedIndex=VvMode_DataPlp;
			PreventRecursion=false;
			m_SvcIds=new System.Collections.ArrayList();
		}
  //////////////////////////////////////////////////////////////////////////////
		public void SetPlpSource (T2Config.TPlpSource plpSource, 
                                  bool prbsRate) {
			// The old flag is restored in finally rather than set to false, so a call made while
			// the flag is already up leaves it up.
			bool PreventRecursion_bak = PreventRecursion;
			PreventRecursion=true;
			m_PrbsRateEnabled=prbsRate;

			bool fileSel=false, tsSel=false, psdSel=false, pscSel=false;
			bool vvSelData=false, vvSelCommon=false, vvSelDinC=false, vvSelTsinC=false;
			try {
				// All service and V&V fields are reset first, so values of an earlier source do
				// not stay visible under the new one. The V&V fields then read back as -1 or
				// empty.
				SvcId=-1;					// Invalid SvcId
				NewTsId=-1;				// Invalid TS ID
				cbSvcSelPsd.Items.Clear ();
				cbSvcSelPsd.Text="";
				tbNewTsIdPsd.Text="";
				m_SvcIds.Clear();

				ComSlotItv = -1;
				NumRepetitions = null;
				RunLengths = null;
				PlpIdInCommonPlp = -1;
				NumEitPackets = -1;

				// The exact type is compared, so a class derived from one of these four types
				// reaches the "Unsupported PLP source" exception.
				if (plpSource.GetType()==typeof(T2Config.TPlpInFile)) {
					TsFile=((T2Config.TPlpInFile)plpSource).TsFile;
					PlpTsRate=((T2Config.TPlpInFile)plpSource).PlpTsRate;
					TsFileRate=((T2Config.TPlpInFile)plpSource).TsFileRate;
					fileSel=true;
					cbTsMode.SelectedIndex = TsMode_FullTs; // Complete Ts
				} else if (plpSource.GetType()==typeof(T2Config.TPlpPsInFile)) {
					TsFile=((T2Config.TPlpPsInFile)plpSource).TsFile;
					PlpTsRate=((T2Config.TPlpPsInFile)plpSource).PlpTsRate;
					TsFileRate=((T2Config.TPlpPsInFile)plpSource).TsFileRate;
					this.SvcId = ((T2Config.TPlpPsInFile)plpSource).SvcId;
					this.NewTsId = ((T2Config.TPlpPsInFile)plpSource).NewTsId;
					// TPlpPsInFile stands for both partial modes. When both ids are negative it is
					// common extraction, and GetPlpSource writes exactly -1, -1 for that mode.
					if (this.SvcId < 0 && this.NewTsId < 0) {
						pscSel = true;
						cbTsMode.SelectedIndex = TsMode_CommonPsTs; // Common Data Only
					} else {
						psdSel = true;
						cbTsMode.SelectedIndex = TsMode_DataPsTs; // Partial Ts Data Extraction
						{
							System.Collections.ArrayList svcIds = null;
							int tsRate = 0;
							// The file is analysed again to fill the service combo box. SvcId was
							// set just above, and PopulateSvcSelComboBox receives it by value and
							// selects its entry.
							if (AnalyseTsFile(TsFile, ref svcIds, ref tsRate)) {
								PopulateSvcSelComboBox(svcIds, SvcId);
							} else {
								SetNoProgsInSvcSelComboBox();
							}
						}
					}
				} else if (plpSource.GetType()==typeof(T2Config.TPlpInPrbs)) {
					tsSel=true;
					Pid=((T2Config.TPlpInPrbs)plpSource).Pid;
					NpdP=((T2Config.TPlpInPrbs)plpSource).P;
					NpdQ=((T2Config.TPlpInPrbs)plpSource).Q;
					PlpTsRate=((T2Config.TPlpInPrbs)plpSource).PlpTsRate;
				} else if (plpSource.GetType()==typeof(T2Config.TPlpVvModel)) {
					PlpTsRate = ((T2Config.TPlpVvModel)plpSource).PlpTsRate;
					VvTsFile = ((T2Config.TPlpVvModel)plpSource).TsFile;
					VvTsFileRate = ((T2Config.TPlpVvModel)plpSource).TsFileRate;
					// The V&V mode is read from which fields are set. A negative ComSlotItv means
					// data PLP. Otherwise a negative PlpIdInCommonPlp means common PLP. Otherwise
					// an empty TsFile means a PRBS data stream in the common PLP, and any file
					// name means a TS file in the common PLP. For example, ComSlotItv 4,
					// PlpIdInCommonPlp 2 and TsFile "" gives VvMode_DataPlpInCommonPlp.
					if (((T2Config.TPlpVvModel)plpSource).ComSlotItv < 0) {	// Data PLP
						cbVvModelMode.SelectedIndex = VvMode_DataPlp;
						RunLengths = ((T2Config.TPlpVvModel)plpSource).RunLengths;
						vvSelData = true;
					} else if (((T2Config.TPlpVvModel)plpSource).PlpIdInCommonPlp < 0) { // Common PLP
						cbVvModelMode.SelectedIndex = VvMode_CommonPlp;
						NumRepetitions = ((T2Config.TPlpVvModel)plpSource).NumRepetitions;
						ComSlotItv = ((T2Config.TPlpVvModel)plpSource).ComSlotItv;
						NumEitPackets = ((T2Config.TPlpVvModel)plpSource).NumEitPackets;
						vvSelCommon = true;
					} else {																// Common PLP with Data Stream
						if (((T2Config.TPlpVvModel)plpSource).TsFile == "") {				// PRBS
							cbVvModelMode.SelectedIndex = VvMode_DataPlpInCommonPlp;
							NumRepetitions = ((T2Config.TPlpVvModel)plpSource).NumRepetitions;
							ComSlotItv = ((T2Config.TPlpVvModel)plpSource).ComSlotItv;
							PlpIdInCommonPlp = ((T2Config.TPlpVvModel)plpSource).PlpIdInCommonPlp;
							vvSelDinC = true;
						} else {															// TS-File
							cbVvModelMode.SelectedIndex = VvMode_TsFileInCommonPlp;
							NumRepetitions = ((T2Config.TPlpVvModel)plpSource).NumRepetitions;
							ComSlotItv = ((T2Config.TPlpVvModel)plpSource).ComSlotItv;
							PlpIdInCommonPlp = ((T2Config.TPlpVvModel)plpSource).PlpIdInCommonPlp;
							vvSelTsinC = true;
						}
					}
				} else {
					throw new System.ApplicationException("Unsupported PLP source");
				}
				// The radio buttons are set to match the source, and EnableControls receives
				// exactly one true flag.
				rbPrbs.Checked = tsSel;
				rbFile.Checked = (fileSel || psdSel || pscSel);
				rbVvModel.Checked = (vvSelData || vvSelCommon || vvSelDinC || vvSelTsinC);
				EnableControls(tsSel, fileSel,psdSel, pscSel, vvSelData, vvSelCommon, vvSelDinC, vvSelTsinC);
			} finally {
				PreventRecursion=PreventRecursion_bak;
			}
		} //SetPlpSource()
  
  //////////////////////////////////////////////////////////////////////////////
		public T2Config.TPlpSource GetPlpSource () {
			bool PreventRecursion_bak = PreventRecursion;
			PreventRecursion=true;
			try {
				// The object is built from the checked radio button and the selected mode. The int
				// properties use int.Parse, so text that is no number throws FormatException here.
				if (rbFile.Checked) {
					if (cbTsMode.SelectedIndex == TsMode_FullTs) { // Complete Ts
						return new T2Config.TPlpInFile(
							TsFile,
							TsFileRate,
							PlpTsRate);
					} else if (cbTsMode.SelectedIndex == TsMode_DataPsTs) { // Partial Ts Data Extraction
						return new T2Config.TPlpPsInFile(
							TsFile, TsFileRate,
							this.SvcId, this.NewTsId,PlpTsRate);
					} else if (cbTsMode.SelectedIndex == TsMode_CommonPsTs) { // Partial Ts Common Extraction
						// Service and TS id -1 mark common extraction, which SetPlpSource
						// recognises by both ids being negative.
						return new T2Config.TPlpPsInFile(
							TsFile, TsFileRate,
							-1, -1,PlpTsRate);
					} else {
						throw new System.ApplicationException("Unsupported PLP source");
					}
				} else if (rbPrbs.Checked) {
					if (m_PrbsRateEnabled) {
						return new T2Config.TPlpInPrbs(Pid,NpdP, NpdQ, PlpTsRate);
					} else {
						return new T2Config.TPlpInPrbs(Pid,NpdP, NpdQ, 0);
					}
				} else if (rbVvModel.Checked) {
					// Only the TS-file-in-common-PLP mode passes the file and its rate. Every
					// other mode passes "" and 0, so SetPlpSource can tell PRBS-in-common from
					// TS-file-in-common.
					if (cbVvModelMode.SelectedIndex == VvMode_TsFileInCommonPlp) {
						// Fields that the chosen V&V mode does not use were cleared by
						// onSourceChanged or SetPlpSource, so they arrive here as null or -1.
						return new T2Config.TPlpVvModel(RunLengths, NumRepetitions, ComSlotItv, NumEitPackets, PlpIdInCommonPlp, 
							PlpTsRate, VvTsFile, VvTsFileRate);
					} else {
						return new T2Config.TPlpVvModel(RunLengths, NumRepetitions, ComSlotItv, NumEitPackets, PlpIdInCommonPlp, 
							PlpTsRate, "", 0);
					}
				} else {
					throw new System.ApplicationException("Unsupported PLP source");
				}
			} finally {
				PreventRecursion=PreventRecursion_bak;
			}
		} //GetPlpSource
  //////////////////////////////////////////////////////////////////////////////
		public string TsFile {
			get {
				return tbTsFile.Text;
			}
			set {
				tbTsFile.Text = value;
			}
		}
		public int TsFileRate {
			get {
				// NumberStyles.Any with the current culture accepts the grouped text written by
				// the setter. Text that is no number throws FormatException, and text too large
				// for int throws OverflowException.
				return int.Parse(tbTsFileRate.Text, System.Globalization.NumberStyles.Any);
			}
			set {
				// The format groups digits and still prints a single 0. For example, 38000000
				// gives "38,000,000" in a culture with comma grouping, and 0 gives "0".
				tbTsFileRate.Text = value.ToString("###,###,###,##0");
			}
		}
		//////////////////////////////////////////////////////////////////////////
		public int Pid {
			get {
				return int.Parse(tbPid.Text, System.Globalization.NumberStyles.Any);
			}
			set {
				tbPid.Text = value.ToString("###,###,###,##0");
			}
		}
		public int NpdQ {
			get {
				return int.Parse(tbQ.Text, System.Globalization.NumberStyles.Any);
			}
			set {
				tbQ.Text = value.ToString("###,###,###,##0");
			}
		}
		public int NpdP {
			get {
				return int.Parse(tbP.Text, System.Globalization.NumberStyles.Any);
			}
			set {
				tbP.Text = value.ToString("###,###,###,##0");
			}
		}
		public int PlpTsRate {
			get {
				return int.Parse(tbPlpTsRate.Text, System.Globalization.NumberStyles.Any);
			}
			set {
				tbPlpTsRate.Text = value.ToString("###,###,###,##0");
			}
		}
		//////////////////////////////////////////////////////////////////////////
		public string VvTsFile {
			get {
				return tbVvTsFile.Text;
			}
			set {
				tbVvTsFile.Text = value;
			}
		}
		public int VvTsFileRate {
			get {
				return int.Parse(tbVvTsFileRate.Text, System.Globalization.NumberStyles.Any);
			}
			set {
				tbVvTsFileRate.Text = value.ToString("###,###,###,##0");
			}
		}
		/// <summary>
		/// Not tied to a text box: set from the service chosen in cbSvcSelPsd, or from the source
		/// in SetPlpSource.
		/// </summary>
		public int SvcId
		{
			get { return m_SvcId; }
			set { m_SvcId = value; }
		}
		public int NewTsId
		{
			// An empty box reads as -1, which SetPlpSource and the setter use for "no new TS id".
			get {
				int value;
				if (tbNewTsIdPsd.Text == "")
					return -1;
				// Text that is no number reads as -1 too, which OK refuses with its range error.
				return int.TryParse(tbNewTsIdPsd.Text, System.Globalization.NumberStyles.Any, null, out value) ? value : -1;
			}
			set {
				// Negative values clear the box. Others are written without grouping, for example
				// 4096 as "4096".
				if (value >= 0)
					tbNewTsIdPsd.Text = value.ToString("#####0");
				else
					tbNewTsIdPsd.Text = "";
			}
		}
		//////////////////////////////////////////////////////////////////////////
		public int[] RunLengths {
			get {
				// The result flag of ParseSequence is ignored, so this returns whatever array it
				// produced. OkButton_Click checks the same text with ParseSequence in the modes
				// that use it.
				int[] Seq=null;
				ParseSequence (tbRunLengths.Text, out Seq);
				return Seq;
			}
			set {
				tbRunLengths.Text = SequenceToString (value);
			}
		}
		public int[] NumRepetitions {
			get {
				int[] Seq=null;
				ParseSequence (tbNumRepetitions.Text, out Seq);
				return Seq;
			}
			set {
				tbNumRepetitions.Text = SequenceToString (value);
			}
		}
		/// <summary>
		/// The empty box and -1 stand for each other here. SetPlpSource relies on this, since a
		/// negative ComSlotItv marks a data PLP.
		/// </summary>
		public int ComSlotItv {
			get {
				if (tbComSlotItv.Text == "")
					return -1;
				return int.Parse(tbComSlotItv.Text, System.Globalization.NumberStyles.Any);
			}
			set {
				if (value >= 0)
					tbComSlotItv.Text = value.ToString("###,###,###,##0");
				else
					tbComSlotItv.Text = "";
			}
		}
		public int PlpIdInCommonPlp
		{
			get {
				if (tbPlpIdInCommonPlp.Text == "")
					return -1;
				return int.Parse(tbPlpIdInCommonPlp.Text, System.Globalization.NumberStyles.Any);
			}
			set {
				if (value >= 0)
					tbPlpIdInCommonPlp.Text = value.ToString("###,###,###,##0");
				else
					tbPlpIdInCommonPlp.Text = "";
			}
		}
		public int NumEitPackets
		{
			get {
				if (tbNumEit.Text == "")
					return -1;
				return int.Parse(tbNumEit.Text, System.Globalization.NumberStyles.Any);
			}
			set {
				if (value >= 0)
					tbNumEit.Text = value.ToString("###,###,###,##0");
				else
					tbNumEit.Text = "";
			}
		}
		//////////////////////////////////////////////////////////////////////////
		private string SequenceToString (int[] seq) {
			// Writes the values separated by ", ", the form ParseSequence reads back. For example,
			// {4, 8} gives "4, 8", and null or an empty array gives "".
			string text="";
			if (seq!=null && seq.Length>0) {
				int i;
				if (0<seq.Length) {
					text+=seq[0].ToString();
				}
				for (i=1; i<seq.Length; i++) {
					text+=", "+seq[i].ToString();
				}
			}
			return text;
		} //SequenceToString ()
		///////////////////////////////////////////////////////////////////////////
		private bool ParseSequence (string text, out int[] seq) {
			// Splits on commas and skips empty parts, then trims the array to the values found.
			// For example, "3, 5,,7" gives {3, 5, 7}. A part with two different numbers, such as
			// "3 4", makes it return false. Empty or null text gives an empty array and true.
			if (text!=null && text!="") {
				string[] parts = text.Split(',');
				seq = new int[parts.Length]; // will match in most cases
				int k=0;
				for (int i=0; i<parts.Length; i++) {
					parts[i] = parts[i].Trim();
					if (parts[i] != "" && parts[i] != ",") {
						int min, max;
						if (ParseRange (parts[i], out min, out max)) {
							if (min != max) { // no range allowed at this point
								return false;
							}
							seq[k++] = min;
						} else {
							return false;
						}
					}
				} //for
				// k counts the stored values. It is below parts.Length when empty parts were
				// skipped.
				System.Array.Resize(ref seq, k); // truncate to right size
				return true;
			} else {
				seq = new int[0];
				return true;
			}
		} //ParseSequence ()
		///////////////////////////////////////////////////////////////////////////
		private bool ParseRange (string range, out int min, out int max) {
			if (range==null) {
				min=max=0;
				return false;
			}
			// Splits on spaces and allows at most two numbers. One number gives min == max, so "7"
			// gives 7..7, "2 9" gives 2..9, and "1 2 3" fails.
			string[] parts = range.Split(' ');
			string minString=null, maxString=null;
			for (int i=0; i<parts.Length; i++) {
				if (parts[i]!=null && parts[i]!="") {
					if (minString==null) {
						minString=parts[i].Trim();
					} else if (maxString==null) {
					  maxString=parts[i].Trim();
					} else {
						min=max=0;
						return false; // found more than 2 items
					}
				}
			} //for
			if (maxString == null)
				maxString = minString;
			// int.TryParse here uses the current culture without thousands grouping. On failure
			// both outputs are set to 0 and false is returned.
			if (!int.TryParse (minString, out min) ||
				!int.TryParse (maxString, out max)) {
				max=min=0;
				return false;
			} else {
				return true;
			}
		} // ParseRange ()
		///////////////////////////////////////////////////////////////////////////
		private void VvTsFileBrowseButton_Click(object sender, System.EventArgs e) {
			errorProvider1.Clear();
			// A new dialog is made on each click and disposed in finally, unlike the TS file
			// browse button, which reuses TsFileOpenFileDialog.
			System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
			try {
				dlg.Multiselect = false;
				dlg.CheckFileExists = true;
				dlg.Filter = "Transport Stream Files (*.ts;*.trp)|*.ts;*.trp" + "|All Types (*.*)|*.*";
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					tbVvTsFile.Text = dlg.FileName;
					System.Collections.ArrayList tsIdPairs = null;
					int tsRate = 0;
					// The rate found in the file replaces the typed V&V rate only when it is
					// positive. The service list is not used for the V&V file.
					if (AnalyseTsFile (dlg.FileName, ref tsIdPairs, ref tsRate)) {
						if (tsRate > 0)
							VvTsFileRate = tsRate;
					}
				} else {
					// Cancelling the dialog clears the file box, so OkButton_Click then reports
					// that no file is selected.
					tbVvTsFile.Text = System.String.Empty;
				}
			} catch (System.Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message,
					"Error",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Hand);
			} finally {
				dlg.Dispose();
			}
		}
//////////////////////////////////////////////////////////////////////////////
		private void EnableControls (bool prbsSel,
			bool tsSel,
			bool psdSel, bool pscSel, bool vvSelData, bool vvSelCommon, bool vvSelDinC, bool vvSelTsinC) {
			//////////////////////////////////////////////////////////////////////
			if (!tsSel && !prbsSel && !psdSel && !pscSel && !vvSelData && !vvSelCommon && !vvSelDinC && !vvSelTsinC) {
				// With no kind flagged, PRBS is chosen and its radio button checked, so some group
				// of fields is always enabled.
				prbsSel = true;
				rbPrbs.Checked = true;
			}
			//////////////////////////////////////////////////////////////////////
			tbPid.Enabled=prbsSel;
			lbPid.Enabled=prbsSel;
			lbP.Enabled=prbsSel;
			tbP.Enabled=prbsSel;
			lbQ.Enabled=prbsSel;
			tbQ.Enabled=prbsSel;
			//////////////////////////////////////////////////////////////////////
			lblTsMode.Enabled = tsSel || psdSel || pscSel;
			cbTsMode.Enabled = tsSel || psdSel || pscSel;
			tbTsFile.Enabled=tsSel || psdSel || pscSel;
			lbTsFile.Enabled=tsSel || psdSel || pscSel;
			lbTsFileRate.Enabled=tsSel || psdSel || pscSel;
			tbTsFileRate.Enabled=tsSel || psdSel || pscSel;
			lbTsFileRateBps.Enabled=tsSel || psdSel || pscSel;
			btTsFileBrowse.Enabled=tsSel || psdSel || pscSel;

			lbSvcPsd.Enabled   = psdSel;
			cbSvcSelPsd.Enabled = psdSel;
			lbNewTsIdPsd.Enabled = psdSel;
			tbNewTsIdPsd.Enabled = psdSel;

			//////////////////////////////////////////////////////////////////////
			lblVvModelMode.Enabled = vvSelData || vvSelCommon || vvSelDinC || vvSelTsinC;
			cbVvModelMode.Enabled = vvSelData || vvSelCommon || vvSelDinC || vvSelTsinC;

			lblRunLengths.Enabled=vvSelData;
			tbRunLengths.Enabled=vvSelData;

			lblNumRepetitions.Enabled = vvSelCommon || vvSelDinC || vvSelTsinC;
			tbNumRepetitions.Enabled = vvSelCommon || vvSelDinC || vvSelTsinC;
			lblComSlotItv.Enabled = vvSelCommon || vvSelDinC || vvSelTsinC;
			tbComSlotItv.Enabled = vvSelCommon || vvSelDinC || vvSelTsinC;

			lblNumEit.Enabled = vvSelCommon;
			tbNumEit.Enabled = vvSelCommon;
			lblPlpIdInCommonPlp.Enabled = vvSelDinC || vvSelTsinC;
			tbPlpIdInCommonPlp.Enabled = vvSelDinC || vvSelTsinC;

			tbVvTsFile.Enabled = vvSelTsinC;
			lbVvTsFile.Enabled = vvSelTsinC;
			lbVvTsFileRate.Enabled = vvSelTsinC;
			tbVvTsFileRate.Enabled = vvSelTsinC;
			lbVvTsFileRateBps.Enabled = vvSelTsinC;
			btVvTsFileBrowse.Enabled = vvSelTsinC;

			//////////////////////////////////////////////////////////////////////
			bool enable = tsSel || psdSel || pscSel ||
							(prbsSel && m_PrbsRateEnabled) ||
							vvSelData || vvSelCommon || vvSelDinC || vvSelTsinC;
			tbPlpTsRate.Enabled=enable;
			lbPlpTsRate.Enabled=enable;
			lbPlpTsRateBps.Enabled=enable;
		} //EnableControls ()
  //////////////////////////////////////////////////////////////////////////////
		private void OkButton_Click(object sender, System.EventArgs e) {
			// All numeric checks parse with NumberStyles.Any in the culture of the current thread,
			// so grouped text such as "1,000" is accepted where comma is the group separator.
			System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
			bool ok = true;
			int value;

			errorProvider1.Clear();

			if (rbFile.Checked) {
				// A TS file rate must be 1..214000000. The upper bound stays below int.MaxValue
				// (2147483647).
				if (!int.TryParse(tbTsFileRate.Text, System.Globalization.NumberStyles.Any, ci,out value)) {
					errorProvider1.SetError(tbTsFileRate,"must be > 0");
					return;
				} else if (value<=0) {
					errorProvider1.SetError(tbTsFileRate,"must be > 0");
					return;
				} else if (value>214000000) {
					errorProvider1.SetError(tbTsFileRate,"must be <= 214 Mb/s");
					return;
				}
			}

			// This chain reports at most one error and stops at the first failing check. The
			// branches for partial data, PRBS and V&V run only after the file name and the PLP TS
			// rate have passed.
			if (rbFile.Checked && tbTsFile.Text=="") {
				errorProvider1.SetError(btTsFileBrowse,"No file selected");
				return;
			} else if (!int.TryParse(tbPlpTsRate.Text, System.Globalization.NumberStyles.Any, ci,out value)) {
				errorProvider1.SetError(tbPlpTsRate,"must be > 0");
				return;
			} else if (value<0) {
				errorProvider1.SetError(tbPlpTsRate,"cannot be negative");
				return;
			} else if (value>214000000) {
				errorProvider1.SetError(tbPlpTsRate,"must be <= 214 Mb/s");
				return;
          } else if (rbFile.Checked && cbTsMode.SelectedIndex == TsMode_DataPsTs) { // Partial Ts Data Extraction
				if (this.SvcId < 0) {
					errorProvider1.SetError(cbSvcSelPsd, "No service selected");
					return;
				} else if (this.NewTsId < 0 || this.NewTsId > 65535) {
					errorProvider1.SetError(tbNewTsIdPsd,
						"Valid TS ID range: 0..65535");
					return;
				}
			} else if (rbPrbs.Checked) {
				// The PID and P errors are collected so both can be shown together before
				// returning. A Q error returns at once.
				bool valid = true;
				if (int.TryParse(tbPid.Text, System.Globalization.NumberStyles.Any, ci,out value)) {
					if (value < 0 || value > 8191) {
						valid = false;
						errorProvider1.SetError(tbPid,"Valid range: 0..8191");
					}
				} else {
					valid = false;
					errorProvider1.SetError(tbPid,"Valid range: 0..8191");
				}

				if (int.TryParse(tbP.Text, System.Globalization.NumberStyles.Any, ci,out value)) {
					if (value < 0) {
						valid = false;
						errorProvider1.SetError(tbP,"P must be >= 0");
					}
				} else {
					valid = false;
					errorProvider1.SetError(tbP,"P must be >= 0");
				}

				if (int.TryParse(tbQ.Text, System.Globalization.NumberStyles.Any, ci,out value)) {
					if (value < 0) {
						errorProvider1.SetError(tbQ,"Q must be > 0");
						return;
					}
				} else {
					errorProvider1.SetError(tbQ,"Q must be > 0");
					return;
				}

				if (!valid) {
					return;
				}
			} else if (rbVvModel.Checked) {
				bool bDataPlp = (cbVvModelMode.SelectedIndex == VvMode_DataPlp);
				bool bCommonPlp = (cbVvModelMode.SelectedIndex == VvMode_CommonPlp);
				bool bDinC = (cbVvModelMode.SelectedIndex == VvMode_DataPlpInCommonPlp);
				bool bTsinC = (cbVvModelMode.SelectedIndex == VvMode_TsFileInCommonPlp);

				int [] seq=null;
				// A run-length error is noted in ok, while a repetitions error returns at once.
				// The ok check below then stops for the run-length error.
				if (bDataPlp && !ParseSequence(tbRunLengths.Text, out seq)) {
					errorProvider1.SetError(tbRunLengths,"Contains invalid values");
					ok=false;
				}
				if ((bCommonPlp || bDinC || bTsinC) && !ParseSequence(tbNumRepetitions.Text, out seq)) {
					errorProvider1.SetError(tbNumRepetitions,"Contains invalid values");
					return;
				}
				if (!ok) {
					return;
				}
				// The three common-PLP modes need a slot interval; only common PLP needs the EIT
				// count; and the two data-in-common modes need a PLP id in 0..255.
				if (bCommonPlp || bDinC || bTsinC) {
					if (int.TryParse(tbComSlotItv.Text, System.Globalization.NumberStyles.Any, ci,out value)) {
						if (value < 0) {
							errorProvider1.SetError(tbComSlotItv, "Must be > 0");
							return;
						}
					} else {
						errorProvider1.SetError(tbComSlotItv, "Must be > 0");
						return;
					}
					if (bCommonPlp) {
						if (int.TryParse(tbNumEit.Text, System.Globalization.NumberStyles.Any, ci,out value)) {
							if (value < 0) {
								errorProvider1.SetError(tbNumEit, "Must be > 0");
								return;
							}
						} else {
							errorProvider1.SetError(tbNumEit, "Must be > 0");
							return;
						}
					}
					if (bDinC || bTsinC) {
						if (int.TryParse(tbPlpIdInCommonPlp.Text, System.Globalization.NumberStyles.Any, ci,out value)) {
							if (value<0 || value>255) {
								errorProvider1.SetError(tbPlpIdInCommonPlp, "Valid range 0..255");
								return;
							}
						} else {
							errorProvider1.SetError(tbPlpIdInCommonPlp, "Valid range 0..255");
							return;
						}
						if (bTsinC) {
							if (!int.TryParse(tbVvTsFileRate.Text, System.Globalization.NumberStyles.Any, ci,out value)) {
								errorProvider1.SetError(tbVvTsFileRate,"must be > 0");
								return;
							} else if (value<0) {
								errorProvider1.SetError(tbVvTsFileRate,"cannot be negative");
								return;
							} else if (value>214000000) {
								errorProvider1.SetError(tbVvTsFileRate,"must be <= 214 Mb/s");
								return;
							}
							if (tbVvTsFile.Text=="") {
								errorProvider1.SetError(btVvTsFileBrowse,"No file selected");
								return;
							}
						}
					}
				}
			}
			// Only a fully checked form reaches here. It hides the form and sets DialogResult to
			// OK.
			this.Hide();
			this.DialogResult=System.Windows.Forms.DialogResult.OK;

		} //OkButton_Click ()
		///////////////////////////////////////////////////////////////////////////
		private void TsFileBrowseButton_Click(object sender, System.EventArgs e) {
			errorProvider1.Clear();
			try {
				// The dialog settings are set again on each click, because the
				// TsFileOpenFileDialog member is reused.
				TsFileOpenFileDialog.Multiselect = false;
				TsFileOpenFileDialog.CheckFileExists = true;
				TsFileOpenFileDialog.Filter = "Transport Stream Files (*.ts;*.trp)|*.ts;*.trp" + "|All Types (*.*)|*.*";
				if (TsFileOpenFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					tbTsFile.Text = TsFileOpenFileDialog.FileName;
					System.Collections.ArrayList svcIds = null;
					int tsRate = 0;
					// A positive rate from the file replaces TsFileRate. The current SvcId is
					// passed, so a chosen service stays selected when the new file contains it.
					if (AnalyseTsFile(TsFile, ref svcIds, ref tsRate)) {
						if (tsRate > 0)
							TsFileRate = tsRate;
						PopulateSvcSelComboBox(svcIds, SvcId);
					} else {
						// When the file is not a transport stream, the combo box shows only the
						// placeholder and m_SvcIds is empty.
						SetNoProgsInSvcSelComboBox();
					}
				} else {
					tbTsFile.Text = System.String.Empty;
				}
			} catch (System.Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message,
					"Error",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Hand);
			}
		}
		///////////////////////////////////////////////////////////////////////////
		// A source kind or mode was chosen: enables its fields and clears the V&V fields that the
		// chosen V&V mode does not use, since SetPlpSource tells the modes apart by them.
		private void onSourceChanged(object sender, System.EventArgs e) {
			// During programmatic changes nothing is cleared or re-enabled; the calling method
			// sets the enabling itself.
			if (PreventRecursion)
				return;
			bool file = rbFile.Checked, vv = rbVvModel.Checked;
			int tsMode = cbTsMode.SelectedIndex, vvMode = cbVvModelMode.SelectedIndex;
			if (vv) {
				// For example, switching to VvMode_CommonPlp clears RunLengths and
				// PlpIdInCommonPlp but keeps NumRepetitions, ComSlotItv and NumEitPackets.
				if (vvMode != VvMode_DataPlp) {
					RunLengths = null;
				} else {
					NumRepetitions = null;
					ComSlotItv = -1;
				}
				if (vvMode != VvMode_CommonPlp)
					NumEitPackets = -1;
				if (vvMode != VvMode_DataPlpInCommonPlp && vvMode != VvMode_TsFileInCommonPlp)
					PlpIdInCommonPlp = -1;
			}
			// The service list is filled only when partial data extraction is chosen, the list is
			// still empty and a file is named. This happens when a file chosen in another mode was
			// never analysed for services.
			if (file && tsMode == TsMode_DataPsTs && m_SvcIds.Count == 0 && TsFile != "") {
				System.Collections.ArrayList svcIds = null;
				int tsRate = 0;
				if (AnalyseTsFile(TsFile, ref svcIds, ref tsRate))
					PopulateSvcSelComboBox(svcIds, SvcId);
				else
					SetNoProgsInSvcSelComboBox();
			}
			// Exactly one of the file flags or V&V flags is true for the current mode, unless PRBS
			// is checked.
			EnableControls(rbPrbs.Checked, file && tsMode == TsMode_FullTs, file && tsMode == TsMode_DataPsTs,
				file && tsMode == TsMode_CommonPsTs, vv && vvMode == VvMode_DataPlp, vv && vvMode == VvMode_CommonPlp,
				vv && vvMode == VvMode_DataPlpInCommonPlp, vv && vvMode == VvMode_TsFileInCommonPlp);
		}
		///////////////////////////////////////////////////////////////////////////
		private void OnSelectedSvcChanged(object sender, System.EventArgs e) {
			// The bounds check skips the "No services found" entry, which has no counterpart in
			// m_SvcIds, and the -1 of an empty selection.
			int idx = cbSvcSelPsd.SelectedIndex;
			if (idx >= 0 && idx < m_SvcIds.Count)
				SvcId = ((TsSvcIdPair)m_SvcIds[idx]).SvcId;
		}
		///////////////////////////////////////////////////////////////////////////
		// Reads the services (service id with its TS id) and the bit rate of a TS file; false if
		// the file holds no transport stream.
		private bool AnalyseTsFile(string fileName, ref System.Collections.ArrayList svcIds, ref int tsRate) {
			// The SortedList is keyed by service id and maps it to its TS id, so svcIds comes out
			// in ascending service id order.
			System.Collections.Generic.SortedList<int, int> services = new System.Collections.Generic.SortedList<int, int>();
			svcIds = new System.Collections.ArrayList();
			// On false, svcIds is an empty list and tsRate holds whatever Analyse left in it.
			if (!TsUtils.TsAnalyser.Analyse(fileName, services, ref tsRate))
				return false;
			foreach (System.Collections.Generic.KeyValuePair<int, int> svc in services)
				svcIds.Add(new TsSvcIdPair(svc.Key, svc.Value));
			return true;
		}
		///////////////////////////////////////////////////////////////////////////
		// Lists the services and selects selSvcId; with selSvcId not among them no service is
		// selected.
		private void PopulateSvcSelComboBox(System.Collections.ArrayList svcIds, int selSvcId) {
			// An empty list shows the placeholder instead, so the combo box is never left without
			// entries.
			if (svcIds.Count == 0) {
				SetNoProgsInSvcSelComboBox();
				return;
			}
			cbSvcSelPsd.Items.Clear();
			m_SvcIds.Clear();
			// SvcId is cleared before selecting. selSvcId is a copy, so the match below still
			// works. SvcId stays -1 unless OnSelectedSvcChanged runs for the selection made here.
			SvcId = -1;
			foreach (TsSvcIdPair svc in svcIds) {
				m_SvcIds.Add(svc);
				cbSvcSelPsd.Items.Add(svc.SvcId.ToString() + " (TS ID " + svc.TsId.ToString() + ")");
				if (svc.SvcId == selSvcId)
					cbSvcSelPsd.SelectedIndex = cbSvcSelPsd.Items.Count - 1;
			}
		}
		///////////////////////////////////////////////////////////////////////////
		private void SetNoProgsInSvcSelComboBox() {
			cbSvcSelPsd.Items.Clear();
			m_SvcIds.Clear();
			// The placeholder has no entry in m_SvcIds, so choosing it leaves SvcId unchanged.
			cbSvcSelPsd.Items.Add("No services found");
		}
		///////////////////////////////////////////////////////////////////////////
		}
}
