using System;
using System.Reflection;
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
					Dispatch(control, Msg, wParam, lParam);
			});
			return true;
		}

		/// <summary>Calls the most derived method of the target marked [MessageMethod(Msg)].</summary>
		private static void Dispatch(object target, uint Msg, IntPtr wParam, IntPtr lParam)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Borland.Delphi.MessageMethodAttribute attribute = (Borland.Delphi.MessageMethodAttribute)Attribute.GetCustomAttribute(method, typeof(Borland.Delphi.MessageMethodAttribute), false);
					if (attribute != null && attribute.Msg == (int)Msg)
					{
						TMessage message = new TMessage();
						message.Msg = (int)Msg;
						message.WParam = wParam;
						message.LParam = lParam;
						method.Invoke(target, new object[] { message });
						return;
					}
				}
			}
		}
	}
}
