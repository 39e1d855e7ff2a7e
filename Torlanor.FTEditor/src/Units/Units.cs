namespace Torlanor.FTEditor.Units {
	/// <summary>
	/// Unit class of Torlanor.FTEditor.Configuration. Self holds the one configuration the whole
	/// editor reads; the main form assigns it from TConfiguration.Load when it is created.
	/// </summary>
	public sealed class Configuration {
		public static TConfiguration Self;
	}

	/// <summary>
	/// Unit classes of the editor's other units. They hold no unit variables; the static
	/// constructors of the classes in each unit name them to keep the unit initialisation order.
	/// </summary>
	public sealed class AboutForm {
	}

	public sealed class BaseFieldPropertiesFrame {
	}

	public sealed class Binder {
	}

	public sealed class BooleanFieldPropertiesFrame {
	}

	public sealed class BooleanStylesForm {
	}

	public sealed class ColorSchemaForm {
	}

	public sealed class Colors {
	}

	public sealed class CommandLineParser {
	}

	public sealed class Common {
	}

	public sealed class DateTimeFieldPropertiesFrame {
	}

	public sealed class DateTimeStylesForm {
	}

	public sealed class DecimalFieldPropertiesFrame {
	}

	public sealed class EditData {
	}

	public sealed class EditEngine {
	}

	public sealed class EditorFrame {
	}

	public sealed class ErrorsFrame {
	}

	public sealed class FieldHeadingsForm {
	}

	public sealed class FieldsFrame {
	}

	public sealed class FloatFieldPropertiesFrame {
	}

	public sealed class GridViewFrame {
	}

	public sealed class IntegerFieldPropertiesFrame {
	}

	public sealed class LayoutConfiguration {
	}

	public sealed class LayoutConfigurationForm {
	}

	public sealed class LayoutFrame {
	}

	public sealed class LayoutableFrame {
	}

	public sealed class MainPropertiesFrame {
	}

	public sealed class NumberFieldPropertiesFrame {
	}

	public sealed class NumberStylesForm {
	}

	public sealed class OptionsForm {
	}

	public sealed class SequenceBasePropertiesFrame {
	}

	public sealed class SequenceItemPropertiesFrame {
	}

	public sealed class SequenceListFrame {
	}

	public sealed class SequencePropertiesFrame {
	}

	public sealed class SequenceRedirect_BooleanPropertiesFrame {
	}

	public sealed class SequenceRedirect_CaseInsensitiveStringPropertiesFrame {
	}

	public sealed class SequenceRedirect_DatePropertiesFrame {
	}

	public sealed class SequenceRedirect_DateTimePropertiesFrame {
	}

	public sealed class SequenceRedirect_DecimalPropertiesFrame {
	}

	public sealed class SequenceRedirect_ExactDateTimePropertiesFrame {
	}

	public sealed class SequenceRedirect_ExactStringPropertiesFrame {
	}

	public sealed class SequenceRedirect_FloatPropertiesFrame {
	}

	public sealed class SequenceRedirect_IntegerPropertiesFrame {
	}

	public sealed class SequenceRedirect_StringPropertiesFrame {
	}

	public sealed class SequencesFrame {
	}

	public sealed class SourceFrame {
	}

	public sealed class StringFieldPropertiesFrame {
	}

	public sealed class TextViewFrame {
	}

	public sealed class UrlForm {
	}
}
