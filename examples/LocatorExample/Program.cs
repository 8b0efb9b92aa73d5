using System;
using Keysight.BenchVue.Common.Locator;

// A host's start: the locator reads the config file beside this program and the arguments, then
// resolves assemblies that are not beside it; here Keysight.BG1000A from lib/.
class Program
{
    static void Main(string[] args)
    {
        BenchVueLocator.Instance.OnStartup(args);
        Type type = Type.GetType("Keysight.BG1000A.AudioMeasLib, Keysight.BG1000A", true);
        Console.WriteLine("Loaded {0} from {1}", type.FullName, type.Assembly.Location);
    }
}
