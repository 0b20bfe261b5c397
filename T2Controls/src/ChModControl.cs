/*
 * A WinForms user control that edits a channel simulator configuration: a master enable, an AWGN
 * section with an SNR and derived bandwidth and noise-power readouts, and a multipath section
 * hosted in the ChModParams child. Settings come in through SetChanModSettings and go out through
 * GetChanModSettings as a TChanModParams, and they can be loaded from or saved to an XML .chmx
 * profile. The checkbox, SNR and child-change handlers recompute enable states and readouts, then
 * raise ChModParamsChanged. PreventRecursion silences those handlers while state is set from code.
 * While paths are disabled, the user's path list is parked in TxmitPathsCopy and the child shows a
 * single transparent path.
 */
#region References

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using TsUtils;
using T2Config;

#endregion

namespace T2Controls
{
/// <summary>
/// Summary description for ChModControl.
/// </summary>
public class ChModControl : System.Windows.Forms.UserControl
{
private System.Windows.Forms.GroupBox gbAwgn;
private System.Windows.Forms.Label lbSnr;
private System.Windows.Forms.CheckBox cbAwgnEnable;
private T2Controls.EvdariaNumUpDown nudSnr;
private System.Windows.Forms.Label lbSnrUnits;
private System.Windows.Forms.TextBox tbTotNoiseBw;
private System.Windows.Forms.TextBox tbTotNoisePow;
private System.Windows.Forms.TextBox tbNoisePow;
private System.Windows.Forms.TextBox tbModBw;
private System.Windows.Forms.Label lbTotNoiseBw;
private System.Windows.Forms.Label lbTotNoisePow;
private System.Windows.Forms.Label lbNoisePow;
private System.Windows.Forms.Label lbModBw;
private System.Windows.Forms.Label lbTotNoiseBwUnits;
private System.Windows.Forms.Label lbModBwUnits;
private System.Windows.Forms.Label lbTotNoisePowUnits;
private System.Windows.Forms.Label lbNoisePowUnits;
private System.Windows.Forms.GroupBox gbPaths;
private System.Windows.Forms.TextBox tbPathPower;
private System.Windows.Forms.Label label12;
private System.Windows.Forms.TextBox tbNumPaths;
private System.Windows.Forms.Label label11;
private System.Windows.Forms.Button btNormalise;
private System.Windows.Forms.Label label13;
/// <summary>
/// Child editor that owns the displayed path list; this control reads it with GetNumPaths,
/// GetChModParams and GetChModPath, and replaces it with SetChModParams.
/// </summary>
private T2Controls.ChModParams chModParams1;

/// <summary> 
/// Required designer variable.
/// </summary>
private System.ComponentModel.Container components = null;

//---------------
// Member Data
//

private double                  m_CmSnr;           // Signal-to-noise ratio

/// <summary>
/// True during UserInit and SetChanModSettings, so the CheckedChanged and ValueChanged handlers
/// fired by assignments from code return at once instead of each raising ChModParamsChanged.
/// </summary>
private bool                    m_PreventRecursion; // Flag to prevent recursion

/// <summary>
/// Holds the user's path list while the paths checkbox is unchecked. GetChanModSettings returns it
/// in that state, and re-checking restores it to the child. UserInit starts it empty.
/// </summary>
private System.Collections.ArrayList m_TxmitPathsCopy; // Copy of current path
                                                   // parameters when inactive

private System.Collections.ArrayList m_TransparentTxmitPath;
private System.Windows.Forms.GroupBox groupBox1;
private System.Windows.Forms.Button btSaveProfile;
private System.Windows.Forms.Button btLoadProfile;
private System.Windows.Forms.CheckBox cbChSimEnable;
private System.Windows.Forms.TextBox tbProfile;
private System.Windows.Forms.Label label1;
private System.Windows.Forms.CheckBox cbPathsEnable;

//---------------
// Events
//

public event System.EventHandler ChModParamsChanged;

//---------------
// Properties
//

private long m_RfFreq;
/// <summary>
/// Forwarded to the child only; none of the AWGN readouts depend on it, so nothing is recomputed.
/// </summary>
public long RfFreq
{
get
{
return m_RfFreq;
}

set
{
m_RfFreq = value;
chModParams1.RfFreq = value;
}

}

private int m_SampRate;
/// <summary>
/// Forwarded to the child and used as the total noise bandwidth, so the AWGN readouts are
/// refreshed.
/// </summary>
public int SampRate
{
get
{
return m_SampRate;
}

set
{
m_SampRate = value;
chModParams1.SampRate = value;
UpdateAwgnInfo();
}

}

private int m_Bandwidth;
/// <summary>
/// Kept locally, not forwarded to the child; UpdateAwgnInfo uses it as the modulation bandwidth.
/// </summary>
public int Bandwidth
{
get
{
return m_Bandwidth;
}

set
{
m_Bandwidth = value;
UpdateAwgnInfo();
}

}

private double CmSnr
{
get{ return m_CmSnr;}
set{ m_CmSnr = value;}
}

private System.Windows.Forms.Label lblAwgnNotAvailable;
/// <summary>
/// When false, UpdateAwgnInfo blanks the readouts and GetChanModSettings reports SNR as disabled
/// whatever the checkbox shows.
/// </summary>
private bool m_AwgnAvailable;

private bool PreventRecursion
{
get{ return m_PreventRecursion;}
set{ m_PreventRecursion = value;}
}

private System.Collections.ArrayList TxmitPathsCopy
{
get{ return m_TxmitPathsCopy;}
set{ m_TxmitPathsCopy = value;}
}

private System.Collections.ArrayList TransparentTxmitPath
{
get{ return m_TransparentTxmitPath;}
set{ m_TransparentTxmitPath = value;}
}

///--------------------------------------------------------------------------
// Constructor
//

public ChModControl()
{
// Stays false if InitializeComponent or UserInit throws; the finally block then disposes the
// partly built control before the exception propagates.
bool IsInitialize = false; // flag: object initialized

try                        // Start try block to allow cleanup if
                           // exception
{
// Required for Windows Forms Designer support
//

InitializeComponent();

// Initialize properties and controls
//

UserInit();

IsInitialize = true;
}
finally
{
// If exception occurred during initialization, free any
// non-memory resources we allocated.
//

if (!IsInitialize)
{
Dispose();
}
}
}

///--------------------------------------------------------------------------
// Destructor
//
[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
protected override void Dispose( bool disposing )
{
        // Designer components are released only on an explicit dispose. base.Dispose runs on both
        // branches, and on this one it sits in a finally so it still runs if component disposal
        // throws.
        if( disposing )
        {
                try
                {
        if(components != null)
        {
                        components.Dispose();
        }
      }
      finally
      {
        base.Dispose( disposing );
      }
    }
        else
        {
          base.Dispose( disposing );
        }
}

#region Component Designer generated code
/// <summary> 
/// Required method for Designer support - do not modify 
/// the contents of this method with the code editor.
/// </summary>
private void InitializeComponent()
{
this.gbAwgn = new System.Windows.Forms.GroupBox();
this.tbTotNoiseBw = new System.Windows.Forms.TextBox();
this.tbTotNoisePow = new System.Windows.Forms.TextBox();
this.tbNoisePow = new System.Windows.Forms.TextBox();
this.tbModBw = new System.Windows.Forms.TextBox();
this.lbTotNoiseBw = new System.Windows.Forms.Label();
this.lbTotNoisePow = new System.Windows.Forms.Label();
this.lbTotNoiseBwUnits = new System.Windows.Forms.Label();
this.lbTotNoisePowUnits = new System.Windows.Forms.Label();
this.lbNoisePowUnits = new System.Windows.Forms.Label();
this.lbModBwUnits = new System.Windows.Forms.Label();
this.lbNoisePow = new System.Windows.Forms.Label();
this.lbModBw = new System.Windows.Forms.Label();
this.lbSnrUnits = new System.Windows.Forms.Label();
this.lbSnr = new System.Windows.Forms.Label();
this.cbAwgnEnable = new System.Windows.Forms.CheckBox();
this.lblAwgnNotAvailable = new System.Windows.Forms.Label();
this.gbPaths = new System.Windows.Forms.GroupBox();
this.btNormalise = new System.Windows.Forms.Button();
this.tbPathPower = new System.Windows.Forms.TextBox();
this.label12 = new System.Windows.Forms.Label();
this.tbNumPaths = new System.Windows.Forms.TextBox();
this.label11 = new System.Windows.Forms.Label();
this.label13 = new System.Windows.Forms.Label();
this.cbPathsEnable = new System.Windows.Forms.CheckBox();
this.groupBox1 = new System.Windows.Forms.GroupBox();
this.btSaveProfile = new System.Windows.Forms.Button();
this.btLoadProfile = new System.Windows.Forms.Button();
this.cbChSimEnable = new System.Windows.Forms.CheckBox();
this.tbProfile = new System.Windows.Forms.TextBox();
this.label1 = new System.Windows.Forms.Label();
this.chModParams1 = new T2Controls.ChModParams();
this.nudSnr = new T2Controls.EvdariaNumUpDown();
this.gbAwgn.SuspendLayout();
this.gbPaths.SuspendLayout();
this.groupBox1.SuspendLayout();
this.SuspendLayout();
// 
// gbAwgn
// 
this.gbAwgn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
| System.Windows.Forms.AnchorStyles.Right)));
this.gbAwgn.Controls.Add(this.tbTotNoiseBw);
this.gbAwgn.Controls.Add(this.tbTotNoisePow);
this.gbAwgn.Controls.Add(this.tbNoisePow);
this.gbAwgn.Controls.Add(this.tbModBw);
this.gbAwgn.Controls.Add(this.lbTotNoiseBw);
this.gbAwgn.Controls.Add(this.nudSnr);
this.gbAwgn.Controls.Add(this.lbTotNoisePow);
this.gbAwgn.Controls.Add(this.lbTotNoiseBwUnits);
this.gbAwgn.Controls.Add(this.lbTotNoisePowUnits);
this.gbAwgn.Controls.Add(this.lbNoisePowUnits);
this.gbAwgn.Controls.Add(this.lbModBwUnits);
this.gbAwgn.Controls.Add(this.lbNoisePow);
this.gbAwgn.Controls.Add(this.lbModBw);
this.gbAwgn.Controls.Add(this.lbSnrUnits);
this.gbAwgn.Controls.Add(this.lbSnr);
this.gbAwgn.Controls.Add(this.cbAwgnEnable);
this.gbAwgn.Controls.Add(this.lblAwgnNotAvailable);
this.gbAwgn.Location = new System.Drawing.Point(0, 48);
this.gbAwgn.Name = "gbAwgn";
this.gbAwgn.Size = new System.Drawing.Size(829, 70);
this.gbAwgn.TabIndex = 1;
this.gbAwgn.TabStop = false;
this.gbAwgn.Text = "AWGN";
// 
// tbTotNoiseBw
// 
this.tbTotNoiseBw.Location = new System.Drawing.Point(525, 44);
this.tbTotNoiseBw.Name = "tbTotNoiseBw";
this.tbTotNoiseBw.ReadOnly = true;
this.tbTotNoiseBw.Size = new System.Drawing.Size(40, 20);
this.tbTotNoiseBw.TabIndex = 4;
this.tbTotNoiseBw.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
// 
// tbTotNoisePow
// 
this.tbTotNoisePow.Location = new System.Drawing.Point(720, 44);
this.tbTotNoisePow.Name = "tbTotNoisePow";
this.tbTotNoisePow.ReadOnly = true;
this.tbTotNoisePow.Size = new System.Drawing.Size(40, 20);
this.tbTotNoisePow.TabIndex = 4;
this.tbTotNoisePow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
// 
// tbNoisePow
// 
this.tbNoisePow.Location = new System.Drawing.Point(330, 44);
this.tbNoisePow.Name = "tbNoisePow";
this.tbNoisePow.ReadOnly = true;
this.tbNoisePow.Size = new System.Drawing.Size(40, 20);
this.tbNoisePow.TabIndex = 4;
this.tbNoisePow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
// 
// tbModBw
// 
this.tbModBw.Location = new System.Drawing.Point(135, 44);
this.tbModBw.Name = "tbModBw";
this.tbModBw.ReadOnly = true;
this.tbModBw.Size = new System.Drawing.Size(40, 20);
this.tbModBw.TabIndex = 4;
this.tbModBw.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
// 
// lbTotNoiseBw
// 
this.lbTotNoiseBw.AutoSize = true;
this.lbTotNoiseBw.Location = new System.Drawing.Point(411, 48);
this.lbTotNoiseBw.Name = "lbTotNoiseBw";
this.lbTotNoiseBw.Size = new System.Drawing.Size(114, 13);
this.lbTotNoiseBw.TabIndex = 1;
this.lbTotNoiseBw.Text = "Total noise bandwidth:";
// 
// lbTotNoisePow
// 
this.lbTotNoisePow.AutoSize = true;
this.lbTotNoisePow.Location = new System.Drawing.Point(626, 48);
this.lbTotNoisePow.Name = "lbTotNoisePow";
this.lbTotNoisePow.Size = new System.Drawing.Size(94, 13);
this.lbTotNoisePow.TabIndex = 1;
this.lbTotNoisePow.Text = "Total noise power:";
// 
// lbTotNoiseBwUnits
// 
this.lbTotNoiseBwUnits.AutoSize = true;
this.lbTotNoiseBwUnits.Location = new System.Drawing.Point(565, 47);
this.lbTotNoiseBwUnits.Name = "lbTotNoiseBwUnits";
this.lbTotNoiseBwUnits.Size = new System.Drawing.Size(29, 13);
this.lbTotNoiseBwUnits.TabIndex = 1;
this.lbTotNoiseBwUnits.Text = "MHz";
// 
// lbTotNoisePowUnits
// 
this.lbTotNoisePowUnits.AutoSize = true;
this.lbTotNoisePowUnits.Location = new System.Drawing.Point(760, 48);
this.lbTotNoisePowUnits.Name = "lbTotNoisePowUnits";
this.lbTotNoisePowUnits.Size = new System.Drawing.Size(20, 13);
this.lbTotNoisePowUnits.TabIndex = 1;
this.lbTotNoisePowUnits.Text = "dB";
// 
// lbNoisePowUnits
// 
this.lbNoisePowUnits.AutoSize = true;
this.lbNoisePowUnits.Location = new System.Drawing.Point(370, 48);
this.lbNoisePowUnits.Name = "lbNoisePowUnits";
this.lbNoisePowUnits.Size = new System.Drawing.Size(20, 13);
this.lbNoisePowUnits.TabIndex = 1;
this.lbNoisePowUnits.Text = "dB";
// 
// lbModBwUnits
// 
this.lbModBwUnits.AutoSize = true;
this.lbModBwUnits.Location = new System.Drawing.Point(175, 48);
this.lbModBwUnits.Name = "lbModBwUnits";
this.lbModBwUnits.Size = new System.Drawing.Size(29, 13);
this.lbModBwUnits.TabIndex = 1;
this.lbModBwUnits.Text = "MHz";
// 
// lbNoisePow
// 
this.lbNoisePow.AutoSize = true;
this.lbNoisePow.Location = new System.Drawing.Point(220, 48);
this.lbNoisePow.Name = "lbNoisePow";
this.lbNoisePow.Size = new System.Drawing.Size(110, 13);
this.lbNoisePow.TabIndex = 1;
this.lbNoisePow.Text = "Noise power in signal:";
// 
// lbModBw
// 
this.lbModBw.AutoSize = true;
this.lbModBw.Location = new System.Drawing.Point(21, 48);
this.lbModBw.Name = "lbModBw";
this.lbModBw.Size = new System.Drawing.Size(114, 13);
this.lbModBw.TabIndex = 1;
this.lbModBw.Text = "Modulation bandwidth:";
// 
// lbSnrUnits
// 
this.lbSnrUnits.AutoSize = true;
this.lbSnrUnits.Location = new System.Drawing.Point(175, 21);
this.lbSnrUnits.Name = "lbSnrUnits";
this.lbSnrUnits.Size = new System.Drawing.Size(243, 13);
this.lbSnrUnits.TabIndex = 1;
this.lbSnrUnits.Text = "dB   (relative to original signal, without attenuation)";
// 
// lbSnr
// 
this.lbSnr.AutoSize = true;
this.lbSnr.Location = new System.Drawing.Point(78, 22);
this.lbSnr.Name = "lbSnr";
this.lbSnr.Size = new System.Drawing.Size(33, 13);
this.lbSnr.TabIndex = 1;
this.lbSnr.Text = "SNR:";
// 
// cbAwgnEnable
// 
this.cbAwgnEnable.AutoSize = true;
this.cbAwgnEnable.Location = new System.Drawing.Point(7, 20);
this.cbAwgnEnable.Name = "cbAwgnEnable";
this.cbAwgnEnable.Size = new System.Drawing.Size(59, 17);
this.cbAwgnEnable.TabIndex = 0;
this.cbAwgnEnable.Text = "Enable";
this.cbAwgnEnable.UseVisualStyleBackColor = true;
this.cbAwgnEnable.CheckedChanged += new System.EventHandler(this.cbAwgnEnable_CheckedChanged);
// 
// lblAwgnNotAvailable
// 
this.lblAwgnNotAvailable.AutoSize = true;
this.lblAwgnNotAvailable.Location = new System.Drawing.Point(6, 21);
this.lblAwgnNotAvailable.Name = "lblAwgnNotAvailable";
this.lblAwgnNotAvailable.Size = new System.Drawing.Size(154, 13);
this.lblAwgnNotAvailable.TabIndex = 5;
this.lblAwgnNotAvailable.Text = "Use the global noise generator.";
// 
// gbPaths
// 
this.gbPaths.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
| System.Windows.Forms.AnchorStyles.Left) 
| System.Windows.Forms.AnchorStyles.Right)));
this.gbPaths.Controls.Add(this.chModParams1);
this.gbPaths.Controls.Add(this.btNormalise);
this.gbPaths.Controls.Add(this.tbPathPower);
this.gbPaths.Controls.Add(this.label12);
this.gbPaths.Controls.Add(this.tbNumPaths);
this.gbPaths.Controls.Add(this.label11);
this.gbPaths.Controls.Add(this.label13);
this.gbPaths.Controls.Add(this.cbPathsEnable);
this.gbPaths.Location = new System.Drawing.Point(0, 124);
this.gbPaths.Name = "gbPaths";
this.gbPaths.Size = new System.Drawing.Size(829, 349);
this.gbPaths.TabIndex = 2;
this.gbPaths.TabStop = false;
this.gbPaths.Text = "Multiple Transmission Paths Simulation";
// 
// btNormalise
// 
this.btNormalise.Location = new System.Drawing.Point(330, 16);
this.btNormalise.Name = "btNormalise";
this.btNormalise.Size = new System.Drawing.Size(64, 23);
this.btNormalise.TabIndex = 5;
this.btNormalise.Text = "Normalise";
this.btNormalise.UseVisualStyleBackColor = true;
this.btNormalise.Click += new System.EventHandler(this.btNormalise_Click);
// 
// tbPathPower
// 
this.tbPathPower.Location = new System.Drawing.Point(254, 18);
this.tbPathPower.Name = "tbPathPower";
this.tbPathPower.ReadOnly = true;
this.tbPathPower.Size = new System.Drawing.Size(40, 20);
this.tbPathPower.TabIndex = 4;
this.tbPathPower.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
// 
// label12
// 
this.label12.AutoSize = true;
this.label12.Location = new System.Drawing.Point(164, 22);
this.label12.Name = "label12";
this.label12.Size = new System.Drawing.Size(90, 13);
this.label12.TabIndex = 1;
this.label12.Text = "Total path power:";
// 
// tbNumPaths
// 
this.tbNumPaths.Location = new System.Drawing.Point(111, 18);
this.tbNumPaths.Name = "tbNumPaths";
this.tbNumPaths.ReadOnly = true;
this.tbNumPaths.Size = new System.Drawing.Size(24, 20);
this.tbNumPaths.TabIndex = 4;
this.tbNumPaths.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
// 
// label11
// 
this.label11.AutoSize = true;
this.label11.Location = new System.Drawing.Point(67, 22);
this.label11.Name = "label11";
this.label11.Size = new System.Drawing.Size(44, 13);
this.label11.TabIndex = 1;
this.label11.Text = "#Paths:";
// 
// label13
// 
this.label13.AutoSize = true;
this.label13.Location = new System.Drawing.Point(294, 22);
this.label13.Name = "label13";
this.label13.Size = new System.Drawing.Size(20, 13);
this.label13.TabIndex = 1;
this.label13.Text = "dB";
// 
// cbPathsEnable
// 
this.cbPathsEnable.AutoSize = true;
this.cbPathsEnable.Location = new System.Drawing.Point(7, 20);
this.cbPathsEnable.Name = "cbPathsEnable";
this.cbPathsEnable.Size = new System.Drawing.Size(59, 17);
this.cbPathsEnable.TabIndex = 0;
this.cbPathsEnable.Text = "Enable";
this.cbPathsEnable.UseVisualStyleBackColor = true;
this.cbPathsEnable.CheckedChanged += new System.EventHandler(this.cbPathsEnable_CheckedChanged);
// 
// groupBox1
// 
this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
| System.Windows.Forms.AnchorStyles.Right)));
this.groupBox1.Controls.Add(this.btSaveProfile);
this.groupBox1.Controls.Add(this.btLoadProfile);
this.groupBox1.Controls.Add(this.cbChSimEnable);
this.groupBox1.Controls.Add(this.tbProfile);
this.groupBox1.Controls.Add(this.label1);
this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.groupBox1.Location = new System.Drawing.Point(0, 3);
this.groupBox1.Name = "groupBox1";
this.groupBox1.Size = new System.Drawing.Size(829, 39);
this.groupBox1.TabIndex = 0;
this.groupBox1.TabStop = false;
this.groupBox1.Text = "Channel Simulator";
// 
// btSaveProfile
// 
this.btSaveProfile.BackgroundImage = DrawProfileImage(true);
this.btSaveProfile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
this.btSaveProfile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btSaveProfile.ForeColor = System.Drawing.SystemColors.ButtonFace;
this.btSaveProfile.Location = new System.Drawing.Point(326, 14);
this.btSaveProfile.Name = "btSaveProfile";
this.btSaveProfile.Size = new System.Drawing.Size(20, 20);
this.btSaveProfile.TabIndex = 3;
this.btSaveProfile.UseVisualStyleBackColor = false;
this.btSaveProfile.Click += new System.EventHandler(this.btSaveProfile_Click);
// 
// btLoadProfile
// 
this.btLoadProfile.BackgroundImage = DrawProfileImage(false);
this.btLoadProfile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
this.btLoadProfile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btLoadProfile.ForeColor = System.Drawing.SystemColors.ButtonFace;
this.btLoadProfile.Location = new System.Drawing.Point(300, 14);
this.btLoadProfile.Name = "btLoadProfile";
this.btLoadProfile.Size = new System.Drawing.Size(20, 20);
this.btLoadProfile.TabIndex = 2;
this.btLoadProfile.UseVisualStyleBackColor = false;
this.btLoadProfile.Click += new System.EventHandler(this.btLoadProfile_Click);
// 
// cbChSimEnable
// 
this.cbChSimEnable.AutoSize = true;
this.cbChSimEnable.Location = new System.Drawing.Point(7, 16);
this.cbChSimEnable.Name = "cbChSimEnable";
this.cbChSimEnable.Size = new System.Drawing.Size(59, 17);
this.cbChSimEnable.TabIndex = 1;
this.cbChSimEnable.Text = "Enable";
this.cbChSimEnable.UseVisualStyleBackColor = true;
this.cbChSimEnable.CheckedChanged += new System.EventHandler(this.cbChSimEnable_CheckedChanged);
// 
// tbProfile
// 
this.tbProfile.Location = new System.Drawing.Point(111, 14);
this.tbProfile.Name = "tbProfile";
this.tbProfile.ReadOnly = true;
this.tbProfile.Size = new System.Drawing.Size(183, 20);
this.tbProfile.TabIndex = 4;
// 
// label1
// 
this.label1.AutoSize = true;
this.label1.Location = new System.Drawing.Point(72, 18);
this.label1.Name = "label1";
this.label1.Size = new System.Drawing.Size(39, 13);
this.label1.TabIndex = 4;
this.label1.Text = "Profile:";
// 
// chModParams1
// 
this.chModParams1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
| System.Windows.Forms.AnchorStyles.Left) 
| System.Windows.Forms.AnchorStyles.Right)));
this.chModParams1.Bandwidth = 0;
this.chModParams1.EnableControls = null;
this.chModParams1.Location = new System.Drawing.Point(3, 50);
this.chModParams1.Name = "chModParams1";
this.chModParams1.RfFreq = ((long)(0));
this.chModParams1.SampRate = 0;
this.chModParams1.Size = new System.Drawing.Size(823, 293);
this.chModParams1.TabIndex = 6;
// 
// nudSnr
// 
this.nudSnr.Location = new System.Drawing.Point(111, 18);
this.nudSnr.Name = "nudSnr";
this.nudSnr.Size = new System.Drawing.Size(64, 20);
this.nudSnr.TabIndex = 3;
this.nudSnr.ToolTipText = null;
// 
// ChModControl
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.Controls.Add(this.groupBox1);
this.Controls.Add(this.gbPaths);
this.Controls.Add(this.gbAwgn);
this.Name = "ChModControl";
this.Size = new System.Drawing.Size(829, 473);
this.gbAwgn.ResumeLayout(false);
this.gbAwgn.PerformLayout();
this.gbPaths.ResumeLayout(false);
this.gbPaths.PerformLayout();
this.groupBox1.ResumeLayout(false);
this.groupBox1.PerformLayout();
this.ResumeLayout(false);

}
#endregion

