object ColorSchemaForm: TColorSchemaForm
  Left = 0
  Top = 0
  Width = 320
  Height = 360
  Caption = 'Color Schema'
  OnClose = FormClose
  OnCreate = FormCreate
  object SchemaButtonGroup: TButtonGroup
    Left = 0
    Top = 0
    Width = 304
    Height = 252
    Align = alClient
    OnButtonClicked = SchemaButtonGroupButtonClicked
    OnKeyDown = SchemaButtonGroupKeyDown
  end
  object BottomPanel: TPanel
    Left = 0
    Top = 252
    Width = 304
    Height = 70
    Align = alBottom
    BevelOuter = bvNone
    object SelectedPanel: TPanel
      Left = 0
      Top = 0
      Width = 304
      Height = 30
      Align = alTop
      BevelOuter = bvNone
      object LoadSaveAsLabel: TLabel
        Left = 8
        Top = 9
        Width = 40
        Height = 13
        Caption = 'Lo&ad'
      end
      object SelectedEdit: TEdit
        Left = 64
        Top = 5
        Width = 232
        Height = 21
      end
    end
    object LoadSaveButton: TButton
      Left = 8
      Top = 38
      Width = 75
      Height = 25
    end
    object DeleteButton: TButton
      Left = 92
      Top = 38
      Width = 75
      Height = 25
      Action = DeleteAction
    end
    object CancelButton: TButton
      Left = 221
      Top = 38
      Width = 75
      Height = 25
      Caption = 'Cancel'
      ModalResult = 2
    end
  end
  object ActionList: TActionList
    object LoadAction: TAction
      Caption = '&Load'
      OnExecute = LoadSaveActionExecute
      OnUpdate = LoadActionUpdate
    end
    object SaveAction: TAction
      Caption = '&Save'
      OnExecute = LoadSaveActionExecute
      OnUpdate = SaveDeleteActionUpdate
    end
    object DeleteAction: TAction
      Caption = '&Delete'
      OnExecute = DeleteActionExecute
      OnUpdate = SaveDeleteActionUpdate
    end
  end
end
