inherited BooleanFieldPropertiesFrame: TBooleanFieldPropertiesFrame
  inherited TopPanel
    Height = 280
    inherited DataTypeLabel
      Caption = 'Boolean Field'
    end
    object TrueTextLabel: TLabel
      Left = 8
      Top = 184
      Width = 54
      Height = 13
      Caption = 'True Text'
    end
    object TrueTextEdit: TEdit
      Left = 96
      Top = 180
      Width = 120
      Height = 21
      OnExit = StringEditExit
      OnKeyPress = StringEditKeyPress
    end
    object FalseTextLabel: TLabel
      Left = 8
      Top = 208
      Width = 60
      Height = 13
      Caption = 'False Text'
    end
    object FalseTextEdit: TEdit
      Left = 96
      Top = 204
      Width = 120
      Height = 21
      OnExit = StringEditExit
      OnKeyPress = StringEditKeyPress
    end
    object StylesLabel: TLabel
      Left = 8
      Top = 232
      Width = 36
      Height = 13
      Caption = 'Styles'
    end
    object StylesEdit: TEdit
      Left = 96
      Top = 228
      Width = 96
      Height = 21
      OnExit = StylesEditExit
      OnKeyPress = StylesEditKeyPress
    end
    object StylesButton: TButton
      Left = 195
      Top = 228
      Width = 21
      Height = 21
      Caption = '...'
      OnClick = StylesButtonClick
    end
    object ConstantValueCheckBox: TCheckBox
      Left = 8
      Top = 254
      Width = 120
      Height = 17
      Caption = 'Constant Value'
      OnClick = CheckBoxClick
    end
  end
end
