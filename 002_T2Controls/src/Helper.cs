using System.Windows.Forms;

namespace T2Controls
{
    /// <summary>
    /// Empty class with only a default constructor.
    /// </summary>
    public class Helper
        {      
        
		public Helper()
        {
        }
		}    
}
