/*
 * Keeps an editable, ordered list of up to MaxNumPaths channel-model paths in a tree list view,
 * one EvdariaChModNode per row, and moves their parameters in and out as an ArrayList of
 * TChModPathParams. Every change to the rows goes through AddPath, RemovePath, the swap code in
 * the move methods or SortPaths. Each of these then renumbers the rows and re-applies even/odd
 * striping from the first position whose row changed. RF frequency and sample rate are held here
 * and copied into each row. Any row edit or structural change raises ChModParamsChanged with this
 * control as sender.
 */
using LidorSystems.IntegralUI.Lists;
using LidorSystems.IntegralUI.Lists.Style;
using LidorSystems.IntegralUI.Style;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using T2Config;
using TsUtils;

namespace T2Controls
{
    /// <summary>
    /// List control holding at most MaxNumPaths channel-model paths, one EvdariaChModNode per row;
    /// row order is path order and drives numbering and striping.
    /// </summary>
    public class ChModParams : T2Controls.EvdariaBaseTlvControl
    {
        // Events
        public event EventHandler ChModParamsChanged;

        // Private Data
        private EvdariaConfigNode m_ContextMenuChModNode = null;

        // Constant Data
        private static int MaxNumPaths = 32;

        /// <summary>
        /// Row the context menu was last opened on, or null if it was opened off any path row; the
        /// Insert and Remove menu handlers read it instead of the current selection.
        /// </summary>
        private EvdariaConfigNode ContextMenuChModNode
        {
            get { return m_ContextMenuChModNode; }
            set { m_ContextMenuChModNode = value; }
        }

