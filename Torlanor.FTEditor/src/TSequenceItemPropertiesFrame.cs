/*
 * Shows one sequence item: a combo box for picking the field it reads, and a label with its
 * redirect count. The combo is rebuilt from the engine's fields on Refresh and each time it drops
 * down, sorted by name if the box is checked, with the item's current field selected. A user pick
 * is sent to the binder. The sort checkbox raises the FieldSelectorSortedChangeEvent handler on
 * user clicks only; setting FieldSelectorSorted from code goes through the loading counter, so it
 * does not.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Torlanor.FieldedText;
namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.SequenceItemPropertiesFrame")]
	public class TSequenceItemPropertiesFrame : TSequenceBasePropertiesFrame
	{
        public TLabel FieldLabel;

        public TLabel RedirectsLabel;

        public TLabel TitleLabel;

        public TLabel RedirectsCountLabel;

        public TComboBoxEx FieldComboBox;

        public TCheckBox SortCheckBox;

        internal TFieldedTextSequenceItem FSequenceItem;

        /// <summary>
        /// This holds a single handler, not a multicast list, so adding through the event replaces
        /// whatever was stored.
        /// </summary>
        internal TFieldSelectorSortedChangeEvent FFieldSelectorSortedChangeEvent;

        public void FieldComboBoxChange(System.Object Sender)
        {
            Int32 ItemIndex = FieldComboBox.ItemIndex;
            // ItemIndex is -1 when nothing is selected, so only a real entry passes its field
            // object to the binder.
            if (ItemIndex >= 0)
            {
                FBinder.SetSequenceItemField(FSequenceItem, FieldComboBox.ItemsEx.get_Items(ItemIndex).Data);
            }
        }

        public void FieldComboBoxDropDown(System.Object Sender)
        {
            // Rebuilding on drop-down picks up fields added or renamed since the last Refresh.
            PopulateFieldComboBox();
        }

        public void SortCheckBoxClick(System.Object Sender)
        {
            if (!LoadingControls)
                FFieldSelectorSortedChangeEvent();
        }

        internal void PopulateFieldComboBox()
        {
            // Sorting is switched off before the list is cleared and filled, so entries are first
            // added in the engine's field order.
            FieldComboBox.ItemsEx.SortType = TListItemsSortType.stNone;

            FieldComboBox.ItemsEx.Clear();
            
            Int32 FieldIndex = 0;
            checked
            {
                // With zero fields, stop is -1 and the loop body never runs, which leaves the
                // combo empty.
                for (Int32 Counter = FieldIndex, stop = FEditEngine.FieldCount - 1; Counter <= stop; Counter++)
                {
                    TComboExItem ComboItem = FieldComboBox.ItemsEx.Add();
                    ComboItem.Caption = FEditEngine.get_Fields(Counter).Name;
                    // Data holds the field object itself; the selection step and
                    // FieldComboBoxChange both rely on it.
                    ComboItem.Data = FEditEngine.get_Fields(Counter);
                }
            }

            // Example: fields "b", "a" and "c" in engine order become "a", "b" and "c", so combo
            // indexes no longer match engine indexes.
            if (SortCheckBox.Checked)
            {
                FieldComboBox.ItemsEx.SortType = TListItemsSortType.stText;
                FieldComboBox.ItemsEx.Sort();
            }

            TFieldedTextField Field = FSequenceItem.Field;
            {
                // Selection matches on Data rather than on index, because sorting can reorder
                // entries. If the item's field is not in the list, nothing stays selected.
                FieldComboBox.ItemIndex = -1;
                Boolean Found = false;
                Int32 Counter = 0;
                checked
                {
                    for (Int32 stop = FieldComboBox.ItemsEx.Count - 1; Counter <= stop; Counter++)
                    {
                        if (object.Equals(FieldComboBox.ItemsEx.get_ComboItems(Counter).Data, Field))
                        {
                            Found = true;
                            if (FieldComboBox.ItemIndex != Counter)
                                FieldComboBox.ItemIndex = Counter;
                            break;
                        }
                    }
                }
                if (!Found)
                    FieldComboBox.ItemIndex = -1;
            }
        }

        internal Boolean GetFieldSelectorSorted()
        {
            return SortCheckBox.Checked;
        }

        internal void SetFieldSelectorSorted(Boolean Value)
        {
            checked
            {
                // Raising the counter marks the Checked change as programmatic, so
                // SortCheckBoxClick does not raise the change event.
                FLoadingControlsCount++;
                try
                {
                    SortCheckBox.Checked = Value;
                }
                finally
                {
                    FLoadingControlsCount--;
                }
            }
        }

        public TSequenceItemPropertiesFrame(Component AOwner) : base(AOwner)
        {
            FieldComboBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piSequenceItemField);
        }

        [Browsable(false)]
        public Boolean FieldSelectorSorted
        {
            get
            {
                return GetFieldSelectorSorted();
            }
            set
            {
                SetFieldSelectorSorted(value);
            }
        }

        [Browsable(false)]
        public TFieldedTextSequenceItem SequenceItem
        {
            get
            {
                return FSequenceItem;
            }
            set
            {
                FSequenceItem = value;
            }
        }

        public override void Refresh()
        {
            checked
            {
                // The counter stays raised for the whole reload, so handlers that check
                // LoadingControls ignore any control events it triggers.
                FLoadingControlsCount++;
                try
                {
                    PopulateFieldComboBox();
                    RedirectsCountLabel.Caption = FSequenceItem.RedirectCount.ToString();
                }
                finally
                {
                    FLoadingControlsCount--;
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TFieldSelectorSortedChangeEvent get_FieldSelectorSortedChangeEvent()
        {
            return FFieldSelectorSortedChangeEvent;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_FieldSelectorSortedChangeEvent(TFieldSelectorSortedChangeEvent Value)
        {
            FFieldSelectorSortedChangeEvent = Value;
        }

        [Browsable(false)]
		public event TFieldSelectorSortedChangeEvent FieldSelectorSortedChangeEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
			add
            {
                // Adding stores the given handler in the single slot and replaces any earlier one.
                set_FieldSelectorSortedChangeEvent(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
			remove
            {
                // Removing clears the slot only when the given handler is the one stored; any
                // other value is ignored.
                if (FFieldSelectorSortedChangeEvent == value)
                    set_FieldSelectorSortedChangeEvent(null);
            }
		}

        static TSequenceItemPropertiesFrame()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceItemPropertiesFrame).TypeHandle);
        }
	}
}
