/*
 * Holds the channel-model settings and the settings of one physical layer pipe, and converts each
 * between its in-memory form and the generated XML classes. Both classes work the same way. The
 * constructor fills defaults through SetDefault, and FromXmlParams resets to those defaults before
 * copying XML values, so anything the XML leaves out keeps its default. ToXmlParams builds a new
 * XML object, op_Assign copies another instance into this one member by member, and Equals
 * compares the settings field by field. Transmit paths and PLP sources are handled by their own
 * classes, which this code calls to copy, compare and convert them.
 */
using System;
using System.Collections;

namespace T2Config
{
    /// <summary>
    /// Channel-model settings: a master enable, an optional signal-to-noise ratio in dB with its
    /// own enable, and a list of transmit paths with their enable.
    /// </summary>
    public class TChanModParams
    {
        public bool Enabled { get; set; }
        public double SnrDb { get; set; }
        public bool SnrDbEnabled { get; set; }
        public bool PathsEnabled { get; set; }
        /// <summary>
        /// Untyped list; Equals, op_Assign and ToXmlParams cast every element to TChModPathParams,
        /// so nothing else may be stored here or those casts throw.
        /// </summary>
        public ArrayList TxmitPaths { get; set; }

        /// <summary>
        /// Compares the four scalar settings, then the paths pairwise in list order, so the same
        /// paths in a different order count as unequal. The argument must not be null, because its
        /// members are read directly.
        /// </summary>
        public bool Equals(TChanModParams config)
        {
            if (Enabled != config.Enabled)
                return false;
            if (SnrDb != config.SnrDb)
                return false;
            if (SnrDbEnabled != config.SnrDbEnabled)
                return false;
            if (PathsEnabled != config.PathsEnabled)
                return false;
            // Checking the counts first keeps the indexing into config.TxmitPaths in range in the
            // loop below.
            if (TxmitPaths.Count != config.TxmitPaths.Count)
                return false;
            int txmitIx = 0;
            while (txmitIx < TxmitPaths.Count)
            {
                TChModPathParams pathParams = (TChModPathParams)TxmitPaths[txmitIx];
                TChModPathParams cfgPathParams = (TChModPathParams)config.TxmitPaths[txmitIx];
                if (!pathParams.Equals(cfgPathParams))
                    return false;
                ++txmitIx;
            }
            return true;
        }

        public TChanModParams()
        {
            SetDefault();
        }

        /// <summary>
        /// Everything off, SnrDb 0.0 and an empty path list; FromXmlParams also starts from this
        /// state.
        /// </summary>
        private void SetDefault()
        {
            Enabled = false;
            SnrDb = 0.0;
            SnrDbEnabled = false;
            PathsEnabled = false;
            TxmitPaths = new ArrayList();
        }

        /// <summary>
        /// Copies chMod into this instance and returns this, so calls can be chained.
        /// </summary>
        public TChanModParams op_Assign(TChanModParams chMod)
        {
            // Copying an instance onto itself would first replace its own path list with an empty
            // one and then copy nothing, so the same instance is returned untouched.
            if(this == chMod)
                return this;
            Enabled = chMod.Enabled;
            SnrDb = chMod.SnrDb;
            SnrDbEnabled = chMod.SnrDbEnabled;
            PathsEnabled = chMod.PathsEnabled;
            // A new list holds new TChModPathParams objects filled by their own op_Assign, so
            // later changes to this list do not add to or remove from chMod's list.
            TxmitPaths = new ArrayList();
            int txmitIx = 0;
            while (txmitIx < chMod.TxmitPaths.Count)
            {
                TChModPathParams pathParams = new TChModPathParams();
                pathParams.op_Assign((TChModPathParams)chMod.TxmitPaths[txmitIx]);                
                TxmitPaths.Add(pathParams);
                ++txmitIx;
            }
            return this;
        }

