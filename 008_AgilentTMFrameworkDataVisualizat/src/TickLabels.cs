using System;
using System.ComponentModel;
using System.Drawing;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Properties used to customize the tick labels on an axis.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TickLabels
	{
		Axis m_parentAxis;

		int m_ticksPerLabel;

		Font m_labelFont;
		Color m_labelColor;

		bool m_visible;

		string m_unit;

		int m_significant;
		int m_offsetToPlotArea;

		string m_valueFormat;
		string m_parsedFormat;

		IFormatProvider m_formatter;
		Utility m_utility;

		string m_labelFormat;

		internal TickLabels( Axis parentAxis )
		{
			m_utility = new Utility();

			m_parentAxis = parentAxis;

			m_formatter = new EngineeringFormatter();

			// "A4" is the default EngineeringFormatter specifier and is used for label, parsed and
			// value formats alike.
			m_labelFormat   = "A4";
			m_parsedFormat  = "A4";
			m_valueFormat   = "A4";

			m_unit   = "";

			m_labelFont = new System.Drawing.Font("Times New Roman", 8f);
			
			m_labelColor    = SystemColors.ControlText;
			m_offsetToPlotArea = 2;
			m_significant = 2;
			m_visible     = true;

			m_ticksPerLabel = 1;
			// m_ticksPerLabel is set first so the property setter sees no change and returns
			// early; with no parent axis yet, no invalidation is needed anyway.
			TicksPerLabel   = 1;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TickLabels"/> class.
		/// </summary>
		/// <param name="labelFormat">Tick label format specifier. An example of a format specifier is "F3" which produces 
		///  fixed-point results with three digits of precision. See <see cref="Agilent.TMFramework.EngineeringFormatter"/> for details.</param>
		/// <param name="labelColor">Color of the tick labels.</param>
		/// <param name="labelFont">Font used to display tick labels.</param>
		/// <param name="offsetToPlotArea">Distance from the tick end to its label. A negative offset causes 
		/// tick labels to be drawn <b>within</b> the plot area.</param>
		/// <param name="sig">Number of significant digits to display.</param>
		/// <param name="visible">Flag specifying whether the tick labels are visible.</param>
		/// <param name="unit">Optional units string to append to the tick label value.  For instance, if you specify "Volts" then "Volts" will be appended to each tick label.</param>
		/// <param name="ticksPerLabel">Label spacing.  The last <see cref="Tick">MajorTick</see> Label might not be drawn if it overlaps the MaxValue label.</param>
		[Obsolete("This constructor will be removed in the next release")]
		public TickLabels(string labelFormat, Color labelColor, Font labelFont, int offsetToPlotArea, int sig, bool visible, string unit, int ticksPerLabel)
		{
			m_utility = new Utility();

			m_formatter = new EngineeringFormatter();

			// Goes through the Format setter, but m_parentAxis is not set here, so ParentGraph is
			// null and the format is stored without validation.
			Format = labelFormat;

			m_labelFont = labelFont;
			m_labelColor = labelColor;
			m_offsetToPlotArea = offsetToPlotArea;
			m_significant = sig;
			m_visible = visible;
			m_unit = unit;
			TicksPerLabel = ticksPerLabel;
		}

		/// <summary>
		/// The value of this property Determines the label spacing. 
		/// The last MajorTick Label might not be drawn if it overlaps the MaxValue label.
		/// </summary>
		[DefaultValue(1)]
		[Description("This property defines Label Spacing. The last MajorTick Label might not be drawn if it overlaps the MaxValue label.")]
		public int TicksPerLabel
		{
			get { return m_ticksPerLabel; }
			set
			{
				// Values below 1 are rejected before the equality check, so an invalid value
				// throws even when nothing would change.
				if ( value < 1 ) throw new ArgumentException(ResMgr.GetString("RequirePositive"));
				if (m_ticksPerLabel == value) return;

				m_ticksPerLabel = value;

				if (ParentGraph != null) ParentGraph.Invalidate();
			}
		}

		/// <summary>
		/// Optional units string to append to the tick label value.  For instance, if you specify "Volts" then "Volts" will be appended to each tick label.
		/// </summary>
		[DefaultValue("")]
		[Description("Optional units string to append to the tick label value. For instance, if you specify \"Volts\" then \"Volts\" will be appended to each tick label.")]
		public string Units
		{
			get { return m_unit; }
			set
			{
				if (m_unit == value) return;
				m_unit = value;
				if (ParentGraph != null) ParentGraph.Invalidate();
			}
		}

		/// <summary>
		///  Specify this property to get or set the value to use for for tick label formatting.
		/// </summary>
 		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IFormatProvider FormatProvider
		{
			get { return m_formatter; }
			set
			{
				if (m_formatter == value) return;
				m_formatter = value;
				if (ParentGraph != null) ParentGraph.Invalidate();
			}
		}

		/// <summary>
		/// Set the Format property to specify the format string for the Axis major tick labels.   See EngineeringFormatter for details on specifier strings
		/// </summary>
		[DefaultValue("A4")]
		[Description("Label format specifier.  See Agilent.TMFramework.EngineeringFormatter for details on specifier strings.")]
		public string Format
		{
			get { return m_labelFormat; }
			set
			{
				if (m_labelFormat == value) return;

				// if graph exists
				if (ParentGraph != null)
				{
					// if graph type is StripChart, test for DateTime format with unit being empty
					if (ParentGraph.GraphType == GraphType.StripChart && Units == "")
					{
						// test DateTime format
						try
						{
							DateTime dt = new DateTime(2000, 1, 1, 1, 1, 1, 1);
							dt.ToString(value, ParentGraph.CultureInfo);
						}
						catch (FormatException exception)
						{
							throw new ArgumentException(ResMgr.GetString("InvalidFormat") + exception.Message);
						}
					}
					// no DateTime format
					else
					{
						// test EngineeringFormatter first
						try
						{
							string newFormat;
							// Wraps the specifier into a composite item. Example: "F3" becomes
							// "{0:F3}".
							newFormat = string.Format("{{0:{0}}}", value);

							if (FormatProvider == null)
							{
								// A trial format of zero; a FormatException becomes an
								// ArgumentException and the old format is left unchanged.
								string.Format(newFormat, 0d);
							}
							else
							{
								string.Format(FormatProvider, newFormat, 0d);
							}
						}
						catch (FormatException exception)
						{
							throw new ArgumentException(ResMgr.GetString("InvalidFormat") + exception.Message);
						}
					}

					// save label format
					m_labelFormat = value;
					m_parsedFormat = value;
					ParentGraph.Invalidate();
				}
				else
				{
					// With no graph there is no culture or graph type to check against, so the
					// value is stored as is.
					m_labelFormat = value;
					m_parsedFormat = value;
				}
			}
		}

		/// <summary>
		/// Font used for drawing tick labels.
		/// </summary>
		[DefaultValue(typeof(Font), "Times New Roman, 8")]
		[Description("The font used to display the tick labels.")]
		public Font Font
		{
			get { return m_labelFont; }
			set
			{
				if (m_labelFont == value) return;
				m_labelFont = value;
				if (ParentGraph != null) ParentGraph.Invalidate();
			}
		}

		/// <summary>
		/// Color for the tick labels.
		/// </summary>
		[Description("The color used to display the tick labels.")]
		[DefaultValue(typeof(System.Drawing.Color), "SystemColors.ControlText")]
		public Color Color
		{
			get { return m_labelColor; }
			set
			{
				if (m_labelColor == value) return;
				m_labelColor = value;
				if (ParentGraph != null && ParentAxis != null) ParentGraph.Invalidate();
			}
		}

		/// <summary>
		/// Determines whether the label visible or hidden.
		/// </summary>
		[DefaultValue(true)]
		[Description("Determines whether the label is visible or hidden.")]
		public bool Visible
		{
			get { return m_visible; }
			set
			{
				if (m_visible == value) return;
				m_visible = value;
				if (ParentGraph != null) ParentGraph.Invalidate();
			}
		}

		public override string ToString()
		{
			return string.Format("TicksPerLabel={0}, Format=\"{1}\", Units=\"{2}\"", TicksPerLabel,Format,Units);
		}

		// This should be considered private to this assembly.
		internal int TicksPerLabelV
		{
			get { return m_ticksPerLabel; }
			set
			{
				if ( value < 1 ) throw new ArgumentException(ResMgr.GetString("RequirePositive"));
				if (m_ticksPerLabel == value) return;

				m_ticksPerLabel = value;
			}
		}

		internal int Offset
		{
			get { return m_offsetToPlotArea; }
			set
			{
				if (m_offsetToPlotArea == value) return;
				m_offsetToPlotArea = value;
				if (ParentGraph != null) ParentGraph.Invalidate();
			}
		}

		private GraphBase ParentGraph
		{
			get { return m_parentAxis == null ? null : m_parentAxis.Parent; }
		}

		internal Axis ParentAxis
		{
			get { return m_parentAxis; }
			set { m_parentAxis = value; }
		}

		internal string LabelFormat
		{
			get { return m_labelFormat; }
			set { m_labelFormat = value; }
		}

		internal string ValueFormat
		{
			get { return m_valueFormat; }
			set { m_valueFormat = value; }
		}

		internal string ParsedFormat
		{
			get { return m_parsedFormat; }
			set { m_parsedFormat = value; }
		}

		internal int SignificantDigit
		{
			get { return m_significant; }
			set
			{
				if (m_significant == value) return;
				m_significant = value;
				if (ParentGraph != null) ParentGraph.Invalidate();
			}
		}
	}
}
