// Stands in for Borland VCL for .NET's Graphics unit: TColor, TFont, TFontStyle(s), TFontCharset,
// TCursor, TCanvas, TBrush and the unit functions of Borland.Vcl.Units.Graphics the editor calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Borland.Vcl
{
	/// <summary>
	/// A VCL colour: 0x00BBGGRR for an RGB value, 0xFF0000nn for system colour nn, plus clNone
	/// and clDefault.
	/// </summary>
	public struct TColor : IEquatable<TColor>
	{
		public int Value;

		public static readonly TColor clNone = (TColor)0x1FFFFFFF;
		public static readonly TColor clDefault = (TColor)0x20000000;
		public static readonly TColor clWindow = unchecked((TColor)0xFF000005);
		public static readonly TColor clWindowText = unchecked((TColor)0xFF000008);
		public static readonly TColor clBtnFace = unchecked((TColor)0xFF00000F);

		public static explicit operator TColor(int AValue)
		{
			TColor Result;
			Result.Value = AValue;
			return Result;
		}

		public static explicit operator TColor(uint AValue)
		{
			TColor Result;
			Result.Value = unchecked((int)AValue);
			return Result;
		}

		public static explicit operator int(TColor AValue)
		{
			return AValue.Value;
		}

		public static implicit operator Color(TColor AValue)
		{
			return Units.Graphics.ToSystemColor(AValue);
		}

		public static bool operator ==(TColor A, TColor B)
		{
			return A.Value == B.Value;
		}

		public static bool operator !=(TColor A, TColor B)
		{
			return A.Value != B.Value;
		}

		public bool Equals(TColor Other)
		{
			return Value == Other.Value;
		}

		public override bool Equals(object obj)
		{
			return obj is TColor && ((TColor)obj).Value == Value;
		}

		public override int GetHashCode()
		{
			return Value;
		}

		public override string ToString()
		{
			return Units.Graphics.ColorToString(this);
		}
	}

	public enum TFontStyle { fsBold, fsItalic, fsUnderline, fsStrikeOut }

	/// <summary>A set of TFontStyle: bit n stands for the style of ordinal n (the same bits as FontStyle).</summary>
	[Flags]
	public enum TFontStyles { fsBold = 1, fsItalic = 2, fsUnderline = 4, fsStrikeOut = 8 }

	public enum TFontCharset : byte { }

	public enum TCursor : short { }

	/// <summary>A font description; changing it updates whatever control or canvas it belongs to.</summary>
	public class TFont
	{
		/// <summary>
		/// The pixel density is fixed here. VCL's TFont reads its PixelsPerInch from the screen, so
		/// Height and Size convert differently from VCL at other display settings.
		/// </summary>
		private const int PixelsPerInch = 96;
		private string FName;
		private int FSize;
		private TColor FColor;
		private TFontStyles FStyle;
		private TFontCharset FCharset;
		internal Action OnChange;

		public TFont()
		{
			FName = Units.Graphics.DefaultFontName;
			FSize = 8;
			FColor = TColor.clWindowText;
			FCharset = (TFontCharset)1;
		}

		internal TFont(Font AFont, TColor AColor) : this()
		{
			if (AFont != null)
			{
				FName = AFont.Name;
				FSize = (int)Math.Round(AFont.SizeInPoints);
				FStyle = (TFontStyles)(int)AFont.Style;
				FCharset = (TFontCharset)AFont.GdiCharSet;
			}
			FColor = AColor;
		}

		private void Changed()
		{
			if (OnChange != null)
				OnChange();
		}

		public string Name
		{
			get { return FName; }
			set { if (FName != value) { FName = value; Changed(); } }
		}

		public int Size
		{
			get { return FSize; }
			set { if (FSize != value) { FSize = value; Changed(); } }
		}

		/// <summary>The height in pixels, negative for a character height (as Windows has it).</summary>
		public int Height
		{
			get { return -(int)Math.Round(FSize * PixelsPerInch / 72.0); }
			set { Size = (int)Math.Round(-value * 72.0 / PixelsPerInch); }
		}

		public TColor Color
		{
			get { return FColor; }
			set { if (FColor != value) { FColor = value; Changed(); } }
		}

		public TFontStyles Style
		{
			get { return FStyle; }
			set { if (FStyle != value) { FStyle = value; Changed(); } }
		}

		public TFontCharset Charset
		{
			get { return FCharset; }
			set { if (FCharset != value) { FCharset = value; Changed(); } }
		}

		public void Assign(TFont Source)
		{
			// A null source is ignored silently here. VCL's TFont.Assign raises a conversion error
			// when handed nil.
			if (Source == null || Source == this)
				return;
			FName = Source.FName;
			FSize = Source.FSize;
			FColor = Source.FColor;
			FStyle = Source.FStyle;
			FCharset = Source.FCharset;
			Changed();
		}

		internal Font ToFont()
		{
			// A size of zero or below is drawn at 8 points. VCL reads a negative Size as a cell
			// height that includes internal leading. So a positive Height, which the setter turns
			// into a negative Size, does not give VCL's result here.
			float size = FSize > 0 ? FSize : 8;
			return new Font(FName, size, (FontStyle)(int)FStyle, GraphicsUnit.Point, (byte)FCharset);
		}

		/// <summary>Binds a font to a control: its changes go to the control's Font and ForeColor.</summary>
		internal static TFont ForControl(System.Windows.Forms.Control AControl)
		{
			TFont Result = new TFont(AControl.Font, (TColor)ColorTranslator.ToWin32(AControl.ForeColor));
			if (AControl.ForeColor == SystemColors.WindowText || AControl.ForeColor == SystemColors.ControlText)
				Result.FColor = TColor.clWindowText;
			Result.OnChange = delegate
			{
				AControl.Font = Result.ToFont();
				AControl.ForeColor = Result.FColor;
			};
			return Result;
		}
	}

	public class TBrush
	{
		/// <summary>
		/// The default brush colour is clWindow here. VCL's TBrush starts as clWhite.
		/// </summary>
		public TColor Color = TColor.clWindow;
	}

	/// <summary>A drawing surface over a System.Drawing.Graphics, valid during a paint.</summary>
	public class TCanvas
	{
		internal Graphics FGraphics;
		private readonly TBrush FBrush = new TBrush();
		private readonly TFont FFont = new TFont();

		public TBrush Brush
		{
			get { return FBrush; }
		}

		public TFont Font
		{
			get { return FFont; }
		}

		public void FillRect(TRect Rect)
		{
			if (FGraphics == null || FBrush.Color == TColor.clNone)
				return;
			using (SolidBrush brush = new SolidBrush(FBrush.Color))
				FGraphics.FillRectangle(brush, Rect.ToRectangle());
		}

		public void DrawFocusRect(TRect Rect)
		{
			if (FGraphics == null)
				return;
			System.Windows.Forms.ControlPaint.DrawFocusRectangle(FGraphics, Rect.ToRectangle());
		}

		/// <summary>Fills Rect with the brush and writes Text at (X, Y), clipped to Rect.</summary>
		public void TextRect(TRect Rect, int X, int Y, string Text)
		{
			if (FGraphics == null)
				return;
			FillRect(Rect);
			using (Font font = FFont.ToFont())
			{
				System.Windows.Forms.TextRenderer.DrawText(FGraphics, Text, font, Rectangle.FromLTRB(X, Y, Rect.Right, Rect.Bottom), FFont.Color,
					System.Windows.Forms.TextFormatFlags.NoPrefix | System.Windows.Forms.TextFormatFlags.NoPadding);
			}
		}

		/// <summary>Writes Text inside Rect, laid out by TextFormat.</summary>
		public void TextRect(ref TRect Rect, ref string Text, TTextFormat TextFormat)
		{
			// Rect and Text are passed by reference but are never written back here. Flags other
			// than those mapped below are ignored. VCL's TextRect updates Rect for tfCalcRect and
			// Text for tfModifyString.
			if (FGraphics == null)
				return;
			System.Windows.Forms.TextFormatFlags flags = System.Windows.Forms.TextFormatFlags.NoPrefix;
			if ((TextFormat & TTextFormat.tfCenter) != 0) flags |= System.Windows.Forms.TextFormatFlags.HorizontalCenter;
			if ((TextFormat & TTextFormat.tfRight) != 0) flags |= System.Windows.Forms.TextFormatFlags.Right;
			if ((TextFormat & TTextFormat.tfVerticalCenter) != 0) flags |= System.Windows.Forms.TextFormatFlags.VerticalCenter;
			if ((TextFormat & TTextFormat.tfBottom) != 0) flags |= System.Windows.Forms.TextFormatFlags.Bottom;
			if ((TextFormat & TTextFormat.tfSingleLine) != 0) flags |= System.Windows.Forms.TextFormatFlags.SingleLine;
			if ((TextFormat & TTextFormat.tfEndEllipsis) != 0) flags |= System.Windows.Forms.TextFormatFlags.EndEllipsis;
			if ((TextFormat & TTextFormat.tfWordBreak) != 0) flags |= System.Windows.Forms.TextFormatFlags.WordBreak;
			using (Font font = FFont.ToFont())
				System.Windows.Forms.TextRenderer.DrawText(FGraphics, Text, font, Rect.ToRectangle(), FFont.Color, flags);
		}
	}
}

