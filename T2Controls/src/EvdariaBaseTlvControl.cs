using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LidorSystems.IntegralUI.Lists;
using LidorSystems.IntegralUI.Lists.Style;
using Microsoft.VisualBasic;
using System.Runtime.CompilerServices;
using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace T2Controls
{
    /// <summary>
    /// Enables the host's button bar: add, remove, move up, move down and sort.
    /// </summary>
    public delegate void EnableConfigItemControls(bool add, bool remove, bool moveUp, bool moveDown, bool sort);

    /// <summary>
    /// Tree-list base for config editing. Derived controls override CreateContextMenu,
    /// DetermineControlsToEnable and HandleKeyDown, and call InitColors to build the row styles.
    /// </summary>
    public class EvdariaBaseTlvControl : UserControl
    {
         /// <summary>
         /// UserInit must run after InitializeComponent, because it configures treeListView1 and
         /// contextMenuStrip1, which are only created there.
         /// </summary>
         public EvdariaBaseTlvControl()
            : base()
        {
            //This call is required by the Windows Form Designer.
              InitializeComponent();

            //Add any initialization after the InitializeComponent() call
            UserInit();
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components = null;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            LidorSystems.IntegralUI.Style.BackgroundProcessStyle backgroundProcessStyle1 = new LidorSystems.IntegralUI.Style.BackgroundProcessStyle();
            LidorSystems.IntegralUI.Style.WatermarkImage watermarkImage1 = new LidorSystems.IntegralUI.Style.WatermarkImage();
            this.treeListView1 = new MyTreeListView2();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.treeListView1)).BeginInit();
            this.SuspendLayout();
            // 
            // treeListView1
            // 
            this.treeListView1.BackgroundProcessStyle = backgroundProcessStyle1;
            // 
            // 
            // 
            this.treeListView1.ContentPanel.BackColor = System.Drawing.Color.Transparent;
            this.treeListView1.ContentPanel.Location = new System.Drawing.Point(3, 3);
            this.treeListView1.ContentPanel.Name = "";
            this.treeListView1.ContentPanel.Size = new System.Drawing.Size(830, 377);
            this.treeListView1.ContentPanel.TabIndex = 3;
            this.treeListView1.ContentPanel.TabStop = false;
            this.treeListView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListView1.Location = new System.Drawing.Point(0, 0);
            this.treeListView1.Name = "treeListView1";
            this.treeListView1.Size = new System.Drawing.Size(836, 383);
            this.treeListView1.TabIndex = 0;
            this.treeListView1.Text = "treeListView1";
            this.treeListView1.WatermarkImage = watermarkImage1;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // EvdariaBaseTlvControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeListView1);
            this.Name = "EvdariaBaseTlvControl";
            this.Size = new System.Drawing.Size(836, 383);
            ((System.ComponentModel.ISupportInitialize)(this.treeListView1)).EndInit();
            this.ResumeLayout(false);
        }

        protected MyTreeListView2 treeListView1;

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;

        // not in designer
        private EnableConfigItemControls m_enableControlsHandler;
        private int m_NumClicks = 0;
        private ListItemColorStyle m_OddNormalStyle;
        private ListItemColorStyle m_OddHoverStyle;
        private ListItemColorStyle m_OddSelectedStyle;
        private ListItemColorStyle m_OddFocusedStyle;
        private ListItemColorStyle m_EvenNormalStyle;
        private ListItemColorStyle m_EvenHoverStyle;
        private ListItemColorStyle m_EvenSelectedStyle;
        private ListItemColorStyle m_EvenFocusedStyle;

        public EnableConfigItemControls EnableControls
        {
            get { return m_enableControlsHandler; }
            set { m_enableControlsHandler = value; }
        }

        // -------------------------------------------------------------------------------------//
        // BackGroundColor
        //
        // Returns background color
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected static Color BackGroundColor
        {
            get 
            { 
                return Color.FromArgb(255, 255, 230); 
            }
        }

        // -------------------------------------------------------------------------------------//
        // EvenRowColor
        //
        // Returns color of the even rows
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected static Color EvenRowColor
        {
            get { return Color.FromArgb( 210, 255, 255); }
        }

        // -------------------------------------------------------------------------------------//
        // OddRowColor
        //
        // Returns color of the odd rows
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected static Color OddRowColor
        {
            get { return Color.FromArgb(190, 255, 190); }
        }

        // -------------------------------------------------------------------------------------//
        // Protected Get/Set OddNormalStyle
        //
        // Gets/Sets normal Style for the Odd rows.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected ListItemColorStyle OddNormalStyle
        {
            get { return m_OddNormalStyle; }
            set { m_OddNormalStyle = value;}
        }

        // -------------------------------------------------------------------------------------//
        // Protected Get/Set  OddHoverStyle 
        //
        // Gets/Sets  hover Style for the Odd rows.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected ListItemColorStyle OddHoverStyle 
        {
            get { return m_OddHoverStyle; }
            set { m_OddHoverStyle = value;}
        }
        
        // -------------------------------------------------------------------------------------//
        // Protected Get/Set OddSelectedStyle 
        //
        // Gets/Sets selected Style for the Odd rows.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected ListItemColorStyle OddSelectedStyle 
        {
            get { return m_OddSelectedStyle; }
            set { m_OddSelectedStyle = value;}
        }

        // -------------------------------------------------------------------------------------//
        // Protected Get/Set OddFocusedStyle 
        //
        // Gets/Sets focused Style for the Odd rows.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected ListItemColorStyle OddFocusedStyle 
        {
            get { return m_OddFocusedStyle; }
            set { m_OddFocusedStyle = value;}
        }

        // -------------------------------------------------------------------------------------//
        // Protected Get/Set EvenNormalStyle 
        //
        // Gets/Sets normal Style for the Even rows.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected ListItemColorStyle EvenNormalStyle 
        {
            get { return m_EvenNormalStyle; }
            set { m_EvenNormalStyle = value;}
        }

        // -------------------------------------------------------------------------------------//
        // Protected Get/Set EvenHoverStyle 
        //
        // Gets/Sets hover Style for the Even rows.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected ListItemColorStyle EvenHoverStyle 
        {
            get { return m_EvenHoverStyle; }
            set { m_EvenHoverStyle = value;}
        }

        // -------------------------------------------------------------------------------------//
        // Protected Get/Set EvenSelectedStyle 
        //
        // Gets/Sets selected Style for the Even rows.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected ListItemColorStyle EvenSelectedStyle 
        {
            get { return m_EvenSelectedStyle; }
            set { m_EvenSelectedStyle = value;}
        }

        // -------------------------------------------------------------------------------------//
        // Protected Get/Set EvenFocusedStyle 
        //
        // Gets/Sets focused Style for the Even rows.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected ListItemColorStyle EvenFocusedStyle 
        {
            get { return m_EvenFocusedStyle; }
            set { m_EvenFocusedStyle = value;}
        }

        // -------------------------------------------------------------------------------------//
        // Protected UserInit 
        //
        // Initializes non-designer controls.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected virtual void UserInit()
        {
            // Reset so that a double click counts only after two mouse downs since the last
            // check-box change.
            m_NumClicks = 0; // to cause single clicks to ignored

            treeListView1.CheckBoxes = true;	
            // Professional style is kept because plus/minus buttons draw wrongly in the Mixed and
            // Classic styles.
            treeListView1.VisualStyle = LidorSystems.IntegralUI.Style.VisualStyle.Professional;		// PlusMinuses properly broken in Mixed and Classic

            treeListView1.ShowLines = true;
            treeListView1.ShowPlusMinus = true;
            treeListView1.FormatStyle.LineStyle = LidorSystems.IntegralUI.Style.LineStyle.Dotted;

            treeListView1.Footer = false;

            EvdariaImages images = new EvdariaImages();
            treeListView1.ImageList = images.EvdariaImageList;
            treeListView1.DragDropReorder = false;
            treeListView1.AllowDrag = false;
            treeListView1.AllowDrop = false;

            LidorSystems.IntegralUI.Controls.Style.CheckBoxButtonStyle checkBoxStyle = new LidorSystems.IntegralUI.Controls.Style.CheckBoxButtonStyle();

            // Image 1 of the Evdaria image list is used as the unchecked box and image 0 as the
            // checked box, so the list needs at least two images.
            checkBoxStyle.UncheckedImage = images.EvdariaImageList.Images[EvdariaImages.UnCheckedIdx];
            checkBoxStyle.CheckedImage = images.EvdariaImageList.Images[EvdariaImages.CheckedIdx];
            checkBoxStyle.ButtonSize = new System.Drawing.Size(13, 13); 
            treeListView1.CheckBoxStyle = checkBoxStyle;

            treeListView1.MouseDown += new MouseEventHandler(OnMouseDown);
            treeListView1.KeyDown += new KeyEventHandler(OnKeyDown);
            treeListView1.DoubleClick += new EventHandler(OnDoubleClick);
            treeListView1.AfterCheck += new LidorSystems.IntegralUI.ObjectEventHandler (OnCheckBoxChanged);
            treeListView1.Resize += new EventHandler(OnResize);
            treeListView1.AfterSelect += new LidorSystems.IntegralUI.ObjectEventHandler(treeListView1_AfterSelect);
            treeListView1.Leave += new EventHandler(treeListView1_Leave);
            treeListView1.Enter += new EventHandler(treeListView1_Enter);

            treeListView1.ContextMenuStrip = contextMenuStrip1;
            // Both timers are owned by components, so they are disposed with this control.
            treeListView1.SetTimers(new System.Windows.Forms.Timer(this.components), new System.Windows.Forms.Timer(this.components));
            // Enter, Tab, Shift+Tab, the arrows and Space come back to ProcessSpecialKey before
            // the tree handles them.
            treeListView1.SpecialCmdKey = new MyTreeListView2.SpecialCmdKeyHandler (this.ProcessSpecialKey);
        }

        // -------------------------------------------------------------------------------------//
        // InitColors
        //
        // Initialize odd & even rows colors.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected void InitColors()
        {
            // Set normal color for odd rows. 
            m_OddNormalStyle = new ListItemColorStyle();
            m_OddNormalStyle.BackColor = OddRowColor; 
            m_OddNormalStyle.FillStyle = LidorSystems.IntegralUI.Style.FillStyle.Solid;


	        // Set Hover color for odd rows
	        // I decided odd and even rows will have the same hover, select and focused styles.
            m_OddHoverStyle = new ListItemColorStyle();
            m_OddHoverStyle.BackColor =  OddRowColor;
            m_OddHoverStyle.FillStyle = LidorSystems.IntegralUI.Style.FillStyle.Solid;


            // Set Selected color
            m_OddSelectedStyle = new ListItemColorStyle();
            m_OddSelectedStyle.BackColor = OddRowColor;
            m_OddSelectedStyle.FillStyle = LidorSystems.IntegralUI.Style.FillStyle.Solid;

            // Set focused color
            m_OddFocusedStyle = new ListItemColorStyle();
            m_OddFocusedStyle.BackColor = OddRowColor;
            m_OddFocusedStyle.FillStyle = LidorSystems.IntegralUI.Style.FillStyle.Solid;
                                                     
            // Set normal color for even rows. 
            m_EvenNormalStyle = new ListItemColorStyle();
            m_EvenNormalStyle.BackColor = EvenRowColor; 
            m_EvenNormalStyle.FillStyle = LidorSystems.IntegralUI.Style.FillStyle.Solid;

            // Set Hover color
            m_EvenHoverStyle = new ListItemColorStyle();
            m_EvenHoverStyle.BackColor =  EvenRowColor;   
            m_EvenHoverStyle.FillStyle = LidorSystems.IntegralUI.Style.FillStyle.Solid;

            // Set Selected color
            m_EvenSelectedStyle = new ListItemColorStyle();
            m_EvenSelectedStyle.BackColor = EvenRowColor;
            m_EvenSelectedStyle.FillStyle = LidorSystems.IntegralUI.Style.FillStyle.Solid;

            // Set focused color
            m_EvenFocusedStyle = new ListItemColorStyle();
            m_EvenFocusedStyle.BackColor = EvenRowColor;
            m_EvenFocusedStyle.FillStyle = LidorSystems.IntegralUI.Style.FillStyle.Solid;
                                                     
        }

        // -------------------------------------------------------------------------------------//
        // OnResize
        //
        // Function is called every time tree window is resized.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        private void OnResize (object sender, System.EventArgs e)
        {
            UpdateColumnWidth ();
        }

        /// <summary>
        /// Stretches the last column to fill the remaining width. Example: with a 600-wide tree,
        /// columns of 200 and 150 before the last one, and a visible scroll bar 17 wide, the last
        /// column gets 600 - (350 + 8 + 17) = 225.
        /// </summary>
        public void UpdateColumnWidth()
        {
            int i;
            int total;
            int width;
            // If there are no columns this is -1, and the indexing below throws.
            int lastColumn = treeListView1.Columns.Count - 1;

            // calc total width of non-last columns
            total = 0;
            for (i = 0; i < treeListView1.Columns.Count - 1; ++i)
            {
                total += treeListView1.Columns[i].Width;
            }
            // Add border line  
            total = total + 8; 

            // allow for scroll bar
            if (treeListView1.IsVScrollVisible())
            {
                total = SystemInformation.VerticalScrollBarWidth + total;
            }

            // make last column fill space
            width = this.treeListView1.Size.Width - total;
            if (width > 0)
            {
                treeListView1.Columns[lastColumn].Width = width;
            }
            else
            {
                // The width never goes negative. When the other columns already fill the view, the
                // last column collapses to zero.
                treeListView1.Columns[lastColumn].Width = 0;
            }
        }

        // -------------------------------------------------------------------------------------//
        // Clear
        //
        // remove all nodes
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        public virtual void Clear()
        {
            // Suspend repainting so that removing many nodes redraws only once, in ResumeUpdate.
            treeListView1.SuspendUpdate();

            // Always removes index 0 until the list is empty, so the loop never skips nodes as
            // indices shift. Each subtree is emptied before its root is detached and disposed.
            while (treeListView1.Nodes.Count > 0)
            {
                TreeListViewNode current = treeListView1.Nodes[0];
                ClearNode(current);
                treeListView1.Nodes.RemoveAt(0);
                current.Dispose();
            }

            treeListView1.ResumeUpdate();
        }

        // -------------------------------------------------------------------------------------//
        // ClearNode
        //
        // remove node and children
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        private void ClearNode(TreeListViewNode node)
        {
            while (node.Nodes.Count > 0)
            {
                TreeListViewNode current = node.Nodes[0];
                ClearNode(current);
                node.Nodes.RemoveAt(0);
                current.Dispose();
            }
        }

        // -------------------------------------------------------------------------------------//
        // OnCheckBoxChanged
        //
        // Event handler for checkbox
        //
        // Called on single mouse click only 
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected void OnCheckBoxChanged(Object sender, LidorSystems.IntegralUI.ObjectEventArgs e)
        {
            // A check toggle resets the click count, so a click on a check box does not count
            // toward a double click.
            m_NumClicks = 0;

            EvdariaConfigNode node;

            node = e.Object as EvdariaConfigNode;
            if (node != null)
            {
                node.OnCheckBoxChanged(sender, e);
            }
        }

        // -------------------------------------------------------------------------------------//
        // Event handler for mouse click
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Counts mouse downs for OnDoubleClick, which acts only after two of them.
            m_NumClicks++;

            // The menu is rebuilt on every press, so items from an earlier click never carry over.
            contextMenuStrip1.Items.Clear();
            contextMenuStrip1.Enabled = false;

            // find subitem (if any)
            //
            int cnt = 0;
            int split;
            split = this.PointToScreen(treeListView1.Location).X; // Window position
            split -= treeListView1.GetScrollPos().X; // Scroll position
            int mousePointX = this.PointToScreen(new Point (e.X, e.Y)).X;
            for (cnt = 0;
                 ((cnt < treeListView1.Columns.Count) &&
                 (mousePointX >= split + treeListView1.Columns[cnt].Width));
            cnt++)
            {
                split = split + treeListView1.Columns[cnt].Width;
            }

            // click is beyond the last column
            if (cnt >= treeListView1.Columns.Count)
            {
                // Past the last column the press is ignored. No sub-item opens, no menu is built
                // and DetermineControlsToEnable is not called.
                return;
            }

            TreeListViewNode current = treeListView1.SelectedNode;
            EvdariaConfigNode evdariaNode = null;

            // test if cursor is on same row as selected item
            if (current != null)
            {
                int currentPointY = this.PointToScreen(new Point(current.Bounds.X, current.Bounds.Y)).Y - this.treeListView1.GetScrollPos().Y;
                int mousePointY = this.PointToScreen(new Point(e.X, e.Y)).Y;
                // test if mouse click is below top of current item
                if (currentPointY <= mousePointY)
                {
                   // test if mouse click is above bottom of item
                    if (currentPointY + current.Bounds.Height > mousePointY)
                    {
                        evdariaNode = current as EvdariaConfigNode;
                    }
                }
            }

            if (e.Button == MouseButtons.Left)
            {
                // Any open editor is closed before the node handles the click and perhaps opens
                // the sub-item of the clicked column.
                treeListView1.CloseSubItem();
                if (evdariaNode != null)
                {
                    evdariaNode.LeftMouseClicked(cnt);
                    // The node may have fewer sub-items than there are columns. In that case no
                    // editor opens.
                    if (evdariaNode.SubItems.Count > cnt)
                    {
                        treeListView1.OpenSubItem(evdariaNode.SubItems[cnt], true);
                    }
                }
            }

            if (e.Button == MouseButtons.Right)
            {

                // The control adds its own items first and the node adds its items after, because
                // the base version clears the menu.
                CreateContextMenu(this.contextMenuStrip1, evdariaNode);
                if (evdariaNode != null)
                {
                    evdariaNode.CreateContextMenu(this.contextMenuStrip1, cnt, null);
                }
                
                // An empty menu is hidden and disabled so a right click shows nothing.
                if (contextMenuStrip1.Items.Count > 0)
                {
                    contextMenuStrip1.Enabled = true;
                    contextMenuStrip1.Visible = true;
                }
                else
                {
                    contextMenuStrip1.Enabled = false;
                    contextMenuStrip1.Visible = false;
                }
            }          

             DetermineControlsToEnable();
        }

        // -------------------------------------------------------------------------------------//
        // Event handler for mouse doubleclick
        //
        // doubleclick is handled terribly in the IntegralUI controls! It generates 2 single clicks,
        // followed by a double click.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected void OnDoubleClick(object sender, EventArgs e)
        {
            // IntegralUI raises two single clicks before a double click. This acts only once two
            // mouse downs have been counted, and a check-box change in between resets the count.
            if (m_NumClicks >= 2)
            {
                m_NumClicks = 0;

                // find subitem (if any)
                //
                int cnt = 0;
                int split;
                split = this.PointToScreen(treeListView1.Location).X; // Window position
                split -= treeListView1.GetScrollPos().X; // Scroll position
                // DoubleClick carries no position, so the current screen position of the cursor is
                // used for the column and row tests.
                int mousePointX = Control.MousePosition.X;
                for (cnt = 0;
                    ((cnt < treeListView1.Columns.Count) &&
                    (mousePointX >= split + treeListView1.Columns[cnt].Width));
                cnt++)
                {
                    split = split + treeListView1.Columns[cnt].Width;
                }

                // click is beyond the last column
                if (cnt >= treeListView1.Columns.Count)
                {
                    return;
                }

                TreeListViewNode current = treeListView1.SelectedNode;
                EvdariaConfigNode evdariaNode = null;

                // test if cursor is on same row as selected item
                if (current != null)
                {
                    int currentPointY = this.PointToScreen(new Point (current.Bounds.X, current.Bounds.Y)).Y - this.treeListView1.GetScrollPos ().Y;
                    int mousePointY = Control.MousePosition.Y;
                    // test if mouse click is below top of current item
                    if (currentPointY <= mousePointY)
                    {
                        // test if mouse click is above bottom of item
                        if (currentPointY + current.Bounds.Height > mousePointY)
                            {
                            evdariaNode = current as EvdariaConfigNode;
                        }
                    }
                }

                if (evdariaNode != null)
                {
                    evdariaNode.DoubleClicked(cnt);
                }
            }
        }
 
        // -------------------------------------------------------------------------------------//
        // ProcessSpecialKey
        //
        // Event handler for keying on the tree. Enables us to trap tabs etc.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        public bool ProcessSpecialKey(Keys keyData)
        {
			// Returns true only if the tree's handler consumed the key. Other keys are never
			// handled here.
			bool handled = false;    
            
            if (keyData == Keys.Enter)
            {
				handled = treeListView1.HandleKeyEnter ();
            }

            else if (keyData == Keys.Tab)
            {
				handled = treeListView1.HandleKeyTab ();
            }

            else if (keyData == (Keys.Tab | Keys.Shift))
            {
				handled = treeListView1.HandleKeyShiftTab ();
            }

            else if (keyData == Keys.Right)
            {
				handled = treeListView1.HandleKeyRight ();
            }

            else if (keyData == Keys.Left)
            {
				handled = treeListView1.HandleKeyLeft ();
            }            

            else if (keyData == Keys.Up)
            {
				handled = treeListView1.HandleKeyUp ();
            }

            else if (keyData == Keys.Down)
            {
				handled = treeListView1.HandleKeyDown ();
            }

            else if (keyData == Keys.Space)
            {
				handled = treeListView1.HandleKeySpace ();
            }

			return handled;
        }
      
        // -------------------------------------------------------------------------------------//
        // Event handler for key down.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected void OnKeyDown(object sender, KeyEventArgs e)
        {

            // find subitem (if any)
            //
            int cnt = 0;
            int split;
            split = this.PointToScreen(treeListView1.Location).X; // Window position
            split -= treeListView1.GetScrollPos().X; // Scroll position
            int mousePointX = Control.MousePosition.X;
            for (cnt = 0;
                ((cnt < treeListView1.Columns.Count) &&
                (mousePointX >= split + treeListView1.Columns[cnt].Width));
            cnt++)
            {
                split = split + treeListView1.Columns[cnt].Width;
            }

            // The node is null when nothing is selected or the selection is not an
            // EvdariaConfigNode, so overrides must allow for null.
            EvdariaConfigNode node = treeListView1.SelectedNode as EvdariaConfigNode;

            // The bool result is not used, and the key event is not marked handled here.
            HandleKeyDown(node, e.KeyCode);
        }

        // -------------------------------------------------------------------------------------//
        // HandleKeyDown
        //
        // to be overridden in derived class
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected virtual bool HandleKeyDown(EvdariaConfigNode node, Keys key)
        {
            return false;
        }

        // -------------------------------------------------------------------------------------//
        // treeListView1_Leave
        //
        // Disables the config item controls when the tree loses focus.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        private void treeListView1_Leave(object sender, EventArgs e)
        {
            if (this.EnableControls != null)
            {
                // All five config item controls are turned off when focus leaves the tree.
                this.EnableControls (false, false, false, false, false);
            }
        }

        // -------------------------------------------------------------------------------------//
        //
        /// <summary>
        /// treeListView1_Enter
        /// </summary>
        ///
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // ------------------------------------------------------------------------------------ -//
        private void treeListView1_Enter(object sender, EventArgs e)
        {
            DetermineControlsToEnable();
        }

        // -------------------------------------------------------------------------------------//
        // treeListView1_AfterSelect
        //
        // Called after a node is selected.
        //
        // Used to close open edit controls.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        private void treeListView1_AfterSelect(object sender, LidorSystems.IntegralUI.ObjectEventArgs e)
        {
            TreeListViewSubItem subItem = this.treeListView1.GetCurrentSubItem();
            // Closes an open editor only if the new selection is not the row that owns it.
            if ((subItem != null) && (treeListView1.SelectedNode != subItem.Parent))
            {
                if (this.treeListView1.CloseSubItem())
                {
                    this.treeListView1.UpdateLayoutIfNeeded();
                }
            }
        }

        // -------------------------------------------------------------------------------------//
        // CreateContextMenu
        //
        // Create context menu. Called from MainForm.
        // Base creates empty menu. To be overridden. Delegate to node.
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected virtual void CreateContextMenu(ContextMenuStrip contextMenuStrip, EvdariaConfigNode node)
        {
            // Overrides add items after calling this or instead of it. The node's own items are
            // added after this in OnMouseDown.
            contextMenuStrip.Items.Clear();
        }

        // -------------------------------------------------------------------------------------//
        // DetermineControlsToEnable
        //
        // Called when a new node is selected etc. Base does nothing
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        protected virtual void DetermineControlsToEnable()
        {
        }
 

        // -------------------------------------------------------------------------------------//
        // Dispose
        //
        // Releases the component list.
        //
        // Parameters
        // ------------
        // Inputs:
        // Outputs:
        // Initialization:
        // Post Requirements:
        //
        // -------------------------------------------------------------------------------------//
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // components owns the context menu and the two tree timers, so they are
                    // released here.
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    // The base Dispose runs even if disposing components throws.
                    base.Dispose(disposing);
                }            
            }
            else
            {
                base.Dispose(disposing);
            }
       }
    }
}
