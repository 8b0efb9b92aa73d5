namespace Keysight.BenchVue.Common.Locator
{
    using System.Reflection;

    /// <summary>
    /// Assembly object
    /// </summary>
    public class AssemblyInfo
    {
        /// <summary>
        /// The FileName includes the file extension. Example: Model.Definitions.dll, Model.Implementation.exe, or System.Windows.Observab32
        /// </summary>
        public string NameWithExtension;

        /// <summary>
        /// FileName without the file Extension, Example: Model.Definitions, Model.Implementation, or System.Windows.Observab32
        /// </summary>
        public string NameWithoutExtension;

        /// <summary>
        /// The PathName is a combination of the FileName + Path
        /// </summary>
        public string PathName;

        /// <summary>
        /// The path is the folder i.e. C:\Program Files
        /// </summary>
        public string Path;

        /// <summary>
        /// Assembly name object
        /// </summary>
        public AssemblyName AssemblyName;

        /// <summary>
        /// BenchVue version that the file was built against (if one reference present).
        /// If more than one, the findings will be listen in BenchVueVersions inside the locator results.
        /// </summary>
        public string BenchVueVersion;

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>Pathname field</returns>
        public override string ToString()
        {
            return this.PathName;
        }
    }
}