namespace Borland.Vcl.Units
{
	/// <summary>The Graphics unit: colour and charset conversions.</summary>
	public static class Graphics
	{
		internal static readonly string DefaultFontName = System.Windows.Forms.Control.DefaultFont.Name;

		private static readonly KeyValuePair<string, int>[] ColorNames =
		{
			new KeyValuePair<string, int>("clBlack", 0x000000), new KeyValuePair<string, int>("clMaroon", 0x000080),
			new KeyValuePair<string, int>("clGreen", 0x008000), new KeyValuePair<string, int>("clOlive", 0x008080),
			new KeyValuePair<string, int>("clNavy", 0x800000), new KeyValuePair<string, int>("clPurple", 0x800080),
			new KeyValuePair<string, int>("clTeal", 0x808000), new KeyValuePair<string, int>("clGray", 0x808080),
			new KeyValuePair<string, int>("clSilver", 0xC0C0C0), new KeyValuePair<string, int>("clRed", 0x0000FF),
			new KeyValuePair<string, int>("clLime", 0x00FF00), new KeyValuePair<string, int>("clYellow", 0x00FFFF),
			new KeyValuePair<string, int>("clBlue", 0xFF0000), new KeyValuePair<string, int>("clFuchsia", 0xFF00FF),
			new KeyValuePair<string, int>("clAqua", 0xFFFF00), new KeyValuePair<string, int>("clWhite", 0xFFFFFF),
			new KeyValuePair<string, int>("clMoneyGreen", 0xC0DCC0), new KeyValuePair<string, int>("clSkyBlue", 0xF0CAA6),
			new KeyValuePair<string, int>("clCream", 0xF0FBFF), new KeyValuePair<string, int>("clMedGray", 0xA4A0A0),
			new KeyValuePair<string, int>("clScrollBar", unchecked((int)0xFF000000)), new KeyValuePair<string, int>("clBackground", unchecked((int)0xFF000001)),
			new KeyValuePair<string, int>("clActiveCaption", unchecked((int)0xFF000002)), new KeyValuePair<string, int>("clInactiveCaption", unchecked((int)0xFF000003)),
			new KeyValuePair<string, int>("clMenu", unchecked((int)0xFF000004)), new KeyValuePair<string, int>("clWindow", unchecked((int)0xFF000005)),
			new KeyValuePair<string, int>("clWindowFrame", unchecked((int)0xFF000006)), new KeyValuePair<string, int>("clMenuText", unchecked((int)0xFF000007)),
			new KeyValuePair<string, int>("clWindowText", unchecked((int)0xFF000008)), new KeyValuePair<string, int>("clCaptionText", unchecked((int)0xFF000009)),
			new KeyValuePair<string, int>("clActiveBorder", unchecked((int)0xFF00000A)), new KeyValuePair<string, int>("clInactiveBorder", unchecked((int)0xFF00000B)),
			new KeyValuePair<string, int>("clAppWorkSpace", unchecked((int)0xFF00000C)), new KeyValuePair<string, int>("clHighlight", unchecked((int)0xFF00000D)),
			new KeyValuePair<string, int>("clHighlightText", unchecked((int)0xFF00000E)), new KeyValuePair<string, int>("clBtnFace", unchecked((int)0xFF00000F)),
			new KeyValuePair<string, int>("clBtnShadow", unchecked((int)0xFF000010)), new KeyValuePair<string, int>("clGrayText", unchecked((int)0xFF000011)),
			new KeyValuePair<string, int>("clBtnText", unchecked((int)0xFF000012)), new KeyValuePair<string, int>("clInactiveCaptionText", unchecked((int)0xFF000013)),
			new KeyValuePair<string, int>("clBtnHighlight", unchecked((int)0xFF000014)), new KeyValuePair<string, int>("cl3DDkShadow", unchecked((int)0xFF000015)),
			new KeyValuePair<string, int>("cl3DLight", unchecked((int)0xFF000016)), new KeyValuePair<string, int>("clInfoText", unchecked((int)0xFF000017)),
			new KeyValuePair<string, int>("clInfoBk", unchecked((int)0xFF000018)), new KeyValuePair<string, int>("clHotLight", unchecked((int)0xFF00001A)),
			new KeyValuePair<string, int>("clGradientActiveCaption", unchecked((int)0xFF00001B)), new KeyValuePair<string, int>("clGradientInactiveCaption", unchecked((int)0xFF00001C)),
			new KeyValuePair<string, int>("clMenuHighlight", unchecked((int)0xFF00001D)), new KeyValuePair<string, int>("clMenuBar", unchecked((int)0xFF00001E)),
			new KeyValuePair<string, int>("clNone", 0x1FFFFFFF), new KeyValuePair<string, int>("clDefault", 0x20000000),
		};

