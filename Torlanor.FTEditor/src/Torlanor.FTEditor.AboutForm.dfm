object AboutForm: TAboutForm
  Left = 0
  Top = 0
  Width = 440
  Height = 300
  Caption = 'About'
  OnCreate = FormCreate
  object TitleLabel: TLabel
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
  object DescriptionLabel: TLabel
    Left = 16
    Top = 56
    Width = 200
    Height = 13
    Caption = 'Editor for Fielded Text files and their meta'
  end
  object ProjectHomeLabel: TLabel
    Left = 16
    Top = 84
    Width = 80
    Height = 13
    Caption = 'Project home:'
  end
  object SourceForgeLinkLabel: TLabel
    Left = 120
    Top = 84
    Width = 220
    Height = 13
    Caption = 'http://sourceforge.net/projects/FTEditor'
    OnClick = SourceForgeLinkLabelClick
  end
  object LinksBevel: TBevel
    Left = 16
    Top = 108
    Width = 400
    Height = 2
  end
  object FieldedTextLabel: TLabel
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
  object EditorPageLabel: TLabel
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
  object TorlanorLabel: TLabel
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
  object OkButton: TButton
    Left = 180
    Top = 220
    Width = 75
    Height = 25
    Caption = 'OK'
    ModalResult = 1
  end
end
