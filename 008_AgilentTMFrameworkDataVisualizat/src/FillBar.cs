/*
 * Holds the look of the bars drawn for a trace: colour, pixel width, border line, visibility, base
 * line and data points per bar. Each setter stores only a changed value and then invalidates the
 * attached parent graph so it repaints. Two flags track whether the colour came from the user or
 * from the per-index palette, and SetInitColor uses them to give an untouched bar its palette
 * colour. FillBarConverter turns the bar into a string and into constructor arguments for designer
 * code.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Resources;

namespace Agilent.TMFramework.DataVisualization {
	[TypeConverter(typeof(FillBarConverter))]
	public class FillBar{
		
		#region Private Data Members 
		private GraphBase m_parent;
		private Color m_color;
		private bool m_visible;
		private int m_width;// in pixel 
		private double m_yBaseLine;
		private int m_dataPointsPerBar;
		private Line m_borderStyle;	
		/// <summary>
		/// While set, SetInitColor no longer replaces the colour with a palette entry.
		/// </summary>
		private bool m_colorSetByUser;
		/// <summary>
		/// Once true, the Color setter stops marking user choices; only SetInitColor's comparison
		/// with the palette can still set the user flag.
		/// </summary>
		private bool m_colorSetByAuto;
		private Utility m_utility;

		#endregion	


		#region Constructor 
		public FillBar()
		{
			m_utility = new Utility();
			m_color = Color.Yellow;
			m_width = 1;
			m_visible = false;
			m_borderStyle =new Line();		 
			m_borderStyle.Color = Color.Blue;
			m_borderStyle.Visible =false;
			m_yBaseLine = 0;	
			m_dataPointsPerBar =1;
			m_colorSetByAuto = false;
			m_colorSetByUser = false;	
		}

		/// <summary>
		/// Used through FillBarConverter's InstanceDescriptor; the auto flag is not a parameter and
		/// starts false.
		/// </summary>
		public FillBar(Color color, int width, Line borderStyle, bool visible, double yBaseLine, int dataPointsPerBar, bool colorSetByUser) {
			m_utility = new Utility();
			m_color = color;
			m_width = width;
			m_visible = visible;
			m_borderStyle = borderStyle;	
			m_yBaseLine = yBaseLine;
			m_dataPointsPerBar = dataPointsPerBar;
			m_colorSetByUser = colorSetByUser;
		}

		/// <summary>
		/// The fill style has no counterpart here; bars are drawn in their colour.
		/// </summary>
		public FillBar(Color color, int width, bool visible, double yBaseLine, FillStyle fillStyle, Line borderStyle)
			: this(color, width, borderStyle, visible, yBaseLine, 1, true) {
		}
		#endregion


		#region Internal Properties
		internal GraphBase Parent {
			get {
				return m_parent;
			}
			set {
				m_parent = value;
			}
		}		
		#endregion


		#region Public properties
		[Description("The Bar Color.")]
		public Color Color{
			get{
				return m_color;
			}
			set{
				if (m_color != value){
					// Yellow is the default colour, so setting it is not counted as a user choice;
					// any other colour is, as long as the auto flag is clear.
					if (ColorSetByAuto == false) {
						if (value != Color.Yellow){
							m_colorSetByUser = true;
						}
					}
					m_color = value;
					if (Parent != null){
						Parent.Invalidate();
					}						
				}
			}
		}
		
		[Description("Specify the line drawing style at the border of Bar.")]
		[Category("Graph")]
		[TypeConverter(typeof(LineConverter))]
 		public Line Border{
			get{
				return m_borderStyle;
			}
			set{
				if (m_borderStyle != value){
					m_borderStyle = value;
					if (Parent != null){
						Parent.Invalidate();
					}
				}
			}
		}
		
		[DefaultValue(1)]
		[Description("Specify the width of the Bar in pixels.")]
		[Category("Graph")]
		public int Width{
			get{
				return m_width;
			}
			set{
				if (m_width != value){
					m_width =value;
					if (Parent != null){
						Parent.Invalidate();
					}
				}
			}
		}

		[DefaultValue(1)]
		[Description("Specifies the number of data points per bar.")]
		[Category("Graph")]
		internal int DataPointsPerBar{
			get{
				return m_dataPointsPerBar;
			}
			set{
				if (m_dataPointsPerBar != value){
					m_dataPointsPerBar = value;
					if (Parent != null){
						Parent.Invalidate();
					}
				}
			}
		}
		


		[Category("Graph"),DescriptionAttribute("Indicate whether the Bar is visible or invisible.")]
		[DefaultValue(false)]
		public bool Visible{
			get{
				return m_visible;
			}
			set{
				if (m_visible != value){
					m_visible = value;
					if (Parent != null){
						Parent.Invalidate();
					}
				}
			}
		}

		internal bool ColorSetByAuto {
			get {
				return m_colorSetByAuto;
			}
			set {
				m_colorSetByAuto = value;
			}
		}
		
		internal bool ColorSetByUser {
			get {
				return m_colorSetByUser;
			}
			set {
				m_colorSetByUser = value;
			}
		}
		
		[Category("Graph"),DescriptionAttribute("Specify the Bar's bottom Y axis base line in Y data value units.")]
		[DefaultValue(0)]
		internal double YBaseLine{
			get{
				return m_yBaseLine;
			}
			set{
				if (m_yBaseLine != value){
					m_yBaseLine = value;
					if (Parent != null){
						Parent.Invalidate();
					}
				}
			}
		}
		#endregion

		
		/// <summary>
		/// As in Shape, the auto flag is set before the colour is assigned, so the Color setter
		/// does not record this assignment as a user choice.
		/// </summary>
		internal void SetInitColor(int i){
			//Set color coding.
			
			if (ColorSetByAuto == false && ColorSetByUser == false && Color == Color.Yellow) {
				// The palette colour is applied only while neither flag is set and the colour is
				// still the default yellow.
				ColorSetByAuto = true;
				Color = m_utility.ColorByIndex(i);
			}
			// After the first call the auto flag stays set, so a colour changed later through the
			// setter is caught here. If it differs from palette entry i it is marked user-set, and
			// FillBarConverter then writes it out that way.
			if (Color != m_utility.ColorByIndex(i)) {
				ColorSetByUser = true;
			}
		}


	}
}
