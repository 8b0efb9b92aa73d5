/*
 * Separator choices: comma, semicolon or tab.
 */
using System.Xml.Serialization;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public enum enumDataSeparator
    {
        Comma,
        Semicolon,
        Tab
    }
}
