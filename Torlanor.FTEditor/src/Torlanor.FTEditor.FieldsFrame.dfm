object FieldsFrame: TFieldsFrame
  Left = 0
  Top = 0
  Width = 400
  Height = 420
  object PropertiesPanel: TPanel
    Left = 170
    Top = 0
    Width = 230
    Height = 420
    Align = alRight
    BevelOuter = bvNone
    TabOrder = 1
  end
  object Splitter: TSplitter
    Left = 167
    Top = 0
    Width = 3
    Height = 420
    Align = alRight
  end
  object FieldListPanel: TPanel
    Left = 0
    Top = 0
    Width = 167
    Height = 420
    Align = alClient
    BevelOuter = bvNone
    TabOrder = 0
    object FieldAddRemovePanel: TPanel
      Left = 0
      Top = 0
      Width = 167
      Height = 58
      Align = alTop
      BevelOuter = bvNone
      object AddFieldLabel: TLabel
        Left = 4
        Top = 8
        Width = 20
        Height = 13
        Caption = 'Add'
      end
      object AddFieldComboBox: TComboBoxEx
        Left = 28
        Top = 4
        Width = 92
        Height = 22
        Style = csExDropDownList
        OnChange = AddFieldComboBoxChange
      end
      object RemoveButton: TButton
        Left = 28
        Top = 30
        Width = 92
        Height = 24
        Caption = 'Remove'
        OnClick = RemoveButtonClick
      end
    end
    object FieldsButtonGroup: TButtonGroup
      Left = 0
      Top = 58
      Width = 167
      Height = 362
      Align = alClient
      ButtonOptions = [gboAllowReorder, gboFullSize, gboShowCaptions]
      ShowHint = True
      OnButtonClicked = FieldsButtonGroupButtonClicked
      OnReorderButton = FieldsButtonGroupReorderButton
      OnStartDrag = FieldsButtonGroupStartDrag
    end
  end
end
