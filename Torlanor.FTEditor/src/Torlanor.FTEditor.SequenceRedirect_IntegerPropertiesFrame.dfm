inherited SequenceRedirect_IntegerPropertiesFrame: TSequenceRedirect_IntegerPropertiesFrame
  object RedirectTypeLabel: TLabel
    Left = 72
    Top = 8
    Width = 40
    Height = 13
    Caption = 'Integer'
  end
  object ValueLabel: TLabel
    Left = 8
    Top = 64
    Width = 26
    Height = 13
    Caption = 'Value'
  end
  object ValueEdit: TEdit
    Left = 72
    Top = 60
    Width = 160
    Height = 21
    OnExit = ValueEditExit
    OnKeyPress = ValueEditKeyPress
  end
end
