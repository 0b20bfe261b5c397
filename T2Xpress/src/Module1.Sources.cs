/*
 * The TS sources behind TsGenerator (layouts in Module1.Native.cs): a looping TS file paced from
 * its own rate to the PLP's rate, PRBS packets with the P/Q null-packet pattern, and the V&V model
 * sources of TPlpVvModel. Every source hands out 188-byte packets.
 */
using System;
using Dtapi;

internal partial class Module1
{
    internal static unsafe void TpMakeNull(byte* pTp)
    {
        *pTp = 71;
        *(byte*)((ulong)pTp + 1uL) = 31;
        *(byte*)((ulong)pTp + 2uL) = 255;
        *(byte*)((ulong)pTp + 3uL) = 16;
        for (int i = 4; i < 188; i++)
        {
            pTp[i] = 255;
        }
    }

    internal static unsafe void TsGeneratorClose(TsGenerator* self)
    {
        DtVvModelGen* vvModelGen = self->m_pVvModelGen;
        if (vvModelGen != null)
        {
            VvModelGenFreeBuffers(vvModelGen);
            delete(vvModelGen);
        }
        DtO151Gen* o151Gen = self->m_pO151Gen;
        if (o151Gen != null)
        {
            O151GenDestroy(o151Gen);
            delete(o151Gen);
        }
        DtFileRmx* fileRmx = self->m_pFileRmx;
        if (fileRmx != null)
        {
            FileRmxDestroy(fileRmx);
            delete(fileRmx);
        }
        DtVvModelTsFile* tsFile = self->m_pVvModelTsFile;
        if (tsFile != null)
        {
            VvModelTsFileClose(tsFile);
            delete(tsFile);
        }
        TsGeneratorCreate(self);
    }

    /// <summary>
    /// Opens a TS file of 188- or 204-byte packets: the loop starts at the first offset where three
    /// packets in a row begin with 0x47. Its packets are paced at InRate into a stream at RmxRate;
    /// with either rate 0 every packet slot takes the next file packet.
    /// </summary>
    internal static unsafe void FileRmxOpen(DtFileRmx* self, sbyte* Filename, int InRate, int RmxRate)
    {
        FileRmxClose(self);
        _iobuf* file = fopen(Filename, "rb");
        if (file == null)
        {
            throw new ApplicationException("Cannot open file " + new string(Filename) + ".");
        }
        *(long*)((ulong)self + 2454544uL) = (long)file;
        byte* buffer = (byte*)self;
        int numRead = (int)fread(buffer, 1u, 1024u, file);
        int packetSize = 0;
        int offset = 0;
        while (packetSize == 0 && offset < 204)
        {
            if (FileRmxIsSync(buffer, numRead, offset, 188))
                packetSize = 188;
            else if (FileRmxIsSync(buffer, numRead, offset, 204))
                packetSize = 204;
            else
                offset++;
        }
        if (packetSize == 0)
        {
            FileRmxClose(self);
            throw new ApplicationException("No transport stream packets in " + new string(Filename) + ".");
        }
        *(int*)((ulong)self + 2454572uL) = packetSize;
        *(int*)((ulong)self + 2454576uL) = offset;
        fseek(file, offset, 0);
        for (int pid = 0; pid < 8192; pid++)
        {
            *(byte*)((ulong)self + (ulong)pid + 2454581uL) = 0;
            *(int*)((ulong)self + (ulong)pid * 4uL + 2462776uL) = 0;
            *(int*)((ulong)self + (ulong)pid * 4uL + 2495544uL) = 0;
            *(byte*)((ulong)self + (ulong)pid + 2528312uL) = 1;
        }
        *(long*)((ulong)self + 2454528uL) = (long)self;
        *(long*)((ulong)self + 2454536uL) = (long)self;
        PckTime* fileTime = (PckTime*)((ulong)self + 2536504uL);
        PckTime* outTime = (PckTime*)((ulong)self + 2536520uL);
        PckTimeReset(fileTime);
        PckTimeReset(outTime);
        fileTime->m_Increment = 0L;
        outTime->m_Increment = 0L;
        if (InRate > 0 && RmxRate > 0)
        {
            PckTimeSetRate(fileTime, InRate);
            PckTimeSetRate(outTime, RmxRate);
        }
    }

