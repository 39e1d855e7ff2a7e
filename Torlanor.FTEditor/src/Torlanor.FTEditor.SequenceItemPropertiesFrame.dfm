inherited SequenceItemPropertiesFrame: TSequenceItemPropertiesFrame
  object TitleLabel: TLabel
    Left = 8
    Top = 8
    Width = 72
    Height = 13
    Caption = 'Sequence Item'
  end
  object FieldLabel: TLabel
    Left = 8
    Top = 36
    Width = 22
    Height = 13
    Caption = 'Field'
  end
  object FieldComboBox: TComboBoxEx
    Left = 72
    Top = 32
    Width = 160
    Height = 22
    Style = csExDropDownList
    OnChange = FieldComboBoxChange
    OnDropDown = FieldComboBoxDropDown
  end
  object SortCheckBox: TCheckBox
    Left = 72
    Top = 60
    Width = 97
    Height = 17
    Caption = 'Sort fields'
    OnClick = SortCheckBoxClick
  end
  object RedirectsLabel: TLabel
    Left = 8
    Top = 88
    Width = 45
    Height = 13
    Caption = 'Redirects'
  end
  object RedirectsCountLabel: TLabel
    Left = 72
    Top = 88
    Width = 6
    Height = 13
    Caption = '0'
  end
end
