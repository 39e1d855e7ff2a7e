// Stands in for Borland VCL for .NET's action units (ActnList, StdActns, ExtActns, ActnMan,
// ActnMenus, BandActn): TAction with OnExecute/OnUpdate (updated when the application is idle) and
// its linked buttons and menu items, TActionList, TActionManager with its action bars,
// TActionMainMenuBar (a menu strip built from them), TFileOpen/TFileSaveAs with their dialogs and
// OnAccept, TFileExit, the standard edit actions working on the focused control, TBrowseURL.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Borland.Vcl
{
	public class TAction : TComponent
	{
		private static readonly List<WeakReference> FActions = new List<WeakReference>();
		private readonly List<object> FClients = new List<object>();
		private string FCaption = "";
		private string FHint = "";
		private bool FEnabled = true;
		private bool FChecked;
		private bool FVisible = true;
		public string Category = "";
		public int ShortCut;
		public bool AutoCheck;
		public TNotifyEvent OnExecute;
		public TNotifyEvent OnUpdate;

		public TAction(Component AOwner) : base(AOwner)
		{
			lock (FActions)
				FActions.Add(new WeakReference(this));
		}

		public string Caption
		{
			get { return FCaption; }
			set { FCaption = value; Changed(); }
		}

		public string Hint
		{
			get { return FHint; }
			set { FHint = value; Changed(); }
		}

		public bool Enabled
		{
			get { return FEnabled; }
			set { if (FEnabled != value) { FEnabled = value; Changed(); } }
		}

		public bool Checked
		{
			get { return FChecked; }
			set { if (FChecked != value) { FChecked = value; Changed(); } }
		}

		public bool Visible
		{
			get { return FVisible; }
			set { if (FVisible != value) { FVisible = value; Changed(); } }
		}

		internal void AddClient(object AClient)
		{
			FClients.Add(AClient);
			ToolStripMenuItem menuItem = AClient as ToolStripMenuItem;
			if (menuItem != null)
				menuItem.Click += delegate { Execute(); };
			Changed();
		}

		internal void RemoveClient(object AClient)
		{
			FClients.Remove(AClient);
		}

		/// <summary>Shows the action's state on the buttons and menu items linked to it.</summary>
		private void Changed()
		{
			foreach (object client in FClients)
			{
				Control control = client as Control;
				if (control != null)
				{
					control.Enabled = FEnabled;
					control.Visible = FVisible;
					if (FCaption.Length > 0)
						control.Text = FCaption;
				}
				ToolStripMenuItem item = client as ToolStripMenuItem;
				if (item != null)
				{
					item.Enabled = FEnabled;
					item.Visible = FVisible;
					item.Checked = FChecked;
					item.ToolTipText = FHint;
					if (FCaption.Length > 0 && item.Tag == null)
						item.Text = FCaption;
					if (ShortCut != 0)
						item.ShortcutKeys = ShortCutToKeys(ShortCut);
				}
			}
		}

		internal static Keys ShortCutToKeys(int AShortCut)
		{
			Keys Result = (Keys)(AShortCut & 0xFF);
			if ((AShortCut & 0x2000) != 0) Result |= Keys.Shift;
			if ((AShortCut & 0x4000) != 0) Result |= Keys.Control;
			if ((AShortCut & 0x8000) != 0) Result |= Keys.Alt;
			return Result;
		}

		/// <summary>Brings Enabled/Checked up to date: OnUpdate, or the action's own rule.</summary>
		public virtual bool Update()
		{
			return Fire(OnUpdate);
		}

		/// <summary>Updates the action, then runs it if it is enabled: OnExecute, or the action's own job.</summary>
		public virtual bool Execute()
		{
			Update();
			if (!FEnabled)
				return false;
			if (AutoCheck)
				Checked = !Checked;
			return Fire(OnExecute) || ExecuteTarget();
		}

		private bool Fire(TNotifyEvent AEvent)
		{
			if (AEvent != null)
				AEvent(this);
			return AEvent != null;
		}

		/// <summary>The action's own job, run when it has no OnExecute (a plain action has none).</summary>
		internal virtual bool ExecuteTarget()
		{
			return false;
		}

		/// <summary>Updates every action whose form is showing (run when the application is idle).</summary>
		internal static void UpdateAll()
		{
			List<TAction> actions = new List<TAction>();
			lock (FActions)
			{
				FActions.RemoveAll(delegate (WeakReference r) { return !r.IsAlive; });
				foreach (WeakReference r in FActions)
				{
					TAction action = r.Target as TAction;
					if (action != null)
						actions.Add(action);
				}
			}
			foreach (TAction action in actions)
			{
				Form form = action.OwnerForm();
				if (form != null && form.Visible && !form.IsDisposed)
					action.Update();
			}
		}

		/// <summary>The form the action belongs to (its owner's owner…), or null.</summary>
		private Form OwnerForm()
		{
			Component owner = TOwnership.Owner(this);
			while (owner != null && !(owner is Form))
				owner = TOwnership.Owner(owner);
			return owner as Form;
		}

		protected Control FocusedControl()
		{
			// Without a window manager no form is active (and an open menu may hold the focus): the
			// form the action belongs to is meant.
			Form form = Form.ActiveForm ?? OwnerForm();
			Control Result = form;
			while (Result is ContainerControl && ((ContainerControl)Result).ActiveControl != null)
				Result = ((ContainerControl)Result).ActiveControl;
			return Result;
		}
	}

	public class TActionList : TComponent
	{
		public TActionList(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>Does nothing: VCL's action bar customization dialog, which it opens, has no stand-in.</summary>
	public class TCustomizeActionBars : TAction
	{
		public TCustomizeActionBars(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>An entry of an action bar: an action (or a caption) with entries under it.</summary>
	public class TActionClientItem : TCollectionItem
	{
		public TAction Action;
		public string Caption = "";
		private TActionClients FItems;

		public TActionClients Items
		{
			get { return FItems ?? (FItems = new TActionClients()); }
		}
	}

	public class TActionClients : TItemList<TActionClientItem>
	{
		internal TActionClients() : base(delegate { return new TActionClientItem(); })
		{
		}
	}

	/// <summary>An action bar of an action manager: the control that shows it and its entries.</summary>
	public class TActionBarItem : TCollectionItem
	{
		public TActionMainMenuBar ActionBar;
		private readonly TActionClients FItems = new TActionClients();

		public TActionClients Items
		{
			get { return FItems; }
		}
	}

	public class TActionBars : TItemList<TActionBarItem>
	{
		internal TActionBars() : base(delegate { return new TActionBarItem(); })
		{
		}
	}

	public class TActionManager : TActionList
	{
		private readonly TActionBars FActionBars = new TActionBars();

		public TActionManager(Component AOwner) : base(AOwner)
		{
		}

		public TActionBars ActionBars
		{
			get { return FActionBars; }
		}
	}

	/// <summary>The main menu made from an action manager's action bar that names this control.</summary>
	public partial class TActionMainMenuBar : MenuStrip
	{
		private bool FBuilt;

		public TActionMainMenuBar(Component AOwner)
		{
			Dock = DockStyle.Top;
			TVcl.InitVcl(this, AOwner, false);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Build();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			Form form = FindForm();
			if (form != null && form.MainMenuStrip == null)
				form.MainMenuStrip = this;
		}

		private void Build()
		{
			if (FBuilt)
				return;
			foreach (Component component in TOwnership.Components(TOwnership.Owner(this)))
				if (component is TActionManager)
					foreach (TActionBarItem bar in ((TActionManager)component).ActionBars)
						if (bar.ActionBar == this)
						{
							FBuilt = true;
							Items.Clear();
							foreach (TActionClientItem client in bar.Items)
								Items.Add(MakeItem(client));
						}
		}

		private static ToolStripItem MakeItem(TActionClientItem AClient)
		{
			string caption = AClient.Caption.Length > 0 ? AClient.Caption : AClient.Action != null ? AClient.Action.Caption : "";
			if (caption == "-")
				return new ToolStripSeparator();
			ToolStripMenuItem Result = new ToolStripMenuItem(caption);
			if (AClient.Caption.Length > 0)
				Result.Tag = AClient;
			foreach (TActionClientItem child in AClient.Items)
				Result.DropDownItems.Add(MakeItem(child));
			if (AClient.Action != null)
				AClient.Action.AddClient(Result);
			return Result;
		}
	}

	// ---- standard actions ----

	public class TFileExit : TAction
	{
		public TFileExit(Component AOwner) : base(AOwner)
		{
		}

		internal override bool ExecuteTarget()
		{
			Form main = Units.Forms.Application.MainForm;
			if (main != null)
				main.Close();
			else
				System.Windows.Forms.Application.Exit();
			return true;
		}
	}

	/// <summary>Base of the file actions: runs the dialog and calls OnAccept when it is confirmed.</summary>
	public abstract class TCommonDialogAction<TDialog> : TAction where TDialog : TOpenDialog
	{
		private readonly TDialog FDialog;
		public TNotifyEvent OnAccept;

		protected TCommonDialogAction(Component AOwner, TDialog ADialog) : base(AOwner)
		{
			FDialog = ADialog;
		}

		public TDialog Dialog
		{
			get { return FDialog; }
		}

		internal override bool ExecuteTarget()
		{
			if (FDialog.Execute() && OnAccept != null)
				OnAccept(this);
			return true;
		}
	}

	public class TFileOpen : TCommonDialogAction<TOpenDialog>
	{
		public TFileOpen(Component AOwner) : base(AOwner, new TOpenDialog(null))
		{
		}
	}

	public class TFileSaveAs : TCommonDialogAction<TSaveDialog>
	{
		public TFileSaveAs(Component AOwner) : base(AOwner, new TSaveDialog(null))
		{
		}
	}

	/// <summary>Base of the edit actions: they work on the focused text control.</summary>
	public abstract class TEditAction : TAction
	{
		protected TEditAction(Component AOwner) : base(AOwner)
		{
		}

		protected TextBoxBase Target
		{
			get { return FocusedControl() as TextBoxBase; }
		}

		public override bool Update()
		{
			if (base.Update())
				return true;
			TextBoxBase target = Target;
			Enabled = target != null && CanRun(target);
			return true;
		}

		internal override bool ExecuteTarget()
		{
			TextBoxBase target = Target;
			if (target == null)
				return false;
			Run(target);
			return true;
		}

		internal abstract bool CanRun(TextBoxBase ATarget);

		internal abstract void Run(TextBoxBase ATarget);
	}

	public class TEditCut : TEditAction
	{
		public TEditCut(Component AOwner) : base(AOwner)
		{
		}

		internal override bool CanRun(TextBoxBase ATarget) { return ATarget.SelectionLength > 0 && !ATarget.ReadOnly; }

		internal override void Run(TextBoxBase ATarget) { ATarget.Cut(); }
	}

	public class TEditCopy : TEditAction
	{
		public TEditCopy(Component AOwner) : base(AOwner)
		{
		}

		internal override bool CanRun(TextBoxBase ATarget) { return ATarget.SelectionLength > 0; }

		internal override void Run(TextBoxBase ATarget) { ATarget.Copy(); }
	}

	public class TEditPaste : TEditAction
	{
		public TEditPaste(Component AOwner) : base(AOwner)
		{
		}

		internal override bool CanRun(TextBoxBase ATarget) { return !ATarget.ReadOnly && Clipboard.ContainsText(); }

		// A rich edit takes the text only: Mono's rich text box pastes its own rich text copies with an
		// added line break.
		internal override void Run(TextBoxBase ATarget)
		{
			if (ATarget is RichTextBox)
				((RichTextBox)ATarget).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
			else
				ATarget.Paste();
		}
	}

	public class TEditSelectAll : TEditAction
	{
		public TEditSelectAll(Component AOwner) : base(AOwner)
		{
		}

		internal override bool CanRun(TextBoxBase ATarget) { return ATarget.TextLength > 0; }

		// Select rather than SelectAll: in Mono SelectAll leaves a rich text box that was clicked into unselected.
		internal override void Run(TextBoxBase ATarget) { ATarget.Select(0, ATarget.TextLength); }
	}

	/// <summary>Opens URL in the desktop's browser.</summary>
	public class TBrowseURL : TAction
	{
		public string URL = "";

		public TBrowseURL(Component AOwner) : base(AOwner)
		{
		}

		internal override bool ExecuteTarget()
		{
			Units.Dialogs.OpenURL(URL);
			return true;
		}
	}
}
