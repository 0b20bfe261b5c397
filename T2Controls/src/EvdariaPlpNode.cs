/*
 * Represents one PLP as a row of an IntegralUI tree-list. The node holds a TT2PlpParams record and
 * a set of typed sub-item cells, one per column indexed by SubItemIndex, and keeps the two in
 * step. The constructor takes a free id from the shared PlpIdAdmin, builds the cells from a fresh
 * parameter set and subscribes to their ValueChanged events; each handler writes the edited value
 * into PlpParams, marks it accepted and raises PlpParamsChanged. Check-box columns are flipped
 * through LeftMouseClicked or Toggle, and the source column opens a PlpSourceDialog on
 * double-click. SetPlpParams pushes a whole record into the cells and moves the id reservation,
 * while Dispose hands the id back and disposes cells and child nodes.
 */
using System;
using System.Windows.Forms;
using LidorSystems.IntegralUI.Lists;

using T2Config;

namespace T2Controls
{
    /// <summary>
    /// Node type for a single PLP row. It holds a PLP id reserved in PlpIds from construction until
    /// Cleanup, so the node has to be disposed before its id is returned to the pool.
    /// </summary>
    public class EvdariaPlpNode : EvdariaConfigNode, IDisposable
    {
        #region Events
        /// <summary>
        /// Raised after an accepted change to the node's parameters, with the node as sender. Cell
        /// edits and the source dialog pass a ValueChangedEventArgs, but check-box toggles and
        /// double-clicks on other columns pass EventArgs.Empty, so handlers must not assume one
        /// argument type.
        /// </summary>
        public event EventHandler PlpParamsChanged;
        #endregion

        #region Fields

        /// <summary>
        /// Column positions of the cells in SubItems. The same numbers are the column indices
        /// passed to LeftMouseClicked, Toggle and DoubleClicked, so reordering members moves both
        /// the cell and the column it answers to.
        /// </summary>
        private enum SubItemIndex
        {
            IDX_PLP_ID = 0,
            IDX_GROUP = 1,
            IDX_PLP_TYPE = 2,
            IDX_PLP_MUTE = 3,
            IDX_PLP_MOD = 4,
            IDX_PLP_COD = 5,
            IDX_PLP_FEC = 6,
            IDX_HEM = 7,
            IDX_NPD = 8,
            IDX_ISSY = 9,
            IDX_ISSYBUFS = 10,
            IDX_TDESIGN = 11,
            IDX_IL_TYPE = 12,
            IDX_IL_LENGTH = 13,
            IDX_FRAME_ITV = 14,
            IDX_FIRST_FRAME = 15,
            IDX_ROTATION = 16,
            IDX_INBAND_A = 17,
            IDX_OTHER_INBAND = 18,
            IDX_INBAND_B = 19,
            IDX_FF_FLAG = 20,
            IDX_FIRST_RF = 21,
            IDX_NUM_BLOCKS = 22,
            IDX_INFILE = 23,
            /// <summary>
            /// IDX_COUNT is 25 while the last named index is 23, so the constructor adds 25 cells,
            /// indices 0 to 24, and the ones at 24 have no typed accessor and stay plain
            /// TreeListViewSubItem objects.
            /// </summary>
            IDX_COUNT = 25
        }

        /// <summary>
        /// Shared id allocator. The node reserves its PlpId here and hands it back in SetPlpParams
        /// and Cleanup.
        /// </summary>
        private PlpIdAdmin PlpIds;
        /// <summary>
        /// Working parameter set that the cell handlers edit in place. GetPlpParams hands out a new
        /// object filled from it, and SetPlpParams overwrites it only after the new PLP id has been
        /// reserved.
        /// </summary>
        private T2Config.TT2PlpParams PlpParams;
        /// <summary>
        /// T-design value supplied from outside through SetTDesign. It only affects display, where
        /// DecTDesignToText2 shows it in place of a stored T-design of 0, and it is reset to 0 by
        /// the constructor and by SetPlpParams.
        /// </summary>
        private int ComputedTDesign;

        #endregion

        #region SubItem properties

        /// <summary>
        /// Each accessor below casts the cell at its fixed index to the type the constructor stored
        /// there. Reading one while that slot still holds a plain placeholder throws
        /// InvalidCastException, and the setter swaps the whole cell in the SubItems list.
        /// </summary>
        private EvdariaSubItemTextNum SubItemPlpId
        {
            get { return (EvdariaSubItemTextNum)this.SubItems[(int)SubItemIndex.IDX_PLP_ID]; }
            set { this.SubItems[(int)SubItemIndex.IDX_PLP_ID] = value; }
        }

        private EvdariaSubItemTextNum SubItemGroupId
        {
            get { return (EvdariaSubItemTextNum)this.SubItems[(int)SubItemIndex.IDX_GROUP]; }
            set { this.SubItems[(int)SubItemIndex.IDX_GROUP] = value; }
        }
        private EvdariaSubItemCheckBox SubItemPlpMute
        {
            get { return (EvdariaSubItemCheckBox)this.SubItems[(int)SubItemIndex.IDX_PLP_MUTE]; }
            set { this.SubItems[(int)SubItemIndex.IDX_PLP_MUTE] = value; }
        }

        private EvdariaSubItemPlpType SubItemPlpType
        {
            get { return (EvdariaSubItemPlpType)this.SubItems[(int)SubItemIndex.IDX_PLP_TYPE]; }
            set { this.SubItems[(int)SubItemIndex.IDX_PLP_TYPE] = value; }
        }

        private EvdariaSubItemPlpModulation SubItemPlpMod
        {
            get { return (EvdariaSubItemPlpModulation)this.SubItems[(int)SubItemIndex.IDX_PLP_MOD]; }
            set { this.SubItems[(int)SubItemIndex.IDX_PLP_MOD] = value; }
        }

