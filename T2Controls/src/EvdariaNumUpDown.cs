/*
 * A numeric up/down that holds a committed decimal value between limits. The spin buttons and the
 * Up/Down keys step it; typed text is read when Enter is pressed or the box is left. Each new value
 * is offered to the host through ValueChanged and kept only if the host sets Accepted; otherwise
 * the committed value is shown again. SetValue, SetParams and Init change the value silently.
 * Steps repeated in one direction within half a second double the step width, from minStep up to
 * maxStep, rounded to 1/stepAccuracy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace T2Controls
{
    /// <summary>
    /// EVDARIA Control Framework numeric up/down.
    /// </summary>
    public class EvdariaNumUpDown : EvdariaControlBase
    {
        /// <summary>
        /// Reads the text typed by the user; returns false if it is no number.
        /// </summary>
        public delegate bool TextToDecConvertor(string text, ref decimal value);
        /// <summary>
        /// Gives the text shown for a value.
        /// </summary>
        public delegate bool DecToTextConvertor(decimal value, ref string text);

        /// <summary>
        /// The inner box: its own Value is unused, the owner's committed value is shown instead.
        /// </summary>
        private class UpDown : NumericUpDown
        {
            public EvdariaNumUpDown Owner;
            private bool m_Showing;         // Setting Text may validate the old text (Mono)
            public override void UpButton() { if (Owner != null) Owner.Step(1); }
            public override void DownButton() { if (Owner != null) Owner.Step(-1); }
            protected override void ValidateEditText() { if (Owner != null && !m_Showing) Owner.OfferText(Text); }
            protected override void UpdateEditText() { if (Owner != null) ShowText(Owner.ValueText()); }
            public void ShowText(string text)
            {
                m_Showing = true;
                ChangingText = true;
                Text = text;
                ChangingText = false;
                UserEdit = false;
                m_Showing = false;
            }
        }

        #region Fields
        private UpDown upDown1;
        private System.ComponentModel.Container components;
        private decimal m_Value;
        private decimal m_MinValue;
        private decimal m_MaxValue;
        private decimal m_MinStep;
        private decimal m_MaxStep;
        private decimal m_Step;
        private bool m_InvertStep;
        private int m_StepAccuracy;
        private int m_LastDirection;
        private DateTime m_LastStepTime;
        private TextToDecConvertor m_TextToDec;
        private DecToTextConvertor m_DecToText;
        #endregion Fields

        #region Constructor
        public EvdariaNumUpDown()
            : base()
        {
            bool Succeeded = false;
            try
            {
                InitializeComponent();
                SetParams(1, 1, false, 0, 100, 0, 1);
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
            this.upDown1 = new UpDown();
            this.SuspendLayout();
            // 
            // upDown1
            // 
            this.upDown1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.upDown1.Minimum = decimal.MinValue;
            this.upDown1.Maximum = decimal.MaxValue;
            this.upDown1.Name = "upDown1";
            this.upDown1.TabIndex = 0;
            this.upDown1.Owner = this;
            this.upDown1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.upDown1_KeyDown);
            this.upDown1.Leave += new System.EventHandler(this.upDown1_Leave);
            // 
            // EvdariaNumUpDown
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.upDown1);
            this.Name = "EvdariaNumUpDown";
            this.Size = new System.Drawing.Size(80, 20);
            this.ResumeLayout(false);
        }
        #endregion method initializecomponent

        #region Public methods
        /// <summary>
        /// Sets steps, limits, value, converters and tool tip. Null converters show the value with
        /// as many decimals as minStep has and read any number.
        /// </summary>
        public void Init(decimal minStep, decimal maxStep, bool invertStep, decimal minValue, decimal maxValue,
                         decimal initValue, int stepAccuracy, TextToDecConvertor textToDec,
                         DecToTextConvertor decToText, string toolTip)
        {
            m_TextToDec = textToDec;
            m_DecToText = decToText;
            ToolTipText = toolTip;
            m_ToolTip.SetToolTip(upDown1, toolTip);
            upDown1.BackColor = BackGroundColor;
            SetParams(minStep, maxStep, invertStep, minValue, maxValue, initValue, stepAccuracy);
        }

        /// <summary>
        /// Sets steps, limits and value; the value is kept within the limits.
        /// </summary>
        public void SetParams(decimal minStep, decimal maxStep, bool invertStep, decimal minValue, decimal maxValue,
                              decimal value, int stepAccuracy)
        {
            m_MinStep = minStep;
            m_MaxStep = Math.Max(minStep, maxStep);
            m_Step = minStep;
            m_InvertStep = invertStep;
            m_MinValue = minValue;
            m_MaxValue = Math.Max(minValue, maxValue);
            m_StepAccuracy = stepAccuracy;
            SetValue(value);
        }

        /// <summary>
        /// Shows a value without asking the host; it is kept within the limits.
        /// </summary>
        public void SetValue(decimal value)
        {
            m_Value = Math.Min(Math.Max(value, m_MinValue), m_MaxValue);
            upDown1.ShowText(ValueText());
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The text for the committed value.
        /// </summary>
        private string ValueText()
        {
            string text = null;
            if (m_DecToText != null && m_DecToText(m_Value, ref text))
                return text;
            int decimals = (decimal.GetBits(m_MinStep)[3] >> 16) & 0xFF;
            return m_Value.ToString("F" + decimals.ToString());
        }

        private void Step(int direction)
        {
            if (m_InvertStep)
                direction = -direction;
            DateTime now = DateTime.Now;
            if (direction == m_LastDirection && (now - m_LastStepTime).TotalMilliseconds < 500)
            {
                decimal step = Math.Min(m_Step * 2, m_MaxStep);
                if (m_StepAccuracy > 0)
                {
                    decimal rounded = Math.Round(step * m_StepAccuracy) / m_StepAccuracy;
                    if (rounded >= m_MinStep)
                        step = rounded;
                }
                m_Step = step;
            }
            else
            {
                m_Step = m_MinStep;
            }
            m_LastDirection = direction;
            m_LastStepTime = now;
            OfferValue(Math.Min(Math.Max(m_Value + direction * m_Step, m_MinValue), m_MaxValue));
        }

        /// <summary>
        /// Offers typed text; text that is no number or lies outside the limits is refused.
        /// </summary>
        private void OfferText(string text)
        {
            decimal value = 0;
            bool ok;
            if (m_TextToDec != null)
                ok = m_TextToDec(text, ref value);
            else
                ok = decimal.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value);
            if (ok && value >= m_MinValue && value <= m_MaxValue)
                OfferValue(value);
            else
                upDown1.ShowText(ValueText());
        }

        /// <summary>
        /// Offers a new value to the host; it is committed if the host accepts it.
        /// </summary>
        private void OfferValue(decimal value)
        {
            if (value != m_Value)
            {
                ValueChangedEventArgs args = new ValueChangedEventArgs();
                args.Accepted = false;
                args.Value = value;
                RaiseValueChanged(this, args);
                if (args.Accepted)
                    m_Value = value;
            }
            upDown1.ShowText(ValueText());
        }

        private void upDown1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                OfferText(upDown1.Text);
                e.Handled = true;
            }
        }

        private void upDown1_Leave(object sender, EventArgs e)
        {
            if (upDown1.Text != ValueText())
                OfferText(upDown1.Text);
        }

        /// <summary>
        /// Follows Control.Enabled too (set by the grid cells), so the tint matches the state.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            m_Enabled = ((Control)this).Enabled;
            upDown1.BackColor = BackGroundColor;
            base.OnEnabledChanged(e);
        }
        #endregion
    }
}