		// System colour index (the low byte of 0xFF0000nn) to the matching known colour.
		private static readonly KnownColor[] SystemColorIndex =
		{
			KnownColor.ScrollBar, KnownColor.Desktop, KnownColor.ActiveCaption, KnownColor.InactiveCaption,
			KnownColor.Menu, KnownColor.Window, KnownColor.WindowFrame, KnownColor.MenuText,
			KnownColor.WindowText, KnownColor.ActiveCaptionText, KnownColor.ActiveBorder, KnownColor.InactiveBorder,
			KnownColor.AppWorkspace, KnownColor.Highlight, KnownColor.HighlightText, KnownColor.Control,
			KnownColor.ControlDark, KnownColor.GrayText, KnownColor.ControlText, KnownColor.InactiveCaptionText,
			KnownColor.ControlLightLight, KnownColor.ControlDarkDark, KnownColor.ControlLight, KnownColor.InfoText,
			KnownColor.Info, KnownColor.HotTrack, KnownColor.HotTrack, KnownColor.GradientActiveCaption,
			KnownColor.GradientInactiveCaption, KnownColor.MenuHighlight, KnownColor.MenuBar,
		};

		private static readonly KeyValuePair<string, int>[] CharsetNames =
		{
			new KeyValuePair<string, int>("ANSI_CHARSET", 0), new KeyValuePair<string, int>("DEFAULT_CHARSET", 1),
			new KeyValuePair<string, int>("SYMBOL_CHARSET", 2), new KeyValuePair<string, int>("MAC_CHARSET", 77),
			new KeyValuePair<string, int>("SHIFTJIS_CHARSET", 128), new KeyValuePair<string, int>("HANGEUL_CHARSET", 129),
			new KeyValuePair<string, int>("JOHAB_CHARSET", 130), new KeyValuePair<string, int>("GB2312_CHARSET", 134),
			new KeyValuePair<string, int>("CHINESEBIG5_CHARSET", 136), new KeyValuePair<string, int>("GREEK_CHARSET", 161),
			new KeyValuePair<string, int>("TURKISH_CHARSET", 162), new KeyValuePair<string, int>("VIETNAMESE_CHARSET", 163),
			new KeyValuePair<string, int>("HEBREW_CHARSET", 177), new KeyValuePair<string, int>("ARABIC_CHARSET", 178),
			new KeyValuePair<string, int>("BALTIC_CHARSET", 186), new KeyValuePair<string, int>("RUSSIAN_CHARSET", 204),
			new KeyValuePair<string, int>("THAI_CHARSET", 222), new KeyValuePair<string, int>("EASTEUROPE_CHARSET", 238),
			new KeyValuePair<string, int>("OEM_CHARSET", 255),
		};