        private EvdariaSubItemPlpCodeRate SubItemPlpCod
        {
            get { return (EvdariaSubItemPlpCodeRate)this.SubItems[(int)SubItemIndex.IDX_PLP_COD]; }
            set { this.SubItems[(int)SubItemIndex.IDX_PLP_COD] = value; }
        }

        private EvdariaSubItemFecType SubItemPlpFec
        {
            get { return (EvdariaSubItemFecType)this.SubItems[(int)SubItemIndex.IDX_PLP_FEC]; }
            set { this.SubItems[(int)SubItemIndex.IDX_PLP_FEC] = value; }
        }

        private EvdariaSubItemCheckBox SubItemHem
        {
            get { return (EvdariaSubItemCheckBox)this.SubItems[(int)SubItemIndex.IDX_HEM]; }
            set { this.SubItems[(int)SubItemIndex.IDX_HEM] = value; }
        }

        private EvdariaSubItemCheckBox SubItemNpd
        {
            get { return (EvdariaSubItemCheckBox)this.SubItems[(int)SubItemIndex.IDX_NPD]; }
            set { this.SubItems[(int)SubItemIndex.IDX_NPD] = value; }
        }

        private EvdariaSubItemIssyType SubItemIssy
        {
            get { return (EvdariaSubItemIssyType)this.SubItems[(int)SubItemIndex.IDX_ISSY]; }
            set { this.SubItems[(int)SubItemIndex.IDX_ISSY] = value; }
        }

        private EvdariaSubItemUpDownNum SubItemIssyBufs
        {
            get { return (EvdariaSubItemUpDownNum)this.SubItems[(int)SubItemIndex.IDX_ISSYBUFS]; }
            set { this.SubItems[(int)SubItemIndex.IDX_ISSYBUFS] = value; }
        }

        private EvdariaSubItemUpDownNum SubItemTDesign
        {
            get { return (EvdariaSubItemUpDownNum)this.SubItems[(int)SubItemIndex.IDX_TDESIGN]; }
            set { this.SubItems[(int)SubItemIndex.IDX_TDESIGN] = value; }
        }

        private EvdariaSubItemILType SubItemILType
        {
            get { return (EvdariaSubItemILType)this.SubItems[(int)SubItemIndex.IDX_IL_TYPE]; }
            set { this.SubItems[(int)SubItemIndex.IDX_IL_TYPE] = value; }
        }

        private EvdariaSubItemUpDownNum SubItemILLength
        {
            get { return (EvdariaSubItemUpDownNum)this.SubItems[(int)SubItemIndex.IDX_IL_LENGTH]; }
            set { this.SubItems[(int)SubItemIndex.IDX_IL_LENGTH] = value; }
        }

        private EvdariaSubItemUpDownNum SubItemFrameItv
        {
            get { return (EvdariaSubItemUpDownNum)this.SubItems[(int)SubItemIndex.IDX_FRAME_ITV]; }
            set { this.SubItems[(int)SubItemIndex.IDX_FRAME_ITV] = value; }
        }

        private EvdariaSubItemUpDownNum SubItemFirstFrame
        {
            get { return (EvdariaSubItemUpDownNum)this.SubItems[(int)SubItemIndex.IDX_FIRST_FRAME]; }
            set { this.SubItems[(int)SubItemIndex.IDX_FIRST_FRAME] = value; }
        }

        private EvdariaSubItemCheckBox SubItemRotation
        {
            get { return (EvdariaSubItemCheckBox)this.SubItems[(int)SubItemIndex.IDX_ROTATION]; }
            set { this.SubItems[(int)SubItemIndex.IDX_ROTATION] = value; }
        }

        private EvdariaSubItemCheckBox SubItemInBandA
        {
            get { return (EvdariaSubItemCheckBox)this.SubItems[(int)SubItemIndex.IDX_INBAND_A]; }
            set { this.SubItems[(int)SubItemIndex.IDX_INBAND_A] = value; }
        }

        private EvdariaSubItemCheckBox SubItemOtherInBand
        {
            get { return (EvdariaSubItemCheckBox)this.SubItems[(int)SubItemIndex.IDX_OTHER_INBAND]; }
            set { this.SubItems[(int)SubItemIndex.IDX_OTHER_INBAND] = value; }
        }

        private EvdariaSubItemCheckBox SubItemInBandB
        {
            get { return (EvdariaSubItemCheckBox)this.SubItems[(int)SubItemIndex.IDX_INBAND_B]; }
            set { this.SubItems[(int)SubItemIndex.IDX_INBAND_B] = value; }
        }

        private EvdariaSubItemCheckBox SubItemFfFlag
        {
            get { return (EvdariaSubItemCheckBox)this.SubItems[(int)SubItemIndex.IDX_FF_FLAG]; }
            set { this.SubItems[(int)SubItemIndex.IDX_FF_FLAG] = value; }
        }

        private EvdariaSubItemUpDownNum SubItemFirstRf
        {
            get { return (EvdariaSubItemUpDownNum)this.SubItems[(int)SubItemIndex.IDX_FIRST_RF]; }
            set { this.SubItems[(int)SubItemIndex.IDX_FIRST_RF] = value; }
        }

        private EvdariaSubItemUpDownNum SubItemNumBlocks
        {
            get { return (EvdariaSubItemUpDownNum)this.SubItems[(int)SubItemIndex.IDX_NUM_BLOCKS]; }
            set { this.SubItems[(int)SubItemIndex.IDX_NUM_BLOCKS] = value; }
        }

        private EvdariaSubItemItemInfo SubItemInfile
        {
            get { return (EvdariaSubItemItemInfo)this.SubItems[(int)SubItemIndex.IDX_INFILE]; }
            set { this.SubItems[(int)SubItemIndex.IDX_INFILE] = value; }
        }

        #endregion

        #region Constructor / Destructor / Dispose

