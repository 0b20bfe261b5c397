#pragma warning disable 1591

namespace T2Controls
{
	partial class PlpSourceDialog
	{
		/// <summary>
		///  Method for supporting the Designer - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btTsFileBrowse = new System.Windows.Forms.Button();
			this.lbPlpTsRate = new System.Windows.Forms.Label();
			this.tbPlpTsRate = new System.Windows.Forms.TextBox();
			this.OkButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.TsFileOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.label1 = new System.Windows.Forms.Label();
			this.tbTsFile = new System.Windows.Forms.TextBox();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.lbPlpTsRateBps = new System.Windows.Forms.Label();
			this.rbFile = new System.Windows.Forms.RadioButton();
			this.rbPrbs = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.tbPid = new System.Windows.Forms.TextBox();
			this.lbTsFile = new System.Windows.Forms.Label();
			this.lbPid = new System.Windows.Forms.Label();
			this.tbP = new System.Windows.Forms.TextBox();
			this.lbP = new System.Windows.Forms.Label();
			this.tbQ = new System.Windows.Forms.TextBox();
			this.lbQ = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tbRunLengths = new System.Windows.Forms.TextBox();
			this.tbNumRepetitions = new System.Windows.Forms.TextBox();
			this.tbNewTsIdPsd = new System.Windows.Forms.TextBox();
			this.lbNewTsIdPsd = new System.Windows.Forms.Label();
			this.cbSvcSelPsd = new System.Windows.Forms.ComboBox();
			this.lbSvcPsd = new System.Windows.Forms.Label();
			this.cbTsMode = new System.Windows.Forms.ComboBox();
			this.lblTsMode = new System.Windows.Forms.Label();
			this.rbVvModel = new System.Windows.Forms.RadioButton();
			this.lblVvModel = new System.Windows.Forms.Label();
			this.lblRunLengths = new System.Windows.Forms.Label();
			this.lblNumRepetitions = new System.Windows.Forms.Label();
			this.tbComSlotItv = new System.Windows.Forms.TextBox();
			this.lblComSlotItv = new System.Windows.Forms.Label();
			this.tbNumEit = new System.Windows.Forms.TextBox();
			this.lblNumEit = new System.Windows.Forms.Label();
			this.tbPlpIdInCommonPlp = new System.Windows.Forms.TextBox();
			this.lblPlpIdInCommonPlp = new System.Windows.Forms.Label();
			this.lblVvModelMode = new System.Windows.Forms.Label();
			this.cbVvModelMode = new System.Windows.Forms.ComboBox();
			this.tbVvTsFile = new System.Windows.Forms.TextBox();
			this.lbVvTsFile = new System.Windows.Forms.Label();
			this.btVvTsFileBrowse = new System.Windows.Forms.Button();
			this.tbVvTsFileRate = new System.Windows.Forms.TextBox();
			this.lbVvTsFileRate = new System.Windows.Forms.Label();
			this.lbVvTsFileRateBps = new System.Windows.Forms.Label();
			this.tbTsFileRate = new System.Windows.Forms.TextBox();
			this.lbTsFileRate = new System.Windows.Forms.Label();
			this.lbTsFileRateBps = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// btTsFileBrowse
			// 
			this.btTsFileBrowse.Location = new System.Drawing.Point(580, 74);
			this.btTsFileBrowse.Name = "btTsFileBrowse";
			this.btTsFileBrowse.Size = new System.Drawing.Size(75, 23);
			this.btTsFileBrowse.TabIndex = 16;
			this.btTsFileBrowse.Text = "Browse...";
			this.btTsFileBrowse.UseVisualStyleBackColor = true;
			this.btTsFileBrowse.Click += new System.EventHandler(this.TsFileBrowseButton_Click);
			// 
			// lbPlpTsRate
			// 
			this.lbPlpTsRate.AutoSize = true;
			this.lbPlpTsRate.Location = new System.Drawing.Point(128, 337);
			this.lbPlpTsRate.Name = "lbPlpTsRate";
			this.lbPlpTsRate.Size = new System.Drawing.Size(62, 13);
			this.lbPlpTsRate.TabIndex = 42;
			this.lbPlpTsRate.Text = "PLP bitrate:";
			// 
			// tbPlpTsRate
			// 
			this.tbPlpTsRate.AllowDrop = true;
			this.tbPlpTsRate.Location = new System.Drawing.Point(190, 333);
			this.tbPlpTsRate.Name = "tbPlpTsRate";
			this.tbPlpTsRate.Size = new System.Drawing.Size(100, 20);
			this.tbPlpTsRate.TabIndex = 43;
			this.tbPlpTsRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.toolTip1.SetToolTip(this.tbPlpTsRate, "Transport Stream bitrate of the PLP. Must be set to zero if no ISSY is used.");
			// 
			// OkButton
			// 
			this.OkButton.Location = new System.Drawing.Point(493, 369);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(75, 23);
			this.OkButton.TabIndex = 45;
			this.OkButton.Text = "OK";
			this.OkButton.UseVisualStyleBackColor = true;
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// CancelButton
			// 
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton.Location = new System.Drawing.Point(580, 369);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new System.Drawing.Size(75, 23);
			this.CancelButton.TabIndex = 46;
			this.CancelButton.Text = "Cancel";
			this.CancelButton.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(29, 52);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "TS-File";
			// 
			// tbTsFile
			// 
			this.tbTsFile.Location = new System.Drawing.Point(190, 75);
			this.tbTsFile.Name = "tbTsFile";
			this.tbTsFile.Size = new System.Drawing.Size(378, 20);
			this.tbTsFile.TabIndex = 15;
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// lbPlpTsRateBps
			// 
			this.lbPlpTsRateBps.AutoSize = true;
			this.lbPlpTsRateBps.Location = new System.Drawing.Point(290, 337);
			this.lbPlpTsRateBps.Name = "lbPlpTsRateBps";
			this.lbPlpTsRateBps.Size = new System.Drawing.Size(24, 13);
			this.lbPlpTsRateBps.TabIndex = 44;
			this.lbPlpTsRateBps.Text = "bps";
			// 
			// rbFile
			// 
			this.rbFile.AutoSize = true;
			this.rbFile.Location = new System.Drawing.Point(12, 52);
			this.rbFile.Name = "rbFile";
			this.rbFile.Size = new System.Drawing.Size(14, 13);
			this.rbFile.TabIndex = 2;
			this.rbFile.TabStop = true;
			this.rbFile.UseVisualStyleBackColor = true;
			this.rbFile.CheckedChanged += new System.EventHandler(this.onSourceChanged);
			// 
			// rbPrbs
			// 
			this.rbPrbs.AutoSize = true;
			this.rbPrbs.Location = new System.Drawing.Point(12, 12);
			this.rbPrbs.Name = "rbPrbs";
			this.rbPrbs.Size = new System.Drawing.Size(14, 13);
			this.rbPrbs.TabIndex = 0;
			this.rbPrbs.TabStop = true;
			this.rbPrbs.UseVisualStyleBackColor = true;
			this.rbPrbs.CheckedChanged += new System.EventHandler(this.onSourceChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(29, 12);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(115, 13);
			this.label3.TabIndex = 1;
			this.label3.Text = "O151 PRBS test signal";
			// 
			// tbPid
			// 
			this.tbPid.Location = new System.Drawing.Point(190, 8);
			this.tbPid.Name = "tbPid";
			this.tbPid.Size = new System.Drawing.Size(66, 20);
			this.tbPid.TabIndex = 7;
			this.tbPid.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lbTsFile
			// 
			this.lbTsFile.AutoSize = true;
			this.lbTsFile.Location = new System.Drawing.Point(158, 79);
			this.lbTsFile.Name = "lbTsFile";
			this.lbTsFile.Size = new System.Drawing.Size(32, 13);
			this.lbTsFile.TabIndex = 14;
			this.lbTsFile.Text = "Path:";
			// 
			// lbPid
			// 
			this.lbPid.AutoSize = true;
			this.lbPid.Location = new System.Drawing.Point(162, 12);
			this.lbPid.Name = "lbPid";
			this.lbPid.Size = new System.Drawing.Size(28, 13);
			this.lbPid.TabIndex = 6;
			this.lbPid.Text = "PID:";
			// 
			// tbP
			// 
			this.tbP.Location = new System.Drawing.Point(412, 9);
			this.tbP.Name = "tbP";
			this.tbP.Size = new System.Drawing.Size(66, 20);
			this.tbP.TabIndex = 9;
			this.tbP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.toolTip1.SetToolTip(this.tbP, "Number of nullpackets inserted each time");
			// 
			// lbP
			// 
			this.lbP.AutoSize = true;
			this.lbP.Location = new System.Drawing.Point(293, 13);
			this.lbP.Name = "lbP";
			this.lbP.Size = new System.Drawing.Size(119, 13);
			this.lbP.TabIndex = 8;
			this.lbP.Text = "Null packet insertion  P:";
			// 
			// tbQ
			// 
			this.tbQ.Location = new System.Drawing.Point(502, 10);
			this.tbQ.Name = "tbQ";
			this.tbQ.Size = new System.Drawing.Size(66, 20);
			this.tbQ.TabIndex = 11;
			this.tbQ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.toolTip1.SetToolTip(this.tbQ, "Frequency of nullpackets insertion in  packets");
			// 
			// lbQ
			// 
			this.lbQ.AutoSize = true;
			this.lbQ.Location = new System.Drawing.Point(484, 13);
			this.lbQ.Name = "lbQ";
			this.lbQ.Size = new System.Drawing.Size(18, 13);
			this.lbQ.TabIndex = 10;
			this.lbQ.Text = "Q:";
			// 
			// tbRunLengths
			// 
			this.tbRunLengths.Location = new System.Drawing.Point(190, 192);
			this.tbRunLengths.Name = "tbRunLengths";
			this.tbRunLengths.Size = new System.Drawing.Size(378, 20);
			this.tbRunLengths.TabIndex = 27;
			this.toolTip1.SetToolTip(this.tbRunLengths, "Run lengths separated by commas. ");
			// 
			// tbNumRepetitions
			// 
			this.tbNumRepetitions.Location = new System.Drawing.Point(190, 218);
			this.tbNumRepetitions.Name = "tbNumRepetitions";
			this.tbNumRepetitions.Size = new System.Drawing.Size(378, 20);
			this.tbNumRepetitions.TabIndex = 29;
			this.toolTip1.SetToolTip(this.tbNumRepetitions, "Number of repetitions separated by commas. ");
			// 
			// tbNewTsIdPsd
			// 
			this.tbNewTsIdPsd.Location = new System.Drawing.Point(502, 127);
			this.tbNewTsIdPsd.Name = "tbNewTsIdPsd";
			this.tbNewTsIdPsd.Size = new System.Drawing.Size(66, 20);
			this.tbNewTsIdPsd.TabIndex = 23;
			this.tbNewTsIdPsd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lbNewTsIdPsd
			// 
			this.lbNewTsIdPsd.AutoSize = true;
			this.lbNewTsIdPsd.Location = new System.Drawing.Point(439, 131);
			this.lbNewTsIdPsd.Name = "lbNewTsIdPsd";
			this.lbNewTsIdPsd.Size = new System.Drawing.Size(63, 13);
			this.lbNewTsIdPsd.TabIndex = 22;
			this.lbNewTsIdPsd.Text = "New TS ID:";
			// 
			// cbSvcSelPsd
			// 
			this.cbSvcSelPsd.FormattingEnabled = true;
			this.cbSvcSelPsd.Items.AddRange(new object[] {
            "1 Nederland 1"});
			this.cbSvcSelPsd.Location = new System.Drawing.Point(190, 127);
			this.cbSvcSelPsd.Name = "cbSvcSelPsd";
			this.cbSvcSelPsd.Size = new System.Drawing.Size(231, 21);
			this.cbSvcSelPsd.TabIndex = 21;
			this.cbSvcSelPsd.SelectedIndexChanged += new System.EventHandler(this.OnSelectedSvcChanged);
			// 
			// lbSvcPsd
			// 
			this.lbSvcPsd.AutoSize = true;
			this.lbSvcPsd.Location = new System.Drawing.Point(144, 131);
			this.lbSvcPsd.Name = "lbSvcPsd";
			this.lbSvcPsd.Size = new System.Drawing.Size(46, 13);
			this.lbSvcPsd.TabIndex = 20;
			this.lbSvcPsd.Text = "Service:";
			// 
			// cbTsMode
			// 
			this.cbTsMode.FormattingEnabled = true;
			this.cbTsMode.Items.AddRange(new object[] {
            "Complete Stream",
            "Partial Stream Data Extraction",
            "Partial Stream Common Extraction"});
			this.cbTsMode.Location = new System.Drawing.Point(190, 48);
			this.cbTsMode.Name = "cbTsMode";
			this.cbTsMode.Size = new System.Drawing.Size(231, 21);
			this.cbTsMode.TabIndex = 13;
			this.cbTsMode.SelectedIndexChanged += new System.EventHandler(this.onSourceChanged);
			// 
			// lblTsMode
			// 
			this.lblTsMode.AutoSize = true;
			this.lblTsMode.Location = new System.Drawing.Point(153, 52);
			this.lblTsMode.Name = "lblTsMode";
			this.lblTsMode.Size = new System.Drawing.Size(37, 13);
			this.lblTsMode.TabIndex = 12;
			this.lblTsMode.Text = "Mode:";
			// 
			// rbVvModel
			// 
			this.rbVvModel.AutoSize = true;
			this.rbVvModel.Location = new System.Drawing.Point(12, 169);
			this.rbVvModel.Name = "rbVvModel";
			this.rbVvModel.Size = new System.Drawing.Size(14, 13);
			this.rbVvModel.TabIndex = 4;
			this.rbVvModel.TabStop = true;
			this.rbVvModel.UseVisualStyleBackColor = true;
			this.rbVvModel.CheckedChanged += new System.EventHandler(this.onSourceChanged);
			// 
			// lblVvModel
			// 
			this.lblVvModel.AutoSize = true;
			this.lblVvModel.Location = new System.Drawing.Point(32, 169);
			this.lblVvModel.Name = "lblVvModel";
			this.lblVvModel.Size = new System.Drawing.Size(58, 13);
			this.lblVvModel.TabIndex = 5;
			this.lblVvModel.Text = "V&&V model";
			// 
			// lblRunLengths
			// 
			this.lblRunLengths.AutoSize = true;
			this.lblRunLengths.Location = new System.Drawing.Point(123, 196);
			this.lblRunLengths.Name = "lblRunLengths";
			this.lblRunLengths.Size = new System.Drawing.Size(67, 13);
			this.lblRunLengths.TabIndex = 26;
			this.lblRunLengths.Text = "Run lengths:";
			// 
			// lblNumRepetitions
			// 
			this.lblNumRepetitions.AutoSize = true;
			this.lblNumRepetitions.Location = new System.Drawing.Point(120, 222);
			this.lblNumRepetitions.Name = "lblNumRepetitions";
			this.lblNumRepetitions.Size = new System.Drawing.Size(70, 13);
			this.lblNumRepetitions.TabIndex = 28;
			this.lblNumRepetitions.Text = "#Repetitions:";
			// 
			// tbComSlotItv
			// 
			this.tbComSlotItv.Location = new System.Drawing.Point(190, 244);
			this.tbComSlotItv.Name = "tbComSlotItv";
			this.tbComSlotItv.Size = new System.Drawing.Size(66, 20);
			this.tbComSlotItv.TabIndex = 31;
			this.tbComSlotItv.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblComSlotItv
			// 
			this.lblComSlotItv.AutoSize = true;
			this.lblComSlotItv.Location = new System.Drawing.Point(88, 248);
			this.lblComSlotItv.Name = "lblComSlotItv";
			this.lblComSlotItv.Size = new System.Drawing.Size(102, 13);
			this.lblComSlotItv.TabIndex = 30;
			this.lblComSlotItv.Text = "Common slot itv (M):";
			// 
			// tbNumEit
			// 
			this.tbNumEit.Location = new System.Drawing.Point(383, 244);
			this.tbNumEit.Name = "tbNumEit";
			this.tbNumEit.Size = new System.Drawing.Size(66, 20);
			this.tbNumEit.TabIndex = 33;
			this.tbNumEit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblNumEit
			// 
			this.lblNumEit.AutoSize = true;
			this.lblNumEit.Location = new System.Drawing.Point(268, 248);
			this.lblNumEit.Name = "lblNumEit";
			this.lblNumEit.Size = new System.Drawing.Size(115, 13);
			this.lblNumEit.TabIndex = 32;
			this.lblNumEit.Text = "#EIT packets (N_EIT):";
			// 
			// tbPlpIdInCommonPlp
			// 
			this.tbPlpIdInCommonPlp.Location = new System.Drawing.Point(502, 245);
			this.tbPlpIdInCommonPlp.Name = "tbPlpIdInCommonPlp";
			this.tbPlpIdInCommonPlp.Size = new System.Drawing.Size(66, 20);
			this.tbPlpIdInCommonPlp.TabIndex = 35;
			this.tbPlpIdInCommonPlp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblPlpIdInCommonPlp
			// 
			this.lblPlpIdInCommonPlp.AutoSize = true;
			this.lblPlpIdInCommonPlp.Location = new System.Drawing.Point(458, 248);
			this.lblPlpIdInCommonPlp.Name = "lblPlpIdInCommonPlp";
			this.lblPlpIdInCommonPlp.Size = new System.Drawing.Size(44, 13);
			this.lblPlpIdInCommonPlp.TabIndex = 34;
			this.lblPlpIdInCommonPlp.Text = "PLP ID:";
			// 
			// lblVvModelMode
			// 
			this.lblVvModelMode.AutoSize = true;
			this.lblVvModelMode.Location = new System.Drawing.Point(153, 169);
			this.lblVvModelMode.Name = "lblVvModelMode";
			this.lblVvModelMode.Size = new System.Drawing.Size(37, 13);
			this.lblVvModelMode.TabIndex = 24;
			this.lblVvModelMode.Text = "Mode:";
			// 
			// cbVvModelMode
			// 
			this.cbVvModelMode.FormattingEnabled = true;
			this.cbVvModelMode.Items.AddRange(new object[] {
            "Data PLP Stream",
            "Common PLP Stream",
            "Common PLP with Data Stream (PRBS)",
            "Common PLP with Data Stream (TS-File)"});
			this.cbVvModelMode.Location = new System.Drawing.Point(190, 165);
			this.cbVvModelMode.Name = "cbVvModelMode";
			this.cbVvModelMode.Size = new System.Drawing.Size(231, 21);
			this.cbVvModelMode.TabIndex = 25;
			this.cbVvModelMode.SelectedIndexChanged += new System.EventHandler(this.onSourceChanged);
			// 
			// tbVvTsFile
			// 
			this.tbVvTsFile.Location = new System.Drawing.Point(190, 271);
			this.tbVvTsFile.Name = "tbVvTsFile";
			this.tbVvTsFile.Size = new System.Drawing.Size(378, 20);
			this.tbVvTsFile.TabIndex = 37;
			// 
			// lbVvTsFile
			// 
			this.lbVvTsFile.AutoSize = true;
			this.lbVvTsFile.Location = new System.Drawing.Point(158, 275);
			this.lbVvTsFile.Name = "lbVvTsFile";
			this.lbVvTsFile.Size = new System.Drawing.Size(32, 13);
			this.lbVvTsFile.TabIndex = 36;
			this.lbVvTsFile.Text = "Path:";
			// 
			// btVvTsFileBrowse
			// 
			this.btVvTsFileBrowse.Location = new System.Drawing.Point(580, 270);
			this.btVvTsFileBrowse.Name = "btVvTsFileBrowse";
			this.btVvTsFileBrowse.Size = new System.Drawing.Size(75, 23);
			this.btVvTsFileBrowse.TabIndex = 38;
			this.btVvTsFileBrowse.Text = "Browse...";
			this.btVvTsFileBrowse.UseVisualStyleBackColor = true;
			this.btVvTsFileBrowse.Click += new System.EventHandler(this.VvTsFileBrowseButton_Click);
			// 
			// tbVvTsFileRate
			// 
			this.tbVvTsFileRate.Location = new System.Drawing.Point(468, 297);
			this.tbVvTsFileRate.Name = "tbVvTsFileRate";
			this.tbVvTsFileRate.Size = new System.Drawing.Size(100, 20);
			this.tbVvTsFileRate.TabIndex = 40;
			this.tbVvTsFileRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lbVvTsFileRate
			// 
			this.lbVvTsFileRate.AutoSize = true;
			this.lbVvTsFileRate.Location = new System.Drawing.Point(410, 301);
			this.lbVvTsFileRate.Name = "lbVvTsFileRate";
			this.lbVvTsFileRate.Size = new System.Drawing.Size(58, 13);
			this.lbVvTsFileRate.TabIndex = 39;
			this.lbVvTsFileRate.Text = "File bitrate:";
			// 
			// lbVvTsFileRateBps
			// 
			this.lbVvTsFileRateBps.AutoSize = true;
			this.lbVvTsFileRateBps.Location = new System.Drawing.Point(568, 301);
			this.lbVvTsFileRateBps.Name = "lbVvTsFileRateBps";
			this.lbVvTsFileRateBps.Size = new System.Drawing.Size(24, 13);
			this.lbVvTsFileRateBps.TabIndex = 41;
			this.lbVvTsFileRateBps.Text = "bps";
			// 
			// tbTsFileRate
			// 
			this.tbTsFileRate.Location = new System.Drawing.Point(468, 101);
			this.tbTsFileRate.Name = "tbTsFileRate";
			this.tbTsFileRate.Size = new System.Drawing.Size(100, 20);
			this.tbTsFileRate.TabIndex = 18;
			this.tbTsFileRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lbTsFileRate
			// 
			this.lbTsFileRate.AutoSize = true;
			this.lbTsFileRate.Location = new System.Drawing.Point(410, 105);
			this.lbTsFileRate.Name = "lbTsFileRate";
			this.lbTsFileRate.Size = new System.Drawing.Size(58, 13);
			this.lbTsFileRate.TabIndex = 17;
			this.lbTsFileRate.Text = "File bitrate:";
			// 
			// lbTsFileRateBps
			// 
			this.lbTsFileRateBps.AutoSize = true;
			this.lbTsFileRateBps.Location = new System.Drawing.Point(568, 105);
			this.lbTsFileRateBps.Name = "lbTsFileRateBps";
			this.lbTsFileRateBps.Size = new System.Drawing.Size(24, 13);
			this.lbTsFileRateBps.TabIndex = 19;
			this.lbTsFileRateBps.Text = "bps";
			// 
			// PlpSourceDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(669, 404);
			this.Controls.Add(this.cbVvModelMode);
			this.Controls.Add(this.cbTsMode);
			this.Controls.Add(this.cbSvcSelPsd);
			this.Controls.Add(this.rbPrbs);
			this.Controls.Add(this.rbVvModel);
			this.Controls.Add(this.rbFile);
			this.Controls.Add(this.btVvTsFileBrowse);
			this.Controls.Add(this.btTsFileBrowse);
			this.Controls.Add(this.lbTsFileRateBps);
			this.Controls.Add(this.lbVvTsFileRateBps);
			this.Controls.Add(this.lbPlpTsRateBps);
			this.Controls.Add(this.lblPlpIdInCommonPlp);
			this.Controls.Add(this.lbQ);
			this.Controls.Add(this.lbP);
			this.Controls.Add(this.lbNewTsIdPsd);
			this.Controls.Add(this.lblNumEit);
			this.Controls.Add(this.lblComSlotItv);
			this.Controls.Add(this.lbPid);
			this.Controls.Add(this.lblVvModelMode);
			this.Controls.Add(this.lbSvcPsd);
			this.Controls.Add(this.lblTsMode);
			this.Controls.Add(this.lbVvTsFile);
			this.Controls.Add(this.lbTsFile);
			this.Controls.Add(this.lblNumRepetitions);
			this.Controls.Add(this.lblRunLengths);
			this.Controls.Add(this.lbTsFileRate);
			this.Controls.Add(this.lbVvTsFileRate);
			this.Controls.Add(this.lbPlpTsRate);
			this.Controls.Add(this.tbPlpIdInCommonPlp);
			this.Controls.Add(this.tbQ);
			this.Controls.Add(this.tbP);
			this.Controls.Add(this.tbNewTsIdPsd);
			this.Controls.Add(this.tbNumEit);
			this.Controls.Add(this.tbComSlotItv);
			this.Controls.Add(this.tbPid);
			this.Controls.Add(this.tbNumRepetitions);
			this.Controls.Add(this.tbTsFileRate);
			this.Controls.Add(this.tbVvTsFileRate);
			this.Controls.Add(this.tbRunLengths);
			this.Controls.Add(this.tbPlpTsRate);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblVvModel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbVvTsFile);
			this.Controls.Add(this.tbTsFile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PlpSourceDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.Button btTsFileBrowse;
		private System.Windows.Forms.Label lbPlpTsRate;
		private System.Windows.Forms.TextBox tbPlpTsRate;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.OpenFileDialog TsFileOpenFileDialog;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbTsFile;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.Label lbPlpTsRateBps;
		private System.Windows.Forms.RadioButton rbPrbs;
		private System.Windows.Forms.RadioButton rbFile;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lbPid;
		private System.Windows.Forms.Label lbTsFile;
		private System.Windows.Forms.TextBox tbPid;
		private System.Windows.Forms.Label lbQ;
		private System.Windows.Forms.Label lbP;
		private System.Windows.Forms.TextBox tbQ;
		private System.Windows.Forms.TextBox tbP;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lbNewTsIdPsd;
		private System.Windows.Forms.TextBox tbNewTsIdPsd;
		private System.Windows.Forms.ComboBox cbSvcSelPsd;
		private System.Windows.Forms.Label lbSvcPsd;
		private System.Windows.Forms.ComboBox cbTsMode;
		private System.Windows.Forms.Label lblTsMode;
		private System.Windows.Forms.RadioButton rbVvModel;
		private System.Windows.Forms.Label lblVvModel;
		private System.Windows.Forms.Label lblRunLengths;
		private System.Windows.Forms.TextBox tbRunLengths;
		private System.Windows.Forms.Label lblNumRepetitions;
		private System.Windows.Forms.TextBox tbNumRepetitions;
		private System.Windows.Forms.Label lblComSlotItv;
		private System.Windows.Forms.TextBox tbComSlotItv;
		private System.Windows.Forms.Label lblNumEit;
		private System.Windows.Forms.TextBox tbNumEit;
		private System.Windows.Forms.ComboBox cbVvModelMode;
		private System.Windows.Forms.Label lblPlpIdInCommonPlp;
		private System.Windows.Forms.Label lblVvModelMode;
		private System.Windows.Forms.TextBox tbPlpIdInCommonPlp;
		private System.Windows.Forms.Button btVvTsFileBrowse;
		private System.Windows.Forms.Label lbVvTsFileRateBps;
		private System.Windows.Forms.Label lbVvTsFile;
		private System.Windows.Forms.Label lbVvTsFileRate;
		private System.Windows.Forms.TextBox tbVvTsFileRate;
		private System.Windows.Forms.TextBox tbVvTsFile;
		private System.Windows.Forms.Label lbTsFileRateBps;
		private System.Windows.Forms.Label lbTsFileRate;
		private System.Windows.Forms.TextBox tbTsFileRate;
		private System.ComponentModel.IContainer components;
	}
}
#pragma warning restore 1591
