/*
 * Shows a check state as an image instead of an editing control. Checked, Enabled and Visible each
 * store a flag and then call SelectImage, which derives ImageIndex from all three, so the picture
 * follows the latest flag change. Checked is protected; from outside it is set through Init.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LidorSystems.IntegralUI.Lists;
using LidorSystems.IntegralUI.Lists.Style;

namespace T2Controls
{
    public class EvdariaSubItemWithCheckBoxImage : TreeListViewSubItem
    {  
        #region variables
        private string m_ErrorInfo;                     // if != "" this string will be dislplayed in the SubItem
        private Boolean m_Checked;
        private Boolean m_Enabled;
        private Boolean m_Visible;
        #endregion
        #region properties
        public String ErrorInfo
        {
            get { return m_ErrorInfo; }
            set { m_ErrorInfo = value; }
        }
        /// <summary>
        /// The value representing the state of the subitem. The content and display depends on the settings. Setting this
        /// property directly (without properes update handling) may cause undefined behavior.
        /// </summary>
        protected Boolean Checked
        {
            get { return m_Checked; }
            set
            {
                m_Checked = value;
                this.SelectImage();
            }
        }
        public Boolean Enabled
        {
            get { return m_Enabled; }
            set 
            {
                m_Enabled = value;
                this.SelectImage();
            }
        }
        public void CopyStyleFromNode(TreeListViewNode node)
        {
            this.StyleFromParent = false;
            this.NormalStyle = node.NormalStyle;
            this.HoverStyle = node.HoverStyle;
            // The selected style is cloned before its border is set to gray, so the change lands
            // on the copy and not on the node's style object; normal and hover styles are assigned
            // as they are.
            var selectedStyle = (ListItemColorStyle) node.SelectedStyle.Clone();
            selectedStyle.BorderColor = System.Drawing.Color.Gray;
            this.SelectedStyle = selectedStyle;
        }
        public Boolean Visible
        {
            get { return m_Visible; }
            set
            {
                m_Visible = value;
                this.SelectImage();
            }
        }
        private void SelectImage()
        {
            // Hidden wins over everything, then disabled over enabled. For example, Visible true,
            // Enabled false and Checked true give CheckedDisabledIdx, while Visible true, Enabled
            // true and Checked false give UnCheckedIdx.
            if (!m_Visible)                                 this.ImageIndex = -1;
            else
            {
                if ((m_Enabled == false) && (m_Checked == true))              this.ImageIndex = EvdariaImages.CheckedDisabledIdx;
                else
                    if ((m_Enabled == false) && (m_Checked == false))             this.ImageIndex = EvdariaImages.UnCheckedDisabledIdx;
                    else
                        if (m_Checked == true)                                        this.ImageIndex = EvdariaImages.CheckedIdx;
                        else                                                          this.ImageIndex = EvdariaImages.UnCheckedIdx;
            }
        }
        #endregion
        /// <summary>
        /// The constructor
        /// </summary>
        public EvdariaSubItemWithCheckBoxImage()
        {
            bool bInitOk = false;
            try
            {
                // Each setter refreshes the image using the flags set so far. After Visible alone,
                // the unset Enabled is still false, so the image is briefly UnCheckedDisabledIdx;
                // once all three are set it ends as UnCheckedIdx.
                this.Visible = true;
                this.Enabled = true;
                this.Checked = false;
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
        public void Init(TreeListViewNode parent, Boolean initSel)
        {
            this.Checked = initSel;
        }
    }
}
