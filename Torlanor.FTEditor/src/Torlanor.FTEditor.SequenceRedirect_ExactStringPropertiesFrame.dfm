inherited SequenceRedirect_ExactStringPropertiesFrame: TSequenceRedirect_ExactStringPropertiesFrame
  object RedirectTypeLabel: TLabel
    Left = 72
    Top = 8
    Width = 120
    Height = 13
    Caption = 'Exact String'
  end
end
