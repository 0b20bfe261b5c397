using System;
using System.Windows.Forms;
using System.Drawing;

namespace T2Xpress
{
    #region Public Class AboutDialog
    /// <summary>
    /// Summary description for AboutDialog.
    /// </summary>
    public class AboutDialog : System.Windows.Forms.Form
    {
        #region Private components
        private System.Windows.Forms.Label AppNameLabel;
        private System.Windows.Forms.Label VersionInfoLabel;
        private System.Windows.Forms.Label CopyRightLabel;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.PictureBox LogoBox;
        private System.Windows.Forms.Label AddInfoLabel;
        private System.ComponentModel.Container components;
        #endregion
        #region Constructor, dispose and initialize component
        public AboutDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        //
        // Clean up any resources being used.
        //
        override protected void Dispose( bool disposing )
        {
            // InitializeComponent never assigns components, so the null check is what keeps this
            // call from throwing.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>

        #endregion
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            this.AppNameLabel = new System.Windows.Forms.Label();
            this.VersionInfoLabel = new System.Windows.Forms.Label();
            this.CopyRightLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.LogoBox = new System.Windows.Forms.PictureBox();
            this.AddInfoLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.LogoBox)).BeginInit();
            this.SuspendLayout();
            // 
            // AppNameLabel
            // 
            this.AppNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AppNameLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(64)))), ((int)(((byte)(143)))));
            this.AppNameLabel.Location = new System.Drawing.Point(7, 64);
            this.AppNameLabel.Name = "AppNameLabel";
            this.AppNameLabel.Size = new System.Drawing.Size(395, 20);
            this.AppNameLabel.TabIndex = 1;
            this.AppNameLabel.Text = "DVB-T2 App";
            // 
            // VersionInfoLabel
            // 
            this.VersionInfoLabel.Location = new System.Drawing.Point(12, 120);
            this.VersionInfoLabel.Name = "VersionInfoLabel";
            this.VersionInfoLabel.Size = new System.Drawing.Size(270, 13);
            this.VersionInfoLabel.TabIndex = 2;
            this.VersionInfoLabel.Text = "Version:";
            // 
            // CopyRightLabel
            // 
            this.CopyRightLabel.Location = new System.Drawing.Point(12, 139);
            this.CopyRightLabel.Name = "CopyRightLabel";
            this.CopyRightLabel.Size = new System.Drawing.Size(270, 19);
            this.CopyRightLabel.TabIndex = 3;
            this.CopyRightLabel.Text = "Copyright © 2006 Northwind Broadcast Systems Ltd.";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(327, 12);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 4;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // LogoBox
            // 
            this.LogoBox.Image = ((System.Drawing.Image)(resources.GetObject("LogoBox.Image")));
            this.LogoBox.Location = new System.Drawing.Point(12, 12);
            this.LogoBox.Name = "LogoBox";
            this.LogoBox.Size = new System.Drawing.Size(120, 27);
            this.LogoBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LogoBox.TabIndex = 5;
            this.LogoBox.TabStop = false;
            // 
            // AddInfoLabel
            // 
            this.AddInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddInfoLabel.ForeColor = System.Drawing.Color.Red;
            this.AddInfoLabel.Location = new System.Drawing.Point(7, 87);
            this.AddInfoLabel.Name = "AddInfoLabel";
            this.AddInfoLabel.Size = new System.Drawing.Size(395, 20);
            this.AddInfoLabel.TabIndex = 1;
            this.AddInfoLabel.Text = "DVB-T2 App";
            // 
            // AboutDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 167);
            this.Controls.Add(this.LogoBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CopyRightLabel);
            this.Controls.Add(this.VersionInfoLabel);
            this.Controls.Add(this.AddInfoLabel);
            this.Controls.Add(this.AppNameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowIcon = false;
            this.Text = "About <ShortAppName>";
            ((System.ComponentModel.ISupportInitialize)(this.LogoBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region Public functions
        /// <summary>
        /// Set the about information of the dialog.
        /// </summary>
        /// <param name="shortAppName">Name of application for display in upper left corner</param>
        /// <param name="appName">Full name of application to be displayed in dialog</param>
        /// <param name="versionInfo">Version info to be shown</param>
        /// <param name="year">Copyright year showed.</param>
        public void
            SetAboutInfo(
            string shortAppName,
            string appName,
            string addInfo,
            string versionInfo,
            string year)
        {
            // Set Title
            this.Text = "About " + shortAppName;
            // Application name
            this.AppNameLabel.Text = appName;
            // addInfo goes to the bold red label below the application name.
            this.AddInfoLabel.Text = addInfo;
            // VersionInfo
            this.VersionInfoLabel.Text = versionInfo;
            // Copyright
            this.CopyRightLabel.Text =
                "Copyright © " + year + " Northwind Broadcast Systems Ltd.";
        }
        #endregion
        #region Private (event) functions
        private void 
            OKButton_Click(object sender, System.EventArgs e)
        {
            // Hiding instead of closing keeps the form and its texts, so the same instance can be
            // shown again.
            this.Hide();
        }
        #endregion
    }
    #endregion
}
