/*
 * Plain stand-in of the vendor's software DVB-T2 modulator, written for this program. It takes the
 * DtDvbT2Pars and the PLP data fed to it and, once per T2 frame, hands back what it made of that
 * data: with T2-MI output on, T2-MI packets (one baseband-frame packet per FEC block of each PLP)
 * carried in TS packets on the T2-MI PID; otherwise 16-bit I/Q samples, as many per output channel
 * as the frame has samples. It does no OFDM: the samples only carry the frame's data bits.
 * Requested test points get each PLP's baseband frames; a PLP whose data runs short is padded
 * with null packets and reported as an RBM event.
 */
using System;
using System.Collections.Generic;

namespace Dtapi
{
    public unsafe delegate bool VirtualOutFunc(void* opaque, DtVirtualOutData* data);
    public unsafe delegate void RbmEventFunc(void* opaque, DtDvbT2RbmEvent* ev);
    public unsafe delegate void TestPointFunc(void* opaque, int tpIdx, int streamIdx, void* buffer, int length, int format, float mult, int isNewFrame);

    public unsafe class SoftModulator
    {
        // Kbch, the bits of one BB frame, by code rate (1/2, 3/5, 2/3, 3/4, 4/5, 5/6, 1/3, 2/5).
        private static readonly int[] Kbch16k = { 7032, 9552, 10632, 11712, 12432, 13152, 5232, 6312 };
        private static readonly int[] Kbch64k = { 32208, 38688, 43040, 48408, 51648, 53840, 21408, 25728 };
        // Guard interval as a fraction of Tu, and the P2 symbol count by FFT size (1K .. 32K).
        private static readonly int[] GuardNum = { 1, 1, 1, 1, 1, 19, 19 };
        private static readonly int[] GuardDen = { 32, 16, 8, 4, 128, 128, 256 };
        private static readonly int[] NumP2 = { 16, 8, 4, 2, 1, 1 };
        private const int BbHeaderBytes = 10;

        private readonly bool m_T2miOut;
        private readonly int m_T2miPid;
        private readonly int m_NumT2Frames;
        private readonly int m_NumChannels;
        private readonly int m_FrameSamples;
        private readonly int[] m_PlpIds;
        private readonly int[] m_NumBlocks;
        private readonly int[] m_BbDataBytes;
        private readonly List<byte>[] m_PlpData;
        private long m_FrameNr;
        private int m_T2miCount;
        private int m_T2miCc;
        private void* m_OutOpaque, m_RbmOpaque, m_TpOpaque;
        private VirtualOutFunc m_OutFunc;
        private RbmEventFunc m_RbmFunc;
        private TestPointFunc m_TpFunc;
        private int[] m_TestPoints = new int[0];

        public SoftModulator(DtDvbT2Pars* pars)
        {
            DtDvbT2ComponentPars* comp = (DtDvbT2ComponentPars*)pars;
            m_T2miOut = pars->m_T2miOut;
            m_T2miPid = pars->m_T2miPid;
            m_NumT2Frames = Math.Max(1, comp->m_NumT2Frames);
            m_NumChannels = Math.Max(1, comp->m_NumRfChans);
            int tu = 1024 << comp->m_FftMode;
            m_FrameSamples = (comp->m_NumDataSyms + NumP2[comp->m_FftMode])
                * (tu + tu * GuardNum[comp->m_GuardItv] / GuardDen[comp->m_GuardItv]) + 2048;
            int numPlps = comp->m_NumPlps;
            m_PlpIds = new int[numPlps];
            m_NumBlocks = new int[numPlps];
            m_BbDataBytes = new int[numPlps];
            m_PlpData = new List<byte>[numPlps];
            for (int i = 0; i < numPlps; i++)
            {
                DtDvbT2PlpPars* plp = &comp->m_PlpConfigs[i];
                int[] kbch = plp->m_FecType == 0 ? Kbch16k : Kbch64k;
                m_PlpIds[i] = plp->m_Id;
                m_NumBlocks[i] = plp->m_NumBlocks;
                m_BbDataBytes[i] = kbch[plp->m_CodeRate] / 8 - BbHeaderBytes;
                m_PlpData[i] = new List<byte>();
            }
        }

        public void SetVirtualOutCallback(void* opaque, VirtualOutFunc func)
        {
            m_OutOpaque = opaque;
            m_OutFunc = func;
        }

