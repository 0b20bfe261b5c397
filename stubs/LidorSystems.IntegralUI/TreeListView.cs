// Stand-in for the commercial tree-list control library, written for this program.
// TreeListView: an owner-drawn, double-buffered grid of rows (nodes, children listed
// below their parent, nothing collapses) under a fixed two-line header. Sub-item i is
// drawn in column i; sub-item editors are hosted as child controls over their cells.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LidorSystems.IntegralUI.Controls.Style;
using LidorSystems.IntegralUI.Lists.Style;
using LidorSystems.IntegralUI.Style;

namespace LidorSystems.IntegralUI.Lists
{
    public class TreeListView : Control, ISupportInitialize
    {
        private readonly VScrollBar m_VScroll = new VScrollBar();
        private readonly HScrollBar m_HScroll = new HScrollBar();
        private bool m_VNeeded, m_HNeeded;
        private readonly List<TreeListViewNode> m_Rows = new List<TreeListViewNode>();
        private readonly Dictionary<TreeListViewNode, int> m_RowOf = new Dictionary<TreeListViewNode, int>();
        private bool m_RowsDirty = true;
        private readonly List<Control> m_Hosted = new List<Control>();   // editors now shown
        private int m_SuspendCount;
        private TreeListViewNode m_SelectedNode;
        private TreeListViewNode m_HoverNode;
        private bool m_CheckBoxes;
        private ImageList m_ImageList;
        private CheckBoxButtonStyle m_CheckBoxStyle = new CheckBoxButtonStyle();
        private ListItemColorStyle m_ColorStyle = new ListItemColorStyle();

        public TreeListView()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            Nodes = new TreeListViewNodeCollection(this, null);
            Columns = new TreeListViewColumnCollection(this);
            FormatStyle = new TreeListViewFormatStyle();
            ContentPanel = new ContentPanelControl();
            m_VScroll.Visible = false;
            m_HScroll.Visible = false;
            m_VScroll.ValueChanged += OnScrolled;
            m_HScroll.ValueChanged += OnScrolled;
            Controls.Add(m_VScroll);
            Controls.Add(m_HScroll);
        }

        public event ObjectEventHandler AfterSelect;

        /// <summary>Raised when the user toggles a node check box.</summary>
        public event ObjectEventHandler AfterCheck;

        public TreeListViewNodeCollection Nodes { get; private set; }

        public TreeListViewColumnCollection Columns { get; private set; }

        /// <summary>Setting it to another node raises AfterSelect.</summary>
        public TreeListViewNode SelectedNode
        {
            get { return m_SelectedNode; }
            set
            {
                if (m_SelectedNode == value) return;
                m_SelectedNode = value;
                RepaintContent();
                ObjectEventHandler handler = AfterSelect;
                if (handler != null) handler(this, new ObjectEventArgs(value));
            }
        }

        /// <summary>True: each row has a check box at the left of column 0.</summary>
        public bool CheckBoxes
        {
            get { return m_CheckBoxes; }
            set { m_CheckBoxes = value; RepaintContent(); }
        }

        /// <summary>Images for the sub-items' ImageIndex.</summary>
        public ImageList ImageList
        {
            get { return m_ImageList; }
            set { m_ImageList = value; RepaintContent(); }
        }

        public CheckBoxButtonStyle CheckBoxStyle
        {
            get { return m_CheckBoxStyle; }
            set { m_CheckBoxStyle = value ?? new CheckBoxButtonStyle(); RepaintContent(); }
        }

        /// <summary>Colours used where neither cell, row nor column sets one.</summary>
        public ListItemColorStyle ColorStyle
        {
            get { return m_ColorStyle; }
            set { m_ColorStyle = value ?? new ListItemColorStyle(); RepaintContent(); }
        }

        public TreeListViewFormatStyle FormatStyle { get; private set; }

        // Designer settings, stored only: there are no lines, plus/minus buttons, footer,
        // watermark, background process or drag and drop.
        public BackgroundProcessStyle BackgroundProcessStyle { get; set; }

        public WatermarkImage WatermarkImage { get; set; }

        /// <summary>
        /// VisualStyle is only stored in this stub: the header and rows are always painted with the
        /// same fixed system colours and grid, while in the library this setting picks the drawing
        /// style.
        /// </summary>
        public VisualStyle VisualStyle { get; set; }

        public bool ShowLines { get; set; }

        public bool ShowPlusMinus { get; set; }

        public bool Footer { get; set; }

        public bool DragDropReorder { get; set; }

        public bool AllowDrag { get; set; }

        public Control ContentPanel { get; private set; }

