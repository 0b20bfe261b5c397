/*
 * Wraps a single check box so that only user toggles reach the host. A click or key that flips the
 * box raises the base class's ValueChanged with the new bool. Every programmatic write goes
 * through Checked, which raises a guard flag that the CheckedChanged handler tests and returns on.
 * The guard is state shared between the Checked setter and the handler, so new code that writes
 * checkBox1.Checked directly will be reported to the host as a user action.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace T2Controls
{
    /// <summary>
    /// EVDARIA Control Framework CheckBox.
    /// </summary>
    /// <remarks>
    /// Provides a single CheckBox with a single Label.  Normally used for enabling/disabling of other controls, but may be used
    /// for any other sort of single check box.
    /// </remarks>
    public class EvdariaCheckBox : EvdariaControlBase
    {
        #region Fields
        private System.Windows.Forms.CheckBox checkBox1;
        private System.ComponentModel.Container components;
        /// <summary>
        /// True only while a Checked write is in progress; checkBox1_CheckedChanged tests it first,
        /// so that write raises no ValueChanged.
        /// </summary>
        private bool m_PreventRecursion;  
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public EvdariaCheckBox()
            : base()
        {
            // Stays false if InitializeComponent or UserInit throws, and the finally block then
            // hands the half-built control to the base class's Dispose before the exception
            // propagates.
            bool Succeeded = false;
            try
            {
                InitializeComponent();
                UserInit();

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
        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        /// <param name="disposing">true to release managed resources too.</param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally makes the base class dispose even if disposing the component
                // container throws.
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
        /// <summary>
        /// Creates and lays out the child controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(0, 0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(59, 17);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "Enable";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // EvdariaCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox1);
            this.Name = "EvdariaCheckBox";
            this.Size = new System.Drawing.Size(60, 17);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion method initializecomponent

        #region Properties
        /// <summary>
        /// Gets or sets whether the check box is checked or not.
        /// </summary>
        public bool Checked
        {
            get
            {
                return checkBox1.Checked;
            }

            set
            {
                // CheckedChanged fires synchronously inside the assignment below, so the flag must
                // be raised before it and lowered after it. A host that reverts a refused toggle
                // by setting Checked therefore causes no second ValueChanged. Writing the value
                // the box already holds raises no CheckedChanged at all.
                m_PreventRecursion = true;
                checkBox1.Checked = value;
                m_PreventRecursion = false;
            }
        }

        /// <summary>
        /// Gets or sets the label on the check box.
        /// </summary>
        public string LabelText
        {
            get
            {
                return checkBox1.Text;
            }

            set
            {
                checkBox1.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the size of the control.
        /// </summary>
        new public Size Size
        {
            get
            {
                return base.Size;

            }
            set
            {
                // This member hides Size rather than overriding it, so only callers holding an
                // EvdariaCheckBox reference also resize the inner check box. A call through a
                // base-class reference sets the outer size only.
                base.Size = value;
                checkBox1.Size = value;
            }
        }
        #endregion properties

        #region Method: UserInit
        /// <summary>
        /// User initialization.
        /// </summary>
        private void UserInit()
        {
            // Control init
            m_PreventRecursion = false;
            // Goes through the guarded setter, so the control starts checked without reporting a
            // change during construction.
            Checked = true; 
        }
        #endregion method userinit

        #region Method: Init
        /// <summary>
        /// Initializes the check box as checked or not and the label text.
        /// </summary>
        /// <param name="initValue">
        /// Initial value, true = checked, false = not checked.
        /// </param>
        /// <param name="checkBoxText">Test to go beside the check box.</param>
        public void Init(bool initValue, string checkBoxText)
        {
            // Also silent; the text is written straight to the inner check box, the same as
            // LabelText does.
            Checked = initValue;
            checkBox1.Text = checkBoxText;        
        }
        #endregion method init

        #region Method: checkBox1_CheckedChanged
        /// <summary>
        /// Processes a check change from a mouse click or keyboard activity.  
        /// </summary>
        /// <remarks>
        /// WARN: A Check/Uncheck is also generated by a programmatic set of Checked.  This may cause unexpected results.  This event may
        /// also generate a set of the Checked property if this event causes and edit to fail in the receiving class.  The Checked property
        /// does not generate this event unless it is a lcick of the check box or keystroke that toggles the state.  This avoids 
        /// confusion between programmatically getting/setting the the Checked property and user actions on the control.
        /// </remarks>
        /// <param name="sender">
        /// Who kicked this off, ignored:  instead check the custom parameter values. 
        /// </param>
        /// <param name="e">
        /// Unused but normal Windows call parameter. 
        /// </param>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (m_PreventRecursion)
                return;

            // Value carries the state after the toggle. Unlike the IP address control, this method
            // does not act on Accepted after the raise, so undoing a refused toggle is left to the
            // host writing Checked, which the guard keeps silent.
            ValueChangedEventArgs args = new ValueChangedEventArgs();
            args.Accepted = false;
            args.Value = checkBox1.Checked;
            RaiseValueChanged(this, args);
        }
        #endregion method checkBox1_CheckedChanged
    }
}
