/*
 * Assembles an in-memory transport stream for tests. It holds one PAT packet and one PMT packet
 * per service, then 997 further packets that are stuffing except every hundredth, which carries a
 * PCR timed to the given bit rate. Packet wraps a payload in a 188-byte packet padded with 0xFF,
 * Section adds the pointer field and section header, and Pcr builds a packet that holds only an
 * adaptation field.
 */
using System.Collections.Generic;
using System.Linq;

// Builds a small transport stream: PAT with services 1 and 2, their PMTs, PCRs at a given rate.
static class TsFile
{
    static byte[] Packet(int pid, bool start, IEnumerable<byte> payload)
    {
        // Byte 1 gets the payload-unit-start bit 0x40 and the PID's top bits; byte 3 of 0x10 means
        // payload only with continuity counter 0.
        var p = new List<byte> { 0x47, (byte)((start ? 0x40 : 0) | pid >> 8), (byte)pid, 0x10 };
        p.AddRange(payload);
        while (p.Count < 188) p.Add(0xFF);
        return p.ToArray();
    }

    static byte[] Section(int tableId, int idExt, params int[] body)
    {
        // The section length counts the 5 header bytes after it, the body and 4 CRC bytes: the
        // 8-byte PAT body below gives 17.
        var s = new List<byte> { (byte)tableId, 0xB0, (byte)(5 + body.Length + 4), (byte)(idExt >> 8), (byte)idExt, 0xC1, 0, 0 };
        s.AddRange(body.Select(b => (byte)b));
        s.AddRange(new byte[4]);                                   // CRC, not checked
        return new byte[] { 0 }.Concat(s).ToArray();               // pointer field
    }

    static byte[] Pcr(long pcr)
    {
        // The 27 MHz value splits into a 90 kHz base and an extension of 0 to 299.
        long b = pcr / 300, e = pcr % 300;
        var p = new byte[188];
        // The packet is on PID 0x101 and holds only an adaptation field of 183 bytes, flagged as
        // carrying a PCR.
        p[0] = 0x47; p[1] = 0x01; p[2] = 0x01; p[3] = 0x20; p[4] = 183; p[5] = 0x10;
        p[6] = (byte)(b >> 25); p[7] = (byte)(b >> 17); p[8] = (byte)(b >> 9); p[9] = (byte)(b >> 1);
        p[10] = (byte)((b & 1) << 7 | 0x7E | e >> 8); p[11] = (byte)e;
        return p;
    }

    public static byte[] TwoServices(int bitRate)
    {
        var ts = new List<byte>();
        ts.AddRange(Packet(0, true, Section(0, 1, 0, 1, 0xE1, 0x00, 0, 2, 0xE2, 0x00)));
        // Both PMTs name PID 0x101, the PID of the Pcr packets, as their PCR PID.
        ts.AddRange(Packet(0x100, true, Section(2, 1, 0xE1, 0x01, 0xF0, 0)));
        ts.AddRange(Packet(0x200, true, Section(2, 2, 0xE1, 0x01, 0xF0, 0)));
        for (int i = 3; i < 1000; i++)
            ts.AddRange(i % 100 == 0 ? Pcr(i * 188L * 8 * 27000000 / bitRate) : Packet(0x1FFF, false, new byte[0]));
        return ts.ToArray();
    }
}