///--------------------------------------------------------------------------
// DrawProfileImage - button image: an arrow into a tray (save) or out of it (load)
//
private static Image DrawProfileImage(bool save)
{
// Caller receives and keeps the bitmap; the Graphics and Pen are disposed here.
Bitmap bmp = new Bitmap(16, 16);
using (Graphics g = Graphics.FromImage(bmp))
using (Pen pen = new Pen(Color.Navy, 2))
{
// Tray outline: two short uprights joined along the bottom, shared by both images.
g.DrawLines(pen, new Point[] { new Point(2, 9), new Point(2, 14), new Point(14, 14), new Point(14, 9) });
g.DrawLine(pen, 8, 2, 8, 11);
// Arrowhead placement: for save the tip is at y=11 with wings at y=7, pointing down into the tray;
// for load the tip is at y=2 with wings at y=6, pointing up out of it.
int tip = save ? 11 : 2, back = save ? 7 : 6;
g.DrawLines(pen, new Point[] { new Point(4, back), new Point(8, tip), new Point(12, back) });
}
return bmp;
}

///--------------------------------------------------------------------------
// SetAwgnAvailable
//
public void SetAwgnAvailable( bool ava , string notAvaText)
{
// The flag feeds UpdateAwgnInfo and GetChanModSettings but triggers no recompute here. The
// not-available label sits where the enable checkbox is, so only one of the two is visible.
m_AwgnAvailable = ava;
SetAwgnVisibility(ava);
lblAwgnNotAvailable.Visible = !ava;
lblAwgnNotAvailable.Text = notAvaText;
}


