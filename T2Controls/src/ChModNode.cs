/*
 * Builds the editable cells of a channel-model tree row and the row node that owns them. The small
 * cell classes wrap combo-box, check-box, numeric up-down and plain-text cells; each calls its
 * base Init and, if construction throws, disposes itself before rethrowing. EvdariaChModNode keeps
 * one TChModPathParams as its source of values. Edits arrive through the cells' ValueChanged
 * events and are written into it. UpdateSubItems then pushes the stored values back into the
 * cells, clamping delay and speed against limits derived from the RF frequency, the sample rate
 * and the path delays set by SetMinMaxPathDelays, and each handled edit ends by raising
 * ChModParamsChanged with the node as sender.
 */
using System;
using System.Windows.Forms;
using T2Config;
using LidorSystems.IntegralUI.Collections;
using LidorSystems.IntegralUI.Lists;

namespace T2Controls
{
    public class EvdariaSubItemILType : EvdariaSubItemWithComboBox
    {
        /// <summary>
        /// SelectedObject holds one of the boxed ints from the values array, so the cast back to
        /// int returns what Init was given.
        /// </summary>
        public int ILType { get { return (int)SelectedObject; } set { SelectedObject = value; } }
        public EvdariaSubItemILType(TreeListViewNode parent, int il, int width, string toolTipTxt)
        {
            try
            {
                // values and texts are paired by position: entry i of texts is the label shown for
                // entry i of values.
                var values = new object[] { 0, 1 };
                var texts = new string[] { "0", "1" };
                Init(parent, values, texts, il, width, toolTipTxt);
            }
            catch
            {
                // If Init throws, the partly built cell releases its resources before the
                // exception continues to the caller.
                base.Dispose(true);
                throw;
            }
        }
    }

    public class EvdariaSubItemCheckBox : EvdariaSubItemWithCheckBoxImage
    {
        /// <summary>
        /// Hides the base CheckState with a plain bool view over base.Checked.
        /// </summary>
        public new bool CheckState { get { return base.Checked; } set { base.Checked = value; } }
        public EvdariaSubItemCheckBox(TreeListViewNode parent, bool initChecked, int width, string toolTipTxt)
        {
            try
            {
                Init(parent, initChecked);

            }
            catch
            {
                ((IDisposable)this).Dispose();
                throw;
            }
        }
    }

    public class EvdariaSubItemUpDownNum : EvdariaSubItemWithNumUpDown
    {
        private int m_MinValue, m_MaxValue;
        /// <summary>
        /// m_DecToText formats values for editing, and for display when no display converter is
        /// set; m_DecToDisplayText only changes the text returned by GetTextForSubItem.
        /// </summary>
        private EvdariaNumUpDown.DecToTextConvertor m_DecToText, m_DecToDisplayText;

        /// <summary>
        /// Decimal.ToInt32 drops any fraction, truncating toward zero.
        /// </summary>
        public int Number { get { return Decimal.ToInt32(Value); } set { Value = value; } }

