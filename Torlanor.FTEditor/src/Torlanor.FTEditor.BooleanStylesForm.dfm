object BooleanStylesForm: TBooleanStylesForm
  Left = 0
  Top = 0
  Width = 260
  Height = 180
  Caption = 'Boolean Styles'
  OnClose = FormClose
  OnCreate = FormCreate
  object IgnoreCaseCheckBox: TCheckBox
    Left = 8
    Top = 12
    Width = 200
    Height = 17
    Caption = 'Ignore Case'
    OnClick = CheckBoxClick
  end
  object MatchFirstCharOnlyCheckBox: TCheckBox
    Left = 8
    Top = 32
    Width = 200
    Height = 17
    Caption = 'Match First Char Only'
    OnClick = CheckBoxClick
  end
  object IgnoreTrailingCharsCheckBox: TCheckBox
    Left = 8
    Top = 52
    Width = 200
    Height = 17
    Caption = 'Ignore Trailing Chars'
    OnClick = CheckBoxClick
  end
  object FalseIfNotMatchTrueCheckBox: TCheckBox
    Left = 8
    Top = 72
    Width = 200
    Height = 17
    Caption = 'False If Not Match True'
    OnClick = CheckBoxClick
  end
  object OkButton: TButton
    Left = 80
    Top = 108
    Width = 75
    Height = 25
    Caption = 'OK'
    ModalResult = mrOk
    OnClick = OkButtonClick
  end
  object CancelButton: TButton
    Left = 161
    Top = 108
    Width = 75
    Height = 25
    Caption = 'Cancel'
    ModalResult = mrCancel
  end
end
