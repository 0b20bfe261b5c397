/*
 * Supplies the low-level plumbing of the encoder application: unmanaged memory and C-runtime file
 * calls, MPEG-2 transport-packet field access, PCR read and write, and a per-packet clock.
 * TsGenerator hands each read to whichever of its four source pointers is set. The sources are a
 * pseudo-random packet generator, a model generator, a looping file remultiplexer that rewrites
 * continuity counters, and a model file. On the output side, T2Encode state receives IQ sample
 * blocks and T2-MI packets through callbacks, caps them by a precomputed length and writes them to
 * per-channel files whose names it builds. Most state lives in unmanaged structs reached by fixed
 * byte offsets, so offsets here and in the struct layouts must agree, and memory from NewArray or
 * @new must be released with DeleteArray or delete.
 */
using System;
using System.Linq;
using T2Config;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Dtapi;

internal partial class Module1
{
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void delete(void* ptr, uint size) => Marshal.FreeHGlobal((IntPtr)ptr);

    /// <summary>
    /// C-runtime fread bound to msvcr100.dll; FILE pointers handed to these imports must belong to
    /// that same runtime, as a stream from one C runtime cannot be used by another.
    /// </summary>
    [DllImport("msvcr100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fread", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe nuint fread(void* buffer, nuint size, nuint count, _iobuf* file);

    /// <summary>
    /// Allocates size bytes of uninitialized unmanaged memory; pair it with DeleteArray or delete,
    /// which free from the same heap.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void* NewArray(uint size) => (void*)Marshal.AllocHGlobal((IntPtr)size);

    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void delete(void* ptr) => Marshal.FreeHGlobal((IntPtr)ptr);

    /// <summary>
    /// Seeks a C-runtime stream; FileRmxReadFile calls it with origin 0, so the offset counts from
    /// the start of the file.
    /// </summary>
    [DllImport("msvcr100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fseek", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fseek(_iobuf* file, nint offset, int origin);

    [DllImport("msvcr100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fclose", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fclose(_iobuf* file);

    /// <summary>
    /// Same allocation as NewArray; used here for single objects such as the source structs built
    /// in TsGeneratorOpenFile.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void* @new(uint size) => (void*)Marshal.AllocHGlobal((IntPtr)size);

    /// <summary>
    /// memmove rather than a plain copy because FileRmxStripTo188 moves data within one buffer
    /// where source and destination can overlap.
    /// </summary>
    [DllImport("msvcr100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memmove", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* dest, void* src, nuint count);

    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void DeleteArray(void* ptr) => Marshal.FreeHGlobal((IntPtr)ptr);

    /// <summary>
    /// fwrite returns the number of items written; callers pass an item size of 1 so the result is
    /// a byte count they can compare with the request.
    /// </summary>
    [DllImport("msvcr100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fwrite", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe nuint fwrite(void* buffer, nuint size, nuint count, _iobuf* file);

    /// <summary>
    /// Restarts the packet clock at zero; the increment set by PckTimeSetRate is kept.
    /// </summary>
    internal static unsafe void PckTimeReset(PckTime* self)
    {
        self->m_Now = 0L;
    }

    /// <summary>
    /// Moves the clock forward by one packet period.
    /// </summary>
    internal static unsafe void PckTimeAdvance(PckTime* self)
    {
        self->m_Now += self->m_Increment;
    }

    /// <summary>
    /// The period is a fixed constant divided by Rate, so doubling the rate halves the step; Rate
    /// must be nonzero, and the quotient is truncated toward zero by the cast to long.
    /// </summary>
    internal static unsafe void PckTimeSetRate(PckTime* self, int Rate)
    {
        self->m_Increment = (long)(6.459630813184E+18 / Rate);
    }

    /// <summary>
    /// Compares by the sign of the difference instead of the raw values, so the order stays right
    /// after m_Now wraps past the long range, as long as the two times are less than half that
    /// range apart.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PckTimeIsAtOrAfter(PckTime* self, PckTime* Rhs)
    {
        return self->m_Now - Rhs->m_Now >= 0L;
    }

    /// <summary>
    /// Returns the difference of the first 64-bit field of each struct, read through raw pointers.
    /// </summary>
    internal static unsafe long PckTimeDiff(PckTime* self, PckTime* Rhs)
    {
        return *(long*)self - *(long*)Rhs;
    }

    /// <summary>
    /// Reads the 13-bit PID: the low 5 bits of byte 1 are the high part and byte 2 the low part, so
    /// bytes 0x01 and 0x00 give 256.
    /// </summary>
    internal static unsafe int TpGetPid(byte* pTp)
    {
        return (*(byte*)((ulong)pTp + 1uL) & 31) * 256 + *(byte*)((ulong)pTp + 2uL);
    }

    /// <summary>
    /// The continuity counter is the low nibble of byte 3.
    /// </summary>
    internal static unsafe int TpGetCc(byte* pTp)
    {
        return *(byte*)((ulong)pTp + 3uL) & 15;
    }

    /// <summary>
    /// Keeps the upper nibble of byte 3 and replaces the low one; NewCc must already be in 0..15 or
    /// it spills into the upper bits.
    /// </summary>
    internal static unsafe void TpSetCc(byte* pTp, int NewCc)
    {
        *(sbyte*)((ulong)pTp + 3uL) = (sbyte)(*(byte*)((ulong)pTp + 3uL) & 240 | NewCc);
    }

    /// <summary>
    /// A PCR is present only when bit 0x20 of byte 3 says an adaptation field follows, its length
    /// in byte 4 is nonzero, and the PCR flag, bit 0x10 of byte 5, is set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TpHasPcr(byte* pTp)
    {
        return (*(byte*)((ulong)pTp + 3uL) & 32) != 0 && *(byte*)((ulong)pTp + 4uL) != 0 && (*(byte*)((ulong)pTp + 5uL) >> 4 & 1) != 0;
    }

    /// <summary>
    /// Sets the discontinuity indicator, bit 0x80 of byte 5, only when a nonempty adaptation field
    /// exists; otherwise byte 5 is payload and is left untouched.
    /// </summary>
    internal static unsafe void TpSetDiscontinuity(byte* pTp)
    {
        if ((*(byte*)((ulong)pTp + 3uL) & 32) != 0 && *(byte*)((ulong)pTp + 4uL) != 0)
        {
            *(sbyte*)((ulong)pTp + 5uL) = (sbyte)(*(byte*)((ulong)pTp + 5uL) | 128);
        }
    }

    /// <summary>
    /// Decodes the 33-bit PCR base and 9-bit extension stored from byte 6 on into one count equal
    /// to base × 300 + extension.
    /// </summary>
    internal static unsafe void PcrRead(Mp2s.PCR* self, byte* pTp)
    {
        pTp += 6;
        // The first byte carries base bits 32..25; it is widened to ulong before shifting because
        // those bits would not fit a 32-bit int.
        ulong pcrBase = (ulong)(*pTp) << 25;
        pTp++;
        pcrBase |= (ulong)(*pTp << 17);
        pTp++;
        pcrBase |= (ulong)(*pTp << 9);
        pTp++;
        pcrBase |= (ulong)(*pTp << 1);
        pTp++;
        // Byte 10 holds base bit 0 in its top bit and extension bit 8 in its lowest bit; the six
        // bits between are skipped.
        byte lastByte = *pTp;
        pcrBase |= (ulong)(lastByte >> 7);
        ulong pcrExt = (ulong)((lastByte & 1) << 8) | (uint)(*(byte*)((ulong)pTp + 1uL));
        // The extension is meant to count 0..299 per base tick, so a coded value such as 511 is
        // clamped to 299.
        if (pcrExt > 299uL)
        {
            pcrExt = 299uL;
        }
        *(long*)self = (long)pcrBase * 300L + (long)pcrExt;
    }

    /// <summary>
    /// Inverse of PcrRead: splits the count into base = value / 300 and extension = value % 300, so
    /// 27,000,000 gives base 90,000 and extension 0.
    /// </summary>
    internal static unsafe void PcrWrite(Mp2s.PCR* self, byte* pTp)
    {
        pTp += 6;
        ulong value = (ulong)(*(long*)self);
        ulong pcrBase = value / 300uL;
        uint pcrExt = (uint)(value % 300uL);
        *(sbyte*)pTp = (sbyte)(pcrBase >> 25);
        pTp++;
        *(sbyte*)pTp = (sbyte)(pcrBase >> 17);
        pTp++;
        *(sbyte*)pTp = (sbyte)(pcrBase >> 9);
        pTp++;
        *(sbyte*)pTp = (sbyte)(pcrBase >> 1);
        // After this step the pointer is on byte 10, which gets base bit 0 in its top bit, the six
        // middle bits forced to one by the 126 mask, and extension bit 8 in its lowest bit; byte
        // 11 takes the extension's low eight bits.
        pTp++;
        *(sbyte*)pTp = (sbyte)((byte)(pcrBase << 7) & 254 | (byte)(pcrExt >> 8 & 1u) | 126);
        *(sbyte*)((ulong)pTp + 1uL) = (sbyte)pcrExt;
    }

    /// <summary>
    /// Construction does no work; O151PckGenInit must run before packets are drawn.
    /// </summary>
    internal static unsafe DtO151PckGen* O151PckGenCreate(DtO151PckGen* self)
    {
        return self;
    }

    internal static unsafe void O151PckGenDestroy(DtO151PckGen* self)
    {
    }

    /// <summary>
    /// Zeros both ring indices, which leaves the buffer empty.
    /// </summary>
    internal static unsafe PckBuffer* PckBufferCreate(PckBuffer* self)
    {
        *(int*)self = 0;
        *(int*)((ulong)self + 4uL) = 0;
        return self;
    }

    /// <summary>
    /// Equal indices mean nothing is stored.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PckBufferIsEmpty(PckBuffer* self)
    {
        return *(int*)self == *(int*)((ulong)self + 4uL);
    }

    /// <summary>
    /// Full when the second index plus one, modulo 1024, reaches the first; one slot always stays
    /// unused so that full and empty differ, leaving room for 1023 entries.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PckBufferIsFull(PckBuffer* self)
    {
        return (*(int*)((ulong)self + 4uL) + 1) % 1024 == *(int*)self;
    }

    /// <summary>
    /// Clears the file handle and a flag byte and stores the object's own address in two pointer
    /// fields; the per-PID tables are not touched here.
    /// </summary>
    internal static unsafe DtFileRmx* FileRmxCreate(DtFileRmx* self)
    {
        *(sbyte*)((ulong)self + 2454580uL) = 0;
        *(long*)((ulong)self + 2454544uL) = 0;
        *(long*)((ulong)self + 2454536uL) = (long)self;
        *(long*)((ulong)self + 2454528uL) = (long)self;
        return self;
    }

    /// <summary>
    /// Closes the input file if one is open and clears the handle, so a repeated call does nothing
    /// more.
    /// </summary>
    internal static unsafe void FileRmxDestroy(DtFileRmx* self)
    {
        ulong file = *(ulong*)((ulong)self + 2454544uL);
        if (file != 0u)
        {
            fclose((_iobuf*)file);
        }
        *(long*)((ulong)self + 2454544uL) = 0;
    }

    /// <summary>
    /// Reads whole packets from the looping input file and rewrites their continuity counters so
    /// the output stays continuous across each wrap back to the start. Returns the bytes delivered,
    /// a multiple of the packet size, or -1 when no file is open.
    /// </summary>
    internal static unsafe int FileRmxReadFile(DtFileRmx* self, byte* pBuffer, int MaxLength)
    {
        ulong file = *(ulong*)((ulong)self + 2454544uL);
        if (file == 0u)
        {
            return -1;
        }
        int packetSize = *(int*)((ulong)self + 2454572uL);
        // Rounds the request down to whole packets: MaxLength 1000 with 188-byte packets becomes
        // 940, and a request smaller than one packet becomes 0.
        MaxLength = MaxLength / packetSize * packetSize;
        int numRead = (int)fread(pBuffer, 1u, (uint)MaxLength, (_iobuf*)file);
        // Getting less than one packet means end of file: rewind to the stored start offset and
        // read again.
        if (numRead < *(int*)((ulong)self + 2454572uL))
        {
            fseek((_iobuf*)file, *(int*)((ulong)self + 2454576uL), 0);
            numRead = (int)fread(pBuffer, 1u, (uint)MaxLength, (_iobuf*)file);
            // For each of the 8192 PIDs, sets the resync flag in the table 73731 bytes lower,
            // which is the one checked per packet below, and clears the PCR-seen flag, so every
            // PID re-derives its counter offset and marks its next PCR.
            sbyte* pcrSeen = (sbyte*)((ulong)self + 2528312uL);
            for (uint count = 8192u; count > 0u; count -= 1u)
            {
                *(sbyte*)((ulong)pcrSeen - 73731uL) = 1;
                *(sbyte*)pcrSeen = 0;
                pcrSeen++;
            }
        }
        int numPackets = numRead / *(int*)((ulong)self + 2454572uL);
        int index = 0;
        if (0 < numPackets)
        {
            do
            {
                byte* packet = pBuffer + index * *(int*)((ulong)self + 2454572uL);
                // Inline forms of TpGetPid and TpGetCc.
                int pid = (*(byte*)((ulong)packet + 1uL) & 31) * 256 + *(byte*)((ulong)packet + 2uL);
                int cc = *(byte*)((ulong)packet + 3uL) & 15;
                // On the first packet of a PID after a rewind, the offset is chosen so this packet
                // follows the last output counter: last 5 and file counter 0 give offset 6 and
                // output 6.
                if (*(byte*)((ulong)self + (ulong)pid + 2454581uL) != 0)
                {
                    *(int*)((ulong)self + (ulong)pid * 4uL + 2495544uL) = *(int*)((ulong)self + (ulong)pid * 4uL + 2462776uL) - cc + 1;
                    *(sbyte*)((ulong)self + (ulong)pid + 2454581uL) = 0;
                }
                // Every packet's counter is shifted by its PID's offset modulo 16 and saved as
                // that PID's last output counter.
                int newCc = *(int*)((ulong)self + (ulong)pid * 4uL + 2495544uL) + cc & 15;
                *(int*)((ulong)self + (ulong)pid * 4uL + 2462776uL) = newCc;
                *(sbyte*)((ulong)packet + 3uL) = (sbyte)(*(byte*)((ulong)packet + 3uL) & 240 | newCc);
                // Only the first PCR seen per PID since the last rewind is marked as a
                // discontinuity.
                if (TpHasPcr(packet) && *(byte*)((ulong)self + (ulong)pid + 2528312uL) == 0)
                {
                    *(sbyte*)((ulong)self + (ulong)pid + 2528312uL) = 1;
                    TpSetDiscontinuity(packet);
                }
                index++;
            }
            while (index < numPackets);
        }
        // Counts whole packets only; any trailing partial packet that fread returned is dropped.
        return numPackets * *(int*)((ulong)self + 2454572uL);
    }

    /// <summary>
    /// Same as FileRmxDestroy: closes the file if open and clears the handle.
    /// </summary>
    internal static unsafe void FileRmxClose(DtFileRmx* self)
    {
        ulong file = *(ulong*)((ulong)self + 2454544uL);
        if (file != 0u)
        {
            fclose((_iobuf*)file);
        }
        *(long*)((ulong)self + 2454544uL) = 0;
    }

    /// <summary>
    /// Compacts 204-byte packets in place to their first 188 bytes, dropping the last 16 bytes of
    /// each, and returns the new length: 408 bytes in gives 376 out.
    /// </summary>
    internal static unsafe int FileRmxStripTo188(DtFileRmx* self, byte* pBuffer, int length)
    {
        byte* dest = pBuffer;
        byte* src = pBuffer;
        // The loop runs while a full 204-byte block still starts at or before length − 204, so any
        // shorter tail is discarded.
        for (long end = (long)pBuffer + length - 204; (long)src <= end; src += 204)
        {
            memmove(dest, src, 188u);
            dest += 188;
        }
        return (int)((long)dest - (long)pBuffer);
    }

    /// <summary>
    /// Builds the step table, seeds the register from the inverted low 23 bits of plpnum and
    /// restarts the continuity counter; plpnum 0 gives seed 8388607, all 23 bits set.
    /// </summary>
    internal static unsafe void O151PckGenInit(DtO151PckGen* self, int pid, int plpnum)
    {
        O151PckGenInitTable(self);
        self->m_Register = (int)O151PckGenSeedToRegister(self, (uint)(~plpnum & 8388607));
        self->m_Pid = pid;
        self->m_Cc = 0;
    }

    /// <summary>
    /// Replaces the register state with the converted form of reg, written to the struct's first
    /// int.
    /// </summary>
    internal static unsafe void O151PckGenSetRegister(DtO151PckGen* self, uint reg)
    {
        *(int*)self = (int)O151PckGenSeedToRegister(self, reg);
    }

    /// <summary>
    /// Writes one 188-byte packet: a 4-byte header with sync byte 0x47, the PID, payload-only
    /// adaptation control 0x10 and the counter, then 184 pseudo-random payload bytes.
    /// </summary>
    internal static unsafe void O151PckGenNextPacket(DtO151PckGen* self, byte* pData)
    {
        *pData = 71;
        *(sbyte*)((ulong)pData + 1uL) = (sbyte)(self->m_Pid >> 8);
        *(sbyte*)((ulong)pData + 2uL) = (sbyte)self->m_Pid;
        *(sbyte*)((ulong)pData + 3uL) = (sbyte)(self->m_Cc | 16);
        // The counter wraps from 15 back to 0.
        self->m_Cc = ((self->m_Cc + 1) & 15);
        int i = 0;
        byte* payload = (byte*)((ulong)pData + 4uL);
        do
        {
            // Each step consumes 8 register bits at once: bits 15..22 form the table index, the
            // register shifts left by 8, and the table entry folds the shifted-out bits back in;
            // the emitted byte is the inverted index.
            uint reg = (uint)self->m_Register;
            int index = (int)(reg >> 15) & 255;
            self->m_Register = self->m_Table[index] ^ (int)(reg << 8);
            *(sbyte*)((ulong)payload + (ulong)i) = (sbyte)(~(byte)index);
            i++;
        }
        while (i < 184);
    }

    /// <summary>
    /// Precomputes, for each byte value, the 8-bit reduction used by O151PckGenNextPacket. The byte
    /// is placed at bits 23..30, and from bit 30 down each set bit is cleared by an XOR with a mask
    /// that also holds that bit plus lower feedback bits. Afterwards bits 23..30 are all clear, and
    /// the low 16 bits of the result are stored.
    /// </summary>
    internal static unsafe void O151PckGenInitTable(DtO151PckGen* self)
    {
        int i = 0;
        short* table = (short*)self->m_Table;
        do
        {
            uint value = (uint)i << 23;
            if ((value & 1073741824u) != 0u)
            {
                value ^= 1073746048u;
            }
            if ((value & 536870912u) != 0u)
            {
                value ^= 536873024u;
            }
            if ((value & 268435456u) != 0u)
            {
                value ^= 268436512u;
            }
            if ((value & 134217728u) != 0u)
            {
                value ^= 134218256u;
            }
            if ((value & 67108864u) != 0u)
            {
                value ^= 67109128u;
            }
            if ((value & 33554432u) != 0u)
            {
                value ^= 33554564u;
            }
            if ((value & 16777216u) != 0u)
            {
                value ^= 16777282u;
            }
            if ((value & 8388608u) != 0u)
            {
                value ^= 8388641u;
            }
            *table = (short)value;
            i++;
            table++;
        }
        while (i < 256);
    }

    /// <summary>
    /// Converts a 23-bit seed into the register form used by the table-driven step.
    /// </summary>
    internal static unsafe uint O151PckGenSeedToRegister(DtO151PckGen* self, uint Seed)
    {
        uint reg = Seed;
        // First clocks the seed 23 times bit by bit: the new bit 0 is bit 22 XOR bit 17, and the
        // low 22 bits move up one, so the value never grows past 23 bits.
        for (uint count = 23u; count > 0u; count -= 1u)
        {
            reg = ((reg >> 5 ^ reg) >> 17 & 1u | (reg & 4194303u) << 1);
        }
        // Then, over 24 passes, shifts the accumulator right and XORs in the clocked register for
        // each bit set in 8388641, namely bits 0, 5 and 23.
        uint result = 0u;
        int bit = 0;
        do
        {
            result >>= 1;
            if ((8388641 >> bit & 1) != 0)
            {
                result ^= reg;
            }
            bit++;
        }
        while (bit <= 23);
        return result;
    }

    /// <summary>
    /// Has no body: nothing is released here.
    /// </summary>
    internal static unsafe void O151GenDestroy(DtO151Gen* self)
    {
    }

    /// <summary>
    /// Sets up the embedded packet generator at offset 2454540 the way O151PckGenInit does, then
    /// records p and q, clears two counters, and sets the packet size to the 188 bytes that
    /// O151GenRead uses.
    /// </summary>
    internal static unsafe void O151GenInit(DtO151Gen* self, int pid, int plpnum, int p, int q)
    {
        DtO151PckGen* pckGen = (DtO151PckGen*)((ulong)self + 2454540uL);
        O151PckGenInitTable(pckGen);
        uint seed = (uint)(~plpnum & 8388607);
        pckGen->m_Register = (int)O151PckGenSeedToRegister(pckGen, seed);
        pckGen->m_Pid = pid;
        pckGen->m_Cc = 0;
        pckGen->m_Register = (int)O151PckGenSeedToRegister(pckGen, seed);
        *(int*)((ulong)self + 2455064uL) = 0;
        *(int*)((ulong)self + 2455068uL) = 0;
        *(int*)((ulong)self + 2455072uL) = q;
        *(int*)((ulong)self + 2455076uL) = p;
        *(int*)((ulong)self + 2454536uL) = 188;
    }

    /// <summary>
    /// Fills the buffer with whole 188-byte packets while another one fits: MaxLength 1000 yields 5
    /// packets, or 940 bytes, and less than 188 yields 0.
    /// </summary>
    internal static unsafe int O151GenRead(DtO151Gen* self, byte* pBuffer, int MaxLength)
    {
        int numBytes = 0;
        if (*(int*)((ulong)self + 2454536uL) <= MaxLength)
        {
            do
            {
                O151GenNextPacket(self, (byte*)((ulong)numBytes + (ulong)pBuffer));
                numBytes += *(int*)((ulong)self + 2454536uL);
            }
            while (*(int*)((ulong)self + 2454536uL) + numBytes <= MaxLength);
        }
        return numBytes;
    }

    /// <summary>
    /// Frees both table buffers and nulls each pointer, so a second call frees nothing twice.
    /// </summary>
    internal static unsafe void VvModelGenFreeBuffers(DtVvModelGen* self)
    {
        ulong numReps = *(ulong*)((ulong)self + 2455128uL);
        if (numReps != 0u)
        {
            DeleteArray((void*)numReps);
            *(long*)((ulong)self + 2455128uL) = 0;
        }
        ulong runLengths = *(ulong*)((ulong)self + 2455136uL);
        if (runLengths != 0u)
        {
            DeleteArray((void*)runLengths);
            *(long*)((ulong)self + 2455136uL) = 0;
        }
    }

    /// <summary>
    /// Same whole-packet fill loop as O151GenRead, using the size at offset 2454536 and
    /// VvModelGenNextPacket.
    /// </summary>
    internal static unsafe int VvModelGenRead(DtVvModelGen* self, byte* pBuffer, int MaxLength)
    {
        int numBytes = 0;
        if (*(int*)((ulong)self + 2454536uL) <= MaxLength)
        {
            do
            {
                VvModelGenNextPacket(self, (byte*)((ulong)numBytes + (ulong)pBuffer));
                numBytes += *(int*)((ulong)self + 2454536uL);
            }
            while (*(int*)((ulong)self + 2454536uL) + numBytes <= MaxLength);
        }
        return numBytes;
    }

    /// <summary>
    /// Frees both table buffers, then closes the file whose handle lies 2454544 bytes past offset
    /// 2455064, which is where a DtFileRmx placed at that offset keeps its handle; every pointer is
    /// nulled after release.
    /// </summary>
    internal static unsafe void VvModelTsFileClose(DtVvModelTsFile* self)
    {
        ulong numReps = *(ulong*)((ulong)self + 5192328uL);
        if (numReps != 0u)
        {
            DeleteArray((void*)numReps);
            *(long*)((ulong)self + 5192328uL) = 0;
        }
        ulong runLengths = *(ulong*)((ulong)self + 5192336uL);
        if (runLengths != 0u)
        {
            DeleteArray((void*)runLengths);
            *(long*)((ulong)self + 5192336uL) = 0;
        }
        ulong file = *(ulong*)((ulong)self + 2455064uL + 2454544uL);
        if (file != 0u)
        {
            fclose((_iobuf*)file);
        }
        *(long*)((ulong)self + 2455064uL + 2454544uL) = 0;
    }

    /// <summary>
    /// Clears all four source pointers; the read and activity checks treat null as absent.
    /// </summary>
    internal static unsafe TsGenerator* TsGeneratorCreate(TsGenerator* self)
    {
        self->m_pVvModelGen = null;
        self->m_pO151Gen = null;
        self->m_pFileRmx = null;
        self->m_pVvModelTsFile = null;
        return self;
    }

    /// <summary>
    /// Releases the active source through TsGeneratorClose.
    /// </summary>
    internal static unsafe void TsGeneratorDestroy(TsGenerator* self)
    {
        TsGeneratorClose(self);
    }

    /// <summary>
    /// Hands the read to the first non-null source in a fixed order: model generator, O151
    /// generator, file remultiplexer, then model file. Returns 0 when none is set.
    /// </summary>
    internal static unsafe int TsGeneratorRead(TsGenerator* self, byte* pBuffer, int MaxLength)
    {
        DtVvModelGen* vvModelGen = self->m_pVvModelGen;
        if (vvModelGen != null)
        {
            return VvModelGenGetPackets(vvModelGen, pBuffer, MaxLength);
        }
        DtO151Gen* o151Gen = self->m_pO151Gen;
        if (o151Gen != null)
        {
            return O151GenGetPackets(o151Gen, pBuffer, MaxLength);
        }
        DtFileRmx* fileRmx = self->m_pFileRmx;
        if (fileRmx != null)
        {
            // The file source reads packets first and then passes their byte count to
            // FileRmxPartialStream, whose result is returned.
            return FileRmxPartialStream(fileRmx, pBuffer, FileRmxGetPackets(fileRmx, pBuffer, MaxLength, false));
        }
        DtVvModelTsFile* vvModelTsFile = self->m_pVvModelTsFile;
        if (vvModelTsFile != null)
        {
            return VvModelTsFileGetPackets(vvModelTsFile, pBuffer, MaxLength);
        }
        return 0;
    }

    /// <summary>
    /// Closes any current source, allocates a 2,544,744-byte DtFileRmx, and opens Filename with the
    /// given input and remux rates.
    /// </summary>
    internal static unsafe void TsGeneratorOpenFile(TsGenerator* self, sbyte* Filename, int InRate, int RmxRate)
    {
        TsGeneratorClose(self);
        DtFileRmx* memory = (DtFileRmx*)@new(2544744u);
        DtFileRmx* fileRmx;
        bool constructed = false;
        try
        {
            // Sets the same fields as FileRmxCreate plus one more flag byte at offset 2536536.
            if (memory != null)
            {
                *(sbyte*)((ulong)memory + 2454580uL) = 0;
                *(sbyte*)((ulong)memory + 2536536uL) = 0;
                *(long*)((ulong)memory + 2454544uL) = 0;
                *(long*)((ulong)memory + 2454536uL) = (long)memory;
                *(long*)((ulong)memory + 2454528uL) = (long)memory;
                fileRmx = memory;
            }
            else
            {
                fileRmx = null;
            }
            constructed = true;
        }
        finally
        {
            // memory is freed here only if construction threw before constructed was set; on
            // success the pointer is kept in self->m_pFileRmx.
            if (!constructed)
            {
                delete(memory);
            }
        }
        self->m_pFileRmx = fileRmx;
        FileRmxOpen(fileRmx, Filename, InRate, RmxRate);
    }

    /// <summary>
    /// Same create-then-open sequence as TsGeneratorOpenFile for a 5,192,344-byte model file
    /// source; the PLP layout arguments and tables pass straight through to VvModelTsFileOpen.
    /// </summary>
    internal static unsafe void TsGeneratorOpenVvModelFile(TsGenerator* self, int plpId, int firstPlpId, int numDataPlps, int commonSlotIntv, int numChapters, int plpInCommonPlp, int* numRepsTable, int* runLengthsTable, sbyte* Filename, int InRate, int RmxRate, int[] dataPlpOnlyPids)
    {
        TsGeneratorClose(self);
        DtVvModelTsFile* memory = (DtVvModelTsFile*)@new(5192344u);
        DtVvModelTsFile* tsFile;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                tsFile = VvModelTsFileCreate(memory);
            }
            else
            {
                tsFile = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory);
            }
        }
        self->m_pVvModelTsFile = tsFile;
        VvModelTsFileOpen(tsFile, plpId, firstPlpId, numDataPlps, commonSlotIntv, numChapters, plpInCommonPlp, numRepsTable, runLengthsTable, Filename, InRate, RmxRate, dataPlpOnlyPids);
    }

    /// <summary>
    /// Returns the static flag iqLicensed.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsIqLicensed()
    {
        return iqLicensed;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsCmLicensed()
    {
        return cmLicensed;
    }

    /// <summary>
    /// Computes the Modified Julian Date from a year counted from 1900, treating January and
    /// February as months 13 and 14 of the previous year. For Y = 100, M = 1, D = 1 it gives 1 +
    /// 428 + 36159 + 14956 = 51544.
    /// </summary>
    internal static unsafe void DateToMjd(uint Y, uint M, uint D, uint* pMJD)
    {
        uint earlyMonth = (M == 1u || M == 2u) ? 1u : 0u;
        *(int*)pMJD = (int)(D + (uint)((M + earlyMonth * 12u + 1u) * 30.6001) + (uint)((Y - earlyMonth) * 365.25)) + 14956;
    }

    /// <summary>
    /// Uses the same day formula, subtracting 1900 itself and then 40587 to count days from
    /// 1970-01-01, then converts to milliseconds, adds the time of day and converts to
    /// microseconds. 2000-01-01 00:00:00 gives 10957 days, or 946,684,800,000,000 µs.
    /// </summary>
    internal static long DateToUnixMicroseconds(uint ulYear, uint ulMonth, uint ulDay, uint ulHour, uint ulMinutes, uint ulSeconds, uint ulMicroSeconds)
    {
        uint earlyMonth = (ulMonth == 1u || ulMonth == 2u) ? 1u : 0u;
        return ((ulDay + (uint)((ulMonth + earlyMonth * 12u + 1u) * 30.6001) + (uint)((ulYear - earlyMonth - 1900u) * 365.25) + 14956u - 40587L) * 86400000L + ulHour * 3600000u + ulMinutes * 60000u + ulSeconds * 1000u) * 1000L + ulMicroSeconds;
    }

    /// <summary>
    /// Splits a Unix microsecond time into whole seconds since 2000-01-01 and a sub-second count in
    /// ticks whose rate depends on bwField.
    /// </summary>
    internal static unsafe void UtcToT2Time(long utcTime, int bwField, long* secsY2000, int* subSecs)
    {
        *secsY2000 = (utcTime - DateToUnixMicroseconds(2000u, 1u, 1u, 0u, 0u, 0u, 0u)) / 1000000L;
        // The remainder within the current second, 0..999999 for non-negative times.
        long microSeconds = utcTime - utcTime / 1000000L * 1000000L;
        // Values of bwField outside 0..5 leave the multiplier at -1, which makes subSecs the
        // negated microsecond count.
        int ticksPerMicrosecond = -1;
        // For example, bwField 1 and 500,000 µs give 20,000,000 ticks; the largest product,
        // 999,999 × 131, still fits an int.
        switch (bwField)
        {
            case 0:
                ticksPerMicrosecond = 131;
                break;
            case 1:
                ticksPerMicrosecond = 40;
                break;
            case 2:
                ticksPerMicrosecond = 48;
                break;
            case 3:
                ticksPerMicrosecond = 56;
                break;
            case 4:
                ticksPerMicrosecond = 64;
                break;
            case 5:
                ticksPerMicrosecond = 80;
                break;
        }
        *subSecs = (int)microSeconds * ticksPerMicrosecond;
    }

    /// <summary>
    /// Active when any one of the four source pointers is set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TsGeneratorIsActive(TsGenerator* self)
    {
        return self->m_pVvModelGen != null || self->m_pO151Gen != null || self->m_pFileRmx != null || self->m_pVvModelTsFile != null;
    }

    /// <summary>
    /// A FifoSource begins with a TsGenerator, so its construction and destruction reuse the
    /// generator's.
    /// </summary>
    internal static unsafe FifoSource* FifoSourceCreate(FifoSource* self)
    {
        TsGeneratorCreate((TsGenerator*)self);
        return self;
    }

    internal static unsafe void FifoSourceDestroy(FifoSource* self)
    {
        TsGeneratorDestroy((TsGenerator*)self);
    }

    internal static unsafe OutputState* OutputStateCreate(OutputState* self)
    {
        return self;
    }

    /// <summary>
    /// Turns the opaque pointer registered with the callback back into the T2Encode instance.
    /// </summary>
    internal static unsafe void RbmEventCallback(void* opaque, DtDvbT2RbmEvent* ev)
    {
        T2EncodeOnRbmEvent((T2Encode*)opaque, ev);
    }

    /// <summary>
    /// Chooses a MISO mode, then fills one channel-model record and one enabled flag per output
    /// channel, and stores the channel count, the mode and the RF channel count.
    /// </summary>
    internal static unsafe void T2EncodeSetChannelModels(T2Encode* self, TDvbT2Params t2Pars, int numChannels, TChanModParams csimPars1, TChanModParams csimPars2)
    {
        tMiso miso = t2Pars.Miso;
        int fefIndex = 0;
        if (0 < t2Pars.FefComponents.Count)
        {
            // When the main parameters have no MISO, the first FEF component that has one supplies
            // it; if none has one, the mode stays None.
            while (miso == tMiso.None)
            {
                miso = ((TDvbT2CompParams)t2Pars.FefComponents[fefIndex]).Miso;
                fefIndex++;
                if (fefIndex >= t2Pars.FefComponents.Count)
                {
                    break;
                }
            }
        }
        int channel = 0;
        if (0 < numChannels)
        {
            // Channel-model records are 32 bytes apart from offset 273752, and each channel's
            // enabled flag is one byte at 273732 plus the channel index.
            DtCmPars* cmPars = (DtCmPars*)((ulong)self + 273752uL);
            do
            {
                switch (miso)
                {
                    case tMiso.Both:
                    case tMiso.Sum:
                    {
                        // With Both or Sum, channels 2k and 2k+1 share RF frequency k, even
                        // channels use csimPars1 and odd ones csimPars2: channel 3 takes frequency
                        // index 1 and csimPars2.
                        int freq = t2Pars.RfChanFreqs[channel >> 1];
                        if ((channel & 1) == 0)
                        {
                            T2EncodeInitChannelModel(self, csimPars1, cmPars, freq);
                            *(sbyte*)((ulong)self + (ulong)channel + 273732uL) = (sbyte)((csimPars1 != null && csimPars1.Enabled) ? 1 : 0);
                        }
                        else
                        {
                            T2EncodeInitChannelModel(self, csimPars2, cmPars, freq);
                            *(sbyte*)((ulong)self + (ulong)channel + 273732uL) = (sbyte)((csimPars2 != null && csimPars2.Enabled) ? 1 : 0);
                        }
                        break;
                    }
                    default:
                    {
                        // Otherwise each channel has its own RF frequency, and every channel uses
                        // csimPars1.
                        int freq = t2Pars.RfChanFreqs[channel];
                        T2EncodeInitChannelModel(self, csimPars1, cmPars, freq);
                        *(sbyte*)((ulong)self + (ulong)channel + 273732uL) = (sbyte)((csimPars1 != null && csimPars1.Enabled) ? 1 : 0);
                        break;
                    }
                }
                channel++;
                cmPars = (DtCmPars*)((ulong)cmPars + 32uL);
            }
            while (channel < numChannels);
        }
        *(int*)((ulong)self + 274264uL) = numChannels;
        *(int*)((ulong)self + 274288uL) = (int)miso;
        *(int*)((ulong)self + 274292uL) = t2Pars.NumRfChans;
    }

    /// <summary>
    /// Stores the output limit twice, as a total and as a remaining counter that the write paths
    /// count down.
    /// </summary>
    internal static unsafe void T2EncodeSetOutputLength(T2Encode* self, TIqOutput iqOutp, TDvbT2Params t2Pars)
    {
        // T2-MI output is limited in super-frames, which T2EncodeWriteT2Mi compares with frame
        // numbers.
        if (iqOutp.IqFormat == tIqFormat.T2MiTs)
        {
            long numSuperFrames = iqOutp.NumSuperFrames;
            *(long*)((ulong)self + 274280uL) = numSuperFrames;
            *(long*)((ulong)self + 274272uL) = numSuperFrames;
            return;
        }
        // Device and virtual outputs skip this branch and get -1, which T2EncodeWriteIqData treats
        // as no limit.
        if (iqOutp.IqFormat != tIqFormat.VirtualOutput && iqOutp.IqFormat != tIqFormat.DtaOutput && iqOutp.IqFormat != tIqFormat.DtaIpOutput)
        {
            // File IQ output is limited in bytes: super-frames × bytes per sample × the GetTsf
            // result, so Iq16Bit, 2 super-frames and 1000 give 8000.
            long tsf = Calcs.T2FrameCalcs.GetTsf(t2Pars);
            int bytesPerSample;
            switch (iqOutp.IqFormat)
            {
                case tIqFormat.Iq32Bit:
                    bytesPerSample = 8;
                    break;
                case tIqFormat.Iq16Bit:
                case tIqFormat.Iq16BitHexText:
                    bytesPerSample = 4;
                    break;
                case tIqFormat.T2MiTs:
                case tIqFormat.DtaOutput:
                case tIqFormat.DtaIpOutput:
                    bytesPerSample = 0;
                    break;
                case tIqFormat.VirtualOutput:
                    bytesPerSample = 4;
                    break;
                default:
                    bytesPerSample = 0;
                    break;
            }
            long numBytes = (long)iqOutp.NumSuperFrames * bytesPerSample * tsf;
            *(long*)((ulong)self + 274280uL) = numBytes;
            *(long*)((ulong)self + 274272uL) = numBytes;
            return;
        }
        *(long*)((ulong)self + 274280uL) = -1L;
        *(long*)((ulong)self + 274272uL) = -1L;
    }

    /// <summary>
    /// 4 bytes per sample for the 16-bit formats and the virtual output, 8 for 32-bit; 0 for the
    /// packet and device formats and for any other value.
    /// </summary>
    internal static unsafe int T2EncodeGetBytesPerSample(T2Encode* self, tIqFormat outFormat)
    {
        int result = 0;
        switch (outFormat)
        {
            case tIqFormat.Iq32Bit:
                result = 8;
                break;
            case tIqFormat.Iq16Bit:
            case tIqFormat.Iq16BitHexText:
                result = 4;
                break;
            case tIqFormat.T2MiTs:
            case tIqFormat.DtaOutput:
            case tIqFormat.DtaIpOutput:
                result = 0;
                break;
            case tIqFormat.VirtualOutput:
                result = 4;
                break;
        }
        return result;
    }

    /// <summary>
    /// Throws ApplicationException when fwrite writes fewer bytes than asked.
    /// </summary>
    internal static unsafe void T2EncodeWriteFile(T2Encode* self, byte* pBuffer, int NumBytes, _iobuf* outfile)
    {
        if ((int)fwrite(pBuffer, 1u, (uint)NumBytes, outfile) != NumBytes)
        {
            throw new ApplicationException("Write data error.");
        }
    }

    internal static unsafe void T2EncodeToHexText(T2Encode* self, byte* pBinIqSample, sbyte* pHexIqSample, int numSamples)
    {
        short* sample = (short*)pBinIqSample;
        if (0 < numSamples)
        {
            do
            {
                short iValue = *(sample++);
                short qValue = *(sample++);
                *pHexIqSample = 48;
                pHexIqSample++;
                *pHexIqSample = 120;
                pHexIqSample++;
                // Nibbles go from most to least significant; 10..15 become A..F by adding 55, and
                // 0..9 become digits by adding 48.
                sbyte nibble = (sbyte)(iValue >> 12 & 15);
                if (nibble > 9)
                {
                    *pHexIqSample = (sbyte)(nibble + 55);
                    pHexIqSample++;
                }
                else
                {
                    *pHexIqSample = (sbyte)(nibble + 48);
                    pHexIqSample++;
                }
                nibble = (sbyte)(iValue >> 8 & 15);
                if (nibble > 9)
                {
                    *pHexIqSample = (sbyte)(nibble + 55);
                    pHexIqSample++;
                }
                else
                {
                    *pHexIqSample = (sbyte)(nibble + 48);
                    pHexIqSample++;
                }
                nibble = (sbyte)(iValue >> 4 & 15);
                if (nibble > 9)
                {
                    *pHexIqSample = (sbyte)(nibble + 55);
                    pHexIqSample++;
                }
                else
                {
                    *pHexIqSample = (sbyte)(nibble + 48);
                    pHexIqSample++;
                }
                nibble = (sbyte)(iValue & 15);
                if (nibble > 9)
                {
                    *pHexIqSample = (sbyte)(nibble + 55);
                    pHexIqSample++;
                }
                else
                {
                    *pHexIqSample = (sbyte)(nibble + 48);
                    pHexIqSample++;
                }
                *pHexIqSample = 9;
                pHexIqSample++;
                *pHexIqSample = 48;
                pHexIqSample++;
                *pHexIqSample = 120;
                pHexIqSample++;
                nibble = (sbyte)(qValue >> 12 & 15);
                if (nibble > 9)
                {
                    *pHexIqSample = (sbyte)(nibble + 55);
                    pHexIqSample++;
                }
                else
                {
                    *pHexIqSample = (sbyte)(nibble + 48);
                    pHexIqSample++;
                }
                nibble = (sbyte)(qValue >> 8 & 15);
                if (nibble > 9)
                {
                    *pHexIqSample = (sbyte)(nibble + 55);
                    pHexIqSample++;
                }
                else
                {
                    *pHexIqSample = (sbyte)(nibble + 48);
                    pHexIqSample++;
                }
                nibble = (sbyte)(qValue >> 4 & 15);
                if (nibble > 9)
                {
                    *pHexIqSample = (sbyte)(nibble + 55);
                    pHexIqSample++;
                }
                else
                {
                    *pHexIqSample = (sbyte)(nibble + 48);
                    pHexIqSample++;
                }
                nibble = (sbyte)(qValue & 15);
                if (nibble > 9)
                {
                    *pHexIqSample = (sbyte)(nibble + 55);
                    pHexIqSample++;
                }
                else
                {
                    *pHexIqSample = (sbyte)(nibble + 48);
                    pHexIqSample++;
                }
                *pHexIqSample = 10;
                pHexIqSample++;
            }
            while ((uint)(--numSamples) > 0u);
        }
    }

    /// <summary>
    /// Routes virtual-output data: types 0 and 1 both go to the IQ writer, any other type to the
    /// T2-MI writer, and the result is always true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VirtualOutCallback(void* pOpaque, DtVirtualOutData* pVirtOut)
    {
        int dataType = pVirtOut->m_DataType;
        if (dataType == 0)
        {
            T2EncodeWriteIqData((T2Encode*)pOpaque, pVirtOut->m_IqBuffers, pVirtOut->m_IqNumBytes, pVirtOut->m_IqNumChannels);
        }
        else if (dataType == 1)
        {
            T2EncodeWriteIqData((T2Encode*)pOpaque, pVirtOut->m_IqBuffers, pVirtOut->m_IqNumBytes, pVirtOut->m_IqNumChannels);
        }
        else
        {
            T2EncodeWriteT2Mi((T2Encode*)pOpaque, pVirtOut->m_T2MiTsPackets, pVirtOut->m_T2MiNumBytes, pVirtOut->m_T2MiFrameNr);
        }
        return true;
    }

    /// <summary>
    /// Writes one block per channel to that channel's output, cut to the remaining byte limit.
    /// </summary>
    internal static unsafe void T2EncodeWriteIqData(T2Encode* self, byte** pBuffer, int NumBytes, int NumChannels)
    {
        // A remaining count of 0 means the limit is used up and the block is dropped, and -1 means
        // unlimited; with 1000 remaining, a 4096-byte block writes 1000 bytes and leaves 0.
        long remaining = *(long*)((ulong)self + 274272uL);
        if (remaining == 0L)
        {
            return;
        }
        if (remaining != -1L)
        {
            if (NumBytes > remaining)
            {
                NumBytes = (int)remaining;
            }
            *(long*)((ulong)self + 274272uL) = remaining - NumBytes;
        }
        if (NumBytes == 0)
        {
            return;
        }
        int channel = 0;
        if (0 < NumChannels)
        {
            // Per-channel output records are 24 bytes apart: the file handle sits 4 bytes before
            // this pointer, a byte counter 4 after it and the write mode 12 after it.
            byte* output = (byte*)((ulong)self + 274500uL);
            while (true)
            {
                // A channel without an open file writes nothing but still has its byte counter
                // advanced.
                ulong file = *(ulong*)((ulong)output - 4uL);
                if (file != 0u)
                {
                    int mode = *(int*)((ulong)output + 12uL);
                    byte* data = pBuffer[channel];
                    // Mode 2 writes hex text, modes 1 and 0 write the raw bytes, and any other
                    // mode writes nothing.
                    if (mode == 2)
                    {
                        T2EncodeWriteHex(self, data, NumBytes, (_iobuf*)file);
                    }
                    else if (mode == 1)
                    {
                        if ((int)fwrite(data, 1u, (uint)NumBytes, (_iobuf*)file) != NumBytes)
                        {
                            throw new ApplicationException("Write data error.");
                        }
                    }
                    else if (mode == 0)
                    {
                        if ((int)fwrite(data, 1u, (uint)NumBytes, (_iobuf*)file) != NumBytes)
                        {
                            throw new ApplicationException("Write data error.");
                        }
                    }
                }
                *(long*)((ulong)output + 4uL) += NumBytes;
                channel++;
                output += 24;
                if (channel >= NumChannels)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Writes T2-MI packets until the frame number reaches the super-frame limit, with remaining =
    /// limit − frame number. With limit 10, frame 9 still writes, while frame 10 sets remaining to
    /// 0, which stops every later write.
    /// </summary>
    internal static unsafe void T2EncodeWriteT2Mi(T2Encode* self, byte* pT2miTp, int NumBytes, long T2MiFrameNr)
    {
        if (*(long*)((ulong)self + 274272uL) == 0L)
        {
            return;
        }
        *(long*)((ulong)self + 274272uL) = *(long*)((ulong)self + 274280uL) - T2MiFrameNr;
        if (*(long*)((ulong)self + 274272uL) <= 0L)
        {
            *(long*)((ulong)self + 274272uL) = 0L;
            return;
        }
        // T2-MI packets always go to the file of the first output record.
        ulong file = *(ulong*)((ulong)self + 274496uL);
        if (file == 0u)
        {
            return;
        }
        if ((int)fwrite(pT2miTp, 1u, (uint)NumBytes, (_iobuf*)file) != NumBytes)
        {
            throw new ApplicationException("Write data error.");
        }
    }

    /// <summary>
    /// Builds a NUL-terminated name in a new buffer of basename length + 50 bytes, which the caller
    /// must free with DeleteArray; "out" with Tx1, Iq16Bit and output 0 gives out_Ch0_Tx1.iq.
    /// </summary>
    internal static unsafe void T2EncodeMakeFileName(T2Encode* self, string basename, tMiso miso, tIqFormat iqFormat, int numRfs, int outpNr, sbyte** ppFilename)
    {
        void* buffer = NewArray((uint)(basename.Length + 50));
        *ppFilename = (sbyte*)buffer;
        sbyte* fileName = (sbyte*)buffer;
        int pos = 0;
        if (0 < basename.Length)
        {
            do
            {
                // Each UTF-16 char is truncated to its low 8 bits.
                fileName[pos] = (sbyte)basename[pos];
                pos++;
            }
            while (pos < basename.Length);
        }
        int chanNr = outpNr;
        // With both transmitters, output pairs share a channel number: outputs 2 and 3 both become
        // channel 1.
        if (miso == tMiso.Both)
        {
            chanNr = outpNr / 2;
        }
        fileName[pos] = 95;
        pos++;
        fileName[pos] = 67;
        pos++;
        fileName[pos] = 104;
        pos++;
        if (iqFormat != tIqFormat.T2MiTs)
        {
            // The channel is one character, chanNr + '0', so it reads as a digit only for 0..9.
            fileName[pos] = (sbyte)(chanNr + 48);
            pos++;
        }
        else
        {
            // T2-MI names always use channel 0 and, with several RF channels, add _ and numRfs −
            // 1, so 3 RF channels give _Ch0_2.
            fileName[pos] = 48;
            pos++;
            if (numRfs > 1)
            {
                fileName[pos] = 95;
                pos++;
                fileName[pos] = (sbyte)(numRfs + 47);
                pos++;
            }
        }
        // The suffix is _Both for a T2-MI stream under Both, _Tx1 for even outputs under Both or
        // for Tx1, _Tx2 for odd outputs under Both or for Tx2, _Sum for Sum, and nothing
        // otherwise.
        if (miso == tMiso.Both && iqFormat == tIqFormat.T2MiTs)
        {
            fileName[pos] = 95;
            pos++;
            fileName[pos] = 66;
            pos++;
            fileName[pos] = 111;
            pos++;
            fileName[pos] = 116;
            pos++;
            fileName[pos] = 104;
            pos++;
        }
        else if ((miso == tMiso.Both && outpNr % 2 != 1) || miso == tMiso.Tx1)
        {
            fileName[pos] = 95;
            pos++;
            fileName[pos] = 84;
            pos++;
            fileName[pos] = 120;
            pos++;
            fileName[pos] = 49;
            pos++;
        }
        else if (miso == tMiso.Both || miso == tMiso.Tx2)
        {
            fileName[pos] = 95;
            pos++;
            fileName[pos] = 84;
            pos++;
            fileName[pos] = 120;
            pos++;
            fileName[pos] = 50;
            pos++;
        }
        else if (miso == tMiso.Sum)
        {
            fileName[pos] = 95;
            pos++;
            fileName[pos] = 83;
            pos++;
            fileName[pos] = 117;
            pos++;
            fileName[pos] = 109;
            pos++;
        }
        // All three IQ formats get .iq and T2-MI gets .ts; other formats get no extension.
        if (iqFormat == tIqFormat.Iq16Bit)
        {
            fileName[pos] = 46;
            pos++;
            fileName[pos] = 105;
            pos++;
            fileName[pos] = 113;
            pos++;
        }
        else if (iqFormat == tIqFormat.Iq32Bit)
        {
            fileName[pos] = 46;
            pos++;
            fileName[pos] = 105;
            pos++;
            fileName[pos] = 113;
            pos++;
        }
        else if (iqFormat == tIqFormat.Iq16BitHexText)
        {
            fileName[pos] = 46;
            pos++;
            fileName[pos] = 105;
            pos++;
            fileName[pos] = 113;
            pos++;
        }
        else if (iqFormat == tIqFormat.T2MiTs)
        {
            fileName[pos] = 46;
            pos++;
            fileName[pos] = 116;
            pos++;
            fileName[pos] = 115;
            pos++;
        }
        fileName[pos] = 0;
    }

    /// <summary>
    /// DtaOutput, DtaIpOutput and VirtualOutput open a device output; every other format opens a
    /// file.
    /// </summary>
    internal static unsafe void T2EncodeOpenOutput(T2Encode* self, TIqOutput iqOutp)
    {
        switch (iqOutp.IqFormat)
        {
            case tIqFormat.DtaOutput:
            case tIqFormat.DtaIpOutput:
            case tIqFormat.VirtualOutput:
                T2EncodeOpenDeviceOutput(self, iqOutp);
                return;
        }
        T2EncodeOpenFileOutput(self, iqOutp);
    }

    /// <summary>
    /// Starts with no test-point list, no file name and no text buffer.
    /// </summary>
    internal static unsafe TpWriter* TpWriterCreate(TpWriter* self)
    {
        self->m_pFirst = null;
        self->m_pFileName = null;
        self->m_pText = null;
        return self;
    }

    internal static unsafe void TpWriterDestroy(TpWriter* self)
    {
        TpWriterClose(self);
    }

    /// <summary>
    /// Frees the name and text buffers, then walks the test-point list, closing each open file and
    /// freeing each 32-byte node. Every pointer is nulled, so calling again does nothing.
    /// </summary>
    internal static unsafe void TpWriterClose(TpWriter* self)
    {
        sbyte* fileName = self->m_pFileName;
        if (fileName != null)
        {
            DeleteArray(fileName);
        }
        self->m_pFileName = null;
        sbyte* text = self->m_pText;
        if (text != null)
        {
            DeleteArray(text);
        }
        self->m_pText = null;
        TestPointInfo* info = self->m_pFirst;
        if (info != null)
        {
            TestPointInfo* next;
            do
            {
                // next is read before the node is freed.
                next = info->m_pNext;
                _iobuf* file = info->m_pFile;
                if (file != null)
                {
                    fclose(file);
                }
                delete(info, 32u);
                info = next;
            }
            while (next != null);
        }
        self->m_pFirst = null;
    }

    /// <summary>
    /// Turns the opaque pointer back into the TpWriter and forwards all arguments unchanged.
    /// </summary>
    internal static unsafe void TestPointCallback(void* pOpaque, int TpIdx, int StreamIdx, void* Buffer, int Length, int Format, float Mult, int IsNewFrame)
    {
        TpWriterWrite((TpWriter*)pOpaque, TpIdx, StreamIdx, Buffer, Length, Format, Mult, IsNewFrame);
    }

    /// <summary>
    /// Entry point on an STA thread, as Windows Forms needs; the main form runs only when the
    /// start-up parameters parse, and the exit code is always 0.
    /// </summary>
    [STAThread]
    internal static int main(string[] args)
    {
        if (T2Xpress.StartupParams.ParseStartUpParams(args))
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new T2Xpress.MainForm());
        }
        return 0;
    }
}
