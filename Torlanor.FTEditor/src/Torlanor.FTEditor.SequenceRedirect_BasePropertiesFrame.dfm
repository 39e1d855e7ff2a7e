inherited SequenceRedirect_BasePropertiesFrame: TSequenceRedirect_BasePropertiesFrame
  object TitleLabel: TLabel
    Left = 8
    Top = 8
    Width = 42
    Height = 13
    Caption = 'Redirect'
  end
  object SequenceLabel: TLabel
    Left = 8
    Top = 36
    Width = 48
    Height = 13
    Caption = 'Sequence'
  end
  object SequenceComboBox: TComboBoxEx
    Left = 72
    Top = 32
    Width = 160
    Height = 22
    Style = csExDropDownList
    OnChange = SequenceComboBoxChange
    OnDropDown = SequenceComboBoxDropDown
  end
end
