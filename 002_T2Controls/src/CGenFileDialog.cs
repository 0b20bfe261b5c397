using System.Windows.Forms;
using TsUtils;
using T2Serializer;
using T2Config;

namespace T2Controls
{
	/// <summary>
	/// Holds the last filename, which starts empty.
	/// </summary>
	public class CGenFileDialog
	{
        // Private Data
        private string m_LastFilename;

        public CGenFileDialog()
		{
            m_LastFilename = "";
		}

    }
}