///--------------------------------------------------------------------------
// SetBackGround
//
private void SetBackGround(Control control)
{
// Enabled boxes get a pale yellow and disabled ones the system window colour. Enabled must already
// be set, as each Update method does before calling this.
if(control.Enabled)
control.BackColor = Color.FromArgb(255, 255, 230);
else
control.BackColor = SystemColors.Window;
}

///--------------------------------------------------------------------------
// UserInit - initialization
//
private void UserInit()
{
// Prevent event processing
//

PreventRecursion = true;

// Reset parameters
//

TxmitPathsCopy      = new ArrayList();
// One-element list whose single path has type No and zero attenuation, delay and phase. The child
// shows it whenever paths are disabled.
TransparentTxmitPath= new ArrayList();
TChModPathParams pathParams   = new TChModPathParams();

pathParams.Type     = tCmType.No;
pathParams.AttenDb  = 0;
pathParams.DelayUs  = 0;
pathParams.PhaseDeg = 0;

TransparentTxmitPath.Add( pathParams );

// These assignments fire the designer-attached CheckedChanged handlers, which do nothing because
// PreventRecursion is still true.
cbChSimEnable.Checked = false;
cbAwgnEnable.Checked = false;
gbAwgn.Enabled = false;
cbPathsEnable.Checked = false;
// The child starts with the transparent path. Because TxmitPathsCopy is empty, the first check of
// the paths box loads an empty list.
chModParams1.SetChModParams(TransparentTxmitPath);
UpdateAwgnControls( false );
SetAwgnAvailable( true , "");
tbProfile.Text = "";
CmSnr = 0.0;
nudSnr.Init(   (Decimal)0.1,
(Decimal)0.5,
false,
0,
(Decimal)60.0,
(Decimal)CmSnr,
100,
null,
null,
"Signal to noise ratio");
// Attached after Init, so setting the initial value cannot reach OnSnrChanged.
nudSnr.ValueChanged += new ValueChangedEventHandler(this.OnSnrChanged);
chModParams1.ChModParamsChanged += new System.EventHandler(this.OnChModParamsChanged);
// Re-enable event processing
//

PreventRecursion = false;
}

