/*
 * Holds the edit engine and binder that Prepare hands in and Unprepare clears. When either is
 * already set, Prepare calls the virtual Unprepare before storing the new pair, so an override can
 * detach from the old ones first. NotifyConfigurationChange forwards to
 * ProcessConfigurationChange, which does nothing here.
 */
using System.ComponentModel;
using Borland.Vcl;
using Borland.Delphi.Units;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditorFrame")]
	public abstract class TEditorFrame : TLayoutableFrame
	{
	
			protected internal TEditEngine FEditEngine;
			protected internal TBinder FBinder;

			[System.ComponentModel.Browsable(false)]
			public TEditEngine EditEngine {
				get {
					return FEditEngine;
				}
			}

			[System.ComponentModel.Browsable(false)]
			public TBinder Binder {
				get {
					return FBinder;
				}
			}

			public TEditorFrame(Component AOwner)
                    : base(AOwner)
			{
			}

			protected internal virtual void ProcessConfigurationChange()
			{
			}

			public virtual void Prepare([System.Runtime.InteropServices.In] TEditEngine myEditEngine, TBinder myBinder)
			{
				if (FEditEngine != null || FBinder != null)
				{
					Unprepare();
				}
			
				FEditEngine = myEditEngine;
				FBinder = myBinder;
			}

			public virtual void Unprepare()
			{
				FEditEngine = null;
				FBinder = null;
			}

			public void NotifyConfigurationChange()
			{
				ProcessConfigurationChange();
			}
		}
}
