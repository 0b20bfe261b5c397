using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LidorSystems.IntegralUI.Lists;
using T2Config;

namespace T2Controls
{
    public class EvdariaSubItemTextNum : EvdariaSubItemWithTextBox
    {
        /// <summary>
        /// Read back by parsing the stored text, so -1 means no value is set.
        /// </summary>
        public Int32 Number
        {
            get
            {
                object number=null;
                ConvertToMyType(this.TextValue, ref number);
                // Throws if the stored text does not convert, since number then stays null when it is
                // unboxed.
                return (Int32)number;
            }
            set
            {
                this.TextValue = IntValueToString(value);
            }
        }
        public EvdariaSubItemTextNum(TreeListViewNode parent, Int32 initVal, Int32 maxValue, 
            Int32 width, String toolTipTxt)
            : base(parent, IntValueToString(-1), width, 8, HorizontalAlignment.Right, toolTipTxt)
        {
            bool bInitOk = false;
            try
            {
                // Must be set before Number, because later conversions check against it.
                m_MaxValue = maxValue;    
                this.Number = initVal;
                bInitOk = true;
            }
            finally
            {
                if (!bInitOk)
                {
                    this.Dispose(true);
                }
            }
        }
        /// <summary>
        /// Overwrite this function for converting the value to the String that is displayed in the
        /// subitem.
        /// </summary>
        /// <returns>The string to display in the subitem.</returns>
        protected override String GetTextForSubItem()
        {
            if ((ErrorInfo != null && ErrorInfo != "")) return ErrorInfo;
            // A negative number, meaning no value, is shown as "-" just like a disabled cell.
            if (Enabled && (Number >= 0))      return this.Number.ToString();
            else                               return "-";
        }
        /// <summary>
        /// Overwrite this function for converting the value to the string that is displayed in the
        /// number box.
        /// </summary>
        /// <returns>The string to display in the number box.</returns>
        protected override String GetTextForTextBox()
        {
            if (Number < 0)     return "-";
            else                return this.Number.ToString();
        }
        /// <summary>
        /// Overwrite this function for convertig the string from the number box into the content of this 
        /// subitem.
        /// </summary>
        /// <param name="txt">Text from numeric box</param>
        /// <param name="val">Converted text, if allowed e.g. if value inrange and also converted</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override Boolean ConvertToMyType(string txt, ref object obj)
        {
            Int32 val;

            // "-" is accepted and means no value, stored as -1; for example, clearing the field
            // gives -1.
            if (txt == "-")
            {
                obj = -1;
                return true;
            }
            val = 0;
            if(Helper.TextToInt(txt, ref val) == false)            return false;
            // Only 0 to m_MaxValue, inclusive, is accepted; for example, with a maximum of 255,
            // both 300 and -5 are refused.
            if ((val >= 0) && (val <= m_MaxValue))
            {
                obj = val;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Convert int to string.
        /// </summary>
        /// <param name="value">An integer value</param>
        /// <returns></returns>
        private static String IntValueToString(Int32 value)
        {
            // Any negative value becomes "-", which matches how ConvertToMyType reads it back.
            if (value < 0)          return "-";
            else                    return value.ToString();
        }
        #region variables
        private Int32 m_MaxValue;
        #endregion
    }
}