///--------------------------------------------------------------------------
// SNR control OnChanged event handler
//
private void OnSnrChanged(object sender, ValueChangedEventArgs e)
{
// Ignored while values are set from code. Otherwise the decimal is stored as a double, the
// readouts are refreshed and the change is accepted.
if( !PreventRecursion )
{
// Save new SNR value
//

CmSnr = (Double)(decimal)e.Value;
UpdateAwgnInfo();
// Changes accepted
//

e.Accepted = true;

// Raise OK-enable event
//

if (ChModParamsChanged != null) ChModParamsChanged(this, EventArgs.Empty);
}

}

///--------------------------------------------------------------------------
// Sets Channel model configuration event handler
//
private void OnChModParamsChanged(object sender, EventArgs e)
{
// Raise OK-enable event
UpdatePathInfo();
// Path edits in the child refresh the count and power readouts (which also clears the profile
// name) before the change is forwarded to listeners.
if (ChModParamsChanged != null) ChModParamsChanged(this, EventArgs.Empty);
}

///--------------------------------------------------------------------------
// UpdateChSimControls
//
private void UpdateChSimControls(bool enabled)
{
// Normalise and the profile buttons follow only the master enable, not the paths checkbox.
tbProfile.Enabled = enabled;
SetBackGround(tbProfile);
btNormalise.Enabled = enabled;
btLoadProfile.Enabled = enabled;
btSaveProfile.Enabled = enabled;
}

