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
      inherited Label1
        OnClick = FrameComponentClick
      end
    end
    inherited CharsPanel
      OnClick = FrameComponentClick
      inherited Label2
        OnClick = FrameComponentClick
      end
    end
    inherited LineNrPanel
      OnClick = FrameComponentClick
      inherited Label3
        OnClick = FrameComponentClick
      end
    end
    inherited LinePosPanel
      OnClick = FrameComponentClick
      inherited Label4
        OnClick = FrameComponentClick
      end
    end
    inherited FilePosPanel
      OnClick = FrameComponentClick
      inherited Label5
        OnClick = FrameComponentClick
      end
    end
    inherited FieldIndexPanel
      OnClick = FrameComponentClick
      inherited Label6
        OnClick = FrameComponentClick
      end
    end
    inherited FieldNamePanel
      OnClick = FrameComponentClick
      inherited Label7
        OnClick = FrameComponentClick
      end
    end
    inherited FieldPosPanel
      OnClick = FrameComponentClick
      inherited Label8
        OnClick = FrameComponentClick
      end
    end
    inherited FieldValuePanel
      OnClick = FrameComponentClick
      inherited Label9
        OnClick = FrameComponentClick
      end
    end
    inherited ItemIndexPanel
      OnClick = FrameComponentClick
      inherited Label10
        OnClick = FrameComponentClick
      end
    end
    inherited FieldTextPanel
      OnClick = FrameComponentClick
      inherited Label11
        OnClick = FrameComponentClick
      end
    end
    inherited RecordNrPanel
      OnClick = FrameComponentClick
      inherited Label12
        OnClick = FrameComponentClick
      end
    end
    inherited SeqNamePanel
      OnClick = FrameComponentClick
      inherited Label13
        OnClick = FrameComponentClick
      end
    end
    inherited FieldHeadingPanel
      OnClick = FrameComponentClick
      inherited Label14
        OnClick = FrameComponentClick
      end
    end
    inherited TableNrPanel
      OnClick = FrameComponentClick
      inherited Label15
        OnClick = FrameComponentClick
      end
    end
    inherited RecordsPanel
      OnClick = FrameComponentClick
      inherited Label16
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
