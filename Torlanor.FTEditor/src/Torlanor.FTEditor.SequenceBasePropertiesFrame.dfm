object SequenceBasePropertiesFrame: TSequenceBasePropertiesFrame
  Left = 0
  Top = 0
  Width = 250
  Height = 150
end
