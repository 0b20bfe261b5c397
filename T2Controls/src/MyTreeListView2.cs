/*
 * A tree list view that keeps one current subitem and moves it with the keyboard, opening an
 * editor control on it when it has one. ProcessCmdKey offers navigation keys to the SpecialCmdKey
 * delegate first. The Next, Prev, Above and Below methods search the tree in depth-first order for
 * subitems whose runtime type derives from TreeListViewSubItem, then call OpenSubItem, which
 * closes the old subitem and selects the new one or shows its editor. Timers passed to SetTimers
 * delay showing editors while keys repeat quickly. ShowControl changes set m_UpdateNeeded, and
 * UpdateLayoutIfNeeded then runs a single layout pass.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using LidorSystems.IntegralUI.Lists;

namespace T2Controls
{
  public class MyTreeListView2 : TreeListView
  {
    /// <summary>
    /// Returning true marks the key as handled, so ProcessCmdKey returns without calling the base
    /// class.
    /// </summary>
    public delegate bool SpecialCmdKeyHandler(Keys keyData);
    /// <summary>
    /// When this is null, every key goes straight to the base class.
    /// </summary>
    public SpecialCmdKeyHandler SpecialCmdKey;

    /// <summary>
    /// Both timers are null until SetTimers runs, and showing an editor or navigating dereferences
    /// them, so SetTimers must be called before any of that.
    /// </summary>
    private Timer m_Timer1;
    private Timer m_Timer2;

    /// <summary>
    /// The node that owns this subitem can be removed from the tree later, so readers check it with
    /// IsOrphan before using it.
    /// </summary>
    private TreeListViewSubItem m_CurrentSelectedSubItem;
    /// <summary>
    /// Set by each navigation step and cleared when timer2 ticks 500 ms after the last step. While
    /// it is set, a move selects the cell without showing its editor.
    /// </summary>
    private bool m_Timer2Running;
    /// <summary>
    /// Set whenever a ShowControl value changes. UpdateLayoutIfNeeded clears it, so several changes
    /// share one layout pass.
    /// </summary>
    private bool m_UpdateNeeded;

    public MyTreeListView2()
    {
      try
      {
        SpecialCmdKey = null;
        m_Timer2Running = false;
        m_CurrentSelectedSubItem = null;
        m_UpdateNeeded = false;
      }
      catch
      {
        Dispose(true);
        throw;
      }
    }

    /// <summary>
    /// Timer2 (500 ms) marks a run of key presses as still going. Timer1 (250 ms) shows the editor
    /// once that run pauses.
    /// </summary>
    public void SetTimers(Timer timer1, Timer timer2)
    {
      m_Timer1 = timer1;
      m_Timer2 = timer2;
      m_Timer1.Interval = 250;
      m_Timer1.Tick += timer1_Tick;
      m_Timer2.Interval = 500;
      m_Timer2.Tick += timer2_Tick;
    }

    /// <summary>
    /// keyData carries its modifiers, so only these exact combinations match. Ctrl+Tab, for
    /// example, goes straight to the base class.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Check Tab / Shift+Tab / RET / All Arrows / Space
      if ((keyData == Keys.Tab) ||
        (keyData == (Keys.Shift | Keys.Tab)) ||
        (keyData == Keys.Return) ||
        (keyData == Keys.Right) ||
        (keyData == Keys.Left) ||
        (keyData == Keys.Up) ||
        (keyData == Keys.Down) ||
        (keyData == Keys.Space))
      {
        // Check for a special key handler
        if (SpecialCmdKey != null)
        {
          if (SpecialCmdKey(keyData) == true)
          {
            // Yes, special handler returned true (= handled)
            return true;
          }
        }
        // else let base class handle the keys
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Does not update the layout. Callers run UpdateLayoutIfNeeded afterwards. Returns whether
    /// there was a subitem to close.
    /// </summary>
    public bool CloseSubItem()
    {
      if (m_CurrentSelectedSubItem != null)
      {
        if ((m_CurrentSelectedSubItem.ShowControl == true) && (m_CurrentSelectedSubItem.Control != null))
        {
          m_UpdateNeeded = true;
          m_CurrentSelectedSubItem.ShowControl = false;
        }

        m_CurrentSelectedSubItem.Selected = false;
        m_CurrentSelectedSubItem = null;

        return true;
      }

      return false;
    }

    /// <summary>
    /// A null subItem just closes the current one. The result is true if anything changed; with no
    /// current subitem and a null argument it is false.
    /// </summary>
    public bool OpenSubItem(TreeListViewSubItem subItem, bool showControl)
    {
      bool closed = CloseSubItem();

      if (subItem != null)
      {
        // Keeps the tree's selected row on the row of the opened cell.
        SelectedNode = subItem.Parent;
      }

      m_CurrentSelectedSubItem = subItem;
      ShowSubItemControl(subItem, showControl);
      UpdateLayoutIfNeeded();

      return closed || (subItem != null);
    }

    /// <summary>
    /// Null subItem does nothing. Only ShowControl changes set m_UpdateNeeded; Selected changes do
    /// not.
    /// </summary>
    public void ShowSubItemControl(TreeListViewSubItem subItem, bool showControl)
    {
      if (subItem != null)
      {
        if (showControl == true)
        {
          // Cancels any delayed show from timer1, because the control is being shown now.
          m_Timer1.Stop();
          if ((subItem.ShowControl == false) && (subItem.Control != null))
          {
            m_UpdateNeeded = true;
            subItem.ShowControl = true;
          }
          // A cell whose editor is visible stays unselected, and only cells without an editor are
          // highlighted.
          subItem.Selected = (subItem.Control == null);
        }
        else
        {
          if ((subItem.ShowControl == true) && (subItem.Control != null))
          {
            m_UpdateNeeded = true;
            subItem.ShowControl = false;
          }
          subItem.Selected = true;
        }
      }
    }

    /// <summary>
    /// Returns true whenever the current subitem is still in the tree, even if the node is not an
    /// EvdariaConfigNode and nothing happens.
    /// </summary>
    public bool HandleKeyEnter()
    {
      bool handled = false;

      if (!IsOrphan(m_CurrentSelectedSubItem))
      {
        if (m_CurrentSelectedSubItem.Control != null)
        {
          // Enter toggles the editor: it opens a hidden one and closes a visible one.
          ShowSubItemControl(m_CurrentSelectedSubItem, !m_CurrentSelectedSubItem.ShowControl);
          // Without this, a pending timer1 tick could reopen an editor that Enter has just closed.
          m_Timer1.Stop();
          UpdateLayoutIfNeeded();
        }
        else
        {
          // Call DoubleClicked
          // Cells without an editor forward Enter to the node as a double-click at this subitem's
          // position.
          int subItemIndex = m_CurrentSelectedSubItem.Parent.SubItems.IndexOf(m_CurrentSelectedSubItem);
          EvdariaConfigNode node = m_CurrentSelectedSubItem.Parent as EvdariaConfigNode;
          if ((subItemIndex >= 0) && (node != null))
          {
            node.DoubleClicked(subItemIndex);
          }
        }
        handled = true;
      }
      return handled;
    }

    /// <summary>
    /// Arrows move only while no editor is visible. Otherwise this returns false, so the key goes
    /// to the base class and the open editor. stopAtEol keeps the move within the row, and
    /// keepLastOpen makes the row edge report handled without moving.
    /// </summary>
    public bool HandleKeyLeft()
    {
      bool handled = false;
      if (m_CurrentSelectedSubItem != null)
      {
        if ((m_CurrentSelectedSubItem.Control == null) || (m_CurrentSelectedSubItem.ShowControl == false))
        {
          handled = PrevSubItem(false, true, true);
        }
      }
      return handled;
    }

    public bool HandleKeyRight()
    {
      bool handled = false;
      if (m_CurrentSelectedSubItem != null)
      {
        if ((m_CurrentSelectedSubItem.Control == null) || (m_CurrentSelectedSubItem.ShowControl == false))
        {
          handled = NextSubItem(false, true, true);
        }
      }
      return handled;
    }

    /// <summary>
    /// Moves without showing the editor, unlike Tab.
    /// </summary>
    public bool HandleKeyUp()
    {
      bool handled = false;
      if (m_CurrentSelectedSubItem != null)
      {
        if ((m_CurrentSelectedSubItem.Control == null) || (m_CurrentSelectedSubItem.ShowControl == false))
        {
          handled = AboveSubItem(false);
        }
      }
      return handled;
    }

    public bool HandleKeyDown()
    {
      bool handled = false;
      if (m_CurrentSelectedSubItem != null)
      {
        if ((m_CurrentSelectedSubItem.Control == null) || (m_CurrentSelectedSubItem.ShowControl == false))
        {
          handled = BelowSubItem(false);
        }
      }
      return handled;
    }

    /// <summary>
    /// Crosses rows and shows the editor. Past the last editable subitem the search returns null,
    /// so the current subitem is closed.
    /// </summary>
    public bool HandleKeyTab()
    {
      return NextSubItem(true, false, false);
    }

    public bool HandleKeyShiftTab()
    {
      return PrevSubItem(true, false, false);
    }

    /// <summary>
    /// handled comes from the node's Toggle result, so keys the node ignores fall back to the base
    /// class.
    /// </summary>
    public bool HandleKeySpace()
    {
      bool handled = false;

      if (!IsOrphan(m_CurrentSelectedSubItem))
      {
        // Call Toggle
        int subItemIndex = m_CurrentSelectedSubItem.Parent.SubItems.IndexOf(m_CurrentSelectedSubItem);
        EvdariaConfigNode node = m_CurrentSelectedSubItem.Parent as EvdariaConfigNode;
        if ((subItemIndex >= 0) && (node != null))
        {
          handled = node.Toggle(subItemIndex);
        }
      }

      return handled;
    }

    /// <summary>
    /// Returns null for a subitem whose node is no longer in the tree.
    /// </summary>
    public TreeListViewSubItem GetCurrentSubItem()
    {
      if (!IsOrphan(m_CurrentSelectedSubItem))
      {
        return m_CurrentSelectedSubItem;
      }

      return null;
    }

    /// <summary>
    /// show asks for the editor, stopAtEol limits the search to the current row, and keepLastOpen
    /// keeps the current subitem when nothing follows. With no current subitem and the focus on
    /// this control, the search starts at index 0 of the selected node, or else of the first root
    /// node.
    /// </summary>
    public bool NextSubItem(bool show, bool stopAtEol, bool keepLastOpen)
    {
      TreeListViewSubItem newSubItem = null;

      if ((m_CurrentSelectedSubItem == null) && this.Focused)
      {
        if (SelectedNode != null)
        {
          newSubItem = GetNextSubItemOfNode(SelectedNode, 0, stopAtEol);
        }
        else
        {
          newSubItem = GetNextSubItemOfNode(Nodes[0], 0, stopAtEol);
        }
      }
      else if (!IsOrphan(m_CurrentSelectedSubItem))
      {
        // If a subItem is selected check it and all following subitems recursively when they are the last subitem of a node
        int idx = m_CurrentSelectedSubItem.Index;
        // Starts one past the current column, so the current subitem is never found again.
        newSubItem = GetNextSubItemOfNode(m_CurrentSelectedSubItem.Parent, idx + 1, stopAtEol);
      }

      // Returning true here leaves both timers unchanged.
      if ((newSubItem == null) && (keepLastOpen == true))
      {
        // Next available item is not visible, stay in last
        return true;
      }

      // Shows the editor right away only for a single key press, when no run of presses is going
      // on.
      bool retVal = OpenSubItem(newSubItem, !m_Timer2Running && show);

      // During a run of presses, restarting timer1 shows the editor 250 ms after the last move.
      if (m_Timer2Running && show)
      {
        m_Timer1.Stop();
        m_Timer1.Start();
      }
      // Each move restarts the 500 ms window, so holding a key keeps m_Timer2Running set.
      m_Timer2.Stop();
      m_Timer2.Start();
      m_Timer2Running = true;

      return retVal;
    }

    /// <summary>
    /// Finds the next editable subitem in document order with the same Index. Example: current
    /// Index 2 in row A; the rest of row A is scanned first, then following rows, and the first
    /// subitem with Index 2 wins. With no match it returns true without moving. It returns false
    /// only when there is no valid current subitem.
    /// </summary>
    public bool BelowSubItem(bool show)
    {
      if ((m_CurrentSelectedSubItem != null) && (!IsOrphan(m_CurrentSelectedSubItem)))
      {
        int lastEntryIdx = m_CurrentSelectedSubItem.Index;
        TreeListViewSubItem candidate = m_CurrentSelectedSubItem;
        candidate = GetNextSubItemOfNode(candidate.Parent, candidate.Index + 1, false);

        if (candidate != null)
        {
          do
          {
            if (candidate.Index == lastEntryIdx)
            {
              // Found subitem in the same column
              break;
            }
            else 
            {
              candidate = GetNextSubItemOfNode(candidate.Parent, candidate.Index + 1, false);
            }

          } while (candidate != null);

          if (candidate != null)
          {
            bool retVal = OpenSubItem(candidate, !m_Timer2Running && show);
            
            if (m_Timer2Running && show)
            {
              m_Timer1.Stop();
              m_Timer1.Start();
            }
            m_Timer2.Stop();
            m_Timer2.Start();
            m_Timer2Running = true;

            return retVal;
          }
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Mirror of BelowSubItem that searches backwards for the nearest earlier subitem in the same
    /// column.
    /// </summary>
    private bool AboveSubItem(bool show)
    {
      if ((m_CurrentSelectedSubItem != null) && (!IsOrphan(m_CurrentSelectedSubItem)))
      {
        int lastEntryIdx = m_CurrentSelectedSubItem.Index;
        TreeListViewSubItem candidate = m_CurrentSelectedSubItem;
        candidate = GetPrevSubItemOfNode(candidate.Parent, candidate.Index - 1, false);

        if (candidate != null)
        {
          do
          {
            if (candidate.Index == lastEntryIdx)
            {
              // Found subitem in the same column
              break;
            }
            else 
            {
              candidate = GetPrevSubItemOfNode(candidate.Parent, candidate.Index - 1, false);
            }

          } while (candidate != null);

          if (candidate != null)
          {
            bool retVal = OpenSubItem(candidate, !m_Timer2Running && show);
            
            if (m_Timer2Running && show)
            {
              m_Timer1.Stop();
              m_Timer1.Start();
            }
            m_Timer2.Stop();
            m_Timer2.Start();
            m_Timer2Running = true;

            return retVal;
          }
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Runs once per start, since it stops itself, and shows the editor of whatever subitem is
    /// current after the pause.
    /// </summary>
    private void timer1_Tick(object sender, EventArgs e)
    {
      m_Timer1.Stop();
      if (!IsOrphan(m_CurrentSelectedSubItem))
      {
        ShowSubItemControl(m_CurrentSelectedSubItem, true);
        UpdateLayoutIfNeeded();
      }
    }

    /// <summary>
    /// Moves the focus to a visible editor after the layout pass so that later keystrokes go to it.
    /// </summary>
    public void UpdateLayoutIfNeeded()
    {
      if (m_UpdateNeeded)
      {
        m_UpdateNeeded = false;
        UpdateLayout();
        if ((m_CurrentSelectedSubItem != null) && (m_CurrentSelectedSubItem.ShowControl == true) &&
          (m_CurrentSelectedSubItem.Control != null))
        {
          // Transfer focus to control
          m_CurrentSelectedSubItem.Control.Focus();
        }
      }
    }

    /// <summary>
    /// Runs once per start and ends the run of key presses, so the next move shows its editor at
    /// once.
    /// </summary>
    private void timer2_Tick(object sender, EventArgs e)
    {
      m_Timer2Running = false;
      m_Timer2.Stop();
    }

    /// <summary>
    /// True for null, for a missing parent, for any ancestor missing from its parent's Nodes, or
    /// for a top node missing from this view's Nodes. This catches subitems of removed nodes.
    /// </summary>
    private bool IsOrphan(TreeListViewSubItem subItem)
    {
      if (subItem == null)
      {
        return true;
      }

      TreeListViewNode parentNode = subItem.Parent;
      if (parentNode == null)
      {
        return true;
      }

      while (parentNode.Parent != null)
      {
        if (parentNode.Parent.Nodes.Contains(parentNode) == false)
        {
          return true;
        }
        parentNode = parentNode.Parent;
      }

      if (Nodes.Contains(parentNode) == false)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// If the node has no editable subitem from idx on and stopAtEol is false, the search goes on
    /// in depth-first order: first child, then next sibling, then the next sibling of the nearest
    /// ancestor that has one. Collapsed nodes are searched too.
    /// </summary>
    private TreeListViewSubItem GetNextSubItemOfNode(TreeListViewNode node, int idx, bool stopAtEol)
    {
      if (node == null)
      {
        return null;
      }

      TreeListViewSubItem newSubItem = CheckNodeForSubItems(node, idx);

      if ((newSubItem == null) && !stopAtEol)
      {
        // The code treats a null from Nodes[0] as having no children.
        TreeListViewNode candidate = node.Nodes[0];
        if (candidate == null)
        {
          candidate = node.NextNode;
          if (candidate == null)
          {
            TreeListViewNode nextNode = node.Parent;
            // Example: node is the last child of P, P is the last child of G, and G's next sibling
            // is H. The first pass finds no sibling of P and moves to G. The second pass sets the
            // candidate to H. If G has a parent, the third pass returns from H; otherwise the loop
            // exits and the recursion below starts at H.
            while ((nextNode != null))
            { 
              if (candidate != null)
              {
                return GetNextSubItemOfNode(candidate, 0, false);
              }
              candidate = nextNode.NextNode;
              nextNode = nextNode.Parent;
            }
            if (candidate == null)
            {
              return null;
            }
          }
        }
        return GetNextSubItemOfNode(candidate, 0, false);
      }
      return newSubItem;
    }

    /// <summary>
    /// Plain TreeListViewSubItem instances are skipped, and only derived types count as targets. An
    /// idx at or past Count gives null.
    /// </summary>
    private TreeListViewSubItem CheckNodeForSubItems(TreeListViewNode node, int idx)
    {
      if (node != null)
      {
        while (idx < node.SubItems.Count) 
        {
          if (node.SubItems[idx].GetType() != typeof(TreeListViewSubItem))
          {
            return node.SubItems[idx];
          }
          idx++;
        }
      }
      return null;
    }

    /// <summary>
    /// Unlike NextSubItem, it has no starting point when there is no current subitem. newSubItem
    /// stays null, so it either keeps the state or closes.
    /// </summary>
    private bool PrevSubItem(bool show, bool stopAtBol, bool keepLastOpen)
    {
      TreeListViewSubItem newSubItem = null;

      if (!IsOrphan(m_CurrentSelectedSubItem))
      {
        // If a subItem is selected check it and all preceding subitems recursively when they are the first subitem of a node
        int idx = m_CurrentSelectedSubItem.Index;
        newSubItem = GetPrevSubItemOfNode(m_CurrentSelectedSubItem.Parent, idx - 1, stopAtBol);
      }

      if ((newSubItem == null) && (keepLastOpen == true))
      {
        // Prev available item is not visible, stay in last
        return true;
      }

      bool retVal = OpenSubItem(newSubItem, !m_Timer2Running && show);

      if (m_Timer2Running && show)
      {
        m_Timer1.Stop();
        m_Timer1.Start();
      }
      m_Timer2.Stop();
      m_Timer2.Start();
      m_Timer2Running = true;

      return retVal;
    }

    /// <summary>
    /// Walks depth-first order backwards. Without a match in this node, it goes to the deepest last
    /// descendant of the previous sibling, or else to the parent, scanning each from its last
    /// subitem.
    /// </summary>
    private TreeListViewSubItem GetPrevSubItemOfNode(TreeListViewNode node, int idx, bool stopAtBol)
    {
      if (node == null)
      {
        return null;
      }

      TreeListViewSubItem newSubItem = CheckNodeForSubItemsBackwards(node, idx);

      if ((newSubItem == null) && !stopAtBol)
      {
        // Get last subitem of node above (even if it is expanded (or not...) !!!)
        TreeListViewNode prevNode = node.PrevNode;
        if (prevNode != null)
        {
          while (prevNode.Nodes.Count > 0)
          {
            prevNode = prevNode.Nodes[prevNode.Nodes.Count - 1];
          }
          return GetPrevSubItemOfNode(prevNode, prevNode.SubItems.Count - 1, false);
        }
        else
        {
          // No node above, go up one level
          TreeListViewNode parentNode = node.Parent;
          if (parentNode != null)
          {
            return GetPrevSubItemOfNode(parentNode, parentNode.SubItems.Count - 1, false);
          }
          return null;
        }
      }
      return newSubItem;
    }

    /// <summary>
    /// An idx of -1, such as Count - 1 for a node with no subitems, returns null at once.
    /// </summary>
    private TreeListViewSubItem CheckNodeForSubItemsBackwards(TreeListViewNode node, int idx)
    {
      if (node != null)
      {
        while (idx >= 0) 
        {
          if (node.SubItems[idx].GetType() != typeof(TreeListViewSubItem))
          {
            return node.SubItems[idx];
          }
          idx--;
        }
      }
      return null;
    }
  }
}