        /// <summary>
        /// The result follows int.CompareTo on the two ids, e.g. id 2 against id 7 gives a negative
        /// value. A null argument, or one of another node type, leaves retval at -1.
        /// </summary>
        public override int CompareTo(EvdariaConfigNode otherNode)
        {
            int retval = -1;
            EvdariaPlpNode otherPlpNode;

            otherPlpNode = otherNode as EvdariaPlpNode;
            if (otherPlpNode != null)
            {
                // PLP rows compare by their PLP ids; a PLP row sorts before any other node type.
                retval = PlpParams.PlpId.CompareTo(otherPlpNode.PlpParams.PlpId);
            }

            return retval;
        }

        public EvdariaPlpNode(PlpIdAdmin plpIds)
        {
            // OK turns true only after the last subscription. The finally block reads it to
            // dispose a half-built node when any step throws, and the exception still propagates
            // to the caller.
            bool OK = false;

            try
            {
                PlpIds = plpIds;

                // The id comes from the allocator, not from the caller, and the parameters, the
                // PRBS source and the PLP id cell all start from it. Every later change to the id
                // also has to go through PlpIds.
                int plpId = plpIds.GetFreePlpId();

                PlpParams = new T2Config.TT2PlpParams(plpId);

                ComputedTDesign = 0;

                //////////////////////////////////////////////////////
                this.StyleFromParent = false;

                //////////////////////////////////////////////////////
                // Create and initialize sub-items
                for (uint i = (uint)SubItemIndex.IDX_PLP_ID; i < (uint)SubItemIndex.IDX_COUNT; i++)
                {
                    // Placeholders make SubItems long enough for the typed setters below, which
                    // replace existing slots by index rather than appending.
                    this.SubItems.Add(new LidorSystems.IntegralUI.Lists.TreeListViewSubItem());
                }
                //1
                SubItemPlpId = new EvdariaSubItemTextNum(this, PlpParams.PlpId, 255, 39
                    , "Unique identification of PLP in a T2 system, range 0..255");
                SubItemPlpId.ShowControl = false;

                //2
                SubItemGroupId = new EvdariaSubItemTextNum(this, PlpParams.GroupId, 255, 39
                    , "Identifies the group to which the PLP is associated, range 0..255");
                SubItemGroupId.ShowControl = false;

                //3
                SubItemPlpType = new EvdariaSubItemPlpType(this, PlpParams.Type, 71, "PLP type");
                SubItemPlpType.ShowControl = false;

                //4
                SubItemPlpMute = new EvdariaSubItemCheckBox(this, PlpParams.Mute, 32, "PLP mute");

                //5
                SubItemPlpMod = new EvdariaSubItemPlpModulation(this, PlpParams.Modulation, 74, "PLP modulation");
                SubItemPlpMod.ShowControl = false;

                //6
                SubItemPlpCod = new EvdariaSubItemPlpCodeRate(this, PlpParams.CodeRate, 49, "PLP code rate");
                SubItemPlpCod.ShowControl = false;

                //7
                SubItemPlpFec = new EvdariaSubItemFecType(this, PlpParams.FecType, 49, "PLP FEC type");
                SubItemPlpFec.ShowControl = false;

                //8
                SubItemHem = new EvdariaSubItemCheckBox(this, PlpParams.Hem, 32, "High Efficiency Mode");

                //9
                SubItemNpd = new EvdariaSubItemCheckBox(this, PlpParams.Npd, 31, "Null Packet Deletion");

                //10
                SubItemIssy = new EvdariaSubItemIssyType(this, PlpParams.Issy, 57, "ISSY insertion");
                SubItemIssy.ShowControl = false;

                // Passes 0 and 2097152 as the buffer-size limits and renders with DecToText, so
                // the top value shows with group separators, e.g. 2,097,152 in an English culture.
                SubItemIssyBufs = new EvdariaSubItemUpDownNum(this, PlpParams.IssyBufs, 0, 2097152
                    , 75, "Requested receiver buffer size", this.DecToText);
                SubItemIssyBufs.ShowControl = false;

                // Two converters are passed. DecTDesignToText shows 0 as Auto, while
                // DecTDesignToText2 can show ComputedTDesign in place of 0.
                SubItemTDesign = new EvdariaSubItemUpDownNum(this, PlpParams.IssyTDesign, 0, 99999999
                    , 82, "Design delay in units of T; 0 = automatic", this.DecTDesignToText,
                    this.DecTDesignToText2);
                SubItemTDesign.ShowControl = false;

                //Disable T_Design and IssyBufs if ISSY off... and update when changed
                if (this.PlpParams.Issy == tIssy.ISSY_OFF)
                {
                    SubItemIssyBufs.Enabled = false;
                    SubItemTDesign.Enabled = false;
                }
                else
                {
                    SubItemIssyBufs.Enabled = true;
                    SubItemTDesign.Enabled = true;
                }

                //11
                SubItemILType = new EvdariaSubItemILType(this, PlpParams.TimeIlType, 38, "Type of time interleaving");
                SubItemILType.ShowControl = false;

                String ilLengthToolTip = "if IL Type=0; The number of TI blocks per IL frame";
                ilLengthToolTip += "\nif IL Type=1; The number of T2 frames to which each IL frame is mapped";

                SubItemILLength = new EvdariaSubItemUpDownNum(this, PlpParams.TimeIlLength, 0, 255
                    , 47, ilLengthToolTip);
                SubItemILLength.ShowControl = false;

                // The frame interval's lower limit is 1, unlike the other counts here, which start
                // at 0.
                SubItemFrameItv = new EvdariaSubItemUpDownNum(this, PlpParams.FrameInterval, 1, 255
                    , 47, "T2-frame interval for the PLP");
                SubItemFrameItv.ShowControl = false;

                SubItemFirstFrame = new EvdariaSubItemUpDownNum(this, PlpParams.FirstFrameIdx
                    , 0, 254, 47
                    , "Index of the first T2 frame where the PLP occurs");
                SubItemFirstFrame.ShowControl = false;

                SubItemRotation = new EvdariaSubItemCheckBox(this, PlpParams.Rotation, 32
                    , "Constellation rotation");

                //SubItem12a
                SubItemInBandA = new EvdariaSubItemCheckBox(this, PlpParams.InBandASig, 45
                    , "In-band signalling information");

                //subitem12b
                SubItemOtherInBand = new EvdariaSubItemCheckBox(this, PlpParams.AllOtherPlpInBand, 37
                    , "Other PLPs");
                //12b enabled if 12a set
                SubItemOtherInBand.Enabled = SubItemInBandA.CheckState;

                // In-band B is left enabled here whatever the T2 version; SetT2Version is what
                // disables it for version 1.
                SubItemInBandB = new EvdariaSubItemCheckBox(this, PlpParams.InBandBSig, 45
                    , "In-band signalling information");

                SubItemFfFlag = new EvdariaSubItemCheckBox(this, PlpParams.FfFlag, 32,
                    "Type 1 PLP occurs on the same RF channel in each T2 frame");
                SubItemFfFlag.ShowControl = false;

                // The first RF index is held to 0..6.
                SubItemFirstRf = new EvdariaSubItemUpDownNum(this, PlpParams.FirstRfIdx, 0
                    , 6, 38
                    , "Index of the first RF channel where the Type 1 PLP occurs");
                SubItemFirstRf.ShowControl = false;

                SubItemNumBlocks = new EvdariaSubItemUpDownNum(this, PlpParams.NumBlocks
                    , 0, 1023, 57
                    , "Number of blocks");
                SubItemNumBlocks.ShowControl = false;

                //subitem15
                //Fair bit of default config set by TT2PlpParams.
                //Set up PRBS generator

                PlpParams.PlpSource = new T2Config.TPlpInPrbs(plpId + 4096, 0, 0, 0);

                // The source set just above gets the PLP id plus 4096 as its first argument, e.g.
                // id 5 gives 4101, so PLPs created with different ids pass different values. This
                // label matches that source and is the same text SetPlpParams and DoubleClicked
                // use for TPlpInPrbs, so the three places have to change together.
                SubItemInfile = new EvdariaSubItemItemInfo(this, "O151 PRBS", 188);

                //////////////////////////////////////////////////////
                // Handle item value changed events
                SubItemPlpId.ValueChanged += new ValueChangedEventHandler(this.OnPlpIdChanged);
                // Together with the PLP id subscription just above, these 15 cells are the only
                // ones wired to handlers. The check-box columns are not wired; their changes
                // arrive through LeftMouseClicked and Toggle.
                SubItemGroupId.ValueChanged += new ValueChangedEventHandler(this.OnGroupChanged);
                SubItemPlpType.ValueChanged += new ValueChangedEventHandler(this.OnPlpTypeChanged);
                SubItemPlpMod.ValueChanged += new ValueChangedEventHandler(this.OnPlpModulationChanged);
                SubItemPlpCod.ValueChanged += new ValueChangedEventHandler(this.OnCodeRateChanged);
                SubItemPlpFec.ValueChanged += new ValueChangedEventHandler(this.OnFecTypeChanged);
                SubItemIssy.ValueChanged += new ValueChangedEventHandler(this.OnIssyChanged);
                SubItemIssyBufs.ValueChanged += new ValueChangedEventHandler(this.OnIssyBufsChanged);
                SubItemTDesign.ValueChanged += new ValueChangedEventHandler(this.OnTDesignChanged);
                SubItemILType.ValueChanged += new ValueChangedEventHandler(this.OnTimeIlTypeChanged);
                SubItemILLength.ValueChanged += new ValueChangedEventHandler(this.OnTimeIlLengthChanged);
                SubItemFrameItv.ValueChanged += new ValueChangedEventHandler(this.OnFrameIntervalChanged);
                SubItemFirstFrame.ValueChanged += new ValueChangedEventHandler(this.OnFirstFrameIdxChanged);
                SubItemFirstRf.ValueChanged += new ValueChangedEventHandler(this.OnFirstRfIdxChanged);
                SubItemNumBlocks.ValueChanged += new ValueChangedEventHandler(this.OnNumBlocksChanged);

                OK = true;

            }
            finally
            {
                // Dispose runs Cleanup, which returns the reserved id to PlpIds and disposes
                // whatever cells and children were already created.
                if (!OK)
                {
                    Dispose();
                }
            }
        }

