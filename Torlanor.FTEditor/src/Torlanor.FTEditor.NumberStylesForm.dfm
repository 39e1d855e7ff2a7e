object NumberStylesForm: TNumberStylesForm
  Left = 0
  Top = 0
  Width = 320
  Height = 270
  Caption = 'Number Styles'
  OnClose = FormClose
  OnCreate = FormCreate
  object PresetsLabel: TLabel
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
    OnClick = CompositeClick
  end
  object CurrencyRadioButton: TRadioButton
    Left = 8
    Top = 48
    Width = 110
    Height = 17
    Caption = 'Currency'
    OnClick = CompositeClick
  end
  object FloatRadioButton: TRadioButton
    Left = 8
    Top = 68
    Width = 110
    Height = 17
    Caption = 'Float'
    OnClick = CompositeClick
  end
  object HexNumberRadioButton: TRadioButton
    Left = 8
    Top = 88
    Width = 110
    Height = 17
    Caption = 'Hex Number'
    OnClick = CompositeClick
  end
  object IntegerRadioButton: TRadioButton
    Left = 8
    Top = 108
    Width = 110
    Height = 17
    Caption = 'Integer'
    OnClick = CompositeClick
  end
  object NumberRadioButton: TRadioButton
    Left = 8
    Top = 128
    Width = 110
    Height = 17
    Caption = 'Number'
    OnClick = CompositeClick
  end
  object NoneRadioButton: TRadioButton
    Left = 8
    Top = 148
    Width = 110
    Height = 17
    Caption = 'None'
    OnClick = CompositeClick
  end
  object AllowCurrencySymbolCheckBox: TCheckBox
    Left = 136
    Top = 28
    Width = 160
    Height = 17
    Caption = 'Allow Currency Symbol'
    OnClick = StyleClick
  end
  object AllowDecimalPointCheckBox: TCheckBox
    Left = 136
    Top = 48
    Width = 160
    Height = 17
    Caption = 'Allow Decimal Point'
    OnClick = StyleClick
  end
  object AllowExponentCheckBox: TCheckBox
    Left = 136
    Top = 68
    Width = 160
    Height = 17
    Caption = 'Allow Exponent'
    OnClick = StyleClick
  end
  object AllowHexSpecifierCheckBox: TCheckBox
    Left = 136
    Top = 88
    Width = 160
    Height = 17
    Caption = 'Allow Hex Specifier'
    OnClick = StyleClick
  end
  object AllowLeadingSignCheckBox: TCheckBox
    Left = 136
    Top = 108
    Width = 160
    Height = 17
    Caption = 'Allow Leading Sign'
    OnClick = StyleClick
  end
  object AllowParenthesesCheckBox: TCheckBox
    Left = 136
    Top = 128
    Width = 160
    Height = 17
    Caption = 'Allow Parentheses'
    OnClick = StyleClick
  end
  object AllowThousandsCheckBox: TCheckBox
    Left = 136
    Top = 148
    Width = 160
    Height = 17
    Caption = 'Allow Thousands'
    OnClick = StyleClick
  end
  object AllowTrailingSignCheckBox: TCheckBox
    Left = 136
    Top = 168
    Width = 160
    Height = 17
    Caption = 'Allow Trailing Sign'
    OnClick = StyleClick
  end
  object OkButton: TButton
    Left = 140
    Top = 200
    Width = 75
    Height = 25
    Caption = 'OK'
    ModalResult = mrOk
    OnClick = OkButtonClick
  end
  object CancelButton: TButton
    Left = 221
    Top = 200
    Width = 75
    Height = 25
    Caption = 'Cancel'
    ModalResult = mrCancel
  end
end
