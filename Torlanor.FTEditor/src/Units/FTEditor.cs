/*
 * Forces the static initializers of the editor's types and the libraries they use to run in a
 * fixed order, then starts the VCL application with one main form. FTEditor's static constructor
 * runs before its static Main, so every type it lists, and in turn every type those list, is
 * initialized before Application.Initialize is called. MainForm holds the main form reference that
 * Main fills through CreateForm. The structs, delegates and enums in the second namespace are
 * shared declarations: small value holders, callback signatures and byte-sized enumerations, each
 * tagged with a unit name.
 */
namespace Torlanor.FTEditor.Units {
	/// <summary>
	/// Static holder for the single TMainForm reference; its static constructor initializes the
	/// types the main form depends on before anything in the class is used.
	/// </summary>
	public sealed class MainForm {
		/// <summary>
		/// Null until Main runs; Main passes it by ref to CreateForm and writes the result back
		/// with an as-cast, so it stays null if the created object is not a TMainForm.
		/// </summary>
		public static TMainForm MainFormInstance;
		/// <summary>
		/// Runs once per application domain, before the first access to MainFormInstance or
		/// Initialize. Each RunClassConstructor call runs that type's static constructor if it has
		/// not run yet and does nothing otherwise, so the list fixes the order of initialization.
		/// Moving an entry can change which static state exists when a later type's initializer
		/// reads it.
		/// </summary>
		static MainForm() {
			// Names the type whose constructor is already running; the runtime sees this on the
			// same thread and returns without running it a second time.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MainForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
			// Project types are mixed in among the library units, so each one is initialized after
			// every unit listed above it and before every unit listed below it.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TextViewFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Menus).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComCtrls).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ToolWin).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActnMan).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActnCtrls).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActnMenus).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActnList).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.XPStyleActnCtrls).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Configuration).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LayoutConfiguration).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EditEngine).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Binder).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LayoutableFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SourceFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LayoutFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdActns).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.BandActn).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CommandLineParser).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtActns).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.Main).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Common).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EditData).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EditorFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(OptionsForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LayoutConfigurationForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(UrlForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AboutForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.Sequence).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.BaseField).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ListActns).TypeHandle);
			// Called last, after every type listed above has been initialized, so anything placed
			// in Initialize may rely on them.
			Initialize();
		}

		/// <summary>
		/// Public entry point that the static constructor calls once; a caller may also invoke it
		/// directly, and it then runs again.
		/// </summary>
		public static void Initialize() {
		}

		private class MainFormLocals {
			private TMainForm TMainForm;
		}
	}
}

namespace Torlanor.FTEditor.Units {
	/// <summary>
	/// Same pattern as MainForm, with a shorter list limited to the system and VCL units.
	/// </summary>
	public sealed class SequenceTreeFrame {
		static SequenceTreeFrame() {
			// Names its own type, so the runtime returns at once rather than re-entering this
			// constructor.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SequenceTreeFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComCtrls).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
			// Runs only after the fourteen units above have been initialized.
			Initialize();
		}

		public static void Initialize() {
		}
	}
}
namespace FTEditor.Units {
	/// <summary>
	/// Program entry class; its static constructor runs before Main because Main is a static member
	/// of the same type.
	/// </summary>
	public sealed class FTEditor {
		/// <summary>
		/// Initializes every editor unit before Main reaches Application.Initialize. Many listed
		/// types call RunClassConstructor on further types; an entry whose initializer has already
		/// run through such a chain costs nothing here, so the effective order is the first time
		/// each type is reached in this nested walk. Unlike the other two classes, this constructor
		/// calls no Initialize method.
		/// </summary>
		static FTEditor() {
			// Names the class being initialized, so the runtime treats the call as a no-op.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FTEditor).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
			// MainForm's own static constructor starts its longer list here, so types such as
			// TextViewFrame, EditEngine and Binder are already initialized by the time their
			// entries come up further down.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.MainForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.TextViewFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.GridViewFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceTreeFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceListFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.MainPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.FieldsFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.ErrorsFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.Common).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.LayoutConfiguration).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.EditEngine).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.LayoutFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.BaseFieldPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.StringFieldPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequencesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequencePropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceItemPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_BasePropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.LayoutConfigurationForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.LayoutableFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.Binder).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.Configuration).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.NumberStylesForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.DateTimeStylesForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.BooleanStylesForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.NumberFieldPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.DateTimeFieldPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.IntegerFieldPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.FloatFieldPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.DecimalFieldPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.BooleanFieldPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.OptionsForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.UrlForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.EditData).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.CommandLineParser).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.Colors).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.ColorSchemaForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.EditorFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SourceFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceBasePropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_StringPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_BooleanPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_IntegerPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_DecimalPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_FloatPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_DateTimePropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_DatePropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_CaseInsensitiveStringPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_ExactStringPropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_ExactDateTimePropertiesFrame).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.AboutForm).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.FieldHeadingsForm).TypeHandle);
		}

