object BaseFieldPropertiesFrame: TBaseFieldPropertiesFrame
  Left = 0
  Top = 0
  Width = 230
  Height = 420
  object TopPanel: TPanel
    Left = 0
    Top = 0
    Width = 230
    Height = 180
    Align = alTop
    BevelOuter = bvNone
    object DataTypeLabel: TLabel
      Left = 8
      Top = 8
      Width = 30
      Height = 13
      Caption = 'Field'
    end
    object NameLabel: TLabel
      Left = 8
      Top = 36
      Width = 24
      Height = 13
      Caption = 'Name'
    end
    object NameEdit: TEdit
      Left = 96
      Top = 32
      Width = 120
      Height = 21
      OnExit = StringEditExit
      OnKeyPress = StringEditKeyPress
    end
    object IdLabel: TLabel
      Left = 8
      Top = 60
      Width = 12
      Height = 13
      Caption = 'Id'
    end
    object IdEdit: TEdit
      Left = 96
      Top = 56
      Width = 40
      Height = 21
      OnExit = IntegerEditExit
      OnKeyPress = IntegerEditKeyPress
    end
    object HeadingConstraintLabel: TLabel
      Left = 8
      Top = 84
      Width = 60
      Height = 13
      Caption = 'Constraint'
    end
    object HeadingConstraintComboBox: TComboBoxEx
      Left = 96
      Top = 80
      Width = 120
      Height = 22
      Style = csExDropDownList
      OnChange = ComboBoxChange
    end
    object HeadingsLabel: TLabel
      Left = 8
      Top = 108
      Width = 48
      Height = 13
      Caption = 'Headings'
    end
    object HeadingsEdit: TEdit
      Left = 96
      Top = 104
      Width = 96
      Height = 21
      OnExit = CommaTextEditExit
      OnKeyPress = CommaTextEditKeyPress
    end
    object HeadingsButton: TButton
      Left = 195
      Top = 104
      Width = 21
      Height = 21
      Caption = '...'
      OnClick = HeadingsButtonClick
    end
    object FixedWidthRadioButton: TRadioButton
      Left = 8
      Top = 134
      Width = 88
      Height = 17
      Caption = 'Fixed Width'
      OnClick = FixedWidthRadioButtonClick
    end
    object DelimitedRadioButton: TRadioButton
      Left = 112
      Top = 134
      Width = 88
      Height = 17
      Caption = 'Delimited'
      OnClick = DelimitedRadioButtonClick
    end
    object ConstantCheckBox: TCheckBox
      Left = 8
      Top = 156
      Width = 88
      Height = 17
      Caption = 'Constant'
      OnClick = CheckBoxClick
    end
    object NullConstantCheckBox: TCheckBox
      Left = 112
      Top = 156
      Width = 88
      Height = 17
      Caption = 'Null'
      OnClick = CheckBoxClick
    end
  end
  object FixedWidthPanel: TPanel
    Left = 0
    Top = 180
    Width = 230
    Height = 240
    Align = alClient
    BevelOuter = bvNone
    object FixedWidthTopPanel: TPanel
      Left = 0
      Top = 0
      Width = 230
      Height = 30
      Align = alTop
      BevelOuter = bvNone
      object WidthLabel: TLabel
        Left = 8
        Top = 8
        Width = 30
        Height = 13
        Caption = 'Width'
      end
      object WidthEdit: TEdit
        Left = 96
        Top = 4
        Width = 40
        Height = 21
        OnExit = IntegerEditExit
        OnKeyPress = IntegerEditKeyPress
      end
    end
    object FixedWidthPageControl: TPageControl
      Left = 0
      Top = 30
      Width = 230
      Height = 210
      ActivePage = ValueTabSheet
      Align = alClient
      object ValueTabSheet: TTabSheet
        Caption = 'Value'
        object ValuePadAlignmentLabel: TLabel
          Left = 8
          Top = 12
          Width = 78
          Height = 13
          Caption = 'Pad Alignment'
        end
        object ValuePadAlignmentComboBox: TComboBoxEx
          Left = 96
          Top = 8
          Width = 120
          Height = 22
          Style = csExDropDownList
          OnChange = ComboBoxChange
        end
        object ValuePadCharTypeLabel: TLabel
          Left = 8
          Top = 36
          Width = 78
          Height = 13
          Caption = 'Pad Char Type'
        end
        object ValuePadCharTypeComboBox: TComboBoxEx
          Left = 96
          Top = 32
          Width = 120
          Height = 22
          Style = csExDropDownList
          OnChange = ComboBoxChange
        end
        object ValuePadCharLabel: TLabel
          Left = 8
          Top = 60
          Width = 48
          Height = 13
          Caption = 'Pad Char'
        end
        object ValuePadCharEdit: TEdit
          Left = 96
          Top = 56
          Width = 34
          Height = 21
          OnExit = CharEditExit
          OnKeyPress = CharEditKeyPress
        end
        object ValuePadEoFCharLabel: TLabel
          Left = 131
          Top = 60
          Width = 44
          Height = 13
          Caption = 'End Char'
        end
        object ValuePadEoFCharEdit: TEdit
          Left = 185
          Top = 56
          Width = 34
          Height = 21
          OnExit = CharEditExit
          OnKeyPress = CharEditKeyPress
        end
        object ValueTruncateBevel: TBevel
          Left = 8
          Top = 84
          Width = 208
          Height = 2
          Shape = bsTopLine
        end
        object ValueTruncateTypeLabel: TLabel
          Left = 8
          Top = 96
          Width = 78
          Height = 13
          Caption = 'Truncate Type'
        end
        object ValueTruncateTypeComboBox: TComboBoxEx
          Left = 96
          Top = 92
          Width = 120
          Height = 22
          Style = csExDropDownList
          OnChange = ComboBoxChange
        end
        object ValueTruncateCharLabel: TLabel
          Left = 8
          Top = 120
          Width = 78
          Height = 13
          Caption = 'Truncate Char'
        end
        object ValueTruncateCharEdit: TEdit
          Left = 96
          Top = 116
          Width = 34
          Height = 21
          OnExit = CharEditExit
          OnKeyPress = CharEditKeyPress
        end
        object ValueNullCharBevel: TBevel
          Left = 8
          Top = 144
          Width = 208
          Height = 2
          Shape = bsTopLine
        end
        object ValueNullCharLabel: TLabel
          Left = 8
          Top = 156
          Width = 54
          Height = 13
          Caption = 'Null Char'
        end
        object ValueNullCharEdit: TEdit
          Left = 96
          Top = 152
          Width = 34
          Height = 21
          OnExit = CharEditExit
          OnKeyPress = CharEditKeyPress
        end
        object ValueNullCharNoteLabel: TLabel
          Left = 134
          Top = 156
          Width = 80
          Height = 13
          Caption = 'fills a null value'
        end
      end
      object HeadingTabSheet: TTabSheet
        Caption = 'Heading'
        object HeadingPaddingLabel: TLabel
          Left = 8
          Top = 4
          Width = 42
          Height = 13
          Caption = 'Padding'
        end
        object HeadingPadAlignmentLabel: TLabel
          Left = 8
          Top = 24
          Width = 78
          Height = 13
          Caption = 'Pad Alignment'
        end
        object HeadingPadAlignmentComboBox: TComboBoxEx
          Left = 96
          Top = 20
          Width = 120
          Height = 22
          Style = csExDropDownList
          OnChange = ComboBoxChange
        end
        object HeadingPadCharTypeLabel: TLabel
          Left = 8
          Top = 48
          Width = 78
          Height = 13
          Caption = 'Pad Char Type'
        end
        object HeadingPadCharTypeComboBox: TComboBoxEx
          Left = 96
          Top = 44
          Width = 120
          Height = 22
          Style = csExDropDownList
          OnChange = ComboBoxChange
        end
        object HeadingPadCharLabel: TLabel
          Left = 8
          Top = 72
          Width = 48
          Height = 13
          Caption = 'Pad Char'
        end
        object HeadingPadCharEdit: TEdit
          Left = 96
          Top = 68
          Width = 34
          Height = 21
          OnExit = CharEditExit
          OnKeyPress = CharEditKeyPress
        end
        object HeadingPadEoFCharLabel: TLabel
          Left = 131
          Top = 72
          Width = 44
          Height = 13
          Caption = 'End Char'
        end
        object HeadingPadEoFCharEdit: TEdit
          Left = 185
          Top = 68
          Width = 34
          Height = 21
          OnExit = CharEditExit
          OnKeyPress = CharEditKeyPress
        end
        object HeadingTruncationBevel: TBevel
          Left = 8
          Top = 96
          Width = 208
          Height = 2
          Shape = bsTopLine
        end
        object HeadingTruncationLabel: TLabel
          Left = 8
          Top = 102
          Width = 60
          Height = 13
          Caption = 'Truncation'
        end
        object HeadingTruncateTypeLabel: TLabel
          Left = 8
          Top = 122
          Width = 78
          Height = 13
          Caption = 'Truncate Type'
        end
        object HeadingTruncateTypeComboBox: TComboBoxEx
          Left = 96
          Top = 118
          Width = 120
          Height = 22
          Style = csExDropDownList
          OnChange = ComboBoxChange
        end
        object HeadingTruncateCharLabel: TLabel
          Left = 8
          Top = 146
          Width = 78
          Height = 13
          Caption = 'Truncate Char'
        end
        object HeadingTruncateCharEdit: TEdit
          Left = 96
          Top = 142
          Width = 34
          Height = 21
          OnExit = CharEditExit
          OnKeyPress = CharEditKeyPress
        end
        object HeadingNoteBevel: TBevel
          Left = 8
          Top = 170
          Width = 208
          Height = 2
          Shape = bsTopLine
        end
        object HeadingNoteLabel: TLabel
          Left = 8
          Top = 176
          Width = 160
          Height = 13
          Caption = 'Applies to the fields headings'
        end
      end
    end
  end
  object DelimitedPanel: TPanel
    Left = 0
    Top = 180
    Width = 230
    Height = 240
    Align = alClient
    BevelOuter = bvNone
    object DelimitedValueLabel: TLabel
      Left = 8
      Top = 8
      Width = 30
      Height = 13
      Caption = 'Value'
    end
    object DelimitedValueBevel: TBevel
      Left = 8
      Top = 24
      Width = 208
      Height = 2
      Shape = bsTopLine
    end
    object ValueQuotedLabel: TLabel
      Left = 8
      Top = 36
      Width = 36
      Height = 13
      Caption = 'Quoted'
    end
    object ValueQuotedComboBox: TComboBoxEx
      Left = 96
      Top = 32
      Width = 120
      Height = 22
      Style = csExDropDownList
      OnChange = ComboBoxChange
    end
    object ValueWritePrefixSpaceCheckBox: TCheckBox
      Left = 8
      Top = 60
      Width = 208
      Height = 17
      Caption = 'Write Prefix Space'
      OnClick = CheckBoxClick
    end
    object ValueAlwaysWriteOptionalQuoteCheckBox: TCheckBox
      Left = 8
      Top = 80
      Width = 208
      Height = 17
      Caption = 'Always Write Optional Quote'
      OnClick = CheckBoxClick
    end
    object DelimitedHeadingLabel: TLabel
      Left = 8
      Top = 108
      Width = 42
      Height = 13
      Caption = 'Heading'
    end
    object DelimitedHeadingBevel: TBevel
      Left = 8
      Top = 124
      Width = 208
      Height = 2
      Shape = bsTopLine
    end
    object HeadingQuotedLabel: TLabel
      Left = 8
      Top = 136
      Width = 36
      Height = 13
      Caption = 'Quoted'
    end
    object HeadingQuotedComboBox: TComboBoxEx
      Left = 96
      Top = 132
      Width = 120
      Height = 22
      Style = csExDropDownList
      OnChange = ComboBoxChange
    end
    object HeadingWritePrefixSpaceCheckBox: TCheckBox
      Left = 8
      Top = 160
      Width = 208
      Height = 17
      Caption = 'Write Prefix Space'
      OnClick = CheckBoxClick
    end
    object HeadingAlwaysWriteOptionalQuoteCheckBox: TCheckBox
      Left = 8
      Top = 180
      Width = 208
      Height = 17
      Caption = 'Always Write Optional Quote'
      OnClick = CheckBoxClick
    end
  end
end
