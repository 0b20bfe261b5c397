/*
 * Shows a list of PLP configurations as rows of a tree-list grid with 24 configured columns. Users
 * can add, insert, remove, reorder and sort the rows through the context menu, the Insert and
 * Delete keys and the public item commands. Configuration comes in through SetPlpConfig, which
 * rebuilds every row from an ArrayList of TT2PlpParams, and goes out through GetPlpConfig, which
 * collects each row's parameters in display order. Rows added here are EvdariaPlpNode objects that
 * share one PlpIdAdmin, and each new row is given the stored T2 version and profile so it matches
 * the rows already present. Adding, inserting, removing and reloading rows raise PlpParamsChanged,
 * and node edits are forwarded through the same event; moving and sorting rows do not raise it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using System.Runtime.InteropServices;

using LidorSystems.IntegralUI.Lists;
using LidorSystems.IntegralUI.Style;
using LidorSystems.IntegralUI.Lists.Style;

using T2Config;

namespace T2Controls
{
    /// <summary>
    /// Grid control for the PLP list. Rows are added only through AddPlp, which enforces the limit
    /// of MaxNumPlps rows.
    /// </summary>
    public class PlpParams : EvdariaBaseTlvControl
    {
        /// <summary>
        /// Raised with this control as sender when rows are added, inserted, removed or reloaded,
        /// and when a row reports its own PlpParamsChanged.
        /// </summary>
        public event System.EventHandler PlpParamsChanged;
        /// <summary>
        /// Upper bound on the row count. AddPlp throws at 255 rows, SetPlpConfig rejects lists
        /// longer than 255, and the menu, the Insert key and InsertItem stop adding rows once the
        /// count reaches it.
        /// </summary>
        private static int MaxNumPlps = 255;

        /// <summary>
        /// Raises the PlpParamsChanged event.
        /// </summary>
        protected void RaisePlpParamsChanged(System.EventArgs e)
        {
            // The delegate is copied to a local first, so an unsubscription between the null check
            // and the call cannot leave a null delegate to invoke.
            System.EventHandler handler = PlpParamsChanged;
            if (handler != null)
                handler(this, e);
        }
        /// <summary>
        /// Overload for callers with no event data; it passes EventArgs.Empty.
        /// </summary>
        protected void RaisePlpParamsChanged()
        {
            RaisePlpParamsChanged(System.EventArgs.Empty);
        }

        #region protected virtual

        /// <summary>
        /// UserInit
        /// </summary>
        protected override void UserInit()
        {
            // The base initialization runs before any columns are built here.
            base.UserInit();

            // Twenty-five columns are created with centered content, an empty footer and one color
            // style. Only indices 0 to 23 get headers and widths below, so the last column keeps
            // just these shared settings.
            for (uint i = 0; i < 25; i++)
            {
                var c = new LidorSystems.IntegralUI.Lists.TreeListViewColumn();
                c.StyleFromParent = false;
                c.FooterText = "";
                c.FormatStyle = new LidorSystems.IntegralUI.Lists.Style.ListColumnFormatStyle();
                c.FormatStyle.HeaderTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                c.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
                // One style object is assigned to the normal, selected and hover states, so a
                // column looks the same in all three.
                var colstyle = new LidorSystems.IntegralUI.Lists.Style.ListColumnColorStyle();
                colstyle.BackColor = BackGroundColor;
                c.NormalStyle = colstyle;
                c.SelectedStyle = colstyle;
                c.HoverStyle = colstyle;
                treeListView1.Columns.Add(c);
            }

            //
            // Create columns
            //
            var c0 = treeListView1.Columns[0];
            // Value columns use combo-box content. The check-box columns (Mute, HEM, NPD, Rot,
            // both in-band flags, Other PLPs, FF) use ContentType CheckBox with visibility None,
            // and Source is plain text.
            c0.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c0.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c0.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c0.HeaderText = "ID";
            c0.Width = 39;
            c0.FixedWidth = true;
            
            var c1 = treeListView1.Columns[1];
            c1.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c1.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c1.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c1.HeaderText = "Group";
            c1.Width = 39;
            c1.FixedWidth = true;

            var c2 = treeListView1.Columns[2];
            c2.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c2.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c2.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c2.HeaderText = "Type";
            c2.Width = 71;
            c2.FixedWidth = true;

            var c3 = treeListView1.Columns[3];
            c3.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.CheckBox;
            c3.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.None;
            c3.HeaderText = "Mute";
            c3.Width = 32;
            c3.FixedWidth = true;

            var c4 = treeListView1.Columns[4];
            c4.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c4.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c4.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c4.HeaderText = "Mod";
            c4.Width = 74;
            c4.FixedWidth = true;

            var c5 = treeListView1.Columns[5];
            c5.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c5.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c5.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c5.HeaderText = "Cod";
            c5.Width = 49;
            c5.FixedWidth = true;

            var c6 = treeListView1.Columns[6];
            c6.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c6.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c6.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c6.HeaderText = "FEC";
            c6.Width = 49;
            c6.FixedWidth = true;

            var c7 = treeListView1.Columns[7];
            c7.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.CheckBox;
            c7.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.None;
            c7.HeaderText = "HEM";
            c7.Width = 32;
            c7.FixedWidth = true;

            var c8 = treeListView1.Columns[8];
            c8.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.CheckBox;
            c8.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.None;
            c8.HeaderText = "NPD";
            c8.Width = 31;
            c8.FixedWidth = true;

            var c9 = treeListView1.Columns[9];
            c9.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c9.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c9.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c9.HeaderText = "ISSY";
            c9.Width = 57;
            c9.FixedWidth = true;
            // ISSY rounds its right header corners, BUFS rounds all four and Design delay rounds
            // its left ones, so the rounded sides of these three adjacent headers face each other.
            c9.FormatStyle.HeaderBorderCornerShape.TopRight = CornerShape.Rounded;
            c9.FormatStyle.HeaderBorderCornerShape.BottomRight = CornerShape.Rounded;
            c9.StyleFromParent = false;

            var c10 = treeListView1.Columns[10];
            c10.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c10.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c10.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c10.HeaderText = "BUFS";
            c10.Width = 75;
            c10.FixedWidth = true;
            c10.FormatStyle.HeaderBorderCornerShape.TopLeft = CornerShape.Rounded;
            c10.FormatStyle.HeaderBorderCornerShape.BottomLeft = CornerShape.Rounded;
            c10.FormatStyle.HeaderBorderCornerShape.TopRight = CornerShape.Rounded;
            c10.FormatStyle.HeaderBorderCornerShape.BottomRight = CornerShape.Rounded;
            c10.StyleFromParent = false;

            var c11 = treeListView1.Columns[11];
            c11.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c11.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c11.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c11.HeaderText = "Design delay";
            c11.Width = 82;
            c11.FixedWidth = true;
            c11.FormatStyle.HeaderBorderCornerShape.TopLeft = CornerShape.Rounded;
            c11.FormatStyle.HeaderBorderCornerShape.BottomLeft = CornerShape.Rounded;
            c11.StyleFromParent = false;

            var c12 = treeListView1.Columns[12];
            c12.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c12.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c12.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c12.HeaderText = "IL\ntype";
            c12.Width = 38;
            c12.FixedWidth = true;

            var c13 = treeListView1.Columns[13];
            c13.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c13.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c13.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c13.HeaderText = "IL\nlength";
            c13.Width = 47;
            c13.FixedWidth = true;

            var c14 = treeListView1.Columns[14];
            c14.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c14.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c14.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c14.HeaderText = "Frame\ninterv.";
            c14.Width = 47;
            c14.FixedWidth = true;

            var c15 = treeListView1.Columns[15];
            c15.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c15.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c15.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c15.HeaderText = "1st\nFrame";
            c15.Width = 47;
            c15.FixedWidth = true;

            var c16 = treeListView1.Columns[16];
            c16.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.CheckBox;
            c16.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.None;
            c16.HeaderText = "Rot";
            c16.Width = 32;
            c16.FixedWidth = true;

            var c17 = treeListView1.Columns[17];
            c17.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.CheckBox;
            c17.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.None;
            c17.HeaderText = "In-band\nA flag";
            c17.Width = 45;
            c17.FixedWidth = true;
            // In-band A flag rounds its right header corners, Other PLPs its left ones and In-band
            // B flag its right ones.
            c17.FormatStyle.HeaderBorderCornerShape.TopRight = CornerShape.Rounded;
            c17.FormatStyle.HeaderBorderCornerShape.BottomRight = CornerShape.Rounded;
            c17.StyleFromParent = false;

            var c18 = treeListView1.Columns[18];
            c18.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.CheckBox;
            c18.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.None;
            c18.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c18.HeaderText = "Other\nPLPs";
            c18.Width = 37;
            c18.FixedWidth = true;
            c18.FormatStyle.HeaderBorderCornerShape.TopLeft = CornerShape.Rounded;
            c18.FormatStyle.HeaderBorderCornerShape.BottomLeft = CornerShape.Rounded;
            c18.StyleFromParent = false;

            var c19 = treeListView1.Columns[19];
            c19.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.CheckBox;
            c19.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.None;
            c19.HeaderText = "In-band\nB flag";
            c19.Width = 45;
            c19.FixedWidth = true;
            c19.FormatStyle.HeaderBorderCornerShape.TopRight = CornerShape.Rounded;
            c19.FormatStyle.HeaderBorderCornerShape.BottomRight = CornerShape.Rounded;
            c19.StyleFromParent = false;

            var c20 = treeListView1.Columns[20];
            c20.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.CheckBox;
            c20.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.None;
            c20.HeaderText = "FF\n Flag";
            c20.Width = 32;
            c20.FixedWidth = true;

            var c21 = treeListView1.Columns[21];
            c21.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c21.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c21.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c21.HeaderText = "1st\nRF";
            c21.Width = 38;
            c21.FixedWidth = true;

            var c22 = treeListView1.Columns[22];
            c22.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.ComboBox;
            c22.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.CheckBoxSubItemsAndNodeContent;
            c22.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Center;
            c22.HeaderText = "#Blocks";
            c22.Width = 57;
            c22.FixedWidth = true;
            
            var c23 = treeListView1.Columns[23];
            // Source is the only text column. It is left-aligned, has no content control and is
            // the widest at 188 pixels.
            c23.ContentType = LidorSystems.IntegralUI.Lists.ColumnContentType.Text;
            c23.ContentControlVisibility = LidorSystems.IntegralUI.Lists.ContentControlVisibility.None;
            c23.FormatStyle.ContentAlign = System.Windows.Forms.HorizontalAlignment.Left;
            c23.HeaderText = "Source";
            c23.Width = 188;
            c23.FixedWidth = true;

            InitColors();

            // The list-wide item style uses the same BackGroundColor as the columns, with a solid
            // fill.
            var itemstyle = new LidorSystems.IntegralUI.Lists.Style.ListItemColorStyle();
            itemstyle.BackColor = BackGroundColor;
            itemstyle.FillStyle = FillStyle.SolidFill;
            treeListView1.ColorStyle = itemstyle;

            // Private attributes
            PlpIds = new PlpIdAdmin();
            // Defaults that every new row receives until SetT2Version or SetT2ProfileOrT2M change
            // them: version T2_1_3, the Base profile and T2BaseLite false.
            T2Version = tT2Version.T2_1_3;
            T2Profile = tT2Profile.Base;
            T2BaseLite = false;

            UpdateColumnWidth();

            // EnableControls starts null, so DetermineControlsToEnable reports nothing until a
            // caller assigns a handler.
            EnableControls = null;
        }
        #endregion protected virtual

        #region Private attributes
        /// <summary>
        /// Row the last context menu was opened on. It is set only when that row is exactly an
        /// EvdariaPlpNode, and the Insert above/below and Remove PLP handlers act on it.
        /// </summary>
        EvdariaConfigNode ContextMenuPlpNode;
        /// <summary>
        /// Shared by every row created in AddPlp, which passes it to the EvdariaPlpNode
        /// constructor. It is reset with ClearPlpAdmin whenever all rows are removed at once.
        /// </summary>
        private PlpIdAdmin PlpIds;
        #endregion

        #region Private attributes
        /// <summary>
        /// Last version passed to SetT2Version. Every add path copies it onto the new row.
        /// </summary>
        tT2Version T2Version;
        /// <summary>
        /// Profile and flag from SetT2ProfileOrT2M, copied together with T2Version onto each new
        /// row.
        /// </summary>
        tT2Profile T2Profile;
        bool T2BaseLite;
        #endregion Private attributes

        #region Public methods
        //
        // Get configuration from controls
        //
        public ArrayList GetPlpConfig()
        {
            int i;
            // The count is read once and rows are read back in display order, one entry per row;
            // an empty grid gives an empty list. Each row is cast to EvdariaPlpNode, so a row of
            // another type throws InvalidCastException.
            int nPlps = treeListView1.Nodes.Count;
            ArrayList plps = new ArrayList(nPlps);
            for (i = 0; i < nPlps; i++)
            {
                EvdariaPlpNode n = (EvdariaPlpNode)treeListView1.Nodes[i];
                plps.Add(n.GetPlpParams());
            }
            return plps;
        }
        //
        // Set controls from configuration
        //
        public void SetPlpConfig(ArrayList plps)
        {
            // The limit is checked before anything is cleared, so an oversized list leaves the
            // current rows in place. Exactly 255 entries are accepted, and a null list throws
            // NullReferenceException here.
            if (plps.Count > MaxNumPlps)
            {
                throw new System.ApplicationException("Config contains too many PLPs");
            }
            // Updates stay suspended for the whole rebuild. The finally block resumes them even if
            // a cast or AddPlp throws partway through.
            treeListView1.SuspendUpdate();
            try {

            // Clear all PLPs
            if (treeListView1.Nodes.Count > 0)
            {
                // Removes the head row until none remain, disposing each node once it is detached.
                do
                {
                    LidorSystems.IntegralUI.Lists.TreeListViewNode n = treeListView1.Nodes[0];
                    treeListView1.Nodes.RemoveAt(0);
                    if (n != null)
                        n.Dispose();
                } while (treeListView1.Nodes.Count > 0);
            }
            // The shared ID administration is reset only after its rows are gone, so the new rows
            // start from an empty PlpIdAdmin.
            PlpIds.ClearPlpAdmin();

            // Add new PLPs
            int i;
            EvdariaPlpNode cn;
            for (i = 0; i < plps.Count; i++)
            {
                // suspend is false because updates are already suspended above. Each entry must be
                // a TT2PlpParams; any other type throws InvalidCastException and leaves the rows
                // added so far. Version and profile are applied after the parameters.
                cn = AddPlp(-1, false);
                cn.SetPlpParams((TT2PlpParams)plps[i]);
                cn.SetT2Version(T2Version);
                cn.SetT2ProfileOrT2M(T2Profile, T2BaseLite);
            }
            // The change event fires once for the whole reload. UpdateColors(-1) then restyles the
            // last row; earlier rows were styled as each was appended.
            RaisePlpParamsChanged();
            UpdateColors(-1);
            } finally {
            treeListView1.ResumeUpdate();
            }

        }

        /// <summary>
        /// Applies the version to every existing row under one suspended update and stores it for
        /// rows added later. No change event is raised.
        /// </summary>
        public void SetT2Version(tT2Version version)
        {
            treeListView1.SuspendUpdate();
            int i;
            for (i = 0; i < treeListView1.Nodes.Count; i++)
            {
                EvdariaPlpNode n = (EvdariaPlpNode)treeListView1.Nodes[i];
                n.SetT2Version(version);
            }
            T2Version = version;
            treeListView1.ResumeUpdate();
        }
        /// <summary>
        /// Same pattern as SetT2Version, for the profile and flag. MarshalAs U1 marshals the bool
        /// as a single byte for interop callers.
        /// </summary>
        public void SetT2ProfileOrT2M(tT2Profile profile, [MarshalAs(UnmanagedType.U1)]bool t2M)
        {
            treeListView1.SuspendUpdate();
            int i;
            for (i = 0; i < treeListView1.Nodes.Count; i++)
            {
                EvdariaPlpNode n = (EvdariaPlpNode)treeListView1.Nodes[i];
                n.SetT2ProfileOrT2M(profile, t2M);
            }
            T2Profile = profile;
            T2BaseLite = t2M;
            treeListView1.ResumeUpdate();
        }

        //
        // Set controls from configuration
        //
        public void SetTDesign(ArrayList plps)
        {
            // Pairs row i with plps[i] by position and copies its IssyTDesign into the row. plps
            // must hold at least as many entries as there are rows, or the ArrayList indexer
            // throws ArgumentOutOfRangeException; extra entries are ignored. No event is raised.
            treeListView1.SuspendUpdate();
            int i;
            for (i = 0; i < treeListView1.Nodes.Count; i++)
            {
                EvdariaPlpNode n = (EvdariaPlpNode)treeListView1.Nodes[i];

                T2Config.TT2PlpParams plpParams = (T2Config.TT2PlpParams)plps[i];
                n.SetTDesign(plpParams.IssyTDesign); 
            }
            treeListView1.ResumeUpdate();
        }

        /// <summary>
        /// Sets every row's design value back to 0 under one suspended update, with no change
        /// event.
        /// </summary>
        public void ResetTDesign()
        {
            treeListView1.SuspendUpdate();
            for (int i = 0; i < treeListView1.Nodes.Count; ++i)
            {
                EvdariaPlpNode n = (EvdariaPlpNode)treeListView1.Nodes[i];
                n.SetTDesign(0);
            }
            treeListView1.ResumeUpdate();
        }

        /// <summary>
        /// Update the background colors of the plpids
        /// This is required for accommodating the luxury that a plpid can be added or removed.
        /// </summary>
        /// <param name="idx">index of the changed plpid; -1 if not applicable </param>
        public void UpdateColors(int idx)
        {
            // A negative index means only the last row needs restyling, as after an append: with 3
            // rows, idx becomes 2. With no rows, idx becomes 0 and the loop below does nothing.
            if (idx < 0)
            {
                int maxIdx = treeListView1.Nodes.Count - 1;
                if (maxIdx < 0) idx = 0;
                else idx = maxIdx;
            }

            // From idx to the end, the parity of the position picks the style: even indices get
            // the Even styles and odd indices the Odd styles. After an insert or removal every
            // later row shifts by one, so UpdateColors(1) on four rows restyles rows 1 to 3 as
            // odd, even, odd.
            for (; idx < treeListView1.Nodes.Count; ++idx)
            {
                EvdariaPlpNode n = (EvdariaPlpNode)treeListView1.Nodes[idx];
                if ((idx % 2) == 0)
                {
                    n.SetColorStyles(EvenNormalStyle, EvenHoverStyle, EvenSelectedStyle, EvenFocusedStyle);
                }
                else
                {
                    n.SetColorStyles(OddNormalStyle, OddHoverStyle, OddSelectedStyle, OddFocusedStyle);
                }
            }
        }
        public EvdariaPlpNode AddPlp(int idx, [MarshalAs(UnmanagedType.U1)]bool suspend)
        {
            // The limit is checked before any suspend, so throwing leaves the update state
            // untouched. At 255 rows this throws ApplicationException.
            if (treeListView1.Nodes.Count >= MaxNumPlps)
            {
                throw new System.ApplicationException("Maximum number of PLPs reached");
            }
            // suspend false lets a caller that has already suspended updates, such as
            // SetPlpConfig, add many rows without nesting.
            if (suspend) treeListView1.SuspendUpdate();
            EvdariaPlpNode cn = new EvdariaPlpNode(PlpIds);
            // A negative idx appends. Otherwise the row is inserted at idx, and the rows at and
            // after it move down one place.
            if (idx < 0) treeListView1.Nodes.Add(cn);
            else treeListView1.Nodes.Insert(idx, cn);

            // Passing the same idx restyles from the insert point to the end, or just the last row
            // when appending.
            UpdateColors(idx);

            // Row changes are forwarded through OnPlpParamChanged. The returned node has no T2
            // version or profile yet; every caller here sets both next.
            cn.PlpParamsChanged += new System.EventHandler(OnPlpParamChanged);
            if (suspend) treeListView1.ResumeUpdate();
            return cn;
        }
        /// <summary>
        /// Adds with updates suspended around the change.
        /// </summary>
        public EvdariaPlpNode AddPlp(int idx)
        {
            return AddPlp(idx, true);
        }
        public void RemovePlp(EvdariaConfigNode plp)
        {
            // The row to select afterwards is found before removal: the next row, or the previous
            // one when the last row is removed. It stays null when the list had a single row.
            LidorSystems.IntegralUI.Lists.TreeListViewNode next = plp.NextNode;
            if (next == null) next = plp.PrevNode;

            treeListView1.SuspendUpdate();
            // Restyling starts at the removed index because every later row moves up one place and
            // changes parity.
            int idx = treeListView1.Nodes.IndexOf(plp);
            treeListView1.Nodes.RemoveAt(idx);
            UpdateColors(idx);
            treeListView1.ResumeUpdate();
            // Selection moves after updates resume, and the node is disposed last, once it has
            // left the list. No event is raised here; callers raise PlpParamsChanged.
            treeListView1.SelectedNode = next;
            if (treeListView1.SelectedNode != null) treeListView1.SelectedNode.EnsureVisible();
            if (plp != null)
                plp.Dispose();
        }

        #endregion

        #region Protected EvdariaBaseTlvControl overides
        /// <summary>
        /// Creates the context menu.
        /// </summary>
        /// <param name="contextMenuStrip">The context menu strip.</param>
        /// <param name="node">The selected node.</param>
        protected override void CreateContextMenu(ContextMenuStrip contextMenuStrip, EvdariaConfigNode node)
        {
            // Reset first so a row from an earlier menu is never acted on. It is set again only in
            // the block further down.
            ContextMenuPlpNode = null;
            contextMenuStrip.Items.Clear();
            // The exact type is compared, so subclasses of EvdariaPlpNode get the plain Add item.
            // Insert and Add items are left out once the limit is reached; Remove items always
            // appear.
            if (node != null && node.GetType() == typeof(EvdariaPlpNode) && (treeListView1.Nodes.Count < MaxNumPlps))
            {
                ToolStripMenuItem menuItemInsertAbove = new ToolStripMenuItem();
                menuItemInsertAbove.Text = "Insert PLP above";
                menuItemInsertAbove.Click += new EventHandler(OnInsertPlpAboveClick);
                contextMenuStrip.Items.Add(menuItemInsertAbove);

                ToolStripMenuItem menuItemInsertBelow = new ToolStripMenuItem();
                menuItemInsertBelow.Text = "Insert PLP below";
                menuItemInsertBelow.Click += new EventHandler(OnInsertPlpBelowClick);
                contextMenuStrip.Items.Add(menuItemInsertBelow);
            }
            else if (treeListView1.Nodes.Count < MaxNumPlps)
            {
                ToolStripMenuItem menuItemAdd = new ToolStripMenuItem();
                menuItemAdd.Text = "Add PLP";
                menuItemAdd.Click += new EventHandler(OnAddPlpClick);
                contextMenuStrip.Items.Add(menuItemAdd);
            }

            ToolStripMenuItem menuItemClear = new ToolStripMenuItem();
            menuItemClear.Text = "Remove all PLPs";
            menuItemClear.Click += new EventHandler(OnClearPlpsClick);
            contextMenuStrip.Items.Add(menuItemClear);

            // This condition matches the Insert branch above, so whenever the Insert items exist,
            // ContextMenuPlpNode is non-null for their handlers.
            if (node != null && node.GetType() == typeof(EvdariaPlpNode))
            {
                ContextMenuPlpNode = node;

                ToolStripMenuItem menuItemDelete = new ToolStripMenuItem();
                menuItemDelete.Text = "Remove PLP";
                menuItemDelete.Click += new EventHandler(OnRemovePlpClick);
                contextMenuStrip.Items.Add(menuItemDelete);
            }
        }
        /// <summary>
        /// Insert appends a row at the end, whatever row is selected. Delete removes the node only
        /// when it is exactly an EvdariaPlpNode. Both keys return true even when nothing changes,
        /// for example at the 255-row limit; any other key returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override bool HandleKeyDown(EvdariaConfigNode node, Keys key)
        {
            if (key == Keys.Insert)
            {
                if (treeListView1.Nodes.Count < MaxNumPlps)
                {
                    EvdariaPlpNode n = AddPlp(-1);
                    n.SetT2Version(T2Version);
                    n.SetT2ProfileOrT2M(T2Profile, T2BaseLite);
                    treeListView1.OpenSubItem(n.SubItems[0], false);
                    RaisePlpParamsChanged();
                }
                return true;
            }
            else if (key == Keys.Delete)
            {
                if (node != null && node.GetType() == typeof(EvdariaPlpNode))
                {
                    RemovePlp(node);
                    RaisePlpParamsChanged();
                }
                return true;
            }
            return false;
        }
        #endregion

        #region Member event handlers
        /// <summary>
        /// Called when plp params changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnPlpParamChanged(object sender, System.EventArgs e)
        {
            // Forwards a row's own change with its EventArgs but with this control as sender, so
            // subscribers see one source for all PLP changes.
            RaisePlpParamsChanged(e);
        }

        /// <summary>
        /// Called when the add plp menu item is clicked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnAddPlpClick(object sender, System.EventArgs e)
        {
            // CreateContextMenu offers Add PLP only while the count is below MaxNumPlps, and
            // AddPlp itself still throws at the limit.
            EvdariaPlpNode n = AddPlp(-1);
            n.SetT2Version(T2Version);
            n.SetT2ProfileOrT2M(T2Profile, T2BaseLite);
            treeListView1.OpenSubItem(n.SubItems[0], false);
            RaisePlpParamsChanged();
        }
        /// <summary>
        /// Called when the insert plp above menu item is clicked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnInsertPlpAboveClick(object sender, System.EventArgs e)
        {
            // Do insert plp 
            EvdariaPlpNode n;
            // Inserting at the clicked row's own index pushes that row down, so the new row
            // appears above it. A click on row 2 inserts at 2, and the old row moves to 3.
            int idx = treeListView1.Nodes.IndexOf(ContextMenuPlpNode);
            n = AddPlp(idx);
            n.SetT2Version(T2Version);
            n.SetT2ProfileOrT2M(T2Profile, T2BaseLite);
            treeListView1.OpenSubItem(n.SubItems[0], false);
            RaisePlpParamsChanged();
        }
        /// <summary>
        /// Called when the insert plp below menu item is clicked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnInsertPlpBelowClick(object sender, System.EventArgs e)
        {
            // Do insert plp 
            EvdariaPlpNode n;
            // Inserting at idx + 1 places the new row directly after the clicked one: a click on
            // row 2 inserts at 3.
            int idx = treeListView1.Nodes.IndexOf(ContextMenuPlpNode);
            n = AddPlp(idx + 1);
            n.SetT2Version(T2Version);
            n.SetT2ProfileOrT2M(T2Profile, T2BaseLite);
            treeListView1.OpenSubItem(n.SubItems[0], false);
            RaisePlpParamsChanged();
        }
        /// <summary>
        /// Called when the remove plp menu item is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnRemovePlpClick(object sender, System.EventArgs e)
        {
            // ContextMenuPlpNode is set whenever this item is offered, because CreateContextMenu
            // adds Remove PLP in the same block that assigns it.
            RemovePlp(ContextMenuPlpNode);
            RaisePlpParamsChanged();
        }
        /// <summary>
        /// Called when the clear plp list menu item is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnClearPlpsClick(object sender, System.EventArgs e)
        {
            // Button2 makes No the default answer, so pressing Enter keeps the rows.
            if (MessageBox.Show("Are you sure you want to remove all items?", "Confirm Remove",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                treeListView1.SuspendUpdate();

                // Clear all PLPs
                if (treeListView1.Nodes.Count > 0)
                {
                    // Same clearing as in SetPlpConfig: the head row is detached and disposed
                    // until the list is empty, then the shared PlpIdAdmin is reset. No restyling
                    // is needed because no rows remain.
                    do
                    {
                        LidorSystems.IntegralUI.Lists.TreeListViewNode n = treeListView1.Nodes[0];
                        treeListView1.Nodes.RemoveAt(0);
                        if (n != null)
                            n.Dispose();
                    } while (treeListView1.Nodes.Count > 0);
                }
                PlpIds.ClearPlpAdmin();

                RaisePlpParamsChanged();
                treeListView1.ResumeUpdate();
            }
        }

        /// <summary>
        /// Inserts above the selected row when it is exactly an EvdariaPlpNode; otherwise appends,
        /// as InsertItem decides.
        /// </summary>
        public void AddItem()
        {
            InsertItem(treeListView1.SelectedNode as EvdariaConfigNode);
        }
        /// <summary>
        /// A null or non-PLP node is not removed, but the command states are refreshed in every
        /// case.
        /// </summary>
        private void RemoveItem(EvdariaConfigNode node)
        {
            if (node != null && (node.GetType() == typeof(EvdariaPlpNode)))
            {
                RemovePlp(node);
                RaisePlpParamsChanged();
            }
            DetermineControlsToEnable();
        }
        public void RemoveItem()
        {
            RemoveItem(treeListView1.SelectedNode as EvdariaConfigNode);
        }
        private void MoveUpItem(EvdariaConfigNode node)
        {
            int idx = treeListView1.Nodes.IndexOf(node);
            // idx >= 1 excludes the top row and a node that is not in the list (-1); such calls
            // change nothing.
            if (idx >= 1)
            {
                treeListView1.SuspendUpdate();

                EvdariaConfigNode n0 = (EvdariaConfigNode)treeListView1.Nodes[idx];
                EvdariaConfigNode n1 = (EvdariaConfigNode)treeListView1.Nodes[idx - 1];
                bool check0 = n0.Checked;
                bool check1 = n1.Checked;

                // Only the two swapped rows change position, so only they are restyled. For idx 4,
                // n1 moves to 4 and takes the Even styles, and n0 moves to 3 and takes the Odd
                // ones.
                if (idx % 2 == 0)
                {
                    n1.SetColorStyles(EvenNormalStyle, EvenHoverStyle, EvenSelectedStyle, EvenFocusedStyle);
                    n0.SetColorStyles(OddNormalStyle, OddHoverStyle, OddSelectedStyle, OddFocusedStyle);
                }
                else
                {
                    n0.SetColorStyles(EvenNormalStyle, EvenHoverStyle, EvenSelectedStyle, EvenFocusedStyle);
                    n1.SetColorStyles(OddNormalStyle, OddHoverStyle, OddSelectedStyle, OddFocusedStyle);
                }

                // The higher index is removed first so that idx - 1 still points at n1. The pair
                // is then reinserted in swapped order, and the Checked values captured above are
                // written back to their own nodes.
                treeListView1.Nodes.RemoveAt(idx);
                treeListView1.Nodes.RemoveAt(idx - 1);
                treeListView1.Nodes.Insert(idx - 1, n0);
                treeListView1.Nodes.Insert(idx, n1);
                n0.Checked = check0;
                n1.Checked = check1;
                treeListView1.Focus();
                treeListView1.ResumeUpdate();
                // The moved node is selected again after updates resume and is scrolled into view.
                // A move does not raise PlpParamsChanged.
                treeListView1.SelectedNode = node;
                if (treeListView1.SelectedNode != null) treeListView1.SelectedNode.EnsureVisible();
            }
        }
        public void MoveUpItem()
        {
            MoveUpItem(treeListView1.SelectedNode as EvdariaConfigNode);
        }
        private void MoveDownItem(EvdariaConfigNode node)
        {
            int idx = treeListView1.Nodes.IndexOf(node);

            // A node not in the list (idx -1) and the last row are left unchanged.
            if (idx >= 0 && idx < (treeListView1.Nodes.Count) - 1)
            {
                treeListView1.SuspendUpdate();
                EvdariaConfigNode n0 = (EvdariaConfigNode)treeListView1.Nodes[idx + 1];
                EvdariaConfigNode n1 = (EvdariaConfigNode)treeListView1.Nodes[idx];
                bool check0 = n0.Checked;
                bool check1 = n1.Checked;
                // For idx 2, n0 moves up to the even slot 2 and takes the Even styles, and n1
                // moves down to the odd slot 3 and takes the Odd ones.
                if (idx % 2 == 0)
                {
                    n0.SetColorStyles(EvenNormalStyle, EvenHoverStyle, EvenSelectedStyle, EvenFocusedStyle);
                    n1.SetColorStyles(OddNormalStyle, OddHoverStyle, OddSelectedStyle, OddFocusedStyle);
                }
                else
                {
                    n1.SetColorStyles(EvenNormalStyle, EvenHoverStyle, EvenSelectedStyle, EvenFocusedStyle);
                    n0.SetColorStyles(OddNormalStyle, OddHoverStyle, OddSelectedStyle, OddFocusedStyle);
                }

                // Removing idx + 1 before idx keeps idx valid. The pair is then reinserted
                // swapped, and each node gets its captured Checked value back.
                treeListView1.Nodes.RemoveAt(idx + 1);
                treeListView1.Nodes.RemoveAt(idx);
                treeListView1.Nodes.Insert(idx, n0);
                treeListView1.Nodes.Insert(idx + 1, n1);
                n0.Checked = check0;
                n1.Checked = check1;
                treeListView1.Focus();
                treeListView1.ResumeUpdate();
                treeListView1.SelectedNode = node;
                if (treeListView1.SelectedNode != null) treeListView1.SelectedNode.EnsureVisible();
            }
        }
        public void MoveDownItem()
        {
            MoveDownItem(treeListView1.SelectedNode as EvdariaConfigNode);
        }
        /// <summary>
        /// Sorts all rows and keeps the currently selected node selected afterwards.
        /// </summary>
        public void SortItems()
        {
            SortPlps(treeListView1.SelectedNode as EvdariaConfigNode);
        }
        /// <summary>
        /// Add and the last flag are always enabled. Remove and the moves depend only on the
        /// selected node being a EvdariaPlpNode. Up is enabled when a previous row exists; Down when a
        /// next row exists.
        /// </summary>
        protected override void DetermineControlsToEnable()
        {
            // Determine the commands to enable regarding the selected node
            {
                bool enableOnMoveDown = false;
                bool enableOnMoveUp = false;
                // enableOnRemove is assigned in both branches below. The move flags start false
                // and become true only for a PLP row that has a neighbour on that side.
                bool enableOnRemove;
                EvdariaConfigNode n = treeListView1.SelectedNode as EvdariaConfigNode;
                if (n != null && n.GetType() == typeof(EvdariaPlpNode))
                {
                    enableOnRemove = true;
                    if (n.NextNode != null)
                        enableOnMoveDown = true;
                    if (n.PrevNode != null)
                        enableOnMoveUp = true;
                }
                else
                {
                    enableOnMoveDown = false;
                    enableOnMoveUp = false;
                    enableOnRemove = false;
                }
                // Enable commands
                if (EnableControls != null) EnableControls(true, enableOnRemove, enableOnMoveUp, enableOnMoveDown, true);
            }
        }
        private void InsertItem(EvdariaConfigNode node)
        {
            EvdariaPlpNode n;
            // A full list takes no new PLP, as with the menu and the Insert key.
            if (treeListView1.Nodes.Count >= MaxNumPlps)
                return;
            // When the selected row is a PLP row, the new row is inserted at its index, which puts
            // it above that row; otherwise the new row is appended. Both paths set version and
            // profile, open the first sub-item and raise the event, though in a different order.
            if ((node != null) && (node.GetType() == typeof(EvdariaPlpNode)))
            {
                int idx = treeListView1.Nodes.IndexOf(node);
                n = AddPlp(idx);
                n.SetT2Version(T2Version);
                n.SetT2ProfileOrT2M(T2Profile, T2BaseLite);
                treeListView1.OpenSubItem(n.SubItems[0], false);
                RaisePlpParamsChanged();
            }
            else
            {
                n = AddPlp(-1);

                n.SetT2Version(T2Version);
                n.SetT2ProfileOrT2M(T2Profile, T2BaseLite);
                RaisePlpParamsChanged();
                treeListView1.OpenSubItem(n.SubItems[0], false);
            }
            // Command states are refreshed because the selected row's neighbours have changed. The
            // early return at the limit skips this refresh.
            DetermineControlsToEnable();
        }

        /// <summary>
        /// Bubble sort by EvdariaConfigNode.CompareTo. After each outer pass the largest remaining node
        /// sits at position i, so the inner loop stops at i. An empty or single-row list is left
        /// unchanged.
        /// </summary>
        private void SortPlps(EvdariaConfigNode node)
        {
            treeListView1.SuspendUpdate();
            int i;
            for (i = treeListView1.Nodes.Count - 1; i >= 0; i--)
            {
                int j;
                // Example with keys 3, 1, 2: pass i=2 swaps to 1, 3, 2 and then to 1, 2, 3; pass
                // i=1 finds 1, 2 in order; pass i=0 compares nothing. Only a strictly positive
                // CompareTo swaps, so equal rows keep their order.
                for (j = 1; j <= i; j++)
                {
                    EvdariaConfigNode n1 = (EvdariaConfigNode)treeListView1.Nodes[j];
                    EvdariaConfigNode n0 = (EvdariaConfigNode)treeListView1.Nodes[j - 1];
                    bool check1 = n1.Checked;
                    bool check0 = n0.Checked;
                    if (n0.CompareTo(n1) > 0)
                    {
                        // Removing j before j - 1 keeps both indexes valid. Checked values
                        // captured before the swap are written back afterwards.
                        treeListView1.Nodes.RemoveAt(j);
                        treeListView1.Nodes.RemoveAt(j - 1);
                        treeListView1.Nodes.Insert(j - 1, n1);
                        treeListView1.Nodes.Insert(j, n0);
                        n1.Checked = check1;
                        n0.Checked = check0;
                    }
                }
            }
            // Any row may have moved, so every row is restyled starting from index 0.
            UpdateColors(0);
            treeListView1.Focus();
            treeListView1.ResumeUpdate();
            // The node that was selected before sorting is selected again at its new position. No
            // change event is raised.
            treeListView1.SelectedNode = node;
            if (treeListView1.SelectedNode != null) treeListView1.SelectedNode.EnsureVisible();
        }

        #endregion

    } // public class PlpParams
} // namespace T2Controls