        public void SetRbmEventCallback(void* opaque, RbmEventFunc func)
        {
            m_RbmOpaque = opaque;
            m_RbmFunc = func;
        }

        public void SetTestPointCallback(void* opaque, TestPointFunc func, int[] testPoints)
        {
            m_TpOpaque = opaque;
            m_TpFunc = func;
            m_TestPoints = testPoints;
        }

        /// <summary>
        /// The bytes the PLP still needs for the next T2 frame.
        /// </summary>
        public int PlpBytesNeeded(int plpIdx)
        {
            return Math.Max(0, m_NumBlocks[plpIdx] * m_BbDataBytes[plpIdx] - m_PlpData[plpIdx].Count);
        }

        public void WritePlpData(int plpIdx, byte* data, int length)
        {
            for (int i = 0; i < length; i++)
                m_PlpData[plpIdx].Add(data[i]);
        }

        /// <summary>
        /// Makes one T2 frame of the data fed so far and hands it to the callbacks.
        /// </summary>
        public void ModulateFrame()
        {
            int superFrameIdx = (int)(m_FrameNr / m_NumT2Frames);
            List<byte> t2mi = new List<byte>();
            List<byte> frameData = new List<byte>();
            for (int plp = 0; plp < m_PlpData.Length; plp++)
            {
                int missing = PlpBytesNeeded(plp);
                if (missing > 0)
                {
                    RaiseRbmEvent(plp, missing);
                    for (int i = 0; i < missing; i++)
                        m_PlpData[plp].Add(NullPacketByte(m_PlpData[plp].Count));
                }
                List<byte> bbFrames = new List<byte>();
                for (int block = 0; block < m_NumBlocks[plp]; block++)
                {
                    byte[] bbFrame = BbFrame(plp);
                    bbFrames.AddRange(bbFrame);
                    frameData.AddRange(bbFrame);
                    if (m_T2miOut)
                        AddT2miBbPacket(t2mi, superFrameIdx, plp, block == 0, bbFrame);
                }
                WriteTestPoints(plp, bbFrames.ToArray());
            }
            if (m_T2miOut)
                Output(2, TsPackets(t2mi), 1, superFrameIdx);
            else
                Output(0, IqSamples(frameData), m_NumChannels, superFrameIdx);
            m_FrameNr++;
        }

        private static byte NullPacketByte(int pos)
        {
            switch (pos % 188)
            {
                case 0: return 0x47;
                case 1: return 0x1F;
                case 2: return 0xFF;
                case 3: return 0x10;
                default: return 0xFF;
            }
        }

        private void RaiseRbmEvent(int plp, int missingBytes)
        {
            if (m_RbmFunc == null)
                return;
            DtDvbT2RbmEvent ev = new DtDvbT2RbmEvent();
            ev.m_PlpId = m_PlpIds[plp];
            ev.m_FrameNr = m_FrameNr;
            ev.m_MissingBytes = missingBytes;
            m_RbmFunc(m_RbmOpaque, &ev);
        }

        /// <summary>
        /// A BB frame in TS mode: the 10-byte header (ending in its CRC-8), then the PLP's next
        /// data bytes.
        /// </summary>
        private byte[] BbFrame(int plp)
        {
            int dataBytes = m_BbDataBytes[plp];
            byte[] frame = new byte[BbHeaderBytes + dataBytes];
            frame[0] = (byte)(0xC0 | (m_PlpData.Length > 1 ? 0 : 0x20) | 0x10);
            frame[1] = (byte)m_PlpIds[plp];
            frame[2] = 188 * 8 >> 8;
            frame[3] = 188 * 8 & 0xFF;
            frame[4] = (byte)(dataBytes * 8 >> 8);
            frame[5] = (byte)(dataBytes * 8);
            frame[6] = 0x47;
            frame[9] = Crc8(frame, 9);
            m_PlpData[plp].CopyTo(0, frame, BbHeaderBytes, dataBytes);
            m_PlpData[plp].RemoveRange(0, dataBytes);
            return frame;
        }

