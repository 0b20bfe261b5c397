// Plain stand-in of the vendor's device API: what the encoder's output side uses. The channel
// model parameters (at most 32 bytes, so T2Encode's table of 16 keeps its stride), the block the
// software modulator hands to the virtual-output callback, the receiver-buffer-model event, the
// output devices and the licence query. This stand-in has no hardware and holds no licences.
namespace Dtapi
{
    public struct DtCmPath
    {
        public int m_Type;                      // tCmType code
        public double m_AttenDb, m_DelayUs, m_PhaseDeg;
        public double m_DopplerHz;              // from the path's speed and the RF frequency
    }

    public unsafe struct DtCmPars
    {
        public double m_Snr;                    // dB, used when m_EnableAwgn != 0
        public DtCmPath* m_pPaths;
        public int m_NumPaths;
        public int m_EnableAwgn, m_EnablePaths;
    }

    /// <summary>
    /// m_DataType 0 or 1: I/Q samples, one buffer per output channel. Otherwise T2-MI packets.
    /// </summary>
    public unsafe struct DtVirtualOutData
    {
        public int m_DataType;
        public byte** m_IqBuffers;
        public int m_IqNumChannels, m_IqNumBytes;   // bytes per channel
        public byte* m_T2MiTsPackets;
        public int m_T2MiNumBytes;
        public long m_T2MiFrameNr;
    }

    public struct DtDvbT2RbmEvent
    {
        public int m_PlpId;
        public long m_FrameNr;
        public int m_MissingBytes;              // data the PLP lacked for the frame
    }

    public static class DtResult
    {
        public const int Ok = 0, NoDevice = 1, NotAttached = 2;

        public static string Text(int result)
        {
            return result == Ok ? "OK" : result == NoDevice ? "device not found" : "not attached";
        }
    }

    public class DtDevice
    {
        public bool IsAttached { get; private set; }

        /// <summary>No hardware: every serial number is unknown.</summary>
        public int AttachToSerial(long serial)
        {
            IsAttached = false;
            return DtResult.NoDevice;
        }
    }

    /// <summary>An output port of a device, or the virtual output that needs no device.</summary>
    public class DtOutpChannel
    {
        public bool IsAttached { get; private set; }

        public int AttachToPort(DtDevice dvc, int port)
        {
            if (dvc == null || !dvc.IsAttached)
                return DtResult.NotAttached;
            IsAttached = true;
            return DtResult.Ok;
        }

        public int AttachVirtual()
        {
            IsAttached = true;
            return DtResult.Ok;
        }

        public int Detach()
        {
            if (!IsAttached)
                return DtResult.NotAttached;
            IsAttached = false;
            return DtResult.Ok;
        }
    }

    public static class DtLicence
    {
        public const int IqGeneration = 1, ChannelModel = 2;

        /// <summary>No licence is held here: every feature is refused.</summary>
        public static bool IsLicensed(int feature)
        {
            return false;
        }
    }
}