        /// <summary>
        /// Replaces every setting with the values of the XML element; paths are converted one by
        /// one in XML order.
        /// </summary>
        public void FromXmlParams(ModulationParametersChannelModelling extCm)
        {
            SetDefault();
            Enabled = extCm.enable;
            // The backing field _Noise decides whether a noise element was present; without it
            // SnrDbEnabled is false and SnrDb stays at the default 0.0 from SetDefault.
            bool isCmSnrDb = extCm._Noise != null;
            SnrDbEnabled = isCmSnrDb;
            if (isCmSnrDb)
                SnrDb = extCm.Noise.snr_db;
            PathsEnabled = extCm.paths_enable;
            TxmitPaths = new ArrayList();
            int txmitIx;
            for (txmitIx = 0; txmitIx < extCm.TxmitPath.Count; ++txmitIx)
            {
                TChModPathParams pathParams = new TChModPathParams();
                pathParams.FromXmlParams(extCm.TxmitPath[txmitIx]);
                TxmitPaths.Add(pathParams);
            }
        }

        /// <summary>
        /// Builds a new XML element from the current settings, writing paths in list order.
        /// </summary>
        public ModulationParametersChannelModelling ToXmlParams()
        {
            ModulationParametersChannelModelling cm = new ModulationParametersChannelModelling();
            cm.enable = Enabled;
            // SnrDb is written only when SnrDbEnabled is set, so a disabled ratio is not carried
            // into the XML.
            if (SnrDbEnabled)
                cm.Noise.snr_db = SnrDb;
            cm.paths_enable = PathsEnabled;
            int ix;
            for (ix = 0; ix < TxmitPaths.Count; ++ix)
                cm.TxmitPath.Add(((TChModPathParams)TxmitPaths[ix]).ToXmlParams());
            return cm;
        }
    }

    /// <summary>
    /// Settings for one physical layer pipe (PLP).
    /// </summary>
    public class TT2PlpParams
    {
        private tPlpType type_;
        private tPlpModulation modulation_;
        private tPlpCodeRate codeRate_;
        private tFecType fecType_;
        private tIssy issy_;

        public int PlpId { get; set; }
        public int GroupId { get; set; }
        public tPlpType Type
        {
            get { return type_; }
            set { type_ = value; }
        }
        public bool Mute { get; set; }
        public tPlpModulation Modulation { get { return modulation_; } set { modulation_ = value; } }
        public tPlpCodeRate CodeRate { get { return codeRate_; } set { codeRate_ = value; } }
        public tFecType FecType { get { return fecType_; } set { fecType_ = value; } }
        public int FrameInterval { get; set; }
        public int TimeIlLength { get; set; }
        public int TimeIlType { get; set; }
        public int FirstFrameIdx { get; set; }
        public int FirstRfIdx { get; set; }
        public bool Hem { get; set; }
        public tIssy Issy { get { return issy_; } set { issy_ = value; } }
        public int IssyBufs { get; set; }
        public int IssyTDesign { get; set; }
        public int CompensatingDelay { get; set; }
        public bool Npd { get; set; }
        public bool Rotation { get; set; }
        public bool InBandASig { get; set; }
        public bool InBandBSig { get; set; }
        public bool FfFlag { get; set; }
        public int NumBlocks { get; set; }
        public TPlpSource PlpSource { get; set; }
        public bool AllOtherPlpInBand { get; set; }
        /// <summary>
        /// Ids of the other PLPs named for in-band signalling. When AllOtherPlpInBand is set this
        /// array is kept empty, and ToXmlParams works the ids out instead.
        /// </summary>
        public int[] OtherPlpInBand { get; set; }

        /// <summary>
        /// Compares every setting, the source through its own Equals, and the in-band id list. The
        /// argument must not be null.
        /// </summary>
        public bool Equals(TT2PlpParams config)
        {
            if (codeRate_ != config.codeRate_)
                return false;
            if (fecType_ != config.fecType_)
                return false;
            if (FfFlag != config.FfFlag)
                return false;
            if (FirstFrameIdx != config.FirstFrameIdx)
                return false;
            if (FirstRfIdx != config.FirstRfIdx)
                return false;
            if (GroupId != config.GroupId)
                return false;
            if (Hem != config.Hem)
                return false;
            if (InBandASig != config.InBandASig)
                return false;
            if (InBandBSig != config.InBandBSig)
                return false;
            if (issy_ != config.issy_)
                return false;
            if (IssyBufs != config.IssyBufs)
                return false;
            if (IssyTDesign != config.IssyTDesign)
                return false;
            if (CompensatingDelay != config.CompensatingDelay)
                return false;
            if (modulation_ != config.modulation_)
                return false;
            if (Mute != config.Mute)
                return false;
            if (Npd != config.Npd)
                return false;
            if (NumBlocks != config.NumBlocks)
                return false;
            if (PlpId != config.PlpId)
                return false;
            if (Rotation != config.Rotation)
                return false;
            if (FrameInterval != config.FrameInterval)
                return false;
            if (TimeIlLength != config.TimeIlLength)
                return false;
            if (TimeIlType != config.TimeIlType)
                return false;
            if (type_ != config.type_)
                return false;
            if (!PlpSource.Equals(config.PlpSource))
                return false;
            if (AllOtherPlpInBand != config.AllOtherPlpInBand)
                return false;
            bool srcPlpInBandEqual;
            // The structural comparer checks the ids element by element in order, so {1, 2} and
            // {2, 1} count as different lists.
            if (OtherPlpInBand.Length == config.OtherPlpInBand.Length)
                srcPlpInBandEqual = ((IStructuralEquatable)OtherPlpInBand).Equals(config.OtherPlpInBand, StructuralComparisons.StructuralEqualityComparer);
            else
                srcPlpInBandEqual = false;
            if (!srcPlpInBandEqual)
                return false;
            return true;
        }