        /// <summary>
        /// Gives back the PLP id first, then drains SubItems and Nodes from the front. Each entry
        /// is removed before it is disposed, so a dispose that throws still leaves that entry out
        /// of the collection; null entries are skipped.
        /// </summary>
        private void Cleanup()
        {
            PlpIds.ReturnPlpId(PlpParams.PlpId);

            while (this.SubItems.Count > 0)
            {
                TreeListViewSubItem subItem = this.SubItems[0];
                this.SubItems.RemoveAt(0);
                if (subItem != null)
                {
                    ((IDisposable)subItem).Dispose();
                }
            }

            // Child nodes are drained the same way as the cells.
            while (this.Nodes.Count > 0)
            {
                TreeListViewNode childNode = this.Nodes[0];
                this.Nodes.RemoveAt(0);
                if (childNode != null)
                {
                    ((IDisposable)childNode).Dispose();
                }
            }
        }

        #endregion

        #region properties

        #endregion

        #region public methods
        /// <summary>
        /// Builds a new TT2PlpParams seeded with the id shown in the PLP id cell, then copies this
        /// node's parameters into it with op_Assign, so callers receive a new object rather than
        /// the PlpParams field.
        /// </summary>
        public T2Config.TT2PlpParams GetPlpParams()
        {
            T2Config.TT2PlpParams retval = new T2Config.TT2PlpParams(SubItemPlpId.Number);

            retval.op_Assign(PlpParams);

            return retval;
        }

