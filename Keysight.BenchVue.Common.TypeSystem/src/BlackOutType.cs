/*
 * Names the conditions under which a blackout is in effect. None means no blackout; the other
 * members name a connection state or an operation in progress.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{    
    public enum BlackOutType
    {
        None,
        InstrumentConnectionPaused,
        InstrumentConnectionLost,
        InstrumentTryConnecting,
        ExportInProgress,
        CopyPasteInProgress,
        DefaultChannelsInProgress,
        LoadStateInProgress,
        Automation,
        DefaultLoadStateInProgress,
        ACALInProgress
    }
}
