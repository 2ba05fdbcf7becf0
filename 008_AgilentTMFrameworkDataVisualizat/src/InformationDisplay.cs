/*
 * Stores where a rectangular text area sits on a graph and how it looks: colors, font, border and
 * visibility. Each public setter asks the owning graph to repaint when a parent is set. Size and
 * Location both rebuild the cached bound rectangle from the pair. The internal counters, saved
 * sizes, line height and draw bound are plain storage that the graph writes and reads during
 * layout. LineConverter lets a designer show a Line as text, expand its properties and emit
 * constructor code for it.
 */
using System; 
using System.Drawing; 
using System.ComponentModel; 
using System.Reflection; 
using System.Windows.Forms; 
 
#pragma warning disable 1591 
 
namespace Agilent.TMFramework.DataVisualization { 
	/// <summary>
	/// Abstract class for displaying text in the information area.
	/// </summary>
	public abstract class InformationDisplay { 
 
		private GraphBase m_parent; 
 
		private Rectangle	m_infoAreaBound; 
 
		private AnchorStyles m_sideOfPlotArea; 
 
		private Color	m_backColor; 
 
		private Point	m_location; 
 
		private Size	m_size; 
 
		private Font	m_font; 
 
		private Color	m_fontColor; 
 
		private bool	m_visible; 
 
		private Line	m_border; 
 
		private int		m_savedHeight; 
		private int		m_savedWidth; 
 
		private int		m_deltaLineCnt; 
		private int		m_lineCnt; 

		private float   m_lineHeight;

		private RectangleF m_drawBound;

		[TypeConverter(typeof(LineConverter))]
		[Description("Specifies the line drawing style at the border of Display Area.")]
		public Line Border {
			
			get {
				return m_border; 
			} 
 
			set {
				
				// A repaint happens only when the new value compares unequal to the stored one, so
				// reassigning an equal Line does nothing.
				if (m_border != value) {
					
					m_border = value; 
 
					if (Parent != null) 
						Parent.Invalidate(); 
				} 
			} 
		} 
 
		[DefaultValue(typeof(System.Drawing.Color),"ControlLight")]
		[Description("The background color to use.")]
		public Color BackColor {
			get {
				return m_backColor; 
			} 
			set {
				if (m_backColor != value) {
					m_backColor = value; 
					if (m_parent != null) 
						m_parent.Invalidate(); 
				} 
			} 
		} 

		public Size Size {
			get{ return m_size;}
			set {
				m_size = value;
				// Size and Location each rebuild the bound from both values. For example, Location
				// (10,20) then Size (100,40) gives a rectangle spanning x 10 to 110 and y 20 to
				// 60.
				m_infoAreaBound = new Rectangle(m_location, m_size);
				if (Parent != null)
					Parent.Invalidate();
			}
		} 

		public Point Location{
			get {
				return m_location; 
			} 
			set {
				m_location = value;
				m_infoAreaBound = new Rectangle(m_location, m_size);
				if (Parent != null)
					Parent.Invalidate();
			}
		} 
 
		
		[DefaultValue(false)]
		public virtual bool Visible {

			get {
				return m_visible;
			}
			set {
				
				// Unlike the other setters, Visible asks for a repaint even when the value is
				// unchanged.
				m_visible = value; 
 
				if (Parent != null) 
					Parent.Invalidate(); 
			} 
		} 
 
		public Font Font {
			get {
				return m_font; 
			} 
 
			set {
				if (m_font != value) {
					
					m_font = value; 
 
					if (Parent != null) 
						Parent.Invalidate(); 
				} 
			} 
		} 
 
		
		[ DefaultValue(typeof(System.Drawing.Color),"Black") ]
		public Color FontColor {
			get{ return m_fontColor;}
			set {
				if (m_fontColor != value) {
					
					m_fontColor = value; 
 
					if (Parent != null) 
						Parent.Invalidate(); 
				} 
			} 
		} 
 
		internal GraphBase Parent {

			get{ return m_parent; }
			set{ m_parent = value; }
		} 

