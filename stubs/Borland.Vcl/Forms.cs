// Stands in for Borland VCL for .NET's Forms unit: TCustomForm/TForm (resource loading through
// TDfmStreaming, OnCreate/OnShow/OnClose/OnDestroy, ShowModal, ModalResult, Release, class
// reference), TFrame (resource loading, Destroy, FindComponent), TApplication (Initialize, Title,
// CreateForm, Run, ExeName; updates the actions when idle) and the Forms/Controls unit globals.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Borland.Vcl
{
	public partial class TCustomForm : Form
	{
		/// <summary>How a form is made without its resource (CreateNew).</summary>
		public enum TCreateNewKind { }

		/// <summary>How a form is made without its resource (CreateNew).</summary>
		public enum __n0be0df517a220723ab663310 { }

		public TNotifyEvent OnCreate;
		public TNotifyEvent OnShow;
		public TNotifyEvent OnDestroy;
		public TNotifyEvent OnResize;
		public TCloseEvent OnClose;

		/// <summary>Makes the form and reads its resource, then runs OnCreate.</summary>
		public TCustomForm(Component AOwner)
		{
			InitForm(AOwner);
			TDfmStreaming.Load(this);
			if (OnCreate != null)
				OnCreate(this);
		}

		/// <summary>Makes the form without reading its resource.</summary>
		public TCustomForm(Component AOwner, int Dummy, TCreateNewKind c)
		{
			InitForm(AOwner);
		}

		/// <summary>Makes the form without reading its resource.</summary>
		public TCustomForm(Component AOwner, int Dummy, __n0be0df517a220723ab663310 c)
		{
			InitForm(AOwner);
		}

		/// <summary>Makes the form without reading its resource.</summary>
		public TCustomForm(Component AOwner, int Dummy, InitCheck Check)
		{
			InitForm(AOwner);
		}

		private void InitForm(Component AOwner)
		{
			KeyPreview = false;
			TVcl.InitVcl(this, AOwner, true);
			VisibleChanged += delegate { if (Visible && OnShow != null) OnShow(this); };
			Resize += delegate { if (OnResize != null) OnResize(this); };
			// The window gets its size when it is made, so OnResize also runs once before the form first shows.
			Load += delegate { if (OnResize != null) OnResize(this); };
			FormClosing += delegate (object sender, FormClosingEventArgs e)
			{
				TCloseAction Action = TCloseAction.caHide;
				if (OnClose != null)
					OnClose(this, ref Action);
				if (Action == TCloseAction.caNone)
					e.Cancel = true;
			};
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !IsDisposed && OnDestroy != null)
			{
				TNotifyEvent handler = OnDestroy;
				OnDestroy = null;
				handler(this);
			}
			base.Dispose(disposing);
		}

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>Setting a result other than mrNone closes a modal form.</summary>
		public TModalResult ModalResult
		{
			get { return (TModalResult)(int)DialogResult; }
			set { DialogResult = (DialogResult)(int)value; }
		}

		public new TWindowState WindowState
		{
			get { return base.WindowState == FormWindowState.Maximized ? TWindowState.wsMaximized : base.WindowState == FormWindowState.Minimized ? TWindowState.wsMinimized : TWindowState.wsNormal; }
			set { base.WindowState = value == TWindowState.wsMaximized ? FormWindowState.Maximized : value == TWindowState.wsMinimized ? FormWindowState.Minimized : FormWindowState.Normal; }
		}

		/// <summary>Shows the form modally; the result is its ModalResult.</summary>
		public int ShowModal()
		{
			return (int)ShowDialog();
		}

		/// <summary>Frees the form once its event handlers are done with it.</summary>
		public void Release()
		{
			Dispose();
		}

		public Component FindComponent(string AName)
		{
			return TOwnership.FindComponent(this, AName);
		}
	}

	public class TForm : TCustomForm
	{
		/// <summary>The class reference of a form class: makes instances of it.</summary>
		[ComVisible(false)]
		public partial class __ClassType : Borland.Delphi.__na21253d601aa31a4612b438b
		{
			public static TForm.__ClassType __ClassPlaceholder = new TForm.__ClassType();

			public __ClassType()
			{
				FInstanceTypeHandle = typeof(TForm).TypeHandle;
			}

			public virtual object Create(TComponent AOwner)
			{
				return Activator.CreateInstance(InstanceType, new object[] { AOwner });
			}

			public virtual object CreateNew(TComponent AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue(default(InitCheck))] InitCheck Check)
			{
				return Activator.CreateInstance(InstanceType, new object[] { AOwner, Dummy, Check });
			}
		}

		public TForm(Component AOwner) : base(AOwner)
		{
		}

		public TForm(Component AOwner, int Dummy, TCreateNewKind c) : base(AOwner, Dummy, c)
		{
		}

		public TForm(Component AOwner, int Dummy, __n0be0df517a220723ab663310 c) : base(AOwner, Dummy, c)
		{
		}

		public TForm(Component AOwner, int Dummy, InitCheck Check) : base(AOwner, Dummy, Check)
		{
		}
	}

	public partial class TFrame : UserControl
	{
		/// <summary>Set once Destroy has run.</summary>
		public bool Disposed_;

		/// <summary>Makes the frame and reads its resource.</summary>
		public TFrame(Component AOwner)
		{
			TVcl.InitVcl(this, AOwner, true);
			TDfmStreaming.Load(this);
		}

		public new bool Focused()
		{
			return ContainsFocus;
		}

		/// <summary>Runs when the frame is freed, before its controls go.</summary>
		public virtual void Destroy()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Destroy();
			base.Dispose(disposing);
		}

		public Component FindComponent(string AName)
		{
			return TOwnership.FindComponent(this, AName);
		}
	}

	/// <summary>The application: its main form, message loop and idle-time action updates.</summary>
	public class TApplication : TComponent
	{
		private string FTitle = "";
		private Form FMainForm;

		public TApplication(Component AOwner) : base(AOwner)
		{
		}

		public void Initialize()
		{
			try
			{
				System.Windows.Forms.Application.EnableVisualStyles();
				System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			}
			catch (InvalidOperationException)
			{
			}
			System.Windows.Forms.Application.Idle += delegate { TAction.UpdateAll(); };
		}

		public string Title
		{
			get { return FTitle; }
			set { FTitle = value; }
		}

		public string ExeName
		{
			get
			{
				Assembly entry = Assembly.GetEntryAssembly();
				return entry != null ? entry.Location : System.Windows.Forms.Application.ExecutablePath;
			}
		}

		public Form MainForm
		{
			get { return FMainForm; }
		}

		/// <summary>Makes a form of the class InstanceClass refers to; the first one is the main form.</summary>
		public void CreateForm(object InstanceClass, ref object Reference)
		{
			object form;
			TForm.__ClassType formClass = InstanceClass as TForm.__ClassType;
			if (formClass != null)
				form = formClass.Create(this);
			else
			{
				Type type = InstanceClass as Type;
				if (type == null && InstanceClass is Borland.Delphi._TClass)
					type = ((Borland.Delphi._TClass)InstanceClass).InstanceType;
				form = Activator.CreateInstance(type, new object[] { this });
			}
			Reference = form;
			if (FMainForm == null)
				FMainForm = form as Form;
		}

		/// <summary>
		/// Runs the message loop until the main form closes. An exception an event handler lets
		/// through is shown in a message box and the loop goes on.
		/// </summary>
		public void Run()
		{
			System.Windows.Forms.Application.ThreadException += delegate (object sender, System.Threading.ThreadExceptionEventArgs e)
			{
				MessageBox.Show(Form.ActiveForm, e.Exception.Message, FTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			};
			if (FMainForm != null)
				System.Windows.Forms.Application.Run(FMainForm);
		}
	}

	/// <summary>The mouse: where it is and how far it must move to start a drag.</summary>
	public class TMouse
	{
		public TPoint CursorPos
		{
			get { return new TPoint(Control.MousePosition.X, Control.MousePosition.Y); }
		}

		public int DragThreshold
		{
			get { return Math.Max(SystemInformation.DragSize.Width / 2, 1); }
		}
	}
}

namespace Borland.Vcl.Units
{
	/// <summary>The Forms unit: the Application object.</summary>
	public static class Forms
	{
		private static Borland.Vcl.TApplication FApplication;

		public static Borland.Vcl.TApplication Application
		{
			get { return FApplication ?? (FApplication = new Borland.Vcl.TApplication(null)); }
		}
	}

	/// <summary>The Controls unit: the Mouse object and the drag cursor.</summary>
	public static class Controls
	{
		public static readonly Borland.Vcl.TMouse Mouse = new Borland.Vcl.TMouse();
		public const Borland.Vcl.TCursor crDrag = (Borland.Vcl.TCursor)(-12);
	}
}
