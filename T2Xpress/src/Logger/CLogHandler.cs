/*
 * Collects timestamped log lines from any thread and later hands the whole batch to a
 * LogMsgControl in one call. Callers log through the SendLogMsg delegate, which appends under
 * m_Lock. ShowMessages swaps the filled buffer for an empty one under the same lock and passes the
 * old text to the control outside the lock.
 */
using System;
using System.Text;
using System.Windows.Forms;

using T2Controls;


namespace Logger
{
    class CLogHandler
    {
        private const int cMaxNumLogMsgs = 1000;

        LogHandlerType m_SendLogMsg;

        LogMsgControl m_LogMsgControl;

        // Use StringBuilder for better performance
        StringBuilder m_LogMsgsBuilder;

        // Using delagate so that this function can be called by all threads (including main-thread)
        public LogHandlerType SendLogMsg
        {
            get { return m_SendLogMsg; }
            set { m_SendLogMsg = value; }
        }

        /// <summary>
        /// Guards m_LogMsgsBuilder, including its swap in ShowMessages.
        /// </summary>
        readonly Object m_Lock = new Object();

        // constructor
        public CLogHandler(LogMsgControl logControl)
        {
            m_LogMsgControl = logControl;

            // The delegate starts bound to OnSendLogMsg, and the setter can replace it, after
            // which messages no longer reach this buffer.
            this.m_SendLogMsg = new LogHandlerType(OnSendLogMsg);
      
            m_LogMsgsBuilder = new StringBuilder();
        }

        // Using delagate so that this function can be called by all threads (including main-thread)
        void OnSendLogMsg(String msg)
        {
            lock (m_Lock)
            {
                if (m_LogMsgControl != null)
                {
                    DateTime now = DateTime.Now;

                    // Each line is the current time in the culture's general "G" format, then " :
                    // ", the message and a newline. With no control set, the message is dropped.
                    m_LogMsgsBuilder.Append(now.ToString("G") + " : " + msg + Environment.NewLine);
                }
            }
        }

        // Using delagate so that this function can be called by all threads (including main-thread)
        public void ShowMessages()
        {
            StringBuilder tmpBuilder = null;

            //Packing string list and Log message control update is two atomic operations and it should not be
            // Interleaved with another call to this function from another thread.
            lock (m_Lock)
            {
                if ((m_LogMsgControl != null) && ( m_LogMsgsBuilder.Length > 0))
                {
                    // Swapping the builder instead of copying it keeps the lock short, so loggers
                    // are not held up while the control updates. An empty buffer sends nothing.
                    tmpBuilder = m_LogMsgsBuilder;
                    m_LogMsgsBuilder = new StringBuilder();
                }
            }

            if (tmpBuilder!=null)
                m_LogMsgControl.SendLogMsg(tmpBuilder.ToString());
        }
    }
}
