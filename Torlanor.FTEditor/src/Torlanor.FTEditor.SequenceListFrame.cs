/*
 * Lists the sequences of the edited document, the items of the selected sequence and the redirects
 * of the selected item as three categories of one button control, and shows a properties frame for
 * whichever entry has focus. Selection cascades downward: selecting a sequence clears and rebuilds
 * the items category, selecting an item clears and rebuilds the redirects category, and the
 * Unselect methods tear down from the bottom up. Changes to the document go through FEditEngine,
 * while events from FEditEngine and FBinder trigger rebuilds or caption updates, so Prepare must
 * be called before any handler runs. Two static tables, checked for order when the type
 * initializes, map add-menu ids to captions and redirect types to properties frame classes.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.SequenceListFrame")]
	public partial class TSequenceListFrame : Borland.Vcl.TFrame
	{
		public Borland.Vcl.TPanel PropertiesPanel;
		public Borland.Vcl.TCategoryButtons Buttons;
		public Borland.Vcl.TPanel ButtonsPanel;
		public Borland.Vcl.TComboBoxEx AddItemComboBox;
		public Borland.Vcl.TPanel AddRemovePanel;
		public Borland.Vcl.TButton RemoveButton;
		public Borland.Vcl.TSplitter PropertyButtonsSplitter;
		public Borland.Vcl.TPanel ButtonsAndPropertyPanel;
		/// <summary>
		/// Ids of the add-menu entries; values 0 and 1 add a sequence or an item and every value
		/// from itRedirect_ExactString up adds a redirect, which PopulateAddItemComboBox relies on.
		/// Each value must also equal its entry's position in ItemInfoArray.
		/// </summary>
		internal enum TItemTypeId : byte
		{
			itSequence = 0,
			itSequenceItem = 1,
			itRedirect_ExactString = 2,
			itRedirect_CaseInsensitiveString = 3,
			itRedirect_Boolean = 4,
			itRedirect_ExactInteger = 5,
			itRedirect_ExactFloat = 6,
			itRedirect_ExactDateTime = 7,
			itRedirect_Date = 8,
			itRedirect_ExactDecimal = 9
		}
		
		/// <summary>
		/// One add-menu entry: the id stored as the combo item's Data and the caption shown for it.
		/// </summary>
		[StructLayout(LayoutKind.Auto)]
		internal struct TItemInfoRec
		{
			public TSequenceListFrame.TItemTypeId Id;
			public string AddCaption;
			
			static TItemInfoRec()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceListFrame).TypeHandle);
			}
		}
		
		/// <summary>
		/// Indexed directly by TItemTypeId; the static constructor throws if any entry's Id differs
		/// from its position.
		/// </summary>
		internal static readonly TSequenceListFrame.TItemInfoRec[]  ItemInfoArray;
		internal TEditEngine FEditEngine;
		internal TBinder FBinder;
		/// <summary>
		/// The three categories are taken by position from Buttons in the constructor.
		/// </summary>
		internal Borland.Vcl.TButtonCategory FSequencesCategory;
		internal Borland.Vcl.TButtonCategory FSequenceItemsCategory;
		internal Borland.Vcl.TButtonCategory FRedirectsCategory;
		/// <summary>
		/// The selected sequence, item and redirect form a chain: an item is selected only within
		/// the selected sequence and a redirect only within the selected item.
		/// </summary>
		internal Torlanor.FieldedText.TFieldedTextSequence FSelectedSequence;
		/// <summary>
		/// The stored captions let the Refresh methods find the previous selection again after a
		/// rebuild by matching captions.
		/// </summary>
		internal string FSelectedSequenceCaption;
		internal Torlanor.FieldedText.TFieldedTextSequenceItem FSelectedSequenceItem;
		internal string FSelectedSequenceItemCaption;
		internal Torlanor.FieldedText.TFieldedTextSequenceRedirect FSelectedRedirect;
		internal string FSelectedRedirectCaption;
		/// <summary>
		/// At most one properties frame exists at a time; this frame owns it, and its runtime type
		/// decides what GetFocusedCategory reports.
		/// </summary>
		internal TSequenceBasePropertiesFrame FPropertiesFrame;
		/// <summary>
		/// Remembered sort preference, copied into each newly created item properties frame.
		/// </summary>
		internal bool FSequenceItemFieldSelectorSorted;
		/// <summary>
		/// Button being reordered by dragging; set once the mouse passes the drag threshold and
		/// cleared after a reorder drop.
		/// </summary>
		internal Borland.Vcl.TButtonItem FButtonsDragButton;
		internal Borland.Vcl.TPoint FButtonsDragStartPos;
		/// <summary>
		/// The combo box works as a menu: the chosen entry's Data holds a boxed TItemTypeId, or
		/// null for the "&lt;Add&gt;" prompt, which does nothing. Repopulating with only
		/// "&lt;Add&gt;" afterwards puts the prompt back at index 0.
		/// </summary>
		public void AddItemComboBoxChange(System.Object Sender)
		{
			TSequenceListFrame.TItemTypeId LId;
			System.Object LData = ((Borland.Vcl.TListControlItems)(this.AddItemComboBox.ItemsEx)).get_Items(((Borland.Vcl.TCustomListControl)(this.AddItemComboBox)).ItemIndex).Data;
			if (LData != null)
			{
				LId = ((TSequenceListFrame.TItemTypeId)(LData));
				switch (LId)
				{
				    case TSequenceListFrame.TItemTypeId.itSequence:
					    this.AddSequence();
					    break;
				    case TSequenceListFrame.TItemTypeId.itSequenceItem:
					    this.AddSequenceItem(null);
					    break;
				    // Every id other than the first two is a redirect id, which AddRedirect
				    // converts to a redirect type.
				    default:
					    this.AddRedirect(LId);
					    break;
				}
			}
			this.PopulateAddItemComboBox(true);
		}
		
		/// <summary>
		/// The full list is built only when the box opens, so the offered choices match the
		/// selection at that moment.
		/// </summary>
		public void AddItemComboBoxDropDown(System.Object Sender)
		{
			this.PopulateAddItemComboBox(false);
		}
		
		/// <summary>
		/// Button.Index is the position inside its own category, which matches the index of the
		/// sequence, item or redirect in that category's list. A null button, such as when the
		/// selection is cleared, is ignored.
		/// </summary>
		public void ButtonsSelectedItemChange(System.Object Sender, Borland.Vcl.TButtonItem Button)
		{
			Borland.Vcl.TButtonCategory LButtonCategory;
			if (Button != null)
			{
				System.Int32 LButtonIndex = Button.Index;
				LButtonCategory = Button.Category;
				if (object.Equals(LButtonCategory, this.FSequencesCategory))
				{
					this.ProcessFocusSequence(LButtonIndex);
				}
				else if (object.Equals(LButtonCategory, this.FSequenceItemsCategory))
				{
					this.ProcessFocusSequenceItem(LButtonIndex);
				}
				else if (object.Equals(LButtonCategory, this.FRedirectsCategory))
				{
					this.ProcessFocusRedirect(LButtonIndex);
				}
				else
				{
					// Every button belongs to one of the three categories, so reaching this
					// asserts.
					Borland.Delphi.Units.System._Assert("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.SequenceListFrame.pas", 424);
				}
			}
		}
		
		/// <summary>
		/// The category comes from the showing properties frame rather than from the button
		/// selection. Each index is read before the Unselect call, because Unselect sets the
		/// selected field to null.
		/// </summary>
		public void RemoveButtonClick(System.Object Sender)
		{
			Borland.Vcl.TButtonCategory LFocusedCategory = this.GetFocusedCategory();
			System.Int32 LIndex;
			if (object.Equals(LFocusedCategory, this.FSequencesCategory))
			{
				LIndex = this.FSelectedSequence.Index;
				this.UnselectSequence();
				this.FEditEngine.RemoveSequence(LIndex);
			}
			else if (object.Equals(LFocusedCategory, this.FSequenceItemsCategory))
			{
				LIndex = this.FSelectedSequenceItem.Index;
				this.UnselectSequenceItem();
				// UnselectSequenceItem leaves FSelectedSequence set, so the owning sequence is
				// still available here; likewise FSelectedSequenceItem survives UnselectRedirect
				// below.
				this.FEditEngine.RemoveSequenceItem(this.FSelectedSequence, LIndex);
			}
			else if (object.Equals(LFocusedCategory, this.FRedirectsCategory))
			{
				LIndex = this.FSelectedRedirect.Index;
				this.UnselectRedirect();
				this.FEditEngine.RemoveSequenceRedirect(this.FSelectedSequenceItem, LIndex);
			}
			else
			{
				Borland.Delphi.Units.System._Assert("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.SequenceListFrame.pas", 1166);
			}
			this.RemoveButton.Enabled = false;
		}
		
		/// <summary>
		/// Two kinds of drag are accepted: a field from the fields button group dropped onto a
		/// sequence or item, and a button being reordered within its own category.
		/// </summary>
		public void ButtonsDragOver(System.Object Sender, System.Object Source, System.Int32 X, System.Int32 Y, Borland.Vcl.TDragState State, ref bool Accept)
		{
			Borland.Vcl.TButtonGroup LButtonGroup;
			Torlanor.FieldedText.TFieldedTextSequence LAddToSequence;
			Torlanor.FieldedText.TFieldedTextSequenceItem LModifySequenceItem;
			if (this.IsDraggingFieldOnSequenceItem(Source, X, Y, out LButtonGroup, out LAddToSequence, out LModifySequenceItem))
			{
				Accept = true;
				// Different drag cursors show whether the drop will add a new item to a sequence
				// or change the field of an existing item.
				if (LAddToSequence != null)
				{
					LButtonGroup.DragCursor = ((Borland.Vcl.TCursor)(-16));
				}
				else
				{
					LButtonGroup.DragCursor = ((Borland.Vcl.TCursor)(-12));
				}
			}
			else
			{
				Borland.Vcl.TButtonItem LSourceButton, LTargetButton;
				Borland.Vcl.TButtonCategory LTargetCategory;
				if (this.IsDraggingSameCategoryButton(Source, X, Y, out LSourceButton, out LTargetButton, out LTargetCategory))
				{
					// Shows the insertion marker at the target button while a reorder is possible;
					// any other position removes the markers and refuses the drop.
					this.Buttons.SetInsertionButton(LTargetButton, LTargetCategory);
					Accept = true;
				}
				else
				{
					this.Buttons.RemoveInsertionPoints();
					Accept = false;
				}
			}
		}
		
		/// <summary>
		/// Handles the same two drag kinds as ButtonsDragOver and re-checks them with the drop
		/// position before acting.
		/// </summary>
		public void ButtonsDragDrop(System.Object Sender, System.Object Source, System.Int32 X, System.Int32 Y)
		{
			Torlanor.FieldedText.TFieldedTextField LField;
			Torlanor.FieldedText.TFieldedTextSequence LSequence;
			Torlanor.FieldedText.TFieldedTextSequence LSourceSequence, LTargetSequence;
			Torlanor.FieldedText.TFieldedTextSequenceItem LSequenceItem;
			Torlanor.FieldedText.TFieldedTextSequenceItem LSourceSequenceItem, LTargetSequenceItem;
			Torlanor.FieldedText.TFieldedTextSequenceRedirect LSourceSequenceRedirect, LTargetSequenceRedirect;
			Borland.Vcl.TButtonGroup LButtonGroup;
			Borland.Vcl.TButtonItem LSourceButton, LTargetButton;
			Borland.Vcl.TButtonCategory LTargetCategory;
			System.Int32 LButtonIndex;
			if (this.IsDraggingFieldOnSequenceItem(Source, X, Y, out LButtonGroup, out LSequence, out LSequenceItem))
			{
				// The field being dragged is the one selected in the source button group; with
				// nothing selected there the drop is ignored.
				LButtonIndex = LButtonGroup.ItemIndex;
				if (LButtonIndex >= 0)
				{
					LField = ((Torlanor.FieldedText.TFieldedTextField)(LButtonGroup.Items.get_Items(LButtonIndex).Data));
					if (LSequenceItem != null)
					{
						// Clearing the selection first forces a selected-item change event even
						// when the target button was already selected, so the item's properties
						// frame is shown before the binder writes the field and raises the caption
						// change for the selected button; the refresh below reloads the frame.
						this.Buttons.SelectedItem = null;
						this.Buttons.SelectedItem = this.FSequenceItemsCategory.Items.get_Items(LSequenceItem.Index);
						this.FBinder.SetSequenceItemField(LSequenceItem, LField);
					}
					else if (LSequence != null)
					{
						// Dropping on a sequence button, or on the empty part of the items
						// category, selects that sequence first so AddSequenceItem appends to it;
						// a result of -1 means nothing was added.
						this.SelectSequence(LSequence.Index, false);
						System.Int32 LIndex = this.AddSequenceItem(LField);
						if (LIndex >= 0)
						{
							this.Buttons.SelectedItem = this.FSequenceItemsCategory.Items.get_Items(LIndex);
						}
					}
					this.FEditEngine.RefreshControls(TEditEngine.TPropertyCategory.pcSequence);
				}
			}
			else if (this.IsDraggingSameCategoryButton(Source, X, Y, out LSourceButton, out LTargetButton, out LTargetCategory))
			{
				this.Buttons.RemoveInsertionPoints();
				if (object.Equals(LTargetCategory, this.FSequencesCategory))
				{
					LSourceSequence = ((Torlanor.FieldedText.TFieldedTextSequence)(LSourceButton.Data));
					LTargetSequence = ((Torlanor.FieldedText.TFieldedTextSequence)(LTargetButton.Data));
					this.FEditEngine.MoveSequence(LSourceSequence.Index, LTargetSequence.Index);
					// Sequence captions are names, so the stored caption is just recomputed for
					// the selected sequence.
					this.FSelectedSequenceCaption = this.CalculateSequenceCaption(this.FSelectedSequence);
				}
				else if (object.Equals(LTargetCategory, this.FSequenceItemsCategory))
				{
					LSourceSequenceItem = ((Torlanor.FieldedText.TFieldedTextSequenceItem)(LSourceButton.Data));
					LTargetSequenceItem = ((Torlanor.FieldedText.TFieldedTextSequenceItem)(LTargetButton.Data));
					this.FEditEngine.MoveSequenceItem(this.FSelectedSequence, LSourceSequenceItem.Index, LTargetSequenceItem.Index);
					// Item captions begin with the item's Index, so after the move the moved item
					// becomes the selected one and its caption is recomputed, letting the caption
					// match in RefreshSequenceItems land on it rather than on whatever sits at its
					// old position.
					this.FSelectedSequenceItem = LSourceSequenceItem;
					this.FSelectedSequenceItemCaption = this.CalculateSequenceItemCaption(this.FSelectedSequenceItem);
				}
				else if (object.Equals(LTargetCategory, this.FRedirectsCategory))
				{
					LSourceSequenceRedirect = ((Torlanor.FieldedText.TFieldedTextSequenceRedirect)(LSourceButton.Data));
					LTargetSequenceRedirect = ((Torlanor.FieldedText.TFieldedTextSequenceRedirect)(LTargetButton.Data));
					this.FEditEngine.MoveSequenceRedirect(this.FSelectedSequenceItem, LSourceSequenceRedirect.Index, LTargetSequenceRedirect.Index);
					this.FSelectedRedirect = LSourceSequenceRedirect;
					this.FSelectedRedirectCaption = this.CalculateRedirectCaption(this.FSelectedRedirect);
				}
				else
				{
					Borland.Delphi.Units.System._Assert("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.SequenceListFrame.pas", 323);
				}
				this.FEditEngine.RefreshControls(TEditEngine.TPropertyCategory.pcSequence);
				this.FButtonsDragButton = null;
			}
		}
		
		/// <summary>
		/// Buttons.DragButton is the pressed button; a drag starts only after movement on either
		/// axis reaches the system drag threshold. For example, with a threshold of 5 and a press
		/// at (10,10), moving to (13,15) gives a vertical distance of 5 and starts the drag, while
		/// (13,14) does not.
		/// </summary>
		public void ButtonsMouseMove(System.Object Sender, Borland.Vcl.TShiftState Shift, System.Int32 X, System.Int32 Y)
		{
			if (this.Buttons.DragButton != null)
			{
				System.Int32 LDragThreshold = Borland.Vcl.Units.Controls.Mouse.DragThreshold;
				if (checked(System.Math.Abs(this.FButtonsDragStartPos.X - X)) >= LDragThreshold || checked(System.Math.Abs(this.FButtonsDragStartPos.Y - Y)) >= LDragThreshold)
				{
					this.FButtonsDragButton = this.Buttons.DragButton;
					((Borland.Vcl.TControl)(this.Buttons)).BeginDrag(true, -1);
				}
			}
		}
		
		/// <summary>
		/// Records the press position that ButtonsMouseMove measures against.
		/// </summary>
		public void ButtonsMouseDown(System.Object Sender, Borland.Vcl.TMouseButton Button, Borland.Vcl.TShiftState Shift, System.Int32 X, System.Int32 Y)
		{
			this.FButtonsDragStartPos = Borland.Vcl.Units.Types.Point(X, Y);
		}
		
		/// <summary>
		/// Builds both lookup tables and then checks that every entry sits at the index equal to
		/// its own enum value, throwing otherwise, because every lookup casts an enum value
		/// straight to an index. ItemInfoArray has 10 entries and RedirectTypeInfoArray has 8, one
		/// per redirect type from ftrtExactString to ftrtExactDecimal.
		/// </summary>
		static TSequenceListFrame()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceListFrame).TypeHandle);
			TSequenceListFrame.TItemTypeId IItemId = TSequenceListFrame.TItemTypeId.itSequence;
			Torlanor.FieldedText.TFieldedTextSequenceRedirectType IRedirectType = Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactString;
			TSequenceListFrame.TItemInfoRec[]  LItemInfoArray = new TSequenceListFrame.TItemInfoRec[10] { new TSequenceListFrame.TItemInfoRec(){Id = TSequenceListFrame.TItemTypeId.itSequence, AddCaption = "Sequence"}, new TSequenceListFrame.TItemInfoRec(){Id = TSequenceListFrame.TItemTypeId.itSequenceItem, AddCaption = "Sequence Item"}, new TSequenceListFrame.TItemInfoRec(){Id = TSequenceListFrame.TItemTypeId.itRedirect_ExactString, AddCaption = "Redirect: String"}, new TSequenceListFrame.TItemInfoRec(){Id = TSequenceListFrame.TItemTypeId.itRedirect_CaseInsensitiveString, AddCaption = "Redirect: Case Insensitive String"}, new TSequenceListFrame.TItemInfoRec(){Id = TSequenceListFrame.TItemTypeId.itRedirect_Boolean, AddCaption = "Redirect: Boolean"}, new TSequenceListFrame.TItemInfoRec(){Id = TSequenceListFrame.TItemTypeId.itRedirect_ExactInteger, AddCaption = "Redirect: Integer"}, new TSequenceListFrame.TItemInfoRec(){Id = TSequenceListFrame.TItemTypeId.itRedirect_ExactFloat, AddCaption = "Redirect: Float"}, new TSequenceListFrame.TItemInfoRec(){Id = TSequenceListFrame.TItemTypeId.itRedirect_ExactDateTime, AddCaption = "Redirect: DateTime"}, new TSequenceListFrame.TItemInfoRec(){Id = TSequenceListFrame.TItemTypeId.itRedirect_Date, AddCaption = "Redirect: Date"}, new TSequenceListFrame.TItemInfoRec(){Id = TSequenceListFrame.TItemTypeId.itRedirect_ExactDecimal, AddCaption = "Redirect: Decimal"} };
			TSequenceListFrame.TRedirectTypeInfoRec[]  LRedirectTypeInfoArray = new TSequenceListFrame.TRedirectTypeInfoRec[8] { new TSequenceListFrame.TRedirectTypeInfoRec(){Type = Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactString, Id = TSequenceListFrame.TItemTypeId.itRedirect_ExactString, FrameClass = TSequenceRedirect_ExactStringPropertiesFrame.TMetaClass.Instance}, new TSequenceListFrame.TRedirectTypeInfoRec(){Type = Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtCaseInsensitiveString, Id = TSequenceListFrame.TItemTypeId.itRedirect_CaseInsensitiveString, FrameClass = TSequenceRedirect_CaseInsensitiveStringPropertiesFrame.TMetaClass.Instance}, new TSequenceListFrame.TRedirectTypeInfoRec(){Type = Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtBoolean, Id = TSequenceListFrame.TItemTypeId.itRedirect_Boolean, FrameClass = TSequenceRedirect_BooleanPropertiesFrame.TMetaClass.Instance}, new TSequenceListFrame.TRedirectTypeInfoRec(){Type = Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactInteger, Id = TSequenceListFrame.TItemTypeId.itRedirect_ExactInteger, FrameClass = TSequenceRedirect_IntegerPropertiesFrame.TMetaClass.Instance}, new TSequenceListFrame.TRedirectTypeInfoRec(){Type = Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactFloat, Id = TSequenceListFrame.TItemTypeId.itRedirect_ExactFloat, FrameClass = TSequenceRedirect_FloatPropertiesFrame.TMetaClass.Instance}, new TSequenceListFrame.TRedirectTypeInfoRec(){Type = Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactDateTime, Id = TSequenceListFrame.TItemTypeId.itRedirect_ExactDateTime, FrameClass = TSequenceRedirect_ExactDateTimePropertiesFrame.TMetaClass.Instance}, new TSequenceListFrame.TRedirectTypeInfoRec(){Type = Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtDate, Id = TSequenceListFrame.TItemTypeId.itRedirect_Date, FrameClass = TSequenceRedirect_DatePropertiesFrame.TMetaClass.Instance}, new TSequenceListFrame.TRedirectTypeInfoRec(){Type = Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactDecimal, Id = TSequenceListFrame.TItemTypeId.itRedirect_ExactDecimal, FrameClass = TSequenceRedirect_DecimalPropertiesFrame.TMetaClass.Instance} };
			TSequenceListFrame.ItemInfoArray = LItemInfoArray;
			TSequenceListFrame.RedirectTypeInfoArray = LRedirectTypeInfoArray;
			IItemId = TSequenceListFrame.TItemTypeId.itSequence;
			// Walks every id from itSequence to itRedirect_ExactDecimal by incrementing the
			// underlying byte.
			do
			{
				if (IItemId != TSequenceListFrame.ItemInfoArray[System.Convert.ToInt32(IItemId)].Id)
				{
					throw new System.Exception("ItemInfoArray out of order");
				}
				IItemId = ((TSequenceListFrame.TItemTypeId)(((System.Byte)(IItemId)) + 1));
			}
			while (!(IItemId > TSequenceListFrame.TItemTypeId.itRedirect_ExactDecimal));
			// Same ordering check for the redirect table, bounded by ftrtExactDecimal; a new
			// redirect type needs a table entry in its enum position or the lookup by type picks
			// the wrong frame class.
			IRedirectType = Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactString;
			do
			{
				if (IRedirectType != TSequenceListFrame.RedirectTypeInfoArray[((System.Int32)(IRedirectType))].Type)
				{
					throw new System.Exception("RedirectTypeInfoArray out of order");
				}
				IRedirectType = ((Torlanor.FieldedText.TFieldedTextSequenceRedirectType)(((System.Int32)(IRedirectType)) + 1));
			}
			while (!(IRedirectType > Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactDecimal));
		}
		
		/// <summary>
		/// Any engine request to refresh the sequence controls results in a full rebuild starting
		/// at the sequences category.
		/// </summary>
		internal void HandleRefreshSequencesControlsEvent()
		{
			this.Refresh();
		}
		
		/// <summary>
		/// A newly opened text drops the whole selection and empties the items and redirects
		/// categories; the sequences category is rebuilt only on a later refresh.
		/// </summary>
		internal void HandleNewOpenTextEvent()
		{
			this.UnselectSequence();
		}
		
		/// <summary>
		/// Called when the caption of the selected sequence, item or redirect may have changed;
		/// only the category shown in the properties frame is updated (for an item also the
		/// redirects header), and Buttons.SelectedItem is assumed to be that entry's button.
		/// </summary>
		internal void HandleSsirCaptionChangeEvent()
		{
			Borland.Vcl.TButtonCategory LFocusedCategory = this.GetFocusedCategory();
			if (object.Equals(LFocusedCategory, this.FSequencesCategory))
			{
				this.FSelectedSequenceCaption = this.CalculateSequenceCaption(this.FSelectedSequence);
				this.Buttons.SelectedItem.Caption = this.FSelectedSequenceCaption;
			}
			else if (object.Equals(LFocusedCategory, this.FSequenceItemsCategory))
			{
				this.FSelectedSequenceItemCaption = this.CalculateSequenceItemCaption(this.FSelectedSequenceItem);
				this.Buttons.SelectedItem.Caption = this.FSelectedSequenceItemCaption;
				// The redirects header names the item that owns the listed redirects, so it
				// follows the item's caption.
				this.FRedirectsCategory.Caption = "Redirects [" + this.FSelectedSequenceItemCaption + "]";
			}
			else if (object.Equals(LFocusedCategory, this.FRedirectsCategory))
			{
				this.FSelectedRedirectCaption = this.CalculateRedirectCaption(this.FSelectedRedirect);
				this.Buttons.SelectedItem.Caption = this.FSelectedRedirectCaption;
			}
			else
			{
				Borland.Delphi.Units.System._Assert("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.SequenceListFrame.pas", 660);
			}
		}
		
		/// <summary>
		/// A field's name or data type appears in the caption of every item that uses it, but only
		/// the selected item's caption and the redirects header are recomputed here. The button
		/// caption and properties frame are updated only when the item frame is showing, because
		/// only then is Buttons.SelectedItem that item's button.
		/// </summary>
		internal void HandleFieldCaptionChangeEvent()
		{
			Borland.Vcl.TButtonCategory LFocusedCategory = this.GetFocusedCategory();
			if (!(this.FSelectedSequenceItem == null))
			{
				this.FSelectedSequenceItemCaption = this.CalculateSequenceItemCaption(this.FSelectedSequenceItem);
				this.FRedirectsCategory.Caption = "Redirects [" + this.FSelectedSequenceItemCaption + "]";
				if (object.Equals(LFocusedCategory, this.FSequenceItemsCategory))
				{
					this.FPropertiesFrame.Refresh();
					this.Buttons.SelectedItem.Caption = this.FSelectedSequenceItemCaption;
				}
			}
		}
		
		/// <summary>
		/// Subscribed only while an item properties frame exists, so the cast holds; the value is
		/// kept so the next item frame starts with the same sort setting.
		/// </summary>
		internal void HandleFieldSelectorSortedChangeEvent()
		{
			this.FSequenceItemFieldSelectorSorted = ((TSequenceItemPropertiesFrame)(this.FPropertiesFrame)).FieldSelectorSorted;
		}
		
		/// <summary>
		/// With addOnly true only the "&lt;Add&gt;" prompt is added, which restores the combo box
		/// after a choice. Otherwise the entries depend on the selection: "Sequence" is always
		/// offered, "Sequence Item" only with a selected sequence and at least one field, since
		/// AddSequenceItem needs a field, and the redirect entries only with a selected item.
		/// </summary>
		internal void PopulateAddItemComboBox(System.Boolean addOnly)
		{
			((Borland.Vcl.TCollection)(this.AddItemComboBox.ItemsEx)).Clear();
			// The prompt's Data is null, which AddItemComboBoxChange treats as no action.
			this.AddItemComboBox.ItemsEx.AddItem("<Add>", -1, -1, -1, 0, null);
			((Borland.Vcl.TCustomListControl)(this.AddItemComboBox)).ItemIndex = 0;
			if (!addOnly)
			{
				this.AddItemComboBox.ItemsEx.AddItem(TSequenceListFrame.ItemInfoArray[System.Convert.ToInt32(TSequenceListFrame.TItemTypeId.itSequence)].AddCaption, -1, -1, -1, 0, TSequenceListFrame.ItemInfoArray[System.Convert.ToInt32(TSequenceListFrame.TItemTypeId.itSequence)].Id);
				if (!(this.FSelectedSequence == null) && this.FEditEngine.FieldCount > 0)
				{
					this.AddItemComboBox.ItemsEx.AddItem(TSequenceListFrame.ItemInfoArray[System.Convert.ToInt32(TSequenceListFrame.TItemTypeId.itSequenceItem)].AddCaption, -1, -1, -1, 0, TSequenceListFrame.ItemInfoArray[System.Convert.ToInt32(TSequenceListFrame.TItemTypeId.itSequenceItem)].Id);
				}
				if (!(this.FSelectedSequenceItem == null))
				{
					// Walks every id but adds only those from itRedirect_ExactString upward, in
					// enum order.
					TSequenceListFrame.TItemTypeId LId = TSequenceListFrame.TItemTypeId.itSequence;
					do
					{
						if (LId >= TSequenceListFrame.TItemTypeId.itRedirect_ExactString)
						{
							this.AddItemComboBox.ItemsEx.AddItem(TSequenceListFrame.ItemInfoArray[System.Convert.ToInt32(LId)].AddCaption, -1, -1, -1, 0, TSequenceListFrame.ItemInfoArray[System.Convert.ToInt32(LId)].Id);
						}
						LId = ((TSequenceListFrame.TItemTypeId)(((System.Byte)(LId)) + 1));
					}
					while (!(LId > TSequenceListFrame.TItemTypeId.itRedirect_ExactDecimal));
				}
			}
		}
		
		/// <summary>
		/// The focused category is derived from the type of the showing properties frame, not from
		/// the button selection; with no frame the result is null, and any frame that is neither a
		/// sequence nor an item frame counts as the redirects category.
		/// </summary>
		internal Borland.Vcl.TButtonCategory GetFocusedCategory()
		{
			Borland.Vcl.TButtonCategory result;
			if (this.FPropertiesFrame == null)
			{
				result = null;
			}
			else if (this.FPropertiesFrame is TSequencePropertiesFrame)
			{
				result = this.FSequencesCategory;
			}
			else if (this.FPropertiesFrame is TSequenceItemPropertiesFrame)
			{
				result = this.FSequenceItemsCategory;
			}
			else
			{
				result = this.FRedirectsCategory;
			}
			return result;
		}
		
		/// <summary>
		/// Maps an add-menu id back to its redirect type by a linear search of
		/// RedirectTypeInfoArray. Only redirect ids are valid; passing itSequence or itSequenceItem
		/// finds nothing, trips the assertion and returns ftrtExactString.
		/// </summary>
		internal Torlanor.FieldedText.TFieldedTextSequenceRedirectType GetRedirectType(TSequenceListFrame.TItemTypeId id)
		{
			Torlanor.FieldedText.TFieldedTextSequenceRedirectType result;
			System.Boolean LFound;
			Torlanor.FieldedText.TFieldedTextSequenceRedirectType LType = Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactString;
			LFound = false;
			Torlanor.FieldedText.TFieldedTextSequenceRedirectType LCount = Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactString;
			do
			{
				if (id == TSequenceListFrame.RedirectTypeInfoArray[((System.Int32)(LCount))].Id)
				{
					LFound = true;
					LType = LCount;
					break;
				}
				LCount = ((Torlanor.FieldedText.TFieldedTextSequenceRedirectType)(((System.Int32)(LCount)) + 1));
			}
			while (!(LCount > Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactDecimal));
			if (!LFound)
			{
				Borland.Delphi.Units.System._Assert("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.SequenceListFrame.pas", 596);
			}
			result = LType;
			return result;
		}
		
		/// <summary>
		/// The button is appended first, so its Index, equal to the old button count, is the
		/// position at which the engine inserts the new sequence. Selecting the button afterwards
		/// lets the selected-item change event show the sequence's properties.
		/// </summary>
		internal void AddSequence()
		{
			Borland.Vcl.TButtonItem LButtonItem = this.FSequencesCategory.Items.Add();
			Torlanor.FieldedText.TFieldedTextSequence LSequence = this.FEditEngine.InsertSequence(LButtonItem.Index);
			LButtonItem.Caption = this.CalculateSequenceCaption(LSequence);
			LButtonItem.Data = LSequence;
			this.SelectSequence(LButtonItem.Index, false);
			this.Buttons.SelectedItem = LButtonItem;
		}
		
		/// <summary>
		/// Returns the index of the new item's button, or -1 when no sequence is selected or the
		/// document has no fields. A null field defaults to the first field. For example, with
		/// three items listed the new button gets index 3 and the item is inserted at 3.
		/// </summary>
		internal System.Int32 AddSequenceItem(Torlanor.FieldedText.TFieldedTextField field)
		{
			System.Int32 result;
			Borland.Vcl.TButtonItem LButtonItem;
			System.Int32 LIndex;
			if (this.FSelectedSequence == null || this.FEditEngine.FieldCount == 0)
			{
				result = -1;
			}
			else
			{
				if (field == null)
				{
					field = this.FEditEngine.get_Fields(0);
				}
				LButtonItem = this.FSequenceItemsCategory.Items.Add();
				LIndex = LButtonItem.Index;
				Torlanor.FieldedText.TFieldedTextSequenceItem LSequenceItem = this.FEditEngine.InsertSequenceItem(this.FSelectedSequence, LIndex, field);
				LButtonItem.Caption = this.CalculateSequenceItemCaption(LSequenceItem);
				LButtonItem.Data = LSequenceItem;
				this.SelectSequenceItem(LIndex, false);
				this.Buttons.SelectedItem = LButtonItem;
				result = LIndex;
			}
			return result;
		}
		
		/// <summary>
		/// Does nothing unless an item is selected. The new redirect is appended after the existing
		/// ones and initially points at the first sequence of the document, which exists because an
		/// item is selected within a sequence.
		/// </summary>
		internal void AddRedirect(TSequenceListFrame.TItemTypeId Id)
		{
			if (!(this.FSelectedSequenceItem == null))
			{
				Borland.Vcl.TButtonItem LButtonItem = this.FRedirectsCategory.Items.Add();
				Torlanor.FieldedText.TFieldedTextSequenceRedirect LRedirect;
				System.Int32 LIndex = LButtonItem.Index;
				Torlanor.FieldedText.TFieldedTextSequenceRedirectType LRedirectType = this.GetRedirectType(Id);
				LRedirect = this.FEditEngine.InsertRedirect(this.FSelectedSequenceItem, LIndex, LRedirectType);
				LRedirect.Sequence = this.FEditEngine.get_Sequences(0);
				LButtonItem.Caption = this.CalculateRedirectCaption(LRedirect);
				LButtonItem.Data = LRedirect;
				this.SelectRedirect(LIndex);
				this.Buttons.SelectedItem = LButtonItem;
			}
		}
		
		/// <summary>
		/// Reuses an existing sequence properties frame; any other frame is freed and replaced. The
		/// frame is then bound to the selected sequence and reloaded, and Remove is enabled.
		/// </summary>
		internal void ProcessFocusSequence(System.Int32 idx)
		{
			this.SelectSequence(idx, false);
			this.Buttons.SelectedItem = this.FSequencesCategory.Items.get_Items(idx);
			TSequencePropertiesFrame LSequenceFrame;
			if (this.FPropertiesFrame != null && this.FPropertiesFrame is TSequencePropertiesFrame)
			{
				LSequenceFrame = ((TSequencePropertiesFrame)(this.FPropertiesFrame));
			}
			else
			{
				if (this.FPropertiesFrame != null)
				{
					this.RemovePropertiesFrame();
				}
				LSequenceFrame = new TSequencePropertiesFrame(this);
				this.SetPropertiesFrame(LSequenceFrame);
			}
			LSequenceFrame.Sequence = this.FSelectedSequence;
			LSequenceFrame.Refresh();
			this.RemoveButton.Enabled = true;
		}
		
		/// <summary>
		/// Choosing a different sequence drops the item and redirect selection and rebuilds the
		/// items list; with the same sequence the list is rebuilt only when forceRefreshItems is
		/// set. The items header repeats the caption, for example "Items [Main]" for a sequence
		/// named Main.
		/// </summary>
		internal void SelectSequence(System.Int32 idx, System.Boolean forceRefreshItems)
		{
			Torlanor.FieldedText.TFieldedTextSequence LValue = ((Torlanor.FieldedText.TFieldedTextSequence)(this.FSequencesCategory.Items.get_Items(idx).Data));
			if (!object.Equals(LValue, this.FSelectedSequence))
			{
				this.FSelectedSequence = LValue;
				this.UnselectSequenceItem();
				this.RefreshSequenceItems();
			}
			else if (forceRefreshItems)
			{
				this.RefreshSequenceItems();
			}
			this.FSelectedSequenceCaption = this.CalculateSequenceCaption(this.FSelectedSequence);
			this.FSequenceItemsCategory.Caption = "Items [" + this.FSelectedSequenceCaption + "]";
		}
		
		/// <summary>
		/// Clears from the bottom up: UnselectSequenceItem also empties the redirects category,
		/// then the frame and button selection go and the items category is emptied.
		/// </summary>
		internal void UnselectSequence()
		{
			this.UnselectSequenceItem();
			this.RemovePropertiesFrame();
			this.Buttons.SelectedItem = null;
			this.Buttons.FocusedItem = null;
			this.ClearSequenceItemsCategory();
			this.FSelectedSequence = null;
			this.FSelectedSequenceCaption = "";
		}
		
		/// <summary>
		/// A newly created item frame gets the remembered sort setting and is subscribed to its
		/// sort-change event; RemovePropertiesFrame unsubscribes before freeing it.
		/// </summary>
		internal void ProcessFocusSequenceItem(System.Int32 idx)
		{
			this.SelectSequenceItem(idx, false);
			this.Buttons.SelectedItem = this.FSequenceItemsCategory.Items.get_Items(idx);
			TSequenceItemPropertiesFrame LSequenceItemFrame;
			if (this.FPropertiesFrame != null && this.FPropertiesFrame is TSequenceItemPropertiesFrame)
			{
				LSequenceItemFrame = ((TSequenceItemPropertiesFrame)(this.FPropertiesFrame));
			}
			else
			{
				if (this.FPropertiesFrame != null)
				{
					this.RemovePropertiesFrame();
				}
				LSequenceItemFrame = new TSequenceItemPropertiesFrame(this);
				LSequenceItemFrame.FieldSelectorSorted = this.FSequenceItemFieldSelectorSorted;
				LSequenceItemFrame.set_FieldSelectorSortedChangeEvent(this.HandleFieldSelectorSortedChangeEvent);
				this.SetPropertiesFrame(LSequenceItemFrame);
			}
			LSequenceItemFrame.SequenceItem = this.FSelectedSequenceItem;
			LSequenceItemFrame.Refresh();
			this.RemoveButton.Enabled = true;
		}
		
		/// <summary>
		/// Same cascade as SelectSequence one level down: a different item drops the redirect
		/// selection and rebuilds the redirects list, and the redirects header shows the item's
		/// caption.
		/// </summary>
		internal void SelectSequenceItem(System.Int32 idx, System.Boolean forceRefreshRedirects)
		{
			Torlanor.FieldedText.TFieldedTextSequenceItem LValue = ((Torlanor.FieldedText.TFieldedTextSequenceItem)(this.FSequenceItemsCategory.Items.get_Items(idx).Data));
			if (!object.Equals(LValue, this.FSelectedSequenceItem))
			{
				this.FSelectedSequenceItem = LValue;
				this.UnselectRedirect();
				this.RefreshRedirects();
			}
			else if (forceRefreshRedirects)
			{
				this.RefreshRedirects();
			}
			this.FSelectedSequenceItemCaption = this.CalculateSequenceItemCaption(this.FSelectedSequenceItem);
			this.FRedirectsCategory.Caption = "Redirects [" + this.FSelectedSequenceItemCaption + "]";
		}
		
		/// <summary>
		/// The button selection is cleared only when it lies in the items category, and the frame
		/// is removed only when it is an item frame. So selecting another sequence while its frame
		/// shows leaves that frame in place, while the redirects category is always emptied.
		/// </summary>
		internal void UnselectSequenceItem()
		{
			this.UnselectRedirect();
			Borland.Vcl.TButtonItem LSelectedButtonItem = ((Borland.Vcl.TButtonItem)(this.Buttons.SelectedItem));
			if (LSelectedButtonItem != null && object.Equals(LSelectedButtonItem.Category, this.FSequenceItemsCategory))
			{
				this.Buttons.SelectedItem = null;
			}
			if (object.Equals(this.GetFocusedCategory(), this.FSequenceItemsCategory))
			{
				this.RemovePropertiesFrame();
				this.Buttons.FocusedItem = null;
			}
			this.ClearRedirectsCategory();
			this.FSelectedSequenceItem = null;
			this.FSelectedSequenceItemCaption = "";
		}
		
		/// <summary>
		/// Each redirect type has its own frame class, so an existing redirect frame is reused only
		/// if its redirect has the same type as the selected one; otherwise the frame is created
		/// from the class stored in RedirectTypeInfoArray at the index of the redirect's type.
		/// </summary>
		internal void ProcessFocusRedirect(System.Int32 idx)
		{
			this.SelectRedirect(idx);
			this.Buttons.SelectedItem = this.FRedirectsCategory.Items.get_Items(idx);
			TSequenceRedirect_BasePropertiesFrame LRedirectFrame = null;
			System.Boolean LRecreate;
			Torlanor.FieldedText.TFieldedTextSequenceRedirect LSelectedButtonRedirect = ((Torlanor.FieldedText.TFieldedTextSequenceRedirect)(this.FRedirectsCategory.Items.get_Items(idx).Data));
			if (this.FPropertiesFrame == null || !(this.FPropertiesFrame is TSequenceRedirect_BasePropertiesFrame))
			{
				LRecreate = true;
			}
			else
			{
				LRedirectFrame = ((TSequenceRedirect_BasePropertiesFrame)(this.FPropertiesFrame));
				LRecreate = LRedirectFrame.Redirect.Type != LSelectedButtonRedirect.Type;
			}
			if (LRecreate)
			{
				if (this.FPropertiesFrame != null)
				{
					this.RemovePropertiesFrame();
				}
				LRedirectFrame = TSequenceListFrame.RedirectTypeInfoArray[((System.Int32)(LSelectedButtonRedirect.Type))].FrameClass.Create(this) as TSequenceRedirect_BasePropertiesFrame;
				this.SetPropertiesFrame(LRedirectFrame);
			}
			LRedirectFrame.Redirect = this.FSelectedRedirect;
			LRedirectFrame.Refresh();
			this.RemoveButton.Enabled = true;
		}
		
		/// <summary>
		/// Redirects have no children, so unlike the other Select methods nothing further is
		/// cleared or rebuilt.
		/// </summary>
		internal void SelectRedirect(System.Int32 idx)
		{
			this.FSelectedRedirect = ((Torlanor.FieldedText.TFieldedTextSequenceRedirect)(this.FRedirectsCategory.Items.get_Items(idx).Data));
			this.FSelectedRedirectCaption = this.CalculateRedirectCaption(this.FSelectedRedirect);
		}
		
		/// <summary>
		/// Like UnselectSequenceItem, touches the button selection and the frame only when they
		/// belong to the redirects category.
		/// </summary>
		internal void UnselectRedirect()
		{
			Borland.Vcl.TButtonItem LSelectedButtonItem = ((Borland.Vcl.TButtonItem)(this.Buttons.SelectedItem));
			if (LSelectedButtonItem != null && object.Equals(LSelectedButtonItem.Category, this.FRedirectsCategory))
			{
				this.Buttons.SelectedItem = null;
			}
			if (object.Equals(this.GetFocusedCategory(), this.FRedirectsCategory))
			{
				this.RemovePropertiesFrame();
				this.Buttons.FocusedItem = null;
			}
			this.FSelectedRedirect = null;
			this.FSelectedRedirectCaption = "";
		}
		
		/// <summary>
		/// Places the frame to fill PropertiesPanel and hands it the engine and binder. It does not
		/// free a previous frame, so callers call RemovePropertiesFrame first.
		/// </summary>
		internal void SetPropertiesFrame(TSequenceBasePropertiesFrame frame)
		{
			this.FPropertiesFrame = frame;
			this.FPropertiesFrame.Parent = this.PropertiesPanel;
			this.FPropertiesFrame.Align = Borland.Vcl.TAlign.alClient;
			this.FPropertiesFrame.Prepare(this.FEditEngine, this.FBinder);
		}
		
		/// <summary>
		/// Detaches the sort-change handler, unprepares and frees the frame. Remove is disabled
		/// even when no frame existed, since there is then nothing focused to remove.
		/// </summary>
		internal void RemovePropertiesFrame()
		{
			if (this.FPropertiesFrame != null)
			{
				if (this.FPropertiesFrame is TSequenceItemPropertiesFrame)
				{
					((TSequenceItemPropertiesFrame)(this.FPropertiesFrame)).set_FieldSelectorSortedChangeEvent(null);
				}
				this.FPropertiesFrame.Unprepare();
				((Borland.Vcl.TControl)(this.FPropertiesFrame)).Free();
				this.FPropertiesFrame = null;
			}
			this.RemoveButton.Enabled = false;
		}
		
		/// <summary>
		/// Resets the header to plain "Items", dropping the bracketed sequence name.
		/// </summary>
		internal void ClearSequenceItemsCategory()
		{
			this.FSequenceItemsCategory.Caption = "Items";
			((Borland.Vcl.TCollection)(this.FSequenceItemsCategory.Items)).Clear();
		}
		
		internal void ClearRedirectsCategory()
		{
			this.FRedirectsCategory.Caption = "Redirects";
			((Borland.Vcl.TCollection)(this.FRedirectsCategory.Items)).Clear();
		}
		
		/// <summary>
		/// Rebuilds the sequence buttons in place: existing buttons are reused by position, extra
		/// sequences get new buttons and surplus buttons are deleted from the end.
		/// FSelectedSequence is cleared first so the loop can set it to the first sequence whose
		/// caption equals the stored one; two sequences with the same name resolve to the earlier
		/// one.
		/// </summary>
		internal void RefreshSequences()
		{
			System.Int32 LCount;
			System.Boolean LSelectedSequenceExists = this.FSelectedSequence != null;
			System.Boolean LSelectedCategoryIsSequences = object.Equals(this.GetFocusedCategory(), this.FSequencesCategory);
			this.FSelectedSequence = null;
			System.Int32 LNewCount = this.FEditEngine.SequenceCount;
			System.Int32 LButtonCount = this.FSequencesCategory.Items.Count;
			System.Int32 LSelectedIndex = -1;
			// With zero sequences the last index is -1 and the loop is skipped.
			System.Int32 LLastIndex = checked(LNewCount - 1);
			LCount = 0;
			if (LCount <= LLastIndex)
			{
				do
				{
					Torlanor.FieldedText.TFieldedTextSequence LSequence = this.FEditEngine.get_Sequences(LCount);
					System.String LCaption = this.CalculateSequenceCaption(LSequence);
					Borland.Vcl.TButtonItem LButtonItem;
					if (LCount >= LButtonCount)
					{
						LButtonItem = this.FSequencesCategory.Items.Add();
					}
					else
					{
						LButtonItem = this.FSequencesCategory.Items.get_Items(LCount);
					}
					LButtonItem.Caption = LCaption;
					LButtonItem.Data = LSequence;
					if (System.String.CompareOrdinal(this.FSelectedSequenceCaption, LCaption) == 0 && this.FSelectedSequence == null)
					{
						LSelectedIndex = LCount;
						this.FSelectedSequence = LSequence;
					}
					++LCount;
				}
				while (!(LCount > LLastIndex));
			}
			// Deletes surplus buttons from the end so the indices still to delete stay valid. For
			// example, with 5 buttons and 3 sequences it deletes index 4 and then 3.
			LCount = checked(LButtonCount - 1);
			if (LNewCount <= LCount)
			{
				do
				{
					((Borland.Vcl.TCollection)(this.FSequencesCategory.Items)).Delete(LCount);
					--LCount;
				}
				while (!(LCount < LNewCount));
			}
			// Nothing was selected before, or the selected caption no longer exists, so the whole
			// selection is cleared.
			if (!LSelectedSequenceExists)
			{
				this.UnselectSequence();
			}
			else if (LSelectedIndex < 0)
			{
				this.UnselectSequence();
			}
			else
			{
				// The loop already set FSelectedSequence to the match, so SelectSequence sees the
				// same sequence and rebuilds its items only because forceRefreshItems is true. The
				// properties frame is reloaded only if the sequence frame was showing.
				this.SelectSequence(LSelectedIndex, true);
				if (LSelectedCategoryIsSequences)
				{
					this.ProcessFocusSequence(LSelectedIndex);
				}
			}
		}
		
		/// <summary>
		/// Same rebuild for the items of the selected sequence, which must not be null. Item
		/// captions begin with the index, so the reselection matches on position and field together
		/// rather than on the item itself.
		/// </summary>
		internal void RefreshSequenceItems()
		{
			System.Int32 LCount;
			System.Boolean LSelectedSequenceItemExists = this.FSelectedSequenceItem != null;
			System.Boolean LSelectedCategoryIsSequenceItems = object.Equals(this.GetFocusedCategory(), this.FSequenceItemsCategory);
			this.FSelectedSequenceItem = null;
			System.Int32 LNewCount = (((System.Collections.CollectionBase)(this.FSelectedSequence)).Count);
			System.Int32 LButtonCount = this.FSequenceItemsCategory.Items.Count;
			System.Int32 LSelectedIndex = -1;
			System.Int32 LLastIndex = checked(LNewCount - 1);
			LCount = 0;
			if (LCount <= LLastIndex)
			{
				do
				{
					Torlanor.FieldedText.TFieldedTextSequenceItem LSequenceItem = this.FSelectedSequence[LCount];
					System.String LCaption = this.CalculateSequenceItemCaption(LSequenceItem);
					Borland.Vcl.TButtonItem LButtonItem;
					if (LCount >= LButtonCount)
					{
						LButtonItem = this.FSequenceItemsCategory.Items.Add();
					}
					else
					{
						LButtonItem = this.FSequenceItemsCategory.Items.get_Items(LCount);
					}
					LButtonItem.Caption = LCaption;
					LButtonItem.Data = LSequenceItem;
					if (System.String.CompareOrdinal(this.FSelectedSequenceItemCaption, LCaption) == 0 && this.FSelectedSequenceItem == null)
					{
						LSelectedIndex = LCount;
						this.FSelectedSequenceItem = LSequenceItem;
					}
					++LCount;
				}
				while (!(LCount > LLastIndex));
			}
			LCount = checked(LButtonCount - 1);
			if (LNewCount <= LCount)
			{
				do
				{
					((Borland.Vcl.TCollection)(this.FSequenceItemsCategory.Items)).Delete(LCount);
					--LCount;
				}
				while (!(LCount < LNewCount));
			}
			if (!LSelectedSequenceItemExists)
			{
				this.UnselectSequenceItem();
			}
			else if (LSelectedIndex < 0)
			{
				this.UnselectSequenceItem();
			}
			else
			{
				this.SelectSequenceItem(LSelectedIndex, true);
				if (LSelectedCategoryIsSequenceItems)
				{
					this.ProcessFocusSequenceItem(LSelectedIndex);
				}
			}
		}
		
		/// <summary>
		/// Same rebuild for the redirects of the selected item, which must not be null. As in
		/// RefreshSequences, the first redirect with a matching caption is the one reselected.
		/// </summary>
		internal void RefreshRedirects()
		{
			System.Int32 LCount;
			System.Boolean LSelectedRedirectExists = this.FSelectedRedirect != null;
			System.Boolean LSelectedCategoryIsRedirects = object.Equals(this.GetFocusedCategory(), this.FRedirectsCategory);
			this.FSelectedRedirect = null;
			// Requires a selected item; its redirect count drives the loop.
			System.Int32 LNewCount = this.FSelectedSequenceItem.RedirectCount;
			System.Int32 LButtonCount = this.FRedirectsCategory.Items.Count;
			System.Int32 LSelectedIndex = -1;
			System.Int32 LLastIndex = checked(LNewCount - 1);
			LCount = 0;
			if (LCount <= LLastIndex)
			{
				do
				{
					Torlanor.FieldedText.TFieldedTextSequenceRedirect LRedirect = this.FSelectedSequenceItem[LCount];
					System.String LCaption = this.CalculateRedirectCaption(LRedirect);
					Borland.Vcl.TButtonItem LButtonItem;
					if (LCount >= LButtonCount)
					{
						LButtonItem = this.FRedirectsCategory.Items.Add();
					}
					else
					{
						LButtonItem = this.FRedirectsCategory.Items.get_Items(LCount);
					}
					LButtonItem.Caption = LCaption;
					LButtonItem.Data = LRedirect;
					if (System.String.CompareOrdinal(this.FSelectedRedirectCaption, LCaption) == 0 && this.FSelectedRedirect == null)
					{
						LSelectedIndex = LCount;
						this.FSelectedRedirect = LRedirect;
					}
					++LCount;
				}
				while (!(LCount > LLastIndex));
			}
			LCount = checked(LButtonCount - 1);
			if (LNewCount <= LCount)
			{
				do
				{
					((Borland.Vcl.TCollection)(this.FRedirectsCategory.Items)).Delete(LCount);
					--LCount;
				}
				while (!(LCount < LNewCount));
			}
			if (!LSelectedRedirectExists)
			{
				this.UnselectRedirect();
			}
			else if (LSelectedIndex < 0)
			{
				this.UnselectRedirect();
			}
			else
			{
				this.SelectRedirect(LSelectedIndex);
				if (LSelectedCategoryIsRedirects)
				{
					this.ProcessFocusRedirect(LSelectedIndex);
				}
			}
		}
		
		/// <summary>
		/// A sequence's caption is just its name.
		/// </summary>
		internal System.String CalculateSequenceCaption(Torlanor.FieldedText.TFieldedTextSequence sequence)
		{
			System.String result = sequence.Name;
			return result;
		}
		
		/// <summary>
		/// Builds "index" alone when the item has no field, otherwise "index.abbreviation: field
		/// name", with the abbreviation taken from the engine for the field's data type.
		/// </summary>
		internal System.String CalculateSequenceItemCaption(Torlanor.FieldedText.TFieldedTextSequenceItem item)
		{
			System.String LResult;
			Torlanor.FieldedText.TFieldedTextField LField;
			LResult = item.Index.ToString();
			LField = item.Field;
			if (LField != null)
			{
				LResult = LResult + "." + this.FEditEngine.get_DataTypeAbbr(LField.DataType) + ": " + LField.Name;
			}
			return LResult;
		}
		
		/// <summary>
		/// Builds "index.tag: value", where the tag names the redirect type and the value is
		/// formatted by its type's ToString. For example, a boolean redirect at index 0 whose value
		/// is true gives "0.Boo: True". An unknown type asserts and yields "index.: ".
		/// </summary>
		internal System.String CalculateRedirectCaption(Torlanor.FieldedText.TFieldedTextSequenceRedirect redirect)
		{
			string LResult;
			string LValueStr;
			switch (redirect.Type)
			{
				case Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactString:
					LResult = "ExStr";
					LValueStr = ((Torlanor.FieldedText.TFieldedTextSequenceRedirect_String)(((Torlanor.FieldedText.TFieldedTextSequenceRedirect_ExactString)(redirect)))).Value;
					break;
				case Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtCaseInsensitiveString:
					LResult = "CiStr";
					LValueStr = ((Torlanor.FieldedText.TFieldedTextSequenceRedirect_String)(((Torlanor.FieldedText.TFieldedTextSequenceRedirect_CaseInsensitiveString)(redirect)))).Value;
					break;
				case Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtBoolean:
					LResult = "Boo";
					System.Boolean LValue = ((Torlanor.FieldedText.TFieldedTextSequenceRedirect_Boolean)(redirect)).Value;
					LValueStr = LValue.ToString();
					break;
				case Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactInteger:
					LResult = "ExInt";
					System.Int64 LValue2 = ((Torlanor.FieldedText.TFieldedTextSequenceRedirect_ExactInteger)(redirect)).Value;
					LValueStr = LValue2.ToString();
					break;
				case Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactFloat:
					LResult = "ExFlt";
					System.Double LValue3 = ((Torlanor.FieldedText.TFieldedTextSequenceRedirect_ExactFloat)(redirect)).Value;
					LValueStr = LValue3.ToString();
					break;
				case Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactDateTime:
					LResult = "ExDtm";
					System.DateTime LValue4 = ((Torlanor.FieldedText.TFieldedTextSequenceRedirect_DateTime)(((Torlanor.FieldedText.TFieldedTextSequenceRedirect_ExactDateTime)(redirect)))).Value;
					LValueStr = LValue4.ToString();
					break;
				case Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtDate:
					LResult = "Date";
					System.DateTime LValue5 = ((Torlanor.FieldedText.TFieldedTextSequenceRedirect_DateTime)(((Torlanor.FieldedText.TFieldedTextSequenceRedirect_Date)(redirect)))).Value;
					LValueStr = LValue5.ToString();
					break;
				case Torlanor.FieldedText.TFieldedTextSequenceRedirectType.ftrtExactDecimal:
					LResult = "ExDec";
					decimal LValue6 = ((Torlanor.FieldedText.TFieldedTextSequenceRedirect_ExactDecimal)(redirect)).Value;
					LValueStr = LValue6.ToString();
					break;
				default:
					LResult = "";
					LValueStr = "";
					Borland.Delphi.Units.System._Assert("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.SequenceListFrame.pas", 480);
					break;
			}
			return redirect.Index.ToString() + "." + LResult + ": " + LValueStr;
		}
		
		/// <summary>
		/// Reports whether Source is the button group named "FieldsButtonGroup" and the pointer is
		/// over a valid target. Over a sequence button the result is addToSequence. In the items
		/// category, a button gives modifySequenceItem and an empty area adds to the selected
		/// sequence, failing when none is selected. Anywhere else the result is false. The out
		/// values are reset first so callers can test them for null.
		/// </summary>
		internal System.Boolean IsDraggingFieldOnSequenceItem(System.Object Source, System.Int32 X, System.Int32 Y, out Borland.Vcl.TButtonGroup buttonGroup, out Torlanor.FieldedText.TFieldedTextSequence addToSequence, out Torlanor.FieldedText.TFieldedTextSequenceItem modifySequenceItem)
		{
			System.Boolean result = false;
			buttonGroup = null;
			addToSequence = null;
			modifySequenceItem = null;
			if (Source is Borland.Vcl.TButtonGroup)
			{
				buttonGroup = ((Borland.Vcl.TButtonGroup)(Source));
				if (System.String.CompareOrdinal(buttonGroup.Name, "FieldsButtonGroup") == 0)
				{
					Borland.Vcl.TButtonCategory LCategory = this.Buttons.GetCategoryAt(X, Y);
					if (LCategory != null)
					{
						Borland.Vcl.TButtonItem LButtonItem = this.Buttons.GetButtonAt(X, Y, LCategory);
						if (object.Equals(LCategory, this.FSequencesCategory))
						{
							if (LButtonItem != null)
							{
								addToSequence = ((Torlanor.FieldedText.TFieldedTextSequence)(LButtonItem.Data));
								result = true;
							}
						}
						else if (object.Equals(LCategory, this.FSequenceItemsCategory))
						{
							LButtonItem = this.Buttons.GetButtonAt(X, Y, LCategory);
							if (LButtonItem == null)
							{
								addToSequence = this.FSelectedSequence;
								result = addToSequence != null;
							}
							else
							{
								modifySequenceItem = ((Torlanor.FieldedText.TFieldedTextSequenceItem)(LButtonItem.Data));
								result = true;
							}
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// True only while this control's own recorded drag button is over a different button of
		/// the same category, which is then returned as the target; the insertion marker and move
		/// use these buttons.
		/// </summary>
		internal System.Boolean IsDraggingSameCategoryButton(System.Object source, System.Int32 x, System.Int32 y, out Borland.Vcl.TButtonItem sourceButton, out Borland.Vcl.TButtonItem targetButton, out Borland.Vcl.TButtonCategory targetCategory)
		{
			System.Boolean result;
			sourceButton = null;
			targetButton = null;
			targetCategory = null;
			if (object.Equals(source, this.Buttons))
			{
				sourceButton = this.FButtonsDragButton;
				if (sourceButton != null)
				{
					targetCategory = this.Buttons.GetCategoryAt(x, y);
					if (targetCategory != null && object.Equals(targetCategory, sourceButton.Category))
					{
						targetButton = this.Buttons.GetButtonAt(x, y, targetCategory);
						result = !(targetButton == null || object.Equals(targetButton, sourceButton));
					}
					else
					{
						result = false;
					}
				}
				else
				{
					result = false;
				}
			}
			else
			{
				result = false;
			}
			return result;
		}
		
		/// <summary>
		/// Buttons must hold at least three categories, in the order sequences, items, redirects.
		/// </summary>
		public TSequenceListFrame(System.ComponentModel.Component AOwner) : 
				base(AOwner)
		{
			this.PopulateAddItemComboBox(true);
			this.FSequencesCategory = ((Borland.Vcl.TButtonCategory)(((Borland.Vcl.TButtonCategories)(this.Buttons.Categories)).get_Items(0)));
			this.FSequenceItemsCategory = ((Borland.Vcl.TButtonCategory)(((Borland.Vcl.TButtonCategories)(this.Buttons.Categories)).get_Items(1)));
			this.FRedirectsCategory = ((Borland.Vcl.TButtonCategory)(((Borland.Vcl.TButtonCategories)(this.Buttons.Categories)).get_Items(2)));
		}
		
		/// <summary>
		/// The properties frame is freed before the base teardown; the Disposed_ flag makes
		/// repeated calls do nothing.
		/// </summary>
		public override void Destroy()
		{
			if (!Disposed_)
			{
				if (this.FPropertiesFrame != null)
				{
					this.RemovePropertiesFrame();
				}
				base.Destroy();
				this.Disposed_ = true;
			}
		}
		
		/// <summary>
		/// Lets the owner read or preset the sort setting; a new value reaches only item frames
		/// created afterwards.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public System.Boolean SequenceItemFieldSelectorSorted
		{
			get
			{
				System.Boolean result = this.FSequenceItemFieldSelectorSorted;
				return result;
			}
			set
			{
				this.FSequenceItemFieldSelectorSorted = value;
			}
		}
		
		/// <summary>
		/// Must be called before the frame is used, because every handler and add or remove action
		/// goes through the engine and binder stored here.
		/// </summary>
		public void Prepare(TEditEngine myEditEngine, TBinder myBinder)
		{
			this.FEditEngine = myEditEngine;
			this.FBinder = myBinder;
			this.FEditEngine.RefreshSequencesControlsEvent += this.HandleRefreshSequencesControlsEvent;
			this.FEditEngine.NewOpenTextEvent += this.HandleNewOpenTextEvent;
			this.FBinder.FieldCaptionChangeEvent += this.HandleFieldCaptionChangeEvent;
			this.FBinder.SsirCaptionChangeEvent += this.HandleSsirCaptionChangeEvent;
		}
		
		/// <summary>
		/// Unsubscribes from all four events and drops the engine and binder references.
		/// </summary>
		public void Unprepare()
		{
			this.FEditEngine.RefreshSequencesControlsEvent -= this.HandleRefreshSequencesControlsEvent;
			this.FEditEngine.NewOpenTextEvent -= this.HandleNewOpenTextEvent;
			this.FBinder.SsirCaptionChangeEvent -= this.HandleSsirCaptionChangeEvent;
			this.FBinder.FieldCaptionChangeEvent -= this.HandleFieldCaptionChangeEvent;
			this.FEditEngine = null;
			this.FBinder = null;
		}
		
		public void Refresh()
		{
			this.RefreshSequences();
		}
		
		/// <summary>
		/// Unselects the selected item if it uses the removed field, then deletes every item button
		/// whose item uses it. Walking backward keeps the indices still to visit valid. For
		/// example, with four buttons where items 1 and 3 use the field, index 3 is deleted, 2 is
		/// kept, 1 is deleted and 0 is kept. The remaining captions are not recomputed here.
		/// </summary>
		public void NotifyFieldRemoved(Torlanor.FieldedText.TFieldedTextField field)
		{
			if (!(this.FSelectedSequenceItem == null))
			{
				if (object.Equals(this.FSelectedSequenceItem.Field, field))
				{
					this.UnselectSequenceItem();
				}
			}
			int count = (this.FSequenceItemsCategory.Items.Count);
			int j = count - 1;
			if (j >= 0)
			{
				do
				{
					Borland.Vcl.TButtonItem buttonItem = this.FSequenceItemsCategory.Items.get_Items(j);
					Torlanor.FieldedText.TFieldedTextSequenceItem item = ((Torlanor.FieldedText.TFieldedTextSequenceItem)(buttonItem.Data));
					if (item != null)
					{
						if (object.Equals(item.Field, field))
						{
							((Borland.Vcl.TCollection)(this.FSequenceItemsCategory.Items)).Delete(j);
						}
					}
					--j;
				}
				while (!(j == -1));
			}
		}
	}
}
