object SequencesFrame: TSequencesFrame
  Left = 0
  Top = 0
  Width = 150
  Height = 150
  object PageControl: TPageControl
    Left = 0
    Top = 0
    Width = 150
    Height = 150
    Align = alClient
    object ListTabSheet: TTabSheet
      Caption = 'List'
    end
    object TreeTabSheet: TTabSheet
      Caption = 'Tree'
    end
  end
end
