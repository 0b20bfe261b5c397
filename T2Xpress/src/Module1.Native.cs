/*
 * The native structures of the encoder core, laid out for 64-bit: every pointer slot is 8 bytes.
 * Small structures are declared with their fields. Large ones stay opaque (Mono refuses value types
 * over 1 MB) and are allocated with @new(size) and reached through the offsets listed here; the
 * 2,454,528-byte packet buffer at 0 holds 13056 packets of 188 or 12032 of 204 bytes.
 *
 * DtFileRmx (2,536,536): buffer 0; byte* read 2454528; byte* write 2454536; FILE* 2454544;
 *   int packet size 2454572; int loop offset 2454576; byte flag 2454580; byte[8192] resync CC
 *   2454581; int[8192] last CC 2462776; int[8192] CC offset 2495544; byte[8192] PCR seen 2528312;
 *   PckTime file packets 2536504; PckTime PLP packets 2536520. TsGeneratorOpenFile's own
 *   DtFileRmx (2,544,744) adds the partial stream: byte filter on 2536536; int service id 2536540;
 *   int new TS id 2536544; int PMT PID 2536548; byte[8192] service PIDs 2536552.
 * DtO151Gen (2,455,080): int packet size 2454536; DtO151PckGen 2454540; int data packets 2455064;
 *   int null packets 2455068; int Q 2455072; int P 2455076.
 * DtVvModelGen (2,455,144): packet size and DtO151PckGen as DtO151Gen; V&V state int[16] 2455064;
 *   int* repetitions 2455128; int* run lengths 2455136.
 * DtVvModelTsFile (5,192,344): packet size and DtO151PckGen as DtO151Gen; DtFileRmx 2455064;
 *   V&V state int[16] 4991600; byte[8192] data-PLP-only PIDs 4991664; int* repetitions 5192328;
 *   int* run lengths 5192336.
 * T2Encode (274,880): DtCmPath[16][32] 0; hex text 20480 (16384 samples); byte channel model on
 *   273732+ch; DtCmPars[16] 273752; int channels 274264; long left 274272; long total 274280;
 *   int MISO 274288; int RF channels 274292; GCHandle device output 274296; output[16] 274496,
 *   stride 24: FILE* +0, long bytes +8, int mode +16 (0/1 binary, 2 hex text).
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Dtapi;

[assembly: InternalsVisibleTo("T2Xpress.Tests")]

internal struct _iobuf
{
}

internal struct PckTime
{
    internal long m_Now;
    internal long m_Increment;
}

namespace Mp2s
{
    internal struct PCR
    {
        internal long m_Value;
    }
}

internal unsafe struct DtO151PckGen
{
    internal int m_Register;
    internal int m_Pid;
    internal int m_Cc;
    internal fixed ushort m_Table[256];
}

internal struct PckBuffer
{
    internal int m_ReadIdx;
    internal int m_WriteIdx;
}

internal struct DtFileRmx
{
}

internal struct DtO151Gen
{
}

internal struct DtVvModelGen
{
}

internal struct DtVvModelTsFile
{
}

internal unsafe struct TsGenerator
{
    internal DtVvModelGen* m_pVvModelGen;
    internal DtO151Gen* m_pO151Gen;
    internal DtFileRmx* m_pFileRmx;
    internal DtVvModelTsFile* m_pVvModelTsFile;
}

internal struct FifoSource
{
    internal TsGenerator m_Generator;
}

internal struct OutputState
{
}

[StructLayout(LayoutKind.Sequential, Size = 274880)]
internal struct T2Encode
{
}

internal unsafe struct TpWriter
{
    internal TestPointInfo* m_pFirst;
    internal long m_Reserved;
    internal sbyte* m_pFileName;
    internal sbyte* m_pText;
}

internal unsafe struct TestPointInfo
{
    internal int m_TpIdx;
    internal int m_StreamIdx;
    internal _iobuf* m_pFile;
    internal int m_NumValues;
    internal int m_NumFrames;
    internal TestPointInfo* m_pNext;
}

internal partial class Module1
{
    [DllImport("msvcr100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fopen", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe _iobuf* fopen(sbyte* filename, string mode);

    internal static bool iqLicensed = DtLicence.IsLicensed(DtLicence.IqGeneration);
    internal static bool cmLicensed = DtLicence.IsLicensed(DtLicence.ChannelModel);

    /// <summary>
    /// Where the encoder core logs (from any thread); the main window points it at its log handler.
    /// </summary>
    internal static Action<string> LogMsg;
}
