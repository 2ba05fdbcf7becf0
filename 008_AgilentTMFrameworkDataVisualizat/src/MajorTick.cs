using System; 
using System.ComponentModel; 
 
#pragma warning disable 1591 
 
namespace Agilent.TMFramework.DataVisualization {
 
	/// <summary>
	/// Class for all properties relating to the major tick marks on an axis. Major tick marks appear where tick labels appear and also have grid lines which cross the plot area.
	/// 
	/// The Default MajorTick settings are:
	/// Length - 6
	/// Spacing - 25
	/// CountPerLabel - 2
	/// </summary>
	[ TypeConverter(typeof(ExpandableObjectConverter)) ]
	internal class MajorTick {

		#region Fields

		private Axis	m_parentAxis;

		private int		m_length;
		private int		m_countPerLabel;
		/// <summary>
		/// Spacing is in data units, not pixels; for example, 25 on a 0 to 200 axis gives nine
		/// major ticks.
		/// </summary>
		private double	m_spacing;
		/// <summary>
		/// Snapshot of Spacing kept separately for the outward and inward cases, with matching
		/// flags, so the spacing in use before one of these steps can be restored.
		/// </summary>
		private double  m_spacingB4AutoMagicOut;
		private double  m_spacingB4AutoMagicIn;
		private bool    m_autoMagicIsOut = false;
		private bool    m_autoMagicIsIn  = false;

		#endregion

		
		internal MajorTick(Axis parentAxis) {
			
			m_parentAxis  = parentAxis;
			m_length      = 6;
			m_spacing     = 25;
			m_spacingB4AutoMagicOut = m_spacing;
			m_spacingB4AutoMagicIn  = m_spacing;
			m_autoMagicIsOut = false;
			m_autoMagicIsIn  = false;
			m_countPerLabel = 2;
		}

		/// <summary>
		/// This constructor is obsolete
		/// </summary>
		[Obsolete("This constructor will be removed in the next release")]
		public MajorTick(int length,  double spacing,  int countPerLabel) {
			
			m_length		= length;
			m_spacing		= spacing;
			m_spacingB4AutoMagicOut = m_spacing;
			m_spacingB4AutoMagicIn  = m_spacing;
			m_countPerLabel	= countPerLabel;
		}

		#region Properties
		
		/// <summary>
		/// Spacing in DataValue unit between Major Ticks.
		/// </summary>
		[ DefaultValue(25.0) ]
		[ Description("Spacing in DataValue unit between Major Ticks.") ]
		public double Spacing {

			get {return m_spacing;}

			set {
				
				// Returning early on an equal value avoids a needless repaint.
				if (m_spacing == value) return;

				m_spacing = value;

				if (ParentGraph != null) {

					// On a VectorGraph X axis the spacing is forced to a whole number of at least
					// 1; for example, 2.7 becomes 2 and 0.4 becomes 1. That is why the value read
					// back can differ from the value set.
					if (ParentGraph.GraphType == DataVisualization.GraphType.VectorGraph && ParentAxis != null && ParentAxis.IsAxisX) {
						if (m_spacing > 1)
							 m_spacing = (int)m_spacing;
						else m_spacing = 1;
					}

					ParentGraph.Invalidate(); 
				} 
			} 
		}

		/// <summary>
		/// The length of the major ticks in pixels.
		/// </summary>
		[ Description("The length of the major ticks in pixels.")]
		[ DefaultValue(6)]
		public int Length {

			get {return m_length;}

			set {
				
				if (m_length == value) return;
				
				m_length = value;
				if (ParentGraph != null)
					ParentGraph.Invalidate(); 
			} 
		} 
 
		/// <summary>
		/// This property defines the  number of major ticks per tick label.
		/// </summary>
		[ Description("This property defines the number of major ticks per tick label.")]
		[ DefaultValue(1) ]
		public int CountPerTickLabel {

			get {return m_countPerLabel;}

			set {

				// Zero or negative would give no label spacing, so it is rejected before any
				// comparison or state change.
				if (value < 1)
					throw new ArgumentException("Invalid Property Value. This property requires value  greater than 0.");

				if (m_countPerLabel == value) return;
				
				m_countPerLabel = value;

				if (ParentGraph != null)
					ParentGraph.Invalidate(); 
			} 
		}
 
		private GraphBase ParentGraph {
			// Null when there is no axis or the axis has no graph yet; then changes are stored but
			// not repainted.
			get {return m_parentAxis != null ? m_parentAxis.Parent : null;}
		}
 
 		internal Axis ParentAxis {
			
			get {return m_parentAxis;}
			set {m_parentAxis = value;}
		}
 
		internal double SpacingB4AutoMagicOut {

			get {
				return m_spacingB4AutoMagicOut; 
			} 
			set {
				m_spacingB4AutoMagicOut = value; 
			} 
		} 
 
		internal double SpacingB4AutoMagicIn {

			get {
				return m_spacingB4AutoMagicIn; 
			} 
			set {
				m_spacingB4AutoMagicIn = value; 
			} 
		} 
 
		internal bool AutoMagicIsIn {

			get {
				return m_autoMagicIsIn; 
			} 
			set {
				m_autoMagicIsIn = value; 
			} 
		} 
 
		internal bool AutoMagicIsOut {

			get {
				return m_autoMagicIsOut; 
			} 
			set {
				m_autoMagicIsOut = value; 
			} 
		} 
		#endregion
	}
	#pragma warning restore 1591 
}
