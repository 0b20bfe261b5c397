/*
 * A WinForms user control that edits PAPR parameters in three group boxes: ACE, TR, and L1. Each
 * accepted edit in a spin box, combo box or check box is range-checked by its handler. The handler
 * then writes the value into the shared CurrentPapr object and raises PaprParamsChanged.
 * SetPaprSettings loads a whole parameter set into the controls, and GetPaprSettings hands one
 * back. UpdatePapr only enables or disables controls for the PAPR mode, standard version and T2-MI
 * output. The PreventRecursion flag keeps handlers silent while code sets control values itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace T2Controls {
    public partial class PaprControl : System.Windows.Forms.UserControl {
        /// <summary>
        /// Builds the designer layout first and then applies defaults, ranges and event wiring.
        /// </summary>
        public PaprControl() {
            InitializeComponent();

            // Must follow InitializeComponent, because UserInit calls Init on and subscribes to
            // controls that only exist once InitializeComponent has created them.
            UserInit();
        }


        /// <summary>
        /// Nothing in InitializeComponent adds to this container, so it stays null and Dispose has
        /// to check it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Disposes the container only on an explicit dispose, not from a finalizer. The child
        /// controls are left to base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);

        }

        /// <summary>
        /// Stacks the ACE box at y=3, TR at y=91 and L1 at y=179, each anchored to stretch with the
        /// control's width. Only the four check boxes get handlers here; the spin boxes and combo
        /// boxes are wired in UserInit.
        /// </summary>
        private void InitializeComponent() {
          this.gbTr = new System.Windows.Forms.GroupBox();
          this.cbTrAlgorithm = new T2Controls.EvdariaComboBox();
          this.nudTrMaxIter = new T2Controls.EvdariaNumUpDown();
          this.nudTrVclip = new T2Controls.EvdariaNumUpDown();
          this.lblTrMaxIter = new System.Windows.Forms.Label();
          this.lblTrVclip = new System.Windows.Forms.Label();
          this.cbTrP2Only = new System.Windows.Forms.CheckBox();
          this.cbTrEnable = new System.Windows.Forms.CheckBox();
          this.lblTrVclipVolt = new System.Windows.Forms.Label();
          this.lblTrAlgorithm = new System.Windows.Forms.Label();
          this.gbAce = new System.Windows.Forms.GroupBox();
          this.cbAceEnable = new System.Windows.Forms.CheckBox();
          this.nudAceVclip = new T2Controls.EvdariaNumUpDown();
          this.nudAceL = new T2Controls.EvdariaNumUpDown();
          this.lblAceVclip = new System.Windows.Forms.Label();
          this.nudAceInterpFactor = new T2Controls.EvdariaNumUpDown();
          this.lblAceVclipVolt = new System.Windows.Forms.Label();
          this.nudAceG = new T2Controls.EvdariaNumUpDown();
          this.lblAceL = new System.Windows.Forms.Label();
          this.lblAceInterpFactor = new System.Windows.Forms.Label();
          this.lblAceG = new System.Windows.Forms.Label();
          this.gbL1ExtAce = new System.Windows.Forms.GroupBox();
          this.nudL1ExtLength = new T2Controls.EvdariaNumUpDown();
          this.label28 = new System.Windows.Forms.Label();
          this.cbBiasAlgorithm = new T2Controls.EvdariaComboBox();
          this.nudNumBiasCells = new T2Controls.EvdariaNumUpDown();
          this.lblBiasAlgorithm = new System.Windows.Forms.Label();
          this.lblNumBiasCells = new System.Windows.Forms.Label();
          this.lbValidBiasRange = new System.Windows.Forms.Label();
          this.cbL1Scrambling = new System.Windows.Forms.CheckBox();
          this.nudL1AceCMax = new T2Controls.EvdariaNumUpDown();
          this.cbL1AceEnable = new System.Windows.Forms.CheckBox();
          this.lblL1AceCMax = new System.Windows.Forms.Label();
          this.gbTr.SuspendLayout();
          this.gbAce.SuspendLayout();
          this.gbL1ExtAce.SuspendLayout();
          this.SuspendLayout();
          // 
          // gbTr
          // 
          this.gbTr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.gbTr.Controls.Add(this.cbTrAlgorithm);
          this.gbTr.Controls.Add(this.nudTrMaxIter);
          this.gbTr.Controls.Add(this.nudTrVclip);
          this.gbTr.Controls.Add(this.lblTrMaxIter);
          this.gbTr.Controls.Add(this.lblTrVclip);
          this.gbTr.Controls.Add(this.cbTrP2Only);
          this.gbTr.Controls.Add(this.cbTrEnable);
          this.gbTr.Controls.Add(this.lblTrVclipVolt);
          this.gbTr.Controls.Add(this.lblTrAlgorithm);
          this.gbTr.Location = new System.Drawing.Point(0, 91);
          this.gbTr.Name = "gbTr";
          this.gbTr.Size = new System.Drawing.Size(829, 82);
          this.gbTr.TabIndex = 1;
          this.gbTr.TabStop = false;
          this.gbTr.Text = "PAPR TR";
          // 
          // cbTrAlgorithm
          // 
          this.cbTrAlgorithm.Location = new System.Drawing.Point(200, 44);
          this.cbTrAlgorithm.Name = "cbTrAlgorithm";
          this.cbTrAlgorithm.Size = new System.Drawing.Size(70, 21);
          this.cbTrAlgorithm.TabIndex = 8;
          this.cbTrAlgorithm.ToolTipText = null;
          // 
          // nudTrMaxIter
          // 
          this.nudTrMaxIter.Location = new System.Drawing.Point(410, 18);
          this.nudTrMaxIter.Name = "nudTrMaxIter";
          this.nudTrMaxIter.Size = new System.Drawing.Size(70, 20);
          this.nudTrMaxIter.TabIndex = 6;
          this.nudTrMaxIter.ToolTipText = null;
          // 
          // nudTrVclip
          // 
          this.nudTrVclip.Location = new System.Drawing.Point(200, 18);
          this.nudTrVclip.Name = "nudTrVclip";
          this.nudTrVclip.Size = new System.Drawing.Size(70, 20);
          this.nudTrVclip.TabIndex = 3;
          this.nudTrVclip.ToolTipText = null;
          // 
          // lblTrMaxIter
          // 
          this.lblTrMaxIter.AutoSize = true;
          this.lblTrMaxIter.Location = new System.Drawing.Point(326, 22);
          this.lblTrMaxIter.Name = "lblTrMaxIter";
          this.lblTrMaxIter.Size = new System.Drawing.Size(85, 13);
          this.lblTrMaxIter.TabIndex = 5;
          this.lblTrMaxIter.Text = "Max. #iterations:";
          // 
          // lblTrVclip
          // 
          this.lblTrVclip.AutoSize = true;
          this.lblTrVclip.Location = new System.Drawing.Point(76, 22);
          this.lblTrVclip.Name = "lblTrVclip";
          this.lblTrVclip.Size = new System.Drawing.Size(125, 13);
          this.lblTrVclip.TabIndex = 2;
          this.lblTrVclip.Text = "Clipping threshold (Vclip):";
          // 
          // cbTrP2Only
          // 
          this.cbTrP2Only.AutoSize = true;
          this.cbTrP2Only.Location = new System.Drawing.Point(7, 46);
          this.cbTrP2Only.Name = "cbTrP2Only";
          this.cbTrP2Only.Size = new System.Drawing.Size(63, 17);
          this.cbTrP2Only.TabIndex = 1;
          this.cbTrP2Only.Text = "P2 Only";
          this.cbTrP2Only.UseVisualStyleBackColor = true;
          this.cbTrP2Only.CheckedChanged += new System.EventHandler(this.cbTrP2Only_CheckedChanged);
          // 
          // cbTrEnable
          // 
          this.cbTrEnable.AutoSize = true;
          this.cbTrEnable.Location = new System.Drawing.Point(7, 20);
          this.cbTrEnable.Name = "cbTrEnable";
          this.cbTrEnable.Size = new System.Drawing.Size(59, 17);
          this.cbTrEnable.TabIndex = 0;
          this.cbTrEnable.Text = "Enable";
          this.cbTrEnable.UseVisualStyleBackColor = true;
          this.cbTrEnable.CheckedChanged += new System.EventHandler(this.cbTrEnable_CheckedChanged);
          // 
          // lblTrVclipVolt
          // 
          this.lblTrVclipVolt.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
          this.lblTrVclipVolt.AutoSize = true;
          this.lblTrVclipVolt.Location = new System.Drawing.Point(270, 22);
          this.lblTrVclipVolt.Name = "lblTrVclipVolt";
          this.lblTrVclipVolt.Size = new System.Drawing.Size(25, 13);
          this.lblTrVclipVolt.TabIndex = 4;
          this.lblTrVclipVolt.Text = "Volt";
          // 
          // lblTrAlgorithm
          // 
          this.lblTrAlgorithm.AutoSize = true;
          this.lblTrAlgorithm.Location = new System.Drawing.Point(82, 48);
          this.lblTrAlgorithm.Name = "lblTrAlgorithm";
          this.lblTrAlgorithm.Size = new System.Drawing.Size(119, 13);
          this.lblTrAlgorithm.TabIndex = 7;
          this.lblTrAlgorithm.Text = "P2 PAPR TR Algorithm:";
          // 
          // gbAce
          // 
          this.gbAce.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.gbAce.Controls.Add(this.cbAceEnable);
          this.gbAce.Controls.Add(this.nudAceVclip);
          this.gbAce.Controls.Add(this.nudAceL);
          this.gbAce.Controls.Add(this.lblAceVclip);
          this.gbAce.Controls.Add(this.nudAceInterpFactor);
          this.gbAce.Controls.Add(this.lblAceVclipVolt);
          this.gbAce.Controls.Add(this.nudAceG);
          this.gbAce.Controls.Add(this.lblAceL);
          this.gbAce.Controls.Add(this.lblAceInterpFactor);
          this.gbAce.Controls.Add(this.lblAceG);
          this.gbAce.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.gbAce.Location = new System.Drawing.Point(0, 3);
          this.gbAce.Name = "gbAce";
          this.gbAce.Size = new System.Drawing.Size(829, 82);
          this.gbAce.TabIndex = 0;
          this.gbAce.TabStop = false;
          this.gbAce.Text = "PAPR ACE";
          // 
          // cbAceEnable
          // 
          this.cbAceEnable.AutoSize = true;
          this.cbAceEnable.Location = new System.Drawing.Point(7, 16);
          this.cbAceEnable.Name = "cbAceEnable";
          this.cbAceEnable.Size = new System.Drawing.Size(59, 17);
          this.cbAceEnable.TabIndex = 0;
          this.cbAceEnable.Text = "Enable";
          this.cbAceEnable.UseVisualStyleBackColor = true;
          this.cbAceEnable.CheckedChanged += new System.EventHandler(this.cbAceEnable_CheckedChanged);
          // 
          // nudAceVclip
          // 
          this.nudAceVclip.Location = new System.Drawing.Point(200, 14);
          this.nudAceVclip.Name = "nudAceVclip";
          this.nudAceVclip.Size = new System.Drawing.Size(70, 20);
          this.nudAceVclip.TabIndex = 2;
          this.nudAceVclip.ToolTipText = null;
          // 
          // nudAceL
          // 
          this.nudAceL.Location = new System.Drawing.Point(610, 14);
          this.nudAceL.Name = "nudAceL";
          this.nudAceL.Size = new System.Drawing.Size(70, 20);
          this.nudAceL.TabIndex = 7;
          this.nudAceL.ToolTipText = null;
          // 
          // lblAceVclip
          // 
          this.lblAceVclip.AutoSize = true;
          this.lblAceVclip.Location = new System.Drawing.Point(76, 18);
          this.lblAceVclip.Name = "lblAceVclip";
          this.lblAceVclip.Size = new System.Drawing.Size(125, 13);
          this.lblAceVclip.TabIndex = 1;
          this.lblAceVclip.Text = "Clipping threshold (Vclip):";
          // 
          // nudAceInterpFactor
          // 
          this.nudAceInterpFactor.Location = new System.Drawing.Point(200, 40);
          this.nudAceInterpFactor.Name = "nudAceInterpFactor";
          this.nudAceInterpFactor.Size = new System.Drawing.Size(70, 20);
          this.nudAceInterpFactor.TabIndex = 9;
          this.nudAceInterpFactor.ToolTipText = null;
          // 
          // lblAceVclipVolt
          // 
          this.lblAceVclipVolt.AutoSize = true;
          this.lblAceVclipVolt.Location = new System.Drawing.Point(270, 18);
          this.lblAceVclipVolt.Name = "lblAceVclipVolt";
          this.lblAceVclipVolt.Size = new System.Drawing.Size(25, 13);
          this.lblAceVclipVolt.TabIndex = 3;
          this.lblAceVclipVolt.Text = "Volt";
          // 
          // nudAceG
          // 
          this.nudAceG.Location = new System.Drawing.Point(410, 14);
          this.nudAceG.Name = "nudAceG";
          this.nudAceG.Size = new System.Drawing.Size(70, 20);
          this.nudAceG.TabIndex = 5;
          this.nudAceG.ToolTipText = null;
          // 
          // lblAceL
          // 
          this.lblAceL.AutoSize = true;
          this.lblAceL.Location = new System.Drawing.Point(520, 18);
          this.lblAceL.Name = "lblAceL";
          this.lblAceL.Size = new System.Drawing.Size(91, 13);
          this.lblAceL.TabIndex = 6;
          this.lblAceL.Text = "Extension limit (L):";
          // 
          // lblAceInterpFactor
          // 
          this.lblAceInterpFactor.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
          this.lblAceInterpFactor.AutoSize = true;
          this.lblAceInterpFactor.Location = new System.Drawing.Point(103, 44);
          this.lblAceInterpFactor.Name = "lblAceInterpFactor";
          this.lblAceInterpFactor.Size = new System.Drawing.Size(98, 13);
          this.lblAceInterpFactor.TabIndex = 8;
          this.lblAceInterpFactor.Text = "Interpolation factor:";
          // 
          // lblAceG
          // 
          this.lblAceG.AutoSize = true;
          this.lblAceG.Location = new System.Drawing.Point(315, 18);
          this.lblAceG.Name = "lblAceG";
          this.lblAceG.Size = new System.Drawing.Size(96, 13);
          this.lblAceG.TabIndex = 4;
          this.lblAceG.Text = "Extension gain (G):";
          // 
          // gbL1ExtAce
          // 
          this.gbL1ExtAce.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.gbL1ExtAce.Controls.Add(this.nudL1ExtLength);
          this.gbL1ExtAce.Controls.Add(this.label28);
          this.gbL1ExtAce.Controls.Add(this.cbBiasAlgorithm);
          this.gbL1ExtAce.Controls.Add(this.nudNumBiasCells);
          this.gbL1ExtAce.Controls.Add(this.lblBiasAlgorithm);
          this.gbL1ExtAce.Controls.Add(this.lblNumBiasCells);
          this.gbL1ExtAce.Controls.Add(this.lbValidBiasRange);
          this.gbL1ExtAce.Controls.Add(this.cbL1Scrambling);
          this.gbL1ExtAce.Controls.Add(this.nudL1AceCMax);
          this.gbL1ExtAce.Controls.Add(this.cbL1AceEnable);
          this.gbL1ExtAce.Controls.Add(this.lblL1AceCMax);
          this.gbL1ExtAce.Location = new System.Drawing.Point(0, 179);
          this.gbL1ExtAce.Name = "gbL1ExtAce";
          this.gbL1ExtAce.Size = new System.Drawing.Size(829, 186);
          this.gbL1ExtAce.TabIndex = 2;
          this.gbL1ExtAce.TabStop = false;
          this.gbL1ExtAce.Text = "L1 PAPR";
          // 
          // nudL1ExtLength
          // 
          this.nudL1ExtLength.Location = new System.Drawing.Point(122, 71);
          this.nudL1ExtLength.Name = "nudL1ExtLength";
          this.nudL1ExtLength.Size = new System.Drawing.Size(70, 20);
          this.nudL1ExtLength.TabIndex = 22;
          this.nudL1ExtLength.ToolTipText = null;
          // 
          // label28
          // 
          this.label28.AutoSize = true;
          this.label28.Location = new System.Drawing.Point(26, 75);
          this.label28.Name = "label28";
          this.label28.Size = new System.Drawing.Size(96, 13);
          this.label28.TabIndex = 21;
          this.label28.Text = "L1 ext. field length:";
          this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
          // 
          // cbBiasAlgorithm
          // 
          this.cbBiasAlgorithm.Location = new System.Drawing.Point(122, 96);
          this.cbBiasAlgorithm.Name = "cbBiasAlgorithm";
          this.cbBiasAlgorithm.Size = new System.Drawing.Size(70, 21);
          this.cbBiasAlgorithm.TabIndex = 5;
          this.cbBiasAlgorithm.ToolTipText = null;
          // 
          // nudNumBiasCells
          // 
          this.nudNumBiasCells.Location = new System.Drawing.Point(122, 122);
          this.nudNumBiasCells.Name = "nudNumBiasCells";
          this.nudNumBiasCells.Size = new System.Drawing.Size(70, 20);
          this.nudNumBiasCells.TabIndex = 7;
          this.nudNumBiasCells.ToolTipText = null;
          // 
          // lblBiasAlgorithm
          // 
          this.lblBiasAlgorithm.AutoSize = true;
          this.lblBiasAlgorithm.Location = new System.Drawing.Point(43, 100);
          this.lblBiasAlgorithm.Name = "lblBiasAlgorithm";
          this.lblBiasAlgorithm.Size = new System.Drawing.Size(79, 13);
          this.lblBiasAlgorithm.TabIndex = 4;
          this.lblBiasAlgorithm.Text = "Bias balancing:";
          // 
          // lblNumBiasCells
          // 
          this.lblNumBiasCells.AutoSize = true;
          this.lblNumBiasCells.Location = new System.Drawing.Point(12, 126);
          this.lblNumBiasCells.Name = "lblNumBiasCells";
          this.lblNumBiasCells.Size = new System.Drawing.Size(110, 13);
          this.lblNumBiasCells.TabIndex = 6;
          this.lblNumBiasCells.Text = "#Bias balancing cells:";
          // 
          // lbValidBiasRange
          // 
          this.lbValidBiasRange.AutoSize = true;
          this.lbValidBiasRange.Location = new System.Drawing.Point(198, 126);
          this.lbValidBiasRange.Name = "lbValidBiasRange";
          this.lbValidBiasRange.Size = new System.Drawing.Size(89, 13);
          this.lbValidBiasRange.TabIndex = 8;
          this.lbValidBiasRange.Text = "Valid range: 1 .. x";
          // 
          // cbL1Scrambling
          // 
          this.cbL1Scrambling.AutoSize = true;
          this.cbL1Scrambling.Location = new System.Drawing.Point(7, 44);
          this.cbL1Scrambling.Name = "cbL1Scrambling";
          this.cbL1Scrambling.Size = new System.Drawing.Size(189, 17);
          this.cbL1Scrambling.TabIndex = 3;
          this.cbL1Scrambling.Text = "Enable L1 post scrambling (V1.3.1 only)";
          this.cbL1Scrambling.UseVisualStyleBackColor = true;
          this.cbL1Scrambling.CheckedChanged += new System.EventHandler(this.cbL1Scrambling_CheckedChanged);
          // 
          // nudL1AceCMax
          // 
          this.nudL1AceCMax.Location = new System.Drawing.Point(258, 19);
          this.nudL1AceCMax.Name = "nudL1AceCMax";
          this.nudL1AceCMax.Size = new System.Drawing.Size(70, 20);
          this.nudL1AceCMax.TabIndex = 2;
          this.nudL1AceCMax.ToolTipText = null;
          // 
          // cbL1AceEnable
          // 
          this.cbL1AceEnable.AutoSize = true;
          this.cbL1AceEnable.Location = new System.Drawing.Point(7, 21);
          this.cbL1AceEnable.Name = "cbL1AceEnable";
          this.cbL1AceEnable.Size = new System.Drawing.Size(130, 17);
          this.cbL1AceEnable.TabIndex = 0;
          this.cbL1AceEnable.Text = "Enable L1 PAPR ACE";
          this.cbL1AceEnable.UseVisualStyleBackColor = true;
          this.cbL1AceEnable.CheckedChanged += new System.EventHandler(this.cbL1AceEnable_CheckedChanged);
          // 
          // lblL1AceCMax
          // 
          this.lblL1AceCMax.AutoSize = true;
          this.lblL1AceCMax.Location = new System.Drawing.Point(157, 23);
          this.lblL1AceCMax.Name = "lblL1AceCMax";
          this.lblL1AceCMax.Size = new System.Drawing.Size(101, 13);
          this.lblL1AceCMax.TabIndex = 1;
          this.lblL1AceCMax.Text = "Max. L1 ACE value:";
          // 
          // PaprControl
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.gbAce);
          this.Controls.Add(this.gbL1ExtAce);
          this.Controls.Add(this.gbTr);
          this.Name = "PaprControl";
          this.Size = new System.Drawing.Size(829, 416);
          this.gbTr.ResumeLayout(false);
          this.gbTr.PerformLayout();
          this.gbAce.ResumeLayout(false);
          this.gbAce.PerformLayout();
          this.gbL1ExtAce.ResumeLayout(false);
          this.gbL1ExtAce.PerformLayout();
          this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox gbTr;
        private System.Windows.Forms.Label lblTrMaxIter;
        private System.Windows.Forms.CheckBox cbTrEnable;
        private T2Controls.EvdariaNumUpDown nudTrMaxIter;
        private System.Windows.Forms.GroupBox gbAce;
        private System.Windows.Forms.CheckBox cbAceEnable;
        private T2Controls.EvdariaNumUpDown nudAceG;
        private System.Windows.Forms.Label lblAceG;
        private T2Controls.EvdariaNumUpDown nudTrVclip;
        private T2Controls.EvdariaNumUpDown nudAceL;
        private System.Windows.Forms.Label lblTrVclip;
        private System.Windows.Forms.Label lblAceL;
        private System.Windows.Forms.Label lblTrVclipVolt;
        private T2Controls.EvdariaNumUpDown nudAceInterpFactor;
        private System.Windows.Forms.Label lblAceInterpFactor;
        private T2Controls.EvdariaNumUpDown nudAceVclip;
        private System.Windows.Forms.Label lblAceVclip;
        private System.Windows.Forms.Label lblAceVclipVolt;
        private System.Windows.Forms.CheckBox cbTrP2Only;
        private System.Windows.Forms.GroupBox gbL1ExtAce;
        private System.Windows.Forms.CheckBox cbL1AceEnable;
        private System.Windows.Forms.Label lblTrAlgorithm;
        private System.Windows.Forms.CheckBox cbL1Scrambling;
        private T2Controls.EvdariaNumUpDown nudL1AceCMax;
        private System.Windows.Forms.Label lblL1AceCMax;
        private System.Windows.Forms.Label lbValidBiasRange;
        private T2Controls.EvdariaNumUpDown nudNumBiasCells;
        private System.Windows.Forms.Label lblNumBiasCells;
        private System.Windows.Forms.Label lblBiasAlgorithm;
        private T2Controls.EvdariaComboBox cbTrAlgorithm;
        private T2Controls.EvdariaComboBox cbBiasAlgorithm;
        private T2Controls.EvdariaNumUpDown nudL1ExtLength;
        private System.Windows.Forms.Label label28;

        /// <summary>
        /// True while code sets control values itself. Every handler then returns at once, so
        /// CurrentPapr is not overwritten and no PaprParamsChanged fires. Each method that sets it
        /// clears it again before returning.
        /// </summary>
        private bool PreventRecursion;

        /// <summary>
        /// Carries no data: listeners read the new values through GetPaprSettings. It fires after
        /// each accepted user edit and once at the end of SetPaprSettings.
        /// </summary>
        public event EventHandler PaprParamsChanged;

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call cannot leave a null to invoke.
        /// </summary>
        protected void RaisePaprParamsChanged(object sender, EventArgs e) {
            EventHandler handler = PaprParamsChanged;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Sets start-up state with PreventRecursion on, so unchecking the boxes here does not
        /// reach the CheckedChanged handlers or CurrentPapr.
        /// </summary>
        private void UserInit() {
            PreventRecursion = true;

            // Initial disable
            this.cbAceEnable.Checked = false;
            this.EnableAceControls(false);

            this.cbTrEnable.Checked = false;
            this.cbTrP2Only.Checked = false;

            // Starting at PAPR_NONE means cbTrP2Only_CheckedChanged treats TR as P2-only until
            // UpdatePapr supplies the real mode.
            this.CurL1Papr = T2Config.tPapr.PAPR_NONE;
            this.EnableTrControls(false);

            this.cbL1AceEnable.Checked = false;

            // init controls
            this.nudAceVclip.Init(0.01M, 0.01M, false, 1.0M, 4.32M, 1.0M, 1, null, null, "Clipping threshold in Volt.");
            // The bounds given to each Init (here 0 and 31, matching the tooltip) are the same
            // ones the matching value handler checks before storing.
            this.nudAceG.Init(1, 1, false, 0, 31, 0, 1, null, null, "Extension gain (range: 0 .. 31)");
            this.nudAceL.Init(0.1M, 0.1M, false, 0.70M, 1.40M, 0.70M, 1, null, null, "Extension limit (range: 0.7 .. 1.4)");
            this.nudAceInterpFactor.Init(1, 1, false, 1, 4, 4, 1, null, null, "Interpolation factor. Default:4; can be decreased to fasten generation");

            this.nudTrVclip.Init(0.01M, 0.01M, false, 1.0M, 4.32M, 1.0M, 1, null, null, "Clipping threshold in Volt.");
            this.nudTrMaxIter.Init(1, 1, false, 1, 999, 1, 1, null, null, "Maximum number of iterations");
            // Display strings pair with enum values by position: PaprTrV110 shows "Standard" and
            // PaprTrV131 shows "Improved". PaprTrV131 is preselected.
            this.cbTrAlgorithm.Init(false,
                                    new Enum[] {T2Config.tPaprTrAlgorithm.PaprTrV110, T2Config.tPaprTrAlgorithm.PaprTrV131},
                                    new string[] {"Standard", "Improved"}, T2Config.tPaprTrAlgorithm.PaprTrV131, "PAPR TR algorithm");

            this.nudL1ExtLength.Init(1, 1, false, 0, 65535, 0, 1, null, null, "L1 extension field length in #bits");
            this.nudNumBiasCells.Init(1, 1, false, 1, 65000, 1, 1, null, null, "Number of bias balancing cells");
            this.nudL1AceCMax.Init(0.01M, 0.01M, false, 0.00M, 10.00M, 1.00M, 1, null, null, "Maximum constellation extension value");
            // Three entries pair by position with OFF, ON and TEST; ON is preselected.
            this.cbBiasAlgorithm.Init(false,
                                    new Enum[] {T2Config.tBiasBalancing.OFF, T2Config.tBiasBalancing.ON, T2Config.tBiasBalancing.TEST},
                                    new string[] {"Off", "On", "Test"}, T2Config.tBiasBalancing.ON, "L1 bias balancing using reserved field and L1 extension");

            // init events
            this.nudAceVclip.ValueChanged += new ValueChangedEventHandler(OnAceVclipChanged);
            // Subscribed only after every Init call, so values set by Init never reach these
            // handlers even apart from the flag.
            this.nudAceG.ValueChanged += new ValueChangedEventHandler(OnAceGpChanged);
            this.nudAceL.ValueChanged += new ValueChangedEventHandler(OnAceLChanged);
            this.nudAceInterpFactor.ValueChanged += new ValueChangedEventHandler(OnAceInterpChanged);

            this.nudTrVclip.ValueChanged += new ValueChangedEventHandler(OnTrVclipChanged);
            this.nudTrMaxIter.ValueChanged += new ValueChangedEventHandler(OnTrMaxIterChanged);
            this.cbTrAlgorithm.ValueChanged += new ValueChangedEventHandler(OnTrAlgorithmChanged);

            this.nudL1AceCMax.ValueChanged += new ValueChangedEventHandler(OnL1CmaxChanged);
            this.cbBiasAlgorithm.ValueChanged += new ValueChangedEventHandler(OnBiasAlgorithmChanged);
            this.nudNumBiasCells.ValueChanged += new ValueChangedEventHandler(OnNumBiasCellsChanged);
            this.nudL1ExtLength.ValueChanged += new ValueChangedEventHandler(OnL1ExtLengthChanged);

            // From here on, user edits pass through the handlers.
            this.PreventRecursion = false;
        }


        /// <summary>
        /// Changes only Enabled and Visible states, never values, CurrentPapr or the event.
        /// Example: papr PAPR_NONE, not T2-MI, P2 Only and Enable both checked gives a disabled ACE
        /// box, an enabled TR Enable box and enabled TR fields.
        /// </summary>
        public void UpdatePapr(T2Config.tPapr papr, T2Config.tT2Version t2Version, bool isT2mi) {
            PreventRecursion = true;

            // ACE is editable only in the two ACE modes and never for T2-MI output.
            if (!isT2mi && ((papr == T2Config.tPapr.PAPR_ACE_ONLY) || (papr == T2Config.tPapr.PAPR_ACE_AND_TR))) {
                this.gbAce.Enabled = true;
            }
            else {
                this.gbAce.Enabled = false;
            }

            // T2-MI output locks every TR control, whatever the boxes hold.
            if (isT2mi) {
                this.cbTrP2Only.Enabled = false;
                this.cbTrEnable.Enabled = false;
                this.EnableTrControls(false);
            }
            else {
                switch (papr) {
                    case T2Config.tPapr.PAPR_TR_ONLY:
                    case T2Config.tPapr.PAPR_ACE_AND_TR:
                        this.cbTrP2Only.Enabled = true;
                        this.cbTrEnable.Enabled = true;
                        this.EnableTrControls(this.cbTrEnable.Checked);
                        break;

                    // In modes without TR, TR can only be used for P2: the Enable box follows P2
                    // Only, and the fields need both boxes checked.
                    default:
                        this.cbTrP2Only.Enabled = true;
                        this.cbTrEnable.Enabled = this.cbTrP2Only.Checked;
                        this.EnableTrControls(this.cbTrEnable.Checked && this.cbTrP2Only.Checked);
                        break;
                }
            }

            // The L1 ACE box is always enabled; the CMax field and its label just mirror whether
            // it is checked.
            this.cbL1AceEnable.Enabled = true;
            this.nudL1AceCMax.Enabled = this.cbL1AceEnable.Checked;
            this.lblL1AceCMax.Enabled = this.cbL1AceEnable.Checked;

            // Bias controls are off only for T2_1V1_1, while scrambling is on only for T2_1V3_1.
            // The range label is hidden instead of greyed.
            bool biasOptions = (t2Version != T2Config.tT2Version.T2_1V1_1);
            this.cbL1Scrambling.Enabled = (t2Version == T2Config.tT2Version.T2_1V3_1);
            this.cbBiasAlgorithm.Enabled = biasOptions;
            this.lblBiasAlgorithm.Enabled = biasOptions;
            this.nudNumBiasCells.Enabled = biasOptions;
            this.lblNumBiasCells.Enabled = biasOptions;
            this.lbValidBiasRange.Visible = biasOptions;

            // Kept so cbTrP2Only_CheckedChanged can apply the same mode rule when the user later
            // toggles P2 Only.
            this.CurL1Papr = papr;
            PreventRecursion = false;
        }

        /// <summary>
        /// Only changes the hint label, not the spin box's own limits. -1 blanks it; max 1000 shows
        /// "Valid range: 1 .. 1000".
        /// </summary>
        public void SetNumBiasCellsRange(int max) {
            if (max == -1)
                this.lbValidBiasRange.Text = "";
            else
                this.lbValidBiasRange.Text = "Valid range: 1 .. " + max.ToString();
        }

        /// <summary>
        /// Toggles the ACE fields and their labels but neither cbAceEnable nor the group box.
        /// </summary>
        private void EnableAceControls(bool enable) {
            this.nudAceVclip.Enabled = enable;
            this.lblAceVclip.Enabled = enable;
            this.lblAceVclipVolt.Enabled = enable;
            this.nudAceG.Enabled = enable;
            this.lblAceG.Enabled = enable;
            this.nudAceL.Enabled = enable;
            this.lblAceL.Enabled = enable;
            this.nudAceInterpFactor.Enabled = enable;
            this.lblAceInterpFactor.Enabled = enable;
        }

        /// <summary>
        /// Toggles the TR fields, labels and algorithm combo, but neither the Enable nor the P2
        /// Only check box.
        /// </summary>
        private void EnableTrControls(bool enable) {
            this.nudTrVclip.Enabled = enable;
            this.lblTrVclip.Enabled = enable;
            this.lblTrVclipVolt.Enabled = enable;
            this.nudTrMaxIter.Enabled = enable;
            this.lblTrMaxIter.Enabled = enable;
            this.cbTrAlgorithm.Enabled = enable;
            this.lblTrAlgorithm.Enabled = enable;
        }

        /// <summary>
        /// The pattern shared by the numeric handlers: the boxed decimal is converted, then checked
        /// against the range. If out of range, e.Accepted is false, CurrentPapr is left unchanged
        /// and no event fires. Example: 4.33 is rejected, 4.32 is stored.
        /// </summary>
        private void OnAceVclipChanged(object sender, ValueChangedEventArgs e) {
            if (!PreventRecursion) {
                double val = (double)(decimal)e.Value;
                if ((val < 1.00) || (val > 4.32))
                    e.Accepted = false;
                else {
                    e.Accepted = true;
                    this.CurrentPapr.AceVclip = val;
                    this.RaisePaprParamsChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// G is whole-numbered in the spin box but is stored as a double.
        /// </summary>
        private void OnAceGpChanged(object sender, ValueChangedEventArgs e) {
            if (!PreventRecursion) {
                double val = (double)(decimal)e.Value;
                if ((val < 0) || (val > 31))
                    e.Accepted = false;
                else {
                    e.Accepted = true;
                    this.CurrentPapr.AceG = val;
                    this.RaisePaprParamsChanged(this, new EventArgs());
                }
            }
        }

        private void OnAceLChanged(object sender, ValueChangedEventArgs e) {
            if (!PreventRecursion) {
                double val = (double)(decimal)e.Value;
                if ((val < 0.7) || (val > 1.4))
                    e.Accepted = false;
                else {
                    e.Accepted = true;
                    this.CurrentPapr.AceL = val;
                    this.RaisePaprParamsChanged(this, new EventArgs());
                }
            }
        }


        /// <summary>
        /// The decimal-to-int cast drops any fraction before the 1..4 check.
        /// </summary>
        private void OnAceInterpChanged(object sender, ValueChangedEventArgs e) {
            if (!PreventRecursion) {
                int val = (int)(decimal)e.Value;
                if ((val < 1) || (val > 4))
                    e.Accepted = false;
                else {
                    e.Accepted = true;
                    this.CurrentPapr.AceInterpFactor = val;
                    this.RaisePaprParamsChanged(this, new EventArgs());
                }
            }
        }


        private void OnTrVclipChanged(object sender, ValueChangedEventArgs e) {
            if (!PreventRecursion) {
                double val = (double)(decimal)e.Value;
                if ((val < 1.00) || (val > 4.32))
                    e.Accepted = false;
                else {
                    e.Accepted = true;
                    this.CurrentPapr.TrVclip = val;
                    this.RaisePaprParamsChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Accepts 1 to 999 iterations.
        /// </summary>
        private void OnTrMaxIterChanged(object sender, ValueChangedEventArgs e) {
            if (!PreventRecursion) {
                int val = (int)(decimal)e.Value;
                if ((val < 1) || (val > 999))
                    e.Accepted = false;
                else {
                    e.Accepted = true;
                    this.CurrentPapr.TrMaxIter = val;
                    this.RaisePaprParamsChanged(this, new EventArgs());
                }
            }
        }
        /// <summary>
        /// No range check: the boxed value is cast straight to the enum and always accepted.
        /// </summary>
        private void OnTrAlgorithmChanged(object sender, ValueChangedEventArgs e) {
            if (!PreventRecursion) {
                e.Accepted = true;
                this.CurrentPapr.TrAlgorithm = (T2Config.tPaprTrAlgorithm)e.Value;
                this.RaisePaprParamsChanged(this, new EventArgs());
            }
        }


        /// <summary>
        /// Accepts 0.0 to 10.0 inclusive.
        /// </summary>
        private void OnL1CmaxChanged(object sender, ValueChangedEventArgs e) {
            if (!PreventRecursion) {
                double val = (double)(decimal)e.Value;
                if ((val < 0.0) || (val > 10.0))
                    e.Accepted = false;
                else {
                    e.Accepted = true;
                    this.CurrentPapr.L1AceCMax = val;
                    this.RaisePaprParamsChanged(this, new EventArgs());
                }
            }
        }

        private void OnBiasAlgorithmChanged(object sender, ValueChangedEventArgs e) {
            if (!PreventRecursion) {
                e.Accepted = true;
                this.CurrentPapr.BiasBalancing = (T2Config.tBiasBalancing)e.Value;
                this.RaisePaprParamsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Accepts 0 to 65000, which is the only range applied before storing.
        /// </summary>
        private void OnNumBiasCellsChanged(object sender, ValueChangedEventArgs e) {
            if (!PreventRecursion) {
                int val = (int)(decimal)e.Value;
                if ((val < 0) || (val > 65000))
                    e.Accepted = false;
                else {
                    e.Accepted = true;
                    this.CurrentPapr.NumBiasBalancingCells = val;
                    this.RaisePaprParamsChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Accepts 0 to 65535 bits, the same bounds given to Init.
        /// </summary>
        private void OnL1ExtLengthChanged(object sender, ValueChangedEventArgs e) {
            if (!PreventRecursion) {
                int val = (int)(decimal)e.Value;
                if ((val < 0) || (val > 65535))
                    e.Accepted = false;
                else {
                    e.Accepted = true;
                    this.CurrentPapr.L1ExtLength = val;
                    this.RaisePaprParamsChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Fills every control with PreventRecursion on, so no handler stores a half-loaded set. It
        /// then copies the whole object into CurrentPapr and raises the event once. The enabled
        /// state of the ACE and TR fields here follows only AceEnable and TrEnable, not the PAPR
        /// mode or P2 Only.
        /// </summary>
        public void SetPaprSettings(T2Config.TPaprParams papr) {
            PreventRecursion = true;

            // Done directly because the CheckedChanged handler that would otherwise enable the
            // fields is suppressed by the flag.
            this.EnableAceControls(papr.AceEnable);
            this.cbAceEnable.Checked = papr.AceEnable;

            this.nudAceVclip.SetValue(new decimal(papr.AceVclip));
            this.nudAceG.SetValue(new decimal(papr.AceG));
            this.nudAceL.SetValue(new decimal(papr.AceL));
            this.nudAceInterpFactor.SetValue(new decimal(papr.AceInterpFactor));

            this.EnableTrControls(papr.TrEnable);
            this.cbTrEnable.Checked = papr.TrEnable;
            this.cbTrP2Only.Checked = papr.TrP2Only;

            this.nudTrVclip.SetValue(new decimal(papr.TrVclip));
            this.nudTrMaxIter.SetValue(new decimal(papr.TrMaxIter));
            this.cbTrAlgorithm.SetSelection(papr.TrAlgorithm);

            this.cbL1AceEnable.Checked = papr.L1AceEnable;
            this.cbL1Scrambling.Checked = papr.L1Scrambling;
            this.nudL1AceCMax.SetValue(new decimal(papr.L1AceCMax));
            this.cbBiasAlgorithm.SetSelection(papr.BiasBalancing);
            this.nudNumBiasCells.SetValue(new decimal(papr.NumBiasBalancingCells));
            this.nudL1ExtLength.SetValue(new decimal(papr.L1ExtLength));

            // Cleared before the copy and the event, so a listener that edits controls in response
            // is handled normally.
            PreventRecursion = false;

            // CurrentPapr is a readonly field, so it is filled in place through op_Assign instead
            // of being replaced.
            this.CurrentPapr.op_Assign(papr);

            this.RaisePaprParamsChanged(this, new EventArgs());
        }

        /// <summary>
        /// Returns a fresh TPaprParams filled from CurrentPapr by op_Assign instead of handing out
        /// the field itself.
        /// </summary>
        public T2Config.TPaprParams GetPaprSettings() {
            T2Config.TPaprParams papr = new T2Config.TPaprParams();
            papr.op_Assign(CurrentPapr);

            return papr;
        }

        /// <summary>
        /// A user toggle enables or disables the ACE fields, stores the flag and notifies
        /// listeners.
        /// </summary>
        private void cbAceEnable_CheckedChanged(object sender, EventArgs e) {
            if (!PreventRecursion) {
                this.EnableAceControls(this.cbAceEnable.Checked);
                this.CurrentPapr.AceEnable = this.cbAceEnable.Checked;
                this.RaisePaprParamsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Enables the TR fields from this box alone, without looking at P2 Only or the mode.
        /// </summary>
        private void cbTrEnable_CheckedChanged(object sender, EventArgs e) {
            if (!PreventRecursion) {
                this.EnableTrControls(this.cbTrEnable.Checked);
                this.CurrentPapr.TrEnable = this.cbTrEnable.Checked;
                this.RaisePaprParamsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// In a PAPR mode without TR, TR can be enabled for P2 only: the TR enable box and fields
        /// follow this box as in UpdatePapr.
        /// </summary>
        private void cbTrP2Only_CheckedChanged(object sender, EventArgs e) {
            // The flag is stored in every mode. In the two TR modes only the flag changes, and the
            // enabled states stay as they are.
            if (!PreventRecursion) {
                this.CurrentPapr.TrP2Only = this.cbTrP2Only.Checked;
                if ((this.CurL1Papr != T2Config.tPapr.PAPR_TR_ONLY) && (this.CurL1Papr != T2Config.tPapr.PAPR_ACE_AND_TR)) {
                    this.cbTrEnable.Enabled = this.cbTrP2Only.Checked;
                    this.EnableTrControls(this.cbTrEnable.Checked && this.cbTrP2Only.Checked);
                }
                this.RaisePaprParamsChanged(this, new EventArgs());
            }
        }


        /// <summary>
        /// The event fires before the CMax field's enabled state is updated. That field needs the
        /// box both enabled and checked.
        /// </summary>
        private void cbL1AceEnable_CheckedChanged(object sender, EventArgs e) {
            if (!PreventRecursion) {
                this.CurrentPapr.L1AceEnable = this.cbL1AceEnable.Checked;
                this.RaisePaprParamsChanged(this, new EventArgs());

                this.nudL1AceCMax.Enabled = this.cbL1AceEnable.Enabled && this.cbL1AceEnable.Checked;
                this.lblL1AceCMax.Enabled = this.nudL1AceCMax.Enabled;
            }
        }

        /// <summary>
        /// Only stores the flag; no other control's state depends on it.
        /// </summary>
        private void cbL1Scrambling_CheckedChanged(object sender, EventArgs e) {
            if (!PreventRecursion) {
                this.CurrentPapr.L1Scrambling = cbL1Scrambling.Checked;
                this.RaisePaprParamsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// The model that every handler writes into and that GetPaprSettings reads; it is mutated
        /// in place and never reassigned.
        /// </summary>
        private readonly T2Config.TPaprParams CurrentPapr = new T2Config.TPaprParams();
        /// <summary>
        /// The mode last passed to UpdatePapr, and PAPR_NONE until the first call.
        /// </summary>
        private T2Config.tPapr CurL1Papr = T2Config.tPapr.PAPR_NONE;
    }
}
