using LidorSystems.IntegralUI.Lists;

namespace T2Controls
{
    /// <summary>
    /// Plain subitem without any editing control.
    /// </summary>
    public class EvdariaDummySubItem : TreeListViewSubItem
    {
        /// <summary>
        /// Passes the text straight to the base subitem; no editor control is attached.
        /// </summary>
        public EvdariaDummySubItem(string text)
            : base(text)
        {
        }
        public EvdariaDummySubItem()
        {
        }
    }
}
