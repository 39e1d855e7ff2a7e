inherited SequenceRedirect_BooleanPropertiesFrame: TSequenceRedirect_BooleanPropertiesFrame
  object RedirectTypeLabel: TLabel
    Left = 72
    Top = 8
    Width = 39
    Height = 13
    Caption = 'Boolean'
  end
  object ValueCheckBox: TCheckBox
    Left = 72
    Top = 60
    Width = 97
    Height = 17
    Caption = 'Value'
    OnClick = CheckBoxClick
  end
end
