/*
 * Exercises the encoder core directly through Module1's native-style functions, using raw
 * pointers, stack buffers and files in a temp folder made once per run. Helpers write synthetic TS
 * files, read whole 188-byte packets from a TsGenerator and pull out their PIDs. Each test can
 * then check which PIDs come out and in what order. Native objects go through create or allocate,
 * then init or open, then read or write, then destroy, delete or free. The later tests open a
 * T2Encode output, push I/Q or T2-MI data through VirtualOutCallback and compare the files
 * written. The last test checks test-point text files.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Dtapi;
using T2Config;
using Xunit;

// The encoder core through its native-style entry points, on 64-bit pointers.
public unsafe class EncoderCoreTests
{
    /// <summary>
    /// All files written here share one folder, unique to this run.
    /// </summary>
    static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "t2xpress-tests-" + Guid.NewGuid().ToString("N"))).FullName;

    /// <summary>
    /// The returned ANSI copy lives in unmanaged memory that the caller must free.
    /// </summary>
    static sbyte* Ansi(string s) => (sbyte*)Marshal.StringToHGlobalAnsi(s);

    // count packets of packetSize bytes on the given PIDs in turn, CC counting per PID from 0,
    // payload byte 4 = packet index; lead junk bytes before the first one.
    static string TsFile(string name, int packetSize, int count, int[] pids, int lead = 0)
    {
        var data = new byte[lead + packetSize * count];
        for (int i = 0; i < count; i++)
        {
            // PIDs are taken from pids in turn: with { 0x100, 0x200 }, packets 0 and 2 are on
            // 0x100.
            int p = lead + i * packetSize, pid = pids[i % pids.Length];
            data[p] = 0x47; data[p + 1] = (byte)(pid >> 8); data[p + 2] = (byte)pid;
            // The continuity counter is the packet's count on its own PID: with two PIDs, packet 3
            // is the second on pids[1] and gets CC 1. Byte 4 holds the packet index truncated to a
            // byte.
            data[p + 3] = (byte)(0x10 | (i / pids.Length) & 15); data[p + 4] = (byte)i;
        }
        string path = Path.Combine(Dir, name);
        File.WriteAllBytes(path, data);
        return path;
    }

    /// <summary>
    /// Packets are expected back to back from offset 0. The mask keeps the PID's five top bits from
    /// byte 1.
    /// </summary>
    static int Pid(byte[] b, int pck) => (b[pck * 188 + 1] & 31) << 8 | b[pck * 188 + 2];

    static byte[] Read(TsGenerator* gen, int numPackets)
    {
        var buf = new byte[numPackets * 188];
        fixed (byte* p = buf)
            Assert.Equal(buf.Length, Module1.TsGeneratorRead(gen, p, buf.Length));
        return buf;
    }

    [Fact]
    public void FrameCalcsGiveTfAndTsfOfDefaults()
    {
        var t2 = new TDvbT2Params();
        Assert.Equal(1983488, Calcs.T2FrameCalcs.GetTf(t2));
        // With default parameters, Tsf is exactly twice Tf.
        Assert.Equal(3966976, Calcs.T2FrameCalcs.GetTsf(t2));
    }

    [Fact]
    public void ParsConverterRoundTrip()
    {
        // The round trip covers MISO, two RF channels, PAPR TR settings, TX signature, two PLPs
        // with differing options and one FEF component.
        var t2 = new TDvbT2Params { Miso = tMiso.Both, NumRfChans = 2, T2SystemId = 7, NumDataSyms = 40 };
        t2.RfChanFreqs[0] = 474000000; t2.RfChanFreqs[1] = 482000000;
        t2.PaprConfig.TrEnable = true; t2.PaprConfig.TrVclip = 2.5; t2.PaprConfig.TrMaxIter = 9;
        t2.TxSigConfig.TxSigFefId1 = 3;
        t2.PlpConfigs.Add(new TT2PlpParams(0) { AllOtherPlpInBand = true, InBandASig = true, PlpSource = new TPlpInPrbs(4096, 0, 0, 0) });
        t2.PlpConfigs.Add(new TT2PlpParams(1) { Type = tPlpType.Type2, Modulation = tPlpModulation.QAM256, CodeRate = tPlpCodeRate.R_2_3,
            FecType = tFecType.Long64k, Issy = tIssy.Long, TimeIlType = 1, PlpSource = new TPlpInPrbs(4096, 0, 0, 0) });
        var fef = new TDvbT2CompParams { FefEnable = true, FefLength = 162212, FftMode = tFftMode.T2_MODE_8K, Bandwidth = tBandwidth.T2_BW_7_MHZ };
        fef.PlpConfigs.Add(new TT2PlpParams(0));
        t2.FefComponents.Add(fef);

        // The caller provides the API structure and its arrays: two PLPs for the main component,
        // plus one FEF component with one PLP, matching t2.
        var pars = (DtDvbT2Pars*)Marshal.AllocHGlobal(sizeof(DtDvbT2Pars));
        pars->m_Component.m_PlpConfigs = (DtDvbT2PlpPars*)Marshal.AllocHGlobal(2 * sizeof(DtDvbT2PlpPars));
        pars->m_FefComponents = (DtDvbT2ComponentPars*)Marshal.AllocHGlobal(sizeof(DtDvbT2ComponentPars));
        pars->m_FefComponents[0].m_PlpConfigs = (DtDvbT2PlpPars*)Marshal.AllocHGlobal(sizeof(DtDvbT2PlpPars));
        // Converting once for T2-MI and again for 16-bit I/Q shows that m_GenIq follows the output
        // format: 0 for T2-MI, 1 for I/Q.
        T2ParsConverter.T2ParamsToApiParams(t2, new TIqOutput { IqFormat = tIqFormat.T2MiTs }, pars);
        Assert.Equal(0, pars->m_GenIq);
        T2ParsConverter.T2ParamsToApiParams(t2, new TIqOutput { IqFormat = tIqFormat.Iq16Bit }, pars);
        Assert.Equal(1, pars->m_GenIq);
        // tMiso.Both becomes 3. PLP 0, flagged with all other PLPs in band, lists PLP 1 as its
        // first other PLP.
        Assert.Equal(3, pars->m_Component.m_Miso);
        Assert.Equal(1, pars->m_Component.m_PlpConfigs[0].m_OtherInBand);
        Assert.Equal(1, pars->m_Component.m_PlpConfigs[0].m_OtherPlps[0]);
        Assert.Equal(0, pars->m_Component.m_PlpConfigs[1].m_OtherInBand);

        var back = new TDvbT2Params();
        T2ParsConverter.T2ParamsFromApiParams(back, pars);
        var plp0 = (TT2PlpParams)back.PlpConfigs[0];
        Assert.True(plp0.AllOtherPlpInBand);
        plp0.OtherPlpInBand = new int[0];   // the reader keeps the ids beside the flag; the editor keeps none
        // Equality holds only after the id list noted above is cleared.
        Assert.True(t2.Equals(back));
    }

    [Fact]
    public void PrbsSourceInsertsPNullsAfterQDataPackets()
    {
        // The argument to @new is a byte count, as OpenEncoder's use of sizeof shows; the object
        // is released with delete at the end.
        var gen = (DtO151Gen*)Module1.@new(2455080);
        Module1.O151GenInit(gen, 0x123, 0, 2, 3);
        var buf = new byte[10 * 188];
        fixed (byte* p = buf)
            Assert.Equal(buf.Length, Module1.O151GenGetPackets(gen, p, buf.Length + 100));
        int cc = 0;
        for (int i = 0; i < 10; i++)
        {
            // The expected pattern repeats every five packets: three on PID 0x123, then two null
            // packets on 0x1FFF.
            bool data = i % 5 < 3;
            Assert.Equal(data ? 0x123 : 0x1FFF, Pid(buf, i));
            if (data)
                Assert.Equal(0x10 | cc++, buf[i * 188 + 3]);
        }
        // Two consecutive data packets differ at byte 4, so the payload is not one constant fill.
        Assert.NotEqual(buf[4], buf[188 + 4]);
        Module1.delete(gen);
    }

    [Fact]
    public void FileSourceLoops188BytePacketsPacedToPlpRate()
    {
        // The generator struct lives on the stack; it is used in the order Create, Open, Read,
        // Destroy.
        var gen = stackalloc TsGenerator[1];
        Module1.TsGeneratorCreate(gen);
        // For this call, the assertions expect a file packet, then a null packet, in turn.
        Module1.TsGeneratorOpenFile(gen, Ansi(TsFile("a.ts", 188, 5, new[] { 0x100 })), 1000000, 2000000);
        Assert.True(Module1.TsGeneratorIsActive(gen));
        byte[] b = Read(gen, 12);
        for (int i = 0; i < 12; i++)
        {
            Assert.Equal(i % 2 == 0 ? 0x100 : 0x1FFF, Pid(b, i));
            if (i % 2 == 0)
            {
                // The five-packet file loops: output packet 10 carries file packet 0 again.
                Assert.Equal(i / 2 % 5, b[i * 188 + 4]);
                // At output packet 10, i / 2 = 5 gives CC 5, although that file packet's own CC is
                // 0.
                Assert.Equal(0x10 | i / 2, b[i * 188 + 3]);   // CC runs on across the loop
            }
        }
        Module1.TsGeneratorDestroy(gen);
        Assert.False(Module1.TsGeneratorIsActive(gen));
    }

    [Fact]
    public void FileSourceStrips204BytePackets()
    {
        var gen = stackalloc TsGenerator[1];
        Module1.TsGeneratorCreate(gen);
        // Four 204-byte packets follow 3 junk bytes. Every output packet must still be 188 bytes
        // starting 0x47, and with both values 0 no null packets come between them.
        Module1.TsGeneratorOpenFile(gen, Ansi(TsFile("b.ts", 204, 4, new[] { 0x100 }, lead: 3)), 0, 0);
        byte[] b = Read(gen, 6);
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(0x47, b[i * 188]);
            // Byte 4 cycles 0 to 3 because the four-packet file loops.
            Assert.Equal(i % 4, b[i * 188 + 4]);
        }
        Module1.TsGeneratorDestroy(gen);
        // The struct, already destroyed, is reused for a missing file; the open throws
        // ApplicationException, and Destroy is called again after it.
        Assert.Throws<ApplicationException>(() => Module1.TsGeneratorOpenFile(gen, Ansi(Path.Combine(Dir, "none.ts")), 0, 0));
        Module1.TsGeneratorDestroy(gen);
    }

    // A PAT of services 21 (PMT 0x30) and 22 (PMT 0x40) in TS 1, their PMTs (22: PCR 0x202,
    // video 0x201), SI on 0x11, and data on 0x101, 0x201, 0x202, 0x300; read as a partial stream.
    static byte[] PartialStream(int svcId, int newTsId)
    {
        byte[][] sections =
        {
            new byte[] { 0, 0xB0, 17, 0, 1, 0xC1, 0, 0, 0, 21, 0xE0, 0x30, 0, 22, 0xE0, 0x40, 0, 0, 0, 0 },
            new byte[] { 2, 0xB0, 18, 0, 21, 0xC1, 0, 0, 0xE1, 1, 0xF0, 0, 2, 0xE1, 1, 0xF0, 0, 0, 0, 0, 0 },
            new byte[] { 2, 0xB0, 18, 0, 22, 0xC1, 0, 0, 0xE2, 2, 0xF0, 0, 27, 0xE2, 1, 0xF0, 0, 0, 0, 0, 0 },
            new byte[] { 0x42, 0xB0, 8, 0, 1, 0xC1, 0, 0, 0, 0, 0 },
        };
        int[] pids = { 0, 0x30, 0x40, 0x11, 0x101, 0x201, 0x202, 0x300 };
        var data = new byte[pids.Length * 188];
        for (int i = 0; i < pids.Length; i++)
        {
            // Only the first four packets, which carry sections, get payload-unit-start.
            data[i * 188] = 0x47; data[i * 188 + 1] = (byte)((i < 4 ? 0x40 : 0) | pids[i] >> 8); data[i * 188 + 2] = (byte)pids[i];
            data[i * 188 + 3] = 0x10;
            for (int j = 4; j < 188; j++)
                data[i * 188 + j] = i < 4 ? (byte)0xFF : (byte)j;
            if (i < 4)
            {
                // A pointer field of 0 puts each section at byte 5.
                data[i * 188 + 4] = 0;
                sections[i].CopyTo(data, i * 188 + 5);
            }
        }
        string path = Path.Combine(Dir, "ps" + svcId + ".ts");
        File.WriteAllBytes(path, data);
        var gen = stackalloc TsGenerator[1];
        Module1.TsGeneratorCreate(gen);
        Module1.TsGeneratorOpenFile(gen, Ansi(path), 0, 0);
        // The partial-stream choice is set after the file is opened and before the first read.
        Module1.FileRmxSetPartialStream(gen->m_pFileRmx, svcId, newTsId);
        byte[] b = Read(gen, pids.Length);
        Module1.TsGeneratorDestroy(gen);
        return b;
    }

    [Fact]
    public void PartialStreamExtractsOneServiceUnderTheNewTsId()
    {
        byte[] b = PartialStream(22, 5);
        // The packet count is kept: PAT, PMT 0x40 and service 22's PIDs 0x201 and 0x202 pass, and
        // every other PID becomes the null PID 8191.
        Assert.Equal(new[] { 0, 8191, 0x40, 8191, 8191, 0x201, 0x202, 8191 }, Pids(b));
        // The PAT lists service 22 alone in TS 5; its CRC-32 over the whole section gives 0.
        Assert.Equal(new byte[] { 0, 0xB0, 13, 0, 5, 0xC1, 0, 0, 0, 22, 0xE0, 0x40 }, b.Skip(5).Take(12));
        // This is the MSB-first CRC-32 with polynomial 0x04C11DB7, starting from all ones. Run
        // over a section together with its 4 CRC bytes, it leaves 0 when the CRC is right. 16
        // bytes are 3 header bytes plus the section length of 13.
        uint crc = uint.MaxValue;
        foreach (byte v in b.Skip(5).Take(16))
            for (int bit = 7; bit >= 0; bit--)
                crc = (crc >> 31 ^ (uint)(v >> bit & 1)) != 0 ? crc << 1 ^ 0x04C11DB7 : crc << 1;
        Assert.Equal(0u, crc);
        // The byte right after the rewritten section is 0xFF stuffing.
        Assert.Equal(0xFF, b[5 + 16]);
    }

    [Fact]
    public void PartialStreamOfCommonDataKeepsTheSiPids()
    {
        // With -1 for both, only PID 0x11 passes; the PAT, the PMTs and all data PIDs become null.
        Assert.Equal(new[] { 8191, 8191, 8191, 0x11, 8191, 8191, 8191, 8191 }, Pids(PartialStream(-1, -1)));
    }

    [Fact]
    public void VvModelSources()
    {
        // Data PLP: runs of 2 and 3 PRBS packets, each followed by a common slot.
        var data = (DtVvModelGen*)Module1.@new(2455144);
        int* runs = stackalloc int[] { 2, 3 };
        Module1.VvModelGenInit(data, 1, 1, 2, -1, 2, -1, 0, null, runs);
        var buf = new byte[9 * 188];
        fixed (byte* p = buf)
            Module1.VvModelGenGetPackets(data, p, buf.Length);
        // 4097 is 0x1001 and 8191 the null PID; after one run of 2 and one of 3, the pattern
        // starts over.
        Assert.Equal(new[] { 4097, 4097, 8191, 4097, 4097, 4097, 8191, 4097, 4097 }, Pids(buf));

        // Common PLP: an EIT packet every 3 packets, the 2 EIT packets in turn.
        var common = (DtVvModelGen*)Module1.@new(2455144);
        int* reps = stackalloc int[] { 4 };
        Module1.VvModelGenInit(common, 0, 1, 2, 3, 1, -1, 2, reps, null);
        fixed (byte* p = buf)
            Module1.VvModelGenGetPackets(common, p, 7 * 188);
        // Only 7 packets were asked for this time, so only those are checked; the rest of buf
        // still holds the data PLP's packets.
        Assert.Equal(new[] { 18, 8191, 8191, 18, 8191, 8191, 18 }, Pids(buf, 7));
        // The EIT packets at positions 0, 3 and 6 carry 0, 1, 0 at byte 4, so the two EIT packets
        // alternate.
        Assert.Equal(new byte[] { 0, 1, 0 }, new[] { buf[4], buf[3 * 188 + 4], buf[6 * 188 + 4] });
        // Each generator's buffers are freed before the generator is deleted.
        Module1.VvModelGenFreeBuffers(data); Module1.VvModelGenFreeBuffers(common);
        Module1.delete(data); Module1.delete(common);

        // TS file in the common PLP: PID 0x100 stays in data PLP 1, PID 0x200 goes in the common PLP.
        string file = TsFile("c.ts", 188, 4, new[] { 0x100, 0x200 });
        var gen = stackalloc TsGenerator[1];
        Module1.TsGeneratorCreate(gen);
        // Here the first argument is 0, for the common PLP; 336 passes 1 for data PLP 1, on the
        // same generator with no Destroy in between.
        Module1.TsGeneratorOpenVvModelFile(gen, 0, 1, 1, 2, 1, 1, reps, null, Ansi(file), 0, 0, new[] { 0x100 });
        Assert.True(Module1.TsGeneratorIsActive(gen));
        // The file alternates PIDs 0x100 and 0x200, so each read shows the selected PLP's packets
        // with null packets between them.
        Assert.Equal(new[] { 0x200, 8191, 0x200, 8191 }, Pids(Read(gen, 4)));
        Module1.TsGeneratorOpenVvModelFile(gen, 1, 1, 1, 2, 1, 1, reps, null, Ansi(file), 0, 0, new[] { 0x100 });
        Assert.Equal(new[] { 0x100, 8191, 0x100, 8191 }, Pids(Read(gen, 4)));
        Module1.TsGeneratorDestroy(gen);
    }

    static int[] Pids(byte[] b, int n = -1)
    {
        // A negative n means every whole packet in b; otherwise only the first n are read.
        var pids = new int[n < 0 ? b.Length / 188 : n];
        for (int i = 0; i < pids.Length; i++)
            pids[i] = Pid(b, i);
        return pids;
    }

    static T2Encode* OpenEncoder(TDvbT2Params t2, int numChannels, TIqOutput iq)
    {
        // The encoder is set up in this order: allocate, set channel models, set output length,
        // open output.
        var enc = (T2Encode*)Module1.@new((uint)sizeof(T2Encode));
        Module1.T2EncodeSetChannelModels(enc, t2, numChannels, null, null);
        Module1.T2EncodeSetOutputLength(enc, iq, t2);
        Module1.T2EncodeOpenOutput(enc, iq);
        return enc;
    }

    static void WriteIq(T2Encode* enc, params byte[][] channels)
    {
        // Each channel's array is pinned, so the native side sees fixed addresses until the
        // callback returns.
        byte** bufs = stackalloc byte*[channels.Length];
        var handles = new GCHandle[channels.Length];
        for (int c = 0; c < channels.Length; c++)
            bufs[c] = (byte*)(handles[c] = GCHandle.Alloc(channels[c], GCHandleType.Pinned)).AddrOfPinnedObject();
        // m_DataType 1 passes I/Q buffers; 2 is used for T2-MI packets below. The byte count comes
        // from channel 0, so all channels must have the same length.
        var d = new DtVirtualOutData { m_DataType = 1, m_IqBuffers = bufs, m_IqNumChannels = channels.Length, m_IqNumBytes = channels[0].Length };
        Assert.True(Module1.VirtualOutCallback(enc, &d));
        foreach (var h in handles)
            h.Free();
    }

    [Fact]
    public void IqFileOutputPerMisoChannel()
    {
        var iq = new TIqOutput { Basename = Path.Combine(Dir, "iq"), IqFormat = tIqFormat.Iq16Bit, NumSuperFrames = 1 };
        var enc = OpenEncoder(new TDvbT2Params { Miso = tMiso.Both }, 2, iq);
        WriteIq(enc, new byte[] { 1, 2, 3, 4 }, new byte[] { 5, 6, 7, 8 });
        Module1.T2EncodeCloseOutput(enc);
        Module1.delete(enc);
        // With MISO, each transmitter gets its own file, suffixed Tx1 and Tx2, and the bytes are
        // written unchanged.
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, File.ReadAllBytes(iq.Basename + "_Ch0_Tx1.iq"));
        Assert.Equal(new byte[] { 5, 6, 7, 8 }, File.ReadAllBytes(iq.Basename + "_Ch0_Tx2.iq"));
    }

    [Fact]
    public void IqHexTextOutputAppends()
    {
        var iq = new TIqOutput { Basename = Path.Combine(Dir, "hex"), IqFormat = tIqFormat.Iq16BitHexText, NumSuperFrames = 1 };
        for (int run = 0; run < 2; run++)
        {
            // The first run creates the file and the second appends to it, so the same line
            // appears twice.
            iq.AppendFiles = run == 1;
            var enc = OpenEncoder(new TDvbT2Params(), 1, iq);
            WriteIq(enc, new byte[] { 0x34, 0x12, 0xCD, 0xAB });
            Module1.T2EncodeCloseOutput(enc);
        }
        Assert.Equal("0x1234\t0xABCD\n0x1234\t0xABCD\n", File.ReadAllText(iq.Basename + "_Ch0.iq"));
    }

    [Fact]
    public void T2MiOutputStopsAfterNumSuperFrames()
    {
        var iq = new TIqOutput { Basename = Path.Combine(Dir, "mi"), IqFormat = tIqFormat.T2MiTs, NumSuperFrames = 2 };
        var enc = OpenEncoder(new TDvbT2Params(), 1, iq);
        var tp = new byte[188];
        fixed (byte* p = tp)
            for (int frame = 0; frame < 3; frame++)
            {
                tp[4] = (byte)frame;
                // Frames 0, 1 and 2 each send one packet whose byte 4 holds the frame number.
                var d = new DtVirtualOutData { m_DataType = 2, m_T2MiTsPackets = p, m_T2MiNumBytes = 188, m_T2MiFrameNr = frame };
                Module1.VirtualOutCallback(enc, &d);
            }
        Module1.T2EncodeCloseOutput(enc);
        byte[] file = File.ReadAllBytes(iq.Basename + "_Ch0.ts");
        // Only two packets, 376 bytes, are written, and the second is frame 1; frame 2 adds
        // nothing.
        Assert.Equal(376, file.Length);
        Assert.Equal(1, file[188 + 4]);
    }

    [Fact]
    public void DeviceOutputWithoutDeviceThrows()
    {
        var iq = new TIqOutput { IqFormat = tIqFormat.DtaOutput, OutpSerial = 1, OutpPort = 1 };
        var enc = (T2Encode*)Module1.@new((uint)sizeof(T2Encode));
        // The encoder is fresh here, with no channel models or output length set before the open.
        Assert.Throws<ApplicationException>(() => Module1.T2EncodeOpenOutput(enc, iq));
        Module1.delete(enc);
    }

    [Fact]
    public void TestPointFilesThroughCallback()
    {
        var writer = (TpWriter*)Module1.@new(32);
        Module1.TpWriterCreate(writer);
        string cwd = Directory.GetCurrentDirectory();
        // Test-point files are written to the current directory, so it is switched to Dir and
        // restored in finally.
        Directory.SetCurrentDirectory(Dir);
        try
        {
            float* iq = stackalloc float[] { 0.5f, -1f, 2f, 0.25f };
            byte* bits = stackalloc byte[] { 1, 0 };
            // Test point 3 with 1 goes to TP03_1.txt. Each call adds a frame header, and its
            // sample pairs are scaled by the float: (0.5,-1) and (2,0.25) times 2 give 1 -2 and 4
            // 0.5.
            Module1.TestPointCallback(writer, 3, 1, iq, 2, 3, 2f, 1);
            Module1.TestPointCallback(writer, 5, 0, bits, 2, 0, 1f, 0);
            Module1.TestPointCallback(writer, 3, 1, iq, 1, 3, 1f, 1);
            Module1.TpWriterDestroy(writer);
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
        // The files are read only after TpWriterDestroy.
        Assert.Equal("# frame 1\n1 -2\n4 0.5\n# frame 2\n0.5 -1\n", File.ReadAllText(Path.Combine(Dir, "TP03_1.txt")));
        // The bit test point writes each byte on its own line, with no frame header.
        Assert.Equal("1\n0\n", File.ReadAllText(Path.Combine(Dir, "TP05_0.txt")));
    }
}
