/*
 * Shared part of the frames that edit a sequence redirect: a combo listing every sequence in the
 * engine, with the redirect's target selected. Subclasses keep the actual redirect behind
 * GetRedirect and SetRedirect and add controls for the redirect's value; their Refresh calls this
 * one first. The combo is synced in place rather than rebuilt, on Refresh and on drop-down, and a
 * user pick passes the chosen sequence object to the binder.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Classes;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.SequenceRedirect_BasePropertiesFrame")]
	public abstract class TSequenceRedirect_BasePropertiesFrame : TSequenceBasePropertiesFrame
	{
        public TLabel SequenceLabel;

        public TComboBoxEx SequenceComboBox;

        public TLabel TitleLabel;

        /// <summary>
        /// Subclasses decide where the redirect is stored; Redirect, RedirectIndex and every
        /// handler read it through this pair.
        /// </summary>
        protected internal abstract Torlanor.FieldedText.TFieldedTextSequenceRedirect GetRedirect();

        protected internal abstract void SetRedirect(Torlanor.FieldedText.TFieldedTextSequenceRedirect value);

        public void SequenceComboBoxDropDown(System.Object Sender)
        {
            PopulateSequenceComboBox();
        }

        public void SequenceComboBoxChange(System.Object Sender)
        {
            Int32 ItemIndex = SequenceComboBox.ItemIndex;
            if (ItemIndex >= 0)
            {
                // Data holds the sequence object that PopulateSequenceComboBox put there.
                FBinder.SetRedirectSequence(Redirect, SequenceComboBox.ItemsEx.get_Items(ItemIndex).Data);
            }
        }

        internal void PopulateSequenceComboBox()
        {
            // Existing entries are reused and changed only where the caption or data differ, and
            // extras are then deleted. The list ends with one entry per sequence, in engine order.
            Int32 SequenceIndex = 0;
            checked
            {
                for (Int32 Counter = SequenceIndex, stop = FEditEngine.SequenceCount - 1; Counter <= stop; Counter++)
                {
                    TComboExItem ComboItem;
                    if (Counter < SequenceComboBox.ItemsEx.Count)
                    {
                        ComboItem = SequenceComboBox.ItemsEx.get_ComboItems(Counter);
                    }
                    else
                    {
                        ComboItem = SequenceComboBox.ItemsEx.Add();
                    }
                    // The comparison is ordinal, so a change in letter case alone still updates
                    // the caption.
                    if (String.CompareOrdinal(ComboItem.Caption, FEditEngine.get_Sequences(Counter).Name) != 0)
                    {
                        ComboItem.Caption = FEditEngine.get_Sequences(Counter).Name;
                    }
                    if (!object.Equals(ComboItem.Data, FEditEngine.get_Sequences(Counter)))
                    {
                        ComboItem.Data = FEditEngine.get_Sequences(Counter);
                    }
                }
            }

            checked
            {
                // Deleting runs from the end so earlier indexes stay valid. Example: with 5
                // entries and 3 sequences, index 4 and then index 3 are deleted; with equal counts
                // the loop never runs.
                for (Int32 Counter = SequenceComboBox.ItemsEx.Count - 1, stop = FEditEngine.SequenceCount; Counter >= stop; Counter--)
                {
                    SequenceComboBox.ItemsEx.Delete(Counter);
                }
            }
        }

        protected internal Int32 GetRedirectIndex()
        {
            return Redirect.Index;
        }

        protected internal Int32 RedirectIndex
        {
            get
            {
                return GetRedirectIndex();
            }
        }

        /// <summary>
        /// Class reference of a redirect properties frame class; Create builds a frame of that
        /// class.
        /// </summary>
        public abstract class TMetaClass
        {
            public abstract TSequenceRedirect_BasePropertiesFrame Create(Component AOwner);
        }

        public TSequenceRedirect_BasePropertiesFrame(Component AOwner) : base(AOwner)
        {
            SequenceComboBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piRedirectSequence);
        }

        [Browsable(false)]
        public Torlanor.FieldedText.TFieldedTextSequenceRedirect Redirect
        {
            get
            {
                return GetRedirect();
            }
            set
            {
                SetRedirect(value);
            }
        }

        public override void Refresh()
        {
            checked
            {
                FLoadingControlsCount++;
                try
                {
                    PopulateSequenceComboBox();
                    // Selecting by Redirect.Sequence.Index works because the populate step keeps
                    // entry positions equal to engine sequence indexes. Example: a redirect to
                    // sequence 2 selects entry 2.
                    SequenceComboBox.ItemIndex = -1;
                    SequenceComboBox.ItemIndex = Redirect.Sequence.Index;
                }
                finally
                {
                    FLoadingControlsCount--;
                }
            }
        }

        static TSequenceRedirect_BasePropertiesFrame()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_BasePropertiesFrame).TypeHandle);
        }
	}
}
