using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// ResultsTablePreference provides information on formatting a column of data in 
	/// a ResultsGrid control.
	/// </summary>
	public class ResultsTablePreference
	{
		/// <summary>
		/// Format string assigned to ResultField columns in UpdateDataColumn; the ResultFieldFormat
		/// set as FormatInfo alongside it is what carries the actual date/time and numeric formats.
		/// </summary>
		private const string c_customFormat = "Cf";

		private ResultsTablePreferences m_owner;
		private string m_name;
		private string m_caption;
		private int m_width;
		private bool m_visible;
		private string m_numericFormat;
		private string m_dateTimeFormat;
		private bool m_useValueFieldDecorations;
		private bool m_verbose;
		private HorizontalAlignment m_alignment;

		/// <summary>
		/// Default constructor for a preference - this is infrastructural in nature.  You shouldn't
		/// need to instantiate these yourself, as they're automatically instantiated when we create
		/// ResultsTablePreferences objects.  If you DO need to create one, please just know
		/// that it is not considered valid until the Name is set with a value other than "<Unknown>".
		/// </summary>
		public ResultsTablePreference()
		{
			m_owner = null;
			// Placeholder name; a default-constructed preference stays keyed under this string if
			// added to a collection before Name is set.
			m_name = "<Unknown>";
			m_caption = "<New>";
			m_width = 100;
			m_visible = true;
			m_numericFormat = "";
			m_dateTimeFormat = "";
			m_useValueFieldDecorations = false;
			// Verbose defaults to true in every public constructor, so decorations are verbose
			// whenever they are switched on later.
			m_verbose = true;
			m_alignment = HorizontalAlignment.Left;
		}

		/// <summary>
		/// Constructor used to specify the field name (column name), caption for the column,
		/// width of column (in pixels), and whether the column is visible.
		/// </summary>
		/// <param name="fieldName">Name of the field (typically, the column name)</param>
		/// <param name="caption">Caption (titl) for the column</param>
		/// <param name="width">Width of the column in pixels</param>
		/// <param name="visible">True if this column is visible, false otherwise</param>
		public ResultsTablePreference(string fieldName, string caption, int width, bool visible)
		{
			// Width is not range-checked by any constructor, unlike the Width setter, which
			// rejects values of zero or less.
			if (fieldName == null)
				throw new ArgumentNullException("fieldName", ResMgr.ArgumentStringCannotBeNull("fieldName"));
			if (caption == null)
				throw new ArgumentNullException("caption", ResMgr.ArgumentStringCannotBeNull("caption"));

			m_owner = null;
			m_name = fieldName;
			m_caption = caption;
			m_width = width;
			m_alignment = HorizontalAlignment.Left;
			m_visible = visible;
			m_numericFormat = "";
			m_dateTimeFormat = "";
			m_useValueFieldDecorations = false;
			m_verbose = true;
		}
		/// <summary>
		/// Constructor used to specify the field name (column name), caption for the column,
		/// width of column (in pixels), and whether the column is visible.  This constructor
		/// also allows you to specify the horizontal alignment for the cells in the column.
		/// </summary>
		/// <param name="fieldName">Name of the field (typically, the column name)</param>
		/// <param name="caption">Caption (titl) for the column</param>
		/// <param name="width">Width of the column in pixels</param>
		/// <param name="visible">True if this column is visible, false otherwise</param>
		/// <param name="alignment">How the cells in the column should be justified</param>
		public ResultsTablePreference(string fieldName, string caption, int width, bool visible, HorizontalAlignment alignment)
		{
			if (fieldName == null)
				throw new ArgumentNullException("fieldName", ResMgr.ArgumentStringCannotBeNull("fieldName"));
			if (caption == null)
				throw new ArgumentNullException("caption", ResMgr.ArgumentStringCannotBeNull("caption"));

			m_owner = null;
			m_name = fieldName;
			m_caption = caption;
			m_width = width;
			m_visible = visible;
			m_alignment = alignment;
			m_numericFormat = "";
			m_dateTimeFormat = "";
			m_useValueFieldDecorations = false;
			m_verbose = true;
		}
		/// <summary>
		/// Constructor used to specify the field name (column name), caption for the column,
		/// width of column (in pixels), and whether the column is visible.  This constructor
		/// also allows you to specify the horizontal alignment for the cells in the column.
		/// This constructor also allows you to specify whether value field decorations should
		/// be used or not, and what the verbosity of the decorations should be.
		/// </summary>
		/// <param name="fieldName">Name of the field (typically, the column name)</param>
		/// <param name="caption">Caption (titl) for the column</param>
		/// <param name="width">Width of the column in pixels</param>
		/// <param name="visible">True if this column is visible, false otherwise</param>
		/// <param name="alignment">How the cells in the column should be justified</param>
		/// <param name="useValueFieldDecorations">True if we should use value field decorations,
		/// false otherwise.</param>
		/// <param name="verbose">True if we should use verbose labels, false otherwise.</param>
		public ResultsTablePreference(string fieldName, string caption, int width, bool visible, HorizontalAlignment alignment, bool useValueFieldDecorations, bool verbose)
		{
			if (fieldName == null)
				throw new ArgumentNullException("fieldName", ResMgr.ArgumentStringCannotBeNull("fieldName"));
			if (caption == null)
				throw new ArgumentNullException("caption", ResMgr.ArgumentStringCannotBeNull("caption"));

			m_owner = null;
			m_name = fieldName;
			m_caption = caption;
			m_width = width;
			m_visible = visible;
			m_alignment = alignment;
			m_dateTimeFormat = "";
			m_numericFormat = "";
			m_useValueFieldDecorations = useValueFieldDecorations;
			m_verbose = verbose;
		}
		/// <summary>
		/// Constructor used to specify the field name (column name), caption for the column,
		/// width of column (in pixels), and whether the column is visible.  This constructor
		/// also allows you to specify the horizontal alignment for the cells in the column,
		/// the date/time (.NET format string) for the data in the column and the numeric
		/// format for data in the column, if any.
		/// </summary>
		/// <param name="fieldName">Name of the field (typically, the column name)</param>
		/// <param name="caption">Caption (titl) for the column</param>
		/// <param name="width">Width of the column in pixels</param>
		/// <param name="visible">True if this column is visible, false otherwise</param>
		/// <param name="alignment">How the cells in the column should be justified</param>
		/// <param name="dateTimeFormat">(.NET Format) String indicating the date/time format
		/// for value fields in this column.</param>
		/// <param name="numericFormat">(.NET Format) String indicating the numeric format
		/// for value fields (or other numeric columns) in this column.</param>
		public ResultsTablePreference(string fieldName, string caption, int width, bool visible, HorizontalAlignment alignment, string dateTimeFormat, string numericFormat)
		{
			if (fieldName == null)
				throw new ArgumentNullException("fieldName", ResMgr.ArgumentStringCannotBeNull("fieldName"));
			if (caption == null)
				throw new ArgumentNullException("caption", ResMgr.ArgumentStringCannotBeNull("caption"));
			if (dateTimeFormat == null)
				throw new ArgumentNullException("dateTimeFormat", ResMgr.ArgumentStringCannotBeNull("dateTimeFormat"));
			if (numericFormat == null)
				throw new ArgumentNullException("numericFormat", ResMgr.ArgumentStringCannotBeNull("numericFormat"));

			m_owner = null;
			m_name = fieldName;
			m_caption = caption;
			m_width = width;
			m_visible = visible;
			m_alignment = alignment;
			m_dateTimeFormat = dateTimeFormat;
			m_numericFormat = numericFormat;
			m_useValueFieldDecorations = false;
			m_verbose = true;
		}

		internal ResultsTablePreferences Owner
		{
			get
			{
				return m_owner;
			}
			set
			{
				m_owner = value;
			}
		}

		/// <summary>
		/// Construct a ResultsTablePreference - used internally to set values for unset preferences.
		/// </summary>
		/// <param name="column">The ResultsDataColumn column from which we're constructing the preference record</param>
		internal ResultsTablePreference(ResultsManagement.ResultsDataColumn column)
		{
			if (column == null)
				throw new ArgumentNullException("column");

			m_name = column.ColumnName;
			m_caption = column.Caption;
			m_width = column.Width;
			m_alignment = column.Alignment;
			// Preferences built from a data column start hidden, whatever the column's own state.
			m_visible = false;
			m_dateTimeFormat = "";
			m_numericFormat = "";
			m_useValueFieldDecorations = false;

			// A ResultFieldFormat carries both formats and the decoration flags; otherwise the
			// column's single Format string is routed to the date or numeric slot by the column's
			// data type.
			if (column.FormatInfo is ResultFieldFormat)
			{
				ResultFieldFormat resultFieldFormat = column.FormatInfo as ResultFieldFormat;
				m_dateTimeFormat = resultFieldFormat.DateTimeFormat;
				m_numericFormat = resultFieldFormat.NumericFormat;
				m_useValueFieldDecorations = resultFieldFormat.UseValueFieldDecorations;
				// Only this branch reads Verbose; in the else branch m_verbose is left at the bool
				// default, false, unlike the public constructors.
				m_verbose = resultFieldFormat.Verbose;
			}
			else
			{
				if (column.DataType.Equals(typeof(DateTime)))
					m_dateTimeFormat = column.Format;
				else
					m_numericFormat = column.Format;
			}
		}

		/// <summary>
		/// Construct a ResultsTablePreference as a copy of another one - 
		/// used internally to copy preferences
		/// </summary>
		/// <param name="copyFrom">The ResultsTablePreference object to copy</param>
		public ResultsTablePreference(ResultsTablePreference copyFrom)
		{
			if (copyFrom == null)
				throw new ArgumentNullException("copyFrom");

			// The owner is not copied, so the copy belongs to no collection until it is added to
			// one.
			m_name = copyFrom.Name;
			m_caption = copyFrom.Caption;
			m_width = copyFrom.Width;
			m_alignment = copyFrom.Alignment;
			m_visible = copyFrom.Visible;
			m_dateTimeFormat = copyFrom.DateTimeFormat;
			m_numericFormat = copyFrom.NumericFormat;
			m_useValueFieldDecorations = copyFrom.UseValueFieldDecorations;
			m_verbose = copyFrom.Verbose;
		}

		/// <summary>
		/// Name (aka, column name) of the column (e.g., [ResultData].[SomeColumn] from SQL Server)
		/// </summary>
		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("Name", ResMgr.ArgumentStringCannotBeNull("Name"));
				m_name = value;
			}
		}

		/// <summary>
		/// Caption (aka, Title) of the column
		/// </summary>
		public string Caption
		{
			get
			{
				return m_caption;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("Caption", ResMgr.ArgumentStringCannotBeNull("Caption"));
				m_caption = value;
			}
		}

		/// <summary>
		/// A "qualified" name for the column.  If the name (m_name) and caption (m_caption) are identical,
		/// this will simply be the same string as "Name", otherwise it will be:
		/// "Name  ( caption )" where Name is replaced by the value of the name property and
		/// caption is replaced with the value of the caption property.
		/// </summary>
		public string QualifiedName
		{
			get
			{
				// Ordinal string comparison; a caption differing from the name only in case still
				// produces the qualified form. Example: name "Tmp", caption "Temp" gives "Tmp  (
				// Temp )".
				if (m_caption == m_name)
					return m_name;
				return m_name + "  ( " + m_caption + " )";
			}
		}

		/// <summary>
		/// A "qualified" caption for the column.  If the name (m_name) and caption (m_caption) are identical,
		/// this will simply be the same string as "caption", otherwise it will be:
		/// "caption  [ Name ]" where Name is replaced by the value of the name property and
		/// caption is replaced with the value of the caption property.
		/// </summary>
		public string QualifiedCaption
		{
			get
			{
				if (m_caption == m_name)
					return m_caption;
				// Example: name "Tmp", caption "Temp" gives "Temp  [ Tmp ]".
				return m_caption + "  [ " + m_name + " ]";
			}
		}

		/// <summary>
		/// The width, in pixels, of this column.
		/// </summary>
		public int Width
		{
			get
			{
				return m_width;
			}
			set
			{
				// Zero is rejected here, although some Add overloads of the collection accept a
				// width of zero.
				if (value <= 0)
					throw new ArgumentOutOfRangeException("Width", ResMgr.ColumnWidthOutOfRange);
				m_width = value;
			}
		}

		/// <summary>
		/// How the cells in this column are aligned.
		/// </summary>
		public HorizontalAlignment Alignment
		{
			get
			{
				return m_alignment;
			}
			set
			{
				m_alignment = value;
			}
		}

		/// <summary>
		/// Whether this column is visible or not.
		/// </summary>
		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				m_visible = value;
			}
		}

		/// <summary>
		/// The (.NET format) date/time format for ResultField and ResultField based columns (such
		/// as Input/Output value columns)
		/// </summary>
		public string DateTimeFormat
		{
			get
			{
				return m_dateTimeFormat;
			}
			set
			{
				// A null value is rejected with an exception.
				if (value == null)
					throw new ArgumentNullException("DateTimeFormat", ResMgr.ArgumentStringCannotBeNull("DateTimeFormat"));
				m_dateTimeFormat = value;
			}
		}

		/// <summary>
		/// The (.NET format) numeric format for ResultField and ResultField based columns (such
		/// as Input/Output value columns)
		/// </summary>
		public string NumericFormat
		{
			get
			{
				return m_numericFormat;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("NumericFormat", ResMgr.ArgumentStringCannotBeNull("NumericFormat"));
				m_numericFormat = value;
			}
		}
		/// <summary>
		/// Whether to use value field decorations (<=value=>, "Blank", "No Data", or "Error" when appropriate)
		/// </summary>
		public bool UseValueFieldDecorations
		{
			get
			{
				return m_useValueFieldDecorations;
			}
			set
			{
				m_useValueFieldDecorations = value;
			}
		}
		/// <summary>
		/// If value field decorations are used, whether or not we should use verbose decorations.
		/// </summary>
		public bool Verbose
		{
			get
			{
				return m_verbose;
			}
			set
			{
				m_verbose = value;
			}
		}

		/// <summary>
		/// Update a target DataColumn object - used internally to set unset columns
		/// </summary>
		/// <param name="column">The ResultsDataColumn to update</param>
		internal void UpdateDataColumn(ResultsManagement.ResultsDataColumn column)
		{
			UpdateDataColumn (column, null);
		}

		/// <summary>
		/// Update a target DataColumn object - used internally to set unset columns
		/// </summary>
		/// <param name="column">The ResultsDataColumn to update</param>
		internal void UpdateDataColumn(ResultsManagement.ResultsDataColumn column, DataGridColumnStyle columnStyle)
		{
			if (column == null)
				throw new ArgumentNullException("column");
			// The preference must describe this exact column; names are compared ordinally and
			// case-sensitively.
			if (column.ColumnName != this.Name)
				throw new ArgumentOutOfRangeException("column");

			// Only text box column styles can take a format; other styles get just the caption and
			// width.
			DataGridTextBoxColumn textStyle = columnStyle as DataGridTextBoxColumn;

			// Update the column
			column.Caption = this.Caption;
			column.Width = this.Width;
			column.Alignment = this.Alignment;
			if (columnStyle != null)
			{
				columnStyle.HeaderText = this.Caption;
				columnStyle.Width = this.Width;
			}
			// The format slot used depends on the column type: DateTime uses DateTimeFormat,
			// ResultField uses both through ResultFieldFormat, anything else uses NumericFormat.
			if (column.DataType.Equals(typeof(System.DateTime)))
			{
				column.Format = this.DateTimeFormat;
				column.FormatInfo = System.Globalization.DateTimeFormatInfo.CurrentInfo;
			}
			else if (column.DataType.Equals (typeof (ResultsManagement.ResultField)))
			{
				column.Format = c_customFormat;
				column.FormatInfo = new ResultFieldFormat(this.DateTimeFormat, this.NumericFormat, this.UseValueFieldDecorations, this.Verbose);
			}
			else 
			{
				column.Format = this.NumericFormat;
				column.FormatInfo = System.Globalization.NumberFormatInfo.CurrentInfo;
			}

			// Update the DataGridColumnStyle
			if (textStyle != null)
			{
				textStyle.Alignment = this.Alignment;
				textStyle.Format = column.Format;
				textStyle.FormatInfo = column.FormatInfo;
			}
		}

		/// <summary>
		/// Font lookup order: the owning grid's header font, then a grid passed as parent, then any
		/// parent control's font, else null.
		/// </summary>
		private System.Drawing.Font FindFont(IWin32Window parent)
		{
			if (m_owner != null && m_owner.Owner != null)
				return m_owner.Owner.HeaderFont;

			ResultsGrid resultsGrid = parent as ResultsGrid;
			if (resultsGrid != null)
				return resultsGrid.HeaderFont;

			Control control = parent as Control;
			if (control != null)
				return control.Font;

			return null;
		}
		/// <summary>
		/// Show a dialog to allow the user to modify the properties for this preference column.
		/// Internally, it uses a Dialog to examine/modify these properties and set up the text
		/// box's values when it's shown, and pull/update values back when it's closed.
		/// </summary>
		public DialogResult ShowDialog()
		{
			return ShowDialog(null);
		}
		/// <summary>
		/// Show a dialog to allow the user to modify the properties for this preference column.
		/// Internally, it uses a Dialog to examine/modify these properties and set up the text
		/// box's values when it's shown, and pull/update values back when it's closed.
		/// </summary>
		/// <param name="parent">Parent window for the Dialog, or null</param>
		public DialogResult ShowDialog(IWin32Window parent)
		{
			// With no parent given, the owning grid, if any, becomes the dialog's parent.
			if (parent == null && m_owner != null)
				parent = m_owner.Owner;

			ResultsTableColumnPropertiesDialog rtcpd = 
				new ResultsTableColumnPropertiesDialog(this.m_name, this.m_caption, FindFont(parent), this.m_width, this.m_alignment, this.m_dateTimeFormat, this.m_numericFormat, this.m_useValueFieldDecorations, this.m_verbose);
			rtcpd.ShowDialog(parent);
			if (rtcpd.DialogResult == DialogResult.OK)
			{
				// Values go through the property setters, so a width of zero or less from the
				// dialog throws here after Caption has already been changed.
				this.Caption = rtcpd.ColumnCaption;
				this.Width = rtcpd.ColumnWidth;
				this.NumericFormat = rtcpd.NumericFormat;
				this.DateTimeFormat = rtcpd.DateTimeFormat;
				this.UseValueFieldDecorations = rtcpd.UseValueFieldDecorations;
				this.Verbose = rtcpd.Verbose;
				this.Alignment = rtcpd.Alignment;

				// Applying to the grid needs both the collection and its grid; a preference not in
				// a collection only keeps the new values.
				if (this.Owner != null)
				{
					ResultsGrid grid = this.Owner.Owner;
					if (grid != null)
						this.UpdateDataColumn(grid.FindDataColumn(this.Name), grid.FindColumn(this.Name));
				}
			}
			return rtcpd.DialogResult;
		}
	}
}