		/// <summary>
		/// Runs the main thread in a single-threaded COM apartment, which Windows UI components
		/// such as common dialogs and the clipboard expect; changing the apartment model can make
		/// them fail.
		/// </summary>
		[System.STAThread]
		public static void Main() {
			// Must precede form creation and Run so the application object is ready before any
			// form exists.
			Borland.Vcl.Units.Forms.Application.Initialize();
			// Sets the application title that Windows shows for the program.
			Borland.Vcl.Units.Forms.Application.Title = "Fielded Text Editor";
			Borland.Vcl.TApplication application = Borland.Vcl.Units.Forms.Application;
			// CreateForm takes a metaclass rather than an instance; the singleton Instance lets it
			// construct a TMainForm.
			Torlanor.FTEditor.TMainForm.MetaClass formClass = Torlanor.FTEditor.TMainForm.MetaClass.Instance;
			// Passes the current field value in, which is null at this point, because CreateForm
			// writes the new form through its reference argument.
			object reference = Torlanor.FTEditor.Units.MainForm.MainFormInstance;
			// Constructs the form and assigns it through reference. In VCL the first form created
			// this way becomes the application's main form, so closing it ends Run below.
			application.CreateForm(formClass, ref reference);
			// Copies the created form back into the shared field so code elsewhere can reach the
			// main form through MainForm.MainFormInstance.
			Torlanor.FTEditor.Units.MainForm.MainFormInstance = reference as Torlanor.FTEditor.TMainForm;
			// Enters the message loop and returns only when the application terminates; Main then
			// ends and the process exits.
			Borland.Vcl.Units.Forms.Application.Run();
		}
	}
}

namespace Torlanor.FTEditor {
	/// <summary>
	/// LayoutKind.Auto lets the runtime reorder these fields, so the struct can't be passed to
	/// unmanaged code or rely on a byte layout.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct PropertyIdLocals {
		/// <summary>
		/// Single field holding a TBinder.TPropertyId; being a struct, an assignment copies it as a
		/// value.
		/// </summary>
		public TBinder.TPropertyId id;
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct IndexLocals {
		public int idx;
	}

	/// <summary>
	/// Groups a selection range, a focus flag, text attributes and two cells so they can be stored
	/// and restored together as one value. Assigning the struct copies all six fields at once.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct ViewStateLocals {
		/// <summary>
		/// SelStart and SelLength are stored as separate ints; nothing here checks that they form a
		/// valid range, so callers must supply that.
		/// </summary>
		public int SelStart, SelLength;
		public bool WasFocused;
		public TTextAttributes2 Attributes;
		public TCell MouseOverCell, CursorActiveCell;
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct RectLocals {
		public Borland.Vcl.TRect Rect;
	}

