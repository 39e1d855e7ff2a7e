/*
 * Keeps a button group in step with the edit engine's field list and shows a property frame that
 * matches the selected field's data type. Prepare subscribes to engine and binder events, and
 * Unprepare frees the property frame and unsubscribes, so the two calls must pair. Every selection
 * goes through SelectIndex, which sets the button index, loads or swaps the property frame,
 * remembers the caption and enables or disables Remove. Refresh rebuilds the buttons from the
 * engine and finds the selection again by its remembered caption, because indexes can shift. A
 * static table maps each data type to a property frame class and is checked when the type loads.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Borland.Delphi.Units;
using Borland.Vcl;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.FieldsFrame")]
	public partial class TFieldsFrame : TEditorFrame
	{
			public Borland.Vcl.TButtonGroup FieldsButtonGroup;
			public Borland.Vcl.TPanel PropertiesPanel;
			public Borland.Vcl.TSplitter Splitter;
			public Borland.Vcl.TPanel FieldListPanel;
			public Borland.Vcl.TComboBoxEx AddFieldComboBox;
			public Borland.Vcl.TLabel AddFieldLabel;
			public Borland.Vcl.TPanel FieldAddRemovePanel;
			public Borland.Vcl.TButton RemoveButton;
		
			/// <summary>
			/// Property frame shown in PropertiesPanel, or null when no field is selected or the
			/// field's type has no frame class; only CreateFieldPropertiesFrame and
			/// FreeFieldPropertiesFrame change it.
			/// </summary>
			internal TBaseFieldPropertiesFrame FFieldPropertiesFrame;
			
			/// <summary>
			/// Caption of the selected button; Refresh compares against it to reselect the same
			/// field after the list changes, and SelectIndex clears it when nothing is selected.
			/// </summary>
			internal string FSelectedCaption;

			/// <summary>
			/// Indexed by the byte value of a data type; filled and checked in the static
			/// constructor.
			/// </summary>
			private static TDataTypeInfoRec[] DataTypeInfos;

			/// <summary>
			/// Item 0 is "&lt;Add&gt;" with null data, so picking it adds nothing; every other item
			/// carries a data type. The combo goes back to item 0 afterwards, so the same type can
			/// be picked again.
			/// </summary>
			public void AddFieldComboBoxChange(object Sender)
			{
				object data = AddFieldComboBox.ItemsEx.get_Items(AddFieldComboBox.ItemIndex).Data;
				if (data != null)
				{
					TFieldedTextFieldDataType dataType = (TFieldedTextFieldDataType)(data);
					int index = FEditEngine.AddField(dataType);
				    TFieldedTextField field = FEditEngine.get_Fields(index);
					TGrpButtonItem item = FieldsButtonGroup.Items.Add();
					// The new button has to land at the same index as the new engine field,
					// otherwise buttons and fields fall out of step, so a mismatch throws.
					if (index != item.Index)
                    {
						throw new System.Exception("Assertion failure:  " + "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.FieldsFrame.pas" + ", line #" + System.Convert.ToString(126));
                    }
				    item.Data = field;
					item.Caption = CalculateCaption(field);
					SelectIndex(index);
				}
				AddFieldComboBox.ItemIndex = 0;
			}

			public void FieldsButtonGroupButtonClicked(object Sender, int Index)
			{
				SelectIndex(Index);
			}

			/// <summary>
			/// Remove is enabled only while a button is selected (see SelectIndex). The button goes
			/// first, then the engine field, and SelectIndex(-1) frees the property frame.
			/// </summary>
			public void RemoveButtonClick(object Sender)
			{
				int index;
				TFieldedTextField field;
				GetSelectedField(out field, out index);
				FieldsButtonGroup.Items.Delete(index);
				FEditEngine.RemoveField(field);
				SelectIndex(-1);
			}

			public void FieldsButtonGroupReorderButton(object Sender, int OldIndex, int NewIndex)
			{
				// The caption contains the index, so the remembered caption is rebuilt from the
				// new position before Refresh looks for it; moving field 2 to 0 yields a caption
				// starting "0.".
				FEditEngine.MoveField(OldIndex, NewIndex);
				FSelectedCaption = CalculateCaption(FEditEngine.get_Fields(NewIndex));
				Refresh();
			}

			/// <summary>
			/// Selects the button under the mouse so that the dragged field is the selected one; if
			/// reading the cursor position throws, the selection is left unchanged.
			/// </summary>
			public void FieldsButtonGroupStartDrag(object Sender, ref TDragObject DragObject)
			{
				TPoint point = default(TPoint);
				bool gotCursorPos;
				try
                {
					point = FieldsButtonGroup.ScreenToClient(Borland.Vcl.Units.Controls.Mouse.CursorPos);
					gotCursorPos = true;
				}
				catch (System.Exception)
				{
					gotCursorPos = false;
				}

				if (gotCursorPos)
				{
					int index = FieldsButtonGroup.IndexOfButtonAt(point.X, point.Y);
					SelectIndex(index);
				}
				DragCursor = Borland.Vcl.Units.Controls.crDrag;
			}

			internal void HandleRefreshFieldsControlsEvent()
			{
				Refresh();
			}

			internal void HandleFieldRemovedEvent(TFieldedTextField field)
			{
				Refresh();
			}

			internal void HandleNewOpenTextEvent()
			{
				SelectIndex(-1);
			}

			internal void HandleEditEngineParseEvent()
			{
				for (int i = 0; i <= FieldsButtonGroup.Items.Count - 1; i++)
				{
					TFieldedTextField data = (TFieldedTextField)(FieldsButtonGroup.Items.get_Items(i).Data);
					// Only fields whose name is taken from the main heading get a new caption
					// after a parse.
					if (data.HeadingConstraint == TFieldedTextHeadingConstraint.ftcNameIsMain)
					{
						// The open property frame also shows this name, so it reloads it.
						if (i == FieldsButtonGroup.ItemIndex)
						{
							FFieldPropertiesFrame.RefreshName();
						}
						(FieldsButtonGroup.Items.get_Items(i)).Caption = CalculateCaption(data);
					}
				}
			}

			/// <summary>
			/// Raised through the binder when the selected field's caption may have changed;
			/// storing the new caption in FSelectedCaption keeps a later Refresh able to find it.
			/// Throws if the selected button and the frame's FieldIndex disagree.
			/// </summary>
			internal void HandleFieldCaptionChangeEvent()
			{
				if (FFieldPropertiesFrame != null)
				{
					TFieldedTextField field;
					int idx;
					GetSelectedField(out field, out idx);
					if (idx != FFieldPropertiesFrame.FieldIndex)
					{
						throw new System.Exception("Assertion failure:  " + "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.FieldsFrame.pas" + ", line #" + System.Convert.ToString(272));
					}
					FSelectedCaption = CalculateCaption(field);
					(FieldsButtonGroup.Items.get_Items(idx)).Caption = FSelectedCaption;
				}

			}

			/// <summary>
			/// Reuses buttons by position and adds new ones when there are too few, then deletes
			/// surplus buttons from the end. With 3 fields and 5 buttons, buttons 4 and 3 go, and
			/// working from high to low keeps the remaining indexes valid. The last button whose
			/// caption equals FSelectedCaption is reselected; if none matches, the selection is
			/// cleared with -1.
			/// </summary>
			internal void Refresh()
			{
				int unmatchedIndex = -1;

				for (int i = 0; i <= FEditEngine.FieldCount - 1; i++)
				{
					TGrpButtonItem item;
					if (i < FieldsButtonGroup.Items.Count)
					{
						item = FieldsButtonGroup.Items.get_Items(i);
					}
					else
					{
						item = FieldsButtonGroup.Items.Add();
					}

					TFieldedTextField field = FEditEngine.get_Fields(i);
					string caption = CalculateCaption(field);
					(item).Caption = caption;
					(item).Data = field;
					(item).Hint = field.DataTypeName;
					if (caption == FSelectedCaption)
					{
						unmatchedIndex = (item).Index;
					}
				}


				for (int i = FieldsButtonGroup.Items.Count - 1; i >= FEditEngine.FieldCount; i--)
				{
					FieldsButtonGroup.Items.Delete(i);
				}
			
				SelectIndex(unmatchedIndex);
			}

			/// <summary>
			/// Returns a null field together with the negative index when no button is selected.
			/// </summary>
			internal void GetSelectedField(out TFieldedTextField field, out int buttonIdx)
			{
				buttonIdx = FieldsButtonGroup.ItemIndex;
				if (buttonIdx < 0)
				{
					field = null;
				}
				else
				{
					field = (TFieldedTextField)((FieldsButtonGroup.Items.get_Items(buttonIdx)).Data);
				}

			}

			internal void SelectIndex(int idx)
			{
				// Set first because LoadSelectedField and the caption read from button idx.
				FieldsButtonGroup.ItemIndex = idx;
				LoadSelectedField(idx);
				if (idx >= 0)
				{
					FSelectedCaption = (FieldsButtonGroup.Items.get_Items(idx)).Caption;
				}
				else
				{
					FSelectedCaption = "";
				}

				RemoveButton.Enabled = idx >= 0;
			}

			internal void LoadSelectedField(int idx)
			{
				TFieldedTextField field;
				if (idx < 0)
				{
					field = null;
				}
				else
				{
					field = (TFieldedTextField)((FieldsButtonGroup.Items.get_Items(idx)).Data);
				}

				LoadFieldPropertiesFrame(field, idx);
			}

			/// <summary>
			/// Keeps the current frame when its type handles the field's data type and recreates it
			/// only on a type change; either way it is pointed at idx and refreshed. A null field,
			/// or a type with no frame class, frees the frame.
			/// </summary>
			internal void LoadFieldPropertiesFrame(TFieldedTextField field, int idx)
			{
				if (field == null)
				{
					FreeFieldPropertiesFrame();
				}
				else
				{
					TFieldedTextFieldDataType dataType = field.DataType;
					// The data type's byte value indexes the table built in the static
					// constructor.
					var FrameClass = DataTypeInfos[(byte)(field.DataType)].FrameClass;
					if (FrameClass == null)
					{
						FreeFieldPropertiesFrame();
					}
					else
					{
					 	if (FFieldPropertiesFrame == null)
						{
							CreateFieldPropertiesFrame(FrameClass, idx);
						}
						else if (TBaseFieldPropertiesFrame.GetDataType(FFieldPropertiesFrame.GetType()) != dataType)
						{
							FreeFieldPropertiesFrame();
							CreateFieldPropertiesFrame(FrameClass, idx);
						}

						FFieldPropertiesFrame.FieldIndex = idx;
						FFieldPropertiesFrame.Refresh();
					}
				}

			}

			private void FreeFieldPropertiesFrame()
			{
				if (FFieldPropertiesFrame != null)
				{
					// Unprepare runs before Free so the frame detaches from engine and binder
					// first.
					FFieldPropertiesFrame.Unprepare();
					FFieldPropertiesFrame.Free();
					FFieldPropertiesFrame = null;
				}
			}

			/// <summary>
			/// The frame shares this frame's owner, fills PropertiesPanel, and sets the panel width
			/// to its ImplicitWidth; Prepare comes last so it gets engine, binder and index once it
			/// is placed.
			/// </summary>
			private void CreateFieldPropertiesFrame(Type frameClass, int idx)
			{
				FFieldPropertiesFrame = Activator.CreateInstance(frameClass, new object[]{ Borland.Vcl.TComponentHelper.get_Owner(this) }) as TBaseFieldPropertiesFrame;
				FFieldPropertiesFrame.Parent = PropertiesPanel;
				FFieldPropertiesFrame.Align = Borland.Vcl.TAlign.alClient;
				PropertiesPanel.Width = FFieldPropertiesFrame.ImplicitWidth;
				FFieldPropertiesFrame.Prepare(FEditEngine, FBinder, idx);
			}

			internal string CalculateCaption(TFieldedTextField field)
			{
				// For a field at index 2 named Age whose type abbreviation is Int, this gives
				// "2.Int: Age".
				return field.Index + "." + FEditEngine.get_DataTypeAbbr(field.DataType) + ": " + field.Name;
			}

			protected internal override int GetInitialHeight()
			{
				return 200;
			}

			protected internal override int GetInitialWidth()
			{
				return 200;
			}

			/// <summary>
			/// One table row: a data type and the property frame class for it, or null.
			/// </summary>
			struct TDataTypeInfoRec
			{
				public TFieldedTextFieldDataType DataType;
				public Type FrameClass;
			};

			public TFieldsFrame(Component AOwner)
                    : base(AOwner)
			{
				// Item 0 has null data, which AddFieldComboBoxChange treats as "add nothing".
				AddFieldComboBox.ItemsEx.AddItem("<Add>", -1, -1, -1, 0, null);
				// Types without a property frame, such as ftdtCustom, are not offered for adding.
				for (var i = TFieldedTextFieldDataType.ftdtString; i <= TFieldedTextFieldDataType.ftdtDecimal; i = i + 1)
				{
					if (DataTypeInfos[(int)i].FrameClass != null)
					{
						// The item's data is the data type, which AddFieldComboBoxChange casts
						// back.
						AddFieldComboBox.ItemsEx.AddItem(TBaseFieldPropertiesFrame.GetAddCaption(DataTypeInfos[(int)i].FrameClass), -1, -1, -1, 0, DataTypeInfos[(int)i].DataType);
					}
				}
				AddFieldComboBox.ItemIndex = 0;
			}



			/// <summary>
			/// The base call stores engine and binder first, because the subscriptions below read
			/// FEditEngine and FBinder.
			/// </summary>
			public override void Prepare([System.Runtime.InteropServices.In] TEditEngine myEditEngine, TBinder myBinder)
			{
				base.Prepare(myEditEngine, myBinder);
				FEditEngine.RefreshFieldsControlsEvent += new TMetaRefreshControlsEvent(HandleRefreshFieldsControlsEvent);
				FEditEngine.FieldRemovedEvent += new TFieldRemovedEvent(HandleFieldRemovedEvent);
				FEditEngine.NewOpenTextEvent += new TNewOpenTextEvent(HandleNewOpenTextEvent);
				FEditEngine.ParseEvent += new TParseEvent(HandleEditEngineParseEvent);
				FBinder.FieldCaptionChangeEvent += new TFieldCaptionChangeEvent(HandleFieldCaptionChangeEvent);
			}

			/// <summary>
			/// Frees the property frame and unsubscribes before the base call clears FEditEngine
			/// and FBinder. A new delegate removes the earlier one because delegates are equal when
			/// their target and method match.
			/// </summary>
			public override void Unprepare()
			{
				LoadFieldPropertiesFrame(null, -1);
				FEditEngine.RefreshFieldsControlsEvent -= new TMetaRefreshControlsEvent(HandleRefreshFieldsControlsEvent);
				FEditEngine.FieldRemovedEvent -= new TFieldRemovedEvent(HandleFieldRemovedEvent);
				FEditEngine.NewOpenTextEvent -= new TNewOpenTextEvent(HandleNewOpenTextEvent);
				FEditEngine.ParseEvent -= new TParseEvent(HandleEditEngineParseEvent);
				FBinder.FieldCaptionChangeEvent -= new TFieldCaptionChangeEvent(HandleFieldCaptionChangeEvent);
				base.Unprepare();
			}
			
			/// <summary>
			/// Table slots are indexed by each data type's numeric value.
			/// </summary>
			static TFieldsFrame()
			{
				// Seven slots, ftdtCustom through ftdtDecimal; a new data type needs a bigger array and
				// a new entry.
				DataTypeInfos = new TDataTypeInfoRec[7];

				TDataTypeInfoRec dataTypeInfoRec;
				dataTypeInfoRec.DataType = TFieldedTextFieldDataType.ftdtCustom;
				dataTypeInfoRec.FrameClass = null;
				DataTypeInfos[(byte)(TFieldedTextFieldDataType.ftdtCustom)] = dataTypeInfoRec;

				dataTypeInfoRec.DataType = TFieldedTextFieldDataType.ftdtString;
				dataTypeInfoRec.FrameClass = typeof(TStringFieldPropertiesFrame);
				DataTypeInfos[(byte)(TFieldedTextFieldDataType.ftdtString)] = dataTypeInfoRec;

				dataTypeInfoRec.DataType = TFieldedTextFieldDataType.ftdtBoolean;
				dataTypeInfoRec.FrameClass = typeof(TBooleanFieldPropertiesFrame);
				DataTypeInfos[(byte)(TFieldedTextFieldDataType.ftdtBoolean)] = dataTypeInfoRec;

				dataTypeInfoRec.DataType = TFieldedTextFieldDataType.ftdtInteger;
				dataTypeInfoRec.FrameClass = typeof(TIntegerFieldPropertiesFrame);
				DataTypeInfos[(byte)(TFieldedTextFieldDataType.ftdtInteger)] = dataTypeInfoRec;

				dataTypeInfoRec.DataType = TFieldedTextFieldDataType.ftdtFloat;
				dataTypeInfoRec.FrameClass = typeof(TFloatFieldPropertiesFrame);
				DataTypeInfos[(byte)(TFieldedTextFieldDataType.ftdtFloat)] = dataTypeInfoRec;

				dataTypeInfoRec.DataType = TFieldedTextFieldDataType.ftdtDateTime;
				dataTypeInfoRec.FrameClass = typeof(TDateTimeFieldPropertiesFrame);
				DataTypeInfos[(byte)(TFieldedTextFieldDataType.ftdtDateTime)] = dataTypeInfoRec;

				dataTypeInfoRec.DataType = TFieldedTextFieldDataType.ftdtDecimal;
				dataTypeInfoRec.FrameClass = typeof(TDecimalFieldPropertiesFrame);
				DataTypeInfos[(byte)(TFieldedTextFieldDataType.ftdtDecimal)] = dataTypeInfoRec;
			
				// Checks that each slot holds its own data type and that each frame class reports
				// that same type, so a wrong entry fails when the type loads.
				for (int i = (int)TFieldedTextFieldDataType.ftdtCustom; i <= (int)TFieldedTextFieldDataType.ftdtDecimal; i = i + 1)
				{
					if (DataTypeInfos[i].DataType != (TFieldedTextFieldDataType)(i))
					{
						throw (new System.Exception("TFieldsFrame DataTypeInfos out of order"));
					}
					else if (DataTypeInfos[i].FrameClass != null && TBaseFieldPropertiesFrame.GetDataType(DataTypeInfos[i].FrameClass) != (TFieldedTextFieldDataType)(i))
					{
						throw (new System.Exception("TFieldsFrame DataTypeInfos Frame DataType mismatch"));
					}
				}

			}
		}
}