///--------------------------------------------------------------------------
// UpdatePathControls
//
private void UpdatePathControls(bool enabled)
{
tbNumPaths.Enabled            = enabled;
SetBackGround(tbNumPaths);
tbPathPower.Enabled           = enabled;
SetBackGround(tbPathPower);
// Disabling the child is what stops editing of the transparent path while paths are off.
chModParams1.Enabled          = enabled;
}

///--------------------------------------------------------------------------
// UpdatePathInfo
//
private void UpdatePathInfo()
{
// Any path refresh marks the shown profile as no longer matching a file. The load handler sets the
// name only after SetChanModSettings has run this, so a loaded name survives.
tbProfile.Text = "";
if( !cbChSimEnable.Checked )
{
tbNumPaths.Text  = "";
tbPathPower.Text = "";
}
else
{
// Count number of paths
//
int numPaths = chModParams1.GetNumPaths();
tbNumPaths.Text = numPaths.ToString();

// With no paths the sum below would be zero and its log minus infinity, so the box is cleared
// instead.
if (numPaths == 0)
{
tbPathPower.Text= "";
}
else
{
ArrayList pathsParams = chModParams1.GetChModParams();

// Calculate process over the path parameters
//
Double totalPathPower = 0;
for(int j = 0 ; j < numPaths ; j++)
{
TChModPathParams pathParams = (TChModPathParams)pathsParams[j];
// Each attenuation in dB is turned into linear power 10^(-A/10) and summed. Paths at 0 and 3 dB
// give 1 + 0.501 = 1.501.
totalPathPower += Math.Pow( 10 , -pathParams.AttenDb / 10 );
}

// Back to dB: 10*log10(1.501) ≈ 1.76. A single 0 dB path gives exactly 0.
double pathPower = Math.Log10( totalPathPower ) * 10.0;

//Set to zero if very close to zero
if( pathPower > -0.005 && pathPower < 0.005 )
pathPower = 0;

// Up to two decimals, so the example shows "1.76". Near-zero results, such as those after
// normalising, were snapped to 0 just above.
tbPathPower.Text= pathPower.ToString("##0.##");
}
}
}

