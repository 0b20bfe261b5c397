// Stand-in for the commercial tree-list control library, written for this program.
// The data the tree shows: nodes (rows), their sub-items (cells), columns and the
// collections holding them. The collections set each item's parent and tell the
// owning tree to lay out and repaint again.
using System;
using System.Drawing;
using System.Windows.Forms;
using LidorSystems.IntegralUI.Collections;
using LidorSystems.IntegralUI.Lists.Style;

namespace LidorSystems.IntegralUI.Lists
{
    /// <summary>One row of the tree. Its sub-item i is shown in column i.</summary>
    public class TreeListViewNode : IDisposable
    {
        internal TreeListView m_Tree;                   // set only for root nodes
        internal TreeListViewNodeCollection m_Owner;    // the collection holding this node
        private bool m_Checked;
        private bool m_StyleFromParent = true;
        private ListItemColorStyle m_NormalStyle = new ListItemColorStyle();
        private ListItemColorStyle m_HoverStyle = new ListItemColorStyle();
        private ListItemColorStyle m_SelectedStyle = new ListItemColorStyle();

        public TreeListViewNode()
        {
            SubItems = new TreeListViewSubItemCollection(this);
            Nodes = new TreeListViewNodeCollection(null, this);
        }

        public TreeListViewSubItemCollection SubItems { get; private set; }

        public TreeListViewNodeCollection Nodes { get; private set; }

        public TreeListViewNode Parent { get { return m_Owner != null ? m_Owner.OwnerNode : null; } }

        /// <summary>Position among its siblings, -1 while the node is in no collection.</summary>
        public int Index { get { return m_Owner != null ? m_Owner.IndexOf(this) : -1; } }

        public TreeListViewNode NextNode { get { return m_Owner != null ? m_Owner[Index + 1] : null; } }

        public TreeListViewNode PrevNode { get { return (m_Owner != null && Index > 0) ? m_Owner[Index - 1] : null; } }

        /// <summary>The row's rectangle in tree coordinates, as if the tree were not scrolled.</summary>
        public Rectangle Bounds { get { return TreeView != null ? TreeView.GetRowBounds(this) : Rectangle.Empty; } }

        /// <summary>State of the node check box; setting it raises no event.</summary>
        public bool Checked
        {
            get { return m_Checked; }
            set { m_Checked = value; Repaint(); }
        }

        /// <summary>True: the row takes its colours from the column and the tree.</summary>
        public bool StyleFromParent
        {
            get { return m_StyleFromParent; }
            set { m_StyleFromParent = value; Repaint(); }
        }

        public ListItemColorStyle NormalStyle
        {
            get { return m_NormalStyle; }
            set { m_NormalStyle = value; Repaint(); }
        }

        public ListItemColorStyle HoverStyle
        {
            get { return m_HoverStyle; }
            set { m_HoverStyle = value; Repaint(); }
        }

        public ListItemColorStyle SelectedStyle
        {
            get { return m_SelectedStyle; }
            set { m_SelectedStyle = value; Repaint(); }
        }

        /// <summary>Kept for the host's row styles; the painter uses SelectedStyle for the selected row.</summary>
        public ListItemColorStyle FocusedStyle { get; set; }

        internal TreeListView TreeView
        {
            get
            {
                TreeListViewNode root = this;
                while (root.Parent != null) root = root.Parent;
                return root.m_Tree;
            }
        }

        public void EnsureVisible()
        {
            if (TreeView != null) TreeView.EnsureVisible(this);
        }

        /// <summary>Disposes the sub-items and child nodes the node still holds.</summary>
        public virtual void Dispose()
        {
            while (SubItems.Count > 0)
            {
                TreeListViewSubItem subItem = SubItems[0];
                SubItems.RemoveAt(0);
                if (subItem != null) subItem.Dispose();
            }
            while (Nodes.Count > 0)
            {
                TreeListViewNode node = Nodes[0];
                Nodes.RemoveAt(0);
                node.Dispose();
            }
        }

