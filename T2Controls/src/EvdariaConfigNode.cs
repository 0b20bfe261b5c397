using System;
using System.Reflection;
using System.Windows.Forms;
using LidorSystems.IntegralUI;
using LidorSystems.IntegralUI.Lists;
using LidorSystems.IntegralUI.Lists.Style;

namespace T2Controls
{
    /// <summary>
    /// Base of the rows of the config grids. The grid hands mouse clicks, the space key, double
    /// clicks, the right-click menu and the node check box to the row through these members; a
    /// row overrides those it reacts to.
    /// </summary>
    public class EvdariaConfigNode : TreeListViewNode
    {
        #region Fields
        /// <summary>
        /// True while the node's own code changes check states, so those changes are not handled
        /// again as user actions.
        /// </summary>
        protected bool m_PreventCheckBoxRecursion;
        private EvdariaConfigNode m_ContextMenuNode;
        private int m_ContextMenuColumn;
        #endregion

        #region Properties
        /// <summary>
        /// The node and column the last context menu was built for.
        /// </summary>
        public EvdariaConfigNode ContextMenuNode
        {
            get { return m_ContextMenuNode; }
            set { m_ContextMenuNode = value; }
        }

        public int ContextMenuColumn
        {
            get { return m_ContextMenuColumn; }
            set { m_ContextMenuColumn = value; }
        }
        #endregion

        #region virtuals
        /// <summary>
        /// Sort order used by the grids' sort: below 0 sorts this node first, 0 keeps the order.
        /// </summary>
        public virtual int CompareTo(EvdariaConfigNode otherNode)
        {
            return 0;
        }

        /// <summary>
        /// Left click on the cell in the given column.
        /// </summary>
        public virtual void LeftMouseClicked(int column)
        {
        }

        /// <summary>
        /// Space key on the cell in the given column. Returns true if the cell toggled.
        /// </summary>
        public virtual bool Toggle(int column)
        {
            return false;
        }

        /// <summary>
        /// Double click, or Enter on a cell without an editor.
        /// </summary>
        public virtual void DoubleClicked(int column)
        {
        }

        /// <summary>
        /// Adds this node's items to the grid's context menu.
        /// </summary>
        public virtual void CreateContextMenu(ContextMenuStrip contextMenuStrip, int column, EvdariaConfigNode node)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// The node check box changed: the child nodes take the same check state.
        /// </summary>
        public void OnCheckBoxChanged(object sender, ObjectEventArgs e)
        {
            if (m_PreventCheckBoxRecursion)
                return;
            m_PreventCheckBoxRecursion = true;
            try
            {
                for (int i = 0; i < Nodes.Count; i++)
                    Nodes[i].Checked = Checked;
            }
            finally
            {
                m_PreventCheckBoxRecursion = false;
            }
        }

        /// <summary>
        /// Sets the row colours; each cell copies them through its CopyStyleFromNode.
        /// </summary>
        public void SetColorStyles(ListItemColorStyle normalStyle, ListItemColorStyle hoverStyle,
                                   ListItemColorStyle selectedStyle, ListItemColorStyle focusedStyle)
        {
            NormalStyle = normalStyle;
            HoverStyle = hoverStyle;
            SelectedStyle = selectedStyle;
            FocusedStyle = focusedStyle;
            for (int i = 0; i < SubItems.Count; i++)
            {
                MethodInfo copyStyle = SubItems[i].GetType().GetMethod("CopyStyleFromNode");
                if (copyStyle != null)
                    copyStyle.Invoke(SubItems[i], new object[] { this });
            }
        }
        #endregion
    }
}