///--------------------------------------------------------------------------
// UpdateAwgnControls
//
private void UpdateAwgnControls(bool enable)
{
// The SNR spinner and every readout follow one flag. Callers pass the AWGN checkbox combined with
// the master enable.
lbModBw.Enabled             = enable;
lbModBwUnits.Enabled        = enable;
tbModBw.Enabled             = enable;
SetBackGround(tbModBw);
lbSnr.Enabled               = enable;
lbSnrUnits.Enabled          = enable;
nudSnr.Enabled              = enable;
lbTotNoiseBw.Enabled        = enable;
lbTotNoiseBwUnits.Enabled   = enable;
tbTotNoiseBw.Enabled        = enable;
SetBackGround(tbTotNoiseBw);
lbNoisePow.Enabled          = enable;
lbNoisePowUnits.Enabled     = enable;
tbNoisePow.Enabled          = enable;
SetBackGround(tbNoisePow);
lbTotNoisePow.Enabled       = enable;
lbTotNoisePowUnits.Enabled  = enable;
tbTotNoisePow.Enabled       = enable;
SetBackGround(tbTotNoisePow);
}

///--------------------------------------------------------------------------
// SetAwgnVisibility
//
private void SetAwgnVisibility( bool visible )
{
// Hides every AWGN editor and readout. The caller separately shows lblAwgnNotAvailable in their
// place.
this.cbAwgnEnable.Visible           = visible;   
this.lbModBw.Visible                = visible;                
this.lbModBwUnits.Visible           = visible;           
this.tbModBw.Visible                = visible;            
this.lbSnr.Visible                  = visible;             
this.lbSnrUnits.Visible             = visible;        
this.nudSnr.Visible                 = visible;            
this.lbTotNoiseBw.Visible           = visible;        
this.lbTotNoiseBwUnits.Visible      = visible;   
this.tbTotNoiseBw.Visible           = visible;     
this.lbNoisePow.Visible             = visible;        
this.lbNoisePowUnits.Visible        = visible;   
this.tbNoisePow.Visible             = visible;     
this.lbTotNoisePow.Visible          = visible;     
this.lbTotNoisePowUnits.Visible     = visible;
this.tbTotNoisePow.Visible          = visible;  
}

///--------------------------------------------------------------------------
// UpdateAwgnInfo
//
private void UpdateAwgnInfo()
{
// Readouts appear only when AWGN is checked, the simulator is enabled and AWGN is available; in
// every other case they are blank.
if (cbAwgnEnable.Checked && cbChSimEnable.Checked
&& m_AwgnAvailable)
{
// Bandwidth and SampRate are in Hz; both are shown in MHz with three decimals.
double modBw      = ((double)(Bandwidth))/1000000; //[MHz];
tbModBw.Text      = modBw.ToString("##0.000");
double noiseBw    = ((double)(SampRate))/1000000; //[MHz];
tbTotNoiseBw.Text = noiseBw.ToString("##0.000");

// Noise inside the signal band is the negative SNR, in dB relative to the signal.
double NoisePower = -CmSnr;
tbNoisePow.Text   = NoisePower.ToString("##0.00");

// Noise spans the whole sample-rate band, so the in-band fraction modBw/noiseBw is removed. With
// SNR 20, 8 MHz and 32 MHz: -20 - 10*log10(0.25) = -20 + 6.02 = -13.98 dB.
double TotalPow   = -CmSnr - Math.Log10(modBw/noiseBw)*10;
tbTotNoisePow.Text= TotalPow.ToString("##0.00");
}
else
{
tbModBw.Text      = "";
tbTotNoiseBw.Text = "";
tbNoisePow.Text   = "";
tbTotNoisePow.Text= "";
}
}

///--------------------------------------------------------------------------
// GetChanModSettings
//
public TChanModParams GetChanModSettings()
{
// SnrDb is returned even when SNR is disabled. With paths off, the parked list is returned rather
// than the transparent path, so saving keeps the user's paths.
TChanModParams settings = new TChanModParams();

settings.Enabled        = cbChSimEnable.Checked;
settings.SnrDbEnabled   = (cbAwgnEnable.Checked && m_AwgnAvailable);
settings.SnrDb          = CmSnr;

settings.PathsEnabled   = cbPathsEnable.Checked;
if( settings.PathsEnabled == true )
settings.TxmitPaths = chModParams1.GetChModParams();
else
settings.TxmitPaths = TxmitPathsCopy;

return settings;
}
///--------------------------------------------------------------------------
// SetChanModSettings
//
public void SetChanModSettings(TChanModParams settings)
{
// Checkbox states are set first because the child swap and the Update calls below read them. The
// event is raised once at the end, and the finally clears the flag even if a step throws.
PreventRecursion = true;
try
{
cbChSimEnable.Checked       = settings.Enabled;
// Mirrors cbChSimEnable_CheckedChanged, because that handler is suppressed here.
cbAwgnEnable.Enabled        = cbChSimEnable.Checked;
gbAwgn.Enabled              = cbChSimEnable.Checked;
cbAwgnEnable.Checked        = settings.SnrDbEnabled;
CmSnr                       = settings.SnrDb;
nudSnr.SetValue((decimal)CmSnr);
cbPathsEnable.Enabled       = cbChSimEnable.Checked;
gbPaths.Enabled             = cbChSimEnable.Checked;
cbPathsEnable.Checked       = settings.PathsEnabled;
if( cbPathsEnable.Checked == true )
chModParams1.SetChModParams(settings.TxmitPaths);
else
{
// Mirrors unchecking paths: the incoming list is parked and the child shows the transparent path.
TxmitPathsCopy = settings.TxmitPaths;
chModParams1.SetChModParams(TransparentTxmitPath);
}
UpdateAwgnControls( cbAwgnEnable.Checked && cbChSimEnable.Checked );
UpdateAwgnInfo(); 
UpdateChSimControls( cbChSimEnable.Checked );
UpdatePathControls( cbChSimEnable.Checked && cbPathsEnable.Checked );
UpdatePathInfo();

if (ChModParamsChanged != null) ChModParamsChanged(this, EventArgs.Empty);
}
finally
{
PreventRecursion = false;
}
}

