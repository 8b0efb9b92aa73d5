/*
 * Computed channel settings that derive a channel from an expression and its argument lists. The
 * getters are read-only, so ApplyExpression is the only member here that changes the expression
 * and its arguments, and it sets both together.
 */
using System.Collections.Generic;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    public interface IComputedChannelSettings : IDAQ970ScanChannelSettings
    {
        List<string> ChannelIDArgs { get; }

        List<string> ArgsList { get; }

        enumComputedExpression ComputedExpression { get; }

        void ApplyExpression(enumComputedExpression ComputedExpression, List<string> ArgsList);
    }
}
