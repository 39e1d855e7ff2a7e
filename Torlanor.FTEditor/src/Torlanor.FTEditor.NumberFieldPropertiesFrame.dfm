inherited NumberFieldPropertiesFrame: TNumberFieldPropertiesFrame
  inherited TopPanel
    Height = 256
    inherited DataTypeLabel
      Caption = 'Number Field'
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
    object StyleButton: TButton
      Left = 195
      Top = 204
      Width = 21
      Height = 21
      Caption = '...'
      OnClick = StyleButtonClick
    end
    object ConstantValueLabel: TLabel
      Left = 8
      Top = 232
      Width = 84
      Height = 13
      Caption = 'Constant Value'
    end
    object ConstantValueEdit: TEdit
      Left = 96
      Top = 228
      Width = 120
      Height = 21
    end
  end
end
