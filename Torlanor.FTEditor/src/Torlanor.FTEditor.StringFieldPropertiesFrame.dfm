inherited StringFieldPropertiesFrame: TStringFieldPropertiesFrame
  inherited TopPanel
    Height = 208
    inherited DataTypeLabel
      Caption = 'String Field'
    end
    object ConstantValueLabel: TLabel
      Left = 8
      Top = 184
      Width = 84
      Height = 13
      Caption = 'Constant Value'
    end
    object ConstantValueEdit: TEdit
      Left = 96
      Top = 180
      Width = 120
      Height = 21
      OnExit = StringEditExit
      OnKeyPress = StringEditKeyPress
    end
  end
end
