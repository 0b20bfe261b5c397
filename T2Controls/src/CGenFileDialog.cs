using System;
using System.IO;
using System.Windows.Forms;
using TsUtils;
using T2Config;

namespace T2Controls
{
	/// <summary>
	/// Asks for a file to open or to save. The last chosen file is offered again by the next
	/// Browse of the same instance.
	/// </summary>
	public class CGenFileDialog : IDisposable
	{
        // Private Data
        private string m_LastFilename;

        public CGenFileDialog()
		{
            m_LastFilename = "";
		}

        /// <summary>
        /// Shows an open (open = true) or save dialog with the given filter, e.g.
        /// "Text (*.txt)|*.txt". Returns the chosen file, or "" if the user cancels.
        /// </summary>
        public string Browse(string filter, bool open)
        {
            using (FileDialog dlg = open ? (FileDialog)new OpenFileDialog() : new SaveFileDialog())
            {
                dlg.Filter = filter;
                dlg.CheckFileExists = open;
                if (m_LastFilename != "")
                {
                    dlg.InitialDirectory = Path.GetDirectoryName(m_LastFilename);
                    dlg.FileName = Path.GetFileName(m_LastFilename);
                }
                if (dlg.ShowDialog() != DialogResult.OK)
                    return "";
                m_LastFilename = dlg.FileName;
                return m_LastFilename;
            }
        }

        /// <summary>
        /// Nothing is held between calls; each dialog is released at the end of Browse.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