        public EvdariaSubItemUpDownNum(TreeListViewNode parent, int initVal, int minVal, int maxVal, int width, string toolTipTxt, EvdariaNumUpDown.DecToTextConvertor decToText, EvdariaNumUpDown.DecToTextConvertor decToDisplayText)
        {
            int step = 1;
            try
            {
                m_MinValue = minVal;
                m_MaxValue = maxVal;
                m_DecToText = decToText;
                m_DecToDisplayText = decToDisplayText;
                // Both the increment and the larger increment are 1, so the value moves in whole
                // steps; TextToDecimal comes from the base class and DecimalToText below supplies
                // the reverse conversion.
                Init(parent, step, step, false, minVal, maxVal, initVal, 1, TextToDecimal, DecimalToText, width, toolTipTxt);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        public EvdariaSubItemUpDownNum(TreeListViewNode parent, int initVal, int minVal, int maxVal, int width, string toolTipTxt, EvdariaNumUpDown.DecToTextConvertor decToText)
        {
            int step = 1;
            try
            {
                m_MinValue = minVal;
                m_MaxValue = maxVal;
                m_DecToText = decToText;
                m_DecToDisplayText = null;
                // Same as the full constructor but with no display converter, so GetTextForSubItem
                // falls back to m_DecToText.
                Init(parent, step, step, false, minVal, maxVal, initVal, 1, TextToDecimal, DecimalToText, width, toolTipTxt);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        public EvdariaSubItemUpDownNum(TreeListViewNode parent, int initVal, int minVal, int maxVal, int width, string toolTipTxt)
        {
            int step = 1;
            try
            {
                m_MinValue = minVal;
                m_MaxValue = maxVal;
                // With no converters, both editing and display use the grouped integer format.
                m_DecToText = null;
                m_DecToDisplayText = null;
                Init(parent, step, step, false, minVal, maxVal, initVal, 1, TextToDecimal, DecimalToText, width, toolTipTxt);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }


        /// <summary>
        /// Negative values show as "-" before any converter is tried; when a converter is set, its
        /// own return value becomes the result.
        /// </summary>
        private bool DecimalToText(decimal dec, ref string txt)
        {
            if (dec < 0) { txt = "-"; return true; }
            if (m_DecToText != null) return m_DecToText(dec, ref txt);
            // The commas ask for the current culture's digit grouping, so 1234567 shows as
            // 1,234,567 under an English culture, and zero shows as 0 because of the final 0
            // placeholder.
            txt = dec.ToString("#,###,####,##0");
            return true;
        }
        protected override string GetTextForSubItem()
        {
            string txt;
            // A non-empty ErrorInfo replaces the number in the cell.
            if (null != ErrorInfo && "" != ErrorInfo) { return ErrorInfo; }
            // Disabled cells and negative numbers show "-". The display converter is preferred
            // over m_DecToText, and the converters' bool results are ignored here.
            if (Enabled && Number >= 0)
            {
                txt = null;
                if (m_DecToDisplayText != null)
                {
                    m_DecToDisplayText(Number, ref txt);
                }

                else if (m_DecToText != null)
                {
                    m_DecToText(Number, ref txt);
                }
                else
                { 
                    txt = Number.ToString("#,###,####,##0");
                }
                return txt;

            }
            return "-";
        }
    }

    public class EvdariaSubItemUpDownDouble : EvdariaSubItemWithNumUpDown
    {
        private decimal m_MinValue, m_MaxValue;
        /// <summary>
        /// The setter goes through new Decimal(double), so the up-down works in decimal while
        /// callers see a double.
        /// </summary>
        public double Level { get { return Decimal.ToDouble(Value); } set { Value = new Decimal (value); } }

        public EvdariaSubItemUpDownDouble(TreeListViewNode parent, double initVal, double minVal, double maxVal, int width, string toolTipTxt)
        {
            try
            {
                Decimal val, maxInc, inc;
                m_MinValue = new Decimal(minVal);
                m_MaxValue = new Decimal(maxVal);
                val = new Decimal(initVal);
                maxInc = new Decimal (10);
                // Fine step 0.01 and coarse step 10; SetParams repeats these same values, so the
                // steps stay the same after new bounds are set.
                inc = new Decimal(0.01);
                Init(parent, inc, maxInc, false, m_MinValue, m_MaxValue, val, 100, TextToDecimal,
                     DecimalToText, width, toolTipTxt);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }


        /// <summary>
        /// Replaces the bounds and the current value while keeping the constructor's steps, and
        /// also overwrites m_MinValue and m_MaxValue.
        /// </summary>
        public void SetParams(double initVal, double minVal, double maxVal)
        {
            Decimal val, maxInc, inc;
            m_MinValue = new Decimal(minVal);
            m_MaxValue = new Decimal(maxVal);
            val = new Decimal(initVal);
            maxInc = new Decimal(10);
            inc = new Decimal(0.01);
            SetParams(inc, maxInc, false, m_MinValue, m_MaxValue, val, 100);
        }

        /// <summary>
        /// Uses scientific notation when the magnitude is below 0.01 or at least 1000, otherwise up
        /// to two decimals. For example, 1500 gives a log10 of about 3.18 and so "1.5e+3"; 0.005
        /// gives about -2.3 and so "5.0e-3"; 12.3456 gives "12.35"; exactly 0.01 gives -2 and stays
        /// "0.01".
        /// </summary>
        private bool DecimalToText(decimal dec, ref string txt)
        {
            double val = Decimal.ToDouble(dec);
            // Zero skips the logarithm, whose result would be negative infinity and would pick
            // scientific form, so it shows as "0".
            if (dec != 0)
            {
                double lg10abs = Math.Log10(Math.Abs(val));
                if (lg10abs < -2 || lg10abs >= 3)
                {
                    txt = val.ToString("0.0#e+0");
                }
                else
                {
                    txt = val.ToString("#0.##");
                }
            }
            else
            {
                txt = val.ToString("#0.##");
            }
            return true;
        }
        /// <summary>
        /// Uses the same format choice as DecimalToText, but a non-empty ErrorInfo comes first and
        /// a disabled cell shows "-".
        /// </summary>
        protected override string GetTextForSubItem()
        {
            if (null != ErrorInfo && "" != ErrorInfo) { return ErrorInfo; }

            if (false == Enabled) return "-";

            double val = Decimal.ToDouble(Value);
            if (Value != 0)
            {
                double lg10abs = Math.Log10(Math.Abs(val));
                if (lg10abs < -2 || lg10abs >= 3) return val.ToString("0.0#e+0");
            }
            return val.ToString("#0.##");
        }
    }

    public class EvdariaSubItemCmPathType : EvdariaSubItemWithComboBox
    {
        /// <summary>
        /// SelectedObject holds a boxed tCmType from the values array, so the cast returns the enum
        /// as given.
        /// </summary>
        public tCmType CmPathType { get { return (tCmType)SelectedObject; } set { SelectedObject = value; } }
        public EvdariaSubItemCmPathType(TreeListViewNode parent, tCmType type, int width, string toolTipTxt)
        {
            try
            {
                var values = new object[] { tCmType.uqCONSTANT_DELAY, tCmType.uqCONSTANT_DOPPLER,
                                    tCmType.uqRAYLEIGH_JAKES, tCmType.uqRAYLEIGH_GAUSSIAN };
                // Each label matches the enum value at the same position in values.
                var texts = new string[] { "CONSTANT_DELAY", "CONSTANT_DOPPLER", "RAYLEIGH_JAKES", "RAYLEIGH_GAUSSIAN" };
                Init(parent, values, texts, type, width, toolTipTxt);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }
    }

    public class EvdariaSubItemItemInfo : EvdariaSubItemWithoutControl
    {
        /// <summary>
        /// Text-only cell with no editing control; ItemInfo reads and writes its TextValue.
        /// </summary>
        public string ItemInfo { get { return TextValue; } set { TextValue = value; } }
        public EvdariaSubItemItemInfo(TreeListViewNode parent, string initText, int width)
            : base(parent, initText, width)
        { }
    }



    // $Description: This is one standard channel model node in the tree control
    // $End
    public class EvdariaChModNode : EvdariaConfigNode, IDisposable
    {
        /// <summary>
        /// The seven properties map fixed column positions 0 to 6 to typed cells. Each setter
        /// replaces the entry already at that index, so SubItems must hold at least that many
        /// entries before any of them is assigned.
        /// </summary>
        private EvdariaSubItemItemInfo SubItemPathId
        {
            get { return (EvdariaSubItemItemInfo)SubItems[0]; }
            set { ((ObjectCollection)SubItems)[0] = value; }
        }
        private EvdariaSubItemCmPathType SubItemCmPathType
        {
            get { return (EvdariaSubItemCmPathType)SubItems[1]; }
            set { ((ObjectCollection)SubItems)[1] = value; }
        }
        private EvdariaSubItemUpDownDouble SubItemAtten
        {
            get { return (EvdariaSubItemUpDownDouble)SubItems[2]; }
            set { ((ObjectCollection)SubItems)[2] = value; }
        }
        private EvdariaSubItemUpDownDouble SubItemDelay
        {
            get { return (EvdariaSubItemUpDownDouble)SubItems[3]; }
            set { ((ObjectCollection)SubItems)[3] = value; }
        }
        private EvdariaSubItemUpDownDouble SubItemPhase
        {
            get { return (EvdariaSubItemUpDownDouble)SubItems[4]; }
            set { ((ObjectCollection)SubItems)[4] = value; }
        }
        private EvdariaSubItemUpDownDouble SubItemSpeed
        {
            get { return (EvdariaSubItemUpDownDouble)SubItems[5]; }
            set { ((ObjectCollection)SubItems)[5] = value; }
        }
        private EvdariaSubItemItemInfo SubItemDoppler
        {
            get { return (EvdariaSubItemItemInfo)SubItems[6]; }
            set { ((ObjectCollection)SubItems)[6] = value; }
        }

        /// <summary>
        /// Holds the values the cells show. The event handlers write into it, and UpdateSubItems
        /// may clamp its delay and speed.
        /// </summary>
        private TChModPathParams m_ChModPathParams;

        public event EventHandler ChModParamsChanged;

        protected void RaiseChModParamsChanged(object sender, EventArgs e)
        {
            // Copying the delegate to a local before the null test keeps a handler removed between
            // the test and the call from causing a call through null.
            EventHandler handler = ChModParamsChanged;
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Returns 0 (the bitwise complement of -1) when the other node is also a EvdariaChModNode, and
        /// -1 for any other node type. Channel-model rows therefore compare as equal to each other
        /// and sort before other nodes.
        /// </summary>
        public override int CompareTo(EvdariaConfigNode otherNode)
        {
            int comparison = -1;
            if (otherNode as EvdariaChModNode != null) comparison = ~comparison;
            return comparison;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public EvdariaChModNode()
        {
            try
            {
                // The default RF of 1000000 and sample rate of 100000 feed the delay and speed
                // limits computed in UpdateSubItems.
                m_SwmRfFreq = 1000000;
                m_SwmSampRate = 100000;
                m_MinPathsDelay = 0;
                m_MaxPathsDelay = 0;
                m_ChModPathParams = new TChModPathParams();
                StyleFromParent = false;
                // Adds eight empty sub-items so indexes 0 to 6 exist for the typed cells to
                // replace.
                for (UInt32 ii = 8; ii > 0; ii--)
                {
                    SubItems.Add(new TreeListViewSubItem());
                }
                {

                    SubItemPathId = new EvdariaSubItemItemInfo(this, (Index + 1).ToString(), 35);
                    SubItemCmPathType = new EvdariaSubItemCmPathType(this, tCmType.uqCONSTANT_DELAY, 200,
                        "Type of simulated transmission path");
                    SubItemCmPathType.ShowControl = false;
                    SubItemAtten = new EvdariaSubItemUpDownDouble(this, 0, 0, 60, 80, "Attenuation in dB");
                    SubItemAtten.ShowControl = false;
                    // These bounds are only initial; UpdateSubItems replaces them with limits
                    // derived from the sample rate and path delays.
                    SubItemDelay = new EvdariaSubItemUpDownDouble(this, 0, -999, 999, 80, "Delay in us");
                    SubItemDelay.ShowControl = false;
                    SubItemPhase = new EvdariaSubItemUpDownDouble(this, 0, -360, 360, 80, "Phase in degrees");
                    SubItemPhase.ShowControl = false;
                    SubItemSpeed = new EvdariaSubItemUpDownDouble(this, 0, -999, 999, 80, "Speed in km/h");
                    SubItemSpeed.ShowControl = false;
                    SubItemDoppler = new EvdariaSubItemItemInfo(this, "0", 80);
                    // Runs before the ValueChanged handlers are attached, so this first sync of
                    // the cells happens with no handlers hooked up.
                    UpdateSubItems();
                }

                SubItemCmPathType.ValueChanged += OnTypeChanged;
                SubItemAtten.ValueChanged += OnAttenChanged;
                SubItemDelay.ValueChanged += OnDelayChanged;
                SubItemPhase.ValueChanged += OnPhaseChanged;
                SubItemSpeed.ValueChanged += OnSpeedChanged;

            }
            catch
            {
                // On failure, Dispose clears any sub-items and child nodes already added, then the
                // exception is rethrown.
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Removes from the front until each collection is empty, disposing every sub-item and then
        /// every child node; taking index 0 each time means no entry is skipped as the collection
        /// shrinks.
        /// </summary>
        private void ClearNodes()
        {
            TreeListViewNode node;
            if (0 < SubItems.Count)
            {
                do
                {
                    TreeListViewSubItem subItem = SubItems[0];
                    SubItems.RemoveAt(0);
                    if (null != subItem) ((IDisposable)subItem).Dispose();

                } while (0 < SubItems.Count);


            }

            if (0 < Nodes.Count)
            {
                do
                {
                    node = Nodes[0];
                    Nodes.RemoveAt(0);
                    if (null != node) ((IDisposable)node).Dispose();

                } while (0 < Nodes.Count);


            }
        }

        public TChModPathParams GetChModPathParams()
        {
            // Returns a new TChModPathParams filled from the stored one by op_Assign, not the
            // field itself.
            TChModPathParams res = new TChModPathParams();
            res.op_Assign(m_ChModPathParams);
            return res;
        }
        public void SetChModPathParams(TChModPathParams pars)
        {
            // Writes into the existing field object, then resyncs the cells, which may clamp the
            // delay and speed just stored.
            m_ChModPathParams.op_Assign(pars);
            UpdateSubItems();
        }

        private long m_SwmRfFreq;
        /// <summary>
        /// Each setter here reruns UpdateSubItems, since the RF, the sample rate, the attenuation
        /// and the delay all feed cell values or limits.
        /// </summary>
        public long SwmRfFreq { get { return m_SwmRfFreq; } set { m_SwmRfFreq = value; UpdateSubItems(); } }
        private int m_SwmSampRate;
        public int SwmSampRate { get { return m_SwmSampRate; } set { m_SwmSampRate = value; UpdateSubItems(); } }

        public double AttenDb { get { return m_ChModPathParams.AttenDb; } set { m_ChModPathParams.AttenDb = value; UpdateSubItems(); } }
        public double DelayUs { get { return m_ChModPathParams.DelayUs; } set { m_ChModPathParams.DelayUs = value; UpdateSubItems(); } }

        public void UpdatePathNum()
        {
            // The shown number is Index plus one, so call this after rows move to keep it in step.
            SubItemPathId.ItemInfo = (Index + 1).ToString();
        }

        double m_MinPathsDelay, m_MaxPathsDelay;
        public void SetMinMaxPathDelays(double min, double max)
        {
            // The two values shift the delay window computed in UpdateSubItems.
            m_MinPathsDelay = min; m_MaxPathsDelay = max; UpdateSubItems();
        }

        /// <summary>
        /// Copies the stored type, attenuation, delay, phase and speed into the cells and enables
        /// columns by type. It then clamps the delay, and the speed when it is enabled, against
        /// derived bounds, writes the clamped values back into m_ChModPathParams, and refreshes the
        /// Doppler text.
        /// </summary>
        public void UpdateSubItems()
        {
            double newVal, minVal, minInt, maxInt, sr, rf;
            tCmType type;
            bool resync = false;
            double doppler;

            SubItemPathId.ItemInfo = (Index + 1).ToString();

            if (SubItemCmPathType.CmPathType != m_ChModPathParams.Type)
            {
                SubItemCmPathType.CmPathType = m_ChModPathParams.Type;
                resync = true;
            }

            if (SubItemAtten.Level != m_ChModPathParams.AttenDb)
            {
                SubItemAtten.Level = m_ChModPathParams.AttenDb;
                resync = true;
            }

            if (SubItemDelay.Level != m_ChModPathParams.DelayUs)
            {
                SubItemDelay.Level = m_ChModPathParams.DelayUs;
                resync = true;
            }

            if (SubItemPhase.Level != m_ChModPathParams.PhaseDeg)
            {
                SubItemPhase.Level = m_ChModPathParams.PhaseDeg;
                resync = true;
            }



            // The limits and the Doppler below depend on the RF, the sample rate and the other
            // paths' delays too, so they are worked out on every call.
            if (SubItemSpeed.Level != m_ChModPathParams.SpeedKmph)
            {
                SubItemSpeed.Level = m_ChModPathParams.SpeedKmph;
            }

            // CONSTANT_DELAY uses phase only; CONSTANT_DOPPLER uses phase, speed and Doppler; any
            // other type uses speed and Doppler but not phase.
            type = m_ChModPathParams.Type;
            if (type == tCmType.uqCONSTANT_DELAY)
            {
                SubItemPhase.Enabled = true;
                SubItemSpeed.Enabled = false;
                SubItemDoppler.Enabled = false;
            }
            else if (type == tCmType.uqCONSTANT_DOPPLER)
            {
                SubItemPhase.Enabled = true;
                SubItemSpeed.Enabled = true;
                SubItemDoppler.Enabled = true;
            }
            else
            {
                SubItemPhase.Enabled = false;
                SubItemSpeed.Enabled = true;
                SubItemDoppler.Enabled = true;
            }



            // The delay margin is 8.192e9 divided by the sample rate: 81920 at the default 100000.
            // A zero rate leaves it at 0.
            minVal = 0;
            sr = m_SwmSampRate;
            if (sr != 0)
                minVal = 8.192e9 / sr;

            // maxInt serves as the lower bound and minInt as the upper: with both path delays at 0
            // and a rate of 100000, the window runs from -81920 to 81920.
            maxInt = Math.Ceiling(m_MaxPathsDelay - minVal);
            minInt = Math.Floor(m_MinPathsDelay + minVal);
            newVal = m_ChModPathParams.DelayUs;

            // Clamping is written back to the stored delay; with that window, a delay of 90000
            // becomes 81920.
            if (newVal < maxInt) newVal = maxInt;
            else if (newVal > minInt) newVal = minInt;

            m_ChModPathParams.DelayUs = newVal;
            SubItemDelay.Level = newVal;
            // SetParams takes the value, then the lower bound, then the upper, so maxInt comes
            // before minInt here.
            SubItemDelay.SetParams(newVal, maxInt, minInt);


            // Skipped for CONSTANT_DELAY, so the stored speed and the Doppler text keep their
            // previous values.
            if (SubItemSpeed.Enabled)
            {
                //Formula: DOPPLER_[Hz] = SPEED*[Km/h] * RF[Hz] / 1080e6
                newVal = m_ChModPathParams.SpeedKmph;
                minVal = 0;
                maxInt = 0;

                rf = m_SwmRfFreq;
                if (rf != 0)
                {
                    if (type == tCmType.uqRAYLEIGH_GAUSSIAN)
                    {
                        sr = m_SwmSampRate;
                        // With the defaults, the Gaussian bounds are 0.00324 and 3240 km/h; 3240
                        // km/h at 1 MHz is 3 Hz of Doppler.
                        minVal = (sr * 0.0324) / (rf);
                        maxInt = (sr * 32400000) / (rf);
                    }
                    else if (type == tCmType.uqCONSTANT_DOPPLER || type == tCmType.uqRAYLEIGH_JAKES)
                    {
                        sr = m_SwmSampRate;
                        // With the defaults, the bounds are 0.0216 and 10800 km/h, which at 1 MHz
                        // is 10 Hz of Doppler.
                        minVal = (sr * 0.216) / (rf);
                        maxInt = (sr * 108000000) / (rf);
                    }
                    // Adding half a hundredth before rounding to hundredths moves the lower bound
                    // up: 0.0216 becomes Round(2.66)/100 = 0.03, and 0.00324 becomes 0.01.
                    minVal = Math.Round(minVal * 100 + 0.5) / 100;
                }

                // With an RF of 0, both bounds stay 0, so the speed is forced to 0.
                if (newVal < minVal)
                    newVal = minVal;
                else if (newVal > maxInt)
                    newVal = maxInt;
                m_ChModPathParams.SpeedKmph = newVal;

                SubItemSpeed.Level = newVal;
                SubItemSpeed.SetParams(newVal, minVal, maxInt);

                // Uses the clamped speed: the default minimum of 0.03 km/h at 1 MHz gives about
                // 2.78e-5 Hz, whose truncated logarithm of -4 selects scientific form, "2.78e-5".
                doppler = m_ChModPathParams.SpeedKmph * m_SwmRfFreq / 1.08e9;
                string txt;
                if (doppler != 0)
                {
                    // The logarithm is truncated toward zero before the test. Values between 0.001
                    // and 0.01 give -2 and so stay in fixed-point form here, unlike in
                    // EvdariaSubItemUpDownDouble. Example: 0.005 gives "0.01".
                    double lg10abs = (int)Math.Log10(Math.Abs(doppler));
                    if (lg10abs < -2 || lg10abs >= 3)
                    {
                        txt = doppler.ToString("0.0#e+0");
                    }
                    else
                    {
                        // The fixed form keeps at least one decimal here, so 3 shows as "3.0".
                        txt = doppler.ToString("#0.0#");
                    }
                }
                else
                {
                    txt = doppler.ToString("#0.0#");
                }
                SubItemDoppler.ItemInfo = txt;
            }
        }

        /// <summary>
        /// Each handler stores the new value, accepts the edit, and resyncs the cells, which may
        /// clamp the value. It then raises ChModParamsChanged with the node as sender and the
        /// original event args.
        /// </summary>
        private void OnTypeChanged(object sender, ValueChangedEventArgs e)
        {
            m_ChModPathParams.Type = (tCmType)e.Value;
            e.Accepted = true;
            UpdateSubItems();
            RaiseChModParamsChanged(this, e);
        }
        private void OnAttenChanged(object sender, ValueChangedEventArgs e)
        {
            // The numeric cells deliver their value as a boxed decimal, so it is unboxed as
            // decimal before being converted to double.
            m_ChModPathParams.AttenDb = Decimal.ToDouble((Decimal)e.Value);
            e.Accepted = true;
            UpdateSubItems();
            RaiseChModParamsChanged(this, e);
        }
        private void OnDelayChanged(object sender, ValueChangedEventArgs e)
        {
            m_ChModPathParams.DelayUs = Convert.ToDouble((decimal)e.Value);
            e.Accepted = true;
            UpdateSubItems();
            RaiseChModParamsChanged(this, e);
        }
        private void OnPhaseChanged(object sender, ValueChangedEventArgs e)
        {
            m_ChModPathParams.PhaseDeg = Convert.ToDouble((decimal)e.Value);
            e.Accepted = true;
            UpdateSubItems();
            RaiseChModParamsChanged(this, e);
        }
        private void OnSpeedChanged(object sender, ValueChangedEventArgs e)
        {

            m_ChModPathParams.SpeedKmph = Convert.ToDouble((Decimal)e.Value);
            e.Accepted = true;
            UpdateSubItems();
            RaiseChModParamsChanged(this, e);
        }
        /// <summary>
        /// Clicks and double-clicks do nothing on this row, and Toggle returns false for every
        /// column.
        /// </summary>
        public override void LeftMouseClicked(int column)
        { }
        public override bool Toggle(int column) { return false; }
        public override void DoubleClicked(int column) { }

        /// <summary>
        /// Records the clicked node and column, then lets the parent node build the menu, passing
        /// this row as the node.
        /// </summary>
        public override void CreateContextMenu(ContextMenuStrip contextMenuStrip, int column, EvdariaConfigNode node)
        {

            ContextMenuNode = node;
            ContextMenuColumn = column;

            EvdariaConfigNode parentNode = Parent as EvdariaConfigNode;
            if (parentNode != null) parentNode.CreateContextMenu(contextMenuStrip, column, this);
        }


        /// <summary>
        /// Clears sub-items and child nodes first; base.Dispose is in finally, so it runs even if
        /// clearing throws. Nothing is done when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearNodes();
                }
                finally
                {
                    base.Dispose();
                }
            }
        }

        /// <summary>
        /// Sealed, so derived types change cleanup through Dispose(bool); finalization is
        /// suppressed after the managed cleanup.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
