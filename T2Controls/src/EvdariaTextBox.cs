/*
 * A single-line text box. Text typed by the user is offered to the host through ValueChanged
 * when Enter is pressed or the box is left, and kept only if the host sets Accepted; otherwise
 * the last kept text is shown again. SetText and Init change the text silently.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace T2Controls
{
    /// <summary>
    /// EVDARIA Control Framework TextBox.
    /// </summary>
    public class EvdariaTextBox : EvdariaControlBase
    {
        #region Fields
        private System.Windows.Forms.TextBox textBox1;
        private System.ComponentModel.Container components;
        private string m_Text;
        #endregion Fields

        #region Constructor
        public EvdariaTextBox()
            : base()
        {
            bool Succeeded = false;
            try
            {
                InitializeComponent();
                m_Text = "";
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
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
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
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Name = "textBox1";
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            // 
            // EvdariaTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Name = "EvdariaTextBox";
            this.Size = new System.Drawing.Size(80, 20);
            this.ResumeLayout(false);
        }
        #endregion method initializecomponent

        #region Public methods
        /// <summary>
        /// Sets the text, the maximum length, the alignment and the tool tip.
        /// </summary>
        public void Init(string text, int maxLength, HorizontalAlignment textAlign, string toolTip)
        {
            textBox1.MaxLength = maxLength;
            textBox1.TextAlign = textAlign;
            textBox1.BackColor = BackGroundColor;
            ToolTipText = toolTip;
            m_ToolTip.SetToolTip(textBox1, toolTip);
            SetText(text);
        }

        /// <summary>
        /// Shows a text without asking the host.
        /// </summary>
        public void SetText(string text)
        {
            m_Text = text;
            textBox1.Text = text;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Offers the typed text to the host, or shows the last kept text again.
        /// </summary>
        private void OfferText()
        {
            if (textBox1.Text == m_Text)
                return;
            ValueChangedEventArgs args = new ValueChangedEventArgs();
            args.Accepted = false;
            args.Value = textBox1.Text;
            RaiseValueChanged(this, args);
            if (args.Accepted)
                m_Text = textBox1.Text;
            else
                textBox1.Text = m_Text;
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                OfferText();
                e.Handled = true;
            }
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            OfferText();
        }

        /// <summary>
        /// Follows Control.Enabled too (set by the grid cells), so the tint matches the state.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            m_Enabled = ((Control)this).Enabled;
            textBox1.BackColor = BackGroundColor;
            base.OnEnabledChanged(e);
        }
        #endregion
    }
}
