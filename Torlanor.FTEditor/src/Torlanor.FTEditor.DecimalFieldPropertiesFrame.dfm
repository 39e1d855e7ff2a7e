inherited DecimalFieldPropertiesFrame: TDecimalFieldPropertiesFrame
  inherited TopPanel
    inherited DataTypeLabel
      Caption = 'Decimal Field'
    end
    inherited ConstantValueEdit
      OnExit = ConstantValueEditExit
      OnKeyPress = ConstantValueEditKeyPress
    end
  end
end
