/*
 * The output side of the encoder core (T2Encode layout in Module1.Native.cs): channel models,
 * output files or the device output, RBM events to the log and test point files.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using T2Config;
using Dtapi;

internal partial class Module1
{
    /// <summary>
    /// Fills the channel's DtCmPars; its paths (at most 32, the editor's limit) go in the
    /// channel's path table at the start of T2Encode. A path's speed becomes a Doppler shift at
    /// the RF frequency (Hz).
    /// </summary>
    internal static unsafe void T2EncodeInitChannelModel(T2Encode* self, TChanModParams csimPars, DtCmPars* cmPars, int freq)
    {
        // cmPars must point into the DtCmPars[16] array at offset 273752 of self, and its index
        // there picks the channel. For example, cmPars at self+273752+2*sizeof(DtCmPars) gives
        // channel 2. That channel's 32-path row then starts 2*32 paths into the DtCmPath table at
        // offset 0.
        long channel = ((long)cmPars - ((long)self + 273752L)) / sizeof(DtCmPars);
        DtCmPath* paths = (DtCmPath*)((ulong)self + (ulong)(channel * 32L * sizeof(DtCmPath)));
        // The path pointer is set and every setting cleared before the null check. So a null
        // csimPars still leaves a usable channel with AWGN and paths off.
        cmPars->m_pPaths = paths;
        cmPars->m_NumPaths = 0;
        cmPars->m_EnableAwgn = 0;
        cmPars->m_EnablePaths = 0;
        cmPars->m_Snr = 0.0;
        if (csimPars == null)
        {
            return;
        }
        cmPars->m_EnableAwgn = csimPars.SnrDbEnabled ? 1 : 0;
        cmPars->m_Snr = csimPars.SnrDb;
        cmPars->m_EnablePaths = csimPars.PathsEnabled ? 1 : 0;
        // Paths after the 32nd in TxmitPaths are left out.
        cmPars->m_NumPaths = Math.Min(csimPars.TxmitPaths.Count, 32);
        for (int i = 0; i < cmPars->m_NumPaths; i++)
        {
            TChModPathParams path = (TChModPathParams)csimPars.TxmitPaths[i];
            paths[i].m_Type = (int)path.Type;
            paths[i].m_AttenDb = path.AttenDb;
            paths[i].m_DelayUs = path.DelayUs;
            paths[i].m_PhaseDeg = path.PhaseDeg;
            // The Doppler shift is v/c times f, with km/h divided by 3.6 to give m/s. For example,
            // 120 km/h at 600 MHz gives 33.33 * 600e6 / 299792458 ≈ 66.7 Hz.
            paths[i].m_DopplerHz = path.SpeedKmph / 3.6 * freq / 299792458.0;
        }
    }

    internal static unsafe void T2EncodeOnRbmEvent(T2Encode* self, DtDvbT2RbmEvent* ev)
    {
        // Nothing is logged while LogMsg is null.
        LogMsg?.Invoke("RBM: PLP " + ev->m_PlpId + " lacked " + ev->m_MissingBytes + " bytes in T2 frame " + ev->m_FrameNr + ".");
    }

    internal static unsafe void T2EncodeWriteHex(T2Encode* self, byte* pBuffer, int NumBytes, _iobuf* outfile)
    {
        // The text scratch area sits at offset 20480 of T2Encode and holds the text of 16384
        // samples. Each 4-byte sample becomes 14 text bytes. For example, 70002 bytes give a pass
        // of 16384 samples, then one of 1116 samples, and the last 2 bytes are not written.
        sbyte* text = (sbyte*)((ulong)self + 20480uL);
        while (NumBytes >= 4)
        {
            int numSamples = Math.Min(NumBytes / 4, 16384);
            T2EncodeToHexText(self, pBuffer, text, numSamples);
            T2EncodeWriteFile(self, (byte*)text, numSamples * 14, outfile);
            pBuffer += numSamples * 4;
            NumBytes -= numSamples * 4;
        }
    }

    /// <summary>
    /// One file per output channel (T2-MI: one file), named by T2EncodeMakeFileName from the MISO
    /// mode and RF channel count that T2EncodeSetChannelModels stored.
    /// </summary>
    internal static unsafe void T2EncodeOpenFileOutput(T2Encode* self, TIqOutput iqOutp)
    {
        // The mode is 2 for hex text, 1 for 32-bit and 0 for anything else. T2EncodeClearOutputs
        // stores it in all 16 output slots.
        int mode = iqOutp.IqFormat == tIqFormat.Iq16BitHexText ? 2 : (iqOutp.IqFormat == tIqFormat.Iq32Bit ? 1 : 0);
        int numOutputs = iqOutp.IqFormat == tIqFormat.T2MiTs ? 1 : *(int*)((ulong)self + 274264uL);
        // Clearing first zeroes all 16 FILE slots and the device handle. Then T2EncodeCloseOutput
        // on a failure closes only the files opened in this call. Hex text opens with "a"/"w",
        // binary with "ab"/"wb".
        T2EncodeClearOutputs(self, mode);
        for (int outp = 0; outp < numOutputs; outp++)
        {
            sbyte* fileName;
            T2EncodeMakeFileName(self, iqOutp.Basename, (tMiso)(*(int*)((ulong)self + 274288uL)), iqOutp.IqFormat, *(int*)((ulong)self + 274292uL), outp, &fileName);
            _iobuf* file = fopen(fileName, mode == 2 ? (iqOutp.AppendFiles ? "a" : "w") : (iqOutp.AppendFiles ? "ab" : "wb"));
            // The name is copied into a managed string before DeleteArray frees the native buffer,
            // so the error message can still use it.
            string name = new string(fileName);
            DeleteArray(fileName);
            if (file == null)
            {
                T2EncodeCloseOutput(self);
                throw new ApplicationException("Cannot open file " + name + ".");
            }
            *(long*)((ulong)self + 274496uL + (ulong)outp * 24uL) = (long)file;
        }
    }

    internal static unsafe void T2EncodeOpenDeviceOutput(T2Encode* self, TIqOutput iqOutp)
    {
        // Only the device handle is used on this path; all file slots stay null.
        T2EncodeClearOutputs(self, 0);
        DtOutpChannel channel = new DtOutpChannel();
        int result;
        if (iqOutp.IqFormat == tIqFormat.VirtualOutput)
        {
            result = channel.AttachVirtual();
        }
        else
        {
            DtDevice device = new DtDevice();
            result = device.AttachToSerial(iqOutp.OutpSerial);
            if (result == DtResult.Ok)
            {
                result = channel.AttachToPort(device, iqOutp.OutpPort);
            }
        }
        // Any failure, whether from a device serial attach or from the port or virtual attach,
        // throws with DtResult.Text. On success, a GCHandle keeps the channel alive and is stored
        // at offset 274296, where T2EncodeCloseOutput finds it.
        if (result != DtResult.Ok)
        {
            throw new ApplicationException("Cannot attach to port " + iqOutp.OutpPort + " of device " + iqOutp.OutpSerial + ": " + DtResult.Text(result) + ".");
        }
        *(long*)((ulong)self + 274296uL) = (long)GCHandle.ToIntPtr(GCHandle.Alloc(channel));
    }

    /// <summary>
    /// This only zeroes the handle and each 24-byte slot (FILE*, byte count, mode); nothing is
    /// closed here.
    /// </summary>
    private static unsafe void T2EncodeClearOutputs(T2Encode* self, int mode)
    {
        *(long*)((ulong)self + 274296uL) = 0;
        for (int outp = 0; outp < 16; outp++)
        {
            byte* output = (byte*)((ulong)self + 274496uL + (ulong)outp * 24uL);
            *(long*)output = 0;
            *(long*)((ulong)output + 8uL) = 0;
            *(int*)((ulong)output + 16uL) = mode;
        }
    }

    /// <summary>
    /// Closes what T2EncodeOpenOutput opened: the output files, or the device output.
    /// </summary>
    internal static unsafe void T2EncodeCloseOutput(T2Encode* self)
    {
        // Each open file is closed and its slot nulled, so a second call finds nothing left to
        // close. The same routine serves both output kinds, since T2EncodeClearOutputs zeroes
        // whichever kind was not opened.
        for (int outp = 0; outp < 16; outp++)
        {
            _iobuf** file = (_iobuf**)((ulong)self + 274496uL + (ulong)outp * 24uL);
            if (*file != null)
            {
                fclose(*file);
                *file = null;
            }
        }
        // A nonzero handle is detached, freed and zeroed, so it is freed only once.
        IntPtr handle = *(IntPtr*)((ulong)self + 274296uL);
        if (handle != IntPtr.Zero)
        {
            GCHandle channel = GCHandle.FromIntPtr(handle);
            ((DtOutpChannel)channel.Target).Detach();
            channel.Free();
            *(long*)((ulong)self + 274296uL) = 0;
        }
    }

    /// <summary>
    /// Appends Length values to the test point's text file TP&lt;nn&gt;_&lt;stream&gt;.txt in the
    /// current folder, one value times Mult a line. Format 0: bytes, 1: 32-bit ints, 2: floats,
    /// else complex floats (two values a line). A new frame starts with a "# frame n" line.
    /// </summary>
    internal static unsafe void TpWriterWrite(TpWriter* self, int TpIdx, int StreamIdx, void* Buffer, int Length, int Format, float Mult, int IsNewFrame)
    {
        // Test points are found by the (TpIdx, StreamIdx) pair in the writer's linked list. The
        // first write to a new pair opens its file.
        TestPointInfo* info = self->m_pFirst;
        while (info != null && (info->m_TpIdx != TpIdx || info->m_StreamIdx != StreamIdx))
        {
            info = info->m_pNext;
        }
        if (info == null)
        {
            info = TpWriterOpenFile(self, TpIdx, StreamIdx);
        }
        _iobuf* file = info->m_pFile;
        // One 65536-byte text buffer is allocated on first use and shared by every test point of
        // this writer.
        sbyte* text = self->m_pText;
        if (text == null)
        {
            text = (sbyte*)NewArray(65536u);
            self->m_pText = text;
        }
        int pos = 0;
        if (IsNewFrame != 0)
        {
            // The counter is raised before the header is written, so the first frame is labelled
            // "# frame 1".
            info->m_NumFrames += 1;
            pos = TpWriterAppend(text, pos, "# frame " + info->m_NumFrames + "\n");
        }
        for (int i = 0; i < Length; i++)
        {
            string line;
            switch (Format)
            {
                case 0:
                    // The invariant culture writes '.' as the decimal separator whatever the
                    // locale.
                    line = ((double)((byte*)Buffer)[i] * Mult).ToString(CultureInfo.InvariantCulture);
                    break;
                case 1:
                    line = ((double)((int*)Buffer)[i] * Mult).ToString(CultureInfo.InvariantCulture);
                    break;
                case 2:
                    line = ((double)((float*)Buffer)[i] * Mult).ToString(CultureInfo.InvariantCulture);
                    break;
                default:
                    // Complex data is interleaved real/imaginary floats, so Length counts pairs.
                    line = ((double)((float*)Buffer)[2 * i] * Mult).ToString(CultureInfo.InvariantCulture) + " " + ((double)((float*)Buffer)[2 * i + 1] * Mult).ToString(CultureInfo.InvariantCulture);
                    break;
            }
            // The buffer is flushed when the line and its newline would not fit. For example, pos
            // 65530 plus an 8-character line gives 65539 > 65536, so 65530 bytes are written and
            // pos restarts at 0.
            if (pos + line.Length + 1 > 65536)
            {
                T2EncodeWriteFile(null, (byte*)text, pos, file);
                pos = 0;
            }
            pos = TpWriterAppend(text, pos, line + "\n");
        }
        T2EncodeWriteFile(null, (byte*)text, pos, file);
        // For complex data this count goes up by pairs, not floats.
        info->m_NumValues += Length;
    }

    private static unsafe int TpWriterAppend(sbyte* text, int pos, string s)
    {
        for (int i = 0; i < s.Length; i++)
        {
            // Each character is cast to one byte without a terminator, and no bounds are checked
            // here; the callers' limits keep the text within the buffer.
            text[pos++] = (sbyte)s[i];
        }
        return pos;
    }

    private static unsafe TestPointInfo* TpWriterOpenFile(TpWriter* self, int TpIdx, int StreamIdx)
    {
        sbyte* fileName = self->m_pFileName;
        if (fileName == null)
        {
            fileName = (sbyte*)NewArray(32u);
            self->m_pFileName = fileName;
        }
        // For example, TpIdx 3 and StreamIdx 1 give "TP03_1.txt".
        string name = "TP" + TpIdx.ToString("00", CultureInfo.InvariantCulture) + "_" + StreamIdx.ToString(CultureInfo.InvariantCulture) + ".txt";
        // The terminating zero goes right after the name so that fopen sees a C string in the
        // 32-byte buffer.
        fileName[TpWriterAppend(fileName, 0, name)] = 0;
        _iobuf* file = fopen(fileName, "w");
        if (file == null)
        {
            throw new ApplicationException("Cannot open file " + name + ".");
        }
        // 32 bytes is the struct's 64-bit size: 4+4+8+4+4+8. The new node is pushed at the head of
        // the list.
        TestPointInfo* info = (TestPointInfo*)@new(32u);
        info->m_TpIdx = TpIdx;
        info->m_StreamIdx = StreamIdx;
        info->m_pFile = file;
        info->m_NumValues = 0;
        info->m_NumFrames = 0;
        info->m_pNext = self->m_pFirst;
        self->m_pFirst = info;
        return info;
    }
}
