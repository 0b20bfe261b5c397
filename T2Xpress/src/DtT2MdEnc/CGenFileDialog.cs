/*
 * Holds a last-used filename, set to an empty string on construction.
 */
using System.Windows.Forms;


namespace DtT2MdEnc
{
	/// <summary>
	/// Description of CGenFileDialog
	/// </summary>
	public class CGenFileDialog
	{
		private string m_LastFilename;

		public CGenFileDialog()
		{
			m_LastFilename = "";
		}
	}
}
