object MainForm: TMainForm
  Left = 0
  Top = 0
  Width = 800
  Height = 600
  Caption = 'FTEditor'
  OnCreate = FormCreate
  OnDestroy = FormDestroy
  OnShow = FormShow
  object ActionMainMenuBar: TActionMainMenuBar
    Left = 0
    Top = 0
    Width = 784
    Height = 24
    Align = alTop
  end
  object MainMenuPanel: TPanel
    Left = 0
    Top = 24
    Width = 784
    Height = 30
    Align = alTop
    BevelOuter = bvNone
    object LayoutConfigurationsLabel: TLabel
      Left = 8
      Top = 8
      Width = 36
      Height = 13
      Caption = 'Layout'
    end
    object LayoutConfigurationsComboBox: TComboBoxEx
      Left = 48
      Top = 4
      Width = 150
      Height = 22
      Style = csExDropDownList
      OnChange = LayoutConfigurationsComboBoxChange
    end
    object ConfigureLayoutButton: TButton
      Left = 204
      Top = 3
      Width = 75
      Height = 23
      Caption = 'Configure...'
      OnClick = ConfigureLayoutButtonClick
    end
    object AutoParseCheckBox: TCheckBox
      Left = 292
      Top = 7
      Width = 100
      Height = 17
      Caption = 'Auto Parse'
      OnClick = AutoParseCheckBoxClick
    end
    object AutoGenerateCheckBox: TCheckBox
      Left = 400
      Top = 7
      Width = 120
      Height = 17
      Caption = 'Auto Generate'
      OnClick = AutoGenerateCheckBoxClick
    end
  end
  object MouseOverPanelSplitter: TSplitter
    Left = 0
    Top = 490
    Width = 784
    Height = 3
    Align = alBottom
    OnMoved = MouseOverPanelSplitterMoved
  end
  object MouseOverPanel: TFlowPanel
    Left = 0
    Top = 493
    Width = 784
    Height = 50
    Align = alBottom
    object MouseOverLineNrPanel: TPanel
      Left = 1
      Top = 1
      Width = 72
      Height = 23
      BevelOuter = bvNone
      object MouseOverLineNrLabel: TLabel
        Left = 2
        Top = 5
        Width = 24
        Height = 13
        Caption = 'Line'
      end
      object MouseOverLineNrEdit: TEdit
        Left = 30
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object MouseOverLinePosPanel: TPanel
      Left = 73
      Top = 1
      Width = 96
      Height = 23
      BevelOuter = bvNone
      object MouseOverLinePosLabel: TLabel
        Left = 2
        Top = 5
        Width = 48
        Height = 13
        Caption = 'Line Pos'
      end
      object MouseOverLinePosEdit: TEdit
        Left = 54
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object MouseOverFilePosPanel: TPanel
      Left = 169
      Top = 1
      Width = 96
      Height = 23
      BevelOuter = bvNone
      object MouseOverFilePosLabel: TLabel
        Left = 2
        Top = 5
        Width = 48
        Height = 13
        Caption = 'File Pos'
      end
      object MouseOverFilePosEdit: TEdit
        Left = 54
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object MouseOverFieldNamePanel: TPanel
      Left = 265
      Top = 1
      Width = 118
      Height = 23
      BevelOuter = bvNone
      object MouseOverFieldNameLabel: TLabel
        Left = 2
        Top = 5
        Width = 30
        Height = 13
        Caption = 'Field'
      end
      object MouseOverFieldNameEdit: TEdit
        Left = 36
        Top = 1
        Width = 80
        Height = 21
        ReadOnly = True
      end
    end
    object MouseOverFieldIndexPanel: TPanel
      Left = 383
      Top = 1
      Width = 102
      Height = 23
      BevelOuter = bvNone
      object MouseOverFieldIndexLabel: TLabel
        Left = 2
        Top = 5
        Width = 54
        Height = 13
        Caption = 'Field Idx'
      end
      object MouseOverFieldIndexEdit: TEdit
        Left = 60
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object MouseOverFieldValuePanel: TPanel
      Left = 485
      Top = 1
      Width = 138
      Height = 23
      BevelOuter = bvNone
      object MouseOverFieldValueLabel: TLabel
        Left = 2
        Top = 5
        Width = 30
        Height = 13
        Caption = 'Value'
      end
      object MouseOverFieldValueEdit: TEdit
        Left = 36
        Top = 1
        Width = 100
        Height = 21
        ReadOnly = True
      end
    end
    object MouseOverFieldPosPanel: TPanel
      Left = 623
      Top = 1
      Width = 102
      Height = 23
      BevelOuter = bvNone
      object MouseOverFieldPosLabel: TLabel
        Left = 2
        Top = 5
        Width = 54
        Height = 13
        Caption = 'Field Pos'
      end
      object MouseOverFieldPosEdit: TEdit
        Left = 60
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object MouseOverSeqNamePanel: TPanel
      Left = 1
      Top = 24
      Width = 144
      Height = 23
      BevelOuter = bvNone
      object MouseOverSeqNameLabel: TLabel
        Left = 2
        Top = 5
        Width = 48
        Height = 13
        Caption = 'Sequence'
      end
      object MouseOverSeqNameEdit: TEdit
        Left = 62
        Top = 1
        Width = 80
        Height = 21
        ReadOnly = True
      end
    end
    object MouseOverItemIndexPanel: TPanel
      Left = 137
      Top = 24
      Width = 96
      Height = 23
      BevelOuter = bvNone
      object MouseOverItemIndexLabel: TLabel
        Left = 2
        Top = 5
        Width = 48
        Height = 13
        Caption = 'Item Idx'
      end
      object MouseOverItemIndexEdit: TEdit
        Left = 54
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object MouseOverFieldTextPanel: TPanel
      Left = 233
      Top = 24
      Width = 132
      Height = 23
      BevelOuter = bvNone
      object MouseOverFieldTextLabel: TLabel
        Left = 2
        Top = 5
        Width = 24
        Height = 13
        Caption = 'Text'
      end
      object MouseOverFieldTextEdit: TEdit
        Left = 30
        Top = 1
        Width = 100
        Height = 21
        ReadOnly = True
      end
    end
    object MouseOverRecordNrPanel: TPanel
      Left = 365
      Top = 24
      Width = 84
      Height = 23
      BevelOuter = bvNone
      object MouseOverRecordNrLabel: TLabel
        Left = 2
        Top = 5
        Width = 36
        Height = 13
        Caption = 'Record'
      end
      object MouseOverRecordNrEdit: TEdit
        Left = 42
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object MouseOverTableNrPanel: TPanel
      Left = 449
      Top = 24
      Width = 78
      Height = 23
      BevelOuter = bvNone
      object MouseOverTableNrLabel: TLabel
        Left = 2
        Top = 5
        Width = 30
        Height = 13
        Caption = 'Table'
      end
      object MouseOverTableNrEdit: TEdit
        Left = 36
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object MouseOverFieldHeadingPanel: TPanel
      Left = 527
      Top = 24
      Width = 136
      Height = 23
      BevelOuter = bvNone
      object MouseOverFieldHeadingLabel: TLabel
        Left = 2
        Top = 5
        Width = 42
        Height = 13
        Caption = 'Heading'
      end
      object MouseOverFieldHeadingEdit: TEdit
        Left = 54
        Top = 1
        Width = 80
        Height = 21
        ReadOnly = True
      end
    end
  end
  object StatusBar: TStatusBar
    Left = 0
    Top = 538
    Width = 784
    Height = 24
    Align = alBottom
    Panels = <
      item
        Width = 40
      end
      item
        Width = 40
      end
      item
        Width = 45
      end
      item
        Width = 35
      end
      item
        Style = psOwnerDraw
        Width = 200
      end
      item
        Width = 200
      end>
    OnDrawPanel = StatusBarDrawPanel
    OnHint = StatusBarHint
  end
  object ActionManager: TActionManager
    ActionBars = <
      item
        Items = <
          item
            Items = <
              item
                Action = NewTextAction
              end
              item
                Action = OpenTextAction
              end
              item
                Action = OpenTextFromUrlAction
              end
              item
                Action = SaveTextAction
              end
              item
                Action = SaveTextAsAction
              end
              item
                Action = GenerateAction
              end
              item
                Action = GenerateAsAction
              end
              item
                Action = ExitAction
              end>
            Caption = '&File'
          end
          item
            Items = <
              item
                Action = CutAction
              end
              item
                Action = CopyAction
              end
              item
                Action = PasteAction
              end
              item
                Action = SelectAllAction
              end>
            Caption = '&Edit'
          end
          item
            Items = <
              item
                Action = OpenMetaAction
              end
              item
                Action = OpenMetaFromUrlAction
              end
              item
                Action = SaveMetaToReferenceAction
              end
              item
                Action = SaveMetaAsAction
              end
              item
                Action = ResetMetaAction
              end>
            Caption = '&Meta'
          end
          item
            Items = <
              item
                Action = MouseOverPanelVisibleAction
              end>
            Caption = '&View'
          end
          item
            Items = <
              item
                Action = OptionsAction
              end
              item
                Action = CustomizeActionBarsAction
              end>
            Caption = '&Tools'
          end
          item
            Items = <
              item
                Action = HelpAction
              end
              item
                Action = AboutAction
              end>
            Caption = '&Help'
          end>
        ActionBar = ActionMainMenuBar
      end>
    object NewTextAction: TAction
      Category = 'File'
      Caption = '&New Text'
      ShortCut = 16462
      OnExecute = NewTextActionExecute
    end
    object OpenTextAction: TFileOpen
      Category = 'File'
      Caption = '&Open Text...'
      Dialog.DefaultExt = 'ftx'
      Dialog.Filter = 'Text Files (*.ftx, *.txt, *.csv)|*.ftx;*.txt;*.csv|Fielded Text File (*.ftx)|*.ftx|All Files (*.*)|*.*'
      ShortCut = 16463
      OnAccept = OpenTextActionAccept
    end
    object OpenTextFromUrlAction: TAction
      Category = 'File'
      Caption = 'Open Text from &URL...'
      OnExecute = OpenTextFromUrlActionExecute
    end
    object SaveTextAction: TAction
      Category = 'File'
      Caption = '&Save Text'
      ShortCut = 16467
      OnExecute = SaveTextActionExecute
      OnUpdate = SaveTextActionUpdate
    end
    object SaveTextAsAction: TFileSaveAs
      Category = 'File'
      Caption = 'Save Text &As...'
      Dialog.DefaultExt = 'ftx'
      Dialog.Filter = 'Text Files (*.ftx, *.txt, *.csv)|*.ftx;*.txt;*.csv|Fielded Text File (*.ftx)|*.ftx|All Files (*.*)|*.*'
      OnAccept = SaveTextAsActionAccept
    end
    object GenerateAction: TAction
      Category = 'File'
      Caption = '&Generate Text'
      OnExecute = GenerateActionExecute
      OnUpdate = GenerateActionUpdate
    end
    object GenerateAsAction: TFileSaveAs
      Category = 'File'
      Caption = 'Generate Text As...'
      Dialog.DefaultExt = 'ftx'
      Dialog.Filter = 'Text Files (*.ftx, *.txt, *.csv)|*.ftx;*.txt;*.csv|Fielded Text File (*.ftx)|*.ftx|All Files (*.*)|*.*'
      OnAccept = GenerateAsActionAccept
    end
    object ExitAction: TFileExit
      Category = 'File'
      Caption = 'E&xit'
    end
    object CutAction: TEditCut
      Category = 'Edit'
      Caption = 'Cu&t'
      ShortCut = 16472
    end
    object CopyAction: TEditCopy
      Category = 'Edit'
      Caption = '&Copy'
      ShortCut = 16451
    end
    object PasteAction: TEditPaste
      Category = 'Edit'
      Caption = '&Paste'
      ShortCut = 16470
    end
    object SelectAllAction: TEditSelectAll
      Category = 'Edit'
      Caption = 'Select &All'
      ShortCut = 16449
    end
    object OpenMetaAction: TFileOpen
      Category = 'Meta'
      Caption = '&Open Meta...'
      Dialog.DefaultExt = 'ftm'
      Dialog.Filter = 'Fielded Text Meta File (*.ftm)|*.ftm|XML File (*.xml)|*.xml|All Files (*.*)|*.*'
      OnAccept = OpenMetaActionAccept
    end
    object OpenMetaFromUrlAction: TAction
      Category = 'Meta'
      Caption = 'Open Meta from &URL...'
      OnExecute = OpenMetaFromUrlActionExecute
    end
    object SaveMetaToReferenceAction: TAction
      Category = 'Meta'
      Caption = '&Save Meta to Reference'
      OnExecute = SaveMetaToReferenceActionExecute
      OnUpdate = SaveMetaToReferenceActionUpdate
    end
    object SaveMetaAsAction: TFileSaveAs
      Category = 'Meta'
      Caption = 'Save Meta &As...'
      Dialog.DefaultExt = 'ftm'
      Dialog.Filter = 'Fielded Text Meta File (*.ftm)|*.ftm|XML File (*.xml)|*.xml|All Files (*.*)|*.*'
      OnAccept = SaveMetaAsActionAccept
    end
    object ResetMetaAction: TAction
      Category = 'Meta'
      Caption = '&Reset Meta'
      OnExecute = ResetMetaActionExecute
    end
    object MouseOverPanelVisibleAction: TAction
      Category = 'View'
      Caption = '&Mouse Over Panel'
      AutoCheck = True
      OnExecute = MouseOverPanelVisibleActionExecute
      OnUpdate = MouseOverPanelVisibleActionUpdate
    end
    object OptionsAction: TAction
      Category = 'Tools'
      Caption = '&Options...'
      OnExecute = OptionsActionExecute
    end
    object CustomizeActionBarsAction: TCustomizeActionBars
      Category = 'Tools'
      Caption = '&Customize...'
    end
    object HelpAction: TBrowseURL
      Category = 'Help'
      Caption = '&Help'
      ShortCut = 112
      URL = 'http://www.torlanor.example/FieldedTextEditor.html'
    end
    object AboutAction: TAction
      Category = 'Help'
      Caption = '&About...'
      OnExecute = AboutActionExecute
    end
  end
end
