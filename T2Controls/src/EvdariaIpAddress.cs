/*
 * Edits an IPv4 address in four three-character text boxes laid over a disabled, read-only
 * background box, with disabled boxes drawing the dots. Four shadow bytes hold the last address
 * that the caller set or the host accepted. SetIpAddress and InitIpAddress write the boxes and the
 * shadow together without asking the host, and both GetIpAddress overloads read only the shadow.
 * Each box's KeyPress handler filters characters, moves focus forward on a third digit or a '.',
 * and moves back on backspace in an empty box. Pressing Enter with a valid address, or leaving a
 * box, leads to SetNewIpAddress, which offers a changed address through ValueChanged and then
 * either commits it to the shadow or writes the shadow back into the boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace T2Controls
{
    /// <summary>
    /// EVDARIA Control Framework IPAddress Control.
    /// </summary>
    /// <remarks>
    /// Provides a data display edit box with an IPV4 address editor, validation, functional limits, and properly set callbacks.
    /// </remarks>
    public class EvdariaIpAddress : EvdariaControlBase
    {
        #region Fields
        /// <summary>
        /// Display only: each is disabled and read-only and sits between two octet boxes to draw a
        /// dot, so none of them can take focus or text.
        /// </summary>
        private System.Windows.Forms.TextBox dotTextBox1;
        private System.Windows.Forms.TextBox dotTextBox2;
        private System.Windows.Forms.TextBox dotTextBox3;
        private System.Windows.Forms.TextBox ipTextBox3;
        private System.Windows.Forms.TextBox ipTextBox2;
        private System.Windows.Forms.TextBox ipTextBox1;
        private System.Windows.Forms.TextBox ipTextBox4;
        /// <summary>
        /// Disabled, read-only box under the other seven, giving the control its single border;
        /// InitIpAddress recolours it to match the octet boxes.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        private System.ComponentModel.Container components;
        private byte m_ipAddr0;
        private byte m_ipAddr1;
        private byte m_ipAddr2;
        private byte m_ipAddr3;
        #endregion Fields

        #region class IpAddress
        /// <summary>
        /// Defines the IPV4 address data structure.
        /// </summary>
        public class IpAddress
        {
            private byte m_ip0;		// Left byte, e.g. 123 of 123.231.1.1
            private byte m_ip1;		// Second most significant byte.
            private byte m_ip2;		// Third most significant byte.
            private byte m_ip3;     // Right most byte.
    
            /// <summary>
            /// Gets or sets the left-most byte of the IP address.
            /// </summary>
            public byte Ip0
            {
                get { return m_ip0; }
                set { m_ip0 = value; }
            }
    
            /// <summary>
            /// Gets or sets the second from the left byte of the IP address.
            /// </summary>
            public byte Ip1
            {
                get { return m_ip1; }
                set { m_ip1 = value; }
            }
    
            /// <summary>
            /// Gets or sets the third byte (right of center) of the IP address.
            /// </summary>
            public byte Ip2
            {
                get { return m_ip2; }
                set { m_ip2 = value; }
            }
    
            /// <summary>
            /// Gets or sets the right byte of the IP address.
            /// </summary>
            public byte Ip3
            {
                get { return m_ip3; }
                set { m_ip3 = value; }
            }
    
        }
        #endregion class ipAddress

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public EvdariaIpAddress()
            : base()
        {
            bool Succeeded = false;
            try 
            {
                InitializeComponent();
                Succeeded = true;
            }
            finally
            {
                if (!Succeeded)
                    base.Dispose(true);
            }
        }
        #endregion constructor

        #region Method: Dispose
        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        /// <param name="disposing">true to release managed resources too.</param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally makes the base class still dispose if the component container's
                // Dispose throws.
                try
                {
                    if (components != null)
                        components.Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion method dispose

        #region Method: InitializeComponent
        /// <summary>
        /// Creates and lays out the child controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.dotTextBox1 = new System.Windows.Forms.TextBox();
            this.dotTextBox2 = new System.Windows.Forms.TextBox();
            this.dotTextBox3 = new System.Windows.Forms.TextBox();
            this.ipTextBox3 = new System.Windows.Forms.TextBox();
            this.ipTextBox2 = new System.Windows.Forms.TextBox();
            this.ipTextBox1 = new System.Windows.Forms.TextBox();
            this.ipTextBox4 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // dotTextBox1
            // 
            this.dotTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.dotTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dotTextBox1.Enabled = false;
            this.dotTextBox1.Location = new System.Drawing.Point(26, 3);
            this.dotTextBox1.Name = "dotTextBox1";
            this.dotTextBox1.ReadOnly = true;
            this.dotTextBox1.Size = new System.Drawing.Size(4, 13);
            this.dotTextBox1.TabIndex = 1;
            this.dotTextBox1.Text = ".";
            this.dotTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dotTextBox2
            // 
            this.dotTextBox2.BackColor = System.Drawing.SystemColors.Window;
            this.dotTextBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dotTextBox2.Enabled = false;
            this.dotTextBox2.Location = new System.Drawing.Point(54, 3);
            this.dotTextBox2.Name = "dotTextBox2";
            this.dotTextBox2.ReadOnly = true;
            this.dotTextBox2.Size = new System.Drawing.Size(4, 13);
            this.dotTextBox2.TabIndex = 1;
            this.dotTextBox2.Text = ".";
            this.dotTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dotTextBox3
            // 
            this.dotTextBox3.BackColor = System.Drawing.SystemColors.Window;
            this.dotTextBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dotTextBox3.Enabled = false;
            this.dotTextBox3.Location = new System.Drawing.Point(82, 3);
            this.dotTextBox3.Name = "dotTextBox3";
            this.dotTextBox3.ReadOnly = true;
            this.dotTextBox3.Size = new System.Drawing.Size(4, 13);
            this.dotTextBox3.TabIndex = 1;
            this.dotTextBox3.Text = ".";
            this.dotTextBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ipTextBox3
            // 
            this.ipTextBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ipTextBox3.Location = new System.Drawing.Point(58, 3);
            this.ipTextBox3.MaxLength = 3;
            this.ipTextBox3.Name = "ipTextBox3";
            this.ipTextBox3.Size = new System.Drawing.Size(24, 13);
            this.ipTextBox3.TabIndex = 3;
            this.ipTextBox3.Text = "122";
            this.ipTextBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ipTextBox3.Validated += new System.EventHandler(this.ipTextBox_Validated);
            this.ipTextBox3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ipTextBox3_KeyPress);
            this.ipTextBox3.Enter += new System.EventHandler(this.ipTextBox_Enter);
            // 
            // ipTextBox2
            // 
            this.ipTextBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ipTextBox2.Location = new System.Drawing.Point(30, 3);
            this.ipTextBox2.MaxLength = 3;
            this.ipTextBox2.Name = "ipTextBox2";
            this.ipTextBox2.Size = new System.Drawing.Size(24, 13);
            this.ipTextBox2.TabIndex = 2;
            this.ipTextBox2.Text = "122";
            this.ipTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ipTextBox2.Validated += new System.EventHandler(this.ipTextBox_Validated);
            this.ipTextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ipTextBox2_KeyPress);
            this.ipTextBox2.Enter += new System.EventHandler(this.ipTextBox_Enter);
            // 
            // ipTextBox1
            // 
            this.ipTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ipTextBox1.Location = new System.Drawing.Point(2, 3);
            this.ipTextBox1.MaxLength = 3;
            this.ipTextBox1.Name = "ipTextBox1";
            this.ipTextBox1.Size = new System.Drawing.Size(24, 13);
            this.ipTextBox1.TabIndex = 1;
            this.ipTextBox1.Text = "1";
            this.ipTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ipTextBox1.Validated += new System.EventHandler(this.ipTextBox_Validated);
            this.ipTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ipTextBox1_KeyPress);
            this.ipTextBox1.Enter += new System.EventHandler(this.ipTextBox_Enter);
            // 
            // ipTextBox4
            // 
            this.ipTextBox4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ipTextBox4.Location = new System.Drawing.Point(86, 3);
            this.ipTextBox4.MaxLength = 3;
            this.ipTextBox4.Name = "ipTextBox4";
            this.ipTextBox4.Size = new System.Drawing.Size(24, 13);
            this.ipTextBox4.TabIndex = 4;
            this.ipTextBox4.Text = "122";
            this.ipTextBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ipTextBox4.Validated += new System.EventHandler(this.ipTextBox_Validated);
            this.ipTextBox4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ipTextBox4_KeyPress);
            this.ipTextBox4.Enter += new System.EventHandler(this.ipTextBox_Enter);
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Window;
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(112, 20);
            this.textBox1.TabIndex = 1;
            // 
            // EvdariaIpAddress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipTextBox4);
            this.Controls.Add(this.ipTextBox1);
            this.Controls.Add(this.ipTextBox2);
            this.Controls.Add(this.ipTextBox3);
            this.Controls.Add(this.dotTextBox1);
            this.Controls.Add(this.dotTextBox3);
            this.Controls.Add(this.dotTextBox2);
            this.Controls.Add(this.textBox1);
            this.Name = "EvdariaIpAddress";
            this.Size = new System.Drawing.Size(112, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion method initializecomponent

        #region Method: InitIpAddress
        /// <summary>
        /// Sets the IP address edit box to the supplied IP address.
        /// </summary>
        /// <param name="ipAddr0">
        /// Left most byte of the IP address.  e.g. ipAddr[0] of 255.25.1.1
        /// </param>
        /// <param name="ipAddr1">
        /// Second from left to the right byte of the IP address.  e.g. ipAddr[1] of 255.25.1.1
        /// </param>
        /// <param name="ipAddr2">
        /// Third byte from the right of the IP address.  e.g. intAddr[2] of 255.25.1.1
        /// </param>
        /// <param name="ipAddr3">
        /// Final or right most byte of the IP address.  e.g. ipAddr[3] of 255.25.1.1
        /// </param>
        public void InitIpAddress(byte ipAddr0, byte ipAddr1, byte ipAddr2, byte ipAddr3)
        {
            // Copies the base class's BackGroundColor onto all eight boxes so the dots, octets and
            // background read as one field. The colour is applied only here, so a later change to
            // BackGroundColor shows only after this method is called again.
            dotTextBox1.BackColor = BackGroundColor;
            dotTextBox2.BackColor = BackGroundColor;
            dotTextBox3.BackColor = BackGroundColor;
            ipTextBox1.BackColor = BackGroundColor;
            ipTextBox2.BackColor = BackGroundColor;
            ipTextBox3.BackColor = BackGroundColor;
            ipTextBox4.BackColor = BackGroundColor;
            textBox1.BackColor = BackGroundColor;  // Background box should match
            // Customer has no place for control to call to set back color, so we're doing it here 
            SetIpAddress(ipAddr0, ipAddr1, ipAddr2, ipAddr3);
        }
        #endregion method initIpAddress

        #region Method: SetIpAddress
        /// <summary>
        /// Sets the IP address display box to show the supplied IP address.
        /// </summary>
        /// <param name="ipAddr0">
        /// Left most byte of the IP address.  e.g. ipAddr[0] of 255.25.1.1
        /// </param>
        /// <param name="ipAddr1">
        /// Second from left to the right byte of the IP address.  e.g. ipAddr[1] of 255.25.1.1
        /// </param>
        /// <param name="ipAddr2">
        /// Third byte from the right of the IP address.  e.g. intAddr[2] of 255.25.1.1
        /// </param>
        /// <param name="ipAddr3">
        /// Final or right most byte of the IP address.  e.g. ipAddr[3] of 255.25.1.1
        /// </param>
        public void SetIpAddress(byte ipAddr0, byte ipAddr1, byte ipAddr2, byte ipAddr3)
        {
            // Display the values
            ipTextBox1.Text = ipAddr0.ToString();
            // Assigning Text raises no Validated, so this path never offers the address to the
            // host.
            ipTextBox2.Text = ipAddr1.ToString();
            ipTextBox3.Text = ipAddr2.ToString();
            ipTextBox4.Text = ipAddr3.ToString();
            
            // Save the values
            m_ipAddr0 = ipAddr0;
            m_ipAddr1 = ipAddr1;
            m_ipAddr2 = ipAddr2;
            m_ipAddr3 = ipAddr3;
        }
        #endregion method setIpAddress

        #region Method: GetIpAddress
        /// <summary>
        /// Gets the IP address field as a single string.
        /// </summary>
        /// <param name="ipAddr">
        /// (out)Set to the IP address displayed in the format: "ipAddr0.ipAddr1.ipAddr2.ipAddr3"
        /// </param>
        public void GetIpAddress(ref string ipAddr)
        {
            ipAddr = m_ipAddr0.ToString() + "." + m_ipAddr1.ToString() + "." + m_ipAddr2.ToString() + "." + m_ipAddr3.ToString();
        }

        /// <summary>
        /// Gets the IP fields as specific component byte variables.
        /// </summary>
        /// <param name="ipAddr0">
        /// (out) Set to the left most byte of the IP address display.  
        /// e.g. ipAddr[0] of 255.25.1.1
        /// </param>
        /// <param name="ipAddr1">
        /// (out) Set to the second from left to the right byte of the IP address display.  
        /// e.g. ipAddr[1] of 255.25.1.1
        /// </param>
        /// <param name="ipAddr2">
        /// (out) Set to the third byte from the right of the IP address display.
        /// e.g. intAddr[2] of 255.25.1.1
        /// </param>
        /// <param name="ipAddr3">
        /// (out) Set to the final or right most byte of the IP address display.
        /// e.g. ipAddr[3] of 255.25.1.1
        /// </param>
        public void GetIpAddress(ref byte ipAddr0, ref byte ipAddr1, ref byte ipAddr2, ref byte ipAddr3)
        {
            // Also reads the shadow, so it matches the string overload and lags behind any
            // uncommitted edit.
            ipAddr0 = m_ipAddr0;
            ipAddr1 = m_ipAddr1;
            ipAddr2 = m_ipAddr2;
            ipAddr3 = m_ipAddr3;
        }
        #endregion method getIpAddress

        #region Method: ipTextBox1_KeyPress
        /// <summary>
        /// Processes key presses in the IP left most octet. 
        /// </summary>
        /// <param name="sender">
        /// IP address text box, ignored but standard form for event key presses. 
        /// </param>
        /// <param name="e">
        /// Information about the keypress event. 
        /// </param>
        private void ipTextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Handle the Enter key combos first
            if (e.KeyChar == '\n' || e.KeyChar == '\r')
            {
                // Validate the field.  If OK, setnew address
                if (IsValid())
                {
                    // Enter commits only when all four boxes parse as bytes, and is then
                    // swallowed. With an invalid address it falls through to the filter below,
                    // which also swallows it and leaves the text unchanged.
                    SetNewIpAddress();
                    e.Handled = true;
                    return;
                }
            }
            // Only allow digits, '.' and backspace
            if (e.KeyChar != '.' && !char.IsDigit(e.KeyChar) && e.KeyChar != 8)
            {
                // Handled stops the TextBox from inserting the character. Character 8 is
                // backspace, and it must pass so that deletion still works.
                e.Handled = true;
                return;
            }
            
            if (e.KeyChar.ToString() == ".")
            {
                // A '.' moves on only when the box holds text that is not wholly selected; in an
                // empty or fully selected box it is ignored. Example: with "19" and the caret
                // after it, '.' checks "19" and focuses the second box, whose Enter handler
                // selects all of its text.
                if (ipTextBox1.Text != "" && ipTextBox1.Text.Length != ipTextBox1.SelectionLength)
                {
                    if (IsValid(ipTextBox1.Text))
                    {
                        ipTextBox2.Focus();
                    }
                    else
                    {
                        ipTextBox1.SelectAll();
                    }
                }
                // The dot itself is never inserted into the octet.
                e.Handled = true;
                return;
            }

            // If all selected then do not limit to 3 digits.  Just process like normal char.
            if (ipTextBox1.SelectionLength != ipTextBox1.Text.Length)
            {
                // Two characters and no selection mean this key would be the third, typed at the
                // caret. With a digit or the whole text selected, the TextBox replaces it, so no
                // limit is needed and MaxLength 3 caps normal input.
                if (ipTextBox1.Text.Length == 2 && ipTextBox1.SelectionLength == 0)
                {
                    // Backspace is not marked handled, so the TextBox's own deletion still
                    // happens.
                    if (e.KeyChar == 8) // Backspace
                    {
                        ipTextBox1.Text.Remove(ipTextBox1.Text.Length - 1, 1);
                    }
                    else // the field is full and another number was typed so process,
                    {
                        // Check it's value
                        if (!IsValid(ipTextBox1.Text.Insert(ipTextBox1.SelectionStart, e.KeyChar.ToString())))
                        {
                            // Example: "25" plus '6' gives "256", which byte.Parse rejects, so the
                            // key is dropped and the text is selected so that the next digit
                            // replaces it.
                            ipTextBox1.SelectAll();
                            e.Handled = true;
                        }
                        else // Field OK so display it and go to next
                        {
                            // Example: "25" plus '5' passes. The text is set here and the key
                            // marked handled, so the TextBox does not insert it a second time.
                            ipTextBox1.Text = ipTextBox1.Text.Insert(ipTextBox1.SelectionStart, e.KeyChar.ToString());
                            // Leaving this box raises its Validated event, which checks all four
                            // boxes and may offer the address to the host before typing goes on in
                            // the next box.
                            ipTextBox2.Focus();
                            e.Handled = true;
                        }
                    }
                }
            }
            //  just process like normal char.		
        }
        #endregion method ipTextBox1_KeyPress

        #region Method: ipTextBox2_KeyPress
        /// <summary>
        /// Processes key presses in the IP second from left octet. 
        /// </summary>
        /// <param name="sender">
        /// IP address text box, ignored but standard form for event key presses. 
        /// </param>
        /// <param name="e">
        /// Information about the keypress event. 
        /// </param>
        private void ipTextBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Handle the Enter key combos first
            if (e.KeyChar == '\n' || e.KeyChar == '\r')
            {
                // Validate the field.  If OK, setnew address
                if (IsValid())
                {
                    SetNewIpAddress();
                    e.Handled = true;
                    return;
                }
            }
            // Only allow digits, '.' and backspace
            if (e.KeyChar != '.' && !char.IsDigit(e.KeyChar) && e.KeyChar != 8)
            {
                e.Handled = true;
                return;
            }
            
            if (e.KeyChar.ToString() == ".")
            {
                // As in the leftmost box, '.' advances only from a box that is not empty and not
                // wholly selected, here to the third box.
                if (ipTextBox2.Text != "" && ipTextBox2.Text.Length != ipTextBox2.SelectionLength)
                {
                    if (IsValid(ipTextBox2.Text))
                    {
                        ipTextBox3.Focus();
                    }
                    else
                    {
                        ipTextBox2.SelectAll();
                    }
                }
                e.Handled = true;
                return;
            }
            // If all selected then do not limit to 3 digits.  Just process like normal char.
            if (ipTextBox2.SelectionLength != ipTextBox2.Text.Length)
            {
                if (ipTextBox2.Text.Length == 2 && ipTextBox2.SelectionLength == 0)
                {
                    if (e.KeyChar == 8) // Backspace
                    {
                        ipTextBox2.Text.Remove(ipTextBox2.Text.Length - 1, 1);
                    }
                    else // the field is full and another number was typed so process,
                    {
                        // Check it's value
                        if (!IsValid(ipTextBox2.Text.Insert(ipTextBox2.SelectionStart, e.KeyChar.ToString())))
                        {
                            ipTextBox2.SelectAll();
                            e.Handled = true;
                        }
                        else // Field OK so display is and go to next.
                        {
                            ipTextBox2.Text = ipTextBox2.Text.Insert(ipTextBox2.SelectionStart, e.KeyChar.ToString());
                            ipTextBox3.Focus();
                            e.Handled = true;
                        }
                    }
                }
            }
            else
            {
                // This branch runs when the whole text is selected, which includes an empty box
                // because both lengths are then 0; only then can backspace step back.
                if (ipTextBox2.Text.Length == 0 && e.KeyChar == 8) // Backspace into previous display box.
                {
                    // Setting SelectionStart after Focus places the caret at the end of the first
                    // box's text.
                    ipTextBox1.Focus();
                    ipTextBox1.SelectionStart = ipTextBox1.Text.Length;
                    
                }
            }
            //  just process like normal								
        }
        #endregion method ipTextBox2_KeyPress

        #region Method: ipTextBox3_KeyPress
        /// <summary>
        /// Processes key presses in the IP second from the rightmost octet. 
        /// </summary>
        /// <param name="sender">
        /// IP address text box, ignored but standard form for event key presses. 
        /// </param>
        /// <param name="e">
        /// Information about the keypress event. 
        /// </param>
        private void ipTextBox3_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Handle the Enter key combos first
            if (e.KeyChar == '\n' || e.KeyChar == '\r')
            {
                // Validate the field.  If OK, setnew address
                if (IsValid())
                {
                    SetNewIpAddress();
                    e.Handled = true;
                    return;
                }
            }
            // Only allow digits, '.' and backspace
            if (e.KeyChar != '.' && !char.IsDigit(e.KeyChar) && e.KeyChar != 8)
            {
                e.Handled = true;
                return;
            }
            
            if (e.KeyChar.ToString() == ".")
            {
                if (ipTextBox3.Text != "" && ipTextBox3.SelectionLength != ipTextBox3.Text.Length)
                {
                    if (IsValid(ipTextBox3.Text))
                    {
                        // '.' hands over to the last box, the only box whose handler rejects '.'.
                        ipTextBox4.Focus();
                    }
                    else
                    {
                        ipTextBox3.SelectAll();
                    }
                }
                e.Handled = true;
                return;
            }
            // If all selected then do not limit to 3 digits.  Just process like normal char.
            if (ipTextBox3.SelectionLength != ipTextBox3.Text.Length)
            {
                if (ipTextBox3.Text.Length == 2 && ipTextBox3.SelectionLength == 0)
                {
                    if (e.KeyChar == 8) // Backspace
                    {
                        ipTextBox3.Text.Remove(ipTextBox3.Text.Length - 1, 1);
                    }
                    else // the field is full and another number was typed so process,
                    {
                        // Check it's value
                        if (!IsValid(ipTextBox3.Text.Insert(ipTextBox3.SelectionStart, e.KeyChar.ToString())))
                        {
                            ipTextBox3.SelectAll();
                            e.Handled = true;
                        }
                        else // Field OK so display is and go to next.
                        {
                            ipTextBox3.Text = ipTextBox3.Text.Insert(ipTextBox3.SelectionStart, e.KeyChar.ToString());
                            ipTextBox4.Focus();
                            e.Handled = true;
                        }
                    }
                }
            }
            else
            {
                // Backspace in an empty box steps back to the second box, as the second box does
                // to the first.
                if (ipTextBox3.Text.Length == 0 && e.KeyChar == 8) // Backspace into previous display box.
                {
                    ipTextBox2.Focus();
                    ipTextBox2.SelectionStart = ipTextBox2.Text.Length;
                }
            }
            //  just process like normal			

        }
        #endregion method ipTextBox3_KeyPress

        #region Method: ipTextBox4_KeyPress
        /// <summary>
        /// Processes key presses in the IP rightmost octet. 
        /// </summary>
        /// <param name="sender">
        /// IP address text box, ignored but standard form for event key presses. 
        /// </param>
        /// <param name="e">
        /// Information about the keypress event. 
        /// </param>
        private void ipTextBox4_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Handle the Enter key combos first
            if (e.KeyChar == '\n' || e.KeyChar =='\r')
            {
                // Validate the field.  If OK, setnew address
                if (IsValid())
                {
                    SetNewIpAddress();
                    e.Handled = true;
                    return;
                }
            }
            // Only allow digits and backspace
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != 8)	
            {
                // No box follows, so '.' is filtered out here along with every other non-digit
                // instead of moving focus.
                e.Handled = true;
                return;
            }
            
            // If all selected then do not limit to 3 digits.  Just process like normal char.
            // If there are two numbers and there's not a select all then we have a good value unless the key is backspace
            if (ipTextBox4.SelectionLength != ipTextBox4.Text.Length)
            {
                if (ipTextBox4.Text.Length == 2 && ipTextBox4.SelectionLength == 0)
                {
                    if (e.KeyChar == 8) // Backspace
                    {
                        ipTextBox4.Text.Remove(ipTextBox4.Text.Length - 1, 1);
                    }
                    else // the field is full and another number was typed so process,
                    {
                        // Check it's value
                        if (!IsValid(ipTextBox4.Text.Insert(ipTextBox4.SelectionStart, e.KeyChar.ToString())))
                        {
                            ipTextBox4.SelectAll();
                            e.Handled = true;
                        }
                        else // Field OK so display is and go to next.
                        {
                            // Example: "19" plus '2' sets "192". With no next box, focus stays, so
                            // no Validated runs until Enter is pressed or focus leaves this box.
                            ipTextBox4.Text = ipTextBox4.Text.Insert(ipTextBox4.SelectionStart, e.KeyChar.ToString());
                            e.Handled = true;
                        }
                    }
                }
            }
            else
            {
                // Backspace in an empty last box steps back to the third box, with the caret at
                // the end of its text.
                if (ipTextBox4.Text.Length == 0 && e.KeyChar == 8) // Backspace into previous display box.
                {
                    ipTextBox3.Focus();
                    ipTextBox3.SelectionStart = ipTextBox3.Text.Length;	
                }
            }			
        }
        #endregion method ipTextBox4_KeyPress

        #region Method: ipTextBox_Enter
        /// <summary>
        /// Processes focus entering the IP address fields.
        /// </summary>
        /// <remarks>
        /// Selects all the text in the field to be edited, to make it one keystroke to remove and enter a new value.  
        /// </remarks>
        /// <param name="sender">
        /// IP address text box being entered. 
        /// </param>
        /// <param name="e">
        /// Information about the event, ignored. 
        ///  </param>
        private void ipTextBox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
         }
        #endregion method ipTextBox_Enter

        #region Method: IsValid
        /// <summary>
        /// Determines if the entire address is valid by converting each octet back to an 8 bit byte value with range limits.
        /// </summary>
        /// <returns>
        /// true = valid, else false
        /// </returns>
        [return:MarshalAs(UnmanagedType.U1)]
        private bool IsValid()
        {
            try
            {
                // Validity rests on byte.Parse. An empty box or non-digit text throws
                // FormatException, and a value above 255 throws OverflowException; the catch turns
                // both into false. Example: "" and "300" are invalid, while "007" parses to 7 and
                // is valid.
                if (byte.Parse(ipTextBox1.Text) > 255)
                    return false;
                
                if (byte.Parse(ipTextBox2.Text) > 255)
                    return false;

                if (byte.Parse(ipTextBox3.Text) > 255)
                    return false;
                
                if (byte.Parse(ipTextBox4.Text) > 255)
                    return false;

                return true;	// All OK

            }
            catch (Exception)
            {
                return false;
            }	
        }

        /// <summary>
        /// Determines if the supplied string is a valid IP octet, e.g. 0-255.
        /// </summary>
        /// <param name="inString">
        /// Data from the display field to be checked. 
        /// </param>
        /// <returns>
        /// true if in the range ok, else false. 
        /// </returns>
        [return:MarshalAs(UnmanagedType.U1)]
        private bool IsValid(string inString)
        {
            try
            {
                // Same byte.Parse test for one string. The key handlers pass the current text plus
                // the typed digit, so the result is checked before it is shown.
                if (byte.Parse(inString) > 255)
                    return false;

                return true;	
            }
            catch (Exception)
            {
                return false;
            }	
        }
        #endregion method IsValid

        #region Method: ipTextBox_Validated
        /// <summary>
        /// Processes the contents of the IP address boxes after they change.
        /// </summary>
        /// <remarks>
        /// Offers the new address if all boxes hold a valid value, else restores the boxes to the shadow value.
        /// </remarks>
        /// <param name="sender">
        /// Text box being edited, ignored. 
        /// </param>
        /// <param name="e">
        /// Event information, ignored. 
        /// </param>
        private void ipTextBox_Validated(object sender, EventArgs e)
        {
            // IP address is invalid, put back to last value
            if (!IsValid())
            {
                // If any box is invalid, all four are restored from the shadow, which also
                // discards edits in the other boxes; assigning Text raises no ValueChanged.
                ipTextBox1.Text = m_ipAddr0.ToString();
                ipTextBox2.Text = m_ipAddr1.ToString();
                ipTextBox3.Text = m_ipAddr2.ToString();
                ipTextBox4.Text = m_ipAddr3.ToString();
            }
            else
            {
                SetNewIpAddress();
            }
        }
        #endregion method ipTextBox_Validated

        #region Method: SetNewIpAddress
        /// <summary>
        /// Offers a new IP address to the application.
        /// </summary>
        /// <remarks>
        /// If the application accepts the change the shadow values are updated, otherwise the boxes are restored to the shadow value.
        /// </remarks>
        private void SetNewIpAddress()
        {
            // Parses without a catch, so callers must check IsValid() first, as both callers here
            // do.
            byte ip0 = byte.Parse(ipTextBox1.Text);
            byte ip1 = byte.Parse(ipTextBox2.Text);
            byte ip2 = byte.Parse(ipTextBox3.Text);
            byte ip3 = byte.Parse(ipTextBox4.Text);

            // IP address is valid but if it's the same, no need to change
            if (m_ipAddr0 != ip0 ||
                m_ipAddr1 != ip1 ||
                m_ipAddr2 != ip2 ||
                m_ipAddr3 != ip3)
            {
                // Package up the message
                IpAddress ipValue = new IpAddress();
                // Reached only when at least one byte differs from the shadow. Otherwise nothing
                // is raised and the typed text is left as it is, for example "007" against a
                // shadow of 7.
                ipValue.Ip0 = ip0;
                ipValue.Ip1 = ip1;
                ipValue.Ip2 = ip2;
                ipValue.Ip3 = ip3;
                
                // Signal the end user app it may update and save to the system
                ValueChangedEventArgs args = new ValueChangedEventArgs();
                // Accepted starts false and is read after RaiseValueChanged returns, so the
                // address is committed only if a handler sets it to true during that call. Value
                // carries the new IpAddress.
                args.Accepted = false;
                args.Value = ipValue;
                RaiseValueChanged(this, args);
                if (args.Accepted)
                {
                    // Update shadow values
                    m_ipAddr0 = ip0;
                    // Committing moves the comparison point, so a later Validated with the same
                    // text raises nothing.
                    m_ipAddr1 = ip1;
                    m_ipAddr2 = ip2;
                    m_ipAddr3 = ip3;
                }
                // Was unsuccessful so restore back to the last value we used
                else
                {
                    ipTextBox1.Text = m_ipAddr0.ToString();
                    ipTextBox2.Text = m_ipAddr1.ToString();
                    ipTextBox3.Text = m_ipAddr2.ToString();
                    ipTextBox4.Text = m_ipAddr3.ToString();
                }
            }
        }
        #endregion method SetNewIpAddress

    }  // class EvdariaIpAddress
}  // namespace T2Controls
