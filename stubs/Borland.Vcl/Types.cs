// Stands in for the small value types, enumerations and event types of Borland's VCL for .NET
// (units Types, Windows, Messages, Controls, Forms, Graphics, Grids, ComCtrls, ExtCtrls, Dialogs,
// ButtonGroup, CategoryButtons), as far as the Fielded Text Editor uses them.
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	public struct TPoint
	{
		public int X;
		public int Y;

		public TPoint(int AX, int AY)
		{
			X = AX;
			Y = AY;
		}
	}

	public struct TRect
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public TRect(int ALeft, int ATop, int ARight, int ABottom)
		{
			Left = ALeft;
			Top = ATop;
			Right = ARight;
			Bottom = ABottom;
		}

		internal System.Drawing.Rectangle ToRectangle()
		{
			return System.Drawing.Rectangle.FromLTRB(Left, Top, Right, Bottom);
		}

		internal static TRect FromRectangle(System.Drawing.Rectangle r)
		{
			return new TRect(r.Left, r.Top, r.Right, r.Bottom);
		}
	}

	/// <summary>A window handle or other handle-sized value.</summary>
	public struct THandle
	{
		public IntPtr Value;

		public THandle(IntPtr AValue)
		{
			Value = AValue;
		}

		public static explicit operator THandle(int AValue)
		{
			return new THandle(new IntPtr(AValue));
		}

		public static implicit operator IntPtr(THandle AHandle)
		{
			return AHandle.Value;
		}
	}

	/// <summary>The rich edit character format record (EM_SETCHARFORMAT).</summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
	public struct CHARFORMAT2
	{
		public uint cbSize;
		public uint dwMask;
		public uint dwEffects;
		public int yHeight;
		public int yOffset;
		public uint crTextColor;
		public byte bCharSet;
		public byte bPitchAndFamily;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string szFaceName;
		public ushort wWeight;
		public short sSpacing;
		public uint crBackColor;
		public uint lcid;
		public uint dwReserved;
		public short sStyle;
		public ushort wKerning;
		public byte bUnderlineType;
		public byte bAnimation;
		public byte bRevAuthor;
		public byte bReserved1;
	}

	/// <summary>A window message as handed to a [MessageMethod] handler.</summary>
	public struct TMessage
	{
		public int Msg;
		public IntPtr WParam;
		public IntPtr LParam;
		public IntPtr Result;
	}

	/// <summary>Delphi's date-time: days since 30 Dec 1899, the fraction being the time of day.</summary>
	public struct TDateTime
	{
		private static readonly DateTime FBase = new DateTime(1899, 12, 30);
		public double Value;

		public static explicit operator TDateTime(double AValue)
		{
			TDateTime Result;
			Result.Value = AValue;
			return Result;
		}

		public static explicit operator TDateTime(DateTime AValue)
		{
			TDateTime Result;
			Result.Value = (AValue - FBase).TotalDays;
			return Result;
		}

		/// <summary>
		/// This stub counts negative values linearly, so -1.25 gives 28 Dec 1899 18:00, and the
		/// conversion above gives the same linear value for such dates. Delphi's TDateTime takes
		/// the fraction as the time of day whatever the sign, so -1.25 there is 29 Dec 1899 06:00.
		/// </summary>
		public static implicit operator DateTime(TDateTime AValue)
		{
			return FBase.AddDays(AValue.Value);
		}
	}

	public enum TAlign { alNone, alTop, alBottom, alLeft, alRight, alClient, alCustom }

	[Flags]
	public enum TAnchors { akLeft = 1, akTop = 2, akRight = 4, akBottom = 8 }

	public enum TModalResult { mrNone = 0, mrOk = 1, mrCancel = 2, mrAbort = 3, mrRetry = 4, mrIgnore = 5, mrYes = 6, mrNo = 7 }

	public enum TCloseAction { caNone, caHide, caFree, caMinimize }

	public enum TWindowState { wsNormal, wsMinimized, wsMaximized }

	[Flags]
	public enum TShiftState { ssShift = 1, ssAlt = 2, ssCtrl = 4, ssLeft = 8, ssRight = 16, ssMiddle = 32, ssDouble = 64 }

	public enum TMouseButton { mbLeft, mbRight, mbMiddle }

	public enum TDragState { dsDragEnter, dsDragLeave, dsDragMove }

	public enum TTabPosition { tpTop, tpBottom, tpLeft, tpRight }

	public enum TBevelCut { bvNone, bvLowered, bvRaised, bvSpace }

	public enum TBevelKind { bkNone, bkTile, bkSoft, bkFlat }

	public enum TBevelShape { bsBox, bsFrame, bsTopLine, bsBottomLine, bsLeftLine, bsRightLine, bsSpacer }

	public enum TResizeStyle { rsNone, rsLine, rsUpdate, rsPattern }

	public enum TListItemsSortType { stNone, stData, stText, stBoth }

	public enum TScrollStyle { ssNone, ssHorizontal, ssVertical, ssBoth }

	public enum TStatusPanelStyle { psText, psOwnerDraw }

	[Flags]
	public enum TGridOptions
	{
		goFixedVertLine = 1, goFixedHorzLine = 2, goVertLine = 4, goHorzLine = 8, goRangeSelect = 16,
		goDrawFocusSelected = 32, goRowSizing = 64, goColSizing = 128, goRowMoving = 256, goColMoving = 512,
		goEditing = 1024, goTabs = 2048, goRowSelect = 4096, goAlwaysShowEditor = 8192, goThumbTracking = 16384
	}

	[Flags]
	public enum TGridDrawState { gdSelected = 1, gdFocused = 2, gdFixed = 4 }

	public enum TMsgDlgType { mtWarning, mtError, mtInformation, mtConfirmation, mtCustom }

	public enum TMsgDlgBtn { mbYes, mbNo, mbOK, mbCancel, mbAbort, mbRetry, mbIgnore, mbAll, mbNoToAll, mbYesToAll, mbHelp }

	/// <summary>A set of TMsgDlgBtn: bit n stands for the button of ordinal n.</summary>
	[Flags]
	public enum TMsgDlgButtons { }

	/// <summary>Text drawing options of TCanvas.TextRect (none are needed by the default layout).</summary>
	[Flags]
	public enum TTextFormat { tfBottom = 1, tfCenter = 2, tfEndEllipsis = 4, tfRight = 8, tfSingleLine = 16, tfVerticalCenter = 32, tfWordBreak = 64 }

	/// <summary>The object handed around while a drag operation is in progress.</summary>
	public class TDragObject
	{
	}

	public delegate void TNotifyEvent(object Sender);
	public delegate void TKeyPressEvent(object Sender, ref char Key);
	public delegate void TKeyEvent(object Sender, ref ushort Key, TShiftState Shift);
	public delegate void TCloseEvent(object Sender, ref TCloseAction Action);
	public delegate void TMouseMoveEvent(object Sender, TShiftState Shift, int X, int Y);
	public delegate void TMouseEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y);
	public delegate void TDrawCellEvent(object Sender, int ACol, int ARow, TRect Rect, TGridDrawState State);
	public delegate void TSelectCellEvent(object Sender, int ACol, int ARow, ref bool CanSelect);
	public delegate void TDragOverEvent(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept);
	public delegate void TDragDropEvent(object Sender, object Source, int X, int Y);
	public delegate void TStartDragEvent(object Sender, ref TDragObject DragObject);
	public delegate void TGrpButtonEvent(object Sender, int Index);
	public delegate void TGrpButtonReorderEvent(object Sender, int OldIndex, int NewIndex);
	public delegate void TCatButtonEvent(object Sender, TButtonItem Button);
	public delegate void TDrawPanelEvent(TStatusBar StatusBar, TStatusPanel Panel, TRect Rect);
}
