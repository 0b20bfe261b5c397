/*
 * Reads the start of an MPEG-2 transport stream file (188- or 204-byte packets): the services it
 * carries and its bit rate. A service counts when the PAT lists it and its PMT is found on the
 * PID the PAT gives. The bit rate is measured from the PCRs of the first PID carrying them, over
 * the part of the file read, counting 188 bytes per packet.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TsUtils
{
    /// <summary>
    /// Transport stream file analysis.
    /// </summary>
    public static class TsAnalyser
    {
        /// <summary>
        /// At most this much of the file is read.
        /// </summary>
        public const int MaxBytesRead = 16 * 1024 * 1024;
        private const long PcrWrap = (1L << 33) * 300;

        /// <summary>
        /// Fills services (service id to the transport_stream_id of the PAT that lists it) and
        /// bitRate (0 if the file has fewer than two PCRs). Returns false if the file cannot be
        /// read or holds no transport stream.
        /// </summary>
        public static bool Analyse(string fileName, SortedList<int, int> services, ref int bitRate)
        {
            byte[] data;
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    data = new byte[Math.Min(fs.Length, MaxBytesRead)];
                    int read = 0, n;
                    while (read < data.Length && (n = fs.Read(data, read, data.Length - read)) > 0)
                        read += n;
                }
            }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }

            int size = 0, start = 0;
            foreach (int candidate in new int[] { 188, 204 })
            {
                for (int o = 0; o < candidate && size == 0; o++)
                {
                    int k = 0;
                    while (k < 5 && o + k * candidate < data.Length && data[o + k * candidate] == 0x47)
                        k++;
                    if (k == 5 || (k > 0 && o + k * candidate >= data.Length))
                    {
                        size = candidate;
                        start = o;
                    }
                }
                if (size != 0)
                    break;
            }
            if (size == 0)
                return false;

            Dictionary<int, int> pmtPids = new Dictionary<int, int>();        // service id -> PMT PID
            Dictionary<int, List<byte>> sections = new Dictionary<int, List<byte>>();
            int pcrPid = -1, tsId = 0;
            long lastPcr = 0, pcrTicks = 0, firstPcrPacket = 0, lastPcrPacket = 0;

            for (long pos = start, packet = 0; pos + size <= data.Length; pos += size, packet++)
            {
                if (data[pos] != 0x47)
                    continue;
                int pid = ((data[pos + 1] & 0x1F) << 8) | data[pos + 2];
                bool unitStart = (data[pos + 1] & 0x40) != 0;
                int control = (data[pos + 3] >> 4) & 3;
                int payload = 4;
                if ((control & 2) != 0)
                {
                    int afLength = data[pos + 4];
                    if (afLength >= 7 && (data[pos + 5] & 0x10) != 0 && (pcrPid < 0 || pcrPid == pid))
                    {
                        long pcr = (((long)data[pos + 6] << 25) | ((long)data[pos + 7] << 17) | ((long)data[pos + 8] << 9)
                                    | ((long)data[pos + 9] << 1) | ((long)data[pos + 10] >> 7)) * 300
                                   + (((data[pos + 10] & 1) << 8) | data[pos + 11]);
                        if (pcrPid < 0)
                        {
                            pcrPid = pid;
                            firstPcrPacket = packet;
                        }
                        else
                        {
                            pcrTicks += (pcr - lastPcr + PcrWrap) % PcrWrap;
                        }
                        lastPcr = pcr;
                        lastPcrPacket = packet;
                    }
                    payload = 5 + afLength;
                }
                if ((control & 1) == 0 || payload >= 188 || (pid != 0 && !pmtPids.ContainsValue(pid)))
                    continue;

                // Collect a PSI section, from the packet that starts it over the packets that follow
                List<byte> section;
                if (unitStart)
                {
                    payload += 1 + data[pos + payload];
                    section = new List<byte>();
                    sections[pid] = section;
                }
                else if (!sections.TryGetValue(pid, out section))
                {
                    continue;
                }
                for (int i = payload; i < 188; i++)
                    section.Add(data[pos + i]);
                if (section.Count < 3 || section.Count < 3 + (((section[1] & 0x0F) << 8) | section[2]))
                    continue;
                sections.Remove(pid);

                int length = 3 + (((section[1] & 0x0F) << 8) | section[2]);
                if (pid == 0 && section[0] == 0x00)
                {
                    tsId = (section[3] << 8) | section[4];
                    for (int i = 8; i + 4 <= length - 4; i += 4)
                    {
                        int svcId = (section[i] << 8) | section[i + 1];
                        if (svcId != 0)
                            pmtPids[svcId] = ((section[i + 2] & 0x1F) << 8) | section[i + 3];
                    }
                }
                else if (section[0] == 0x02)
                {
                    int svcId = (section[3] << 8) | section[4];
                    int pmtPid;
                    if (pmtPids.TryGetValue(svcId, out pmtPid) && pmtPid == pid)
                        services[svcId] = tsId;
                }
            }

            if (pcrTicks > 0)
                bitRate = (int)((lastPcrPacket - firstPcrPacket) * 188 * 8 * 27000000.0 / pcrTicks);
            else
                bitRate = 0;
            return true;
        }
    }
}