        private void Repaint()
        {
            if (TreeView != null) TreeView.RepaintContent();
        }
    }

    /// <summary>
    /// One cell. It shows Text and an image from the tree's ImageList, or, while ShowControl
    /// is true, its editor Control, which the tree hosts as a child control over the cell.
    /// </summary>
    public class TreeListViewSubItem : IDisposable
    {
        internal TreeListViewNode m_Parent;
        private string m_Text;
        private Control m_Control;
        private bool m_ShowControl = true;
        private bool m_Selected;
        private int m_ImageIndex = -1;
        private bool m_StyleFromParent = true;
        private ListItemColorStyle m_NormalStyle = new ListItemColorStyle();
        private ListItemColorStyle m_HoverStyle = new ListItemColorStyle();
        private ListItemColorStyle m_SelectedStyle = new ListItemColorStyle();

        public TreeListViewSubItem() { }

        public TreeListViewSubItem(string text) { m_Text = text; }

        public TreeListViewNode Parent { get { return m_Parent; } }

        /// <summary>Position in the parent's SubItems (= its column), -1 without a parent.</summary>
        public int Index { get { return m_Parent != null ? m_Parent.SubItems.IndexOf(this) : -1; } }

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; Repaint(); }
        }

        /// <summary>The editor of the cell, or null.</summary>
        public Control Control
        {
            get { return m_Control; }
            set { m_Control = value; Relayout(); }
        }

        /// <summary>True: the editor is shown over the cell instead of the text.</summary>
        public bool ShowControl
        {
            get { return m_ShowControl; }
            set { m_ShowControl = value; Relayout(); }
        }

        /// <summary>True: the cell is drawn with its SelectedStyle.</summary>
        public bool Selected
        {
            get { return m_Selected; }
            set { m_Selected = value; Repaint(); }
        }

        /// <summary>Index into the tree's ImageList; -1 shows no image.</summary>
        public int ImageIndex
        {
            get { return m_ImageIndex; }
            set { m_ImageIndex = value; Repaint(); }
        }

        /// <summary>True: the cell takes its colours from its row.</summary>
        public bool StyleFromParent
        {
            get { return m_StyleFromParent; }
            set { m_StyleFromParent = value; Repaint(); }
        }

        public ListItemColorStyle NormalStyle
        {
            get { return m_NormalStyle; }
            set { m_NormalStyle = value; Repaint(); }
        }

        public ListItemColorStyle HoverStyle
        {
            get { return m_HoverStyle; }
            set { m_HoverStyle = value; Repaint(); }
        }

        public ListItemColorStyle SelectedStyle
        {
            get { return m_SelectedStyle; }
            set { m_SelectedStyle = value; Repaint(); }
        }

        /// <summary>Lets go of the editor; the editor itself belongs to the caller.</summary>
        public virtual void Dispose()
        {
            Control = null;
        }

        private TreeListView TreeView { get { return m_Parent != null ? m_Parent.TreeView : null; } }

        private void Repaint()
        {
            if (TreeView != null) TreeView.RepaintContent();
        }

        private void Relayout()
        {
            if (TreeView != null) TreeView.ContentChanged();
        }
    }

    /// <summary>A column: header text (may hold "\n" for a second line), width and styles.</summary>
    public class TreeListViewColumn
    {
        internal TreeListView m_Tree;
        private int m_Width = 80;
        private string m_HeaderText = "";

        public TreeListViewColumn()
        {
            StyleFromParent = true;
            FormatStyle = new ListColumnFormatStyle();
            NormalStyle = new ListColumnColorStyle();
            SelectedStyle = new ListColumnColorStyle();
            HoverStyle = new ListColumnColorStyle();
        }

        public string HeaderText
        {
            get { return m_HeaderText; }
            set { m_HeaderText = value; if (m_Tree != null) m_Tree.RepaintContent(); }
        }

        public int Width
        {
            get { return m_Width; }
            set { m_Width = Math.Max(0, value); if (m_Tree != null) m_Tree.ContentChanged(); }
        }

        /// <summary>True: the column takes its colours from the tree.</summary>
        public bool StyleFromParent { get; set; }

        public ListColumnFormatStyle FormatStyle { get; set; }

        public ListColumnColorStyle NormalStyle { get; set; }

        public ListColumnColorStyle SelectedStyle { get; set; }

        public ListColumnColorStyle HoverStyle { get; set; }

        // Stored only: there is no footer, no column editor and no column resizing by the user.
        public string FooterText { get; set; }

        public ColumnContentType ContentType { get; set; }

        public ContentControlVisibility ContentControlVisibility { get; set; }

        public bool FixedWidth { get; set; }
    }

    /// <summary>The child nodes of a tree or of a node. Out-of-range reads give null.</summary>
    public class TreeListViewNodeCollection : ObjectCollection
    {
        private readonly TreeListView m_Tree;

        internal TreeListViewNodeCollection(TreeListView tree, TreeListViewNode ownerNode)
        {
            m_Tree = tree;
            OwnerNode = ownerNode;
        }

        internal TreeListViewNode OwnerNode { get; private set; }

        public new TreeListViewNode this[int index] { get { return (TreeListViewNode)base[index]; } }

        public void Add(TreeListViewNode node) { InsertObject(Count, node); }

        public void Insert(int index, TreeListViewNode node) { InsertObject(index, node); }

        public void RemoveAt(int index) { RemoveObjectAt(index); }

        public int IndexOf(TreeListViewNode node) { return IndexOfObject(node); }

        public bool Contains(TreeListViewNode node) { return IndexOfObject(node) >= 0; }

        private TreeListView Tree { get { return m_Tree ?? OwnerNode.TreeView; } }

        protected override void OnInserted(object item)
        {
            TreeListViewNode node = (TreeListViewNode)item;
            node.m_Owner = this;
            node.m_Tree = m_Tree;
            if (Tree != null) Tree.ContentChanged();
        }

        protected override void OnRemoved(object item)
        {
            TreeListViewNode node = (TreeListViewNode)item;
            node.m_Owner = null;
            node.m_Tree = null;
            if (Tree != null) Tree.NodeRemoved(node);
        }
    }

    /// <summary>The cells of a node; the indexer can also replace a cell.</summary>
    public class TreeListViewSubItemCollection : ObjectCollection
    {
        private readonly TreeListViewNode m_Owner;

        internal TreeListViewSubItemCollection(TreeListViewNode owner) { m_Owner = owner; }

        public new TreeListViewSubItem this[int index]
        {
            get { return (TreeListViewSubItem)base[index]; }
            set { base[index] = value; }
        }

        public void Add(TreeListViewSubItem subItem) { InsertObject(Count, subItem); }

        public void RemoveAt(int index) { RemoveObjectAt(index); }

        public int IndexOf(TreeListViewSubItem subItem) { return IndexOfObject(subItem); }

        protected override void OnInserted(object item)
        {
            TreeListViewSubItem subItem = item as TreeListViewSubItem;
            if (subItem != null) subItem.m_Parent = m_Owner;
            if (m_Owner.TreeView != null) m_Owner.TreeView.ContentChanged();
        }

        protected override void OnRemoved(object item)
        {
            TreeListViewSubItem subItem = item as TreeListViewSubItem;
            if (subItem != null && subItem.m_Parent == m_Owner) subItem.m_Parent = null;
            if (m_Owner.TreeView != null) m_Owner.TreeView.ContentChanged();
        }
    }

    /// <summary>The columns of a tree.</summary>
    public class TreeListViewColumnCollection : ObjectCollection
    {
        private readonly TreeListView m_Tree;

        internal TreeListViewColumnCollection(TreeListView tree) { m_Tree = tree; }

        public new TreeListViewColumn this[int index] { get { return (TreeListViewColumn)base[index]; } }

        public void Add(TreeListViewColumn column) { InsertObject(Count, column); }

        protected override void OnInserted(object item)
        {
            ((TreeListViewColumn)item).m_Tree = m_Tree;
            m_Tree.ContentChanged();
        }
    }
}
