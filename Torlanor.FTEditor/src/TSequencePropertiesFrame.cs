/*
 * Shows one sequence: its name, whether it is a root, and how many items it holds. Each editable
 * control carries a tag built from a property id, and every binder call gets the sequence's Index,
 * so reads and writes address the sequence by its position in the engine. Refresh loads the name
 * and root flag while the loading counter is raised. The root checkbox ignores clicks during that
 * time, so only user clicks reach the binder.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Torlanor.FieldedText;
using Torlanor.FTEditor;
namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.SequencePropertiesFrame")]
	public class TSequencePropertiesFrame : TSequenceBasePropertiesFrame
	{
        public TLabel NameLabel;

        public TEdit NameEdit;

        public TLabel ItemsLabel;

        public TLabel TitleLabel;

        public TLabel ItemsCountLabel;

        public TCheckBox IsRootCheckBox;

        internal TFieldedTextSequence FSequence;

        public void NameEditExit(System.Object Sender)
        {
            // Both exit and key presses on the name edit go to the binder. Key is passed by ref,
            // so the binder can change the typed character.
            FBinder.HandleStringEditExit(NameEdit, FSequence.Index);
        }

        public void NameEditKeyPress(System.Object Sender, ref Char Key)
        {
            FBinder.HandleStringEditKeyPress(NameEdit, FSequence.Index, ref Key);
        }

        public void IsRootCheckBoxClick(System.Object Sender)
        {
            if (!LoadingControls)
                FBinder.HandleCheckBoxClick(IsRootCheckBox, FSequence.Index);
        }

        public TSequencePropertiesFrame(Component AOwner) : base(AOwner)
        {
            // The tags pair each control with the property it edits, for the binder calls that
            // receive the control.
            NameEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piSequenceName);
            IsRootCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piIsRoot);
        }

        [Browsable(false)]
        public TFieldedTextSequence Sequence
        {
            get
            {
                return FSequence;
            }
            set
            {
                FSequence = value;
            }
        }

        public override void Refresh()
        {
            checked
            {
                FLoadingControlsCount++;
                try
                {
                    // The index is read once and used for both binder loads.
                    Int32 SequenceIndex = FSequence.Index;
                    FBinder.LoadStringEdit(NameEdit, SequenceIndex);
                    FBinder.LoadCheckBox(IsRootCheckBox, SequenceIndex);
                    ItemsCountLabel.Caption = FSequence.Count.ToString();
                }
                finally
                {
                    FLoadingControlsCount--;
                }
            }
        }

        static TSequencePropertiesFrame()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequencePropertiesFrame).TypeHandle);
        }
	}
}