        public TT2PlpParams(int id)
        {
            SetDefault(id);
        }

        /// <summary>
        /// Defaults for a new PLP with the given id. FromXmlParams also starts from here, so these
        /// values survive wherever the XML leaves an optional value out.
        /// </summary>
        private void SetDefault(int id)
        {
            PlpId = id;
            GroupId = 1;
            type_ = tPlpType.eType1;
            Mute = false;
            modulation_ = tPlpModulation.eModQAM16;
            codeRate_ = tPlpCodeRate.eCodeRate3_5;
            fecType_ = tFecType.eFec16k;
            FrameInterval = 1;
            TimeIlLength = 3;
            TimeIlType = 0;
            FirstFrameIdx = 0;
            FirstRfIdx = 0;
            Hem = true;
            issy_ = tIssy.eIssyOff;
            IssyBufs = 0;
            IssyTDesign = 0;
            // Stays -1 after reading unless the XML sets compensating_delay.
            CompensatingDelay = -1;
            Npd = false;
            Rotation = true;
            InBandASig = false;
            InBandBSig = false;
            FfFlag = false;
            NumBlocks = 16;
            // Default source is a PRBS whose first argument is the PLP id plus 4096, for example
            // 4099 for id 3, with the last argument, the ts rate, at 0. A PLP read from XML
            // without a source element keeps this.
            PlpSource = new TPlpInPrbs(id + 4096, 0, 0, 0);
            AllOtherPlpInBand = false;
            OtherPlpInBand = new int[0];
        }

        public TT2PlpParams op_Assign(TT2PlpParams @params)
        {
            if (this == @params)
                return this;
            PlpId = @params.PlpId;
            GroupId = @params.GroupId;
            type_ = @params.type_;
            Mute = @params.Mute;
            modulation_ = @params.modulation_;
            codeRate_ = @params.codeRate_;
            fecType_ = @params.fecType_;
            FrameInterval =  @params.FrameInterval;
            TimeIlLength = @params.TimeIlLength;
            TimeIlType = @params.TimeIlType;
            FirstFrameIdx = @params.FirstFrameIdx;
            FirstRfIdx = @params.FirstRfIdx;
            Hem = @params.Hem;
            issy_ = @params.issy_;
            IssyBufs = @params.IssyBufs;
            IssyTDesign = @params.IssyTDesign;
            CompensatingDelay = @params.CompensatingDelay;
            Npd = @params.Npd;
            Rotation = @params.Rotation;
            InBandASig = @params.InBandASig;
            InBandBSig= @params.InBandBSig;
            FfFlag = @params.FfFlag;
            NumBlocks = @params.NumBlocks;
            // The source is taken from MyClone rather than assigned by reference.
            PlpSource = @params.PlpSource.MyClone();
            AllOtherPlpInBand = @params.AllOtherPlpInBand;
            // Cloning the int array gives this instance its own array, so editing one id list
            // leaves the other unchanged.
            OtherPlpInBand = (int[])@params.OtherPlpInBand.Clone();
            return this;
        }

