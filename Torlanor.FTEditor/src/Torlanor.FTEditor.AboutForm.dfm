object AboutForm: TAboutForm
  Left = 0
  Top = 0
  Width = 440
  Height = 300
  Caption = 'About'
  OnCreate = FormCreate
  object Label1: TLabel
    Left = 16
    Top = 16
    Width = 100
    Height = 13
    Caption = 'Fielded Text Editor'
  end
  object VersionLabel: TLabel
    Left = 16
    Top = 36
    Width = 60
    Height = 13
    Caption = 'Version'
  end
  object Label2: TLabel
    Left = 16
    Top = 56
    Width = 200
    Height = 13
    Caption = 'Editor for Fielded Text files and their meta'
  end
  object Label3: TLabel
    Left = 16
    Top = 84
    Width = 80
    Height = 13
    Caption = 'Project home:'
  end
  object SourceForgeLineLabel: TLabel
    Left = 120
    Top = 84
    Width = 220
    Height = 13
    Caption = 'http://sourceforge.net/projects/FTEditor'
    OnClick = SourceForgeLineLabelClick
  end
  object Bevel1: TBevel
    Left = 16
    Top = 108
    Width = 400
    Height = 2
  end
  object Label6: TLabel
    Left = 16
    Top = 124
    Width = 80
    Height = 13
    Caption = 'Fielded Text:'
  end
  object FieldedTextLinkLabel: TLabel
    Left = 120
    Top = 124
    Width = 120
    Height = 13
    Caption = 'http://www.fieldedtext.org'
    OnClick = FieldedTextLinkLabelClick
  end
  object Label7: TLabel
    Left = 16
    Top = 148
    Width = 80
    Height = 13
    Caption = 'Editor page:'
  end
  object TorlanorFTEditorLinkLabel: TLabel
    Left = 120
    Top = 148
    Width = 230
    Height = 13
    Caption = 'http://www.torlanor.example/FieldedTextEditor.html'
    OnClick = TorlanorFTEditorLinkLabelClick
  end
  object Label8: TLabel
    Left = 16
    Top = 172
    Width = 80
    Height = 13
    Caption = 'Torlanor:'
  end
  object TorlanorLinkLabel: TLabel
    Left = 120
    Top = 172
    Width = 130
    Height = 13
    Caption = 'http://www.torlanor.example'
    OnClick = TorlanorLinkLabelClick
  end
  object Button1: TButton
    Left = 180
    Top = 220
    Width = 75
    Height = 25
    Caption = 'OK'
    ModalResult = 1
  end
end
