object ErrorsFrame: TErrorsFrame
  Left = 0
  Top = 0
  Width = 400
  Height = 150
  object TopFlowPanel: TFlowPanel
    Left = 0
    Top = 0
    Width = 400
    Height = 25
    Align = alTop
    object LinePanel: TPanel
      Left = 1
      Top = 1
      Width = 72
      Height = 23
      BevelOuter = bvNone
      object LineLabel: TLabel
        Left = 2
        Top = 5
        Width = 24
        Height = 13
        Caption = 'Line'
      end
      object LineEdit: TEdit
        Left = 30
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object LinePosPanel: TPanel
      Left = 73
      Top = 1
      Width = 96
      Height = 23
      BevelOuter = bvNone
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
      Left = 169
      Top = 1
      Width = 96
      Height = 23
      BevelOuter = bvNone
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
    object RecordPanel: TPanel
      Left = 265
      Top = 1
      Width = 84
      Height = 23
      BevelOuter = bvNone
      object RecordLabel: TLabel
        Left = 2
        Top = 5
        Width = 36
        Height = 13
        Caption = 'Record'
      end
      object RecordEdit: TEdit
        Left = 42
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object TablePanel: TPanel
      Left = 1
      Top = 24
      Width = 78
      Height = 23
      BevelOuter = bvNone
      object TableLabel: TLabel
        Left = 2
        Top = 5
        Width = 30
        Height = 13
        Caption = 'Table'
      end
      object TableEdit: TEdit
        Left = 36
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object ActiveIndexPanel: TPanel
      Left = 79
      Top = 24
      Width = 108
      Height = 23
      BevelOuter = bvNone
      object ActiveIndexLabel: TLabel
        Left = 2
        Top = 5
        Width = 60
        Height = 13
        Caption = 'Active Idx'
      end
      object ActiveIndexEdit: TEdit
        Left = 66
        Top = 1
        Width = 40
        Height = 21
        ReadOnly = True
      end
    end
    object ItemIndexPanel: TPanel
      Left = 187
      Top = 24
      Width = 96
      Height = 23
      BevelOuter = bvNone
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
    object FieldPanel: TPanel
      Left = 1
      Top = 47
      Width = 118
      Height = 23
      BevelOuter = bvNone
      object FieldLabel: TLabel
        Left = 2
        Top = 5
        Width = 30
        Height = 13
        Caption = 'Field'
      end
      object FieldEdit: TEdit
        Left = 36
        Top = 1
        Width = 80
        Height = 21
        ReadOnly = True
      end
    end
    object SequencePanel: TPanel
      Left = 119
      Top = 47
      Width = 136
      Height = 23
      BevelOuter = bvNone
      object SequenceLabel: TLabel
        Left = 2
        Top = 5
        Width = 48
        Height = 13
        Caption = 'Sequence'
      end
      object SequenceEdit: TEdit
        Left = 54
        Top = 1
        Width = 80
        Height = 21
        ReadOnly = True
      end
    end
  end
  object TopSplitter: TSplitter
    Left = 0
    Top = 25
    Width = 400
    Height = 3
    Align = alTop
  end
  object ErrorsMemo: TMemo
    Left = 0
    Top = 28
    Width = 400
    Height = 122
    Align = alClient
    ReadOnly = True
    ScrollBars = ssVertical
  end
end
