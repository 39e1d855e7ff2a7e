object DateTimeStylesForm: TDateTimeStylesForm
  Left = 0
  Top = 0
  Width = 260
  Height = 120
  Caption = 'Date Time Styles'
  OnClose = FormClose
  OnCreate = FormCreate
  object AllowInnerWhiteCheckBox: TCheckBox
    Left = 8
    Top = 12
    Width = 160
    Height = 17
    Caption = 'Allow Inner White'
    OnClick = AllowInnerWhiteCheckBoxClick
  end
  object OkButton: TButton
    Left = 80
    Top = 48
    Width = 75
    Height = 25
    Caption = 'OK'
    ModalResult = mrOk
    OnClick = OkButtonClick
  end
  object CancelButton: TButton
    Left = 161
    Top = 48
    Width = 75
    Height = 25
    Caption = 'Cancel'
    ModalResult = mrCancel
  end
end