		/// <summary>A colour's name (clRed, clWindow…) or else its value as "$00BBGGRR".</summary>
		public static string ColorToString(TColor Color)
		{
			foreach (KeyValuePair<string, int> entry in ColorNames)
				if (entry.Value == Color.Value)
					return entry.Key;
			return "$" + Color.Value.ToString("X8");
		}

		/// <summary>Reads a colour name, a "$hex" value or a decimal number; raises on anything else.</summary>
		public static TColor StringToColor(string S)
		{
			foreach (KeyValuePair<string, int> entry in ColorNames)
				if (string.Equals(entry.Key, S, StringComparison.OrdinalIgnoreCase))
					return (TColor)entry.Value;
			int Result;
			if (S != null && S.StartsWith("$") && int.TryParse(S.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out Result))
				return (TColor)Result;
			if (S != null && S.StartsWith("0x", StringComparison.OrdinalIgnoreCase) && int.TryParse(S.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out Result))
				return (TColor)Result;
			if (int.TryParse(S, NumberStyles.Integer, CultureInfo.InvariantCulture, out Result))
				return (TColor)Result;
			throw new FormatException(string.Format("'{0}' is not a valid integer value", S));
		}

		/// <summary>The plain 0x00BBGGRR value; system colours are looked up.</summary>
		public static int ColorToRGB(TColor Color)
		{
			if ((Color.Value & unchecked((int)0xFF000000)) == unchecked((int)0xFF000000))
				return ColorTranslator.ToWin32(ToSystemColor(Color));
			// Any colour that is not a system colour loses its top byte here, so clNone gives
			// 0xFFFFFF. VCL's ColorToRGB returns every non-negative value as it stands and looks
			// up any negative one as a system colour.
			return Color.Value & 0xFFFFFF;
		}

