inherited GridViewFrame: TGridViewFrame
  inherited TopFlowPanel
    OnClick = FrameComponentClick
    inherited SourcePanel
      Width = 172
      OnClick = FrameComponentClick
      object GenerateButton: TButton
        Left = 101
        Top = 0
        Width = 70
        Height = 23
        Caption = 'Generate'
        OnClick = GenerateButtonClick
      end
    end
    inherited LineCountPanel
      OnClick = FrameComponentClick
      inherited LineCountLabel
        OnClick = FrameComponentClick
      end
    end
    inherited CharsPanel
      OnClick = FrameComponentClick
      inherited CharsLabel
        OnClick = FrameComponentClick
      end
    end
    inherited LineNrPanel
      OnClick = FrameComponentClick
      inherited LineNrLabel
        OnClick = FrameComponentClick
      end
    end
    inherited LinePosPanel
      OnClick = FrameComponentClick
      inherited LinePosLabel
        OnClick = FrameComponentClick
      end
    end
    inherited FilePosPanel
      OnClick = FrameComponentClick
      inherited FilePosLabel
        OnClick = FrameComponentClick
      end
    end
    inherited FieldIndexPanel
      OnClick = FrameComponentClick
      inherited FieldIndexLabel
        OnClick = FrameComponentClick
      end
    end
    inherited FieldNamePanel
      OnClick = FrameComponentClick
      inherited FieldNameLabel
        OnClick = FrameComponentClick
      end
    end
    inherited FieldPosPanel
      OnClick = FrameComponentClick
      inherited FieldPosLabel
        OnClick = FrameComponentClick
      end
    end
    inherited FieldValuePanel
      OnClick = FrameComponentClick
      inherited FieldValueLabel
        OnClick = FrameComponentClick
      end
    end
    inherited ItemIndexPanel
      OnClick = FrameComponentClick
      inherited ItemIndexLabel
        OnClick = FrameComponentClick
      end
    end
    inherited FieldTextPanel
      OnClick = FrameComponentClick
      inherited FieldTextLabel
        OnClick = FrameComponentClick
      end
    end
    inherited RecordNrPanel
      OnClick = FrameComponentClick
      inherited RecordNrLabel
        OnClick = FrameComponentClick
      end
    end
    inherited SeqNamePanel
      OnClick = FrameComponentClick
      inherited SeqNameLabel
        OnClick = FrameComponentClick
      end
    end
    inherited FieldHeadingPanel
      OnClick = FrameComponentClick
      inherited FieldHeadingLabel
        OnClick = FrameComponentClick
      end
    end
    inherited TableNrPanel
      OnClick = FrameComponentClick
      inherited TableNrLabel
        OnClick = FrameComponentClick
      end
    end
    inherited RecordsPanel
      OnClick = FrameComponentClick
      inherited RecordsLabel
        OnClick = FrameComponentClick
      end
    end
  end
  object TopSplitter: TSplitter
    Left = 0
    Top = 50
    Width = 400
    Height = 3
    Align = alTop
  end
  object Grid: TDrawGrid
    Left = 0
    Top = 53
    Width = 400
    Height = 147
    Align = alClient
    ColCount = 2
    DefaultDrawing = False
    FixedRows = 0
    RowCount = 1
    OnDrawCell = GridDrawCell
    OnEnter = GridEnter
    OnExit = GridExit
    OnMouseEnter = GridMouseEnter
    OnMouseLeave = GridMouseLeave
    OnMouseMove = GridMouseMove
    OnSelectCell = GridSelectCell
  end
end