        /// <summary>The scroll offset in pixels.</summary>
        public Point GetScrollPos() { return new Point(ScrollX, ScrollY); }

        public bool IsVScrollVisible() { return m_VNeeded; }

        /// <summary>Stops relayout and repaint until the matching ResumeUpdate.</summary>
        public void SuspendUpdate() { m_SuspendCount++; }

        public void ResumeUpdate()
        {
            if (m_SuspendCount > 0) m_SuspendCount--;
            if (m_SuspendCount == 0) UpdateLayout();
        }

        public void BeginInit() { SuspendUpdate(); }

        public void EndInit() { ResumeUpdate(); }

        /// <summary>Recomputes rows and scroll bars, places the shown editors and repaints.</summary>
        public void UpdateLayout()
        {
            EnsureRows();
            UpdateScrollBars();
            LayoutControls();
            Invalidate();
        }

        #region Notifications from nodes, sub-items and columns

        internal void ContentChanged()
        {
            m_RowsDirty = true;
            if (m_SuspendCount == 0) UpdateLayout();
        }

        internal void RepaintContent()
        {
            if (m_SuspendCount == 0) Invalidate();
        }

        internal void NodeRemoved(TreeListViewNode node)
        {
            if (IsSameOrBelow(m_SelectedNode, node)) m_SelectedNode = null;
            if (IsSameOrBelow(m_HoverNode, node)) m_HoverNode = null;
            ContentChanged();
        }

        internal Rectangle GetRowBounds(TreeListViewNode node)
        {
            EnsureRows();
            int row;
            if (!m_RowOf.TryGetValue(node, out row)) return Rectangle.Empty;
            return new Rectangle(0, HeaderHeight + row * RowHeight, ColumnsWidth, RowHeight);
        }

        internal void EnsureVisible(TreeListViewNode node)
        {
            EnsureRows();
            int row;
            if (!m_RowOf.TryGetValue(node, out row) || !m_VNeeded) return;
            int top = row * RowHeight;
            int y = ScrollY;
            if (top < y) y = top;
            else if (top + RowHeight > y + RowsViewHeight) y = top + RowHeight - RowsViewHeight;
            m_VScroll.Value = Math.Max(0, Math.Min(y, m_VScroll.Maximum - m_VScroll.LargeChange + 1));
        }

        private static bool IsSameOrBelow(TreeListViewNode node, TreeListViewNode ancestor)
        {
            for (; node != null; node = node.Parent)
            {
                if (node == ancestor) return true;
            }
            return false;
        }

        #endregion

        #region Geometry and layout

        private int HeaderHeight { get { return 2 * Font.Height + 6; } }

        private int RowHeight { get { return Math.Max(Font.Height + 8, 22); } }

        private int ScrollX { get { return m_HNeeded ? m_HScroll.Value : 0; } }

        private int ScrollY { get { return m_VNeeded ? m_VScroll.Value : 0; } }

        private int ViewWidth { get { return ClientSize.Width - (m_VNeeded ? SystemInformation.VerticalScrollBarWidth : 0); } }

        private int RowsViewHeight
        {
            get { return ClientSize.Height - HeaderHeight - (m_HNeeded ? SystemInformation.HorizontalScrollBarHeight : 0); }
        }

        private int ColumnsWidth
        {
            get
            {
                int width = 0;
                for (int c = 0; c < Columns.Count; c++) width += Columns[c].Width;
                return width;
            }
        }

        /// <summary>Left edge of column c on screen (column 0 starts at x = 0 when not scrolled).</summary>
        private int ColumnLeft(int c)
        {
            int x = -ScrollX;
            for (int i = 0; i < c; i++) x += Columns[i].Width;
            return x;
        }

        private Rectangle CheckBoxRect(int rowTop)
        {
            Size size = m_CheckBoxStyle.ButtonSize;
            return new Rectangle(ColumnLeft(0) + 3, rowTop + (RowHeight - size.Height) / 2, size.Width, size.Height);
        }

        /// <summary>Lists every node, each followed by its children, as the rows shown.</summary>
        private void EnsureRows()
        {
            if (!m_RowsDirty) return;
            m_RowsDirty = false;
            m_Rows.Clear();
            m_RowOf.Clear();
            AddRows(Nodes);
        }

