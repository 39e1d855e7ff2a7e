object FieldHeadingsForm: TFieldHeadingsForm
  Left = 0
  Top = 0
  Width = 300
  Height = 300
  Caption = 'Field Headings'
  OnCreate = FormCreate
  OnResize = FormResize
  object Grid: TStringGrid
    Left = 0
    Top = 0
    Width = 292
    Height = 232
    Align = alClient
    ColCount = 2
    Options = [goFixedVertLine, goFixedHorzLine, goVertLine, goHorzLine, goEditing]
    RowCount = 2
  end
  object BottomPanel: TPanel
    Left = 0
    Top = 232
    Width = 292
    Height = 41
    Align = alBottom
    BevelOuter = bvNone
    object ClearButton: TButton
      Left = 8
      Top = 8
      Width = 75
      Height = 25
      Caption = 'Clear'
      OnClick = ClearButtonClick
    end
    object OkButton: TButton
      Left = 130
      Top = 8
      Width = 75
      Height = 25
      Caption = 'OK'
      Anchors = [akTop, akRight]
      ModalResult = mrOk
      OnClick = OkButtonClick
    end
    object CancelButton: TButton
      Left = 211
      Top = 8
      Width = 75
      Height = 25
      Caption = 'Cancel'
      Anchors = [akTop, akRight]
      ModalResult = mrCancel
    end
  end
end
