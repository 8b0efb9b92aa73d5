namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Thermistor temperature measurement.
    /// </summary>
    public interface ITempThermMeasurement : INPLCMeasurement
    {
        bool IsSetReference
        {
            get;
            set;
        }

        string Unit
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of the temp sub.
        /// </summary>
        /// <value>
        /// The type of the temp sub.
        /// </value>
        enumTempThermSubType TempThermSubType { get; set; }
    }
}
