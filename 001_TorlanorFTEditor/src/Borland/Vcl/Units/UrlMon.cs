using System.Runtime.InteropServices;
using System.Security;

namespace Borland.Vcl.Units
{
	internal sealed class UrlMon
	{
		/// <summary>
		/// CharSet.Unicode sends the address as a wide string, and the int result is an HRESULT.
		/// </summary>
		[DllImport("URLMON.DLL", EntryPoint = "HlinkNavigateString", CharSet = CharSet.Unicode, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		internal static extern int HlinkNavigateString(
			[In, MarshalAs(UnmanagedType.IUnknown)] object unk,
			string szTarget);
	}
}
