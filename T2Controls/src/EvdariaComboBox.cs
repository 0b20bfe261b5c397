/*
 * A drop-down list of items, each shown by its own name. A selection made by the user is offered
 * to the host through ValueChanged with the item as Value, and kept only if the host sets
 * Accepted; otherwise the previous item is selected again. SetSelection, SetNewList and Init
 * change the selection silently.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace T2Controls
{
    /// <summary>
    /// EVDARIA Control Framework ComboBox.
    /// </summary>
    public class EvdariaComboBox : EvdariaControlBase
    {
        /// <summary>
        /// One list entry: the item and the name shown for it.
        /// </summary>
        private class Entry
        {
            public object Item;
            public string Name;
            public Entry(object item, string name) { Item = item; Name = name; }
            public override string ToString() { return Name; }
        }

        #region Fields
        private System.Windows.Forms.ComboBox comboBox1;
        private System.ComponentModel.Container components;
        private bool m_PreventRecursion;
        private int m_SelectedIndex;
        #endregion Fields

        #region Constructor
        public EvdariaComboBox()
            : base()
        {
            bool Succeeded = false;
            try
            {
                InitializeComponent();
                m_SelectedIndex = -1;
                Succeeded = true;
            }
            finally
            {
                if (!Succeeded)
                    base.Dispose(true);
            }
        }
        #endregion constructor

        #region Method: Dispose
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                        components.Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion method dispose

        #region Method: InitializeComponent
        private void InitializeComponent()
        {
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // EvdariaComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBox1);
            this.Name = "EvdariaComboBox";
            this.Size = new System.Drawing.Size(80, 21);
            this.ResumeLayout(false);
        }
        #endregion method initializecomponent

        #region Public methods
        /// <summary>
        /// Fills the list, selects initSel and sets the tool tip. items and names pair by position.
        /// </summary>
        public void Init(object[] items, string[] names, object initSel, string toolTip)
        {
            ToolTipText = toolTip;
            m_ToolTip.SetToolTip(comboBox1, toolTip);
            comboBox1.BackColor = BackGroundColor;
            SetNewList(items, names, initSel);
        }

        /// <summary>
        /// As above for enum items; with sorted set the list is shown in alphabetical order.
        /// </summary>
        public void Init(bool sorted, Enum[] items, string[] names, Enum initSel, string toolTip)
        {
            comboBox1.Sorted = sorted;
            Init((object[])items, names, initSel, toolTip);
        }

        /// <summary>
        /// Replaces the list and selects initSel.
        /// </summary>
        public void SetNewList(object[] items, string[] names, object initSel)
        {
            m_PreventRecursion = true;
            comboBox1.BeginUpdate();
            comboBox1.Items.Clear();
            for (int i = 0; i < items.Length; i++)
                comboBox1.Items.Add(new Entry(items[i], names[i]));
            comboBox1.EndUpdate();
            m_PreventRecursion = false;
            SetSelection(initSel);
        }

        /// <summary>
        /// Selects the entry holding item (compared with Equals); none if the list lacks it.
        /// </summary>
        public void SetSelection(object item)
        {
            int index = -1;
            for (int i = 0; i < comboBox1.Items.Count && index < 0; i++)
            {
                if (((Entry)comboBox1.Items[i]).Item.Equals(item))
                    index = i;
            }
            m_PreventRecursion = true;
            comboBox1.SelectedIndex = index;
            m_PreventRecursion = false;
            m_SelectedIndex = index;
        }

        /// <summary>
        /// Gives the name of the selected entry; returns false if none is selected.
        /// </summary>
        public bool GetNewSelection(ref string text)
        {
            if (m_SelectedIndex < 0)
                return false;
            text = ((Entry)comboBox1.Items[m_SelectedIndex]).Name;
            return true;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Offers the user's selection to the host, or selects the previous entry again.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_PreventRecursion || comboBox1.SelectedIndex < 0 || comboBox1.SelectedIndex == m_SelectedIndex)
                return;

            ValueChangedEventArgs args = new ValueChangedEventArgs();
            args.Accepted = false;
            args.Value = ((Entry)comboBox1.SelectedItem).Item;
            RaiseValueChanged(this, args);
            if (args.Accepted)
            {
                m_SelectedIndex = comboBox1.SelectedIndex;
            }
            else
            {
                m_PreventRecursion = true;
                comboBox1.SelectedIndex = m_SelectedIndex;
                m_PreventRecursion = false;
            }
        }

        /// <summary>
        /// Follows Control.Enabled too (set by the grid cells), so the tint matches the state.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            m_Enabled = ((Control)this).Enabled;
            comboBox1.BackColor = BackGroundColor;
            base.OnEnabledChanged(e);
        }
        #endregion
    }
}
