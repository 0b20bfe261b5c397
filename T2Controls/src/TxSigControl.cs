/*
 * A WinForms user control that edits a privately held TTxSigParams, covering the auxiliary stream
 * settings (TX ID, number of transmitters M, cells N, frames L) and the two FEF signature IDs.
 * Each editor's ValueChanged handler checks the raw value and converts it to the encoded field (P,
 * Q or R). It then sets e.Accepted, refreshes the P/Q/R labels and raises TxSigParamsChanged.
 * SetTxSigSettings loads an external object into the widgets while PreventRecursion is set, so the
 * handlers ignore those updates, then copies the object in and raises the event once. The FEF
 * controls stay disabled until SetFefLengthAllowsTxSig reports that the FEF length allows them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using T2Config;

namespace T2Controls
{
	/// <summary>
	/// TX Sig payload controls.  
	/// </summary>
    public class TxSigControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.GroupBox gbTxSigFef;
        private System.Windows.Forms.Label lbId2;
        private System.Windows.Forms.CheckBox cbTxSigFefEnable;
        private EvdariaNumUpDown nudId2Fef;
        private System.Windows.Forms.GroupBox gbTxSigAux;
        private System.Windows.Forms.CheckBox cbTxSigAuxEnable;
        private EvdariaNumUpDown nudId1Fef;
        private System.Windows.Forms.Label label3;
        private EvdariaNumUpDown nudNumFramesPerTxSig;
        private System.Windows.Forms.Label label5;
        private EvdariaNumUpDown nudTxIdAux;
        private System.Windows.Forms.Label label7;
        private EvdariaComboBox cbiNumAuxCells;
        private System.Windows.Forms.Label lbAuxQ;
        private System.Windows.Forms.Label lbAuxP;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lbAuxR;
        private System.Windows.Forms.Label label1;
        private EvdariaNumUpDown nudNumTx;
        private System.Windows.Forms.Label lblTxSigFefUse;
        private System.ComponentModel.Container components;

        /// <summary>
        /// While true, every change handler returns at once, without touching CurrentTxSig or
        /// raising TxSigParamsChanged.
        /// </summary>
        private bool preventRecursion;
        /// <summary>
        /// The parameters for the TX signalling of L1-FUTURE_EXT1
        /// </summary>
        private readonly TTxSigParams CurrentTxSig;

        /// <summary>
        /// indicator of whether the current FEF length allows FEF to be transmitted (already checking the option to signal FEF in L1 pre)
        /// </summary>
        private bool FefLengthAllowsTxSig;

        /// <summary>
        /// event raised when any setting on the form changes
        /// </summary>
        public event System.EventHandler TxSigParamsChanged;

        public TxSigControl()
        {
            // Created before UserInit runs, because UserInit calls UpdateTxSigAuxInfo, which reads
            // this object.
            CurrentTxSig = new TTxSigParams();

            //This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Must follow InitializeComponent, since it configures the controls created there.
            UserInit();
        }

        #region NET Data and Functions
        private void InitializeComponent()
        {
            gbTxSigFef = new System.Windows.Forms.GroupBox();
            this.nudId2Fef = new T2Controls.EvdariaNumUpDown();
            this.nudId1Fef = new T2Controls.EvdariaNumUpDown();
            this.lbId2 = new System.Windows.Forms.Label();
            this.lblTxSigFefUse = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbTxSigFefEnable = new System.Windows.Forms.CheckBox();
            this.gbTxSigAux = new System.Windows.Forms.GroupBox();
            this.cbiNumAuxCells = new T2Controls.EvdariaComboBox();
            this.cbTxSigAuxEnable = new System.Windows.Forms.CheckBox();
            this.nudTxIdAux = new T2Controls.EvdariaNumUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.nudNumTx = new T2Controls.EvdariaNumUpDown();
            this.nudNumFramesPerTxSig = new T2Controls.EvdariaNumUpDown();
            this.lbAuxQ = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbAuxP = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lbAuxR = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gbTxSigFef.SuspendLayout();
            this.gbTxSigAux.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbTxSigFef
            // 
            this.gbTxSigFef.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbTxSigFef.Controls.Add(this.nudId2Fef);
            this.gbTxSigFef.Controls.Add(this.nudId1Fef);
            this.gbTxSigFef.Controls.Add(this.lbId2);
            this.gbTxSigFef.Controls.Add(this.lblTxSigFefUse);
            this.gbTxSigFef.Controls.Add(this.label3);
            this.gbTxSigFef.Controls.Add(this.cbTxSigFefEnable);
            this.gbTxSigFef.Location = new System.Drawing.Point(0, 103);
            this.gbTxSigFef.Name = "gbTxSigFef";
            this.gbTxSigFef.Size = new System.Drawing.Size(829, 44);
            this.gbTxSigFef.TabIndex = 1;
            this.gbTxSigFef.TabStop = false;
            this.gbTxSigFef.Text = "TX Sig FEF";
            // 
            // nudId2Fef
            // 
            this.nudId2Fef.Location = new System.Drawing.Point(201, 18);
            this.nudId2Fef.Name = "nudId2Fef";
            this.nudId2Fef.Size = new System.Drawing.Size(35, 20);
            this.nudId2Fef.TabIndex = 4;
            this.nudId2Fef.ToolTipText = null;
            // 
            // nudId1Fef
            // 
            this.nudId1Fef.Location = new System.Drawing.Point(119, 18);
            this.nudId1Fef.Name = "nudId1Fef";
            this.nudId1Fef.Size = new System.Drawing.Size(35, 20);
            this.nudId1Fef.TabIndex = 2;
            this.nudId1Fef.ToolTipText = null;
            // 
            // lbId2
            // 
            this.lbId2.AutoSize = true;
            this.lbId2.Location = new System.Drawing.Point(174, 22);
            this.lbId2.Name = "lbId2";
            this.lbId2.Size = new System.Drawing.Size(27, 13);
            this.lbId2.TabIndex = 3;
            this.lbId2.Text = "ID2:";
            // 
            // lblTxSigFefUse
            // 
            this.lblTxSigFefUse.AutoSize = true;
            this.lblTxSigFefUse.Location = new System.Drawing.Point(254, 22);
            this.lblTxSigFefUse.Name = "lblTxSigFefUse";
            this.lblTxSigFefUse.Size = new System.Drawing.Size(380, 13);
            this.lblTxSigFefUse.TabIndex = 5;
            this.lblTxSigFefUse.Text = "(To use,  FEF generation must be enabled and FEF length must be >= 162212 )";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(92, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(27, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "ID1:";
            // 
            // cbTxSigFefEnable
            // 
            this.cbTxSigFefEnable.AutoSize = true;
            this.cbTxSigFefEnable.Location = new System.Drawing.Point(7, 20);
            this.cbTxSigFefEnable.Name = "cbTxSigFefEnable";
            this.cbTxSigFefEnable.Size = new System.Drawing.Size(59, 17);
            this.cbTxSigFefEnable.TabIndex = 0;
            this.cbTxSigFefEnable.Text = "Enable";
            this.cbTxSigFefEnable.UseVisualStyleBackColor = true;
            this.cbTxSigFefEnable.CheckedChanged += new System.EventHandler(cbTxSigFefEnable_CheckedChanged);
            // 
            // gbTxSigAux
            // 
            this.gbTxSigAux.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbTxSigAux.Controls.Add(this.cbiNumAuxCells);
            this.gbTxSigAux.Controls.Add(this.cbTxSigAuxEnable);
            this.gbTxSigAux.Controls.Add(this.nudTxIdAux);
            this.gbTxSigAux.Controls.Add(this.label7);
            this.gbTxSigAux.Controls.Add(this.nudNumTx);
            this.gbTxSigAux.Controls.Add(this.nudNumFramesPerTxSig);
            this.gbTxSigAux.Controls.Add(this.lbAuxQ);
            this.gbTxSigAux.Controls.Add(this.label5);
            this.gbTxSigAux.Controls.Add(this.lbAuxP);
            this.gbTxSigAux.Controls.Add(this.label9);
            this.gbTxSigAux.Controls.Add(this.lbAuxR);
            this.gbTxSigAux.Controls.Add(this.label1);
            this.gbTxSigAux.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gbTxSigAux.Location = new System.Drawing.Point(0, 3);
            this.gbTxSigAux.Name = "gbTxSigAux";
            this.gbTxSigAux.Size = new System.Drawing.Size(829, 94);
            this.gbTxSigAux.TabIndex = 0;
            this.gbTxSigAux.TabStop = false;
            this.gbTxSigAux.Text = "TX SIG Aux Streams";
            // 
            // cbiNumAuxCells
            // 
            this.cbiNumAuxCells.Location = new System.Drawing.Point(374, 41);
            this.cbiNumAuxCells.Name = "cbiNumAuxCells";
            this.cbiNumAuxCells.Size = new System.Drawing.Size(70, 21);
            this.cbiNumAuxCells.TabIndex = 7;
            this.cbiNumAuxCells.ToolTipText = null;
            // 
            // cbTxSigAuxEnable
            // 
            this.cbTxSigAuxEnable.AutoSize = true;
            this.cbTxSigAuxEnable.Location = new System.Drawing.Point(7, 16);
            this.cbTxSigAuxEnable.Name = "cbTxSigAuxEnable";
            this.cbTxSigAuxEnable.Size = new System.Drawing.Size(59, 17);
            this.cbTxSigAuxEnable.TabIndex = 0;
            this.cbTxSigAuxEnable.Text = "Enable";
            this.cbTxSigAuxEnable.UseVisualStyleBackColor = true;
            this.cbTxSigAuxEnable.CheckedChanged += new System.EventHandler(cbTxSigAuxEnable_CheckedChanged);
            // 
            // nudTxIdAux
            // 
            this.nudTxIdAux.Location = new System.Drawing.Point(119, 14);
            this.nudTxIdAux.Name = "nudTxIdAux";
            this.nudTxIdAux.Size = new System.Drawing.Size(70, 20);
            this.nudTxIdAux.TabIndex = 2;
            this.nudTxIdAux.ToolTipText = null;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(81, 18);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(38, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "TX ID:";
            // 
            // nudNumTx
            // 
            this.nudNumTx.AutoScroll = true;
            this.nudNumTx.Location = new System.Drawing.Point(374, 15);
            this.nudNumTx.Name = "nudNumTx";
            this.nudNumTx.Size = new System.Drawing.Size(70, 20);
            this.nudNumTx.TabIndex = 4;
            this.nudNumTx.ToolTipText = null;
            //
            // nudNumFramesPerTxSig
            //
            this.nudNumFramesPerTxSig.AutoScroll = true;
            this.nudNumFramesPerTxSig.Location = new System.Drawing.Point(374, 68);
            this.nudNumFramesPerTxSig.Name = "nudNumFramesPerTxSig";
            this.nudNumFramesPerTxSig.Size = new System.Drawing.Size(70, 20);
            this.nudNumFramesPerTxSig.TabIndex = 10;
            this.nudNumFramesPerTxSig.ToolTipText = null;
            // 
            // lbAuxQ
            // 
            this.lbAuxQ.AutoSize = true;
            this.lbAuxQ.Location = new System.Drawing.Point(450, 45);
            this.lbAuxQ.Name = "lbAuxQ";
            this.lbAuxQ.Size = new System.Drawing.Size(51, 13);
            this.lbAuxQ.TabIndex = 8;
            this.lbAuxQ.Text = "(Q = 100)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(207, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(167, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "#T2-Frames per TX-SIG frame (L):";
            // 
            // lbAuxP
            // 
            this.lbAuxP.AutoSize = true;
            this.lbAuxP.Location = new System.Drawing.Point(450, 18);
            this.lbAuxP.Name = "lbAuxP";
            this.lbAuxP.Size = new System.Drawing.Size(51, 13);
            this.lbAuxP.TabIndex = 5;
            this.lbAuxP.Text = "(R = 100)";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(233, 45);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(141, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "#Cells per TX  per frame (N):";
            // 
            // lbAuxR
            // 
            this.lbAuxR.AutoSize = true;
            this.lbAuxR.Location = new System.Drawing.Point(450, 72);
            this.lbAuxR.Name = "lbAuxR";
            this.lbAuxR.Size = new System.Drawing.Size(51, 13);
            this.lbAuxR.TabIndex = 11;
            this.lbAuxR.Text = "(R = 100)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(325, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "#TX (M):";
            // 
            // TxSigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbTxSigAux);
            this.Controls.Add(this.gbTxSigFef);
            this.Name = "TxSigControl";
            this.Size = new System.Drawing.Size(829, 416);
            this.gbTxSigFef.ResumeLayout(false);
            this.gbTxSigFef.PerformLayout();
            this.gbTxSigAux.ResumeLayout(false);
            this.gbTxSigAux.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region USER Data and Functions
		/// <summary>
		/// Initialize the controls
		/// Sets the numeric up downs
		/// </summary>
	    private void UserInit()
	    {
	        // The CheckedChanged handlers are already wired by InitializeComponent, so the guard
	        // stops the Checked assignments below from reaching CurrentTxSig or firing the event
	        // during construction.
	        PreventRecursion = true;
	        FefLengthAllowsTxSig = false;
			
			//TX Sig settings
			cbTxSigAuxEnable.Checked = false;
	        EnableTxSigAuxControls(cbTxSigAuxEnable.Checked);
			
			cbTxSigFefEnable.Checked = false;
	        // FefLengthAllowsTxSig is false here, so the FEF enable box and both ID spinners start
	        // disabled until SetFefLengthAllowsTxSig(true) is called.
	        EnableTxSigFefControls(FefLengthAllowsTxSig, cbTxSigFefEnable.Checked);

			//TX Sig ID
			nudTxIdAux.Init(1, 1, false, 1, 3071, 1, 1, null, null, "Transmitter ID");
			
			//Number of TX
			nudNumTx.Init(3, 3, false, 3, 1023, 3, 1, null, null, "Number of transmitters which can be signalled");

			// The item values 0 to 15 are the stored Q, and the text shown is 2 to the power Q.
			// For example, selecting value 3 displays "8" cells.
			cbiNumAuxCells.Init(new object[]{0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 
												10, 11, 12, 13, 14, 15},
								new string[]{"1", "2", "4", "8", "16", "32", "64", "128", "256", "512", 
												"1024", "2048", "4096", "8192", "16384", "32768"}, 
												1,"Number of cells in the auxiliary stream per transmitter per frame");
			
			//Number of TX-SIG frame per T2 Frame
			nudNumFramesPerTxSig.Init(1, 1, false, 1, 256, 1, 1, null, null, "Number of T2 frames per TX-SIG frame");
	
			//TX Sig ID for the symbol epriods signalled by  FEF parts 1 and 2
			nudId1Fef.Init(1, 1, false, 0, 7, 0, 1, null, null, "TX ID for the first signature period");
			nudId2Fef.Init(1, 1, false, 0, 7, 0, 1, null, null, "TX ID for the second signature period");

			// Fills the P/Q/R labels from the freshly constructed CurrentTxSig before any value
			// handler is attached.
			UpdateTxSigAuxInfo();
			
			// The value handlers are attached only after every Init call above, so Init cannot
			// drive them.
			this.nudTxIdAux.ValueChanged += new ValueChangedEventHandler(OnTxIdAuxChanged);
			this.nudNumTx.ValueChanged += new ValueChangedEventHandler(OnNumTxChanged);
			this.cbiNumAuxCells.ValueChanged += new ValueChangedEventHandler(OnNumCellsChanged);
			this.nudNumFramesPerTxSig.ValueChanged += new ValueChangedEventHandler(OnNumFramesChanged);
			this.nudId1Fef.ValueChanged += new ValueChangedEventHandler(OnId1FefChanged);
			this.nudId2Fef.ValueChanged += new ValueChangedEventHandler(OnId2FefChanged);
	
			this.PreventRecursion = false;
	    }
		/// <summary>
		/// Enable/Disable the Aux controls
		/// </summary>
		/// <param name="enable">flag indicating whether to enable or disable the controls</param>
		private void EnableTxSigAuxControls(bool enable)
		{	            
			nudTxIdAux.Enabled = enable;
            nudNumTx.Enabled = enable;
            cbiNumAuxCells.Enabled = enable;
            nudNumFramesPerTxSig.Enabled = enable;	            
		}
		/// <summary>
		/// Enable/Disable the FEF controls
		/// </summary>
		/// <param name="allowed">is the control allowed at this time (for example it is not allowed if FEF length is &lt;162,212)</param>
		/// <param name="enable">flag indicating whether to enable or disable the controls</param>
		private void EnableTxSigFefControls(bool allowed, bool enable)
		{
	            // The enable box depends only on allowed, while the ID spinners need both allowed
	            // and enable.
	            cbTxSigFefEnable.Enabled = allowed;

			nudId1Fef.Enabled = enable && allowed;
            nudId2Fef.Enabled = enable && allowed;
		}

		private void OnTxIdAuxChanged(object sender, ValueChangedEventArgs e)
		{
			if (!PreventRecursion)
			{
				int value = decimal.ToInt32((decimal)e.Value);
				if (value >= 0 && value <= 3071)
				{
					e.Accepted = true;
					CurrentTxSig.TxSigAuxId = value;
					UpdateTxSigAuxInfo();
					RaiseTxSigParamsChanged();
				}
				else
					e.Accepted = false;
			}
		}

		private void OnNumTxChanged(object sender, ValueChangedEventArgs e)
		{
			if (!PreventRecursion)
			{
				int value = decimal.ToInt32((decimal)e.Value);
				// M is accepted only in 3..3072 and only when it is a multiple of 3.
				if (value >= 3 && value <= 3072)
				{
					// Integer division; the remainder test on the next line rejects values such as
					// 10, where p = 3 and 10 - 9 = 1.
					int p = value/3;
					if (value - (p * 3) == 0)	//Verify that (P + 1) * 3 = TxSigSignalM
					{
						e.Accepted = true;
						// Stored as P = M/3 - 1. For example, M = 9 gives p = 3 and P = 2, and M =
						// 3072 gives P = 1023.
						CurrentTxSig.TxSigAuxP = p - 1;
						UpdateTxSigAuxInfo();
						RaiseTxSigParamsChanged();
					}
					else
						e.Accepted = false;			
				}
				else
					e.Accepted = false;
			}
		}

		private void OnNumCellsChanged(object sender, ValueChangedEventArgs e)
		{
			if (!PreventRecursion)
			{
				// The combo values are the boxed ints from Init, so a direct cast is used. Q holds
				// the exponent, not the cell count.
				int q = (int)e.Value;
				e.Accepted = true;
				CurrentTxSig.TxSigAuxQ = q;
				UpdateTxSigAuxInfo();
				RaiseTxSigParamsChanged();
			}
		}
		
		private void OnNumFramesChanged(object sender, ValueChangedEventArgs e)
		{
			if (!PreventRecursion)
			{
				// The spinner shows L, and R is stored as L - 1, so L = 1..256 maps to R = 0..255.
				// For example, L = 4 gives R = 3.
				int value = decimal.ToInt32((decimal)e.Value) - 1;
				if (value >= 0 && value <= 255)
				{
					e.Accepted = true;
					CurrentTxSig.TxSigAuxR = value;
					UpdateTxSigAuxInfo();
					RaiseTxSigParamsChanged();
				}
				else
					e.Accepted = false;

			}
		}
		
		private void OnId1FefChanged(object sender, ValueChangedEventArgs e)
		{
			if (!PreventRecursion)
			{
				// The FEF IDs are limited to 0..7. Unlike the aux handlers, they do not refresh
				// the P/Q/R labels.
				int value = decimal.ToInt32((decimal)e.Value);
				if (value >= 0 && value <= 7)
				{
					e.Accepted = true;
					CurrentTxSig.TxSigFefId1 = value;
					RaiseTxSigParamsChanged();
				}
				else
					e.Accepted = false;

			}
		}

		private void OnId2FefChanged(object sender, ValueChangedEventArgs e)
		{
			if (!PreventRecursion)
			{
				int value = decimal.ToInt32((decimal)e.Value);
				if (value >= 0 && value <= 7)
				{
					e.Accepted = true;
					CurrentTxSig.TxSigFefId2 = value;
					RaiseTxSigParamsChanged();
				}
				else
					e.Accepted = false;

			}
		}
		
		/// <summary>
		/// Set the TxSig values to the values requested
		/// </summary>
		/// <param name="txSig">the tx sig values</param>
		public void SetTxSigSettings(TTxSigParams txSig)
		{
            // Together with minNumCells, this inverts OnNumTxChanged: M = (P + 1) * 3, so P = 2
            // shows as 9.
            int txSigMultiple = 3;  //3 x (p + 1)  where p ranges between 0 and 340
            int minNumCells = 1;  //minimum number of cells signalled per TX id

			// Guards every widget update below so the change handlers do not write partial values
			// into CurrentTxSig or raise events one by one.
			PreventRecursion = true;
			EnableTxSigAuxControls(txSig.TxSigAuxEnable);
			cbTxSigAuxEnable.Checked = txSig.TxSigAuxEnable;
			nudTxIdAux.SetValue(txSig.TxSigAuxId);
            nudNumTx.SetValue((txSig.TxSigAuxP + minNumCells) * txSigMultiple);	//forced to multiple of 3
            cbiNumAuxCells.SetSelection(txSig.TxSigAuxQ);
			// R is shown as L = R + 1, the inverse of OnNumFramesChanged.
			nudNumFramesPerTxSig.SetValue(txSig.TxSigAuxR + 1);
				
			//Set the TxSig FEF controls
			EnableTxSigFefControls(FefLengthAllowsTxSig, txSig.TxSigFefEnable);
			cbTxSigFefEnable.Checked = txSig.TxSigFefEnable;
			nudId1Fef.SetValue(txSig.TxSigFefId1);
			nudId2Fef.SetValue(txSig.TxSigFefId2);
			PreventRecursion = false;

			// Runs after the guard is cleared. The readonly CurrentTxSig is updated in place
			// through op_Assign, then the labels refresh and a single change event is raised.
			CurrentTxSig.op_Assign(txSig);
			UpdateTxSigAuxInfo();
            RaiseTxSigParamsChanged();
		}
		
		/// <summary>
		/// Set whether the FEF length allows the TX Sig FEF to be transmitted
		/// </summary>
		/// <param name="allowed">Indidcate whether the FEF length allows the TX Sig to be transmitted</param>
		public void SetFefLengthAllowsTxSig(bool allowed)
		{
			FefLengthAllowsTxSig = allowed;
			// Only re-applies enablement with the stored FEF enable flag; it neither changes
			// CurrentTxSig nor raises TxSigParamsChanged.
			EnableTxSigFefControls(FefLengthAllowsTxSig, CurrentTxSig.TxSigFefEnable);
		}

		/// <summary>
		/// Reads the GUI and returns a TxSig settings
		/// </summary>
		/// <returns></returns>
		public TTxSigParams GetTxSigSettings()
		{
			// Returns a new TTxSigParams filled through op_Assign, not the CurrentTxSig reference
			// itself.
			TTxSigParams txSigSettings = new TTxSigParams();
			txSigSettings.op_Assign(CurrentTxSig);

			return txSigSettings;
		}

		/// <summary>
		/// Update the numbers shown to the user as p and q from M and N
		/// </summary>
		private void UpdateTxSigAuxInfo()
		{
			// The labels show the encoded P, Q and R only while the aux stream is enabled, and are
			// blanked otherwise.
			if (CurrentTxSig.TxSigAuxEnable)
			{
				this.lbAuxP.Text = "( P=" + CurrentTxSig.TxSigAuxP.ToString() + " )";
				this.lbAuxQ.Text = "( Q=" + CurrentTxSig.TxSigAuxQ.ToString() + " )";
				this.lbAuxR.Text = "( R=" + CurrentTxSig.TxSigAuxR.ToString() + " )";
			}
			else
			{
				this.lbAuxP.Text = "";
				this.lbAuxQ.Text = "";
				this.lbAuxR.Text = "";
			}
		}

		private void cbTxSigAuxEnable_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!PreventRecursion)
			{
				// Enablement is updated before CurrentTxSig, and UpdateTxSigAuxInfo runs
				// afterwards so the labels reflect the new enable flag.
				EnableTxSigAuxControls(this.cbTxSigAuxEnable.Checked);
				CurrentTxSig.TxSigAuxEnable = this.cbTxSigAuxEnable.Checked;
				UpdateTxSigAuxInfo();
				RaiseTxSigParamsChanged();
			}
		}

		private void cbTxSigFefEnable_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!PreventRecursion)
			{
				// Re-evaluated against FefLengthAllowsTxSig, so checking the box cannot enable the
				// ID spinners while the FEF length disallows them.
				EnableTxSigFefControls(FefLengthAllowsTxSig, cbTxSigFefEnable.Checked);
				CurrentTxSig.TxSigFefEnable = this.cbTxSigFefEnable.Checked;
				RaiseTxSigParamsChanged();
			}
		}

		/// <summary>
		/// Raise the TxSigParamsChanged event if anyone is listening
		/// </summary>
		private void RaiseTxSigParamsChanged()
		{
			// Copying the delegate to a local before the null check avoids invoking null if the
			// last subscriber is removed between the check and the call.
			System.EventHandler handler = TxSigParamsChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

        private bool PreventRecursion
        {
            get
            {
                return preventRecursion;
            }
            set
            {
                preventRecursion = value;
            }
        }
        #endregion

        #region Implements the IDisposable
        #pragma warning disable 1591 //disables missing XML comment messages for the methods beneath

        private void DisposeManaged()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(
            [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // On an explicit dispose, the designer components are released first. The finally
            // block makes sure base.Dispose(true) still runs if that throws.
            if (disposing)
            {
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path, only the base class is disposed, and components is left
                // untouched.
                base.Dispose(false);
            }
        }
        #pragma warning restore 1591 //Restores missing XML comment messages for the methods beneath
        #endregion
    }
}
