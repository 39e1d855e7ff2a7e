inherited SequenceRedirect_ExactDateTimePropertiesFrame: TSequenceRedirect_ExactDateTimePropertiesFrame
  object Label2: TLabel
    Left = 72
    Top = 8
    Width = 120
    Height = 13
    Caption = 'Exact Date Time'
  end
end
