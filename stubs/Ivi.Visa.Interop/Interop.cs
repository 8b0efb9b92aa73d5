// Stand-in for the outside VISA COM interop assembly Ivi.Visa.Interop: bare declarations of the
// types that the data-logger proxy's IResourceManager3.cs names. Nothing calls them.
using System.Runtime.InteropServices;

namespace Ivi.Visa.Interop
{
    [Guid("DB8CBF1D-D6D3-11D4-AA51-00A024EE30BD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IResourceManager
    {
    }

    [Guid("DB8CBF03-D6D3-11D4-AA51-00A024EE30BD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface IVisaSession
    {
    }

    public enum AccessMode
    {
        NO_LOCK = 0
    }
}
