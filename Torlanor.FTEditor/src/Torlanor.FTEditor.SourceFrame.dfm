object SourceFrame: TSourceFrame
  Left = 0
  Top = 0
  Width = 400
  Height = 200
  OnEnter = FrameEnter
  object TopFlowPanel: TFlowPanel
    Left = 0
    Top = 0
    Width = 400
    Height = 50
    Align = alTop
    object SourcePanel: TPanel
      Left = 1
      Top = 1
      Width = 100
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object SourceModeComboBox: TComboBoxEx
        Left = 2
        Top = 1
        Width = 96
        Height = 22
        Style = csExDropDownList
        OnChange = SourceModeComboBoxChange
      end
    end
    object LineCountPanel: TPanel
      Left = 101
      Top = 1
      Width = 78
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object LineCountLabel: TLabel
        Left = 2
        Top = 5
        Width = 30
        Height = 13
        Caption = 'Lines'
      end
      object LineCountEdit: TEdit
        Left = 36
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object CharsPanel: TPanel
      Left = 179
      Top = 1
      Width = 78
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object CharsLabel: TLabel
        Left = 2
        Top = 5
        Width = 30
        Height = 13
        Caption = 'Chars'
      end
      object CharsEdit: TEdit
        Left = 36
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object LineNrPanel: TPanel
      Left = 257
      Top = 1
      Width = 72
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object LineNrLabel: TLabel
        Left = 2
        Top = 5
        Width = 24
        Height = 13
        Caption = 'Line'
      end
      object LineNrEdit: TEdit
        Left = 30
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object LinePosPanel: TPanel
      Left = 1
      Top = 24
      Width = 96
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object LinePosLabel: TLabel
        Left = 2
        Top = 5
        Width = 48
        Height = 13
        Caption = 'Line Pos'
      end
      object LinePosEdit: TEdit
        Left = 54
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object FilePosPanel: TPanel
      Left = 97
      Top = 24
      Width = 96
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object FilePosLabel: TLabel
        Left = 2
        Top = 5
        Width = 48
        Height = 13
        Caption = 'File Pos'
      end
      object FilePosEdit: TEdit
        Left = 54
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object FieldIndexPanel: TPanel
      Left = 193
      Top = 24
      Width = 102
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object FieldIndexLabel: TLabel
        Left = 2
        Top = 5
        Width = 54
        Height = 13
        Caption = 'Field Idx'
      end
      object FieldIndexEdit: TEdit
        Left = 60
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object FieldNamePanel: TPanel
      Left = 1
      Top = 47
      Width = 118
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object FieldNameLabel: TLabel
        Left = 2
        Top = 5
        Width = 30
        Height = 13
        Caption = 'Field'
      end
      object FieldNameEdit: TEdit
        Left = 36
        Top = 1
        Width = 80
        Height = 21
        ReadOnly = True
      end
    end
    object FieldPosPanel: TPanel
      Left = 119
      Top = 47
      Width = 102
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object FieldPosLabel: TLabel
        Left = 2
        Top = 5
        Width = 54
        Height = 13
        Caption = 'Field Pos'
      end
      object FieldPosEdit: TEdit
        Left = 60
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object FieldValuePanel: TPanel
      Left = 221
      Top = 47
      Width = 138
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object FieldValueLabel: TLabel
        Left = 2
        Top = 5
        Width = 30
        Height = 13
        Caption = 'Value'
      end
      object FieldValueEdit: TEdit
        Left = 36
        Top = 1
        Width = 100
        Height = 21
        ReadOnly = True
      end
    end
    object ItemIndexPanel: TPanel
      Left = 1
      Top = 70
      Width = 96
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object ItemIndexLabel: TLabel
        Left = 2
        Top = 5
        Width = 48
        Height = 13
        Caption = 'Item Idx'
      end
      object ItemIndexEdit: TEdit
        Left = 54
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object FieldTextPanel: TPanel
      Left = 97
      Top = 70
      Width = 132
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object FieldTextLabel: TLabel
        Left = 2
        Top = 5
        Width = 24
        Height = 13
        Caption = 'Text'
      end
      object FieldTextEdit: TEdit
        Left = 30
        Top = 1
        Width = 100
        Height = 21
        ReadOnly = True
      end
    end
    object RecordNrPanel: TPanel
      Left = 229
      Top = 70
      Width = 84
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object RecordNrLabel: TLabel
        Left = 2
        Top = 5
        Width = 36
        Height = 13
        Caption = 'Record'
      end
      object RecordNrEdit: TEdit
        Left = 42
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object SeqNamePanel: TPanel
      Left = 1
      Top = 93
      Width = 144
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object SeqNameLabel: TLabel
        Left = 2
        Top = 5
        Width = 48
        Height = 13
        Caption = 'Sequence'
      end
      object SeqNameEdit: TEdit
        Left = 62
        Top = 1
        Width = 80
        Height = 21
        ReadOnly = True
      end
    end
    object FieldHeadingPanel: TPanel
      Left = 145
      Top = 93
      Width = 136
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object FieldHeadingLabel: TLabel
        Left = 2
        Top = 5
        Width = 42
        Height = 13
        Caption = 'Heading'
      end
      object FieldHeadingEdit: TEdit
        Left = 54
        Top = 1
        Width = 80
        Height = 21
        ReadOnly = True
      end
    end
    object TableNrPanel: TPanel
      Left = 281
      Top = 93
      Width = 78
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object TableNrLabel: TLabel
        Left = 2
        Top = 5
        Width = 30
        Height = 13
        Caption = 'Table'
      end
      object TableNrEdit: TEdit
        Left = 36
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object RecordsPanel: TPanel
      Left = 1
      Top = 116
      Width = 90
      Height = 23
      BevelOuter = bvNone
      ParentColor = True
      object RecordsLabel: TLabel
        Left = 2
        Top = 5
        Width = 42
        Height = 13
        Caption = 'Records'
      end
      object RecordsEdit: TEdit
        Left = 48
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
  end
end
