using System;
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
    public class EvdariaSubItemWithTextBox : TreeListViewSubItem, IDisposable
    {
        #region variables
        private EvdariaTextBox m_EvdariaTextBox;                // TextBox for displaying and editing the current value
        private string m_ErrorInfo;                     // if != "" this string will be dislplayed in the SubItem
        private string m_TextValue;
        private Boolean m_Enabled;
        #endregion
        #region properties
        public String ErrorInfo
        {
            get { return m_ErrorInfo; }
            set
            {
                // Rebuilds both the textbox text and the cell text, and only when the message
                // really changes.
                if (m_ErrorInfo != value)
                {
                    m_ErrorInfo = value;
                    this.UpdateShownText();
                }
            }
        }
        /// <summary>
        /// The text representing the state of the subitem. The content and display depends on the settings. Setting this
        /// property directly (without properes update handling) may cause undefined behavior.
        /// </summary>
        protected string TextValue
        {
            get { return m_TextValue; }
            set
            {
                if (m_TextValue != value)
                {
                    m_TextValue = value;
                    this.UpdateShownText();
                }
            }
        }
        public Boolean Enabled
        {
            get { return m_Enabled; }
            set 
            { 
                // The guard matters in the constructor: m_Enabled starts false, so setting it to
                // true there still runs the enable and redraw code once.
                if(m_Enabled != value)
                {
                    m_Enabled = value;
                    // Needs the textbox already attached as Control, so Enabled may only be set
                    // after construction has assigned it.
                    this.Control.Enabled = value;
                    this.UpdateShownText();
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
        /// <param name="parent">The parent of the item, just needed to get ListView to paint the sub-items</param>
        /// <param name="initVal">The initial value</param>
        /// <param name="width">The viewable width of the NumUpDowwn bar</param>
        /// <param name="txtAlign">Horizontal text alignment</param>
        public EvdariaSubItemWithTextBox(TreeListViewNode parent, String initVal, int width, int maxLength, HorizontalAlignment txtAlign, String toolTipTxt)
        {
            bool bInitOk = false;
            try
            {
                // generate textbox
                m_EvdariaTextBox = new EvdariaTextBox();
                // Six pixels narrower than the column, leaving a margin around the editor inside
                // the cell.
                m_EvdariaTextBox.Size = new Size(width - 6, m_EvdariaTextBox.Size.Height);
                // Starts the textbox with "-"; the real value is pushed by UpdateShownText when
                // Enabled is set just below.
                m_EvdariaTextBox.Init("-", maxLength, txtAlign, toolTipTxt);
                m_EvdariaTextBox.ValueChanged += new ValueChangedEventHandler(this.OnTextBoxValueChanged);
                this.Control = m_EvdariaTextBox;

                // set inital value and disp default stuff
                m_TextValue = initVal;
                // This is what first fills the textbox and the cell, through UpdateShownText.
                this.Enabled = true;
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
            // The cell text is cleared first, then the control is detached from the subitem before
            // it is disposed.
            this.Text = "";
            if (this.Control != null)
            {
                this.Control = null;
                if (m_EvdariaTextBox != null)
                {
                    m_EvdariaTextBox.Dispose();
                }
                m_EvdariaTextBox = null;
            }
        }
        #endregion
        /// <summary>
        /// Will be called, when the textbox content has been changed.
        /// </summary>
        private void OnTextBoxValueChanged(Object sender, ValueChangedEventArgs e)
        {
            // Handles an edit in the textbox: the text is converted, listeners decide whether to
            // take it, and only then is it stored.
            string val;
            object converted = null;

            val = (string)e.Value;
            // Rejected unless conversion succeeds and a listener sets Accepted on the forwarded
            // event.
            e.Accepted = false;
            converted = null;
            if (this.ConvertToMyType(val, ref converted))
            {   // allowed and converted
                ValueChangedEventArgs argSub;
                argSub = new ValueChangedEventArgs();
                argSub.Accepted = false;
                // Listeners receive the converted value; the raw text is what is stored
                // afterwards.
                argSub.Value = converted;
                // inform super class
                ValueChangedEventHandler handler = this.ValueChanged;
                // If no handler is registered, Accepted stays false and every edit is refused.
                if (handler != null) handler(this, argSub);
                e.Accepted = argSub.Accepted;
                if (e.Accepted == true)
                {
                    // Written to the field, not TextValue, so the textbox is not overwritten while
                    // the user is typing in it.
                    m_TextValue = val;
                    this.Text = GetTextForSubItem();
                }
            }
        }
        /// <summary>
        /// Update text in number box
        /// </summary>
        private void UpdateShownText()
        {
            // The textbox and the cell may show different text, because each uses its own virtual
            // formatter.
            m_EvdariaTextBox.SetText(this.GetTextForTextBox());
            this.Text = GetTextForSubItem();
        }
        #region virtuals
        /// <summary>
        /// Overwrite this function for converting the value to the string that is displayed in the
        /// number box.
        /// </summary>
        /// <returns>The string to display in the number box.</returns>
        protected virtual String GetTextForTextBox()
        {
            return m_TextValue;
        }
        /// <summary>
        /// Overwrite this function for converting the value to the string that is displayed in the
        /// subitem.
        /// </summary>
        /// <returns>The string to display in the subitem.</returns>
        protected virtual String GetTextForSubItem()
        {
            if ((ErrorInfo != null && ErrorInfo != "")) return ErrorInfo;
            if (Enabled) return m_TextValue;
            else return "-";
        }
        /// <summary>
        /// Overwrite this function for convertig the string from the number box into the content of this 
        /// subitem.
        /// </summary>
        /// <param name="txt">Text from numeric box</param>
        /// <param name="val">Converted text, if allowed e.g. if value inrange and also converted</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual Boolean ConvertToMyType(String txt, ref object val)
        {
            // By default any text is accepted unchanged; subclasses narrow this.
            val = txt;
            return true;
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
        /// Sealed so subclasses extend cleanup through Dispose(bool) and not by overriding this.
        /// </summary>
        public sealed override void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
