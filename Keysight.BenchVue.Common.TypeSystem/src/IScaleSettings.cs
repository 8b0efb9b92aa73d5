/*
 * Scaling for a scan channel's readings. It holds a scale function with gain and offset, a
 * reference with an auto switch, dB and dBm references, an enable flag and a custom label; the dBm
 * reference is kept as a string.
 */
using System;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IScaleSettings : IBasicSettings
    {
        IScanChannelSettings Owner { get; }

        enumScaleType ScaleFunction { get; set; }

        bool IsAutoReference { get; set; }

        double Reference { get; set; }

        double DBReference { get; set; }

        String DBMReference { get; set; }

        double Offset { get; set; }

        double Gain { get; set; }

        bool IsScaleAble { get; set; }

        string Label { get; set; }
    }
}
