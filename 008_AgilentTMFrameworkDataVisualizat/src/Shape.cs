/*
 * Describes a marker or data-point symbol: colour, shape style, size, line thickness and
 * visibility. Each public setter stores only a changed value and then repaints according to the
 * role flags. As a marker shape it refreshes ParentTrace from ParentMarker and invalidates the
 * marker rectangle and the marker display; as points it invalidates the whole Parent graph; with
 * neither flag set it repaints nothing. Paired auto and user flags record whether colour and shape
 * came from the per-index palette or from the user, and the Init methods apply palette values only
 * to untouched shapes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design; 
using System.Security.Permissions;
using System.Resources;

namespace Agilent.TMFramework.DataVisualization {
	[TypeConverter(typeof(ShapeConverter))]
	
	public class Shape {
		#region Private Data Members 
		// Parent data object
		GraphBase m_parent;
		/// <summary>
		/// The marker setters reload this from ParentMarker.ParentTrace before use, so it follows
		/// the marker's current trace.
		/// </summary>
		Trace m_parentTrace;
		Marker m_parentMarker;
		/// <summary>
		/// Together with m_isPoints this selects the repaint path in every setter; if both are set,
		/// the marker areas and the whole graph are all invalidated.
		/// </summary>
		bool m_isMarker;
		bool m_isPoints;
		

		private Color m_color;
		private ShapeStyle m_shape;
		private ShapeSize m_shapeSize;
		private bool m_visible;		
		private float m_lineThickness;

		//Flag for tracking style settings.
		private bool m_colorSetByAuto;
		private bool m_colorSetByUser;
		/// <summary>
		/// Set by SetInitShapeType before it assigns the palette shape, so the Type setter does not
		/// count that as a user choice; once true, the setter stops recording user shapes.
		/// </summary>
		private bool m_shapeSetByAuto;
		private bool m_shapeSetByUser;
		private Utility m_utility;
		#endregion


		#region Constructor
		public Shape () {
			m_utility = new Utility();
			m_shapeSetByAuto = false;
			m_shapeSetByUser = false;
			m_color = Color.Red;
			m_shape = ShapeStyle.Diamond;
			m_shapeSize = ShapeSize.Medium;
			m_lineThickness = 1.0f;
			m_visible = true;
			m_colorSetByAuto = false;
			m_colorSetByUser = false;
		}

		/// <summary>
		/// The auto flags are not parameters and start false; the role flags and parents are also
		/// unset, so a shape built here repaints nothing until they are assigned.
		/// </summary>
		public Shape(Color color, ShapeStyle shape, ShapeSize shapeSize, float lineThickness, bool visible, bool shapeSetByUser, bool colorSetByUser) {
			m_color = color;
			m_shape = shape;
			m_shapeSize = shapeSize;
			m_lineThickness = lineThickness;
			m_visible = visible;
			m_utility = new Utility();
			m_shapeSetByUser = shapeSetByUser;
			m_colorSetByUser = colorSetByUser;
		}

		/// <summary>
		/// Treats the given colour and shape as the user's, so the Init methods leave them in
		/// place.
		/// </summary>
		public Shape(Color color, ShapeStyle shape, ShapeSize shapeSize) : this(color, shape, shapeSize, 1.0f, true, true, true) {
		}

		#endregion


		#region Public Properties
		[Description("Specifies the color of the marker or point.")]
		[DefaultValue(typeof(Color), "Color.Red")]
		[Category("Graph")]
		public Color Color {
			get {
				return m_color;
			}
			set {
				if (m_color != value) {
					m_color = value;
					if(IsMarkerShape == true){
						if(ParentMarker != null){
							ParentTrace = ParentMarker.ParentTrace;
						}
						if(ParentTrace != null 
							&& ParentTrace.Parent != null){
							ParentTrace.Parent.Invalidate(ParentMarker.ShapeRect);
							ParentTrace.Parent.Invalidate(ParentTrace.Parent.MarkerDisplay.Bound);
						}
					}
					if(IsPoints == true){
						if(Parent != null){
							Parent.Invalidate();
						}
					}
				}
			}
		}

		[DefaultValue(ShapeStyle.Diamond)]
		[Description("Specifies the shape of the marker or point.")]
		[Category("Graph")]
		public ShapeStyle Type {
			get {
				return m_shape;
			}
			set {
				if (m_shape != value) {
					m_shape = value;
					if(IsMarkerShape == true){
						if (ShapeSetByAuto == false){
							// None is not counted as a user choice for a marker shape, and Cross
							// is not for points; any other new style is, while the auto flag is
							// clear.
							if (value != ShapeStyle.None){
								m_shapeSetByUser = true;
							}
						}
						if(ParentMarker != null){
							ParentTrace = ParentMarker.ParentTrace;
						}
						if(ParentTrace != null 
							&& ParentTrace.Parent != null){
							ParentTrace.Parent.Invalidate(ParentMarker.ShapeRect);
							ParentTrace.Parent.Invalidate(ParentTrace.Parent.MarkerDisplay.Bound);
						}
					}
					if(IsPoints == true){
						if (ShapeSetByAuto == false){
							if (value != ShapeStyle.Cross){
								m_shapeSetByUser = true;
							}
						}
						if(Parent != null){
							Parent.Invalidate();
						}
					}
				}
			}
		}

		[Description("Specifies the size of the marker or point.")]
		[DefaultValue(ShapeSize.Small)]
		[Category("Graph")]
		public ShapeSize Size{
			get {
				return m_shapeSize;
			}
			set {
				if (m_shapeSize != value) {
					m_shapeSize = value;
					if(IsMarkerShape == true){
						if(ParentMarker != null){
							ParentTrace = ParentMarker.ParentTrace;
						}
						if(ParentTrace != null 
							&& ParentTrace.Parent != null){
							ParentTrace.Parent.Invalidate(ParentMarker.ShapeRect);
							ParentTrace.Parent.Invalidate(ParentTrace.Parent.MarkerDisplay.Bound);
						}
					}
					if(IsPoints == true){
						if(Parent != null){
							Parent.Invalidate();
						}
					}
				}
			}
		}
		
		[Category("Graph"),DescriptionAttribute("Specifies the line thickness of the marker or the point.")]
		[DefaultValue(1.0f)]
		public float LineThickness{
			get {
				return m_lineThickness;
			}
			set {
				if (m_lineThickness != value) {
					// Checked only when the value changes: 0 or -0.5 throws, keeps the old
					// thickness and triggers no repaint.
					if (value <= 0) {
 						throw new ArgumentException(ResMgr.GetString("RequirePositive"));                									
					}
					m_lineThickness = value;
					if(IsMarkerShape == true){
						if(ParentMarker != null){
							ParentTrace = ParentMarker.ParentTrace;
						}
						if(ParentTrace != null 
							&& ParentTrace.Parent != null){
							ParentTrace.Parent.Invalidate(ParentMarker.ShapeRect);
							ParentTrace.Parent.Invalidate(ParentTrace.Parent.MarkerDisplay.Bound);
						}
					}
					if(IsPoints == true){
						if(Parent != null){
							Parent.Invalidate();
						}
					}
				}
			}
		}
		
		[Description("Indicates whether the marker or point is visible or invisible.")]
		[DefaultValue(true)]
		[Category("Graph")]
		public bool Visible {
			get {
				return m_visible;
			}
			set {
				if (m_visible != value) {
					m_visible = value;
					if(IsMarkerShape == true){
						if(ParentMarker != null){
							ParentTrace = ParentMarker.ParentTrace;
						}
						if(ParentTrace != null 
							&& ParentTrace.Parent != null){
							ParentTrace.Parent.Invalidate(ParentMarker.ShapeRect);
							ParentTrace.Parent.Invalidate(ParentTrace.Parent.MarkerDisplay.Bound);
						}
					}
					if(IsPoints == true){
						if(Parent != null){
							Parent.Invalidate();
						}
					}
				}
			}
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

		internal Trace ParentTrace {
			get {
				return m_parentTrace;
			}
			set {
				m_parentTrace = value;
			}
		}

		internal Marker ParentMarker {
			get {
				return m_parentMarker;
			}
			set {
				m_parentMarker = value;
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

		internal bool ShapeSetByAuto {
			get {
				return m_shapeSetByAuto;
			}
			set {
				m_shapeSetByAuto = value;
			}
		}
		
		internal bool ShapeSetByUser {
			get {
				return m_shapeSetByUser;
			}
			set {
				m_shapeSetByUser = value;
			}
		}

		internal bool IsMarkerShape {
			get {
				return m_isMarker;
			}
			set {
				m_isMarker = value;
			}
		}

		internal bool IsPoints {
			get {
				return m_isPoints;
			}
			set {
				m_isPoints = value;
			}
		}

		#endregion


		#region Internal Methods
		/// <summary>
		/// Gives an untouched shape palette style i, then marks the shape user-set whenever its
		/// style differs from that palette entry. Because the auto flag stays set afterwards, the
		/// Type setter no longer flags later changes, and this comparison is what records them.
		/// </summary>
		internal void SetInitShapeType(int i){
			//Set shape coding.
			if (ShapeSetByAuto == false && ShapeSetByUser == false) {
				ShapeSetByAuto = true;
				Type = m_utility.ShapeByIndex(i);
			}
			if (Type != m_utility.ShapeByIndex(i)) {
				ShapeSetByUser = true;
			}
		}

		/// <summary>
		/// Works like SetInitShapeType but for colour. Apart from the constructors, this comparison
		/// with palette entry i is the only place in this class that marks a colour as user-set,
		/// because the Color setter never touches the flags.
		/// </summary>
		internal void SetInitShapeColor(int i){
			//Set color coding.
			if (ColorSetByAuto == false && ColorSetByUser == false) {
				ColorSetByAuto = true;
				Color = m_utility.ColorByIndex(i);
			}
			if (Color != m_utility.ColorByIndex(i)) {
				ColorSetByUser = true;
			}
		}
		#endregion

	}
}
