// Stand-in for the DevExpress WinForms controls, built on System.Windows.Forms: the appearance,
// look-and-feel, format and sort settings that the practices dialogs set.
using System.Drawing;

namespace DevExpress.Utils
{
	public enum WordWrap
	{
		Default,
		Wrap,
		NoWrap
	}

	public enum HorzAlignment
	{
		Default,
		Center
	}

	public enum VertAlignment
	{
		Default,
		Center
	}

	public enum FormatType
	{
		None,
		Numeric
	}

	/// <summary>
	/// Colours and font of a control or of one of its parts. They are kept as set; the stand-in
	/// draws with the ordinary Windows Forms look.
	/// </summary>
	public class AppearanceObject
	{
		private AppearanceOptions pOptions = new AppearanceOptions();
		private TextOptions pTextOptions = new TextOptions();

		public Color BackColor { get; set; }

		public Color BackColor2 { get; set; }

		public Color BorderColor { get; set; }

		public Color ForeColor { get; set; }

		public Font Font { get; set; }

		public AppearanceOptions Options { get { return pOptions; } }

		public TextOptions TextOptions { get { return pTextOptions; } }
	}

	/// <summary>
	/// Which settings of an AppearanceObject are meant to be used.
	/// </summary>
	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }

		public bool UseBorderColor { get; set; }

		public bool UseFont { get; set; }

		public bool UseForeColor { get; set; }

		public bool UseTextOptions { get; set; }
	}

	public class TextOptions
	{
		public WordWrap WordWrap { get; set; }

		public HorzAlignment HAlignment { get; set; }

		public VertAlignment VAlignment { get; set; }
	}

	public class FormatInfo
	{
		public FormatType FormatType { get; set; }
	}
}

namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle
	{
		Skin
	}

	/// <summary>
	/// Theme choices of a control, kept as set.
	/// </summary>
	public class LookAndFeelSettings
	{
		public LookAndFeelSettings()
		{
			UseDefaultLookAndFeel = true;
		}

		public bool UseDefaultLookAndFeel { get; set; }

		public bool UseWindowsXPTheme { get; set; }

		public LookAndFeelStyle Style { get; set; }
	}
}

namespace DevExpress.Data
{
	public enum ColumnSortOrder
	{
		Ascending
	}
}
