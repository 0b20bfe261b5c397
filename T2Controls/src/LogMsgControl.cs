/*
 * Shows log lines, oldest first. SendLogMsg takes one or more lines separated by newlines; it
 * may be called from any thread and hands the lines to the UI thread itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace T2Controls
{
    /// <summary>
    /// Passes log text, e.g. to LogMsgControl.SendLogMsg.
    /// </summary>
    public delegate void LogHandlerType(string msg);

    /// <summary>
    /// Log message list.
    /// </summary>
    public class LogMsgControl : UserControl
    {
        #region Fields
        private System.Windows.Forms.ListBox listBox1;
        private System.ComponentModel.Container components;
        #endregion Fields

        public LogMsgControl()
        {
            InitializeComponent();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.IntegralHeight = false;
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox1.TabIndex = 0;
            // 
            // LogMsgControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listBox1);
            this.Name = "LogMsgControl";
            this.Size = new System.Drawing.Size(400, 150);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Appends the lines of msg and scrolls to the newest one.
        /// </summary>
        public void SendLogMsg(string msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new LogHandlerType(SendLogMsg), msg);
                return;
            }
            listBox1.BeginUpdate();
            foreach (string line in msg.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                if (line != "")
                    listBox1.Items.Add(line);
            }
            listBox1.EndUpdate();
            if (listBox1.Items.Count > 0)
                listBox1.TopIndex = listBox1.Items.Count - 1;
        }

    }
}
