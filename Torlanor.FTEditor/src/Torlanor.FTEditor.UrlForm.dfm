object UrlForm: TUrlForm
  Left = 0
  Top = 0
  Width = 440
  Height = 120
  Caption = 'Open from URL'
  OnCreate = FormCreate
  object UrlLabel: TLabel
    Left = 8
    Top = 12
    Width = 20
    Height = 13
    Caption = 'URL'
  end
  object UrlEdit: TEdit
    Left = 40
    Top = 8
    Width = 376
    Height = 21
    Text = 'http://'
  end
  object OkButton: TButton
    Left = 260
    Top = 40
    Width = 75
    Height = 25
    Action = OkAction
    ModalResult = 1
  end
  object CancelButton: TButton
    Left = 341
    Top = 40
    Width = 75
    Height = 25
    Caption = 'Cancel'
    ModalResult = 2
  end
  object ActionList: TActionList
    object OkAction: TAction
      Caption = 'OK'
      OnExecute = OkActionExecute
      OnUpdate = OkActionUpdate
    end
  end
end
