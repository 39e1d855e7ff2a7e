inherited DateTimeFieldPropertiesFrame: TDateTimeFieldPropertiesFrame
  inherited TopPanel
    Height = 280
    inherited DataTypeLabel
      Caption = 'DateTime Field'
    end
    object FormatLabel: TLabel
      Left = 8
      Top = 184
      Width = 36
      Height = 13
      Caption = 'Format'
    end
    object FormatEdit: TEdit
      Left = 96
      Top = 180
      Width = 120
      Height = 21
      OnExit = StringEditExit
      OnKeyPress = StringEditKeyPress
    end
    object StylesLabel: TLabel
      Left = 8
      Top = 208
      Width = 36
      Height = 13
      Caption = 'Styles'
    end
    object StylesEdit: TEdit
      Left = 96
      Top = 204
      Width = 96
      Height = 21
      OnExit = StylesEditExit
      OnKeyPress = StylesEditKeyPress
    end
    object StylesButton: TButton
      Left = 195
      Top = 204
      Width = 21
      Height = 21
      Caption = '...'
      OnClick = StylesButtonClick
    end
    object ConstantDateLabel: TLabel
      Left = 8
      Top = 232
      Width = 80
      Height = 13
      Caption = 'Constant Date'
    end
    object ConstantDatePicker: TDateTimePicker
      Left = 96
      Top = 228
      Width = 120
      Height = 21
      OnChange = ConstantDatePickerChange
    end
    object ConstantTimeLabel: TLabel
      Left = 8
      Top = 256
      Width = 80
      Height = 13
      Caption = 'Constant Time'
    end
    object ConstantTimePicker: TDateTimePicker
      Left = 96
      Top = 252
      Width = 120
      Height = 21
      Kind = dtkTime
      OnChange = ConstantTimePickerChange
    end
  end
end
