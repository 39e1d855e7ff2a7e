inherited SequenceRedirect_ExactDateTimePropertiesFrame: TSequenceRedirect_ExactDateTimePropertiesFrame
  object RedirectTypeLabel: TLabel
    Left = 72
    Top = 8
    Width = 120
    Height = 13
    Caption = 'Exact Date Time'
  end
end
