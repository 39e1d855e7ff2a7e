inherited SequenceRedirect_DatePropertiesFrame: TSequenceRedirect_DatePropertiesFrame
  object RedirectTypeLabel: TLabel
    Left = 72
    Top = 8
    Width = 120
    Height = 13
    Caption = 'Date'
  end
end
