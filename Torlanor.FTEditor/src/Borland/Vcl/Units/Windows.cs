using System;
using System.Windows.Forms;

namespace Borland.Vcl.Units
{
	internal sealed class Windows
	{
		/// <summary>
		/// Queues the message for the control behind hWnd: it reaches the control's
		/// [MessageMethod] handler later, on the control's UI thread. The result is false when
		/// the message could not be queued (no live control has that handle).
		/// </summary>
		internal static Borland.Delphi.LongBool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null || control.IsDisposed || !control.IsHandleCreated)
				return false;
			control.BeginInvoke((MethodInvoker)delegate
			{
				if (!control.IsDisposed)
				{
					TMessage message = new TMessage();
					message.Msg = (int)Msg;
					message.WParam = wParam;
					message.LParam = lParam;
					object boxed = message;
					Borland.Delphi.TObjectHelper.Dispatch(control, ref boxed);
				}
			});
			return true;
		}
	}
}
