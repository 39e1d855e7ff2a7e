object OptionsForm: TOptionsForm
  Left = 0
  Top = 0
  Width = 540
  Height = 440
  Caption = 'Options'
  OnClose = FormClose
  OnCreate = FormCreate
  object PageControl: TPageControl
    Left = 0
    Top = 0
    Width = 524
    Height = 361
    Align = alClient
    object MetaTabSheet: TTabSheet
      Caption = 'Meta'
      object MetaIndentationLabel: TLabel
        Left = 24
        Top = 84
        Width = 56
        Height = 13
        Caption = 'Indentation'
      end
      object MetaIndentCharLabel: TLabel
        Left = 24
        Top = 112
        Width = 80
        Height = 13
        Caption = 'Indent character'
      end
      object EmbeddedMetaMarginLabel: TLabel
        Left = 8
        Top = 140
        Width = 110
        Height = 13
        Caption = 'Embedded meta margin'
      end
      object IgnoreDeclaredMetaCheckBox: TCheckBox
        Left = 8
        Top = 8
        Width = 300
        Height = 17
        Caption = 'Ignore declared meta'
      end
      object ResetMetaForNewOpenTextCheckBox: TCheckBox
        Left = 8
        Top = 32
        Width = 300
        Height = 17
        Caption = 'Reset meta for new or opened text'
      end
      object IndentMetaXmlCheckBox: TCheckBox
        Left = 8
        Top = 56
        Width = 300
        Height = 17
        Caption = 'Indent meta XML'
      end
      object MetaIndentationEdit: TEdit
        Left = 144
        Top = 80
        Width = 50
        Height = 21
        OnExit = IntegerEditExit
        OnKeyPress = IntegerEditKeyPress
      end
      object MetaIndentCharComboBox: TComboBoxEx
        Left = 144
        Top = 108
        Width = 100
        Height = 22
        Style = csExDropDownList
      end
      object EmbeddedMetaMarginEdit: TEdit
        Left = 144
        Top = 136
        Width = 50
        Height = 21
        OnExit = IntegerEditExit
        OnKeyPress = IntegerEditKeyPress
      end
      object SaveDesignOnlyMetaCheckBox: TCheckBox
        Left = 8
        Top = 168
        Width = 300
        Height = 17
        Caption = 'Save design-only meta'
      end
      object SaveMetaWithExplicitIndicesCheckBox: TCheckBox
        Left = 8
        Top = 192
        Width = 300
        Height = 17
        Caption = 'Save meta with explicit indices'
      end
    end
    object ControlsTabSheet: TTabSheet
      Caption = 'Controls'
      object DefaultNonViewableCharacterFormatLabel: TLabel
        Left = 8
        Top = 12
        Width = 130
        Height = 13
        Caption = 'Non-viewable characters'
      end
      object DisplayCultureLabel: TLabel
        Left = 8
        Top = 40
        Width = 72
        Height = 13
        Caption = 'Display culture'
      end
      object DisplayEncodingLabel: TLabel
        Left = 8
        Top = 68
        Width = 82
        Height = 13
        Caption = 'Display encoding'
      end
      object DefaultNonViewableCharacterFormatComboBox: TComboBoxEx
        Left = 152
        Top = 8
        Width = 120
        Height = 22
        Style = csExDropDownList
      end
      object DisplayCultureComboBox: TComboBoxEx
        Left = 144
        Top = 36
        Width = 120
        Height = 22
        Style = csExDropDownList
      end
      object NamedDisplayCultureEdit: TEdit
        Left = 272
        Top = 36
        Width = 100
        Height = 21
        OnExit = NamedDisplayCultureEditExit
        OnKeyPress = NamedDisplayCultureEditKeyPress
      end
      object DisplayEncodingComboBox: TComboBoxEx
        Left = 144
        Top = 64
        Width = 120
        Height = 22
        Style = csExDropDownList
      end
      object NamedDisplayEncodingEdit: TEdit
        Left = 272
        Top = 64
        Width = 100
        Height = 21
        OnExit = NamedDisplayEncodingEditExit
        OnKeyPress = NamedDisplayEncodingEditKeyPress
      end
    end
    object TextTabSheet: TTabSheet
      Caption = 'Text'
      object TextFontGroupBox: TGroupBox
        Left = 8
        Top = 8
        Width = 500
        Height = 110
        Caption = 'Font'
        object TextFontExampleMemo: TMemo
          Left = 8
          Top = 20
          Width = 380
          Height = 80
          Lines.Strings = (
            'AaBbCcXxYyZz 0123456789')
          ReadOnly = True
        end
        object TextFontSelectButton: TButton
          Left = 400
          Top = 20
          Width = 90
          Height = 25
          Caption = 'Select...'
          OnClick = TextFontSelectButtonClick
        end
        object TextFontResetButton: TButton
          Left = 400
          Top = 52
          Width = 90
          Height = 25
          Caption = 'Reset'
          OnClick = TextFontResetButtonClick
        end
      end
      object ColorTextCheckBox: TCheckBox
        Left = 8
        Top = 128
        Width = 300
        Height = 17
        Caption = 'Colour text'
      end
      object WrapTextCheckBox: TCheckBox
        Left = 8
        Top = 152
        Width = 300
        Height = 17
        Caption = 'Wrap text'
      end
      object TextTrackMouseCheckBox: TCheckBox
        Left = 8
        Top = 176
        Width = 300
        Height = 17
        Caption = 'Track mouse'
      end
      object TextTrackCursorCheckBox: TCheckBox
        Left = 8
        Top = 200
        Width = 300
        Height = 17
        Caption = 'Track cursor'
      end
    end
    object GridTabSheet: TTabSheet
      Caption = 'Grid'
      object GridNullTextLabel: TLabel
        Left = 8
        Top = 252
        Width = 44
        Height = 13
        Caption = 'Null text'
      end
      object FontGroupBox: TGroupBox
        Left = 8
        Top = 8
        Width = 500
        Height = 84
        Caption = 'Font'
        object GridFontExampleEdit: TEdit
          Left = 8
          Top = 20
          Width = 380
          Height = 21
          ReadOnly = True
          Text = 'AaBbCcXxYyZz 0123456789'
        end
        object GridFontSelectButton: TButton
          Left = 400
          Top = 20
          Width = 90
          Height = 25
          Caption = 'Select...'
          OnClick = GridFontSelectButtonClick
        end
        object GridFontResetButton: TButton
          Left = 400
          Top = 52
          Width = 90
          Height = 25
          Caption = 'Reset'
          OnClick = GridFontResetButtonClick
        end
      end
      object GridHorizontalLinesVisibleCheckBox: TCheckBox
        Left = 8
        Top = 100
        Width = 240
        Height = 17
        Caption = 'Horizontal lines'
      end
      object GridVerticalLinesVisibleCheckBox: TCheckBox
        Left = 8
        Top = 124
        Width = 240
        Height = 17
        Caption = 'Vertical lines'
      end
      object FixedHeadingRowsCheckBox: TCheckBox
        Left = 8
        Top = 148
        Width = 240
        Height = 17
        Caption = 'Fixed heading rows'
      end
      object GridShowFieldNamesIfNoFixedHeadingRowsCheckBox: TCheckBox
        Left = 8
        Top = 172
        Width = 240
        Height = 17
        Caption = 'Field names if no fixed heading rows'
      end
      object GridTrackMouseCheckBox: TCheckBox
        Left = 8
        Top = 196
        Width = 240
        Height = 17
        Caption = 'Track mouse'
      end
      object GridTrackCursorCheckBox: TCheckBox
        Left = 8
        Top = 220
        Width = 240
        Height = 17
        Caption = 'Track cursor'
      end
      object GridNullTextEdit: TEdit
        Left = 72
        Top = 248
        Width = 100
        Height = 21
      end
      object GridRowHeightGroupBox: TGroupBox
        Left = 264
        Top = 100
        Width = 244
        Height = 80
        Caption = 'Row height'
        object GridRowHeightPixelsLabel: TLabel
          Left = 156
          Top = 48
          Width = 30
          Height = 13
          Caption = 'pixels'
        end
        object GridRowHeightAutoRadioButton: TRadioButton
          Left = 8
          Top = 20
          Width = 100
          Height = 17
          Caption = 'Automatic'
          OnClick = GridRowHeightAutoRadioButtonClick
        end
        object GridRowHeightManualRadioButton: TRadioButton
          Left = 8
          Top = 46
          Width = 80
          Height = 17
          Caption = 'Manual'
          OnClick = GridRowHeightManualRadioButtonClick
        end
        object GridRowHeightEdit: TEdit
          Left = 96
          Top = 44
          Width = 54
          Height = 21
          OnEnter = GridRowHeightEditEnter
          OnExit = GridRowHeightEditExit
          OnKeyPress = GridRowHeightEditKeyPress
        end
      end
    end
    object ColoursTabSheet: TTabSheet
      Caption = 'Colours'
      object ColoursLeftPanel: TPanel
        Left = 0
        Top = 0
        Width = 220
        Height = 333
        Align = alLeft
        BevelOuter = bvNone
        object ColoursButtonGroup: TButtonGroup
          Left = 0
          Top = 0
          Width = 220
          Height = 300
          Align = alClient
          OnButtonClicked = ColoursButtonGroupButtonClicked
          OnKeyDown = ColoursButtonGroupKeyDown
        end
        object ColoursLeftBottomPanel: TPanel
          Left = 0
          Top = 300
          Width = 220
          Height = 33
          Align = alBottom
          BevelOuter = bvNone
          object ColoursLoadSchemeButton: TButton
            Left = 4
            Top = 4
            Width = 100
            Height = 25
            Caption = 'Load Scheme...'
            OnClick = ColoursLoadSchemeButtonClick
          end
          object ColoursSaveSchemeButton: TButton
            Left = 112
            Top = 4
            Width = 100
            Height = 25
            Caption = 'Save Scheme...'
            OnClick = ColoursSaveSchemeButtonClick
          end
        end
      end
      object ColoursPropertyPanel: TPanel
        Left = 220
        Top = 0
        Width = 296
        Height = 333
        Align = alClient
        BevelOuter = bvNone
        object ColourItemLabel: TLabel
          Left = 8
          Top = 8
          Width = 24
          Height = 13
          Caption = 'Item'
        end
        object ColourBackgroundLabel: TLabel
          Left = 8
          Top = 36
          Width = 56
          Height = 13
          Caption = 'Background'
        end
        object ColourFontLabel: TLabel
          Left = 8
          Top = 64
          Width = 22
          Height = 13
          Caption = 'Font'
        end
        object ColourFontStyleLabel: TLabel
          Left = 8
          Top = 92
          Width = 48
          Height = 13
          Caption = 'Font style'
        end
        object BackgroundColorBox: TColorBox
          Left = 80
          Top = 32
          Width = 150
          Height = 22
          OnChange = ColorBoxChange
        end
        object FontColorBox: TColorBox
          Left = 80
          Top = 60
          Width = 150
          Height = 22
          OnChange = ColorBoxChange
        end
        object ColourBoldFontStyleCheckBox: TCheckBox
          Left = 80
          Top = 92
          Width = 97
          Height = 17
          Caption = 'Bold'
          OnClick = ColorFontStyleCheckBoxClick
        end
        object ColourItalicFontStyleCheckBox: TCheckBox
          Left = 80
          Top = 112
          Width = 97
          Height = 17
          Caption = 'Italic'
          OnClick = ColorFontStyleCheckBoxClick
        end
        object ColourUnderlineFontStyleCheckBox: TCheckBox
          Left = 80
          Top = 132
          Width = 97
          Height = 17
          Caption = 'Underline'
          OnClick = ColorFontStyleCheckBoxClick
        end
        object ColourStrikeOutFontStyleCheckBox: TCheckBox
          Left = 80
          Top = 152
          Width = 97
          Height = 17
          Caption = 'Strike out'
          OnClick = ColorFontStyleCheckBoxClick
        end
        object ColourExampleMemo: TMemo
          Left = 8
          Top = 180
          Width = 280
          Height = 60
          Lines.Strings = (
            'Example')
          ReadOnly = True
        end
      end
    end
    object OtherTabSheet: TTabSheet
      Caption = 'Other'
      object SourceOnNewOpenTextNoteLabel: TLabel
        Left = 8
        Top = 152
        Width = 300
        Height = 13
        Caption = 'The source is chosen when text is created or opened.'
      end
      object NumberFromZeroCheckBox: TCheckBox
        Left = 8
        Top = 8
        Width = 300
        Height = 17
        Caption = 'Number lines and positions from zero'
      end
      object SourceOnNewOpenTextGroupBox: TGroupBox
        Left = 8
        Top = 32
        Width = 300
        Height = 114
        Caption = 'Source on new or opened text'
        object CurrentSourceRadioButton: TRadioButton
          Left = 8
          Top = 20
          Width = 140
          Height = 17
          Caption = 'Current'
          OnClick = CurrentSourceRadioButtonClick
        end
        object AllReadOnlySourceRadioButton: TRadioButton
          Left = 8
          Top = 42
          Width = 140
          Height = 17
          Caption = 'All read-only'
          OnClick = AllReadOnlySourceRadioButtonClick
        end
        object TextSourceRadioButton: TRadioButton
          Left = 8
          Top = 64
          Width = 140
          Height = 17
          Caption = 'Text'
          OnClick = TextSourceRadioButtonClick
        end
        object TextSourceLatchedCheckBox: TCheckBox
          Left = 156
          Top = 64
          Width = 100
          Height = 17
          Caption = 'Latched'
          OnClick = TextSourceLatchedCheckBoxClick
        end
        object GridSourceRadioButton: TRadioButton
          Left = 8
          Top = 86
          Width = 140
          Height = 17
          Caption = 'Grid'
          OnClick = GridSourceRadioButtonClick
        end
        object GridSourceLatchedCheckBox: TCheckBox
          Left = 156
          Top = 86
          Width = 100
          Height = 17
          Caption = 'Latched'
          OnClick = GridSourceLatchedCheckBoxClick
        end
      end
    end
  end
  object BottomPanel: TPanel
    Left = 0
    Top = 361
    Width = 524
    Height = 41
    Align = alBottom
    BevelOuter = bvNone
    object OkButton: TButton
      Left = 352
      Top = 8
      Width = 75
      Height = 25
      Action = OkAction
      ModalResult = 1
    end
    object CancelButton: TButton
      Left = 440
      Top = 8
      Width = 75
      Height = 25
      Caption = 'Cancel'
      ModalResult = 2
    end
  end
  object ActionList: TActionList
    object OkAction: TAction
      Caption = 'OK'
      OnExecute = OkActionExecute
      OnUpdate = OkActionUpdate
    end
  end
  object FontDialog: TFontDialog
  end
end
