using System;

using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;

namespace Torlanor.FTEditor {
   #region TLayoutableFrame

   public abstract partial class TLayoutableFrame : TFrame {

      #region Type information

      /// <summary>
      /// Class reference of a layoutable frame class. GetTypeId, GetTypeName and GetTypeCaption
      /// are class methods: each frame class answers them in its own nested TMetaClass, so a
      /// call through this base type gives ftNone and empty strings only for a class that has
      /// none.
      /// </summary>
      public class TMetaClass {
         public static readonly TMetaClass Instance = new TMetaClass();

         public virtual TTypeId GetTypeId() {
            return TTypeId.ftNone;
         }

         public virtual string GetTypeName() {
            return "";
         }

         public virtual string GetTypeCaption() {
            return "";
         }
      }

      /// <summary>
      /// The class reference of frameClass: the Instance of the nearest TMetaClass declared along
      /// its class chain.
      /// </summary>
      public static TMetaClass GetClassRef(System.Type frameClass) {
         for (System.Type t = frameClass; t != null; t = t.BaseType) {
            System.Type metaClass = t.GetNestedType("TMetaClass", System.Reflection.BindingFlags.Public);
            if (metaClass != null) {
               System.Reflection.FieldInfo instance = metaClass.GetField("Instance", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
               if (instance != null) {
                  return (TMetaClass)instance.GetValue(null);
               }
            }
         }
         return TMetaClass.Instance;
      }

      public TTypeId GetTypeId() {
         return GetClassRef(GetType()).GetTypeId();
      }

      public string GetTypeName() {
         return GetClassRef(GetType()).GetTypeName();
      }

      public string GetTypeCaption() {
         return GetClassRef(GetType()).GetTypeCaption();
      }

      #endregion

   }
   #endregion
}
