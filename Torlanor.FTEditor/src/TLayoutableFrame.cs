namespace Torlanor.FTEditor {
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Delphi.Classes;
using Borland.Delphi.Forms;
using Borland.Delphi.SysTypes;
using Borland.Delphi.RTL;
using Borland.Vcl;
using Borland.Vcl.CompLib;
using Borland.Vcl.IO;
using Torlanor.FieldedText;
using Borland.VCLActnBand;
using Borland.Vcl.Design;

[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.LayoutableFrame")]
public abstract partial class TLayoutableFrame : TFrame {

  protected internal String FNamePrefix;
  protected internal int FTypeInstance;
  protected internal String FInstanceCaption;

  /// <summary>
  /// Stored as a byte. The value 0 (ftNone) means no panel kind.
  /// </summary>
  public enum TTypeId : byte {
    ftNone = 0,
    ftMainProperties = 1,
    ftFields = 2,
    ftSequences = 3,
    ftTextView = 4,
    ftGridView = 5,
    ftErrors = 6,
  }
  
  /// <summary>
  ///  Each kind of main frame used must be assigned different type instances: 
  ///     the first instance of a type must be type 1. Subsequent instances must be the first free instance
  /// </summary>
  [Browsable(false)]
  public int TypeInstance {
    get {
      return FTypeInstance;
    }

    set {
      SetTypeInstance(value);
    }
  }

  /// <summary>
  ///  Name of frame with type instance appended (eg TXMLViewFrame3) provided instance is not 1
  ///  otherwise normal Name property without instance appendage is used.
  /// </summary>
  [Browsable(false)]
  public String InstanceCaption {
    get {
      return FInstanceCaption;
    }

  }

  /// <summary>
  /// Default constructor
  /// </summary>
  public TLayoutableFrame(System.ComponentModel.Component aOwner): base(aOwner)  {
    // Instances start at 1, so a new frame uses the unsuffixed name and caption until told
    // otherwise. Name and caption are not assigned here.
    FTypeInstance = 1;
  }

  /// <summary>
  /// Calculate name given a type instance.
  /// NamePrefix are generic but are the same for each instance.
  /// </summary>
  public String CalculateName(int aTypeInstance) {
    // Instance 1 gets no suffix, so the first panel of a kind keeps the plain prefix and type
    // name. Instance 3 gets the number appended, giving prefix + type name + "3".
    if (aTypeInstance == 1) {
      return NamePrefix + GetTypeName();
    }
    else {
      return NamePrefix + GetTypeName() + aTypeInstance;
    }
  }

  /// <summary>
  /// ImplicitHeight can be used for initial height since TFrame doesn't have an implicit height
  /// </summary>
  [Browsable(false)]
  public int ImplicitHeight {
    get {
      // The value is computed on every read and is not cached. It can be read before the frame is
      // laid out.
      return GetInitialHeight();
    }
  }

  /// <summary>
  /// ImplicitWidth can be used for initial width since TFrame doesn't have an implicit width
  /// </summary>
  [Browsable(false)]
  public int ImplicitWidth {
    get {
      return GetInitialWidth();
    }
  }

  /// <summary>
  /// Load layoutable frame properties from configuration
  /// </summary>
  public virtual void LoadFromXml(XmlElement config) {
  }

  /// <summary>
  /// Save layout state in configuation
  /// </summary>
  public virtual void SaveToXml(XmlElement config) {
  }

  /// <summary>
  /// Prefix given to all names of this frame
  /// </summary>
  [Browsable(false)]
  public String NamePrefix {
    get {
      return FNamePrefix;
    }
    set {
      // Setting the prefix does not rename the frame. Call SetNameAndInstanceCaption afterwards so
      // Name matches.
      FNamePrefix = value;
    }
  }

  // --------------------------
  // Implementation of protected functions
  // --------------------------

  /// <summary>
  /// Override to indicate initial height.
  /// </summary>
  protected internal abstract int GetInitialHeight();
  
  /// <summary>
  /// Override to indicate initial width.
  /// </summary>
  protected internal abstract int GetInitialWidth();
  
  /// <summary>
  /// Call to assign name and instance caption to this frame
  /// </summary>
  protected internal void SetNameAndInstanceCaption() {
    // Name follows the rule in CalculateName, so changing the prefix or instance without calling
    // this leaves Name out of date.
    Name = CalculateName(FTypeInstance); // may not be unique. Leave to caller to verify
    if (FTypeInstance == 1) {
      FInstanceCaption = GetTypeCaption();
    }
    else {
      // The caption gets a space before the number, for example type caption + " 2", while the
      // name has none. Instance 1 shows the bare type caption.
      FInstanceCaption = GetTypeCaption() + " " + FTypeInstance;
    }
  }
  
  /// <summary>
  /// Assigns the type instance and updates name and instance caption
  /// </summary>
  protected internal void SetTypeInstance([In] int Value) {
    // The field is set first because SetNameAndInstanceCaption reads FTypeInstance, not the
    // parameter.
    FTypeInstance = Value;
    SetNameAndInstanceCaption();
  }

}
} // End of unit Units.LayoutableFrame
