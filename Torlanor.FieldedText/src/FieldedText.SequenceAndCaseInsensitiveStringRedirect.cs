/*
 * Holds an ordered list of sequence items, each wrapping a field, plus a case-insensitive string
 * redirect used by those items. The sequence has no index or root flag of its own: it asks an
 * owner through single-handler delegates, and each item asks the sequence for its position in the
 * same way. LoadMeta rebuilds the list from an XML element's Item children and its FieldIndices
 * attribute, sorting both kinds into one order and checking that explicit indices run
 * consecutively. SaveMeta writes the reverse layout. ResolveSequenceNames is a separate pass over
 * the items, run after loading.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using System.Globalization;
using System.Xml;

namespace Torlanor.FieldedText {



#region TFieldedTextSequence
[TUnitName("Torlanor.FieldedText.Sequence")]
public partial class TFieldedTextSequence: CollectionBase {
  /// <summary>
  /// Pairs a loaded item with its position in the XML (ImplicitIndex) and the index read from its
  /// own metadata (ExplicitIndex, -1 when it came from FieldIndices). Array.Sort in LoadMeta orders
  /// entries through CompareTo, which hands all four values to FieldedTextCompareIndexedElements.
  /// </summary>
  private struct TIndexedItem: IComparable {
    public int ImplicitIndex;
    public int ExplicitIndex;
    public TFieldedTextSequenceItem Item;
    public int CompareTo(Object obj) {
      int result;
      TIndexedItem other = (TIndexedItem)(obj);
      result = Units.BaseField.FieldedTextCompareIndexedElements(ImplicitIndex, ExplicitIndex, other.ImplicitIndex, other.ExplicitIndex);
      return result;
    }
  }

  /// <summary>
  /// Each delegate field holds at most one handler, set by its event's add accessor. The getters
  /// call them without a null check, so the owner must assign them before Index or IsRoot is read.
  /// </summary>
  string FName;
  TFieldedTextRequireSequenceIndexEvent FRequireIndexEvent;
  TFieldedTextQueryIsRootEvent FQueryIsRootEvent;
  TFieldedTextSetIsRootEvent FSetIsRootEvent;
  public const string MetaTag_Name = "Name";
  public const string MetaTag_Root = "Root";
  public const string MetaTag_FieldIndices = "FieldIndices";
  public const string MetaTag_Item = "Item";

  /// <summary>
  /// Items call back here to learn their position. IndexOf is a linear search, so the result is -1
  /// for an item that is not in this list.
  /// </summary>
  int HandleItemRequireIndexEvent(TFieldedTextSequenceItem item) {
    int result;
    result = IndexOfItem(item);
    return result;
  }

  TFieldedTextSequenceItem CreateItem(TFieldedTextField field) {
    TFieldedTextSequenceItem result;
    result = new TFieldedTextSequenceItem(this, field);
    return result;
  }

  /// <summary>
  /// Culture and the index handler are attached before insertion so the item is usable as soon as
  /// it is in the list. RemoveItem detaches the same handler, but MoveItem and BorrowItems touch
  /// InnerList directly and do neither.
  /// </summary>
  void InsertItem(int idx, TFieldedTextSequenceItem item) {
    item.SetCulture(FCulture);
    item.RequireIndexEvent += new TFieldedTextRequireSequenceItemIndexEvent(HandleItemRequireIndexEvent);
    InnerList.Insert(idx, item);
  }

  int GetIndex() {
    int result;
    result = FRequireIndexEvent(this);
    return result;
  }


  CultureInfo FCulture = CultureInfo.InvariantCulture;

  bool GetIsRoot() {
    bool result;
    result = FQueryIsRootEvent(this);
    return result;
  }

  void SetIsRoot(bool Value) {
    FSetIsRootEvent(this, Value);
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public TFieldedTextRequireSequenceIndexEvent get_RequireIndexEvent() {
    TFieldedTextRequireSequenceIndexEvent result;
    result = FRequireIndexEvent;
    return result;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public void set_RequireIndexEvent(TFieldedTextRequireSequenceIndexEvent Value) {
    FRequireIndexEvent = Value;
  }

  [Browsable(false)]
  public event TFieldedTextRequireSequenceIndexEvent RequireIndexEvent {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add {
      set_RequireIndexEvent(value);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove {
      if (FRequireIndexEvent == value) {
        set_RequireIndexEvent(null);
      }
    }
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public TFieldedTextQueryIsRootEvent get_QueryIsRootEvent() {
    TFieldedTextQueryIsRootEvent result;
    result = FQueryIsRootEvent;
    return result;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public void set_QueryIsRootEvent(TFieldedTextQueryIsRootEvent Value) {
    FQueryIsRootEvent = Value;
  }

  [Browsable(false)]
  public event TFieldedTextQueryIsRootEvent QueryIsRootEvent {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add {
      set_QueryIsRootEvent(value);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove {
      if (FQueryIsRootEvent == value) {
        set_QueryIsRootEvent(null);
      }
    }
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public TFieldedTextSetIsRootEvent get_SetIsRootEvent() {
    TFieldedTextSetIsRootEvent result;
    result = FSetIsRootEvent;
    return result;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public void set_SetIsRootEvent(TFieldedTextSetIsRootEvent Value) {
    FSetIsRootEvent = Value;
  }

  [Browsable(false)]
  public event TFieldedTextSetIsRootEvent SetIsRootEvent {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add {
      set_SetIsRootEvent(value);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove {
      if (FSetIsRootEvent == value) {
        set_SetIsRootEvent(null);
      }
    }
  }

  /// <summary>
  /// Appends at the current Count and returns that value as the new item's position. With 3 items
  /// it inserts at 3 and returns 3.
  /// </summary>
  internal int AddItem(TFieldedTextSequenceItem item) {
    int result;
    result = Count;
    InsertItem(result, item);
    return result;
  }

  // Properties
  [Browsable(false)]
  public int Index {
    get {
      int result;
      result = GetIndex();
      return result;
    }
  }


  /// <summary>
  /// Returns -1 for an empty sequence.
  /// </summary>
  public int GetHighIndex() {
    int result;
    result = Count - 1;
    return result;
  }

  [Browsable(false)]
  public string Name {
    get {
      string result;
      result = FName;
      return result;
    }
    set {
      FName = value;
    }
  }

  [Browsable(false)]
  public bool IsRoot {
    get {
      bool result;
      result = GetIsRoot();
      return result;
    }
    set {
      SetIsRoot(value);
    }
  }

  /// <summary>
  /// Stores the culture for items inserted later, then pushes it to every existing item.
  /// </summary>
  public void SetCulture(CultureInfo Value) {
    FCulture = Value;
    for (int Idx = 0; Idx < Count; Idx++) {
      this[Idx].SetCulture(Value);
    }
  }

  public TFieldedTextSequenceItem GetItems(int idx) {
    TFieldedTextSequenceItem result;
    // The as-cast yields null rather than throwing if a slot holds something other than a sequence
    // item.
    result = InnerList[idx] as TFieldedTextSequenceItem;
    return result;
  }

  [System.Runtime.CompilerServices.IndexerName("Items")]
  [Browsable(false)]
  public TFieldedTextSequenceItem this[int idx] {
    get {
      TFieldedTextSequenceItem result;
      result = GetItems(idx);
      return result;
    }
  }

  [Browsable(false)]
  public int HighIndex {
    get {
      int result;
      result = GetHighIndex();
      return result;
    }
  }

  // Methods
  public int AddField(TFieldedTextField field) {
    int result;
    TFieldedTextSequenceItem item = CreateItem(field);
    result = AddItem(item);
    return result;
  }

  public TFieldedTextSequenceItem InsertField(int idx, TFieldedTextField field) {
    TFieldedTextSequenceItem result;
    result = CreateItem(field);
    InsertItem(idx, result);
    return result;
  }

  /// <summary>
  /// Walks backwards so that removing an entry does not shift the next one to be checked. Every
  /// item whose field equals the argument is removed, not only the first.
  /// </summary>
  public void RemoveField(TFieldedTextField field) {
    for (int Idx = Count - 1; Idx >= 0; Idx--) {
      if (object.Equals(this[Idx].Field, field)) {
        RemoveItem(Idx);
      }
    }
  }

  /// <summary>
  /// Comparison is by position, so the same fields in another order count as different.
  /// </summary>
  public bool SameFields(TFieldedTextFields fields) {
    bool result;
    if (Count != fields.Count) {
      result = false;
    } else {
      result = true;
      for (int Idx = 0; Idx < Count; Idx++) {
        if (!object.Equals(this[Idx].Field, fields[Idx])) {
          result = false;
          break;
        }
      }
    }
    return result;
  }

  public void AssignFields(TFieldedTextFields fieldList) {
    Clear();
    // Capacity is preset to the final count so the appends below do not reallocate.
    InnerList.Capacity = fieldList.Count;
    for (int I = 0; I < fieldList.Count; I++) {
      AddField(fieldList[I]);
    }
  }

  public int IndexOfItem(TFieldedTextSequenceItem item) {
    int result;
    result = List.IndexOf(item);
    return result;
  }

  /// <summary>
  /// Shares the source's item objects rather than creating new ones; the items are not given this
  /// sequence's handler or culture.
  /// </summary>
  public void BorrowItems(TFieldedTextSequence src) {
    Clear();
    InnerList.AddRange(src);
  }

  /// <summary>
  /// Truncates from replaceFromIdx and then appends the source items. With Count 5 and
  /// replaceFromIdx 2, positions 2 to 4 are dropped. If replaceFromIdx is at or past Count, nothing
  /// is dropped.
  /// </summary>
  public void BorrowItems(TFieldedTextSequence src, int replaceFromIdx) {
    if ((replaceFromIdx < Count)) {
      InnerList.RemoveRange(replaceFromIdx, Count - replaceFromIdx);
    }
    InnerList.AddRange(src);
  }

  public void RemoveItem(int idx) {
    this[idx].RequireIndexEvent -= new TFieldedTextRequireSequenceItemIndexEvent(HandleItemRequireIndexEvent);
    RemoveAt(idx);
  }

  /// <summary>
  /// The item is removed before it is reinserted, so newIndex counts positions in the shortened
  /// list: moving 0 to 2 in [A,B,C] gives [B,C,A].
  /// </summary>
  public void MoveItem(int oldIndex, int newIndex) {
    TFieldedTextSequenceItem item;
    item = this[oldIndex];
    InnerList.RemoveAt(oldIndex);
    InnerList.Insert(newIndex, item);
  }

  /// <summary>
  /// Clears the list first, so on failure it keeps whatever was added before the error. The result
  /// is true only when errorDescription stays empty.
  /// </summary>
  public bool LoadMeta(int elementIdx, XmlElement element, TFieldedTextFields Fields, out bool rootSpecified, out string errorDescription) {
    bool result;
    rootSpecified = false;
    errorDescription = "";
    Clear();
    // Without a Name attribute, a placeholder name is set and nothing else is read.
    if (!element.HasAttribute(MetaTag_Name)) {
      FName = "Element: " + elementIdx;
      errorDescription = "Missing Name";
    } else {
      FName = element.GetAttribute(MetaTag_Name);

      if (!element.HasAttribute(MetaTag_Root)) { 
        rootSpecified = false;
      } else {
        // Root is true only for the text "True" in any letter case; any other value gives false.
        rootSpecified = (string.Compare(element.GetAttribute(MetaTag_Root), "True", true, CultureInfo.InvariantCulture) == 0);
      }

      // GetElementsByTagName matches Item elements at any depth below this element, not only
      // direct children.
      XmlNodeList itemList = element.GetElementsByTagName(MetaTag_Item);

      TIndexedItem[] indexedItems = new TIndexedItem[itemList.Count];
      
      for (int I = 0; I < itemList.Count; I++) {
        int explicitItemIdx;
        indexedItems[I].ImplicitIndex = I;
        // The item is created with no field; its own LoadMeta fills it in and reports its explicit
        // index.
        indexedItems[I].Item = CreateItem(null);
        if (indexedItems[I].Item.LoadMeta((XmlElement)(itemList[I]), Fields, out explicitItemIdx, out errorDescription)) {
          indexedItems[I].ExplicitIndex = explicitItemIdx;
        } else {
          errorDescription = "Item (" + I + ") " + errorDescription;
          // Loading stops at the first failing item, and the message is prefixed with that item's
          // XML position.
          break;
        }
      }

     if (errorDescription == "") {

      if (element.HasAttribute(MetaTag_FieldIndices)) {
        int[] fieldIndices;
        int indexedItemsLength = (indexedItems != null?indexedItems.Length:0);
        if (!TCommaText.To(TCommaText.k.bw, element.GetAttribute(MetaTag_FieldIndices), out fieldIndices, out errorDescription)) {
          errorDescription = "Invalid Fields List: " + errorDescription;
        } else {
          // The array grows by one slot per field index. These entries go after the Item entries,
          // with implicit indices continuing from there and an explicit index of -1.
          Array.Resize(ref indexedItems, indexedItemsLength + (fieldIndices != null?fieldIndices.Length:0));
          for (int I = 0; I < (fieldIndices != null?fieldIndices.Length:0); I++) {
            if (  (fieldIndices[I] < 0) 
               || (fieldIndices[I] >= Fields.Count)
            ) {
              // The loop keeps going after a bad index, so the last out-of-range value supplies
              // the message. The error then skips sorting and adding.
              errorDescription = "Field Index out of range: " + fieldIndices[I];
            } else {
              indexedItems[indexedItemsLength + I].ImplicitIndex = indexedItemsLength + I;
              indexedItems[indexedItemsLength + I].Item = CreateItem(Fields[fieldIndices[I]]);
              indexedItems[indexedItemsLength + I].ExplicitIndex = -1;
            }
          }
        }
      }

      if (errorDescription == "") {
        Array.Sort(indexedItems);
        InnerList.Capacity = (indexedItems != null?indexedItems.Length:0);
        for (int I = 0; I < (indexedItems != null ? indexedItems.Length : 0); I++) {
          // An entry is accepted if it has no explicit index or if its explicit index equals its
          // sorted position. Otherwise the case is classified: if sorted position 2 holds explicit
          // index 1, the message is "Duplicate Item Index: 1". With 3 entries, an explicit index
          // of 5 gives "Item Index out of range: 5".
          if ((indexedItems[I].ExplicitIndex < 0) || (indexedItems[I].ExplicitIndex == I)) {
            AddItem(indexedItems[I].Item);
          } else {
            if (indexedItems[I].ExplicitIndex == I - 1) {
              errorDescription = "Duplicate Item Index";
            } else if (indexedItems[I].ExplicitIndex > (indexedItems != null? indexedItems.Length:0) - 1) {
              errorDescription = "Item Index out of range";
            } else {
              errorDescription = "Non-consecutive Item Index";
            }
            errorDescription += ": " + indexedItems[I].ExplicitIndex;
            // Stops at the first bad entry; entries before it have already been added.
            break;
          }
        }
      }
     }
    }

    result = errorDescription == "";
    return result;
  }

  /// <summary>
  /// Writes a layout LoadMeta can read back: leading items as Item elements, the rest as field
  /// indices in FieldIndices.
  /// </summary>
  public void SaveMeta(XmlElement element, bool specifyRoot, TFieldedTextFields fields, TFieldedTextSequences sequences, bool explicitIndices) {
    element.SetAttribute(MetaTag_Name, Name);
    if (specifyRoot) {
      element.SetAttribute(MetaTag_Root, "True");
    }

    // highExplicitIdx counts how many leading items are written as Item elements. Without
    // explicitIndices, it runs through the last item that has redirects. With 5 items and the last
    // redirects at position 2, it is 3: items 0 to 2 become Item elements and items 3 and 4 become
    // FieldIndices.
    int highExplicitIdx; 
    if (explicitIndices) {
      highExplicitIdx = Count;
    } else {
      highExplicitIdx = 0;
      for (int I = Count - 1; I >= 0; I--) {
        if (this[I].RedirectCount > 0) {
          highExplicitIdx = I + 1;
          break;
        }
      }
    }

    for (int I = 0; I < highExplicitIdx; I++) {
      XmlElement itemElement = (XmlElement)(element.AppendChild(element.OwnerDocument.CreateElement(MetaTag_Item)));
      this[I].SaveMeta(I, itemElement, fields, sequences, explicitIndices);
    }

    // Each trailing item is stored as its field's position in fields. The attribute is written
    // only when at least one such item exists.
    int[] fieldIndices = null;
    if (highExplicitIdx < Count) {
      fieldIndices = new int[Count - highExplicitIdx];
      for (int I = highExplicitIdx; I < Count; I++) {
        fieldIndices[I - highExplicitIdx] = fields.IndexOf(this[I].Field);
      }
      element.SetAttribute(MetaTag_FieldIndices, TCommaText.From(TCommaText.k.bw, fieldIndices));
    }
  }

  /// <summary>
  /// Stops at the first item that fails and prefixes its position. An empty sequence returns true.
  /// </summary>
  public bool ResolveSequenceNames(TFieldedTextSequences sequences, out string errorDescription) {
    bool result;
    errorDescription  = string.Empty;
    result = true;
    for (int Idx = 0; Idx < Count; Idx++) {
      if (!this[Idx].ResolveSequenceNames(sequences, out errorDescription)) {
        errorDescription = "Item (" + Idx + ") " + errorDescription;
        result = false;
        break;
      }
    }
    return result;
  }

  /// <summary>
  /// Forwards the removal to every item so none of them keeps a link to the sequence.
  /// </summary>
  public void RemoveSequence(TFieldedTextSequence sequence) {
    for (int I = 0; I < Count; I++) {
      this[I].RemoveSequence(sequence);
    }
  }

}
#endregion TFieldedTextSequence

#region TFieldedTextSequenceRedirect_CaseInsensitiveString
[TUnitName("Torlanor.FieldedText.Sequence")]
public partial class TFieldedTextSequenceRedirect_CaseInsensitiveString: TFieldedTextSequenceRedirect_String {
  /// <summary>
  /// The type name this redirect uses in XML metadata.
  /// </summary>
  public const string TypeMetaXmlValue = "CaseInsensitiveString";

  protected override TFieldedTextSequenceRedirectType GetType() {
    TFieldedTextSequenceRedirectType result;
    result = TFieldedTextSequenceRedirectType.ftrtCaseInsensitiveString;
    return result;
  }

  /// <summary>
  /// The base string check must pass first. The field text is then compared to FValue ignoring case
  /// under FCulture, so casing rules follow that culture; for example, "I" and "i" do not compare
  /// equal under Turkish rules.
  /// </summary>
  public override bool CheckTriggered(TFieldedTextField Field) {
    bool result;
    if (!base.CheckTriggered(Field)) {
      result = false;
    } else {
      result = string.Compare(Field.AsString, FValue, true, FCulture) == 0;
    }
    return result;
  }

  public TFieldedTextSequenceRedirect_CaseInsensitiveString(TFieldedTextSequenceItem myOwner): base(myOwner) {
  }
 
}
#endregion TFieldedTextSequenceRedirect_CaseInsensitiveString
}
