/*
 * Acts as the class-reference object for TAboutForm: it records the form's type handle and parent
 * class, and its Create and CreateNew overrides construct TAboutForm, so code holding a TForm
 * class reference can build this form.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Delphi.Windows;
using Borland.Delphi.Forms;
using Borland.Delphi.Classes;
using Borland.Vcl;

namespace Torlanor.FTEditor
{
	/*  TAboutForm  */
	public partial class TAboutForm : TForm
	{
		[ComVisible(false)]
		[System.CLSCompliant(false)]
		new public partial class __ClassType : TForm.__ClassType
		{
			public __ClassType() : base()
			{
				FInstanceTypeHandle = typeof(TAboutForm).TypeHandle;
				FClassParent = TForm.__ClassType.__ClassPlaceholder;
			}

			static private TAboutForm.__ClassType HMClass;

			static __ClassType()
			{
				HMClass = new TAboutForm.__ClassType();
				// Forces TAboutForm's own static constructor to run once this metaclass instance
				// exists.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TAboutForm).TypeHandle);
			}

			public override TObject Create(TComponent AOwner)
			{
				return new TAboutForm(AOwner);
			}

			/// <summary>
			/// Passes Dummy and Check straight to the matching TAboutForm constructor.
			/// </summary>
			public override TObject CreateNew(TComponent AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue(default(InitCheck))] InitCheck Check)
			{
				return new TAboutForm(AOwner, Dummy, Check);
			}
		}
	}
	/*  TAboutForm  */
}
