object SequenceListFrame: TSequenceListFrame
  Left = 0
  Top = 0
  Width = 500
  Height = 150
  object ButtonsAndPropertyPanel: TPanel
    Left = 0
    Top = 0
    Width = 500
    Height = 150
    Align = alClient
    BevelOuter = bvNone
    object AddRemovePanel: TPanel
      Left = 0
      Top = 0
      Width = 500
      Height = 27
      Align = alTop
      BevelOuter = bvNone
      object AddItemComboBox: TComboBoxEx
        Left = 2
        Top = 2
        Width = 170
        Height = 22
        Style = csExDropDownList
        OnChange = AddItemComboBoxChange
        OnDropDown = AddItemComboBoxDropDown
      end
      object RemoveButton: TButton
        Left = 176
        Top = 1
        Width = 70
        Height = 25
        Caption = 'Remove'
        Enabled = False
        OnClick = RemoveButtonClick
      end
    end
    object ButtonsPanel: TPanel
      Left = 0
      Top = 27
      Width = 247
      Height = 123
      Align = alClient
      BevelOuter = bvNone
      object Buttons: TCategoryButtons
        Left = 0
        Top = 0
        Width = 247
        Height = 123
        Align = alClient
        Categories = <
          item
            Caption = 'Sequences'
          end
          item
            Caption = 'Items'
          end
          item
            Caption = 'Redirects'
          end>
        OnDragDrop = ButtonsDragDrop
        OnDragOver = ButtonsDragOver
        OnMouseDown = ButtonsMouseDown
        OnMouseMove = ButtonsMouseMove
        OnSelectedItemChange = ButtonsSelectedItemChange
      end
    end
    object PropertyButtonsSplitter: TSplitter
      Left = 247
      Top = 27
      Width = 3
      Height = 123
      Align = alRight
    end
    object PropertiesPanel: TPanel
      Left = 250
      Top = 27
      Width = 250
      Height = 123
      Align = alRight
      BevelOuter = bvNone
    end
  end
end
