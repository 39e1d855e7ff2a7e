inherited SequenceRedirect_DateTimePropertiesFrame: TSequenceRedirect_DateTimePropertiesFrame
  object ValueLabel: TLabel
    Left = 8
    Top = 64
    Width = 26
    Height = 13
    Caption = 'Value'
  end
  object DatePicker: TDateTimePicker
    Left = 72
    Top = 60
    Width = 96
    Height = 21
    OnChange = DatePickerChange
  end
  object TimePicker: TDateTimePicker
    Left = 172
    Top = 60
    Width = 76
    Height = 21
    Kind = dtkTime
    OnChange = TimePickerChange
  end
end