		internal Rectangle Bound {

			get{ return m_infoAreaBound; }
			// Assigning Bound directly leaves Location and Size as they were, so the bound can
			// differ from them until either one is set again.
			set{ m_infoAreaBound = value; }
		} 

		[ Description(" The derived Size depending on Margin Left/Right/Top/Bottom.") ]
		internal Point LocationDerived{
			// Returns Location as is, with no margin adjustment applied here.
			get {
				return Location; 
			} 
		} 


		[ Description(" The size property derived from Margin Left/Right/Top/Bottom.") ]
		internal Size SizeDerived{
			// Returns Size as is, with no margin adjustment applied here.
			get {
				return Size; 
			} 
		} 
		 


		internal int DeltaLineCnt{
			get{ return m_deltaLineCnt; }
			set{ m_deltaLineCnt = value; }
		} 

		internal AnchorStyles SideOfPlotArea {
			get {
				return m_sideOfPlotArea; 
			} 
			set {
				if (m_sideOfPlotArea != value) {
					m_sideOfPlotArea = value; 
					if (Parent != null) 
						Parent.Invalidate(); 
				} 
			} 
		} 
 
		internal  int SizeHeightSaved {
			get {
				return m_savedHeight; 
			} 
 
			set {
				m_savedHeight = value; 
			} 
		} 
		internal  int LineCount {
			get {
				return m_lineCnt; 
			} 
			set {
				m_lineCnt = value; 
			} 
		} 

		internal RectangleF DrawBound{
			
			get{ return m_drawBound; }
 
			set{ m_drawBound = value; } 
		} 

		internal float LineHeight{
			
			get{ return m_lineHeight; }
			
			set{ m_lineHeight = value; } 
		} 
 
		internal  int SizeWidthSaved {
			get {
				return m_savedWidth; 
			} 
 
			set {
				m_savedWidth = value; 
			} 
		} 
 
		internal void DrawInfoAreaBackground(Graphics g, GraphBase parent) {

			// Fills the rectangle built from Location and Size rather than Bound, and disposes the
			// brush once the fill is done.
			using (SolidBrush backBrush = new SolidBrush(this.BackColor))
				g.FillRectangle(backBrush, new RectangleF(Location,Size)); 
		} 
	} 
 
 
	/// <summary>
	/// Supplies the Border property's text form, its expandable sub-properties and the constructor
	/// call a designer writes out to recreate a Line.
	/// </summary>
	internal class LineConverter : TypeConverter {
		
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			
			if (destinationType == typeof(string) || destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) 
				return true;
			
			return base.CanConvertTo(context, destinationType);
		} 
 
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {

			if (destinationType == typeof(string)) {
			
				Line line = (Line)value;

				// Joins color, thickness, dash style and visibility. A black solid line of
				// thickness 1 that is visible gives "Line: Color [Black],1,Solid, True".
				return string.Format("Line: {0},{1},{2}, {3}", line.Color.ToString(), line.Thickness, line.DashStyle.ToString(),line.Visible.ToString());
			} 
			
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) {
				
				// These five parameter types must match, in order, the argument array built below:
				// Color, Thickness, DashStyle, Visible, ColorSetByUser.
				Type[] types = new Type[] {typeof(Color), typeof(float), typeof(System.Drawing.Drawing2D.DashStyle),  typeof(bool), typeof(bool)};   
				
				ConstructorInfo ctor = typeof(Line).GetConstructor(types);
				
				Line line = (Line)value;
				
				return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, new object[] {line.Color, line.Thickness, line.DashStyle, line.Visible,line.ColorSetByUser});
			} 
			
			return base.ConvertTo(context, culture, value, destinationType); 
		} 
		
		public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
			return true;
		} 
		
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes) {
			// Expanding the Border entry lists the Line's own properties, filtered by the given
			// attributes.
			return TypeDescriptor.GetProperties(value, attributes);
		} 
	} 
	#pragma warning restore 1591 
} 
