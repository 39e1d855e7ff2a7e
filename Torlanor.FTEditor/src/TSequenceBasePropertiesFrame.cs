/*
 * Base for the frames that edit one part of a fielded-text sequence. Prepare stores the edit
 * engine and binder that subclasses use in Refresh and in their control handlers, so it has to run
 * before either.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Classes;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.SequenceBasePropertiesFrame")]
	public abstract class TSequenceBasePropertiesFrame : TFrame
	{
        protected internal TBinder FBinder;

        protected internal TEditEngine FEditEngine;

        /// <summary>
        /// This is a counter rather than a flag, so nested loads keep LoadingControls true until
        /// the outermost one ends, for example a subclass Refresh that calls base.Refresh.
        /// </summary>
        protected internal Int32 FLoadingControlsCount;

        public abstract void Refresh();

        protected internal Boolean GetLoadingControls()
        {
            return FLoadingControlsCount > 0;
        }

        protected internal Boolean LoadingControls
        {
            get
            {
                return GetLoadingControls();
            }
        }

        public void Prepare(TEditEngine myEditEngine, TBinder myBinder)
        {
            if (FEditEngine != null || FBinder != null)
                Unprepare();
            FEditEngine = myEditEngine;
            FBinder = myBinder;
        }

        public void Unprepare()
        {
        }

        /// <summary>
        /// Runs the unit type's static initializer before this frame type is first used.
        /// </summary>
        static TSequenceBasePropertiesFrame()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceBasePropertiesFrame).TypeHandle);
        }

        public TSequenceBasePropertiesFrame(Component AOwner) : base(AOwner)
        {
        }
	}
}