	/// <summary>
	/// Pairs an array of frame type and fill records with an array of frames. The struct copies
	/// only the two array references, so a copy still shares the same elements.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct LayoutLocals {
		public TLayoutConfiguration.TFrameTypeAndFillRec[] typeAndFills;
		public TLayoutableFrame[] Frames;
	}

	/// <summary>
	/// Same two fields as LayoutLocals but a distinct type, so a value of one can't be assigned to
	/// the other without copying each field.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct LayoutLocals2 {
		public TLayoutConfiguration.TFrameTypeAndFillRec[] typeAndFills;
		public TLayoutableFrame[] Frames;
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct ExplicitSizeLocals {
		/// <summary>
		/// Holds one int; the struct has no default other than zero.
		/// </summary>
		public int explicitSize;
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct SenderLocals {
		/// <summary>
		/// Holds one TSourceFrame reference, null in a default-initialized value.
		/// </summary>
		public TSourceFrame sender;
	}

	/// <summary>
	/// Each declaration below carries TUnitNameAttribute with a unit name string. This delegate
	/// takes a proposed configuration name and returns a bool from the handler, so the caller
	/// depends on the subscriber for the answer.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.LayoutConfigurationForm")]
	public delegate bool TCheckDuplicateConfigurationNameExistsEvent(string aName);

	/// <summary>
	/// Byte-sized list of 39 color items numbered 0 to 38 without gaps. Its members match
	/// TResolvedColorId by name and number except in the record-column range, where the two enums
	/// order their entries differently.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Colors")]
	public enum TColorItemId: byte {
		ciActiveFrameHeader = 0,
		ciSelectableFrameHeader = 1,
		ciReadOnlyFrameHeader = 2,
		ciControlOk = 3,
		ciControlWarning = 4,
		ciControlError = 5,
		ciTextView = 6,
		ciGridView = 7,
		ciFieldNamesRow = 8,
		ciHeadingRow = 9,
		ciHeadingRowError = 10,
		ciNewTableRecordRow = 11,
		ciNewTableRecordRowAlt = 12,
		ciNewTableRecordRowError = 13,
		ciRecordRow = 14,
		ciRecordRowAlt = 15,
		ciRecordRowError = 16,
		ciMouseOverRow = 17,
		ciMouseOverRowError = 18,
		ciFieldNamesColumn = 19,
		ciHeadingColumnMod0 = 20,
		ciHeadingColumnMod1 = 21,
		ciHeadingColumnMod2 = 22,
		ciHeadingColumnMod3 = 23,
		ciHeadingColumnError = 24,
		/// <summary>
		/// Here the Alt entries follow their base entries in pairs (25 Mod0, 26 Mod0Alt, 27 Mod1,
		/// ...). In TResolvedColorId, 26 is rcGridRecordColumnMod1, so a numeric cast between the
		/// two enums maps ciRecordColumnMod0Alt to the wrong color.
		/// </summary>
		ciRecordColumnMod0 = 25,
		ciRecordColumnMod0Alt = 26,
		ciRecordColumnMod1 = 27,
		ciRecordColumnMod1Alt = 28,
		ciRecordColumnMod2 = 29,
		ciRecordColumnMod2Alt = 30,
		ciRecordColumnMod3 = 31,
		ciRecordColumnMod3Alt = 32,
		/// <summary>
		/// From here to the end the numbers line up again with TResolvedColorId, 33 through 38.
		/// </summary>
		ciRecordCellError = 33,
		ciMouseOverCell = 34,
		ciMouseOverCellError = 35,
		ciFocusedCell = 36,
		ciFocusedCellError = 37,
		ciBeyondBoundary = 38,
	}

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Configuration")]
	public delegate void TConfigurationUpdatedEvent();

	/// <summary>
	/// Reports two separate flags, so a handler can tell a change of frame from a change of cell;
	/// both may be true in one call.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TCursorActiveChangedEvent(bool frameChanged, bool cellChanged);

	/// <summary>
	/// Four byte values; deFile = 2 and deNamed = 3 share their numbers with dcFile and dcNamed in
	/// TDisplayCultureType below.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Configuration")]
	public enum TDisplayCharEncodingType: byte {
		deAscii = 0,
		deUtf8 = 1,
		deFile = 2,
		deNamed = 3,
	}

	/// <summary>
	/// Same shape as TDisplayCharEncodingType: four values with File at 2 and Named at 3.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Configuration")]
	public enum TDisplayCultureType: byte {
		dcInvariant = 0,
		dcLocal = 1,
		dcFile = 2,
		dcNamed = 3,
	}

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Binder")]
	public delegate void TErrorCountChangeEvent();

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TErrorEvent(string errorText);

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Binder")]
	public delegate void TFieldCaptionChangeEvent();

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TFieldRemovedEvent(Torlanor.FieldedText.TFieldedTextField @field);

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.SequenceItemPropertiesFrame")]
	public delegate void TFieldSelectorSortedChangeEvent();

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TFieldedTextFilePathSetEvent();

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TGenerateEvent();

	/// <summary>
	/// Passes the layout frame, the frame being added and an XmlElement, so a handler can read
	/// configuration for the new frame from that element.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.LayoutFrame")]
	public delegate void TLayoutableFrameAddEvent(TLayoutFrame sender, TLayoutableFrame frame, System.Xml.XmlElement config);

	/// <summary>
	/// Counterpart to the add event with no XML argument, since removal needs only the two frames.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.LayoutFrame")]
	public delegate void TLayoutableFrameRemoveEvent(TLayoutFrame sender, TLayoutableFrame frame);

	/// <summary>
	/// Two byte values that pick load or save mode.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.ColorSchemaForm")]
	public enum TLoadSaveMode: byte {
		lsLoad = 0,
		lsSave = 1,
	}

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TMetaChangeEvent();

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TMetaModifiedChangeEvent();

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TMetaRefreshControlsEvent();

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TMouseOverChangedEvent();

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TNewOpenTextEvent();

	/// <summary>
	/// Four byte values numbered 0 to 3.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Configuration")]
	public enum TNonViewableCharFormat: byte {
		nv0xHex = 0,
		nvHashDecimal = 1,
		nvHashDollarHex = 2,
		nvDollarHex = 3,
	}

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.LayoutConfigurationForm")]
	public delegate void TNotifyConfigurationChange();

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TParseEvent();

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.SourceFrame")]
	public delegate void TRequestActiveSourceEvent(TSourceFrame sender);

	/// <summary>
	/// Passes the configuration to delete as an object, not a name, so the handler acts on that
	/// exact instance.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.LayoutConfigurationForm")]
	public delegate void TRequestDeleteEvent(TLayoutConfiguration configurationToDelete);

	/// <summary>
	/// Returns the configuration created by the handler to the caller that raised the request.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.LayoutConfigurationForm")]
	public delegate TLayoutConfiguration TRequestNewEvent();

	/// <summary>
	/// Byte-sized list of 39 resolved colors, 0 to 38 without gaps; names carry a Grid infix where
	/// TColorItemId has none.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Colors")]
	public enum TResolvedColorId: byte {
		rcActiveFrameHeader = 0,
		rcSelectableFrameHeader = 1,
		rcReadOnlyFrameHeader = 2,
		rcControlOk = 3,
		rcControlWarning = 4,
		rcControlError = 5,
		rcTextView = 6,
		rcGridView = 7,
		rcGridFieldNamesRow = 8,
		rcGridHeadingRow = 9,
		rcGridHeadingRowError = 10,
		rcGridNewTableRecordRow = 11,
		rcGridNewTableRecordRowAlt = 12,
		rcGridNewTableRecordRowError = 13,
		rcGridRecordRow = 14,
		rcGridRecordRowAlt = 15,
		rcGridRecordRowError = 16,
		rcGridMouseOverRow = 17,
		rcGridMouseOverRowError = 18,
		rcGridFieldNamesColumn = 19,
		rcGridHeadingColumnMod0 = 20,
		rcGridHeadingColumnMod1 = 21,
		rcGridHeadingColumnMod2 = 22,
		rcGridHeadingColumnMod3 = 23,
		rcGridHeadingColumnError = 24,
		/// <summary>
		/// Here all four base column entries come first (25 to 28) and the four Alt entries follow
		/// (29 to 32), unlike the paired order in TColorItemId; for example
		/// rcGridRecordColumnMod0Alt is 29 while ciRecordColumnMod0Alt is 26.
		/// </summary>
		rcGridRecordColumnMod0 = 25,
		rcGridRecordColumnMod1 = 26,
		rcGridRecordColumnMod2 = 27,
		rcGridRecordColumnMod3 = 28,
		rcGridRecordColumnMod0Alt = 29,
		rcGridRecordColumnMod1Alt = 30,
		rcGridRecordColumnMod2Alt = 31,
		rcGridRecordColumnMod3Alt = 32,
		rcGridRecordCellError = 33,
		rcGridMouseOverCell = 34,
		rcGridMouseOverCellError = 35,
		rcGridFocusedCell = 36,
		rcGridFocusedCellError = 37,
		rcGridBeyondBoundary = 38,
	}

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Binder")]
	public delegate void TSequenceCaptionChangeEvent();

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TSequencesChangeEvent();

	/// <summary>
	/// Three byte values. The numbers don't line up with TSourceState by name: smSelectable is 0
	/// but ssSelectable is 1, and only ReadOnly shares value 2, so convert between the two by name,
	/// not by cast.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.SourceFrame")]
	public enum TSourceMode: byte {
		smSelectable = 0,
		smLatched = 1,
		smReadOnly = 2,
	}

	/// <summary>
	/// Hands over the mode in force before the change as oldMode, together with the frame that
	/// changed.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.SourceFrame")]
	public delegate void TSourceModeChangeEvent(TSourceFrame sender, TSourceMode oldMode);

	/// <summary>
	/// Six byte values numbered 0 to 5 without gaps.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Configuration")]
	public enum TSourceOnNewOpenText: byte {
		soCurrent = 0,
		soReadOnly = 1,
		soText = 2,
		soTextLocked = 3,
		soGrid = 4,
		soGridLocked = 5,
	}

	/// <summary>
	/// Three byte values; ssActive at 0 has no counterpart in TSourceMode.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.SourceFrame")]
	public enum TSourceState: byte {
		ssActive = 0,
		ssSelectable = 1,
		ssReadOnly = 2,
	}

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TSuccessEvent();

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TSynchronisedChangeEvent();

	/// <summary>
	/// Passes the frame that raised the text change, letting a handler distinguish the source frame
	/// from other frames.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TTextChangeEvent(Borland.Vcl.TFrame source);

	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditEngine")]
	public delegate void TTextModifiedChangeEvent();
}
