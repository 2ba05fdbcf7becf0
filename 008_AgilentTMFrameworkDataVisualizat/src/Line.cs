/*
 * Holds the pen settings for one line a graph draws: color, thickness, dash style and visibility.
 * Each public setter stores a value only when it differs and then asks the owning graph, if Parent
 * has been set, to repaint. SetInitColor assigns a palette color by index and sets two flags that
 * record whether the color came from that palette or was chosen by the user.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Summary description for Line.
	/// </summary>
	[TypeConverter( typeof( LineConverter ))]
	public class Line
	{
		#region Fields
		/// <summary>
		/// Supplies the indexed palette colors that SetInitColor compares and assigns.
		/// </summary>
		private Utility m_utility;
		private GraphBase m_parent;
		private Color m_color;
		private float m_thickness;
		private DashStyle m_dashStyle;
		private bool m_visible;
		/// <summary>
		/// Set once SetInitColor has applied a palette color, so later calls do not replace it.
		/// </summary>
		private bool m_colorSetByAuto;
		private bool m_colorSetByUser;
		#endregion	//Fields

		#region Constructors
		//constructor
		public Line()
		{
			m_utility = new Utility();
			m_color = Color.Silver;
			m_thickness = 1f;
			m_dashStyle = DashStyle.Solid;
			m_visible = true;
			m_colorSetByAuto = false;
			m_colorSetByUser = false;
		}

		/// <summary>
		/// Fields are assigned directly, so the Thickness and DashStyle setter checks do not run
		/// here and m_colorSetByAuto keeps its default of false.
		/// </summary>
		public Line( Color color,float thickness,DashStyle dashStyle,bool visible,bool colorSetByUser)
		{
			m_utility = new Utility();
			m_color = color;
			m_thickness = thickness;
			m_dashStyle = dashStyle;
			m_visible = visible;
			m_colorSetByUser = colorSetByUser;
		}

		public Line( Color color ) : this( color, 1f, DashStyle.Solid, true, true )
		{
		}

		/// <summary>
		/// LineDashStyle values are cast to DashStyle by their underlying number.
		/// </summary>
		public Line( Color color, float thickness, LineDashStyle dashStyle, bool visible, bool colorSetByUser )
			: this( color, thickness, (DashStyle)dashStyle, visible, colorSetByUser )
		{
		}
		#endregion	// Constructors

		#region Public properties

		//Public property
		[Description( "Line Color drawn." )]
		[Category( "The Appearance" )]
		public virtual System.Drawing.Color Color
		{
			get
			{
				return m_color;
			}
			set
			{
				if ( m_color != value )
				{
					m_color = value;
					// Repainting only on a real change avoids redraws when the same value is set
					// again.
					if ( Parent != null )	// invalidate
						Parent.Invalidate();
				}
			}
		}

		//Public property
		[Description("Indicates which dash style to use when drawing a line. See the dash style enumeration.")]
		[DefaultValue(DashStyle.Solid)]
		[Category( "The Appearance" )]
		public DashStyle DashStyle
		{
			get
			{
				return m_dashStyle;
			}
			set
			{
				if ( m_dashStyle != value )
				{
					// Custom is rejected because no custom dash pattern can be supplied through
					// this class.
					if ( value == DashStyle.Custom )
						throw new ArgumentException( ResMgr.GetString( "InvalidDashStyle") );
					m_dashStyle = value;
					if ( Parent != null )	// invalidate
						Parent.Invalidate();
				}
			}
		}

		//Public property
		[Category( "The Appearance" )]
		[DefaultValue(1f)]
		[Description("Line thickness. A float data type is used to simplify zooming.")]
		public float Thickness
		{
			get
			{
				return m_thickness;
			}
			set
			{
				if ( m_thickness != value )
				{
					// Zero and negative widths are rejected; setting the current value again
					// returns before this check.
					if ( value <= 0 )
						throw new ArgumentException( ResMgr.GetString( "RequirePositive" ) );
					m_thickness = value;
					if ( Parent != null )	// invalidate
						Parent.Invalidate();
				}
			}
		}

		//Public property

		[DefaultValue(true)]
		[Description("Indicates whether the Line is visible or invisible.")]
		[Category( "The Appearance" )]
		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				if ( m_visible != value )
				{
					m_visible = value;
					if ( Parent != null )	// invalidate
						Parent.Invalidate();
				}
			}
		}
		#endregion	// Public properties

		#region Internal
		//Internal property
		internal GraphBase Parent
		{
			get
			{
				return m_parent;
			}
			set
			{
				m_parent = value;
			}
		}

		//Internal
		internal bool ColorSetByUser
		{
			get
			{
				return m_colorSetByUser;
			}
			set
			{
				m_colorSetByUser = value;
			}
		}

		//Internal
		internal bool ColorSetByAuto
		{
			get
			{
				return m_colorSetByAuto;
			}
			set
			{
				m_colorSetByAuto = value;
			}
		}
	

		//Initialize default color
		internal void SetInitColor( int i )
		{
			// The palette color is applied only when neither flag is set and the color is still
			// Yellow; for example, with i = 2 it becomes ColorByIndex(2) and ColorSetByAuto
			// becomes true.
			if( !ColorSetByAuto && !ColorSetByUser && Color == Color.Yellow )
			{
				// do init stuff here
				Color = m_utility.ColorByIndex( i );
				ColorSetByAuto = true;
			}
			// Any color that differs from the palette color for index i marks the line as
			// user-colored; this method never clears that flag.
			if(Color != m_utility.ColorByIndex(i) ) 
			{
				// set "custom" flag	
				ColorSetByUser = true;
			}	

		}
		#endregion //Internal
	}
}
