using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Borland.Vcl.Units
{
	internal sealed class Windows
	{
		/// <summary>
		/// The Boolean result is false when the message could not be queued; SetLastError lets
		/// callers read the reason.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		internal static extern Borland.Delphi.LongBool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
	}
}
