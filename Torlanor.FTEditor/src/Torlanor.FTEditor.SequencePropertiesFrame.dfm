inherited SequencePropertiesFrame: TSequencePropertiesFrame
  object TitleLabel: TLabel
    Left = 8
    Top = 8
    Width = 48
    Height = 13
    Caption = 'Sequence'
  end
  object NameLabel: TLabel
    Left = 8
    Top = 36
    Width = 27
    Height = 13
    Caption = 'Name'
  end
  object NameEdit: TEdit
    Left = 72
    Top = 32
    Width = 160
    Height = 21
    OnExit = NameEditExit
    OnKeyPress = NameEditKeyPress
  end
  object IsRootCheckBox: TCheckBox
    Left = 72
    Top = 60
    Width = 97
    Height = 17
    Caption = 'Root'
    OnClick = IsRootCheckBoxClick
  end
  object ItemsLabel: TLabel
    Left = 8
    Top = 88
    Width = 29
    Height = 13
    Caption = 'Items'
  end
  object ItemsCountLabel: TLabel
    Left = 72
    Top = 88
    Width = 6
    Height = 13
    Caption = '0'
  end
end