        private void AddRows(TreeListViewNodeCollection nodes)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                m_RowOf[nodes[i]] = m_Rows.Count;
                m_Rows.Add(nodes[i]);
                AddRows(nodes[i].Nodes);
            }
        }

        private TreeListViewNode RowAt(Point p)
        {
            EnsureRows();
            if (p.Y < HeaderHeight || p.X >= ColumnsWidth - ScrollX) return null;
            int row = (p.Y - HeaderHeight + ScrollY) / RowHeight;
            return row < m_Rows.Count ? m_Rows[row] : null;
        }

        private void UpdateScrollBars()
        {
            if (Columns == null) return;   // during construction
            int sbWidth = SystemInformation.VerticalScrollBarWidth;
            int sbHeight = SystemInformation.HorizontalScrollBarHeight;
            int contentW = ColumnsWidth;
            int contentH = m_Rows.Count * RowHeight;
            int areaH = ClientSize.Height - HeaderHeight;
            bool needV = contentH > areaH;
            bool needH = contentW > ClientSize.Width - (needV ? sbWidth : 0);
            if (needH && !needV) needV = contentH > areaH - sbHeight;
            m_VNeeded = needV;
            m_HNeeded = needH;
            SetScrollBar(m_VScroll, needV, contentH, RowsViewHeight, RowHeight);
            SetScrollBar(m_HScroll, needH, contentW, ViewWidth, 20);
            m_VScroll.Bounds = new Rectangle(ClientSize.Width - sbWidth, 0, sbWidth, ClientSize.Height - (needH ? sbHeight : 0));
            m_HScroll.Bounds = new Rectangle(0, ClientSize.Height - sbHeight, ViewWidth, sbHeight);
        }

        private static void SetScrollBar(ScrollBar bar, bool needed, int content, int view, int step)
        {
            int max = needed ? Math.Max(0, content - view) : 0;
            if (bar.Value > max) bar.Value = max;
            if (needed)
            {
                bar.Maximum = content - 1;
                bar.LargeChange = Math.Max(1, view);
                bar.SmallChange = step;
            }
            bar.Visible = needed;
        }

        /// <summary>
        /// Puts each editor whose sub-item has ShowControl set into its cell, as a child of the
        /// tree, and takes out every other editor. An editor whose row top is outside the view
        /// is taken out too.
        /// </summary>
        private void LayoutControls()
        {
            var shown = new List<Control>();
            int viewBottom = HeaderHeight + RowsViewHeight;
            for (int r = 0; r < m_Rows.Count; r++)
            {
                int top = HeaderHeight + r * RowHeight - ScrollY;
                TreeListViewNode node = m_Rows[r];
                for (int c = 0; c < node.SubItems.Count && c < Columns.Count; c++)
                {
                    TreeListViewSubItem subItem = node.SubItems[c];
                    if (subItem == null || subItem.Control == null || subItem.Control.IsDisposed ||
                        !subItem.ShowControl || top < HeaderHeight || top >= viewBottom)
                    {
                        continue;
                    }
                    Control editor = subItem.Control;
                    editor.Location = new Point(ColumnLeft(c) + (Columns[c].Width - editor.Width) / 2,
                        top + (RowHeight - editor.Height) / 2);
                    if (editor.Parent != this) Controls.Add(editor);
                    editor.Visible = true;
                    shown.Add(editor);
                }
            }
            foreach (Control editor in m_Hosted)
            {
                if (shown.Contains(editor) || editor.IsDisposed || editor.Parent != this) continue;
                if (editor.ContainsFocus) Focus();   // keep the focus inside the tree
                Controls.Remove(editor);
            }
            m_Hosted.Clear();
            m_Hosted.AddRange(shown);
        }

        private void OnScrolled(object sender, EventArgs e)
        {
            if (m_SuspendCount > 0) return;
            LayoutControls();
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            // Lay out first, so Resize handlers already see the new scroll bar state.
            if (m_SuspendCount == 0 && Columns != null) UpdateLayout();
            base.OnResize(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (m_SuspendCount == 0) UpdateLayout();
        }

        #endregion

        #region Mouse and keyboard

        /// <summary>
        /// Selects the clicked row (raising AfterSelect) and toggles its check box (raising
        /// AfterCheck) before the MouseDown handlers run.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CanFocus) Focus();
            TreeListViewNode node = RowAt(e.Location);
            if (node != null)
            {
                SelectedNode = node;
                Rectangle bounds = GetRowBounds(node);
                if (m_CheckBoxes && e.Button == MouseButtons.Left &&
                    CheckBoxRect(bounds.Y - ScrollY).Contains(e.Location))
                {
                    node.Checked = !node.Checked;
                    ObjectEventHandler handler = AfterCheck;
                    if (handler != null) handler(this, new ObjectEventArgs(node));
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            SetHoverNode(RowAt(e.Location));
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            SetHoverNode(null);
            base.OnMouseLeave(e);
        }

        private void SetHoverNode(TreeListViewNode node)
        {
            if (m_HoverNode == node) return;
            m_HoverNode = node;
            RepaintContent();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (m_VNeeded)
            {
                int max = m_VScroll.Maximum - m_VScroll.LargeChange + 1;
                int y = m_VScroll.Value - e.Delta / 120 * 3 * RowHeight;
                m_VScroll.Value = Math.Max(0, Math.Min(y, max));
            }
            base.OnMouseWheel(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
        }

        /// <summary>Up and Down select the row above or below before the KeyDown handlers run.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Up || e.KeyData == Keys.Down)
            {
                EnsureRows();
                if (m_Rows.Count > 0)
                {
                    int row = m_SelectedNode != null && m_RowOf.ContainsKey(m_SelectedNode) ? m_RowOf[m_SelectedNode] : -1;
                    row = (e.KeyData == Keys.Up) ? Math.Max(0, row - 1) : Math.Min(m_Rows.Count - 1, row + 1);
                    SelectedNode = m_Rows[row];
                    EnsureVisible(m_SelectedNode);
                }
            }
            base.OnKeyDown(e);
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureRows();
            Graphics g = e.Graphics;
            Color treeBack = m_ColorStyle.BackColor.IsEmpty ? BackColor : m_ColorStyle.BackColor;
            g.Clear(treeBack);

            int rowsTop = HeaderHeight;
            g.SetClip(new Rectangle(0, rowsTop, ViewWidth, RowsViewHeight));
            int first = ScrollY / RowHeight;
            int last = Math.Min(m_Rows.Count - 1, (ScrollY + RowsViewHeight) / RowHeight);
            for (int r = first; r <= last; r++)
            {
                PaintRow(g, m_Rows[r], rowsTop + r * RowHeight - ScrollY, treeBack);
            }
            g.ResetClip();
            PaintHeader(g);
            base.OnPaint(e);
        }

        private void PaintHeader(Graphics g)
        {
            using (var back = new SolidBrush(SystemColors.Control))
            using (var border = new Pen(SystemColors.ControlDark))
            using (var text = new SolidBrush(ForeColor))
            {
                g.FillRectangle(back, 0, 0, ClientSize.Width, HeaderHeight);
                for (int c = 0; c < Columns.Count; c++)
                {
                    TreeListViewColumn column = Columns[c];
                    var cell = new Rectangle(ColumnLeft(c), 0, column.Width, HeaderHeight);
                    g.DrawRectangle(border, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
                    using (StringFormat format = MakeFormat(column.FormatStyle.HeaderTextAlign))
                    {
                        g.DrawString(column.HeaderText, Font, text, Rectangle.Inflate(cell, -2, -2), format);
                    }
                }
            }
        }

        private void PaintRow(Graphics g, TreeListViewNode node, int top, Color treeBack)
        {
            bool rowSelected = node == m_SelectedNode;
            bool rowHover = node == m_HoverNode;
            for (int c = 0; c < Columns.Count; c++)
            {
                TreeListViewColumn column = Columns[c];
                var cell = new Rectangle(ColumnLeft(c), top, column.Width, RowHeight);
                if (cell.Width <= 0 || cell.Right < 0 || cell.Left > ViewWidth) continue;
                TreeListViewSubItem subItem = node.SubItems[c];

                Color back, border;
                CellColors(node, subItem, column, rowSelected, rowHover, out back, out border);
                using (var brush = new SolidBrush(back.IsEmpty ? treeBack : back))
                {
                    g.FillRectangle(brush, cell);
                }
                using (var grid = new Pen(Color.FromArgb(215, 215, 215)))
                {
                    g.DrawLine(grid, cell.Right - 1, cell.Top, cell.Right - 1, cell.Bottom - 1);
                    g.DrawLine(grid, cell.Left, cell.Bottom - 1, cell.Right - 1, cell.Bottom - 1);
                }
                if (!border.IsEmpty)
                {
                    using (var pen = new Pen(border))
                    {
                        g.DrawRectangle(pen, cell.X + 1, cell.Y + 1, cell.Width - 3, cell.Height - 3);
                    }
                }

                Rectangle content = Rectangle.Inflate(cell, -3, 0);
                if (c == 0 && m_CheckBoxes)
                {
                    Rectangle box = CheckBoxRect(top);
                    Image image = node.Checked ? m_CheckBoxStyle.CheckedImage : m_CheckBoxStyle.UncheckedImage;
                    if (image != null) g.DrawImage(image, box);
                    else ControlPaint.DrawCheckBox(g, box, node.Checked ? ButtonState.Checked : ButtonState.Normal);
                    content = Rectangle.FromLTRB(box.Right + 3, cell.Top, cell.Right - 3, cell.Bottom);
                }
                if (subItem != null && !(subItem.ShowControl && subItem.Control != null))
                {
                    PaintCellContent(g, subItem, content, column.FormatStyle.ContentAlign);
                }
            }
        }

        /// <summary>
        /// Picks the colours of a cell: the sub-item's own style, then the row's, then the
        /// column's; an empty colour falls through to the next. A selected cell or row that
        /// no style colours gets a light highlight.
        /// </summary>
        private static void CellColors(TreeListViewNode node, TreeListViewSubItem subItem, TreeListViewColumn column,
            bool rowSelected, bool rowHover, out Color back, out Color border)
        {
            back = Color.Empty;
            border = Color.Empty;
            bool selected = rowSelected || (subItem != null && subItem.Selected);
            if (subItem != null && !subItem.StyleFromParent)
            {
                Take(subItem.Selected ? subItem.SelectedStyle : rowHover ? subItem.HoverStyle : subItem.NormalStyle,
                    ref back, ref border);
            }
            if (!node.StyleFromParent)
            {
                Take(selected ? node.SelectedStyle : rowHover ? node.HoverStyle : node.NormalStyle, ref back, ref border);
            }
            if (back.IsEmpty && !column.StyleFromParent)
            {
                ListColumnColorStyle style = selected ? column.SelectedStyle : rowHover ? column.HoverStyle : column.NormalStyle;
                if (style != null) back = style.BackColor;
            }
            if (back.IsEmpty && selected) back = Color.FromArgb(204, 228, 247);
        }

        private static void Take(ListItemColorStyle style, ref Color back, ref Color border)
        {
            if (style == null) return;
            if (back.IsEmpty) back = style.BackColor;
            if (border.IsEmpty) border = style.BorderColor;
        }

        /// <summary>Draws the sub-item's image (if any) followed by its text, aligned as the column says.</summary>
        private void PaintCellContent(Graphics g, TreeListViewSubItem subItem, Rectangle area, HorizontalAlignment align)
        {
            string text = subItem.Text ?? "";
            Image image = null;
            if (m_ImageList != null && subItem.ImageIndex >= 0 && subItem.ImageIndex < m_ImageList.Images.Count)
            {
                image = m_ImageList.Images[subItem.ImageIndex];
            }
            if (image != null)
            {
                int width = image.Width + (text.Length > 0 ? 3 + (int)g.MeasureString(text, Font).Width : 0);
                int x = align == HorizontalAlignment.Left ? area.X
                    : align == HorizontalAlignment.Right ? area.Right - width
                    : area.X + (area.Width - width) / 2;
                g.DrawImage(image, x, area.Y + (area.Height - image.Height) / 2, image.Width, image.Height);
                area = Rectangle.FromLTRB(x + image.Width + 3, area.Top, area.Right, area.Bottom);
                align = HorizontalAlignment.Left;
            }
            if (text.Length == 0 || area.Width <= 0) return;
            ContentAlignment alignment = align == HorizontalAlignment.Left ? ContentAlignment.MiddleLeft
                : align == HorizontalAlignment.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
            using (StringFormat format = MakeFormat(alignment))
            using (var brush = new SolidBrush(ForeColor))
            {
                g.DrawString(text, Font, brush, area, format);
            }
        }

        private static StringFormat MakeFormat(ContentAlignment alignment)
        {
            var format = new StringFormat();
            int a = (int)alignment;
            // ContentAlignment: Top* = 0x001..0x004, Middle* = 0x010..0x040, Bottom* = 0x100..0x400.
            format.LineAlignment = a < 0x010 ? StringAlignment.Near : a < 0x100 ? StringAlignment.Center : StringAlignment.Far;
            int column = (a & 0x111) != 0 ? 0 : (a & 0x222) != 0 ? 1 : 2;
            format.Alignment = column == 0 ? StringAlignment.Near : column == 1 ? StringAlignment.Center : StringAlignment.Far;
            format.Trimming = StringTrimming.None;
            format.FormatFlags = StringFormatFlags.NoWrap;   // lines break only at "\n"
            return format;
        }

        #endregion

        /// <summary>Designer panel; its settings are stored only.</summary>
        private class ContentPanelControl : Control
        {
            public ContentPanelControl() { SetStyle(ControlStyles.SupportsTransparentBackColor, true); }
        }
    }
}
