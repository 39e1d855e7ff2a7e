/*
 * Forces a fixed set of type initializers to run before this class is used. The static constructor
 * runs, in listed order, the class constructors of the runtime library and VCL units, the Sequence
 * unit, the base frame, Binder, EditEngine and ListActns, then calls WakeUp. Callers touch WakeUp
 * to start that chain, because an explicit static constructor runs before the first access to any
 * static member.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Torlanor.FieldedText;
using Borland.Vcl.ComCtrls;
using Torlanor.FTEditor.Units;
using Borland.Vcl.Dialogs;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Mask;
using Torlanor.FieldedText.Units;

namespace Torlanor.FTEditor.Units
{
    public sealed class SequenceRedirect_BasePropertiesFrame
    {
        static SequenceRedirect_BasePropertiesFrame()
        {
            // Running this type's own initializer from inside its static constructor returns at
            // once, because the runtime already counts it as started on this thread.
            RuntimeHelpers.RunClassConstructor(typeof(SequenceRedirect_BasePropertiesFrame).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.Sequence).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SequenceBasePropertiesFrame).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComCtrls).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Binder).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(EditEngine).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ListActns).TypeHandle);
            // Runs last, after every listed initializer has finished.
            WakeUp();
        }

        /// <summary>
        /// Has an empty body, so calling it only guarantees that the static constructor has run,
        /// and each later call does nothing.
        /// </summary>
        public static void WakeUp()
        {
        }

        private static class UnitTypes
        {
            private static TSequenceRedirect_BasePropertiesFrame TSequenceRedirect_BasePropertiesFrame;
        }
    }
}
