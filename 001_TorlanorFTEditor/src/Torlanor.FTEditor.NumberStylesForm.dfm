object NumberStylesForm: TNumberStylesForm
  Left = 0
  Top = 0
  Width = 320
  Height = 270
  Caption = 'Number Styles'
  OnClose = FormClose
  OnCreate = FormCreate
  object Label1: TLabel
    Left = 8
    Top = 8
    Width = 42
    Height = 13
    Caption = 'Presets'
  end
  object AnyRadioButton: TRadioButton
    Left = 8
    Top = 28
    Width = 110
    Height = 17
    Caption = 'Any'
    TabOrder = 0
    OnClick = CompositeClick
  end
  object CurrencyRadioButton: TRadioButton
    Left = 8
    Top = 48
    Width = 110
    Height = 17
    Caption = 'Currency'
    TabOrder = 1
    OnClick = CompositeClick
  end
  object FloatRadioButton: TRadioButton
    Left = 8
    Top = 68
    Width = 110
    Height = 17
    Caption = 'Float'
    TabOrder = 2
    OnClick = CompositeClick
  end
  object HexNumberRadioButton: TRadioButton
    Left = 8
    Top = 88
    Width = 110
    Height = 17
    Caption = 'Hex Number'
    TabOrder = 3
    OnClick = CompositeClick
  end
  object IntegerRadioButton: TRadioButton
    Left = 8
    Top = 108
    Width = 110
    Height = 17
    Caption = 'Integer'
    TabOrder = 4
    OnClick = CompositeClick
  end
  object NumberRadioButton: TRadioButton
    Left = 8
    Top = 128
    Width = 110
    Height = 17
    Caption = 'Number'
    TabOrder = 5
    OnClick = CompositeClick
  end
  object NoneRadioButton: TRadioButton
    Left = 8
    Top = 148
    Width = 110
    Height = 17
    Caption = 'None'
    TabOrder = 6
    OnClick = CompositeClick
  end
  object AllowCurrencySymbolCheckBox: TCheckBox
    Left = 136
    Top = 28
    Width = 160
    Height = 17
    Caption = 'Allow Currency Symbol'
    TabOrder = 7
    OnClick = StyleClick
  end
  object AllowDecimalPointCheckBox: TCheckBox
    Left = 136
    Top = 48
    Width = 160
    Height = 17
    Caption = 'Allow Decimal Point'
    TabOrder = 8
    OnClick = StyleClick
  end
  object AllowExponentCheckBox: TCheckBox
    Left = 136
    Top = 68
    Width = 160
    Height = 17
    Caption = 'Allow Exponent'
    TabOrder = 9
    OnClick = StyleClick
  end
  object AllowHexSpecifierCheckBox: TCheckBox
    Left = 136
    Top = 88
    Width = 160
    Height = 17
    Caption = 'Allow Hex Specifier'
    TabOrder = 10
    OnClick = StyleClick
  end
  object AllowLeadingSignCheckBox: TCheckBox
    Left = 136
    Top = 108
    Width = 160
    Height = 17
    Caption = 'Allow Leading Sign'
    TabOrder = 11
    OnClick = StyleClick
  end
  object AllowParenthesesCheckBox: TCheckBox
    Left = 136
    Top = 128
    Width = 160
    Height = 17
    Caption = 'Allow Parentheses'
    TabOrder = 12
    OnClick = StyleClick
  end
  object AllowThousandsCheckBox: TCheckBox
    Left = 136
    Top = 148
    Width = 160
    Height = 17
    Caption = 'Allow Thousands'
    TabOrder = 13
    OnClick = StyleClick
  end
  object AllowTrailingSignCheckBox: TCheckBox
    Left = 136
    Top = 168
    Width = 160
    Height = 17
    Caption = 'Allow Trailing Sign'
    TabOrder = 14
    OnClick = StyleClick
  end
  object OkButton: TButton
    Left = 140
    Top = 200
    Width = 75
    Height = 25
    Caption = 'OK'
    ModalResult = mrOk
    TabOrder = 15
    OnClick = OkButtonClick
  end
  object CancelButton: TButton
    Left = 221
    Top = 200
    Width = 75
    Height = 25
    Caption = 'Cancel'
    ModalResult = mrCancel
    TabOrder = 16
  end
end