		internal static Color ToSystemColor(TColor AColor)
		{
			int value = AColor.Value;
			if (value == TColor.clNone.Value || value == TColor.clDefault.Value)
				return System.Drawing.Color.Empty;
			if ((value & unchecked((int)0xFF000000)) == unchecked((int)0xFF000000))
			{
				int index = value & 0xFF;
				if (index < SystemColorIndex.Length)
					return System.Drawing.Color.FromKnownColor(SystemColorIndex[index]);
				return System.Drawing.Color.Black;
			}
			return System.Drawing.Color.FromArgb(value & 0xFF, (value >> 8) & 0xFF, (value >> 16) & 0xFF);
		}

		public static bool CharsetToIdent(int Charset, ref string Ident)
		{
			foreach (KeyValuePair<string, int> entry in CharsetNames)
				if (entry.Value == Charset)
				{
					Ident = entry.Key;
					return true;
				}
			return false;
		}

		public static bool IdentToCharset(string Ident, ref int Charset)
		{
			foreach (KeyValuePair<string, int> entry in CharsetNames)
				if (string.Equals(entry.Key, Ident, StringComparison.OrdinalIgnoreCase))
				{
					Charset = entry.Value;
					return true;
				}
			return false;
		}

		/// <summary>The charset of the system's default font.</summary>
		public static TFontCharset GetDefFontCharSet()
		{
			return (TFontCharset)System.Windows.Forms.Control.DefaultFont.GdiCharSet;
		}
	}
}
