using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TBaseFieldPropertiesFrame

   public partial class TBaseFieldPropertiesFrame : TFrame {

      public static string GetAddCaption() {
         return "";
      }

      /// <summary>
      /// Each field type frame must hide this with its own data type; calling the base version
      /// fails the assertion and returns the default value.
      /// </summary>
      public static TFieldedTextFieldDataType GetDataType() {
         TFieldedTextFieldDataType result = default(TFieldedTextFieldDataType);
         System.Diagnostics.Trace.Assert(false, "Assertion failure");
         return result;
      }

      /// <summary>
      /// Class-method call through a class reference: answers with the GetAddCaption of
      /// frameClass itself, or of its nearest ancestor that declares one.
      /// </summary>
      public static string GetAddCaption(System.Type frameClass) {
         return (string)frameClass.GetMethod("GetAddCaption", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy, null, System.Type.EmptyTypes, null).Invoke(null, null);
      }

      /// <summary>
      /// Class-method call through a class reference: answers with the GetDataType of frameClass
      /// itself, or of its nearest ancestor that declares one.
      /// </summary>
      public static TFieldedTextFieldDataType GetDataType(System.Type frameClass) {
         return (TFieldedTextFieldDataType)frameClass.GetMethod("GetDataType", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy, null, System.Type.EmptyTypes, null).Invoke(null, null);
      }
   }
   #endregion
}
