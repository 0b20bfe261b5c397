using System;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using LidorSystems.IntegralUI.Lists;
using LidorSystems.IntegralUI.Lists.Style;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace T2Controls
{
    /// <summary>
    /// Don't use directly. Use this only as base class, from which you can derive your own class.
    /// </summary>
    public class EvdariaSubItemWithNumUpDown : TreeListViewSubItem, IDisposable
    {
        #region variables
        /// <summary>
        /// Stays null until Init runs; Value, SetParams and Enabled all need it.
        /// </summary>
        private EvdariaNumUpDown m_EvdariaNumUpDown;            // numeric up/down field for diplaying the data and modifiing them
        private string m_ErrorInfo;                     // if != "" this string will be dislplayed in the SubItem
        private Decimal m_Value;
        private Boolean m_Enabled;
        #endregion
        #region properties
        public String ErrorInfo
        {
            get { return m_ErrorInfo; }
            set
            {
                if (m_ErrorInfo != value)
                {
                    m_ErrorInfo = value;
                    this.Text = GetTextForSubItem();
                }
            }
        }
        /// <summary>
        /// The value representing the state of the subitem. The content and display depends on the settings. Setting this
        /// property directly (without properes update handling) may cause undefined behavior.
        /// </summary>
        protected decimal Value
        {
            // Also pushes the value into the spinner, so it throws if called before Init.
            get { return m_Value; }
            set
            {
                // Every assignment updates both the spinner and the cell, even if the value is
                // unchanged.
                m_Value = value;
                m_EvdariaNumUpDown.SetValue(value);
                this.Text = GetTextForSubItem();
            }
        }
        public Boolean Enabled
        {
            get { return m_Enabled; }
            set
            {
                // m_Enabled starts false, so the first Enabled = true in Init always runs the
                // enable and redraw code.
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    // Requires Init to have attached the spinner as Control.
                    this.Control.Enabled = value;
                    this.Text = GetTextForSubItem();
                }
            }
        }
        #endregion
        public void CopyStyleFromNode(TreeListViewNode node)
        {
            this.StyleFromParent = false;
            this.NormalStyle = node.NormalStyle;
            this.HoverStyle = node.HoverStyle;
            var selectedStyle = (ListItemColorStyle) node.SelectedStyle.Clone();
            selectedStyle.BorderColor = Color.Gray;
            this.SelectedStyle = selectedStyle;
        }
        public event ValueChangedEventHandler ValueChanged;
        /// <summary>
        /// The constructor
        /// </summary>
        public EvdariaSubItemWithNumUpDown()
        {
            // The try block only clears a field, so the dispose branch cannot be reached here.
            bool bInitOk = false;
            try
            {
                m_EvdariaNumUpDown = null;
                bInitOk = true;
            }
            finally
            {
                if (!bInitOk)
                {
                    this.Dispose();
                }
            }
        }

        #region Dispose
        private void DisposeMy()
        {
            this.Text = "";
            // The spinner is detached from Control before it is disposed, and the reference is
            // then dropped.
            if (this.Control != null)
            {
                this.Control = null;
                if (m_EvdariaNumUpDown != null)
                {
                    m_EvdariaNumUpDown.Dispose();
                }
                m_EvdariaNumUpDown = null;
            }
        }
        #endregion
        /// <summary>
        /// minStep and maxStep bound the step width, minValue and maxValue bound the value, and the
        /// two converters translate between spinner text and decimals.
        /// </summary>
        public void Init(TreeListViewNode parent, Decimal minStep, Decimal maxStep, Boolean invertStep,
                               Decimal minValue, Decimal maxValue, Decimal initValue, int stepAccuracy,
                               EvdariaNumUpDown.TextToDecConvertor textToDec, EvdariaNumUpDown.DecToTextConvertor decToText, 
                               int width, String toolTipTxt)
        {
            // generate num up down
            m_EvdariaNumUpDown = new EvdariaNumUpDown();
            // Six pixels narrower than the column, leaving a margin inside the cell.
            m_EvdariaNumUpDown.Size = new Size(width - 6, m_EvdariaNumUpDown.Size.Height);
            m_EvdariaNumUpDown.Init(minStep, maxStep, invertStep, minValue, maxValue, initValue, stepAccuracy, textToDec, decToText, toolTipTxt);
            m_EvdariaNumUpDown.ValueChanged += new ValueChangedEventHandler(this.OnNumUpDownValueChanged);
            this.Control = m_EvdariaNumUpDown;

            // set inital value and disp default stuff
            m_Value = initValue;
            // Placed last because the Enabled setter needs Control to be set.
            this.Enabled = true;
        }
        /// <summary>
        /// SetParams
        /// </summary>
        /// <param name="minStep">Mimimum step width</param>
        /// <param name="maxStep">Maximum step width</param>
        /// <param name="minValue">Minimum value</param>
        /// <param name="maxValue">Maximum value</param>
        /// <param name="value">The value </param>
        /// <param name="stepAccuracy">Accuracy of the step width as absolute accuracy in bits after comma</param>
        /// <returns></returns>
        protected void SetParams(Decimal minStep, Decimal maxStep, Boolean invertStep,
                               Decimal minValue, Decimal maxValue, Decimal value, int stepAccuracy)
        {
            // The cell text is rebuilt here, so it shows the new value.
            m_Value = value;
            m_EvdariaNumUpDown.SetParams(minStep, maxStep, invertStep, minValue, maxValue, value, stepAccuracy);
            this.Text = GetTextForSubItem();
        }
        /// <summary>
        /// Will be called, when the number in the numeric box has been changed.
        /// </summary>
        private void OnNumUpDownValueChanged(Object sender, ValueChangedEventArgs e)
        {
            // Handles a spinner change: the value is converted, listeners decide, and only then is
            // it stored.
            decimal val;
            decimal converted;

            val = (decimal)e.Value;
            converted = 0;
            e.Accepted = false;
            if (this.ConvertToMyType(val, ref converted))
            {   // allowed and converted
                ValueChangedEventArgs argSub;
                argSub = new ValueChangedEventArgs();
                argSub.Accepted = false;
                // Listeners get the converted value, while the unconverted val is what gets
                // stored.
                argSub.Value = converted;
                // inform super class
                ValueChangedEventHandler handler = this.ValueChanged;
                // With no handler, Accepted stays false and every change is refused.
                if (handler != null) handler(this, argSub);
                e.Accepted = argSub.Accepted;
                if (e.Accepted == true)
                {
                    // Written to the field only, since the spinner already shows the new number.
                    m_Value = val;
                    this.Text = GetTextForSubItem();
                }
            }
        }
        /// <summary>
        /// Reads the text typed in the number box, e.g. "1,234", "-12.5" or "5.0e-3" (current
        /// culture). Returns false if the text is no number.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected Boolean TextToDecimal(String txt, ref decimal dec)
        {
            return Decimal.TryParse(txt, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out dec);
        }
        #region virtuals
        /// <summary>
        /// Overwrite this function for convertig the Decimal value from the number descriptor into the value of this 
        /// subitem.
        /// </summary>
        /// <param name="dIn">value from num up/down descriptor</param>
        /// <param name="dOut">Converted value, if allowed e.g. if value inrange and also converted</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual Boolean ConvertToMyType(Decimal dIn, ref decimal dOut)
        {
            // By default every decimal is accepted unchanged; subclasses can reject values.
            dOut = dIn;
            return true;
        }
        /// <summary>
        /// Overwrite this function for converting the value to the String that is displayed in the
        /// subitem.
        /// </summary>
        /// <returns>The string to display in the subitem.</returns>
        protected virtual String GetTextForSubItem()
        {
            if ((ErrorInfo != null && ErrorInfo != "")) return ErrorInfo;
            // Uses decimal.ToString with the current culture and no extra formatting.
            if (Enabled) return m_Value.ToString();
            else return "-";
        }
        #endregion
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed path releases anything; a false argument does nothing.
            if (disposing)
            {
                try
                {
                    DisposeMy();
                }
                finally
                {
                    // Runs even when DisposeMy throws.
                    base.Dispose();
                }
            }
        }

        /// <summary>
        /// Sealed so subclasses extend cleanup through Dispose(bool).
        /// </summary>
        public sealed override void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
