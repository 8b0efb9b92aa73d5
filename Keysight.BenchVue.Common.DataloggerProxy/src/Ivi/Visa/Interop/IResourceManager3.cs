/*
 * Imports a COM interface that extends the resource manager with an Open call returning a session
 * for a named resource.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Ivi.Visa.Interop
{
	[TypeIdentifier]
	[Guid("DB8CBF20-D6D3-11D4-AA51-00A024EE30BD")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	public interface IResourceManager3 : IResourceManager
	{
		/// <summary>
		/// Omitted arguments default to no lock, an open timeout of 2000 and an empty option
		/// string.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		IVisaSession Open([In][MarshalAs(UnmanagedType.BStr)] string ResourceName, [In] AccessMode mode = AccessMode.NO_LOCK, [In] int openTimeout = 2000, [In][MarshalAs(UnmanagedType.BStr)] string OptionString = "");
	}
}