        private static byte Crc8(byte[] data, int length)
        {
            int crc = 0;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x80) != 0 ? (crc << 1) ^ 0xD5 : crc << 1;
            }
            return (byte)crc;
        }

        /// <summary>
        /// A T2-MI baseband-frame packet: the 6-byte header, frame index, PLP id, the start-of-
        /// interleaving-frame flag, the BB frame, and the CRC-32.
        /// </summary>
        private void AddT2miBbPacket(List<byte> t2mi, int superFrameIdx, int plp, bool intlFrameStart, byte[] bbFrame)
        {
            int start = t2mi.Count;
            int payloadBits = (3 + bbFrame.Length) * 8;
            t2mi.AddRange(new byte[] { 0x00, (byte)m_T2miCount++, (byte)(superFrameIdx << 4 & 0xF0), 0,
                (byte)(payloadBits >> 8), (byte)payloadBits,
                (byte)(m_FrameNr % m_NumT2Frames), (byte)m_PlpIds[plp], (byte)(intlFrameStart ? 0x80 : 0) });
            t2mi.AddRange(bbFrame);
            uint crc = Crc32(t2mi, start);
            t2mi.AddRange(new byte[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc });
        }

        private static uint Crc32(List<byte> data, int start)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = start; i < data.Count; i++)
            {
                crc ^= (uint)data[i] << 24;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x80000000) != 0 ? (crc << 1) ^ 0x04C11DB7 : crc << 1;
            }
            return crc;
        }

        /// <summary>
        /// The frame's T2-MI packets in TS packets on the T2-MI PID. The first TS packet starts a
        /// T2-MI packet (pointer field 0); the last one is stuffed with 0xFF.
        /// </summary>
        private byte[] TsPackets(List<byte> t2mi)
        {
            List<byte> ts = new List<byte>();
            int pos = 0;
            while (pos < t2mi.Count)
            {
                bool first = pos == 0;
                ts.AddRange(new byte[] { 0x47, (byte)((first ? 0x40 : 0) | m_T2miPid >> 8 & 0x1F), (byte)m_T2miPid, (byte)(0x10 | m_T2miCc) });
                m_T2miCc = (m_T2miCc + 1) & 15;
                int room = 184;
                if (first)
                {
                    ts.Add(0);
                    room--;
                }
                int n = Math.Min(room, t2mi.Count - pos);
                ts.AddRange(t2mi.GetRange(pos, n));
                pos += n;
                for (int i = n; i < room; i++)
                    ts.Add(0xFF);
            }
            return ts.ToArray();
        }

        /// <summary>
        /// The frame's samples, the same on every channel: each pair of data bits gives one
        /// QPSK-like I/Q sample; the bits are repeated to fill the frame.
        /// </summary>
        private byte[] IqSamples(List<byte> frameData)
        {
            byte[] iq = new byte[m_FrameSamples * 4];
            for (int s = 0; s < m_FrameSamples && frameData.Count > 0; s++)
            {
                int bits = frameData[s / 4 % frameData.Count] >> (6 - 2 * (s % 4)) & 3;
                short i = (short)((bits & 2) != 0 ? -8192 : 8192);
                short q = (short)((bits & 1) != 0 ? -8192 : 8192);
                iq[4 * s] = (byte)i;
                iq[4 * s + 1] = (byte)(i >> 8);
                iq[4 * s + 2] = (byte)q;
                iq[4 * s + 3] = (byte)(q >> 8);
            }
            return iq;
        }

        private void WriteTestPoints(int plp, byte[] bbFrames)
        {
            if (m_TpFunc == null)
                return;
            fixed (byte* data = bbFrames)
            {
                foreach (int tp in m_TestPoints)
                    m_TpFunc(m_TpOpaque, tp, plp, data, bbFrames.Length, 0, 1.0f, plp == 0 ? 1 : 0);
            }
        }

        private void Output(int type, byte[] data, int numChannels, long superFrameIdx)
        {
            if (m_OutFunc == null)
                return;
            fixed (byte* buffer = data)
            {
                byte** channels = stackalloc byte*[numChannels];
                for (int c = 0; c < numChannels; c++)
                    channels[c] = buffer;
                DtVirtualOutData outData = new DtVirtualOutData();
                outData.m_DataType = type;
                if (type == 2)
                {
                    outData.m_T2MiTsPackets = buffer;
                    outData.m_T2MiNumBytes = data.Length;
                    outData.m_T2MiFrameNr = superFrameIdx;
                }
                else
                {
                    outData.m_IqBuffers = channels;
                    outData.m_IqNumChannels = numChannels;
                    outData.m_IqNumBytes = data.Length;
                }
                m_OutFunc(m_OutOpaque, &outData);
            }
        }
    }
}
