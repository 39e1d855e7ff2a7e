using System;
using System.Diagnostics;

namespace Borland.Vcl.Units
{
	internal sealed class UrlMon
	{
		/// <summary>
		/// Hands the address to the desktop's URL opener (xdg-open), which shows it in the browser.
		/// The int result is an HRESULT: 0 when the opener was started, E_FAIL when it could not be.
		/// </summary>
		internal static int HlinkNavigateString(object unk, string szTarget)
		{
			try
			{
				ProcessStartInfo startInfo = new ProcessStartInfo("xdg-open", "\"" + szTarget.Replace("\"", "%22") + "\"");
				startInfo.UseShellExecute = false;
				using (Process.Start(startInfo))
				{
				}
				return 0;
			}
			catch (System.ComponentModel.Win32Exception)
			{
				return unchecked((int)0x80004005);
			}
		}
	}
}