    private static unsafe bool FileRmxIsSync(byte* buffer, int length, int offset, int packetSize)
    {
        if (offset + packetSize > length)
        {
            return false;
        }
        for (int pos = offset; pos < length && pos < offset + 3 * packetSize; pos += packetSize)
        {
            if (buffer[pos] != 71)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Fills whole 188-byte packets. Paced, a slot takes the next file packet once the file's
    /// packet clock has reached the output clock, else a null packet. Unpaced, it takes file
    /// packets only and stops early when the file gives none.
    /// </summary>
    internal static unsafe int FileRmxGetPackets(DtFileRmx* self, byte* pBuffer, int MaxLength, bool Unpaced)
    {
        byte** read = (byte**)((ulong)self + 2454528uL);
        byte** write = (byte**)((ulong)self + 2454536uL);
        PckTime* fileTime = (PckTime*)((ulong)self + 2536504uL);
        PckTime* outTime = (PckTime*)((ulong)self + 2536520uL);
        int numBytes = 0;
        while (numBytes + 188 <= MaxLength)
        {
            byte* packet = pBuffer + numBytes;
            if (Unpaced || PckTimeIsAtOrAfter(outTime, fileTime))
            {
                if (*read == *write)
                {
                    int length = FileRmxReadFile(self, (byte*)self, 2454528);
                    if (length > 0 && *(int*)((ulong)self + 2454572uL) == 204)
                    {
                        length = FileRmxStripTo188(self, (byte*)self, length);
                    }
                    *read = (byte*)self;
                    *write = (byte*)self + (length > 0 ? length : 0);
                }
                if (*read != *write)
                {
                    memmove(packet, *read, 188u);
                    *read += 188;
                    PckTimeAdvance(fileTime);
                    // A file faster than the PLP gets no credit for the packets it could not send.
                    if (!PckTimeIsAtOrAfter(fileTime, outTime))
                    {
                        fileTime->m_Now = outTime->m_Now;
                    }
                }
                else if (Unpaced)
                {
                    break;
                }
                else
                {
                    TpMakeNull(packet);
                }
            }
            else
            {
                TpMakeNull(packet);
            }
            PckTimeAdvance(outTime);
            numBytes += 188;
        }
        return numBytes;
    }

    /// <summary>
    /// Makes the file source of TsGeneratorOpenFile a partial stream (TPlpPsInFile): service svcId
    /// sent as TS newTsId or, with svcId -1, the data common to all services.
    /// </summary>
    internal static unsafe void FileRmxSetPartialStream(DtFileRmx* self, int svcId, int newTsId)
    {
        *(sbyte*)((ulong)self + 2536536uL) = 1;
        *(int*)((ulong)self + 2536540uL) = svcId;
        *(int*)((ulong)self + 2536544uL) = newTsId;
        *(int*)((ulong)self + 2536548uL) = -1;
        for (int pid = 0; pid < 8192; pid++)
        {
            *(byte*)((ulong)self + (ulong)pid + 2536552uL) = 0;
        }
    }

    /// <summary>
    /// Filters the packets of a partial-stream source in place. With a service: its PMT and the
    /// PIDs that PMT lists stay, and the PAT is rewritten to list that service alone under the new
    /// TS id. Common data: the DVB SI PIDs 0x10 to 0x1F stay. Every other packet becomes a null
    /// packet, so the file's pacing holds. Sections are read from the packets that start them.
    /// </summary>
    internal static unsafe int FileRmxPartialStream(DtFileRmx* self, byte* pBuffer, int NumBytes)
    {
        if (*(byte*)((ulong)self + 2536536uL) == 0)
        {
            return NumBytes;
        }
        int svcId = *(int*)((ulong)self + 2536540uL);
        int* pmtPid = (int*)((ulong)self + 2536548uL);
        byte* svcPids = (byte*)((ulong)self + 2536552uL);
        for (byte* packet = pBuffer; packet + 188 <= pBuffer + NumBytes; packet += 188)
        {
            int pid = TpGetPid(packet);
            bool sectionStart = (packet[1] & 64) != 0 && (packet[3] & 48) == 16;
            bool keep;
            if (svcId < 0)
            {
                keep = pid >= 16 && pid <= 31;
            }
            else if (pid == 0)
            {
                keep = sectionStart && PatSelectService(packet, svcId, *(int*)((ulong)self + 2536544uL), pmtPid);
            }
            else if (pid == *pmtPid)
            {
                keep = true;
                if (sectionStart)
                {
                    PmtAddPids(packet, svcId, svcPids);
                }
            }
            else
            {
                keep = svcPids[pid] != 0;
            }
            if (!keep)
            {
                TpMakeNull(packet);
            }
        }
        return NumBytes;
    }

    /// <summary>
    /// Finds service svcId in the PAT that starts in the packet: its PMT PID is kept, and the PAT
    /// is rewritten to list only it, with transport_stream_id newTsId and a new CRC-32.
    /// </summary>
    private static unsafe bool PatSelectService(byte* packet, int svcId, int newTsId, int* pmtPid)
    {
        byte* section = packet + 5 + packet[4];
        byte* end = (byte*)Math.Min((long)section + 3 + ((section[1] & 15) << 8 | section[2]) - 4, (long)packet + 188);
        for (byte* entry = section + 8; entry + 4 <= end; entry += 4)
        {
            if ((entry[0] << 8 | entry[1]) == svcId)
            {
                *pmtPid = (entry[2] & 31) << 8 | entry[3];
                memmove(section + 8, entry, 4u);
                section[1] = (byte)(section[1] & 240);
                section[2] = 13;
                section[3] = (byte)(newTsId >> 8);
                section[4] = (byte)newTsId;
                uint crc = Crc32(section, 12);
                for (int i = 0; i < 4; i++)
                {
                    section[12 + i] = (byte)(crc >> (24 - 8 * i));
                }
                for (byte* stuffing = section + 16; stuffing < packet + 188; stuffing++)
                {
                    *stuffing = 255;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Marks the PCR PID and the elementary stream PIDs of service svcId's PMT, which starts in
    /// the packet.
    /// </summary>
    private static unsafe void PmtAddPids(byte* packet, int svcId, byte* svcPids)
    {
        byte* section = packet + 5 + packet[4];
        if (section[0] != 2 || (section[3] << 8 | section[4]) != svcId)
        {
            return;
        }
        byte* end = (byte*)Math.Min((long)section + 3 + ((section[1] & 15) << 8 | section[2]) - 4, (long)packet + 188);
        svcPids[(section[8] & 31) << 8 | section[9]] = 1;
        for (byte* es = section + 12 + ((section[10] & 15) << 8 | section[11]); es + 5 <= end; es += 5 + ((es[3] & 15) << 8 | es[4]))
        {
            svcPids[(es[1] & 31) << 8 | es[2]] = 1;
        }
    }

    /// <summary>
    /// The MPEG-2 section CRC-32 (polynomial 0x04C11DB7, start value all ones).
    /// </summary>
    private static unsafe uint Crc32(byte* data, int length)
    {
        uint crc = uint.MaxValue;
        for (int i = 0; i < length; i++)
        {
            crc ^= (uint)data[i] << 24;
            for (int bit = 0; bit < 8; bit++)
            {
                crc = (crc & 2147483648u) != 0 ? crc << 1 ^ 79764919u : crc << 1;
            }
        }
        return crc;
    }

    /// <summary>
    /// PRBS packets; with P > 0, P null packets follow every Q data packets.
    /// </summary>
    internal static unsafe void O151GenNextPacket(DtO151Gen* self, byte* pData)
    {
        int* numData = (int*)((ulong)self + 2455064uL);
        int* numNull = (int*)((ulong)self + 2455068uL);
        int q = *(int*)((ulong)self + 2455072uL);
        int p = *(int*)((ulong)self + 2455076uL);
        if (p > 0 && *numData >= q)
        {
            TpMakeNull(pData);
            if (++(*numNull) >= p)
            {
                *numData = 0;
                *numNull = 0;
            }
        }
        else
        {
            O151PckGenNextPacket((DtO151PckGen*)((ulong)self + 2454540uL), pData);
            if (p > 0)
            {
                (*numData)++;
            }
        }
    }

    internal static unsafe int O151GenGetPackets(DtO151Gen* self, byte* pBuffer, int MaxLength)
    {
        return O151GenRead(self, pBuffer, MaxLength);
    }

    /*
     * The V&V model sources (TPlpVvModel). A data PLP (commonSlotIntv < 0) sends runs of PRBS
     * packets on PID 4096 + plp id, run k of runLengths[k] packets, each run followed by one null
     * packet: the common slot a receiver fills from the common PLP. A common PLP sends one common
     * packet in every commonSlotIntv packets, nulls between; chapter k lasts numReps[k] common
     * packets. The common packet is, by mode: the next packet of the TS file that is not on a
     * data-PLP-only PID; a PRBS packet of PLP plpInCommonPlp (PID 4096 + that id); or one of
     * numEit EIT-PID packets in turn, each marked with its index, the chapter and the data PLP it
     * stands for. A TS file opened for PLP plpInCommonPlp itself is that data PLP: the file paced
     * to the PLP rate, with nulls in place of every packet that goes in the common PLP.
     * State ints: [0] plp id, [1] first data PLP id, [2] number of data PLPs, [3] common slot
     * interval, [4] chapters, [5] plp in common PLP, [6] EIT packets, [7] chapter, [8] done in the
     * chapter, [9] position in the slot interval, [10] next EIT packet, [11] EIT CC.
     */
    private static unsafe void VvModelInit(byte* self, int* state, int** tables, int plpId, int firstPlpId, int numDataPlps, int commonSlotIntv, int numChapters, int plpInCommonPlp, int numEit, int* numRepsTable, int* runLengthsTable)
    {
        *(int*)((ulong)self + 2454536uL) = 188;
        state[0] = plpId;
        state[1] = firstPlpId;
        state[2] = numDataPlps;
        state[3] = commonSlotIntv;
        state[4] = numChapters;
        state[5] = plpInCommonPlp;
        state[6] = numEit;
        for (int i = 7; i < 16; i++)
        {
            state[i] = 0;
        }
        tables[0] = VvModelCopyTable(numRepsTable, numChapters);
        tables[1] = VvModelCopyTable(runLengthsTable, numChapters);
        int prbsPlp = plpInCommonPlp >= 0 ? plpInCommonPlp : plpId;
        O151PckGenInit((DtO151PckGen*)((ulong)self + 2454540uL), prbsPlp + 4096, prbsPlp);
    }

    private static unsafe int* VvModelCopyTable(int* table, int count)
    {
        if (table == null || count <= 0)
        {
            return null;
        }
        int* copy = (int*)NewArray((uint)count * 4u);
        memmove(copy, table, (uint)count * 4u);
        return copy;
    }

    private static unsafe void VvModelNextPacket(byte* self, int* state, int** tables, byte* dataPlpOnlyPids, DtFileRmx* fileRmx, byte* pData)
    {
        DtO151PckGen* pckGen = (DtO151PckGen*)((ulong)self + 2454540uL);
        int* table = state[3] < 0 ? tables[1] : tables[0];
        int numChapters = table != null ? state[4] : 0;
        if (fileRmx != null && state[0] == state[5])
        {
            FileRmxGetPackets(fileRmx, pData, 188, false);
            int pid = TpGetPid(pData);
            if (pid != 8191 && dataPlpOnlyPids[pid] == 0)
            {
                TpMakeNull(pData);
            }
            return;
        }
        if (state[3] < 0)
        {
            if (numChapters > 0 && state[8] >= table[state[7]])
            {
                TpMakeNull(pData);
                state[8] = 0;
                state[7] = (state[7] + 1) % numChapters;
            }
            else
            {
                O151PckGenNextPacket(pckGen, pData);
                state[8]++;
            }
            return;
        }
        int position = state[9];
        state[9] = (position + 1) % Math.Max(state[3], 1);
        if (position != 0)
        {
            TpMakeNull(pData);
            return;
        }
        if (numChapters > 0)
        {
            if (state[8] >= table[state[7]])
            {
                state[8] = 0;
                state[7] = (state[7] + 1) % numChapters;
            }
            state[8]++;
        }
        if (fileRmx != null)
        {
            for (int tries = 0; tries < 13056 && FileRmxGetPackets(fileRmx, pData, 188, true) == 188; tries++)
            {
                int pid = TpGetPid(pData);
                if (pid != 8191 && dataPlpOnlyPids[pid] == 0)
                {
                    return;
                }
            }
            TpMakeNull(pData);
        }
        else if (state[5] >= 0)
        {
            O151PckGenNextPacket(pckGen, pData);
        }
        else if (state[6] > 0)
        {
            int eit = state[10];
            state[10] = (eit + 1) % state[6];
            TpMakeNull(pData);
            *(byte*)((ulong)pData + 2uL) = 18;
            *(byte*)((ulong)pData + 1uL) = 0;
            *(byte*)((ulong)pData + 3uL) = (byte)(16 | state[11]);
            state[11] = (state[11] + 1) & 15;
            *(byte*)((ulong)pData + 4uL) = (byte)eit;
            *(byte*)((ulong)pData + 5uL) = (byte)state[7];
            *(byte*)((ulong)pData + 6uL) = (byte)(state[1] + (state[2] > 0 ? eit % state[2] : 0));
        }
        else
        {
            TpMakeNull(pData);
        }
    }

    /// <summary>
    /// Sets up a V&amp;V model source without a TS file (fresh memory: the tables are not freed).
    /// </summary>
    internal static unsafe void VvModelGenInit(DtVvModelGen* self, int plpId, int firstPlpId, int numDataPlps, int commonSlotIntv, int numChapters, int plpInCommonPlp, int numEit, int* numRepsTable, int* runLengthsTable)
    {
        VvModelInit((byte*)self, (int*)((ulong)self + 2455064uL), (int**)((ulong)self + 2455128uL), plpId, firstPlpId, numDataPlps, commonSlotIntv, numChapters, plpInCommonPlp, numEit, numRepsTable, runLengthsTable);
    }

    internal static unsafe void VvModelGenNextPacket(DtVvModelGen* self, byte* pData)
    {
        VvModelNextPacket((byte*)self, (int*)((ulong)self + 2455064uL), (int**)((ulong)self + 2455128uL), null, null, pData);
    }

    internal static unsafe int VvModelGenGetPackets(DtVvModelGen* self, byte* pBuffer, int MaxLength)
    {
        return VvModelGenRead(self, pBuffer, MaxLength);
    }

    internal static unsafe DtVvModelTsFile* VvModelTsFileCreate(DtVvModelTsFile* self)
    {
        FileRmxCreate((DtFileRmx*)((ulong)self + 2455064uL));
        *(long*)((ulong)self + 5192328uL) = 0;
        *(long*)((ulong)self + 5192336uL) = 0;
        return self;
    }

    internal static unsafe void VvModelTsFileOpen(DtVvModelTsFile* self, int plpId, int firstPlpId, int numDataPlps, int commonSlotIntv, int numChapters, int plpInCommonPlp, int* numRepsTable, int* runLengthsTable, sbyte* Filename, int InRate, int RmxRate, int[] dataPlpOnlyPids)
    {
        VvModelTsFileClose(self);
        VvModelInit((byte*)self, (int*)((ulong)self + 4991600uL), (int**)((ulong)self + 5192328uL), plpId, firstPlpId, numDataPlps, commonSlotIntv, numChapters, plpInCommonPlp, 0, numRepsTable, runLengthsTable);
        byte* pids = (byte*)((ulong)self + 4991664uL);
        for (int pid = 0; pid < 8192; pid++)
        {
            pids[pid] = 0;
        }
        if (dataPlpOnlyPids != null)
        {
            foreach (int pid in dataPlpOnlyPids)
            {
                pids[pid & 8191] = 1;
            }
        }
        FileRmxOpen((DtFileRmx*)((ulong)self + 2455064uL), Filename, InRate, RmxRate);
    }

    internal static unsafe int VvModelTsFileGetPackets(DtVvModelTsFile* self, byte* pBuffer, int MaxLength)
    {
        int numBytes = 0;
        while (numBytes + 188 <= MaxLength)
        {
            VvModelNextPacket((byte*)self, (int*)((ulong)self + 4991600uL), (int**)((ulong)self + 5192328uL), (byte*)((ulong)self + 4991664uL), (DtFileRmx*)((ulong)self + 2455064uL), pBuffer + numBytes);
            numBytes += 188;
        }
        return numBytes;
    }
}