        /// <summary>
        /// The delegate is copied to a local first, so the null check and the call use the same
        /// handler list.
        /// </summary>
        protected void RaiseChModParamsChanged(object sender, EventArgs e)
        {
            EventHandler handler = ChModParamsChanged;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Sets defaults, builds the columns and the row style, then clears EnableControls so
        /// DetermineControlsToEnable notifies nobody until a handler is assigned.
        /// </summary>
        protected override void UserInit()
        {
            // User controls must call base class implementation

            base.UserInit();

            // Written to the fields, not the properties, so nothing is pushed to rows here; rows
            // added later copy RfFreq and SampRate in AddPath.
            m_RfFreq = 1000;
            m_SampRate = 1000;
            m_Bandwidth = 1000;

            //////////////////////////////////////////////////////////////////////
            // Fairly complex methods of adding new columns to this list
            //
            // Using type TreeListViewColumn allows the user to specify the heading
            // text.  However, there is no way to specify the type of Control to
            // use to edit the column from here, since the ListColumnContentEdit
            // object is already instantiated in the ListColumn constructor.  This
            // means that if we want to use a column other than simple text editing,
            // we must create it in designer code.  We may then set the properties of
            // this column here

            // Configure the Column Styles
            // Width and ContentType must be set explicitly, since Designer
            // doesn't know how to handle the derived column types for these
            // properties
            for (int n = 0; n < 8; n++)
            {
                // Each of the eight columns gets its own format and color style objects; one color
                // style is shared by the normal, selected and hover states, so all three show the
                // control background.
                TreeListViewColumn col = new TreeListViewColumn();
                col.StyleFromParent = false;
                col.FooterText = "";
                ListColumnFormatStyle cs = new ListColumnFormatStyle();
                cs.HeaderTextAlign = ContentAlignment.MiddleCenter;
                cs.ContentAlign = HorizontalAlignment.Center;
                col.FormatStyle = cs;
                ListColumnColorStyle style = new ListColumnColorStyle();
                style.BackColor = T2Controls.EvdariaBaseTlvControl.BackGroundColor;
                col.NormalStyle = style;
                col.SelectedStyle = style;
                col.HoverStyle = style;
                treeListView1.Columns.Add(col);
            }

            // Headings, widths and content types are set per column after creation; every column
            // below has a fixed width and no visible edit control.
            TreeListViewColumn col0;
            col0 = treeListView1.Columns[0];
            col0.ContentType = ColumnContentType.Integer;
            col0.ContentControlVisibility = ContentControlVisibility.NoVisible;
            col0.FormatStyle.ContentAlign = HorizontalAlignment.Center;
            col0.HeaderText = "#";
            col0.Width = 35;
            col0.FixedWidth = true;


            TreeListViewColumn col1;
            col1 = treeListView1.Columns[1];
            col1.ContentType = ColumnContentType.Text;
            col1.ContentControlVisibility = ContentControlVisibility.NoVisible;
            col1.FormatStyle.ContentAlign = HorizontalAlignment.Center;
            col1.HeaderText = "Type";
            col1.Width = 200;
            col1.FixedWidth = true;

            TreeListViewColumn col2;
            col2 = treeListView1.Columns[2];
            col2.ContentType = ColumnContentType.Text;
            col2.ContentControlVisibility = ContentControlVisibility.NoVisible;
            col2.FormatStyle.ContentAlign = HorizontalAlignment.Center;
            col2.HeaderText = "Atten (dB)";
            col2.Width = 80;
            col2.FixedWidth = true;

            TreeListViewColumn col3;
            col3 = treeListView1.Columns[3];
            col3.ContentType = ColumnContentType.Text;
            col3.ContentControlVisibility = ContentControlVisibility.NoVisible;
            col3.FormatStyle.ContentAlign = HorizontalAlignment.Center;
            col3.HeaderText = "Delay (us)";
            col3.Width = 80;
            col3.FixedWidth = true;

            TreeListViewColumn col4;
            col4 = treeListView1.Columns[4];
            col4.ContentType = ColumnContentType.Text;
            col4.ContentControlVisibility = ContentControlVisibility.NoVisible;
            col4.FormatStyle.ContentAlign = HorizontalAlignment.Center;
            col4.HeaderText = "Phase (deg)";
            col4.Width = 80;
            col4.FixedWidth = true;

            TreeListViewColumn col5;
            col5 = treeListView1.Columns[5];
            col5.ContentType = ColumnContentType.Text;
            col5.ContentControlVisibility = ContentControlVisibility.NoVisible;
            col5.FormatStyle.ContentAlign = HorizontalAlignment.Center;
            col5.HeaderText = "Speed (km/h)";
            col5.Width = 80;
            col5.FixedWidth = true;

            TreeListViewColumn col6;
            col6 = treeListView1.Columns[6];
            col6.ContentType = ColumnContentType.Integer;
            col6.ContentControlVisibility = ContentControlVisibility.NoVisible;
            col6.FormatStyle.ContentAlign = HorizontalAlignment.Center;
            col6.HeaderText = "Doppler (Hz)";
            col6.Width = 80;
            col6.FixedWidth = true;


            InitColors();

            // The list-wide item style uses a solid fill in the same background color as the
            // columns.
            ListItemColorStyle nodeStyle;
            nodeStyle = new ListItemColorStyle();
            nodeStyle.BackColor = T2Controls.EvdariaBaseTlvControl.BackGroundColor;
            nodeStyle.FillStyle = FillStyle.Solid;
            treeListView1.ColorStyle = nodeStyle;
            UpdateColumnWidth();
            EnableControls = null;
        }

        /// <summary>
        /// Counts rows, which is the number of paths, since every row is a path node.
        /// </summary>
        public int GetNumPaths()
        {
            return treeListView1.Nodes.Count;
        }

        /// <summary>
        /// Throws if idx is out of range; the cast assumes every row is an EvdariaChModNode.
        /// </summary>
        public EvdariaChModNode GetChModPath(int idx)
        {
            return (EvdariaChModNode)treeListView1.Nodes[idx];
        }

        /// <summary>
        /// Builds one parameter object per row in row order, so index i of the result matches path
        /// number order and can be handed back to SetChModParams.
        /// </summary>
        public ArrayList GetChModParams()
        {
            ArrayList cmPaths = new ArrayList(treeListView1.Nodes.Count);
            for (int i = 0; i < treeListView1.Nodes.Count; i++)
            {
                EvdariaChModNode path = (EvdariaChModNode)treeListView1.Nodes[i];
                cmPaths.Add(path.GetChModPathParams());
            }

            return cmPaths;
        }

        public void SetChModParams(ArrayList cmPaths)
        {
            // The limit is checked before anything changes, so an oversized list throws and leaves
            // the current rows untouched.
            if (cmPaths.Count > MaxNumPaths)
                throw new ApplicationException("Config contains too paths");

            treeListView1.SuspendUpdate();

            //Remove the existing paths
            while (treeListView1.Nodes.Count > 0)
            {
                // Rows are always taken from the front until none remain, and each is disposed
                // once it is out of the collection.
                TreeListViewNode node = treeListView1.Nodes[0];
                treeListView1.Nodes.RemoveAt(0);
                if (node != null)
                    node.Dispose();
            }

            //Add new paths
            for (int i = 0; i < cmPaths.Count; i++)
            {
                // suspend is false because updates are already suspended here; each AddPath still
                // copies RfFreq and SampRate into the new row and restyles only the last row.
                EvdariaChModNode node = this.AddPath(-1, false);
                // Each entry must be a TChModPathParams, or the cast throws partway through with
                // some rows already added.
                node.SetChModPathParams(((T2Config.TChModPathParams)cmPaths[i]));
            }

            // Notify app that the parameter values shanged.
            RaiseChModParamsChanged(this, EventArgs.Empty);

            // Need explicit update here, since turning off suspend would
            // trigger painting of each event individually.
            UpdateColors(-1);
            // Renumbering and the full restyle are done once here after all rows exist, then
            // painting resumes.
            UpdatePathNums();
            treeListView1.ResumeUpdate();
        }

        long m_RfFreq;

        /// <summary>
        /// The setter stores the value and copies it into every existing row; AddPath copies it
        /// into new rows, so all rows carry the same frequency.
        /// </summary>
        public long RfFreq
        {
            get
            {
                return m_RfFreq;
            }
            set
            {
                m_RfFreq = value;
                SetRfFreq(value);
            }
        }

        int m_SampRate;

        /// <summary>
        /// Same scheme as RfFreq: stored, then copied into every existing row and into each row
        /// added later.
        /// </summary>
        public int SampRate
        {
            get
            {
                return m_SampRate;
            }
            set
            {
                m_SampRate = value;
                SetSampRate(value);
            }
        }
        int m_Bandwidth;

        /// <summary>
        /// Only stored; the code here does not pass it to any row.
        /// </summary>
        public int Bandwidth
        {
            get
            {
                return m_Bandwidth;
            }
            set
            {
                m_Bandwidth = value;
            }
        }

        private void SetRfFreq(long rf)
        {
            for (int i = 0; i < treeListView1.Nodes.Count; i++)
            {
                EvdariaChModNode chModPath = (EvdariaChModNode)treeListView1.Nodes[i];
                chModPath.SwmRfFreq = rf;
            }
        }

        private void SetSampRate(int rate)
        {
            for (int i = 0; i < treeListView1.Nodes.Count; i++)
            {
                EvdariaChModNode chModPath = (EvdariaChModNode)treeListView1.Nodes[i];
                chModPath.SwmSampRate = rate;
            }
        }

        /// <summary>
        /// Asks each row to refresh its number; called after every add, removal, swap and sort,
        /// because a row's number follows its position.
        /// </summary>
        private void UpdatePathNums()
        {
            for (int i = 0; i < treeListView1.Nodes.Count; i++)
            {
                EvdariaChModNode chModPath = (EvdariaChModNode)treeListView1.Nodes[i];
                chModPath.UpdatePathNum();
            }
        }

        /// <summary>
        /// Two passes: first the smallest and largest DelayUs over all rows, then both values go to
        /// every row. With delays 0, 3.5 and 1.2 every row receives 0 and 3.5. With no rows neither
        /// loop runs, so the infinities reach no row.
        /// </summary>
        private void UpdateDelayLimits()
        {
            double minDelay = double.PositiveInfinity;
            double maxDelay = double.NegativeInfinity;

            for (int i = 0; i < treeListView1.Nodes.Count; i++)
            {
                EvdariaChModNode chModPath = (EvdariaChModNode)treeListView1.Nodes[i];
                minDelay = Math.Min(minDelay, chModPath.DelayUs);
                maxDelay = Math.Max(maxDelay, chModPath.DelayUs);
            }

            for (int i = 0; i < treeListView1.Nodes.Count; i++)
            {
                EvdariaChModNode chModPath = (EvdariaChModNode)treeListView1.Nodes[i];
                chModPath.SetMinMaxPathDelays(minDelay, maxDelay);
            }

        }

        /// <summary>
        /// Restyles rows from idx to the end, even positions with the Even styles and odd with the
        /// Odd styles. A negative idx means only the last row, e.g. with 5 rows idx becomes 4 and
        /// one row gets Even styles; with 0 rows idx becomes 0 and nothing runs.
        /// </summary>
        public void UpdateColors(int idx)
        {
            if (idx < 0)
            {
                idx = treeListView1.Nodes.Count - 1;
                idx = (idx >= 0) ? idx : 0;
            }
            for (; idx < treeListView1.Nodes.Count; idx++)
            {
                EvdariaChModNode path = (EvdariaChModNode)treeListView1.Nodes[idx];
                if ((idx % 2) == 0)
                    path.SetColorStyles(EvenNormalStyle, EvenHoverStyle, EvenSelectedStyle, EvenFocusedStyle);
                else
                    path.SetColorStyles(OddNormalStyle, OddHoverStyle, OddSelectedStyle, OddFocusedStyle);
            } //for

        }

        /// <summary>
        /// Adds a new path row, appending when idx is negative or inserting before row idx
        /// otherwise. suspend brackets the change with SuspendUpdate/ResumeUpdate; SetChModParams
        /// passes false because it has already suspended.
        /// </summary>
        public EvdariaChModNode AddPath(int idx, bool suspend)
        {
            // Throws before suspending, so a full list never leaves updates suspended.
            if (treeListView1.Nodes.Count >= MaxNumPaths)
                throw new ApplicationException("Maximum number of paths reached");

            if (suspend)
                treeListView1.SuspendUpdate();

            EvdariaChModNode chModPath = new EvdariaChModNode();
            chModPath.SwmRfFreq = RfFreq;
            chModPath.SwmSampRate = SampRate;
            // The first row gets 1 dB attenuation and every later row gets 20 dB.
            if (treeListView1.Nodes.Count > 0)
                chModPath.AttenDb = 20;
            else
                chModPath.AttenDb = 1;


            if (idx < 0)
            {
                treeListView1.Nodes.Add(chModPath);
            }
            else
            {
                treeListView1.Nodes.Insert(idx, chModPath);
            }

            // Rows after an insert shift down one and change parity, so striping restarts at idx;
            // e.g. inserting at 2 among 5 rows restyles rows 2 to 5. For an append idx is -1, so
            // only the new last row is styled.
            UpdateColors(idx);
            UpdatePathNums();
            // The handler is attached after the row is in the list, so any edit of its values
            // later refreshes delay limits and re-raises the change event.
            chModPath.ChModParamsChanged += new EventHandler(OnChModParamChanged);

            if (suspend)
                treeListView1.ResumeUpdate();
            return chModPath;
        }

        public EvdariaChModNode AddPath(int idx)
        {
            return AddPath(idx, true);
        }

        /// <summary>
        /// Removes one path row and disposes it, then restripes, renumbers, recomputes delay limits
        /// and moves the selection to a neighbour.
        /// </summary>
        public void RemovePath(EvdariaConfigNode path)
        {
            // The selection target is taken before removal: the following row, or the previous one
            // when the removed row is last.
            TreeListViewNode nextNode = path.NextNode;
            if (nextNode == null)
                nextNode = path.PrevNode;

            treeListView1.SuspendUpdate();

            int idx;
            idx = treeListView1.Nodes.IndexOf(path);
            treeListView1.Nodes.RemoveAt(idx);
            // Rows after idx moved up one and changed parity, so restyling starts there; when the
            // last row was removed idx equals the count and nothing is restyled.
            UpdateColors(idx);
            UpdatePathNums();
            // Minimum and maximum delay are recomputed from the remaining rows, since the removed
            // row may have held either.
            UpdateDelayLimits();

            treeListView1.ResumeUpdate();
            treeListView1.SelectedNode = nextNode; //Force refresh of selected list item
            if (treeListView1.SelectedNode != null)
                treeListView1.SelectedNode.EnsureVisible();
            // Disposed last, once the row is out of the collection and the selection has moved.
            if (path != null)
                path.Dispose();
        }

        /// <summary>
        /// Rebuilds the menu each time it opens: Insert path only while below the limit, Remove all
        /// paths always, and Remove Path only when opened on a path row.
        /// </summary>
        protected override void CreateContextMenu(ContextMenuStrip contextMenuStrip, EvdariaConfigNode node)
        {
            ContextMenuChModNode = null;
            contextMenuStrip.Items.Clear();

            // Allow a new path to be added at the head of the list.
            if (treeListView1.Nodes.Count < MaxNumPaths)
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = "Insert path";
                item.Click += new EventHandler(OnInsertPathClick);
                contextMenuStrip.Items.Add(item);
            }

            ToolStripMenuItem removeAll = new ToolStripMenuItem();
            removeAll.Text = "Remove all paths";
            removeAll.Click += new EventHandler(OnClearPathsClick);
            contextMenuStrip.Items.Add(removeAll);

            // The test is on the exact type, so a node of any other type, derived ones included,
            // gets no Remove Path item and leaves ContextMenuChModNode null.
            if ((node != null) && (node.GetType() == typeof(EvdariaChModNode)))
            {
                ContextMenuChModNode = node;
                ToolStripMenuItem rp = new ToolStripMenuItem();
                rp.Text = "Remove Path";
                rp.Click += new EventHandler(OnRemovePathClick);
                contextMenuStrip.Items.Add(rp);
            }

        }

