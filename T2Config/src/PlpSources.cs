using System;

namespace T2Config
{
    /// <summary>
    /// The input of a PLP: a PRBS, a TS file, a partial TS file or a V&amp;V model (TPlpVvModel).
    /// </summary>
    public interface TPlpSource
    {
        int PlpTsRate { get; }
        TPlpSource MyClone();
        bool Equals(TPlpSource config);
    }

    /// <summary>
    /// PRBS packets on one PID, with P null packets inserted after every Q data packets.
    /// </summary>
    public class TPlpInPrbs : TPlpSource
    {
        public int Pid { get; private set; }
        public int P { get; private set; }
        public int Q { get; private set; }
        public int PlpTsRate { get; private set; }

        public TPlpInPrbs(int pid, int p, int q, int plpTsRate)
        {
            Pid = pid;
            P = p;
            Q = q;
            PlpTsRate = plpTsRate;
        }

        public TPlpSource MyClone()
        {
            return new TPlpInPrbs(Pid, P, Q, PlpTsRate);
        }

        public bool Equals(TPlpSource config)
        {
            TPlpInPrbs prbs = config as TPlpInPrbs;
            return prbs != null && Pid == prbs.Pid && P == prbs.P && Q == prbs.Q && PlpTsRate == prbs.PlpTsRate;
        }
    }

    /// <summary>
    /// A whole TS file, played in a loop.
    /// </summary>
    public class TPlpInFile : TPlpSource
    {
        public string TsFile { get; private set; }
        public int TsFileRate { get; private set; }
        public int PlpTsRate { get; private set; }

        public TPlpInFile(string tsFile, int tsFileRate, int plpTsRate)
        {
            TsFile = tsFile;
            TsFileRate = tsFileRate;
            PlpTsRate = plpTsRate;
        }

        public TPlpSource MyClone()
        {
            return new TPlpInFile(TsFile, TsFileRate, PlpTsRate);
        }

        public bool Equals(TPlpSource config)
        {
            TPlpInFile file = config as TPlpInFile;
            return file != null && TsFile == file.TsFile && TsFileRate == file.TsFileRate && PlpTsRate == file.PlpTsRate;
        }
    }

    /// <summary>
    /// One service of a TS file, sent with a new TS id.
    /// </summary>
    public class TPlpPsInFile : TPlpSource
    {
        public string TsFile { get; private set; }
        public int TsFileRate { get; private set; }
        public int SvcId { get; private set; }
        public int NewTsId { get; private set; }
        public int PlpTsRate { get; private set; }

        public TPlpPsInFile(string tsFile, int tsFileRate, int svcId, int newTsId, int plpTsRate)
        {
            TsFile = tsFile;
            TsFileRate = tsFileRate;
            SvcId = svcId;
            NewTsId = newTsId;
            PlpTsRate = plpTsRate;
        }

        public TPlpSource MyClone()
        {
            return new TPlpPsInFile(TsFile, TsFileRate, SvcId, NewTsId, PlpTsRate);
        }

        public bool Equals(TPlpSource config)
        {
            TPlpPsInFile file = config as TPlpPsInFile;
            return file != null && TsFile == file.TsFile && TsFileRate == file.TsFileRate && SvcId == file.SvcId
                && NewTsId == file.NewTsId && PlpTsRate == file.PlpTsRate;
        }
    }
}
