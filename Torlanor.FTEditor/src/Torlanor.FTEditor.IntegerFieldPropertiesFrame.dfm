inherited IntegerFieldPropertiesFrame: TIntegerFieldPropertiesFrame
  inherited TopPanel
    inherited DataTypeLabel
      Caption = 'Integer Field'
    end
    inherited ConstantValueEdit
      OnExit = ConstantValueEditExit
      OnKeyPress = ConstantValueEditKeyPress
    end
  end
end
