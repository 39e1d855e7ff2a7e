object MainPropertiesFrame: TMainPropertiesFrame
  Left = 0
  Top = 0
  Width = 412
  Height = 240
  object PageControl: TPageControl
    Left = 0
    Top = 0
    Width = 412
    Height = 240
    ActivePage = MainTabSheet
    Align = alClient
    object MainTabSheet: TTabSheet
      Caption = 'Main'
      object CultureEditLabel: TLabel
        Left = 8
        Top = 12
        Width = 42
        Height = 13
        Caption = 'Culture'
      end
      object CultureEdit: TEdit
        Left = 100
        Top = 8
        Width = 96
        Height = 21
        OnExit = CultureEditExit
        OnKeyPress = CultureEditKeyPress
      end
      object EncodingLabel: TLabel
        Left = 8
        Top = 36
        Width = 48
        Height = 13
        Caption = 'Encoding'
      end
      object EncodingEdit: TEdit
        Left = 100
        Top = 32
        Width = 96
        Height = 21
        OnExit = EncodingEditExit
        OnKeyPress = EncodingEditKeyPress
      end
      object DelimiterCharLabel: TLabel
        Left = 8
        Top = 60
        Width = 84
        Height = 13
        Caption = 'Delimiter Char'
      end
      object DelimiterCharEdit: TEdit
        Left = 100
        Top = 56
        Width = 34
        Height = 21
        OnExit = CharEditExit
        OnKeyPress = CharEditKeyPress
      end
      object QuoteCharLabel: TLabel
        Left = 8
        Top = 84
        Width = 60
        Height = 13
        Caption = 'Quote Char'
      end
      object QuoteCharEdit: TEdit
        Left = 100
        Top = 80
        Width = 34
        Height = 21
        OnExit = CharEditExit
        OnKeyPress = CharEditKeyPress
      end
      object CommentCharLabel: TLabel
        Left = 8
        Top = 108
        Width = 72
        Height = 13
        Caption = 'Comment Char'
      end
      object CommentCharEdit: TEdit
        Left = 100
        Top = 104
        Width = 34
        Height = 21
        OnExit = CharEditExit
        OnKeyPress = CharEditKeyPress
      end
      object IgnoreBlankLinesCheckBox: TCheckBox
        Left = 8
        Top = 136
        Width = 180
        Height = 17
        Caption = 'Ignore Blank Lines'
        OnClick = CheckBoxClick
      end
      object IgnoreExtraFieldsCheckBox: TCheckBox
        Left = 8
        Top = 156
        Width = 180
        Height = 17
        Caption = 'Ignore Extra Fields'
        OnClick = CheckBoxClick
      end
      object StuffedEmbeddedQuotesCheckBox: TCheckBox
        Left = 8
        Top = 176
        Width = 180
        Height = 17
        Caption = 'Stuffed Embedded Quotes'
        OnClick = CheckBoxClick
      end
      object EndOfLineBevel: TBevel
        Left = 204
        Top = 8
        Width = 2
        Height = 186
        Shape = bsLeftLine
      end
      object EndOfLineTypeLabel: TLabel
        Left = 212
        Top = 12
        Width = 66
        Height = 13
        Caption = 'End of Line'
      end
      object EndOfLineTypeComboBox: TComboBoxEx
        Left = 304
        Top = 8
        Width = 96
        Height = 22
        Style = csExDropDownList
        OnChange = ComboBoxChange
      end
      object EndOfLineCharLabel: TLabel
        Left = 212
        Top = 36
        Width = 48
        Height = 13
        Caption = 'EoL Char'
      end
      object EndOfLineCharEdit: TEdit
        Left = 304
        Top = 32
        Width = 34
        Height = 21
        OnExit = CharEditExit
        OnKeyPress = CharEditKeyPress
      end
      object EndOfLineAutoWriteLabel: TLabel
        Left = 212
        Top = 60
        Width = 84
        Height = 13
        Caption = 'EoL Auto Write'
      end
      object EndOfLineAutoWriteComboBox: TComboBoxEx
        Left = 304
        Top = 56
        Width = 96
        Height = 22
        Style = csExDropDownList
        OnChange = ComboBoxChange
      end
      object AllowInQuotesCheckBox: TCheckBox
        Left = 212
        Top = 88
        Width = 188
        Height = 17
        Caption = 'Allow End of Line in Quotes'
        OnClick = CheckBoxClick
      end
    end
    object HeadingTabSheet: TTabSheet
      Caption = 'Heading'
      object HeadingLineCountLabel: TLabel
        Left = 8
        Top = 12
        Width = 60
        Height = 13
        Caption = 'Line Count'
      end
      object HeadingLineCountEdit: TEdit
        Left = 100
        Top = 8
        Width = 40
        Height = 21
        OnExit = IntegerEditExit
        OnKeyPress = IntegerEditKeyPress
      end
      object HeadingMainLineIndexLabel: TLabel
        Left = 8
        Top = 36
        Width = 90
        Height = 13
        Caption = 'Main Line Index'
      end
      object HeadingMainLineIndexEdit: TEdit
        Left = 100
        Top = 32
        Width = 40
        Height = 21
        OnExit = IntegerEditExit
        OnKeyPress = IntegerEditKeyPress
      end
      object HeadingConstraintLabel: TLabel
        Left = 8
        Top = 60
        Width = 60
        Height = 13
        Caption = 'Constraint'
      end
      object HeadingConstraintComboBox: TComboBoxEx
        Left = 100
        Top = 56
        Width = 96
        Height = 22
        Style = csExDropDownList
        OnChange = ComboBoxChange
      end
      object HeadingDelimitedLabel: TLabel
        Left = 8
        Top = 88
        Width = 54
        Height = 13
        Caption = 'Delimited'
      end
      object HeadingDelimitedBevel: TBevel
        Left = 8
        Top = 104
        Width = 184
        Height = 2
        Shape = bsTopLine
      end
      object HeadingQuotedTypeLabel: TLabel
        Left = 8
        Top = 116
        Width = 36
        Height = 13
        Caption = 'Quoted'
      end
      object HeadingQuotedTypeComboBox: TComboBoxEx
        Left = 100
        Top = 112
        Width = 96
        Height = 22
        Style = csExDropDownList
        OnChange = ComboBoxChange
      end
      object HeadingWritePrefixSpaceCheckBox: TCheckBox
        Left = 8
        Top = 140
        Width = 184
        Height = 17
        Caption = 'Write Prefix Space'
        OnClick = CheckBoxClick
      end
      object HeadingAlwaysWriteOptionalQuoteCheckBox: TCheckBox
        Left = 8
        Top = 160
        Width = 184
        Height = 17
        Caption = 'Always Write Optional Quote'
        OnClick = CheckBoxClick
      end
      object HeadingFixedWidthLabel: TLabel
        Left = 212
        Top = 8
        Width = 66
        Height = 13
        Caption = 'Fixed Width'
      end
      object HeadingFixedWidthBevel: TBevel
        Left = 212
        Top = 24
        Width = 184
        Height = 2
        Shape = bsTopLine
      end
      object HeadingPadAlignmentLabel: TLabel
        Left = 212
        Top = 36
        Width = 78
        Height = 13
        Caption = 'Pad Alignment'
      end
      object HeadingPadAlignmentComboBox: TComboBoxEx
        Left = 304
        Top = 32
        Width = 96
        Height = 22
        Style = csExDropDownList
        OnChange = ComboBoxChange
      end
      object HeadingPadCharTypeLabel: TLabel
        Left = 212
        Top = 60
        Width = 78
        Height = 13
        Caption = 'Pad Char Type'
      end
      object HeadingPadCharTypeComboBox: TComboBoxEx
        Left = 304
        Top = 56
        Width = 96
        Height = 22
        Style = csExDropDownList
        OnChange = ComboBoxChange
      end
      object HeadingPadCharLabel: TLabel
        Left = 212
        Top = 84
        Width = 48
        Height = 13
        Caption = 'Pad Char'
      end
      object HeadingPadCharEdit: TEdit
        Left = 304
        Top = 80
        Width = 34
        Height = 21
        OnExit = CharEditExit
        OnKeyPress = CharEditKeyPress
      end
      object HeadingPadEoFCharLabel: TLabel
        Left = 212
        Top = 108
        Width = 80
        Height = 13
        Caption = 'End of Value Char'
      end
      object HeadingPadEoFCharEdit: TEdit
        Left = 316
        Top = 104
        Width = 34
        Height = 21
        OnExit = CharEditExit
        OnKeyPress = CharEditKeyPress
      end
      object HeadingTruncateBevel: TBevel
        Left = 212
        Top = 132
        Width = 184
        Height = 2
        Shape = bsTopLine
      end
      object HeadingTruncateTypeLabel: TLabel
        Left = 212
        Top = 144
        Width = 78
        Height = 13
        Caption = 'Truncate Type'
      end
      object HeadingTruncateTypeComboBox: TComboBoxEx
        Left = 304
        Top = 140
        Width = 96
        Height = 22
        Style = csExDropDownList
        OnChange = ComboBoxChange
      end
      object HeadingTruncateCharLabel: TLabel
        Left = 212
        Top = 168
        Width = 78
        Height = 13
        Caption = 'Truncate Char'
      end
      object HeadingTruncateCharEdit: TEdit
        Left = 304
        Top = 164
        Width = 34
        Height = 21
        OnExit = CharEditExit
        OnKeyPress = CharEditKeyPress
      end
    end
    object DesignTabSheet: TTabSheet
      Caption = 'Design'
      object DesignNewFieldFormatsLabel: TLabel
        Left = 8
        Top = 8
        Width = 102
        Height = 13
        Caption = 'New Field Formats'
      end
      object DesignNewFieldFormatsBevel: TBevel
        Left = 8
        Top = 24
        Width = 392
        Height = 2
        Shape = bsTopLine
      end
      object DesignNewFieldFormatIntegerLabel: TLabel
        Left = 8
        Top = 36
        Width = 42
        Height = 13
        Caption = 'Integer'
      end
      object DesignNewFieldFormatIntegerEdit: TEdit
        Left = 100
        Top = 32
        Width = 96
        Height = 21
        OnExit = StringEditExit
        OnKeyPress = StringEditKeyPress
      end
      object DesignNewFieldFormatFloatLabel: TLabel
        Left = 212
        Top = 36
        Width = 30
        Height = 13
        Caption = 'Float'
      end
      object DesignNewFieldFormatFloatEdit: TEdit
        Left = 304
        Top = 32
        Width = 96
        Height = 21
        OnExit = StringEditExit
        OnKeyPress = StringEditKeyPress
      end
      object DesignNewFieldFormatDecimalLabel: TLabel
        Left = 8
        Top = 60
        Width = 42
        Height = 13
        Caption = 'Decimal'
      end
      object DesignNewFieldFormatDecimalEdit: TEdit
        Left = 100
        Top = 56
        Width = 96
        Height = 21
        OnExit = StringEditExit
        OnKeyPress = StringEditKeyPress
      end
      object DesignNewFieldFormatDateTimeLabel: TLabel
        Left = 212
        Top = 60
        Width = 48
        Height = 13
        Caption = 'DateTime'
      end
      object DesignNewFieldFormatDateTimeEdit: TEdit
        Left = 304
        Top = 56
        Width = 96
        Height = 21
        OnExit = StringEditExit
        OnKeyPress = StringEditKeyPress
      end
      object DesignNewFieldTrueTextLabel: TLabel
        Left = 8
        Top = 84
        Width = 54
        Height = 13
        Caption = 'True Text'
      end
      object DesignNewFieldTrueTextEdit: TEdit
        Left = 100
        Top = 80
        Width = 96
        Height = 21
        OnExit = StringEditExit
        OnKeyPress = StringEditKeyPress
      end
      object DesignNewFieldFalseTextLabel: TLabel
        Left = 212
        Top = 84
        Width = 60
        Height = 13
        Caption = 'False Text'
      end
      object DesignNewFieldFalseTextEdit: TEdit
        Left = 304
        Top = 80
        Width = 96
        Height = 21
        OnExit = StringEditExit
        OnKeyPress = StringEditKeyPress
      end
      object DesignNewFieldStylesLabel: TLabel
        Left = 8
        Top = 112
        Width = 96
        Height = 13
        Caption = 'New Field Styles'
      end
      object DesignNewFieldStylesBevel: TBevel
        Left = 8
        Top = 128
        Width = 392
        Height = 2
        Shape = bsTopLine
      end
      object DesignNewFieldStylesIntegerLabel: TLabel
        Left = 8
        Top = 140
        Width = 42
        Height = 13
        Caption = 'Integer'
      end
      object DesignNewFieldStylesIntegerEdit: TEdit
        Left = 100
        Top = 136
        Width = 75
        Height = 21
        OnExit = DesignNewFieldStylesIntegerEditExit
        OnKeyPress = DesignNewFieldStylesIntegerEditKeyPress
      end
      object DesignNewFieldStylesIntegerButton: TButton
        Left = 175
        Top = 136
        Width = 21
        Height = 21
        Caption = '...'
        OnClick = DesignNewFieldStylesIntegerButtonClick
      end
      object DesignNewFieldStylesFloatLabel: TLabel
        Left = 212
        Top = 140
        Width = 30
        Height = 13
        Caption = 'Float'
      end
      object DesignNewFieldStylesFloatEdit: TEdit
        Left = 304
        Top = 136
        Width = 75
        Height = 21
        OnExit = DesignNewFieldStylesFloatEditExit
        OnKeyPress = DesignNewFieldStylesFloatEditKeyPress
      end
      object DesignNewFieldStylesFloatButton: TButton
        Left = 379
        Top = 136
        Width = 21
        Height = 21
        Caption = '...'
        OnClick = DesignNewFieldStylesFloatButtonClick
      end
      object DesignNewFieldStylesDecimalLabel: TLabel
        Left = 8
        Top = 164
        Width = 42
        Height = 13
        Caption = 'Decimal'
      end
      object DesignNewFieldStylesDecimalEdit: TEdit
        Left = 100
        Top = 160
        Width = 75
        Height = 21
        OnExit = DesignNewFieldStylesDecimalEditExit
        OnKeyPress = DesignNewFieldStylesDecimalEditKeyPress
      end
      object DesignNewFieldStylesDecimalButton: TButton
        Left = 175
        Top = 160
        Width = 21
        Height = 21
        Caption = '...'
        OnClick = DesignNewFieldStylesDecimalButtonClick
      end
      object DesignNewFieldStylesDateTimeLabel: TLabel
        Left = 212
        Top = 164
        Width = 48
        Height = 13
        Caption = 'DateTime'
      end
      object DesignNewFieldStylesDateTimeEdit: TEdit
        Left = 304
        Top = 160
        Width = 75
        Height = 21
        OnExit = DesignNewFieldStylesDateTimeEditExit
        OnKeyPress = DesignNewFieldStylesDateTimeEditKeyPress
      end
      object DesignNewFieldStylesDateTimeButton: TButton
        Left = 379
        Top = 160
        Width = 21
        Height = 21
        Caption = '...'
        OnClick = DesignNewFieldStylesDateTimeButtonClick
      end
      object DesignNewFieldStylesBooleanLabel: TLabel
        Left = 8
        Top = 188
        Width = 42
        Height = 13
        Caption = 'Boolean'
      end
      object DesignNewFieldStylesBooleanEdit: TEdit
        Left = 100
        Top = 184
        Width = 75
        Height = 21
        OnExit = DesignNewFieldStylesBooleanEditExit
        OnKeyPress = DesignNewFieldStylesBooleanEditKeyPress
      end
      object DesignNewFieldStylesBooleanButton: TButton
        Left = 175
        Top = 184
        Width = 21
        Height = 21
        Caption = '...'
        OnClick = DesignNewFieldStylesBooleanButtonClick
      end
      object SaveDesignOnlyMetaCheckBox: TCheckBox
        Left = 212
        Top = 186
        Width = 184
        Height = 17
        Caption = 'Save Design Only Meta'
        Visible = False
      end
    end
    object SubstitutionsTabSheet: TTabSheet
      Caption = 'Substitutions'
      object SubstitutionsTopPanel: TPanel
        Left = 0
        Top = 0
        Width = 404
        Height = 33
        Align = alTop
        BevelOuter = bvNone
        object SubstitutionCharLabel: TLabel
          Left = 8
          Top = 12
          Width = 84
          Height = 13
          Caption = 'Substitution Char'
        end
        object SubstitutionCharEdit: TEdit
          Left = 112
          Top = 8
          Width = 34
          Height = 21
          OnExit = CharEditExit
          OnKeyPress = CharEditKeyPress
        end
        object SubstitutionsEnabledCheckBox: TCheckBox
          Left = 148
          Top = 10
          Width = 80
          Height = 17
          Caption = 'Enabled'
          OnClick = CheckBoxClick
        end
      end
      object SubstitutionsListPanel: TPanel
        Left = 0
        Top = 33
        Width = 120
        Height = 178
        Align = alLeft
        BevelOuter = bvNone
        object SubstitutionsLabel: TLabel
          Left = 0
          Top = 0
          Width = 120
          Height = 13
          Align = alTop
          Caption = 'Substitutions'
        end
        object SubstitutionsButtonGroup: TButtonGroup
          Left = 0
          Top = 13
          Width = 120
          Height = 134
          Align = alClient
          ButtonOptions = [gboFullSize, gboShowCaptions]
          OnClick = SubstitutionsButtonGroupClick
        end
        object SubstitutionAddRemovePanel: TPanel
          Left = 0
          Top = 147
          Width = 120
          Height = 31
          Align = alBottom
          BevelOuter = bvNone
          object SubstitutionsAddButton: TButton
            Left = 2
            Top = 3
            Width = 56
            Height = 25
            Caption = 'Add'
            OnClick = SubstitutionsAddButtonClick
          end
          object SubstitutionsRemoveButton: TButton
            Left = 62
            Top = 3
            Width = 56
            Height = 25
            Caption = 'Remove'
            OnClick = SubstitutionsRemoveButtonClick
          end
        end
      end
      object SubstitutionsSplitter: TSplitter
        Left = 120
        Top = 33
        Width = 3
        Height = 178
        Align = alLeft
      end
      object SubstitutionPropertiesPanel: TPanel
        Left = 123
        Top = 33
        Width = 281
        Height = 178
        Align = alClient
        BevelOuter = bvNone
        object SubstitutionTokenLabel: TLabel
          Left = 8
          Top = 12
          Width = 30
          Height = 13
          Caption = 'Token'
        end
        object SubstitutionTokenEdit: TEdit
          Left = 72
          Top = 8
          Width = 34
          Height = 21
          OnExit = SubstitutionTokenEditExit
          OnKeyPress = SubstitutionTokenEditKeyPress
        end
        object SubstitutionValueBevel: TBevel
          Left = 8
          Top = 36
          Width = 256
          Height = 2
          Shape = bsTopLine
        end
        object SubstitutionValueLabel: TLabel
          Left = 8
          Top = 40
          Width = 30
          Height = 13
          Caption = 'Value'
        end
        object SubstitutionTypeStringRadioButton: TRadioButton
          Left = 8
          Top = 58
          Width = 60
          Height = 17
          Caption = 'String'
          OnClick = SubstitutionTypeStringRadioButtonClick
        end
        object SubstitutionStringValueEdit: TEdit
          Left = 72
          Top = 56
          Width = 100
          Height = 21
          OnEnter = SubstitutionStringValueEditEnter
          OnExit = SubstitutionStringValueEditExit
          OnKeyPress = SubstitutionStringValueEditKeyPress
        end
        object SubstitutionTypeCharRadioButton: TRadioButton
          Left = 8
          Top = 82
          Width = 60
          Height = 17
          Caption = 'Char'
          OnClick = SubstitutionTypeCharRadioButtonClick
        end
        object SubstitutionCharValueEdit: TEdit
          Left = 72
          Top = 80
          Width = 34
          Height = 21
          OnEnter = SubstitutionCharValueEditEnter
          OnExit = SubstitutionCharValueEditExit
          OnKeyPress = SubstitutionCharValueEditKeyPress
        end
        object SubstitutionTypeAutoEndOfLineRadioButton: TRadioButton
          Left = 8
          Top = 106
          Width = 90
          Height = 17
          Caption = 'End of Line'
          OnClick = SubstitutionTypeAutoEndOfLineRadioButtonClick
        end
        object SubstitutionTypeXmlCharLessThanRadioButton: TRadioButton
          Left = 184
          Top = 58
          Width = 80
          Height = 17
          Caption = '<'
          OnClick = SubstitutionTypeXmlCharLessThanRadioButtonClick
        end
        object SubstitutionTypeXmlCharGreaterThanRadioButton: TRadioButton
          Left = 184
          Top = 78
          Width = 80
          Height = 17
          Caption = '>'
          OnClick = SubstitutionTypeXmlCharGreaterThanRadioButtonClick
        end
        object SubstitutionTypeXmlCharAmpersandRadioButton: TRadioButton
          Left = 184
          Top = 98
          Width = 80
          Height = 17
          Caption = '&&'
          OnClick = SubstitutionTypeXmlCharAmpersandRadioButtonClick
        end
        object SubstitutionTypeXmlCharApostropheRadioButton: TRadioButton
          Left = 184
          Top = 118
          Width = 80
          Height = 17
          Caption = ''''
          OnClick = SubstitutionTypeXmlCharApostropheRadioButtonClick
        end
        object SubstitutionTypeXmlCharQuotationMarkRadioButton: TRadioButton
          Left = 184
          Top = 138
          Width = 80
          Height = 17
          Caption = '"'
          OnClick = SubstitutionTypeXmlCharQuotationMarkRadioButtonClick
        end
      end
    end
    object FileTabSheet: TTabSheet
      Caption = 'File'
      object FilePanel: TPanel
        Left = 0
        Top = 0
        Width = 404
        Height = 148
        Align = alTop
        BevelOuter = bvNone
        object FileNoteLabel: TLabel
          AutoSize = False
          Left = 8
          Top = 8
          Width = 392
          Height = 17
          Caption = 'Note: these properties are held in the text file''s declaration.'
        end
        object DeclarationLabel: TLabel
          Left = 8
          Top = 32
          Width = 66
          Height = 13
          Caption = 'Declaration'
        end
        object DeclaredCheckBox: TCheckBox
          Left = 16
          Top = 52
          Width = 120
          Height = 17
          Caption = 'Declared'
          OnClick = CheckBoxClick
        end
        object MetaReferenceTypeLabel: TLabel
          Left = 16
          Top = 80
          Width = 116
          Height = 13
          Caption = 'Meta Reference Type'
        end
        object MetaReferenceTypeComboBox: TComboBoxEx
          Left = 140
          Top = 76
          Width = 96
          Height = 22
          Style = csExDropDownList
          OnChange = ComboBoxChange
        end
        object MetaReferenceLabel: TLabel
          Left = 16
          Top = 104
          Width = 100
          Height = 13
          Caption = 'Meta Reference'
        end
        object MetaReferenceEdit: TEdit
          Left = 140
          Top = 100
          Width = 256
          Height = 21
          OnExit = StringEditExit
          OnKeyPress = StringEditKeyPress
        end
        object FileParametersLabel: TLabel
          Left = 8
          Top = 132
          Width = 60
          Height = 13
          Caption = 'Parameters'
        end
      end
      object FileParametersValueListEditor: TValueListEditor
        Left = 0
        Top = 148
        Width = 404
        Height = 63
        Align = alClient
      end
    end
  end
end