        /// <summary>
        /// The PLP has every other PLP in band when it names numPlps - 1 of them.
        /// </summary>
        public void FromXmlParams(Plp extPlp, int numPlps)
        {
            // Resetting to the defaults first lets the Specified checks below simply skip absent
            // values, which then keep their defaults.
            SetDefault(extPlp.plp_id);
            GroupId = extPlp.group_id;
            type_ = extPlp.type;
            if (extPlp.muteSpecified)
                Mute = extPlp.mute;
            modulation_ = extPlp.modulation;
            codeRate_ = extPlp.code_rate;
            fecType_ = extPlp.fec_type;
            FrameInterval = extPlp.frame_interval;
            TimeIlLength = extPlp.time_il_length;
            TimeIlType = extPlp.time_il_type;
            FirstFrameIdx = extPlp.first_frame_idx;
            FirstRfIdx = extPlp.first_rf_idx;
            Hem = extPlp.hem;
            issy_ = extPlp.issy;
            IssyBufs = extPlp.issy_bufs;
            IssyTDesign = extPlp.issy_t_design;
            if (extPlp.compensating_delaySpecified)
                CompensatingDelay = extPlp.compensating_delay;
            Npd = extPlp.null_packet_deletion;
            Rotation = extPlp.rotation;
            InBandASig = extPlp.in_band_signalling;
            if (extPlp.in_band_b_flagSpecified)
                InBandBSig = extPlp.in_band_b_flag;
            FfFlag = extPlp.ff_flag;
            NumBlocks = extPlp.num_blocks;
            OtherPlpInBand = new int[extPlp.OtherPlpInBand.Count];
            for (int i = 0; i < OtherPlpInBand.Length; i++)
                OtherPlpInBand[i] = extPlp.OtherPlpInBand[i].plp_id;
            // As the PLP editor keeps it: all others in band is the flag with an empty list.
            AllOtherPlpInBand = (OtherPlpInBand.Length == numPlps - 1 && numPlps > 1);
            if (AllOtherPlpInBand)
                OtherPlpInBand = new int[0];
            // Without a source element the default PRBS source from SetDefault is kept and ts_rate
            // is not read.
            if (extPlp._Source == null)
                return;
            int rate = extPlp.Source.ts_rate;
            object item = extPlp.Source.Item;
            // The source is chosen by the runtime type of the XML item. An item of any other type
            // leaves the default PRBS source in place.
            if (item is PlpSourcePrbs prbs)
                PlpSource = new TPlpInPrbs(prbs.pid, prbs.p, prbs.q, rate);
            else if (item is PlpSourceTsFile tsFile)
                PlpSource = new TPlpInFile(tsFile.in_file, tsFile.file_rate, rate);
            else if (item is PlpSourcePsTsFile psTsFile)
                PlpSource = new TPlpPsInFile(psTsFile.in_file, psTsFile.file_rate, psTsFile.svc_id, psTsFile.new_ts_id, rate);
            else if (item is PlpSourceVvModel vvModel)
            {
                // A data PLP keeps run lengths only and a common PLP repetitions only; the other
                // half of each chapter is written as 0 and read back as an empty list.
                int[] runLengths = new int[vvModel.Chapter.Count];
                int[] numReps = new int[vvModel.Chapter.Count];
                for (int i = 0; i < runLengths.Length; i++)
                {
                    runLengths[i] = vvModel.Chapter[i].run_length;
                    numReps[i] = vvModel.Chapter[i].num_repetitions;
                }
                // Chapters written by ToXmlParams for a list that was empty carry 0 in that half.
                // For example, chapters (5,0) and (7,0) read back as run lengths {5, 7} and no
                // repetitions.
                if (Array.TrueForAll(runLengths, n => n == 0))
                    runLengths = new int[0];
                if (Array.TrueForAll(numReps, n => n == 0))
                    numReps = new int[0];
                PlpSource = new TPlpVvModel(runLengths, numReps, vvModel.common_slot_itv, vvModel.n_eit,
                    vvModel.plp_id_in_common_plp, rate, vvModel.in_file, vvModel.file_rate);
            }
        }

