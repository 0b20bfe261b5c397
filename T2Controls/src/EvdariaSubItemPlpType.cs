/*
 * Five combo box subitems, one for each PLP setting, each fixing the choices offered for one
 * config enum. Every constructor builds an array of enum values and an equal-length array of
 * display names, then hands both to the base Init along with the initial value, width and tooltip.
 * Init creates the combo box and stores the initial value. The typed property on each class is a
 * cast view of the base's SelectedObject, so reads and writes go through the base's state and its
 * text refresh.
 */
using System;
using System.Windows.Forms;
using LidorSystems.IntegralUI.Lists;
using T2Config;

namespace T2Controls
{
    /// <summary>
    /// Combobox subitem, used as PLP type selection.
    /// </summary>
    public class EvdariaSubItemPlpType : EvdariaSubItemWithComboBox
    {
        public tPlpType PlpType
        {
            // Unboxes the stored selection. It holds the initial value from Init until this setter
            // runs, or until a ValueChanged handler sets Accepted to true for a combo change.
            get { return (tPlpType) this.SelectedObject; }
            // Goes through the base setter, which also moves the combo box selection and rebuilds
            // the cell text, so no separate refresh is needed here.
            set { this.SelectedObject = value; }
        }
        public EvdariaSubItemPlpType(TreeListViewNode parent, tPlpType type, int width, string toolTipTxt)
        {
            bool bInitOk = false;
            try
            {
                // Values and names are passed as two parallel arrays of equal length, three each
                // here.
                object[] list = { tPlpType.Common, tPlpType.Type1, tPlpType.Type2 };
                string[] listName = { "Common", "Type 1", "Type 2" };
                this.Init(parent, list, listName, type, width, toolTipTxt);
                bInitOk = true;
            }
            finally
            {
                // bInitOk is still false here only when Init threw. The subitem is then disposed,
                // which clears its text and disposes any combo box already attached, while the
                // exception still leaves the constructor.
                if (!bInitOk)
                {
                    this.Dispose(true);
                }
            }

        }
    }
    /// <summary>
    /// Combobox subitem, used as PLP code rate selection.
    /// </summary>
    public class EvdariaSubItemPlpCodeRate : EvdariaSubItemWithComboBox
    {
        public tPlpCodeRate PlpCodeRate
        {
            get { return (tPlpCodeRate) this.SelectedObject; }
            set { this.SelectedObject = value; }
        }
        public EvdariaSubItemPlpCodeRate(TreeListViewNode parent, tPlpCodeRate cr, int width, string toolTipTxt)
        {
            bool bInitOk = false;
            try
            {
                // Eight rates are passed in this order, with 1/3 and 2/5 following 5/6 rather than
                // being sorted by rate.
                object[] list = { tPlpCodeRate.R_1_2, tPlpCodeRate.R_2_3, tPlpCodeRate.R_3_4, tPlpCodeRate.R_3_5,
                                          tPlpCodeRate.R_4_5, tPlpCodeRate.R_5_6, tPlpCodeRate.R_1_3, tPlpCodeRate.R_2_5 };
                string[] listName = { "1/2", "2/3", "3/4", "3/5", "4/5", "5/6", "1/3", "2/5" };
                this.Init(parent, list, listName, cr, width, toolTipTxt);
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
    }
    /// <summary>
    /// Combobox subitem, used as PLP constellation selection.
    /// </summary>
    public class EvdariaSubItemPlpModulation : EvdariaSubItemWithComboBox
    {
        public tPlpModulation PlpModulation
        {
            get { return (tPlpModulation)this.SelectedObject; }
            set { this.SelectedObject = value; }
        }
        public EvdariaSubItemPlpModulation(TreeListViewNode parent, tPlpModulation mod, int width, string toolTipTxt)
        {
            bool bInitOk = false;
            try
            {
                object[] list = {tPlpModulation.QPSK, tPlpModulation.QAM16, tPlpModulation.QAM64, tPlpModulation.QAM256 };
                string[] listName = { "QPSK", "16 QAM", "64 QAM", "256 QAM" };
                this.Init(parent, list, listName, mod, width, toolTipTxt);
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
    }
    /// <summary>
    /// Combobox subitem, used as PLP FEC type selection.
    /// </summary>
    public class EvdariaSubItemFecType : EvdariaSubItemWithComboBox
    {
        public tFecType FecType
        {
            get { return (tFecType)this.SelectedObject; }
            set { this.SelectedObject = value; }
        }
        public EvdariaSubItemFecType(TreeListViewNode parent, tFecType fec, int width, string toolTipTxt)
        {
            bool bInitOk = false;
            try
            {
                // Only two FEC frame sizes are offered, so the combo box gets two entries.
                object[] list={tFecType.Long16k, tFecType.Long64k };
                string[] listName={"16K", "64K"};
                this.Init(parent, list, listName, fec, width, toolTipTxt);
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
    }
    /// <summary>
    /// Combobox subitem, used as PLP Issy type selection.
    /// </summary>
    public class EvdariaSubItemIssyType : EvdariaSubItemWithComboBox
    {
        public tIssy Issy
        {
            get { return (tIssy)this.SelectedObject; }
            set { this.SelectedObject = value; }
        }
        public EvdariaSubItemIssyType(TreeListViewNode parent, tIssy issy, int width, string toolTipTxt)
        {
            bool bInitOk = false;
            try
            {
                object[] list = { tIssy.None, tIssy.Long, tIssy.Short };
                string[] listName = { "None", "Long", "Short" };
                this.Init(parent, list, listName, issy, width, toolTipTxt);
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
    }
}
