object LayoutConfigurationForm: TLayoutConfigurationForm
  Left = 0
  Top = 0
  Width = 570
  Height = 490
  Caption = 'Layout Configuration'
  OnClose = FormClose
  OnCreate = FormCreate
  OnShow = FormShow
  object Label23: TLabel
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
    TabOrder = 0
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
  object MetaDataGroupBox: TGroupBox
    Left = 8
    Top = 36
    Width = 538
    Height = 100
    Caption = 'Halves'
    TabOrder = 1
    object Label3: TLabel
      Left = 136
      Top = 48
      Width = 60
      Height = 13
      Caption = 'Left/Top'
    end
    object Label4: TLabel
      Left = 136
      Top = 76
      Width = 70
      Height = 13
      Caption = 'Right/Bottom'
    end
    object GroupBox1: TGroupBox
      Left = 8
      Top = 16
      Width = 120
      Height = 72
      Caption = 'Arrangement'
      TabOrder = 0
      object HalvesHorizontalRadioButton: TRadioButton
        Left = 8
        Top = 20
        Width = 100
        Height = 17
        Caption = 'Horizontal'
        TabOrder = 0
        OnClick = HalvesHorizontalRadioButtonClick
      end
      object HalvesVerticalRadioButton: TRadioButton
        Left = 8
        Top = 44
        Width = 100
        Height = 17
        Caption = 'Vertical'
        TabOrder = 1
        OnClick = HalvesVerticalRadioButtonClick
      end
    end
    object HalvesTabbedCheckBox: TCheckBox
      Left = 136
      Top = 20
      Width = 100
      Height = 17
      Caption = 'Tabbed'
      TabOrder = 1
      OnClick = HalvesTabbedCheckBoxClick
    end
    object HalvesLeftTopHalfComboBox: TComboBoxEx
      Left = 216
      Top = 44
      Width = 120
      Height = 22
      Style = csExDropDownList
      TabOrder = 2
      OnChange = HalvesLeftTopHalfComboBoxChange
    end
    object HalvesLeftTopFillRadioButton: TRadioButton
      Left = 344
      Top = 46
      Width = 60
      Height = 17
      Caption = 'Fill'
      TabOrder = 3
      OnClick = HalvesLeftTopFillRadioButtonClick
    end
    object HalvesRightBottomHalfComboBox: TComboBoxEx
      Left = 216
      Top = 72
      Width = 120
      Height = 22
      Style = csExDropDownList
      TabOrder = 4
      OnChange = HalvesRightBottomHalfComboBoxChange
    end
    object HalvesRightBottomFillRadioButton: TRadioButton
      Left = 344
      Top = 74
      Width = 60
      Height = 17
      Caption = 'Fill'
      TabOrder = 5
      OnClick = HalvesRightBottomFillRadioButtonClick
    end
  end
  object GroupBox2: TGroupBox
    Left = 8
    Top = 144
    Width = 266
    Height = 224
    Caption = 'Half A'
    TabOrder = 2
    object Label2: TLabel
      Left = 8
      Top = 20
      Width = 60
      Height = 13
      Caption = 'Arrangement'
    end
    object Label5: TLabel
      Left = 88
      Top = 112
      Width = 32
      Height = 13
      Caption = 'Frame'
    end
    object Label7: TLabel
      Left = 8
      Top = 136
      Width = 60
      Height = 13
      Caption = 'Left/Top'
    end
    object Label8: TLabel
      Left = 8
      Top = 164
      Width = 60
      Height = 13
      Caption = 'Middle'
    end
    object Label6: TLabel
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
      TabOrder = 0
      OnClick = HalfAHorizontalRadioButtonClick
    end
    object HalfAVerticalRadioButton: TRadioButton
      Left = 8
      Top = 60
      Width = 120
      Height = 17
      Caption = 'Vertical'
      TabOrder = 1
      OnClick = HalfAVerticalRadioButtonClick
    end
    object HalfA2Left1RightRadioButton: TRadioButton
      Left = 132
      Top = 40
      Width = 128
      Height = 17
      Caption = '2 Left, 1 Right'
      TabOrder = 2
      OnClick = HalfA2Left1RightRadioButtonClick
    end
    object HalfA2Top1BottomRadioButton: TRadioButton
      Left = 132
      Top = 60
      Width = 128
      Height = 17
      Caption = '2 Top, 1 Bottom'
      TabOrder = 3
      OnClick = HalfA2Top1BottomRadioButtonClick
    end
    object HalfATabbedCheckBox: TCheckBox
      Left = 8
      Top = 84
      Width = 100
      Height = 17
      Caption = 'Tabbed'
      TabOrder = 4
      OnClick = HalfATabbedCheckBoxClick
    end
    object HalfALeftComboBox: TComboBoxEx
      Left = 88
      Top = 132
      Width = 120
      Height = 22
      Style = csExDropDownList
      TabOrder = 5
      OnChange = HalfALeftComboBoxChange
    end
    object HalfALeftFillCheckBox: TCheckBox
      Left = 214
      Top = 134
      Width = 44
      Height = 17
      Caption = 'Fill'
      TabOrder = 6
      OnClick = HalfALeftFillCheckBoxClick
    end
    object HalfAMiddleComboBox: TComboBoxEx
      Left = 88
      Top = 160
      Width = 120
      Height = 22
      Style = csExDropDownList
      TabOrder = 7
      OnChange = HalfAMiddleComboBoxChange
    end
    object HalfAMiddleFillCheckBox: TCheckBox
      Left = 214
      Top = 162
      Width = 44
      Height = 17
      Caption = 'Fill'
      TabOrder = 8
      OnClick = HalfAMiddleFillCheckBoxClick
    end
    object HalfARightComboBox: TComboBoxEx
      Left = 88
      Top = 188
      Width = 120
      Height = 22
      Style = csExDropDownList
      TabOrder = 9
      OnChange = HalfARightComboBoxChange
    end
    object HalfARightFillCheckBox: TCheckBox
      Left = 214
      Top = 190
      Width = 44
      Height = 17
      Caption = 'Fill'
      TabOrder = 10
      OnClick = HalfARightFillCheckBoxClick
    end
  end
  object GroupBox3: TGroupBox
    Left = 280
    Top = 144
    Width = 266
    Height = 224
    Caption = 'Half B'
    TabOrder = 3
    object Label1: TLabel
      Left = 8
      Top = 20
      Width = 60
      Height = 13
      Caption = 'Arrangement'
    end
    object Label9: TLabel
      Left = 88
      Top = 112
      Width = 32
      Height = 13
      Caption = 'Frame'
    end
    object Label10: TLabel
      Left = 8
      Top = 136
      Width = 60
      Height = 13
      Caption = 'Left/Top'
    end
    object Label11: TLabel
      Left = 8
      Top = 164
      Width = 60
      Height = 13
      Caption = 'Middle'
    end
    object Label12: TLabel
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
      TabOrder = 0
      OnClick = HalfBHorizontalRadioButtonClick
    end
    object HalfBVerticalRadioButton: TRadioButton
      Left = 8
      Top = 60
      Width = 120
      Height = 17
      Caption = 'Vertical'
      TabOrder = 1
      OnClick = HalfBVerticalRadioButtonClick
    end
    object HalfB2Left1RightRadioButton: TRadioButton
      Left = 132
      Top = 40
      Width = 128
      Height = 17
      Caption = '2 Left, 1 Right'
      TabOrder = 2
      OnClick = HalfB2Left1RightRadioButtonClick
    end
    object HalfB2Top1BottomRadioButton: TRadioButton
      Left = 132
      Top = 60
      Width = 128
      Height = 17
      Caption = '2 Top, 1 Bottom'
      TabOrder = 3
      OnClick = HalfB2Top1BottomRadioButtonClick
    end
    object HalfBTabbedCheckBox: TCheckBox
      Left = 8
      Top = 84
      Width = 100
      Height = 17
      Caption = 'Tabbed'
      TabOrder = 4
      OnClick = HalfBTabbedCheckBoxClick
    end
    object HalfBLeftComboBox: TComboBoxEx
      Left = 88
      Top = 132
      Width = 120
      Height = 22
      Style = csExDropDownList
      TabOrder = 5
      OnChange = HalfBLeftComboBoxChange
    end
    object HalfBLeftFillCheckBox: TCheckBox
      Left = 214
      Top = 134
      Width = 44
      Height = 17
      Caption = 'Fill'
      TabOrder = 6
      OnClick = HalfBLeftFillCheckBoxClick
    end
    object HalfBMiddleComboBox: TComboBoxEx
      Left = 88
      Top = 160
      Width = 120
      Height = 22
      Style = csExDropDownList
      TabOrder = 7
      OnChange = HalfBMiddleComboBoxChange
    end
    object HalfBMiddleFillCheckBox: TCheckBox
      Left = 214
      Top = 162
      Width = 44
      Height = 17
      Caption = 'Fill'
      TabOrder = 8
      OnClick = HalfBMiddleFillCheckBoxClick
    end
    object HalfBRightComboBox: TComboBoxEx
      Left = 88
      Top = 188
      Width = 120
      Height = 22
      Style = csExDropDownList
      TabOrder = 9
      OnChange = HalfBRightComboBoxChange
    end
    object HalfBRightFillCheckBox: TCheckBox
      Left = 214
      Top = 190
      Width = 44
      Height = 17
      Caption = 'Fill'
      TabOrder = 10
      OnClick = HalfBRightFillCheckBoxClick
    end
  end
  object ResetSizesCheckBox: TCheckBox
    Left = 8
    Top = 380
    Width = 200
    Height = 17
    Caption = 'Reset sizes'
    TabOrder = 4
  end
  object NewButton: TButton
    Left = 8
    Top = 412
    Width = 75
    Height = 25
    Caption = 'New'
    TabOrder = 5
    OnClick = NewButtonClick
  end
  object DeleteButton: TButton
    Left = 88
    Top = 412
    Width = 75
    Height = 25
    Caption = 'Delete'
    TabOrder = 6
    OnClick = DeleteButtonClick
  end
  object ApplyButton: TButton
    Left = 311
    Top = 412
    Width = 75
    Height = 25
    Caption = 'Apply'
    TabOrder = 7
    OnClick = ApplyButtonClick
  end
  object OkButton: TButton
    Left = 391
    Top = 412
    Width = 75
    Height = 25
    Caption = 'OK'
    TabOrder = 8
    OnClick = OkButtonClick
  end
  object CancelButton: TButton
    Left = 471
    Top = 412
    Width = 75
    Height = 25
    Caption = 'Cancel'
    TabOrder = 9
    OnClick = CancelButtonClick
  end
end
