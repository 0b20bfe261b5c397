using System;
using System.Windows.Forms;
using System.Drawing;
using LidorSystems.IntegralUI.Lists;
using LidorSystems.IntegralUI.Lists.Style;

namespace T2Controls
{
    /// <summary>
    /// Don't use directly. Use this only as base class, from which you can derive your own class.
    /// </summary>
    public class EvdariaSubItemWithoutControl : TreeListViewSubItem
    {
        #region variables
        /// <summary>
        /// Takes priority over the value text whenever it is non-null and not empty.
        /// </summary>
        private string m_ErrorInfo;                     // if != "" this string will be dislplayed in the SubItem
        private string m_TextValue;
        private Boolean m_Enabled;
        #endregion
        #region properties
        public String ErrorInfo
        {
            get { return m_ErrorInfo; }
            // Only a real change rebuilds the shown text, so assigning the same message again does
            // no work.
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
                    this.Text = GetTextForSubItem();
                }
            }
        }
        /// <summary>
        /// Unlike ErrorInfo and TextValue, every assignment rebuilds the text, even when the value
        /// is unchanged.
        /// </summary>
        public Boolean Enabled
        {
            get { return m_Enabled; }
            set 
            {
                m_Enabled = value;
                this.Text = GetTextForSubItem();
            }
        }
        #endregion
        /// <summary>
        /// The selected style is cloned before its border is set, so the node's own selected style
        /// keeps its border colour.
        /// </summary>
        public void CopyStyleFromNode(TreeListViewNode node)
        {
            this.StyleFromParent = false;
            this.NormalStyle = node.NormalStyle;
            this.HoverStyle = node.HoverStyle;
            var selectedStyle = (ListItemColorStyle) node.SelectedStyle.Clone();
            selectedStyle.BorderColor = System.Drawing.Color.Gray;
            this.SelectedStyle = selectedStyle;
        }
        /// <summary>
        /// The parent and width are accepted but not used; this subitem never holds an editor
        /// control.
        /// </summary>
        public EvdariaSubItemWithoutControl(TreeListViewNode parent, string initText, int width)
        {
            bool bInitOk = false;
            try
            {
                this.Control = null;
                // Set through the field rather than the property so the text is built once, below,
                // after Enabled is set.
                m_TextValue = initText;
                this.Enabled = true;
                this.Text = GetTextForSubItem();
                bInitOk = true;
            }
            finally
            {
                if (!bInitOk)
                {
                    // Reached only when a step above throws, so a half-built subitem releases what
                    // it already holds.
                    this.Dispose();
                }
            }
        }
        #region
        /// <summary>
        /// Overwrite this function for converting the value to the String that is displayed in the
        /// subitem.
        /// </summary>
        /// <returns>The string to display in the subitem.</returns>
        protected virtual String GetTextForSubItem()
        {
            // Order matters: an error message hides both the value and the "-" shown when
            // disabled.
            if ((ErrorInfo != null && ErrorInfo != "")) return ErrorInfo;
            if (Enabled) return m_TextValue;
            else return "-";
        }
        #endregion
    }
}