///--------------------------------------------------------------------------
// btNormalize_Click event handler
//
private void btNormalise_Click(object sender, System.EventArgs e)
{
// Count number of paths
//
int numPaths = chModParams1.GetNumPaths();

// Same linear power sum as UpdatePathInfo, but it reads each node of the child directly.
Double totalPathPower = 0;
for(int i = 0 ; i < numPaths ; i++)
{
TChModPathParams pathParams = chModParams1.GetChModPath(i).GetChModPathParams();
totalPathPower += Math.Pow( 10 , -pathParams.AttenDb / 10 );
}

double pathPower = Math.Log10( totalPathPower ) * 10.0; //[dB]

// Normalise
//
for(int i = 0 ; i < numPaths ; i++)
{
EvdariaChModNode pathNode = chModParams1.GetChModPath(i) ;
TChModPathParams pathParams = pathNode.GetChModPathParams();
// Adding the total power in dB to every attenuation brings the sum to 0 dB. With paths at 0 and 3
// dB and a total of 1.76, they become 1.76 and 4.76, whose linear sum is 0.667 + 0.334 ≈ 1.
pathParams.AttenDb += pathPower;
// Written back to the node so the child displays the new attenuation.
pathNode.SetChModPathParams( pathParams );
}

// Refresh shows the total as 0. It also clears the profile name, since the paths no longer match
// the file.
UpdatePathInfo();

// Raise OK-enable event
//
if (ChModParamsChanged != null) ChModParamsChanged(this, EventArgs.Empty);
}
///--------------------------------------------------------------------------
// Event handler - cbAwgnEnable_CheckedChanged
//
private void cbAwgnEnable_CheckedChanged(object sender, System.EventArgs e)
{
if( !PreventRecursion )
{
// Only this checkbox drives the controls; when the master enable is off the whole group box is
// already disabled. UpdateAwgnInfo still checks all three conditions.
UpdateAwgnControls( cbAwgnEnable.Checked );
UpdateAwgnInfo();

// Raise OK-enable event
//
if (ChModParamsChanged != null) ChModParamsChanged(this, EventArgs.Empty);
}
}

///--------------------------------------------------------------------------
// Event handler - cbPathsEnable_CheckedChanged
//
private void cbPathsEnable_CheckedChanged(object sender, System.EventArgs e)
{
if( !PreventRecursion )
{
// Swap path parameters
//

if( cbPathsEnable.Checked == true )
{
// Restores the parked list, which is empty if nothing has been parked yet.
chModParams1.SetChModParams(TxmitPathsCopy);
}
else
{
// The list must be read before the transparent path replaces it; otherwise the parked copy would
// be the transparent path.
TxmitPathsCopy = chModParams1.GetChModParams();
chModParams1.SetChModParams(TransparentTxmitPath);
}
UpdatePathControls( cbChSimEnable.Checked && cbPathsEnable.Checked );
UpdatePathInfo();
// Raise OK-enable event
//

if (ChModParamsChanged != null) ChModParamsChanged(this, EventArgs.Empty);
}
}

///--------------------------------------------------------------------------
// Event handler - cbChSimEnable_CheckedChanged
//
private void cbChSimEnable_CheckedChanged(object sender, System.EventArgs e)
{
if( !PreventRecursion )
{
// The master enable cascades to both sections. Each section's controls then follow the master
// enable combined with their own checkbox.
cbAwgnEnable.Enabled        = cbChSimEnable.Checked;
gbAwgn.Enabled              = cbChSimEnable.Checked;
cbPathsEnable.Enabled       = cbChSimEnable.Checked;
gbPaths.Enabled             = cbChSimEnable.Checked;
UpdateAwgnControls( cbAwgnEnable.Checked && cbChSimEnable.Checked );
UpdateChSimControls( cbChSimEnable.Checked );
UpdateAwgnInfo();
UpdatePathControls( cbChSimEnable.Checked && cbPathsEnable.Checked );
UpdatePathInfo();

// Raise OK-enable event
//

if (ChModParamsChanged != null) ChModParamsChanged(this, EventArgs.Empty);
}
}

