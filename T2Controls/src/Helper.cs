using System.Globalization;
using System.Windows.Forms;

namespace T2Controls
{
    /// <summary>
    /// Conversion helpers shared by the editors.
    /// </summary>
    public class Helper
        {      
        
		public Helper()
        {
        }

        /// <summary>
        /// Reads an integer typed by the user; digit grouping of the current culture is allowed,
        /// e.g. "1,234" gives 1234. Returns false and leaves val unchanged if the text is no integer.
        /// </summary>
        public static bool TextToInt(string txt, ref int val)
        {
            int result;
            if (!int.TryParse(txt, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result))
                return false;
            val = result;
            return true;
        }
		}    
}
