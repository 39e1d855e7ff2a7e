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
    TabOrder = 0
  end
  object BottomPanel: TPanel
    Left = 0
    Top = 232
    Width = 292
    Height = 41
    Align = alBottom
    BevelOuter = bvNone
    TabOrder = 1
    object ClearButton: TButton
      Left = 8
      Top = 8
      Width = 75
      Height = 25
      Caption = 'Clear'
      TabOrder = 0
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
      TabOrder = 1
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
      TabOrder = 2
    end
  end
end
