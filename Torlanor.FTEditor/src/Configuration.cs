/*
 * Holds the editor's user settings and persists them as XML in FTEditorConfig.xml under the
 * application data folder. Load either deserializes that file into a shared static instance or
 * builds one with Initialise defaults when the file is absent or reading fails. ProcessDeserialize
 * then rebuilds the XmlIgnore'd runtime values, namely the fonts and the resolved color table,
 * from their serializable counterparts. Save first runs PrepareForSerialize, which copies the live
 * fonts back into TFontProperties and prepares the color items, so the two directions mirror each
 * other. Culture and encoding are each kept as an object and a name, and each setter refreshes the
 * other. TFontProperties carries font settings as XML attributes.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Torlanor.FTEditor
{
	/// <exclude/>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Configuration")]
	public class TConfiguration
	{
		/// <summary>
		/// Shared instance set by Load and CreateDefaultConfig; Load returns it.
		/// </summary>
		private static TConfiguration FConfig;

		/// <summary>
		/// Owning document for FLayoutConfigurations. After deserialization it is repointed to that
		/// element's OwnerDocument so the two stay paired.
		/// </summary>
		internal  System.Xml.XmlDocument FXmlElementHolder;
		internal  string FActiveLayoutConfigurationName;
		internal  XmlElement FLayoutConfigurations;
		internal  bool FMainWindowMaximised;
		internal  int FMainWindowWidth;
		internal  int FMainWindowTop;
		internal  int FMainWindowHeight;
		internal  int FMainWindowLeft;
		internal  bool FAutoParse;
		internal  bool FAutoGenerate;

		internal  bool FMouseOverPanelVisible;
		internal  int FMouseOverPanelHeight;
		internal  TNonViewableCharFormat FDefaultNonViewableCharFormat;
		internal  TDisplayCultureType FDisplayCultureType;
		internal  System.Globalization.CultureInfo FNamedDisplayCulture;
		internal  string FNamedDisplayCultureName;
		internal  TDisplayCharEncodingType FDisplayCharEncodingType;
		internal  System.Text.Encoding FNamedDisplayCharEncoding;
		internal  string FNamedDisplayCharEncodingName;

		internal  Borland.Vcl.TFont FTextFont;
		internal  TFontProperties FTextFontProperties;
		internal  bool FColorText;
		internal  bool FWrapText;
		internal  bool FTextTrackCursor;
		internal  bool FTextTrackMouse;

		internal  Borland.Vcl.TFont FGridFont;
		internal  TFontProperties FGridFontProperties;
		internal  bool FGridHorizontalLinesVisible;
		internal  bool FGridVerticalLinesVisible;
		internal  bool FGridShowFieldNamesIfNoFixedHeadingRows;
		internal  bool FFixedHeadingRows;
		internal  bool FGridTrackCursor;
		internal  bool FGridTrackMouse;
		internal  bool FGridRowSizeAuto;
		internal  int FGridManualRowHeight;
		internal  string FGridNullText;

		internal  TColorItems FColorItems;
		/// <summary>
		/// Resolved color table of exactly 39 entries. It is refreshed from FColorItems on reset,
		/// on load and through SetColorItems.
		/// </summary>
		internal  TResolvedColor[] FColors;

		internal  bool FResetMetaForNewOpenText;
		internal  bool FIgnoreDeclaredMeta;
		internal  Formatting FMetaTextFormatting;
		internal  int FMetaTextIndentation;
		internal  char FMetaTextIndentChar;
		internal  int FEmbeddedMetaMargin;
		internal  bool FSaveDesignOnlyMeta;
		internal  bool FSaveMetaWithExplicitIndices;
		internal  TSourceOnNewOpenText FSourceOnNewOpenText;
		internal  System.Int64 FMaxOpenTextLines;
		internal  bool FNumberFromZero;
		/// <summary>
		/// Holds at most one handler, because the event's add accessor replaces rather than
		/// combines.
		/// </summary>
		internal  TConfigurationUpdatedEvent FUpdatedEvent;

		internal void ProcessDeserialize()
		{
			// The deserialized LayoutConfigurations element belongs to the serializer's document,
			// not the one the constructor created, so the holder follows it.
			FXmlElementHolder = FLayoutConfigurations.OwnerDocument;

			FColorItems.ProcessDeserialize();
			// Colors, TextFont and GridFont are XmlIgnore'd, so after loading they exist only as
			// the types' defaults until they are rebuilt here from the serialized color items and
			// font properties.
			System.Array.Copy(FColorItems.Resolve(), FColors, 39);
			FTextFontProperties.AssignToFont(FTextFont);
			FGridFontProperties.AssignToFont(FGridFont);
		}

		internal void PrepareForSerialize()
		{
			// Inverse of ProcessDeserialize: the live fonts are written into their property
			// structs so that Save serializes the current values.
			FColorItems.PrepareForSerialize();
			FTextFontProperties.ExtractFromFont(FTextFont);
			FGridFontProperties.ExtractFromFont(FGridFont);
		}

		internal int GetMouseOverPanelHeight()
		{
			int result = FMouseOverPanelHeight;
			// Lower bound only. A stored 10 reads back as 19, while 25 reads back unchanged.
			if (result < 19)
				result = 19;
			return result;
		}

		internal void SetNamedDisplayCharEncoding([In] System.Text.Encoding Value)
		{
			FNamedDisplayCharEncoding = Value;
			// The name is the part that reaches XML, since NamedDisplayCharEncoding is
			// XmlIgnore'd, so it must track the object.
			FNamedDisplayCharEncodingName = Value.WebName;
		}

		internal void SetNamedDisplayCharEncodingName([In] string Value)
		{
			FNamedDisplayCharEncodingName = Value;
			// Reached from the serializer during Load. GetEncoding throws for an unknown name, and
			// Load catches that and falls back to defaults.
			FNamedDisplayCharEncoding = System.Text.Encoding.GetEncoding(FNamedDisplayCharEncodingName);
		}

		internal void SetNamedDisplayCulture([In] CultureInfo Value)
		{
			FNamedDisplayCulture = Value;
			FNamedDisplayCultureName = FNamedDisplayCulture.Name;
		}

		internal void SetNamedDisplayCultureName([In] string Value)
		{
			FNamedDisplayCultureName = Value;
			// Like the encoding name, this rebuilds the culture object from the serialized name.
			// An unrecognised name throws from the CultureInfo constructor.
			FNamedDisplayCulture = new System.Globalization.CultureInfo(FNamedDisplayCultureName);
		}

		internal void SetGridFont([In] Borland.Vcl.TFont Value)
		{
			// The existing FGridFont object is kept and given Value's settings instead of being
			// replaced, so references to GridFont held elsewhere stay valid.
			FGridFont.Assign(Value);
		}	

		internal void SetTextFont([In] Borland.Vcl.TFont Value)
		{
			FTextFont.Assign(Value);
		}

		/// <summary>
		/// Only the owned objects are created here. Settings keep their type defaults until
		/// Initialise or deserialization fills them.
		/// </summary>
		public TConfiguration()
		{
			FColors = new TResolvedColor[39];
			FXmlElementHolder = new System.Xml.XmlDocument();
			FColorItems = new TColorItems();
			FLayoutConfigurations = FXmlElementHolder.CreateElement("LayoutConfigurations");
			FTextFont = new Borland.Vcl.TFont();
			FGridFont = new Borland.Vcl.TFont();
		}

		public void Initialise()
		{
			FActiveLayoutConfigurationName = "<Default>";
			FMainWindowMaximised = false;
			FMainWindowWidth = 650;
			FMainWindowTop = 40;
			FMainWindowHeight = 350;
			FMainWindowLeft = 40;
			FMouseOverPanelVisible = true;
			FMouseOverPanelHeight = 25;
			// Culture and encoding go through their property setters so the matching name fields
			// are filled as well.
			DefaultNonViewableCharFormat = TNonViewableCharFormat.nv0xHex;
			NamedDisplayCulture = System.Globalization.CultureInfo.CurrentCulture;
			DisplayCultureType = TDisplayCultureType.dcLocal;
			NamedDisplayCharEncoding = System.Text.Encoding.UTF8;
			DisplayCharEncodingType = TDisplayCharEncodingType.deUtf8;
			FResetMetaForNewOpenText = true;
			FIgnoreDeclaredMeta = false;
			FMetaTextFormatting = Formatting.Indented;
			FMetaTextIndentation = 2;
			FMetaTextIndentChar = ' ';
			FEmbeddedMetaMargin = 1;
			FNumberFromZero = true;
			FSaveDesignOnlyMeta = true;
			FSaveMetaWithExplicitIndices = false;
			// The default fonts come from freshly built controls, and their settings are assigned
			// into the fonts this instance owns.
			FTextFont.Assign(CreateDefaultTextFont());
			FColorText = false;
			FWrapText = false;
			FTextTrackCursor = true;
			FTextTrackMouse = false;
			FGridFont.Assign(CreateDefaultGridFont());
			FGridHorizontalLinesVisible = true;
			FGridVerticalLinesVisible = true;
			FGridShowFieldNamesIfNoFixedHeadingRows = true;
			FFixedHeadingRows = true;
			FGridTrackCursor = true;
			FGridTrackMouse = true;
			FGridRowSizeAuto = true;
			FGridManualRowHeight = 24;
			FGridNullText = "<Null>";
			FColorItems.Reset();
			// Reset changes only the color items, so the resolved table must be refreshed
			// afterwards or Colors would keep stale values.
			System.Array.Copy(FColorItems.Resolve(), FColors, 39);
			FMaxOpenTextLines = -1;
		}

		/// <summary>
		/// Read-only and not serialized; it follows FLayoutConfigurations' owner after a load.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public XmlDocument XmlElementHolder
		{
			get
			{
				return FXmlElementHolder;
			}
		}

		[Browsable(false)]
		public string ActiveLayoutConfigurationName
		{
			get
			{
				return FActiveLayoutConfigurationName;
			}
			set
			{
				FActiveLayoutConfigurationName = value;
			}
		}

		[Browsable(false)]
		public XmlElement LayoutConfigurations
		{
			get
			{
				return FLayoutConfigurations;
			}
			set
			{
				FLayoutConfigurations = value;
			}
		}

		[Browsable(false)]
		public bool MainWindowMaximised
		{
			get
			{
				return FMainWindowMaximised;
			}
			set
			{
				FMainWindowMaximised = value;
			}
		}

		[Browsable(false)]
		public int MainWindowTop
		{
			get
			{
				return FMainWindowTop;
			}
			set
			{
				FMainWindowTop = value;
			}
		}

		[Browsable(false)]
		public int MainWindowLeft
		{
			get
			{
				return FMainWindowLeft;
			}
			set
			{
				FMainWindowLeft = value;
			}
		}

		[Browsable(false)]
		public int MainWindowHeight
		{
			get
			{
				return FMainWindowHeight;
			}
			set
			{
				FMainWindowHeight = value;
			}
		}

		[Browsable(false)]
		public int MainWindowWidth
		{
			get
			{
				return FMainWindowWidth;
			}
			set
			{
				FMainWindowWidth = value;
			}
		}

		[Browsable(false)]
		public bool AutoParse
		{
			get
			{
				return FAutoParse;
			}
			set
			{
				FAutoParse = value;
			}
		}

		[Browsable(false)]
		public bool AutoGenerate
		{
			get
			{
				return FAutoGenerate;
			}
			set
			{
				FAutoGenerate = value;
			}
		}

		[Browsable(false)]
		public bool MouseOverPanelVisible
		{
			get
			{
				return FMouseOverPanelVisible;
			}
			set
			{
				FMouseOverPanelVisible = value;
			}
		}

		[Browsable(false)]
		public int MouseOverPanelHeight
		{
			get
			{
				// The getter clamps through GetMouseOverPanelHeight while the setter stores the
				// raw value, so setting 10 reads back as 19.
				return GetMouseOverPanelHeight();
			}
			set
			{
				FMouseOverPanelHeight = value;
			}
		}

		[Browsable(false)]
		public TNonViewableCharFormat DefaultNonViewableCharFormat
		{
			get
			{
				return FDefaultNonViewableCharFormat;
			}
			set
			{
				FDefaultNonViewableCharFormat = value;
			}
		}

		[Browsable(false)]
		public TDisplayCultureType DisplayCultureType
		{
			get
			{
				return FDisplayCultureType;
			}
			set
			{
				FDisplayCultureType = value;
			}
		}

		/// <summary>
		/// Not serialized. NamedDisplayCultureName carries the culture through XML and rebuilds
		/// this object on load.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public System.Globalization.CultureInfo NamedDisplayCulture
		{
			get
			{
				return FNamedDisplayCulture;
			}
			[param: In]
			set
			{
				SetNamedDisplayCulture(value);
			}
		}

		[Browsable(false)]
		public string NamedDisplayCultureName
		{
			get
			{
				return FNamedDisplayCultureName;
			}
			[param: In] set
			{
				SetNamedDisplayCultureName(value);
			}
		}

		[Browsable(false)]
		public TDisplayCharEncodingType DisplayCharEncodingType
		{
			get
			{
				return FDisplayCharEncodingType;
			}
			set
			{
				FDisplayCharEncodingType = value;
			}
		}

		/// <summary>
		/// Not serialized. NamedDisplayCharEncodingName carries the encoding through XML and
		/// recreates it via GetEncoding.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public System.Text.Encoding NamedDisplayCharEncoding
		{
			get
			{
				return FNamedDisplayCharEncoding;
			}
			[param: In]
			set
			{
				SetNamedDisplayCharEncoding(value);
			}
		}

		[Browsable(false)]
		public string NamedDisplayCharEncodingName
		{
			get
			{
				return FNamedDisplayCharEncodingName;
			}
			[param: In]
			set
			{
				SetNamedDisplayCharEncodingName(value);
			}
		}

		/// <summary>Editing text</summary>
		[Browsable(false)]
		[XmlIgnore]
		public Borland.Vcl.TFont TextFont
		{
			get
			{
				return FTextFont;
			}
			[param: In]
			set
			{
				SetTextFont(value);
			}
		}

		/// <summary>Editing text</summary>
		[Browsable(false)]
		[XmlElement("TextFont")]
		public TFontProperties TextFontProperties
		{
			// Serialized as the TextFont element in place of the XmlIgnore'd font.
			// PrepareForSerialize fills it and ProcessDeserialize applies it.
			get
			{
				return FTextFontProperties;
			}
			set
			{
				FTextFontProperties = value;
			}
		}

		[Browsable(false)]
		public bool ColorText
		{
			get
			{
				return FColorText;
			}
			set
			{
				FColorText = value;
			}
		}

		[Browsable(false)]
		public bool WrapText
		{
			get
			{
				return FWrapText;
			}
			set
			{
				FWrapText = value;
			}
		}

		[Browsable(false)]
		public bool TextTrackMouse
		{
			get
			{
				return FTextTrackMouse;
			}
			set
			{
				FTextTrackMouse = value;
			}
		}

		[Browsable(false)]
		public bool TextTrackCursor
		{
			get
			{
				return FTextTrackCursor;
			}
			set
			{
				FTextTrackCursor = value;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public Borland.Vcl.TFont GridFont
		{
			get
			{
				return FGridFont;
			}
			[param: In]
			set
			{
				SetGridFont(value);
			}
		}

		[Browsable(false)]
		[XmlElement("GridFont")]
		public TFontProperties GridFontProperties
		{
			get
			{
				// Serialized as the GridFont element. It is only meaningful after
				// PrepareForSerialize and is applied to FGridFont by ProcessDeserialize.
				return FGridFontProperties;
			}
			set
			{
				FGridFontProperties = value;
			}
		}

		[Browsable(false)]
		public bool GridHorizontalLinesVisible
		{
			get
			{
				return FGridHorizontalLinesVisible;
			}
			set
			{
				FGridHorizontalLinesVisible = value;
			}
		}

		[Browsable(false)]
		public bool GridVerticalLinesVisible
		{
			get
			{
				return FGridVerticalLinesVisible;
			}
			set
			{
				FGridVerticalLinesVisible = value;
			}
		}

		[Browsable(false)]
		public bool GridShowFieldNamesIfNoFixedHeadingRows
		{
			get
			{
				return FGridShowFieldNamesIfNoFixedHeadingRows;
			}
			set
			{
				FGridShowFieldNamesIfNoFixedHeadingRows = value;
			}
		}

		[Browsable(false)]
		public bool GridFixedHeadingRows
		{
			get
			{
				return FFixedHeadingRows;
			}
			set
			{
				FFixedHeadingRows = value;
			}
		}

		[Browsable(false)]
		public bool GridTrackMouse
		{
			get
			{
				return FGridTrackMouse;
			}
			set
			{
				FGridTrackMouse = value;
			}
		}

		[Browsable(false)]
		public bool GridTrackCursor
		{
			get
			{
				return FGridTrackCursor;
			}
			set
			{
				FGridTrackCursor = value;
			}
		}

		[Browsable(false)]
		public bool GridRowHeightAuto
		{
			get
			{
				return FGridRowSizeAuto;
			}
			set
			{
				FGridRowSizeAuto = value;
			}
		}

		[Browsable(false)]
		public int GridManualRowHeight
		{
			get
			{
				return FGridManualRowHeight;
			}
			set
			{
				FGridManualRowHeight = value;
			}
		}

		[Browsable(false)]
		public string GridNullText
		{
			get
			{
				return FGridNullText;
			}
			set
			{
				FGridNullText = value;
			}
		}

		[Browsable(false)]
		public TColorItems ColorItems
		{
			get
			{
				return FColorItems;
			}
			set
			{
				// Unlike SetColorItems, this setter does not refresh FColors. After
				// deserialization, ProcessDeserialize performs that refresh.
				FColorItems = value;
			}
		}

		public void SetColorItems([In] TColorItems Value)
		{
			FColorItems = Value;
			System.Array.Copy(FColorItems.Resolve(), FColors, 39);
		}

		[Browsable(false)]
		[XmlIgnore]
		public TResolvedColor[] Colors
		{
			get
			{
				// Returns a fresh 39-entry copy, so changing the returned array does not alter the
				// stored colors.
				TResolvedColor[] result = new TResolvedColor[39];
				System.Array.Copy(FColors, result, 39)
					;
				return result;
			}
			set
			{
				// The incoming array is cloned and then its first 39 entries are copied into the
				// existing table; the FColors array object itself is never replaced.
				if (value != null)
					value = (TResolvedColor[])value.Clone();
				System.Array.Copy(value, FColors, 39);
			}
		}

		[Browsable(false)]
		public bool ResetMetaForNewOpenText
		{
			get
			{
				return FResetMetaForNewOpenText;
			}
			set
			{
				FResetMetaForNewOpenText = value;
			}
		}

		// If true then ignore meta in newly opened text even if metaText is specified in text.;
		[Browsable(false)]
		public bool IgnoreDeclaredMeta
		{
			get
			{
				return FIgnoreDeclaredMeta;
			}
			set
			{
				FIgnoreDeclaredMeta = value;
			}
		}

		[Browsable(false)]
		public Formatting MetaTextFormatting
		{
			get
			{
				return FMetaTextFormatting;
			}
			set
			{
				FMetaTextFormatting = value;
			}
		}

		[Browsable(false)]
		public int MetaTextIndentation
		{
			get
			{
				return FMetaTextIndentation;
			}
			set
			{
				FMetaTextIndentation = value;
			}
		}

		[Browsable(false)]
		public char MetaTextIndentChar
		{
			get
			{
				return FMetaTextIndentChar;
			}
			set
			{
				FMetaTextIndentChar = value;
			}
		}

		[Browsable(false)]
		public int EmbeddedMetaMargin
		{
			get
			{
				return FEmbeddedMetaMargin;
			}
			set
			{
				FEmbeddedMetaMargin = value;
			}
		}

		[Browsable(false)]
		public bool SaveDesignOnlyMeta
		{
			get
			{
				return FSaveDesignOnlyMeta;
			}
			set
			{
				FSaveDesignOnlyMeta = value;
			}
		}

		[Browsable(false)]
		public bool SaveMetaWithExplicitIndices
		{
			get
			{
				return FSaveMetaWithExplicitIndices;
			}
			set
			{
				FSaveMetaWithExplicitIndices = value;
			}
		}

		[Browsable(false)]
		public TSourceOnNewOpenText SourceOnNewOpenText
		{
			get
			{
				return FSourceOnNewOpenText;
			}
			set
			{
				FSourceOnNewOpenText = value;
			}
		}

		[Browsable(false)]
		public System.Int64 MaxOpenTextLines
		{
			get
			{
				return FMaxOpenTextLines;
			}
			set
			{
				FMaxOpenTextLines = value;
			}
		}

		[Browsable(false)]
		public bool NumberFromZero
		{
			get
			{
				return FNumberFromZero;
			}
			set
			{
				FNumberFromZero = value;
			}
		}

		/// <summary>Fires Updated event if one exists</summary>
		public void TriggerUpdatedEvent()
		{
			// Does nothing when no handler is attached.
			if (FUpdatedEvent != null)
			{
				FUpdatedEvent();
			}
		}

		public static Borland.Vcl.TFont CreateDefaultTextFont()
		{
			// The control is created without an owner only to obtain a font with its default
			// settings, with the typeface then changed to Courier New.
			var AMemo = new Borland.Vcl.TMemo(null);
			AMemo.Font.Name = "Courier New";
			return AMemo.Font;
		}

		public static Borland.Vcl.TFont CreateDefaultGridFont()
		{
			// The draw grid's own default font serves as the grid default unchanged.
			var ADrawGrid = new Borland.Vcl.TDrawGrid(null);
			return ADrawGrid.Font;
		}

		[MethodImplAttribute(MethodImplOptions.Synchronized)]
		public TConfigurationUpdatedEvent get_UpdatedEvent()
		{
			return FUpdatedEvent;
		}

		[MethodImplAttribute(MethodImplOptions.Synchronized)]
		public void set_UpdatedEvent(TConfigurationUpdatedEvent Value)
		{
			FUpdatedEvent = Value;
		}

		/// <summary>
		/// Adding replaces any handler already attached. Removing clears the handler only when it
		/// is the same delegate, and otherwise leaves it in place.
		/// </summary>
		[Browsable(false)]            
		public event TConfigurationUpdatedEvent UpdatedEvent
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				set_UpdatedEvent(value);
			}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				if (FUpdatedEvent == value)
					set_UpdatedEvent(null);
			}
		}

		/// <summary>
		/// A missing file, or any exception while opening, deserializing or applying it, yields a
		/// freshly initialised configuration. That fallback is not written back to disk here.
		/// </summary>
		public static TConfiguration Load()
		{
			StreamReader AStreamReader;
			XmlSerializer ASerializer;
			var AFilename =
				Path.Combine(TCommon.ApplicationDataFolder, "FTEditorConfig.xml");
			if (!File.Exists(AFilename))
				CreateDefaultConfig();
			else
			{
				ASerializer = new XmlSerializer(typeof(TConfiguration));
				try
				{
					AStreamReader = new StreamReader(AFilename);
					try
					{
						FConfig = (TConfiguration)ASerializer.Deserialize(AStreamReader);
						FConfig.ProcessDeserialize();
					}
					finally
					{
						// Runs whether or not deserialization throws, so the file is released
						// before the outer catch builds defaults.
						AStreamReader.Close();
					}
				}
				catch (Exception)
				{
					CreateDefaultConfig();
				}
			}

			return FConfig;
		}

		/// Creates the application data folder if it doesn't already exist
		public void Save()
		{
			// Must run first so that the serialized font properties and color items reflect the
			// live objects.
			PrepareForSerialize();
			if (!Directory.Exists(TCommon.ApplicationDataFolder))
			{
				Directory.CreateDirectory(TCommon.ApplicationDataFolder);
			}

			StreamWriter AStreamWriter;
			XmlSerializer ASerializer;
			var AFilename =
				Path.Combine(TCommon.ApplicationDataFolder, "FTEditorConfig.xml");
			ASerializer = new XmlSerializer(this.GetType());
			// false means an existing config file is overwritten rather than appended to.
			AStreamWriter = new StreamWriter(AFilename, false);
			ASerializer.Serialize(AStreamWriter, this);
			AStreamWriter.Close();
		}

		private static void CreateDefaultConfig()
		{
			// Replaces any shared instance loaded earlier.
			FConfig = new TConfiguration();
			FConfig.Initialise();
		}
	}

	/// <summary>Used to store font information</summary>
	public struct TFontProperties
	{
		/// <summary>Name of typeface</summary>
		[XmlAttribute]
		public string Name;
		/// <summary>Size of typeface</summary>
		[XmlAttribute]
		public int Size;
		/// <summary>Colour as a string</summary>
		[XmlAttribute("Color")]
		public string ColorAsString;
		/// <summary>Font style</summary>
		[XmlAttribute]
		public Borland.Vcl.TFontStyles FontStyles;
		/// <summary>Character Set</summary>
		[XmlAttribute]
		public string CharsetIdent;

		/// <summary>
		/// The charset ident falls back in three steps: first the font's own charset, then the
		/// system default charset if that has no ident, and finally charset 0.
		/// </summary>
		public void ExtractFromFont(Borland.Vcl.TFont font)
		{
			Name = font.Name;
			Size = font.Size;
			ColorAsString = Borland.Vcl.Units.Graphics.ColorToString(font.Color);
			FontStyles = font.Style;

			if (!Borland.Vcl.Units.Graphics.CharsetToIdent((int)font.Charset, ref CharsetIdent))
			{
				Borland.Vcl.TFontCharset defaultCharset =
					Borland.Vcl.Units.Graphics.GetDefFontCharSet();
				if (!Borland.Vcl.Units.Graphics.CharsetToIdent((int)defaultCharset, ref CharsetIdent))
					Borland.Vcl.Units.Graphics.CharsetToIdent(0, ref CharsetIdent);
			}
		}

		/// <summary>
		/// Name, size, color and style are always applied. The charset changes only when
		/// CharsetIdent maps to a known charset, and otherwise the font keeps its current one.
		/// </summary>
		public void AssignToFont(Borland.Vcl.TFont font)
		{
			font.Name = Name;
			font.Size = Size;
			font.Color = Borland.Vcl.Units.Graphics.StringToColor(ColorAsString);
			font.Style = FontStyles;
			int codePage = default;
			if (Borland.Vcl.Units.Graphics.IdentToCharset(CharsetIdent, ref codePage))
			{
				font.Charset = (Borland.Vcl.TFontCharset)codePage;
			}
		}
	}
}
