inherited SequenceRedirect_CaseInsensitiveStringPropertiesFrame: TSequenceRedirect_CaseInsensitiveStringPropertiesFrame
  object RedirectTypeLabel: TLabel
    Left = 72
    Top = 8
    Width = 120
    Height = 13
    Caption = 'Case Insensitive String'
  end
end