        /// <summary>
        /// Loads a full parameter set. Every cell is set from plp first, then the PLP id
        /// reservation is moved, and only if that succeeds is plp copied into PlpParams with
        /// op_Assign.
        /// </summary>
        public void SetPlpParams(T2Config.TT2PlpParams plp)
        {
            // A new record drops any T-design computed for the previous one, so a stored 0 shows
            // as Auto until SetTDesign is called again.
            ComputedTDesign = 0;

            SubItemPlpCod.PlpCodeRate = plp.CodeRate;
            SubItemPlpFec.FecType = plp.FecType;
            SubItemFfFlag.CheckState = plp.FfFlag;
            SubItemFirstFrame.Number = plp.FirstFrameIdx;
            SubItemFirstRf.Number = plp.FirstRfIdx;
            SubItemFrameItv.Number = plp.FrameInterval;
            SubItemGroupId.Number = plp.GroupId;
            SubItemHem.CheckState = plp.Hem;
            SubItemInBandA.CheckState = plp.InBandASig;
            // Other-in-band follows in-band A here just as it does after a click.
            SubItemOtherInBand.Enabled = plp.InBandASig;
            SubItemOtherInBand.CheckState = plp.AllOtherPlpInBand;
            SubItemInBandB.CheckState = plp.InBandBSig;
            SubItemIssy.Issy = plp.Issy;

            if (plp.Issy == tIssy.ISSY_OFF)
            {
                SubItemIssyBufs.Enabled = false;
                SubItemTDesign.Enabled = false;
            }
            else
            {
                SubItemIssyBufs.Enabled = true;
                SubItemTDesign.Enabled = true;
            }

            SubItemIssyBufs.Number = plp.IssyBufs;
            SubItemTDesign.Number = plp.IssyTDesign;
            SubItemPlpMod.PlpModulation = plp.Modulation;
            SubItemNpd.CheckState = plp.Npd;
            SubItemNumBlocks.Number = plp.NumBlocks;
            SubItemPlpId.Number = plp.PlpId;
            SubItemRotation.CheckState = plp.Rotation;
            SubItemILLength.Number = plp.TimeIlLength;
            SubItemILType.ILType = plp.TimeIlType;
            SubItemPlpType.PlpType = plp.Type;
            SubItemPlpMute.CheckState = plp.Mute;

            // The source type is matched exactly with GetType, so a subclass of one of these four
            // types falls through to the exception. That throw comes after the cells are updated
            // but before the id or PlpParams change.
            if (plp.PlpSource.GetType() == typeof(T2Config.TPlpInFile))
            {
                SubItemInfile.ItemInfo = System.IO.Path.GetFileName(((T2Config.TPlpInFile)(plp.PlpSource)).TsFile);
            }
            else if (plp.PlpSource.GetType() == typeof(T2Config.TPlpPsInFile))
            {
                SubItemInfile.ItemInfo = System.IO.Path.GetFileName(((T2Config.TPlpPsInFile)(plp.PlpSource)).TsFile)
                    + " (Partial)";
            }
            else if (plp.PlpSource.GetType() == typeof(T2Config.TPlpInPrbs))
            {
                SubItemInfile.ItemInfo = "O151 PRBS";
            }
            else if (plp.PlpSource.GetType() == typeof(T2Config.TPlpVvModel))
            {
                SubItemInfile.ItemInfo = "V&V Model";
            }
            else
            {
                throw (new ApplicationException("Unsupported PLP source"));
            }

            // The old id is released first so that a set carrying the node's current id can be
            // allocated again. Example: the node holds 3 and plp asks for 5. If AllocPlpId reports
            // 5 taken, 3 is reserved again, the cells are restored and the message reads "PLP in
            // use5".
            PlpIds.ReturnPlpId(PlpParams.PlpId);
            if (!PlpIds.AllocPlpId(plp.PlpId))
            {
                int plpId = plp.PlpId;
                PlpIds.AllocPlpId(PlpParams.PlpId);
                // The cells show the rejected values; they are set back to this node's own.
                SetPlpParams(PlpParams);
                throw (new ApplicationException("PLP in use" + plpId.ToString()));
            }

            // Only reached once the new id is reserved, so PlpParams and PlpIds agree on the id.
            PlpParams.op_Assign(plp);
        }

        public void UpdateSubItems()
        {
            m_PreventCheckBoxRecursion = true;
        }

        /// <summary>
        /// Disables the in-band B cell for T2Version1 and enables it for any other version. The
        /// cell's check state and PlpParams.InBandBSig are left unchanged.
        /// </summary>
        public void SetT2Version(T2Config.tT2Version version)
        {
            if (T2Config.tT2Version.T2Version1 == version)
            {
                SubItemInBandB.Enabled = false;
            }
            else
            {
                SubItemInBandB.Enabled = true;
            }
        }

        /// <summary>
        /// Stores a computed T-design used only for display, then reassigns the cell its stored
        /// IssyTDesign, which leaves the value unchanged. With a stored 0 and TDesign 12345,
        /// DecTDesignToText2 then yields 12,345 instead of Auto.
        /// </summary>
        public void SetTDesign(int TDesign)
        {
            ComputedTDesign = TDesign;
            SubItemTDesign.Number = PlpParams.IssyTDesign;
        }

