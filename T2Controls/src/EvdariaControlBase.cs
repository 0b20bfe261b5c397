/*
 * Provides an editor base control that owns a tooltip, keeps its own enabled flag to choose a
 * background color, and lets subclasses report a user edit through ValueChanged. Handlers answer
 * by setting Accepted on the same args object the subclass passed in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace T2Controls
{
    /// <summary>
    /// Raised by the editors when the user changes a value. The handler sets e.Accepted to keep it.
    /// </summary>
    public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);

    public class ValueChangedEventArgs : EventArgs
    {
        private object m_value;
        private bool m_accepted;

        public object Value
        {
            get {return m_value;}
            set {m_value = value;}
        }

        public bool Accepted
        {
            get { return m_accepted; }
            set { m_accepted = value; }
        }
    }

    public  class EvdariaControlBase : UserControl
    {
        public  EvdariaControlBase ()
        {
            try
            {
                m_ToolTip = new System.Windows.Forms.ToolTip();
                Enabled = true;
            }
            catch
            {
                // If creating the tooltip or setting Enabled throws, the partly built control is
                // disposed before the exception is rethrown unchanged.
                Dispose(true);
                throw;          
            }

        }

        public event ValueChangedEventHandler ValueChanged;

        /// <summary>
        /// sender is passed on to the handlers. Nothing happens when no handler is attached.
        /// </summary>
        protected void RaiseValueChanged(object sender, T2Controls.ValueChangedEventArgs e)
        {
            // With no handler attached, e is left untouched, so Accepted keeps its default of
            // false.
            if ((ValueChanged != null))
                ValueChanged(sender, e);
        }

        protected ToolTip m_ToolTip;

        private string m_pToolTipText;
        public string ToolTipText
        {

            get 
            {
                return m_pToolTipText;
            }
            set
            {
                m_pToolTipText = value;
            }       
        }
        protected Color BackGroundColor
        {
            get
            {
                // Enabled editors get the pale blue background; disabled ones get the system
                // window color.
                if (m_Enabled)
                    return Color.FromArgb(230, 245, 255);
                else
                    return System.Drawing.SystemColors.Window;
            }
        }

        protected bool m_Enabled;

        // allow base control to be disabled.
        public bool Enabled
        {
            // Writes both the inherited Enabled and m_Enabled, so BackGroundColor follows this
            // setting; the getter reads only m_Enabled.
            set
            {
                base.Enabled = value;
                m_Enabled  = value; 
            }
            get
            {
                return m_Enabled;                
            }
        }
    }
}