        /// <summary>
        /// With AllOtherPlpInBand set, every id of allPlpIds but this PLP's own is written as in
        /// band.
        /// </summary>
        public Plp ToXmlParams(int[] allPlpIds)
        {
            // Builds a new XML element. Unlike FromXmlParams, it sets every Specified flag to
            // true, so optional values are always written out.
            Plp plp = new Plp();
            plp.plp_id = PlpId;
            plp.group_id = GroupId;
            plp.type = type_;
            plp.mute = Mute;
            plp.muteSpecified = true;
            plp.modulation = modulation_;
            plp.code_rate = codeRate_;
            plp.fec_type = fecType_;
            plp.frame_interval = FrameInterval;
            plp.time_il_length = TimeIlLength;
            plp.time_il_type = TimeIlType;
            plp.first_frame_idx = FirstFrameIdx;
            plp.first_rf_idx = FirstRfIdx;
            plp.hem = Hem;
            plp.issy = issy_;
            plp.issy_bufs = IssyBufs;
            plp.issy_t_design = IssyTDesign;
            plp.compensating_delay = CompensatingDelay;
            plp.compensating_delaySpecified = true;
            plp.null_packet_deletion = Npd;
            plp.rotation = Rotation;
            plp.in_band_signalling = InBandASig;
            plp.in_band_b_flag = InBandBSig;
            plp.in_band_b_flagSpecified = true;
            plp.ff_flag = FfFlag;
            plp.num_blocks = NumBlocks;
            // With the flag set and allPlpIds {0, 1, 2}, PLP 1 writes 0 and 2 as in band. Without
            // the flag, the stored list is written as it is.
            int[] otherIds = AllOtherPlpInBand ? Array.FindAll(allPlpIds, id => id != PlpId) : OtherPlpInBand;
            foreach (int id in otherIds)
            {
                PlpOtherPlpInBand other = new PlpOtherPlpInBand();
                other.plp_id = id;
                plp.OtherPlpInBand.Add(other);
            }
            // ts_rate is written before the type dispatch, so it is set even when the source is
            // none of the four handled types and no item is attached.
            plp.Source.ts_rate = PlpSource.PlpTsRate;
            if (PlpSource is TPlpInPrbs prbs)
            {
                PlpSourcePrbs xmlPrbs = new PlpSourcePrbs();
                xmlPrbs.pid = prbs.Pid;
                xmlPrbs.p = prbs.P;
                xmlPrbs.q = prbs.Q;
                plp.Source.Item = xmlPrbs;
            }
            else if (PlpSource is TPlpInFile tsFile)
            {
                PlpSourceTsFile xmlTsFile = new PlpSourceTsFile();
                xmlTsFile.in_file = tsFile.TsFile;
                xmlTsFile.file_rate = tsFile.TsFileRate;
                xmlTsFile.file_rateSpecified = true;
                plp.Source.Item = xmlTsFile;
            }
            else if (PlpSource is TPlpPsInFile psTsFile)
            {
                PlpSourcePsTsFile xmlPsTsFile = new PlpSourcePsTsFile();
                xmlPsTsFile.in_file = psTsFile.TsFile;
                xmlPsTsFile.file_rate = psTsFile.TsFileRate;
                xmlPsTsFile.file_rateSpecified = true;
                xmlPsTsFile.svc_id = psTsFile.SvcId;
                xmlPsTsFile.new_ts_id = psTsFile.NewTsId;
                plp.Source.Item = xmlPsTsFile;
            }
            else if (PlpSource is TPlpVvModel vvModel)
            {
                PlpSourceVvModel xmlVvModel = new PlpSourceVvModel();
                // One chapter is written for each index up to the longer of the two arrays, and
                // the shorter array is padded with 0. Run lengths {5, 7} and no repetitions give
                // chapters (5,0) and (7,0), which FromXmlParams reads back unchanged.
                for (int i = 0; i < Math.Max(vvModel.RunLengths.Length, vvModel.NumRepetitions.Length); i++)
                {
                    PlpSourceVvModelChapter chapter = new PlpSourceVvModelChapter();
                    chapter.run_length = i < vvModel.RunLengths.Length ? vvModel.RunLengths[i] : 0;
                    chapter.num_repetitions = i < vvModel.NumRepetitions.Length ? vvModel.NumRepetitions[i] : 0;
                    xmlVvModel.Chapter.Add(chapter);
                }
                xmlVvModel.common_slot_itv = vvModel.ComSlotItv;
                xmlVvModel.n_eit = vvModel.NumEitPackets;
                xmlVvModel.plp_id_in_common_plp = vvModel.PlpIdInCommonPlp;
                xmlVvModel.in_file = vvModel.TsFile;
                xmlVvModel.file_rate = vvModel.TsFileRate;
                xmlVvModel.file_rateSpecified = true;
                plp.Source.Item = xmlVvModel;
            }
            return plp;
        }
    }
}