        /// <summary>
        /// Rebuilds the code-rate and FEC drop-down lists for the profile. Values and labels are
        /// paired by position, and both branches keep all eight code rates and both FEC sizes,
        /// marking the ones not offered with a "-" label.
        /// </summary>
        public void SetT2ProfileOrT2M(tT2Profile profile, bool t2M)
        {
            //Update codes on the list
            if ((profile == tT2Profile.tT2_Base) && !t2M)
            {
                // Base profile without T2-M: 1/3 and 2/5 are the entries labelled "-", and both
                // 16K and 64K are named.
                object[] Codes = { tPlpCodeRate.PlpCR1_2, tPlpCodeRate.PlpCR2_3, tPlpCodeRate.PlpCR3_4
                                            , tPlpCodeRate.PlpCR3_5, tPlpCodeRate.PlpCR4_5, tPlpCodeRate.PlpCR5_6
                                            , tPlpCodeRate.PlpCR1_3, tPlpCodeRate.PlpCR2_5 };
                string[] SCodeRates = { "1/2", "2/3", "3/4", "3/5", "4/5", "5/6", "-", "-" };

                SubItemPlpCod.SetNewList(Codes, SCodeRates, this.PlpParams.CodeRate);

                //16K and 64K
                object[] SFecTypes = { tFecType.FEC16K, tFecType.FEC64K };
                string[] SFecTypesStrs = { "16K", "64K" };

                SubItemPlpFec.SetNewList(SFecTypes, SFecTypesStrs, this.PlpParams.FecType);
            }
            else
            {
                // The other case reorders the list so that 1/3 and 2/5 are named and 4/5 and 5/6
                // become the "-" entries. 64K likewise keeps its slot but is labelled "-".
                object[] OtherCodes = { tPlpCodeRate.PlpCR1_2, tPlpCodeRate.PlpCR2_3, tPlpCodeRate.PlpCR3_4
                                            , tPlpCodeRate.PlpCR3_5, tPlpCodeRate.PlpCR1_3, tPlpCodeRate.PlpCR2_5
                                            , tPlpCodeRate.PlpCR4_5, tPlpCodeRate.PlpCR5_6 };
                string[] SOtherCodeRates = { "1/2", "2/3", "3/4", "3/5", "1/3", "2/5", "-", "-" };

                SubItemPlpCod.SetNewList(OtherCodes, SOtherCodeRates, this.PlpParams.CodeRate);

                //16K and  -
                object[] SFecTypes = { tFecType.FEC16K, tFecType.FEC64K };
                string[] SFecTypesStrs = { "16K", "-" };

                SubItemPlpFec.SetNewList(SFecTypes, SFecTypesStrs, this.PlpParams.FecType);
            }

            // m_PreventCheckBoxRecursion is set while the current code rate and FEC type are
            // written back to the cells after the lists change, and cleared afterwards. PlpParams
            // is not altered, so a value now labelled "-" is kept.
            m_PreventCheckBoxRecursion = true;
            //Code rate and FEC type may have changed to invalid combination
            SubItemPlpCod.PlpCodeRate = this.PlpParams.CodeRate;
            SubItemPlpFec.FecType = this.PlpParams.FecType;
            m_PreventCheckBoxRecursion = false;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Rejects negative ids outright; otherwise ReAllocPlpId decides whether the new id can
        /// replace the current one in PlpIds. Only on success are PlpParams updated, the edit
        /// accepted and PlpParamsChanged raised. On failure Accepted stays false and nothing else
        /// changes.
        /// </summary>
        private void OnPlpIdChanged(object sender, ValueChangedEventArgs e)
        {
            int newPlpId = (int)(e.Value);

            // Defaults to rejected, so every path that misses the success branch refuses the edit.
            e.Accepted = false;

            if (newPlpId >= 0 && PlpIds.ReAllocPlpId(newPlpId, PlpParams.PlpId))
            {
                PlpParams.PlpId = newPlpId;
                e.Accepted = true;

                if (PlpParamsChanged != null)
                {
                    PlpParamsChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Unlike the PLP id, the group id is accepted without any check and without involving
        /// PlpIds.
        /// </summary>
        private void OnGroupChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.GroupId = (int)(e.Value);

            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        /// <summary>
        /// Enum cells deliver the enum value boxed, so a direct cast suffices. The value is not
        /// checked against the entries labelled "-" for the current profile.
        /// </summary>
        private void OnCodeRateChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.CodeRate = (tPlpCodeRate)(e.Value);

            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        private void OnFecTypeChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.FecType = (tFecType)(e.Value);

            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        private void OnFfFlagChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.FfFlag = (bool)(e.Value);

            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        /// <summary>
        /// Up-down cells deliver a boxed decimal, so the value is unboxed as Decimal before
        /// Decimal.ToInt32; casting the object straight to int would throw InvalidCastException.
        /// ToInt32 drops any fraction, e.g. 3.7 becomes 3.
        /// </summary>
        private void OnFirstFrameIdxChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.FirstFrameIdx = Decimal.ToInt32((Decimal)e.Value);
            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        private void OnFirstRfIdxChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.FirstRfIdx = Decimal.ToInt32((Decimal)e.Value);
            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        private void OnFrameIntervalChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.FrameInterval = Decimal.ToInt32((Decimal)e.Value);
            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        /// <summary>
        /// Besides storing the ISSY mode, this switches the buffer and T-design cells on or off.
        /// Their stored values stay in PlpParams while the cells are disabled.
        /// </summary>
        private void OnIssyChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.Issy = (tIssy)(e.Value);
            e.Accepted = true;

            //Disable T_Design and IssyBufs if ISSY off... and update when changed
            if (this.PlpParams.Issy == tIssy.ISSY_OFF)
            {
                SubItemIssyBufs.Enabled = false;
                SubItemTDesign.Enabled = false;
            }
            else
            {
                SubItemIssyBufs.Enabled = true;
                SubItemTDesign.Enabled = true;
            }

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        /// <summary>
        /// Stores the requested buffer size. No range check is made here; the only limits are the
        /// ones given to the cell.
        /// </summary>
        private void OnIssyBufsChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.IssyBufs = Decimal.ToInt32((Decimal)e.Value);
            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        /// <summary>
        /// A stored 0 means automatic. The cell may then show ComputedTDesign through
        /// DecTDesignToText2, but PlpParams keeps 0.
        /// </summary>
        private void OnTDesignChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.IssyTDesign = Decimal.ToInt32((Decimal)e.Value);
            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        private void OnPlpModulationChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.Modulation = (tPlpModulation)(e.Value);

            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        private void OnNpdChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.Npd = (bool)(e.Value);

            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        private void OnNumBlocksChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.NumBlocks = Decimal.ToInt32((Decimal)e.Value);
            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        private void OnRotationChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.Rotation = (bool)(e.Value);

            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        private void OnTimeIlLengthChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.TimeIlLength = Decimal.ToInt32((Decimal)e.Value);
            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        /// <summary>
        /// The IL type arrives as a plain int rather than a decimal, because this cell is an ILType
        /// selector, not an up-down.
        /// </summary>
        private void OnTimeIlTypeChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.TimeIlType = (int)(e.Value);

            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        private void OnPlpTypeChanged(object sender, ValueChangedEventArgs e)
        {
            PlpParams.Type = (tPlpType)(e.Value);

            e.Accepted = true;

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        #region UpDownNum event handlers

        //Converters on number up downs
        private Boolean DecToText(decimal dec, ref string txt)
        {
            // Formats with the custom pattern ###,###,##0. The final 0 makes zero print as 0, and
            // group separators follow the current culture, e.g. 1234567 shows as 1,234,567 in
            // English. It always reports success.
            Boolean retval = true;

            txt = dec.ToString("###,###,##0"); //allow up to 9 digits

            return retval;
        }

        private Boolean DecTDesignToText(decimal dec, ref string txt)
        {
            // Same format as DecToText, except that 0 is shown as Auto.
            Boolean retval = true;

            if (dec == 0)
            {
                txt = "Auto";
            }
            else
            {
                txt = dec.ToString("###,###,##0"); //allow up to 9 digits
            }

            return retval;
        }

        private Boolean DecTDesignToText2(decimal dec, ref string txt)
        {
            // Display of the stored T-design. A nonzero value is shown as itself; a stored 0 shows
            // ComputedTDesign when one has been set, and Auto otherwise. Example: stored 0 with
            // computed 8000 gives 8,000, and stored 250 gives 250 whatever was computed.
            Boolean retval = true;

            if (dec == 0)
            {
                if (this.ComputedTDesign == 0)
                {
                    txt = "Auto";
                }
                else
                {
                    txt = (this.ComputedTDesign).ToString("###,###,##0"); //allow up to 9 digits
                }
            }
            else
            {
                txt = dec.ToString("###,###,##0"); //allow up to 9 digits
            }

            return retval;
        }
        #endregion

        #region EvdariaConfigNode implementation

        /// <summary>
        /// Flips the check-box cell in the clicked column, mirrors the new state into PlpParams,
        /// then raises PlpParamsChanged with EventArgs.Empty. Clicks on other columns, or on the
        /// other-in-band cell while it is disabled, return early without an event. Toggle repeats
        /// the same branches, so a new check-box column has to be added to both.
        /// </summary>
        public override void LeftMouseClicked(int column)
        {
            // check if this is the col we are dealing with
            if (column == (int)SubItemIndex.IDX_PLP_MUTE)
            {
                SubItemPlpMute.CheckState = !(SubItemPlpMute.CheckState);
                PlpParams.Mute = SubItemPlpMute.CheckState;
            }
            else if (column == (int)SubItemIndex.IDX_HEM)
            {
                SubItemHem.CheckState = !(SubItemHem.CheckState);

                PlpParams.Hem = SubItemHem.CheckState;
            }
            else if (column == (int)SubItemIndex.IDX_NPD)
            {
                SubItemNpd.CheckState = !(SubItemNpd.CheckState);
                PlpParams.Npd = SubItemNpd.CheckState;
            }
            else if (column == (int)SubItemIndex.IDX_ROTATION)
            {
                SubItemRotation.CheckState = !(SubItemRotation.CheckState);
                PlpParams.Rotation = SubItemRotation.CheckState;
            }
            else if (column == (int)SubItemIndex.IDX_INBAND_A)
            {
                // Turning in-band A off disables the other-in-band cell but leaves its check state
                // and PlpParams.AllOtherPlpInBand as they were.
                SubItemInBandA.CheckState = !(SubItemInBandA.CheckState);
                PlpParams.InBandASig = SubItemInBandA.CheckState;

                SubItemOtherInBand.Enabled = PlpParams.InBandASig;
            }
            else if (column == (int)SubItemIndex.IDX_OTHER_INBAND)
            {
                //If not enabled... what right has the user do go here
                if (SubItemOtherInBand.Enabled)
                {
                    SubItemOtherInBand.CheckState = !(SubItemOtherInBand.CheckState);
                    PlpParams.AllOtherPlpInBand = SubItemOtherInBand.CheckState;
                    // Each toggle, on or off, also replaces the list of individual in-band PLPs
                    // with an empty array.
                    PlpParams.OtherPlpInBand = new int[0];  //empty
                }
                else
                {
                    return;
                }
            }
            else if (column == (int)SubItemIndex.IDX_INBAND_B)
            {
                SubItemInBandB.CheckState = !(SubItemInBandB.CheckState);
                PlpParams.InBandBSig = SubItemInBandB.CheckState;
            }
            else if (column == (int)SubItemIndex.IDX_FF_FLAG)
            {
                SubItemFfFlag.CheckState = !(SubItemFfFlag.CheckState);
                PlpParams.FfFlag = SubItemFfFlag.CheckState;
            }
            else
            {
                return;
            }

            //notify the MSF plp list has changed
            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same per-column toggling as LeftMouseClicked, but it returns whether a check box
        /// changed, so the caller can tell a handled column from an ignored one. The event fires
        /// only when it returns true.
        /// </summary>
        public override Boolean Toggle(int column)
        {
            Boolean retval = false;

            // check if this is the col we are dealing with
            if (column == (int)SubItemIndex.IDX_PLP_MUTE)
            {
                SubItemPlpMute.CheckState = !(SubItemPlpMute.CheckState);
                PlpParams.Mute = SubItemPlpMute.CheckState;
                retval = true;
            }
            else if (column == (int)SubItemIndex.IDX_HEM)
            {
                SubItemHem.CheckState = !(SubItemHem.CheckState);

                PlpParams.Hem = SubItemHem.CheckState;
                retval = true;
            }
            else if (column == (int)SubItemIndex.IDX_NPD)
            {
                SubItemNpd.CheckState = !(SubItemNpd.CheckState);
                PlpParams.Npd = SubItemNpd.CheckState;
                retval = true;
            }
            else if (column == (int)SubItemIndex.IDX_ROTATION)
            {
                SubItemRotation.CheckState = !(SubItemRotation.CheckState);
                PlpParams.Rotation = SubItemRotation.CheckState;
                retval = true;
            }
            else if (column == (int)SubItemIndex.IDX_INBAND_A)
            {
                SubItemInBandA.CheckState = !(SubItemInBandA.CheckState);
                PlpParams.InBandASig = SubItemInBandA.CheckState;

                SubItemOtherInBand.Enabled = PlpParams.InBandASig;
                retval = true;
            }
            else if (column == (int)SubItemIndex.IDX_OTHER_INBAND)
            {
                //If not enabled... what right has the user do go here
                if (SubItemOtherInBand.Enabled)
                {
                    SubItemOtherInBand.CheckState = !(SubItemOtherInBand.CheckState);
                    PlpParams.AllOtherPlpInBand = SubItemOtherInBand.CheckState;
                    PlpParams.OtherPlpInBand = new int[0];  //empty
                    retval = true;
                }
            }
            else if (column == (int)SubItemIndex.IDX_INBAND_B)
            {
                SubItemInBandB.CheckState = !(SubItemInBandB.CheckState);
                PlpParams.InBandBSig = SubItemInBandB.CheckState;
                retval = true;
            }
            else if (column == (int)SubItemIndex.IDX_FF_FLAG)
            {
                SubItemFfFlag.CheckState = !(SubItemFfFlag.CheckState);
                PlpParams.FfFlag = SubItemFfFlag.CheckState;
                retval = true;
            }
            else
            { }

            if (retval)
            {
                //notify the MSF config list has changed
                if (PlpParamsChanged != null)
                {
                    PlpParamsChanged(this, EventArgs.Empty);
                }
            }

            return retval;
        }

        /// <summary>
        /// Only the source column opens PlpSourceDialog. Any other column raises PlpParamsChanged
        /// with EventArgs.Empty and does nothing else.
        /// </summary>
        public override void DoubleClicked(int column)
        {
            System.EventArgs e = EventArgs.Empty;

            // check if this is the col we are dealing with
            if (column == (int)SubItemIndex.IDX_INFILE)
            {
                PlpSourceDialog plpSourceDialog = new PlpSourceDialog("PLP Source Selection");

                // The current source preloads the dialog. When the dialog is not confirmed with
                // OK, PlpParams.PlpSource is left as it was.
                plpSourceDialog.SetPlpSource(PlpParams.PlpSource, true);

                if (plpSourceDialog.ShowDialog() == DialogResult.OK)
                {
                    // The label mapping here mirrors SetPlpParams: the file name for TPlpInFile,
                    // the file name plus (Partial) for TPlpPsInFile, and fixed labels for PRBS and
                    // the V&V model.
                    PlpParams.PlpSource = plpSourceDialog.GetPlpSource();

                    if (PlpParams.PlpSource.GetType() == typeof(T2Config.TPlpInFile))
                    {
                        SubItemInfile.ItemInfo = System.IO.Path.GetFileName(((T2Config.TPlpInFile)(PlpParams.PlpSource)).TsFile);
                    }
                    else if (PlpParams.PlpSource.GetType() == typeof(T2Config.TPlpPsInFile))
                    {
                        SubItemInfile.ItemInfo = System.IO.Path.GetFileName(((T2Config.TPlpPsInFile)(PlpParams.PlpSource)).TsFile)
                            + " (Partial)";
                    }
                    else if (PlpParams.PlpSource.GetType() == typeof(T2Config.TPlpInPrbs))
                    {
                        SubItemInfile.ItemInfo = "O151 PRBS";
                    }
                    else if (PlpParams.PlpSource.GetType() == typeof(T2Config.TPlpVvModel))
                    {
                        SubItemInfile.ItemInfo = "V&V Model";
                    }
                    else
                    {
                        throw (new ApplicationException("Unsupported PLP source"));
                    }
                }

                plpSourceDialog.Dispose();

                //Notify the MSF plp list has changed
                ValueChangedEventArgs args = new ValueChangedEventArgs();
                // The event is raised with a ValueChangedEventArgs that carries PlpParams and has
                // Accepted set, even when the dialog was cancelled.
                args.Value = PlpParams;
                args.Accepted = true;
                e = args;

            }

            if (PlpParamsChanged != null)
            {
                PlpParamsChanged(this, e);
            }
        }

        public override void CreateContextMenu(ContextMenuStrip contextMenuStrip
            , int column, EvdariaConfigNode node)
        {
            // The clicked node and column are recorded here, and the request is then passed to the
            // parent with this node as the target. A row with no EvdariaConfigNode parent builds no
            // menu.
            ContextMenuNode = node;
            ContextMenuColumn = column;

            //Now pass up the chain
            EvdariaConfigNode parentNode = this.Parent as EvdariaConfigNode;

            if (parentNode != null)
            {
                parentNode.CreateContextMenu(contextMenuStrip, column, this);
            }
        }

        #endregion /* EvdariaConfigNode */

        #region IDispose memebers

        //"Closeable" configs get passed to us as raw pointers
        //So the following memebers of IDispose are required

        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path does any work. base.Dispose() sits in finally so it runs
            // even when Cleanup throws.
            if (disposing)
            {
                try
                {
                    //Clean up the items
                    Cleanup();
                }
                finally
                {
                    base.Dispose();
                }
            }
        }

        /// <summary>
        /// Sealed entry point that routes through Dispose(true) and suppresses finalization. The
        /// constructor's finally block also calls it when a build fails.
        /// </summary>
        public sealed override void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    #endregion
    }
}
