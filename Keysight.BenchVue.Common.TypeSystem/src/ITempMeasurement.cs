namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Temperature measurement covering thermocouples with reference junction settings.
    /// </summary>
    public interface ITempMeasurement : INPLCMeasurement
    {
        string Unit { get; set; }

        /// <summary>
        /// RJT and RJTValue apply when the channel is a thermocouple.
        /// </summary>
        bool IsThermoCouple { get; set; }

        /// <summary>
        /// Gets or sets the type of the RJ.
        /// </summary>
        /// <value>
        /// The type of the RJ.
        /// </value>
        enumRJTType RJT { get; set; }

        /// <summary>
        /// Gets or sets the RJT value.
        /// </summary>
        /// <value>
        /// The RJT value.
        /// </value>
        double RJTValue { get; set; }

        /// <summary>
        /// Gets or sets the type of the temp sub.
        /// </summary>
        /// <value>
        /// The type of the temp sub.
        /// </value>
        enumTemparatureSubType TemparatureSubType { get; set; }
    }
}
