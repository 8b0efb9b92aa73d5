namespace Keysight.BenchVue.Common.Locator
{
    /// <summary>
    /// How the locator finds the platform's install folder; read by name from the config file and
    /// the command line.
    /// </summary>
    public enum AssemblyResolveType
    {
        Auto,
        EnvironmentVariable,
        Directory,
        UserPrompt
    }
}
