namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Added to Support Language Change Functionality
    /// </summary>
    public enum enumLocal
    {
        /// <summary>
        /// Supported UI languages.
        /// </summary>
        eEnglish,
        eGerman,
        eFrench,
        eJapanese,
        eKorean,
        eChineseSimplified
    }
}