///--------------------------------------------------------------------------
// Event handler - btLoadProfile_Click
//
private void btLoadProfile_Click(object sender, System.EventArgs e)
{
string filename = null;
using (CGenFileDialog fd = new CGenFileDialog())
{
try
{
// Passing true opens an existing file. An empty string means the dialog was cancelled.
filename = fd.Browse( "Channel Simulator File (*.chmx)" + "|*.chmx" +
"|All Types (*.*)|*.*" , true );
if( filename != "" )
{
TChanModParams settings = null;

// Read or parse failures arrive as the ApplicationException from ReadCmParsFromFile and are shown
// in the message box below. The change event is still raised afterwards.
ReadCmParsFromFile(filename, ref settings);
SetChanModSettings( settings );
tbProfile.Text  = Path.GetFileName(filename);
}
else
{
// Returns inside the using block, so the dialog is disposed and no change event is raised on
// cancel.
return;
}
}
catch( Exception ex)
{
MessageBox.Show(ex.Message,
"Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
}
}

// Raise OK-enable event
//

if (ChModParamsChanged != null) ChModParamsChanged(this, EventArgs.Empty);
}
///--------------------------------------------------------------------------
// Event handler - btSaveProfile_Click
//
private void btSaveProfile_Click(object sender, System.EventArgs e)
{
string filename = null;
using (CGenFileDialog fd = new CGenFileDialog())
{
try
{
filename = fd.Browse( "Channel Simulator File (*.chmx)" + "|*.chmx" +
"|All Types (*.*)|*.*" , false );
if( filename != "" )
{
// The current settings are taken as they stand, including the parked paths when paths are
// disabled. No change event follows, because the control's state is unchanged.
TChanModParams settings = GetChanModSettings();

SaveCmParsToFile(filename , settings);
tbProfile.Text = Path.GetFileName(filename);
}
}
catch( Exception ex)
{
MessageBox.Show(ex.Message,
"Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
}
}
}
///--------------------------------------------------------------------------
// ReadCmParsFromFile
//
private void ReadCmParsFromFile( string filename , ref TChanModParams settings)
{
// Expected layout: a ChannelSimulatorSettings root with enable, an AWGN child with enable and snr,
// and a TransmissionPaths child with enable that holds Path elements with type, attenuation,
// delay, phase and speed. A missing node or attribute throws and ends in the generic exception
// below.
try
{
settings   = new TChanModParams();

// en-US parsing reads "." as the decimal point on any machine culture, matching what XmlConvert
// writes on save.
CultureInfo  lciEn              = new CultureInfo("en-US", false);
NumberFormatInfo nfi            = lciEn.NumberFormat;

XmlDocument doc                 = new XmlDocument();
// With no resolver, loading does not fetch external DTDs or entities.
doc.XmlResolver                 = null;
doc.Load(filename);

XmlNode chanModSettingsNode     = doc.SelectSingleNode("ChannelSimulatorSettings");

XmlAttribute chanModAttrib      = null;

chanModAttrib           = chanModSettingsNode.Attributes["enable"];
settings.Enabled        = Convert.ToBoolean(chanModAttrib.Value);

XmlNode awgnSettingsNode= chanModSettingsNode.SelectSingleNode("AWGN");

chanModAttrib           = awgnSettingsNode.Attributes["enable"];
settings.SnrDbEnabled   = Convert.ToBoolean(chanModAttrib.Value);
chanModAttrib           = awgnSettingsNode.Attributes["snr"];
settings.SnrDb          = Double.Parse(chanModAttrib.Value,NumberStyles.Float, nfi);

XmlNode pathsSettings    = chanModSettingsNode.SelectSingleNode("TransmissionPaths");
chanModAttrib            = pathsSettings.Attributes["enable"];
settings.PathsEnabled    = Convert.ToBoolean(chanModAttrib.Value);
XmlNodeList pathSettingsList  = pathsSettings.SelectNodes("Path");

settings.TxmitPaths     = new ArrayList();
// Paths are read in document order, and order is preserved. Zero Path elements give an empty list.
for(int i = 0 ; i <  pathSettingsList.Count ; i ++)
{
TChModPathParams path   = new TChModPathParams();

XmlNode pathNode        = pathSettingsList[i];

chanModAttrib           = pathNode.Attributes["type"];
// Stored as an integer and cast directly to the enum.
path.Type               = (tCmType)Convert.ToInt32(chanModAttrib.Value); 

chanModAttrib           = pathNode.Attributes["attenuation"];
path.AttenDb            = Double.Parse(chanModAttrib.Value,NumberStyles.Float, nfi);

chanModAttrib           = pathNode.Attributes["delay"]; 
path.DelayUs            = Double.Parse(chanModAttrib.Value,NumberStyles.Float, nfi);

chanModAttrib           = pathNode.Attributes["phase"]; 
path.PhaseDeg           = Double.Parse(chanModAttrib.Value,NumberStyles.Float, nfi);

chanModAttrib           = pathNode.Attributes["speed"]; 
path.SpeedKmph          = Double.Parse(chanModAttrib.Value,NumberStyles.Float, nfi);

settings.TxmitPaths.Add(path);
}//end of for

}
catch( Exception )
{
// The original exception is dropped; only this message reaches the load handler's message box.
throw new ApplicationException("Error loading configuration file.");
}
}
///--------------------------------------------------------------------------
// SaveCmParsToFile
//
private void SaveCmParsToFile( string filename , TChanModParams settings)
{
try
{
// Unused by the writes below, since XmlConvert formats culture-invariantly on its own.
CultureInfo lciEn               = new CultureInfo("en-US", false);
NumberFormatInfo nfi            = lciEn.NumberFormat;

XmlDocument doc                 = new XmlDocument();

XmlElement chanModSettingsNode  = doc.CreateElement("ChannelSimulatorSettings");
doc.AppendChild(chanModSettingsNode);

// XmlConvert writes "true" or "false", which Convert.ToBoolean reads back when loading.
chanModSettingsNode.SetAttribute("enable", XmlConvert.ToString(settings.Enabled) );

XmlElement awgnSettingsNode     = doc.CreateElement("AWGN");
chanModSettingsNode.AppendChild(awgnSettingsNode);
awgnSettingsNode.SetAttribute("enable", XmlConvert.ToString(settings.SnrDbEnabled) );
awgnSettingsNode.SetAttribute("snr" , XmlConvert.ToString(settings.SnrDb) );

XmlElement pathsSettingsNode    = doc.CreateElement("TransmissionPaths");
chanModSettingsNode.AppendChild(pathsSettingsNode);
pathsSettingsNode.SetAttribute("enable" , XmlConvert.ToString(settings.PathsEnabled) );

for(int i = 0 ; i < settings.TxmitPaths.Count ; i ++)
{
TChModPathParams path = (TChModPathParams)settings.TxmitPaths[i];

XmlElement pathNode  = doc.CreateElement("Path");
pathsSettingsNode.AppendChild(pathNode);

// The enum is written as its integer value, the form the reader casts back.
pathNode.SetAttribute("type"        , XmlConvert.ToString((int)path.Type));
pathNode.SetAttribute("attenuation" , XmlConvert.ToString(path.AttenDb));
pathNode.SetAttribute("delay"       , XmlConvert.ToString(path.DelayUs));
pathNode.SetAttribute("phase"       , XmlConvert.ToString(path.PhaseDeg));
pathNode.SetAttribute("speed"       , XmlConvert.ToString(path.SpeedKmph));
}//end of for

// Overwrites an existing file. Any failure is reported as the generic message below.
doc.Save(filename);
}
catch( Exception )
{
throw new ApplicationException("Error saving configuration file.");
}
}
}//end of class
}//end of namespace
