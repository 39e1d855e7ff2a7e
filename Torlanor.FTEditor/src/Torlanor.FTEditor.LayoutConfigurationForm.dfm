object LayoutConfigurationForm: TLayoutConfigurationForm
  Left = 0
  Top = 0
  Width = 570
  Height = 490
  Caption = 'Layout Configuration'
  OnClose = FormClose
  OnCreate = FormCreate
  OnShow = FormShow
  object NameLabel: TLabel
    Left = 8
    Top = 12
    Width = 27
    Height = 13
    Caption = 'Name'
  end
  object NameEdit: TEdit
    Left = 48
    Top = 8
    Width = 200
    Height = 21
    OnChange = NameEditChange
  end
  object DuplicateOrBlankNameLabel: TLabel
    Left = 256
    Top = 12
    Width = 200
    Height = 13
    Caption = 'Name is blank or already used'
    Visible = False
  end
  object HalvesGroupBox: TGroupBox
    Left = 8
    Top = 36
    Width = 538
    Height = 100
    Caption = 'Halves'
    object HalvesLeftTopHalfLabel: TLabel
      Left = 136
      Top = 48
      Width = 60
      Height = 13
      Caption = 'Left/Top'
    end
    object HalvesRightBottomHalfLabel: TLabel
      Left = 136
      Top = 76
      Width = 70
      Height = 13
      Caption = 'Right/Bottom'
    end
    object HalvesArrangementGroupBox: TGroupBox
      Left = 8
      Top = 16
      Width = 120
      Height = 72
      Caption = 'Arrangement'
      object HalvesHorizontalRadioButton: TRadioButton
        Left = 8
        Top = 20
        Width = 100
        Height = 17
        Caption = 'Horizontal'
        OnClick = HalvesHorizontalRadioButtonClick
      end
      object HalvesVerticalRadioButton: TRadioButton
        Left = 8
        Top = 44
        Width = 100
        Height = 17
        Caption = 'Vertical'
        OnClick = HalvesVerticalRadioButtonClick
      end
    end
    object HalvesTabbedCheckBox: TCheckBox
      Left = 136
      Top = 20
      Width = 100
      Height = 17
      Caption = 'Tabbed'
      OnClick = HalvesTabbedCheckBoxClick
    end
    object HalvesLeftTopHalfComboBox: TComboBoxEx
      Left = 216
      Top = 44
      Width = 120
      Height = 22
      Style = csExDropDownList
      OnChange = HalvesLeftTopHalfComboBoxChange
    end
    object HalvesLeftTopFillRadioButton: TRadioButton
      Left = 344
      Top = 46
      Width = 60
      Height = 17
      Caption = 'Fill'
      OnClick = HalvesLeftTopFillRadioButtonClick
    end
    object HalvesRightBottomHalfComboBox: TComboBoxEx
      Left = 216
      Top = 72
      Width = 120
      Height = 22
      Style = csExDropDownList
      OnChange = HalvesRightBottomHalfComboBoxChange
    end
    object HalvesRightBottomFillRadioButton: TRadioButton
      Left = 344
      Top = 74
      Width = 60
      Height = 17
      Caption = 'Fill'
      OnClick = HalvesRightBottomFillRadioButtonClick
    end
  end
  object HalfAGroupBox: TGroupBox
    Left = 8
    Top = 144
    Width = 266
    Height = 224
    Caption = 'Half A'
    object HalfAArrangementLabel: TLabel
      Left = 8
      Top = 20
      Width = 60
      Height = 13
      Caption = 'Arrangement'
    end
    object HalfAFrameLabel: TLabel
      Left = 88
      Top = 112
      Width = 32
      Height = 13
      Caption = 'Frame'
    end
    object HalfALeftLabel: TLabel
      Left = 8
      Top = 136
      Width = 60
      Height = 13
      Caption = 'Left/Top'
    end
    object HalfAMiddleLabel: TLabel
      Left = 8
      Top = 164
      Width = 60
      Height = 13
      Caption = 'Middle'
    end
    object HalfARightLabel: TLabel
      Left = 8
      Top = 192
      Width = 70
      Height = 13
      Caption = 'Right/Bottom'
    end
    object HalfAHorizontalRadioButton: TRadioButton
      Left = 8
      Top = 40
      Width = 120
      Height = 17
      Caption = 'Horizontal'
      OnClick = HalfAHorizontalRadioButtonClick
    end
    object HalfAVerticalRadioButton: TRadioButton
      Left = 8
      Top = 60
      Width = 120
      Height = 17
      Caption = 'Vertical'
      OnClick = HalfAVerticalRadioButtonClick
    end
    object HalfA2Left1RightRadioButton: TRadioButton
      Left = 132
      Top = 40
      Width = 128
      Height = 17
      Caption = '2 Left, 1 Right'
      OnClick = HalfA2Left1RightRadioButtonClick
    end
    object HalfA2Top1BottomRadioButton: TRadioButton
      Left = 132
      Top = 60
      Width = 128
      Height = 17
      Caption = '2 Top, 1 Bottom'
      OnClick = HalfA2Top1BottomRadioButtonClick
    end
    object HalfATabbedCheckBox: TCheckBox
      Left = 8
      Top = 84
      Width = 100
      Height = 17
      Caption = 'Tabbed'
      OnClick = HalfATabbedCheckBoxClick
    end
    object HalfALeftComboBox: TComboBoxEx
      Left = 88
      Top = 132
      Width = 120
      Height = 22
      Style = csExDropDownList
      OnChange = HalfALeftComboBoxChange
    end
    object HalfALeftFillCheckBox: TCheckBox
      Left = 214
      Top = 134
      Width = 44
      Height = 17
      Caption = 'Fill'
      OnClick = HalfALeftFillCheckBoxClick
    end
    object HalfAMiddleComboBox: TComboBoxEx
      Left = 88
      Top = 160
      Width = 120
      Height = 22
      Style = csExDropDownList
      OnChange = HalfAMiddleComboBoxChange
    end
    object HalfAMiddleFillCheckBox: TCheckBox
      Left = 214
      Top = 162
      Width = 44
      Height = 17
      Caption = 'Fill'
      OnClick = HalfAMiddleFillCheckBoxClick
    end
    object HalfARightComboBox: TComboBoxEx
      Left = 88
      Top = 188
      Width = 120
      Height = 22
      Style = csExDropDownList
      OnChange = HalfARightComboBoxChange
    end
    object HalfARightFillCheckBox: TCheckBox
      Left = 214
      Top = 190
      Width = 44
      Height = 17
      Caption = 'Fill'
      OnClick = HalfARightFillCheckBoxClick
    end
  end
  object HalfBGroupBox: TGroupBox
    Left = 280
    Top = 144
    Width = 266
    Height = 224
    Caption = 'Half B'
    object HalfBArrangementLabel: TLabel
      Left = 8
      Top = 20
      Width = 60
      Height = 13
      Caption = 'Arrangement'
    end
    object HalfBFrameLabel: TLabel
      Left = 88
      Top = 112
      Width = 32
      Height = 13
      Caption = 'Frame'
    end
    object HalfBLeftLabel: TLabel
      Left = 8
      Top = 136
      Width = 60
      Height = 13
      Caption = 'Left/Top'
    end
    object HalfBMiddleLabel: TLabel
      Left = 8
      Top = 164
      Width = 60
      Height = 13
      Caption = 'Middle'
    end
    object HalfBRightLabel: TLabel
      Left = 8
      Top = 192
      Width = 70
      Height = 13
      Caption = 'Right/Bottom'
    end
    object HalfBHorizontalRadioButton: TRadioButton
      Left = 8
      Top = 40
      Width = 120
      Height = 17
      Caption = 'Horizontal'
      OnClick = HalfBHorizontalRadioButtonClick
    end
    object HalfBVerticalRadioButton: TRadioButton
      Left = 8
      Top = 60
      Width = 120
      Height = 17
      Caption = 'Vertical'
      OnClick = HalfBVerticalRadioButtonClick
    end
    object HalfB2Left1RightRadioButton: TRadioButton
      Left = 132
      Top = 40
      Width = 128
      Height = 17
      Caption = '2 Left, 1 Right'
      OnClick = HalfB2Left1RightRadioButtonClick
    end
    object HalfB2Top1BottomRadioButton: TRadioButton
      Left = 132
      Top = 60
      Width = 128
      Height = 17
      Caption = '2 Top, 1 Bottom'
      OnClick = HalfB2Top1BottomRadioButtonClick
    end
    object HalfBTabbedCheckBox: TCheckBox
      Left = 8
      Top = 84
      Width = 100
      Height = 17
      Caption = 'Tabbed'
      OnClick = HalfBTabbedCheckBoxClick
    end
    object HalfBLeftComboBox: TComboBoxEx
      Left = 88
      Top = 132
      Width = 120
      Height = 22
      Style = csExDropDownList
      OnChange = HalfBLeftComboBoxChange
    end
    object HalfBLeftFillCheckBox: TCheckBox
      Left = 214
      Top = 134
      Width = 44
      Height = 17
      Caption = 'Fill'
      OnClick = HalfBLeftFillCheckBoxClick
    end
    object HalfBMiddleComboBox: TComboBoxEx
      Left = 88
      Top = 160
      Width = 120
      Height = 22
      Style = csExDropDownList
      OnChange = HalfBMiddleComboBoxChange
    end
    object HalfBMiddleFillCheckBox: TCheckBox
      Left = 214
      Top = 162
      Width = 44
      Height = 17
      Caption = 'Fill'
      OnClick = HalfBMiddleFillCheckBoxClick
    end
    object HalfBRightComboBox: TComboBoxEx
      Left = 88
      Top = 188
      Width = 120
      Height = 22
      Style = csExDropDownList
      OnChange = HalfBRightComboBoxChange
    end
    object HalfBRightFillCheckBox: TCheckBox
      Left = 214
      Top = 190
      Width = 44
      Height = 17
      Caption = 'Fill'
      OnClick = HalfBRightFillCheckBoxClick
    end
  end
  object ResetSizesCheckBox: TCheckBox
    Left = 8
    Top = 380
    Width = 200
    Height = 17
    Caption = 'Reset sizes'
  end
  object NewButton: TButton
    Left = 8
    Top = 412
    Width = 75
    Height = 25
    Caption = 'New'
    OnClick = NewButtonClick
  end
  object DeleteButton: TButton
    Left = 88
    Top = 412
    Width = 75
    Height = 25
    Caption = 'Delete'
    OnClick = DeleteButtonClick
  end
  object ApplyButton: TButton
    Left = 311
    Top = 412
    Width = 75
    Height = 25
    Caption = 'Apply'
    OnClick = ApplyButtonClick
  end
  object OkButton: TButton
    Left = 391
    Top = 412
    Width = 75
    Height = 25
    Caption = 'OK'
    OnClick = OkButtonClick
  end
  object CancelButton: TButton
    Left = 471
    Top = 412
    Width = 75
    Height = 25
    Caption = 'Cancel'
    OnClick = CancelButtonClick
  end
end