        /// <summary>
        /// Insert adds a path and Delete removes the given path, each followed by the change event.
        /// Both keys return true even when nothing changed, for example a full list or no path row;
        /// any other key returns false.
        /// </summary>
        protected override bool HandleKeyDown(EvdariaConfigNode node, Keys key)
        {
            int idx;

            if (key == Keys.Insert)
            {
                // With no row given the new path is appended at the end.
                if (node == null && (treeListView1.Nodes.Count < MaxNumPaths))
                {
                    EvdariaConfigNode item = AddPath(-1);
                    treeListView1.OpenSubItem(item.SubItems[0], false);
                    RaiseChModParamsChanged(this, EventArgs.Empty);
                }
                else if (node != null && node.GetType() == typeof(EvdariaChModNode) && (treeListView1.Nodes.Count < MaxNumPaths))
                {
                    // The new path is inserted at the current row's index, so it comes before that
                    // row, which moves down one.
                    idx = treeListView1.Nodes.IndexOf(node);
                    EvdariaConfigNode item = AddPath(idx);
                    treeListView1.OpenSubItem(item.SubItems[0], false);
                    RaiseChModParamsChanged(this, EventArgs.Empty);
                }
                return true;
            }
            else if (key == Keys.Delete)
            {
                if ((node != null) && (node.GetType() == typeof(EvdariaChModNode)))
                {
                    RemovePath((EvdariaChModNode)node);
                    RaiseChModParamsChanged(this, EventArgs.Empty);
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// A value edit in any row can change the delay range, so the limits are recomputed before
        /// the event is raised again with this control as sender.
        /// </summary>
        private void OnChModParamChanged(object sender, EventArgs e)
        {
            UpdateDelayLimits();
            RaiseChModParamsChanged(this, e);
        }

        /// <summary>
        /// An index of -1, as for a node not in the list, makes AddPath append instead of insert.
        /// </summary>
        private void OnInsertPathClick(object sender, System.EventArgs e)
        {
            int idx = treeListView1.Nodes.IndexOf(ContextMenuChModNode);
            EvdariaConfigNode item = AddPath(idx);
            treeListView1.OpenSubItem(item.SubItems[0], false);
            RaiseChModParamsChanged(this, EventArgs.Empty);
        }

        // Removes the path the context menu was opened on, rather than
        // the path that is currently highlighted in the TreeListView.
        private void OnRemovePathClick(object sender, System.EventArgs e)
        {
            RemovePath(ContextMenuChModNode);
            RaiseChModParamsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Asks first, with No as the default button; only a Yes answer removes and disposes every
        /// row and raises the change event.
        /// </summary>
        private void OnClearPathsClick(object sender, System.EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("Are you sure you want to remove all items?",
                "Confirm Remove", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                treeListView1.SuspendUpdate();
                while (treeListView1.Nodes.Count > 0)
                {
                    TreeListViewNode node = treeListView1.Nodes[0];
                    treeListView1.Nodes.RemoveAt(0);
                    if (node != null)
                        node.Dispose();
                }
                RaiseChModParamsChanged(this, EventArgs.Empty);

                treeListView1.ResumeUpdate();
            }
        }


        // Methods called from the button bar
        public void AddItem()
        {
            // Button-bar insert works from the current selection, not from a context-menu row.
            InsertItem(treeListView1.SelectedNode as EvdariaConfigNode);
        }


        private void RemoveItem(EvdariaConfigNode node)
        {
            if ((node != null) && (node.GetType() == typeof(EvdariaChModNode)))
            {
                RemovePath((EvdariaChModNode)node);
                RaiseChModParamsChanged(this, EventArgs.Empty);
            }
            DetermineControlsToEnable();
        }

        /// <summary>
        /// Removes the selected row if it is a path; any other selection only refreshes the enabled
        /// state of the buttons.
        /// </summary>
        public void RemoveItem()
        {
            RemoveItem(treeListView1.SelectedNode as EvdariaConfigNode);
        }

        /// <summary>
        /// Swaps the row with the one above it and keeps it selected; the first row, or a node not
        /// in the list (IndexOf -1), moves nothing.
        /// </summary>
        private void MoveUpItem(EvdariaConfigNode node)
        {
            int idx = treeListView1.Nodes.IndexOf(node);
            if (idx >= 1)
            {
                treeListView1.SuspendUpdate();
                //Swap the nodes
                EvdariaConfigNode node1, node2;
                node1 = (EvdariaConfigNode)treeListView1.Nodes[idx];
                node2 = (EvdariaConfigNode)treeListView1.Nodes[idx - 1];
                bool n1check = node1.Checked;
                bool n2check = node2.Checked;
                // Styles are set for the positions the rows will take: with idx 3, node1 moves to
                // 2 and gets Even styles, node2 moves to 3 and gets Odd styles.
                if ((idx % 2) == 0)
                {
                    node2.SetColorStyles(EvenNormalStyle, EvenHoverStyle, EvenSelectedStyle, EvenFocusedStyle);
                    node1.SetColorStyles(OddNormalStyle, OddHoverStyle, OddSelectedStyle, OddFocusedStyle);
                }
                else
                {
                    node1.SetColorStyles(EvenNormalStyle, EvenHoverStyle, EvenSelectedStyle, EvenFocusedStyle);
                    node2.SetColorStyles(OddNormalStyle, OddHoverStyle, OddSelectedStyle, OddFocusedStyle);
                }
                // The higher index is removed first so idx - 1 still points at node2; reinserting
                // node1 then node2 leaves them swapped.
                treeListView1.Nodes.RemoveAt(idx);
                treeListView1.Nodes.RemoveAt(idx - 1);
                treeListView1.Nodes.Insert(idx - 1, node1);
                treeListView1.Nodes.Insert(idx, node2);

                // Each row's check state is read before the remove and insert and written back
                // afterwards, so the swap keeps it with its row.
                node1.Checked = n1check;
                node2.Checked = n2check;
                UpdatePathNums();

                treeListView1.Focus();
                treeListView1.ResumeUpdate();
                // The moved row, now at idx - 1, is selected again and scrolled into view.
                treeListView1.SelectedNode = node; //Force refresh of selected list item
                if (treeListView1.SelectedNode != null)
                    treeListView1.SelectedNode.EnsureVisible();
            }
        }

        public void MoveUpItem()
        {
            MoveUpItem(treeListView1.SelectedNode as EvdariaConfigNode);
        }

        /// <summary>
        /// Swaps the row with the one below it; the last row moves nothing.
        /// </summary>
        private void MoveDownItem(EvdariaConfigNode node)
        {
            int idx = treeListView1.Nodes.IndexOf(node);
            // A node not in the list (IndexOf -1) moves nothing.
            if (idx >= 0 && idx < (treeListView1.Nodes.Count - 1))
            {
                treeListView1.SuspendUpdate();
                //Swap the nodes
                EvdariaConfigNode node1, node2;
                node1 = (EvdariaConfigNode)treeListView1.Nodes[idx + 1];
                node2 = (EvdariaConfigNode)treeListView1.Nodes[idx];
                bool n1check = node1.Checked;
                bool n2check = node2.Checked;
                // With idx 2, node1 (the row below) moves to 2 and gets Even styles, and node2
                // moves to 3 and gets Odd styles.
                if ((idx % 2) == 0)
                {
                    node1.SetColorStyles(EvenNormalStyle, EvenHoverStyle, EvenSelectedStyle, EvenFocusedStyle);
                    node2.SetColorStyles(OddNormalStyle, OddHoverStyle, OddSelectedStyle, OddFocusedStyle);
                }
                else
                {
                    node2.SetColorStyles(EvenNormalStyle, EvenHoverStyle, EvenSelectedStyle, EvenFocusedStyle);
                    node1.SetColorStyles(OddNormalStyle, OddHoverStyle, OddSelectedStyle, OddFocusedStyle);
                }
                // As in MoveUpItem, the higher index goes first so idx stays valid for the second
                // removal.
                treeListView1.Nodes.RemoveAt(idx + 1);
                treeListView1.Nodes.RemoveAt(idx);
                treeListView1.Nodes.Insert(idx, node1);
                treeListView1.Nodes.Insert(idx + 1, node2);

                node1.Checked = n1check;
                node2.Checked = n2check;
                UpdatePathNums();

                treeListView1.Focus();
                treeListView1.ResumeUpdate();
                treeListView1.SelectedNode = node; //Force refresh of selected list item
                if (treeListView1.SelectedNode != null)
                    treeListView1.SelectedNode.EnsureVisible();
            }
        }

        public void MoveDownItem()
        {
            MoveDownItem(treeListView1.SelectedNode as EvdariaConfigNode);
        }

        /// <summary>
        /// Sorts all rows; the selected row is only passed on so it can be selected again
        /// afterwards.
        /// </summary>
        public void SortItems()
        {
            SortPaths(treeListView1.SelectedNode as EvdariaConfigNode);
        }

        /// <summary>
        /// Both branches report true for the first and last flags. Only a path row turns on the
        /// path-item flag, with move up when a row exists above it and move down when one exists
        /// below it.
        /// </summary>
        protected override void DetermineControlsToEnable()
        {
            EvdariaConfigNode node = treeListView1.SelectedNode as EvdariaConfigNode;
            bool bCanMoveDown, bCanMoveUp, bOnChModParamsItem;

            if ((node != null) && (node.GetType() == typeof(EvdariaChModNode)))
            {
                bOnChModParamsItem = true;
                bCanMoveDown = (node.NextNode != null);
                bCanMoveUp = (node.PrevNode != null);
                if (EnableControls != null)
                    EnableControls(true,
                        bOnChModParamsItem,
                        bCanMoveUp,
                        bCanMoveDown,
                        true);
            }
            else
            {
                bCanMoveDown = false;
                bCanMoveUp = false;
                bOnChModParamsItem = false;
                if (EnableControls != null)
                    EnableControls(true,
                        bOnChModParamsItem,
                        bCanMoveUp,
                        bCanMoveDown,
                        true);
            }
        }

        /// <summary>
        /// Inserts before a selected path row, or appends when nothing or a non-path row is
        /// selected, then refreshes the enabled buttons.
        /// </summary>
        private void InsertItem(EvdariaConfigNode node)
        {
            // A full list takes no new path, as with the Insert key.
            if (treeListView1.Nodes.Count >= MaxNumPaths)
                return;
            if ((node != null) && (node.GetType() == typeof(EvdariaChModNode)))
            {
                int idx = treeListView1.Nodes.IndexOf(node);
                EvdariaConfigNode item = AddPath(idx);
                treeListView1.OpenSubItem(item.SubItems[0], false);
                RaiseChModParamsChanged(this, EventArgs.Empty);
            }
            else
            {
                EvdariaConfigNode item = AddPath(-1);
                RaiseChModParamsChanged(this, EventArgs.Empty);
                treeListView1.OpenSubItem(item.SubItems[0], false);
            }
            DetermineControlsToEnable();
        }

        /// <summary>
        /// Bubble sort on CompareTo: pass j compares neighbours 1..j and swaps when the left row
        /// compares greater, so the largest remaining row ends at j. Equal rows are never swapped,
        /// so they keep their order.
        /// </summary>
        private void SortPaths(EvdariaConfigNode node)
        {
            treeListView1.SuspendUpdate();

            // With 4 rows the passes run j = 3, 2, 1, 0; the last pass compares nothing.
            for (int j = treeListView1.Nodes.Count - 1; j >= 0; j--)
            {
                for (int i = 1; i <= j; i++)
                {
                    EvdariaConfigNode node1, node2;
                    node1 = (EvdariaConfigNode)treeListView1.Nodes[i];
                    node2 = (EvdariaConfigNode)treeListView1.Nodes[i - 1];
                    bool n1check = node1.Checked;
                    bool n2check = node2.Checked;
                    // Swapped with the same remove-higher-first sequence as the move methods,
                    // keeping each row's check state.
                    if (node2.CompareTo(node1) > 0)
                    {
                        treeListView1.Nodes.RemoveAt(i);
                        treeListView1.Nodes.RemoveAt(i - 1);
                        treeListView1.Nodes.Insert(i - 1, node1);
                        treeListView1.Nodes.Insert(i, node2);
                        node1.Checked = n1check;
                        node2.Checked = n2check;
                    }
                } //for i
            } //for j

            // Rows are renumbered and recoloured after sorting.
            UpdatePathNums();
            // Starting at 0 restyles every row, since any of them may have changed position.
            UpdateColors(0);
            treeListView1.Focus();
            treeListView1.ResumeUpdate();
            treeListView1.SelectedNode = node; //Force refresh of selected list item
            if (treeListView1.SelectedNode != null)
                treeListView1.SelectedNode.EnsureVisible();
        }

    }
}
