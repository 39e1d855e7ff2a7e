/*
 * Stores a named colour scheme as an array of 39 per-item colour values and saves it to, or loads
 * it from, an XML file in the colour schema folder. Each item holds its background and font
 * colours as TColor fields, which the serializer skips, and as string attributes, which it writes.
 * ColorsToStrings runs before writing and StringsToColors runs after reading, so the two forms
 * stay in step. The file path comes from the scheme name through TCommon's safe file name encoding
 * plus an "ftecs" extension, and TryFileNameToName reverses that step. The static methods take a
 * class reference of nested type n as Self, and the trailing members pass their calls on to
 * TObjectHelper.
 */
using System;
using Borland.Vcl;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace Torlanor.FTEditor
{
    /// <summary>
    /// Colour entry for one item, keyed by Id, which is written as an XML attribute.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Colors")]
    public struct TColorItemValue
    {
        [System.Xml.Serialization.XmlAttribute()]
        public TColorItemId Id;
        /// <summary>
        /// Not serialized, so on disk only BackgroundAsString carries this colour.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Borland.Vcl.TColor Background;
        [System.Xml.Serialization.XmlAttribute()]
        public string BackgroundAsString;
        [System.Xml.Serialization.XmlIgnore()]
        public Borland.Vcl.TColor Font;
        [System.Xml.Serialization.XmlAttribute()]
        public string FontAsString;
        /// <summary>
        /// Serialized directly, unlike the two colours, so it needs no string conversion.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public Borland.Vcl.TFontStyles FontStyles;

        /// <summary>
        /// A null string leaves its colour unchanged. An attribute missing from the file therefore
        /// keeps the field's current value.
        /// </summary>
        public void StringsToColors()
        {
            if (BackgroundAsString != null) Background = Borland.Vcl.Units.Graphics.StringToColor(BackgroundAsString);
            if (FontAsString != null) Font = Borland.Vcl.Units.Graphics.StringToColor(FontAsString);
        }

        /// <summary>
        /// Overwrites both strings every time, so this must run before serializing or stale text is
        /// written.
        /// </summary>
        public void ColorsToStrings()
        {
            BackgroundAsString = Borland.Vcl.Units.Graphics.ColorToString(Background);
            FontAsString = Borland.Vcl.Units.Graphics.ColorToString(Font);
        }


    }

    /// <summary>
    /// Background, font colour and styles only, without the Id and string forms of TColorItemValue.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Colors")]
    public struct TResolvedColor
    {
        public Borland.Vcl.TColor Background;
        public Borland.Vcl.TColor Font;
        public Borland.Vcl.TFontStyles FontStyles;
    }

    [Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Colors")]
    public partial class TColorScheme
    {
        /// <summary>
        /// Scheme name, which also determines the file path through NameToFilePath.
        /// </summary>
        private string FName;


        [System.ComponentModel.Browsable(false)]
        public string Name { get => FName; set => FName = value; }
        /// <summary>
        /// Hidden from property browsers.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public TColorItemValue[] Values
        {
            // Returns a fresh 39-entry array. The elements are structs, so changing the result
            // never touches FValues.
            get
            {
                TColorItemValue[] result;
                result = new TColorItemValue[39];
                System.Array.Copy(FValues, result, 39);
                return result;
            }
            // Copies the first 39 entries into FValues. The incoming array must hold at least 39
            // entries, and anything beyond that is ignored.
            set
            {
                if (value != null) value = (TColorItemValue[])value.Clone();
                System.Array.Copy(value, FValues, 39);
            }
        }

        /// <summary>
        /// Internal storage, always 39 entries.
        /// </summary>
        private TColorItemValue[] FValues = new TColorItemValue[39];


        /// <summary>
        /// Public parameterless constructor, which XmlSerializer needs to create instances during
        /// deserialization.
        /// </summary>
        public TColorScheme()
        {
            // NOP      
        }

        /// <summary>
        /// Copies the first 39 entries of myValues, so later changes to the caller's array do not
        /// reach this scheme.
        /// </summary>
        public TColorScheme(string myName, TColorItemValue[] myValues)
        {
            if (myValues != null) myValues = (TColorItemValue[])myValues.Clone();
            FValues = new TColorItemValue[39];
            FName = myName;
            System.Array.Copy(myValues, FValues, 39);
        }

        /// <summary>
        /// Returns null when the file for schemeName does not exist. The reader is closed even if
        /// deserialization throws.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4)]
        public static TColorScheme CreateFromFile(TColorScheme.n Self, string schemeName)
        {
            TColorScheme result;
            System.IO.TextReader tr;
            System.Xml.Serialization.XmlSerializer sr;
            string schemeFileName = NameToFilePath(Self, schemeName);
            if (!System.IO.File.Exists(schemeFileName))
            {
                result = null;
            }
            else
            {
                sr = new System.Xml.Serialization.XmlSerializer(typeof(TColorScheme));
                tr = new System.IO.StreamReader(schemeFileName);
                try
                {
                    result = (TColorScheme)sr.Deserialize(tr);
                }
                finally
                {
                    tr.Close();
                }
                // The name given by the caller replaces whatever name was read from the file.
                result.Name = schemeName;
                // Only the string forms are in the file; the colours are rebuilt from them.
                for (int i = 0; i < 39; i++) result.FValues[i].StringsToColors();
            }
            return result;
        }

        /// <summary>
        /// Creates the folder if needed, then writes to the path built from Name, replacing any
        /// file already there.
        /// </summary>
        public void SaveToFile()
        {
            TCommon.EnsureColorSchemaFolderExists(TCommon.o.fm);
            System.IO.TextWriter tw;
            System.Xml.Serialization.XmlSerializer sr;
            string schemeFileName = NameToFilePath(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(this) as TColorScheme.n, Name);
            sr = new System.Xml.Serialization.XmlSerializer(typeof(TColorScheme));
            // The TColor fields are not serialized, so their string forms are filled first.
            for (int i = 0; i < 39; i++) FValues[i].ColorsToStrings();
            tw = new System.IO.StreamWriter(schemeFileName);
            try
            {
                sr.Serialize(tw, this);
            }
            finally
            {
                tw.Close();
            }
        }

        /// <summary>
        /// Case-insensitive invariant comparison, so "&lt;default&gt;" and "&lt;DEFAULT&gt;" both
        /// match.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4)]
        public static bool IsDefaultName(TColorScheme.n Self, string value)
        {
            return (string.Compare(value, "<Default>", true, System.Globalization.CultureInfo.InvariantCulture) == 0);
        }

        /// <summary>
        /// Encodes the name so it is usable as a file name, then appends ".ftecs".
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4)]
        public static string NameToFileName(TColorScheme.n Self, string value)
        {
            return TCommon.SafeFileNameEncode(TCommon.o.fm, value) + "." + "ftecs";
        }

        /// <summary>
        /// Drops the directory and any extension, not only ".ftecs", then decodes the rest. It
        /// succeeds only when the decode returns 0.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4)]
        public static bool TryFileNameToName(TColorScheme.n Self, string fileName, out string schemeName)
        {
            string baseName = Path.GetFileNameWithoutExtension(fileName);
            return TCommon.TrySafeFileNameDecode(TCommon.o.fm, baseName, out schemeName) == 0;
        }

        /// <summary>
        /// Places the encoded file name inside TCommon.ColorSchemaFolder.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4)]
        public static string NameToFilePath(TColorScheme.n Self, string value)
        {
            string Result;
            Result = NameToFileName(Self, value);
            Result = System.IO.Path.Combine(TCommon.ColorSchemaFolder, Result);
            return Result;
        }



        /// <summary>
        /// Class reference type of TColorScheme, the Self of its class methods.
        /// </summary>
        public class n : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Ties this class reference to the TColorScheme type.
            /// </summary>
            public n()
            {
                FInstanceTypeHandle = typeof(TColorScheme).TypeHandle;
            }
        }

        /// <summary>
        /// The class reference of TColorScheme.
        /// </summary>
        public sealed class TMetaClass : TColorScheme.n
        {
            /// <summary>
            /// Shared single instance of the class reference.
            /// </summary>
            public static readonly TColorScheme.TMetaClass Instance = new TColorScheme.TMetaClass();
        }

        /// <summary>
        /// This and the members below pass their calls straight to TObjectHelper, with either this
        /// instance or the class reference Self.
        /// </summary>
        public void Free() => Borland.Delphi.TObjectHelper.Free(this);
        
        [return: Borland.Delphi.TAliasTypeAttribute(typeof(Borland.Delphi.__na21253d601aa31a4612b438b))]
        public Borland.Delphi.__na21253d601aa31a4612b438b ClassType() => Borland.Delphi.TObjectHelper.ClassType(this);
        
        [Borland.Delphi.TMethodAttribute(4)]
        public static string ClassName(TColorScheme.n Self) => Borland.Delphi.TObjectHelper.ClassName(Self);
        
        [Borland.Delphi.TMethodAttribute(4)]
        public static bool ClassNameIs(TColorScheme.n Self, 
                                       [System.Runtime.InteropServices.In()] string Name) => Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        
        [Borland.Delphi.TMethodAttribute(4)]
        [return: Borland.Delphi.TAliasTypeAttribute(typeof(Borland.Delphi.__na21253d601aa31a4612b438b))]
        public static Borland.Delphi.__na21253d601aa31a4612b438b ClassParent(TColorScheme.n Self) => Borland.Delphi.TObjectHelper.ClassParent(Self);
        
        [Borland.Delphi.TMethodAttribute(4)]
        public static System.Type ClassInfo(TColorScheme.n Self) => Borland.Delphi.TObjectHelper.ClassInfo(Self);
        
        [Borland.Delphi.TMethodAttribute(4)]
        public static bool InheritsFrom(TColorScheme.n Self, 
                                        Borland.Delphi.__na21253d601aa31a4612b438b AClass) => Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        [Borland.Delphi.TMethodAttribute(4)]
        public static System.Reflection.MemberInfo MethodAddress(TColorScheme.n Self, [System.Runtime.InteropServices.In()] string AName) => Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        
        [Borland.Delphi.TMethodAttribute(4)]
        public static string MethodName(TColorScheme.n Self, System.Reflection.MemberInfo ACode) => Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
        
        public object FieldAddress([System.Runtime.InteropServices.In()] string AName) => Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
        
        public void Dispatch(ref object Message) => Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
    }
}
