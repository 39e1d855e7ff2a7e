inherited FloatFieldPropertiesFrame: TFloatFieldPropertiesFrame
  inherited TopPanel
    inherited DataTypeLabel
      Caption = 'Float Field'
    end
    inherited ConstantValueEdit
      OnExit = ConstantValueEditExit
      OnKeyPress = ConstantValueEditKeyPress
    end
  end
end
