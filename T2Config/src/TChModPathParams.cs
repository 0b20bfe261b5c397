/*
 * Holds the settings of one channel-model transmit path and copies them to and from the XML class
 * ModulationParametersChannelModellingTxmitPath. FromXmlParams reads its fields, ToXmlParams
 * builds a new one, and op_Assign copies another path into this one.
 */
using System;

namespace T2Config
{
    /// <summary>
    /// One transmit path of a channel model: its fading type, attenuation, delay, phase and speed.
    /// </summary>
    public class TChModPathParams
    {
        public tCmType Type { get; set; }
        public double AttenDb { get; set; }
        public double DelayUs { get; set; }
        public double PhaseDeg { get; set; }
        public double SpeedKmph { get; set; }

        /// <summary>
        /// Compares all five fields with ==, so the doubles must match exactly. A null config
        /// throws NullReferenceException.
        /// </summary>
        public bool Equals(TChModPathParams config)
        {
            return Type == config.Type && AttenDb == config.AttenDb && DelayUs == config.DelayUs
                && PhaseDeg == config.PhaseDeg && SpeedKmph == config.SpeedKmph;
        }

        /// <summary>
        /// Copies in place and returns this, so the target object keeps its identity.
        /// </summary>
        public TChModPathParams op_Assign(TChModPathParams path)
        {
            Type = path.Type;
            AttenDb = path.AttenDb;
            DelayUs = path.DelayUs;
            PhaseDeg = path.PhaseDeg;
            SpeedKmph = path.SpeedKmph;
            return this;
        }

        public void FromXmlParams(ModulationParametersChannelModellingTxmitPath extPath)
        {
            Type = extPath.type;
            AttenDb = extPath.atten_db;
            DelayUs = extPath.delay_us;
            PhaseDeg = extPath.phase_deg;
            SpeedKmph = extPath.speed_kmph;
        }

        /// <summary>
        /// Returns a new object each call, so later edits to this path do not reach one already
        /// built.
        /// </summary>
        public ModulationParametersChannelModellingTxmitPath ToXmlParams()
        {
            ModulationParametersChannelModellingTxmitPath path = new ModulationParametersChannelModellingTxmitPath();
            path.type = Type;
            path.atten_db = AttenDb;
            path.delay_us = DelayUs;
            path.phase_deg = PhaseDeg;
            path.speed_kmph = SpeedKmph;
            return path;
        }
    }
}
