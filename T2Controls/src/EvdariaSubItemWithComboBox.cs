using System;
using System.Windows.Forms;
using System.Drawing;
using LidorSystems.IntegralUI.Lists;
using LidorSystems.IntegralUI.Lists.Style;
using System.Runtime.ExceptionServices;

namespace T2Controls
{
    /// <summary>
    /// Don't use directly. Use this only as base class, from which you can derive your own class.
    /// </summary>
    public class EvdariaSubItemWithComboBox : TreeListViewSubItem, IDisposable
    {
        #region variables
        private string m_ErrorInfo;                 // if != "" this string will be dislplayed in the SubItem
        private object m_SelectedObject;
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
        protected Object SelectedObject
        {
            get { return m_SelectedObject; }
            set 
            { 
                // Also moves the combo box selection; this throws if called before Init has
                // attached the combo box.
                m_SelectedObject = value;
                ((EvdariaComboBox)this.Control).SetSelection(value);
                this.Text = GetTextForSubItem();
            }
        }
        public Boolean Enabled
        {
            get { return m_Enabled; }
            set 
            {
                // m_Enabled starts false, so the first Enabled = true in Init runs the enable and
                // redraw code.
                if(m_Enabled != value)
                {
                    m_Enabled = value;
                    // Requires Init to have run first, since Control is null until then.
                    this.Control.Enabled = value;
                    this.Text = GetTextForSubItem();
                }
            }
        }
        #endregion
        /// <summary>
        /// Clones the selected style so changing its border leaves the node's style untouched.
        /// </summary>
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
        public EvdariaSubItemWithComboBox()
        {
        }
        #region Dispose
        private void DisposeMy()
        {
            this.Text = "";
            if (this.Control != null)
            {
                // Kept in a local so the combo box can still be disposed after Control is cleared.
                EvdariaComboBox tmpCb = (EvdariaComboBox)this.Control;
                this.Control = null;
                if (tmpCb != null)
                {
                    tmpCb.Dispose();
                }
            }
        }
        #endregion
        /// <summary>
        /// Builds the combo box, subscribes to its changes and attaches it; selItems and
        /// selItemNames are handed to it as a pair.
        /// </summary>
        public void Init(TreeListViewNode parent, Object[] selItems, String[] selItemNames, Object initSel, int width, String toolTipTxt)
        {
            EvdariaComboBox cb = new EvdariaComboBox();
            cb.Size = new Size(width - 6, cb.Size.Height);
            cb.Init(selItems, selItemNames, initSel, toolTipTxt);
            cb.ValueChanged += new ValueChangedEventHandler(this.OnComboBoxValueChanged);
            this.Control = cb;

            // Set through the field; the combo box already has the initial selection from its own
            // Init.
            m_SelectedObject = initSel;
            // Must come after Control is assigned, since the Enabled setter touches Control.
            this.Enabled = true;
        }
        /// <summary>
        /// Does nothing when no combo box is attached, for example before Init or after disposal.
        /// </summary>
        public void SetNewList(Object[] selItems, String[] selItemNames, Object initSel)
        {
            EvdariaComboBox cb;
            cb = (EvdariaComboBox)this.Control;
            if (cb != null)
                cb.SetNewList(selItems, selItemNames, initSel);
        }
        /// <summary>
        /// Will be called, when the selection index in the ComboBox has been changed.
        /// </summary>
        private void OnComboBoxValueChanged(Object sender, ValueChangedEventArgs e)
        {
            // The new selection is kept only when a listener sets Accepted; with no listener it is
            // always refused.
            ValueChangedEventArgs argSub;
            argSub = new ValueChangedEventArgs();
            argSub.Accepted = false;
            argSub.Value = e.Value;
            // inform super class
            ValueChangedEventHandler handler = this.ValueChanged;
            if (handler != null) handler(this, argSub);
            e.Accepted = argSub.Accepted;
            if (e.Accepted == true)
            {
                // Only the field is set; the combo box already shows the value the user picked.
                m_SelectedObject = e.Value;
                this.Text = GetTextForSubItem();
            }
        }
        #region virtuals
        /// <summary>
        /// Overwrite this function for converting the value to the String that is displayed in the
        /// subitem.
        /// </summary>
        /// <returns>The string to display in the subitem.</returns>
        protected virtual String GetTextForSubItem()
        {
            String txt;
            if ((ErrorInfo != null && ErrorInfo != "")) return ErrorInfo;
            txt = null;
            // The shown name comes from the combo box's current selection, not from
            // m_SelectedObject.
            if (Enabled) ((EvdariaComboBox)this.Control).GetNewSelection(ref txt);
            else txt = "-";
            return txt;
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
