/*
 * Lays out and paints the panel that shows marker readouts, normally anchored above the plot area
 * of a GraphBase. Showing or hiding the panel grows or shrinks the parent control's top margin and
 * height by the panel's height, and the height is remembered so it can be restored. Drawing fills
 * the panel, then splits the space to the right of a label column into equal X and Y columns.
 * Their rectangles and width are kept in XBound, YBound and ColWidth. When LongestMkrHeader is
 * nonzero, it sets the label column width. The above and below tests compare only the panel's top
 * edge with the plot area.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.DataVisualization
{
    #region MarkerDisplay

    /// <summary>
    /// MarkerDisplay class provide a facility to configure the appearance of all Markers information.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MarkerDisplay : InformationDisplay
    {
        #region MarkerDispaly common
        /// <summary>
        /// These are recomputed on every background draw and hold whatever the last draw produced,
        /// so before the first draw they are empty rectangles and zero.
        /// </summary>
        private RectangleF m_xBound;
        private RectangleF m_yBound;
        private float m_colWidth;
        /// <summary>
        /// Width of the longest marker header; 0 selects the fixed 137-wide label column in the
        /// background draw.
        /// </summary>
        private double m_longestMkrHeader;

        /// <summary>
        /// Constructs a new MarkerDisplay object with default property settings; it is hidden
        /// and sits above the plot area.
        /// </summary>
        public MarkerDisplay()
        {
            Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular);
            FontColor = Color.Black;
            BackColor = SystemColors.ControlLight;
            SideOfPlotArea = AnchorStyles.Top;
            Border = new Line();
            // Zero makes DrawMarkerDisplayBackGround fall back to the fixed label width until a
            // header width is assigned.
            m_longestMkrHeader = 0.0;
        }

        /// <summary>
        /// Constructor of MarkerDisplay class. Initializes all properties of the class.
        /// </summary>
        /// <param name="color">The Color of the background.</param>
        /// <param name="font">The Font to be used.</param>
        /// <param name="fontColor">The Color of the font.</param>
        /// <param name="point">Position of the Rectangle of the statistics display.</param>
        /// <param name="size">Size of the Rectangle of the statistics display.</param>
        /// <param name="visible">True for showing 'Markers' legend information; false otherwise.</param>
        /// <param name="border">Specifies the line drawing style at the border.</param>
        [Obsolete("This constructor will be removed in the future")]
        public MarkerDisplay(Color color, Color fontColor, Font font, Point point, Size size, bool visible, Line border)
        {
            BackColor = color;
            FontColor = fontColor;
            Font = font;
            Visible = visible;
            SideOfPlotArea = AnchorStyles.Top;
            Location = new Point(point.X, point.Y);
            Size = new Size(size.Width, size.Height);
            Border = border;
            m_longestMkrHeader = 0.0;
        }

        #endregion

        #region Public properties

        #region Visible
        /// <summary>
        /// This property returns a value true if show the display, otherwise false.
        /// </summary>
        [DefaultValue(false),
        NotifyParentProperty(true)]
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                // Acting only on a real change keeps repeated assignments from subtracting or
                // adding the height twice.
                if (base.Visible != value)
                {
                    base.Visible = value;
                    // Without a parent only the flag changes; no margin or control size is
                    // adjusted.
                    if (this.Parent != null)
                    {
                        if (base.Visible == false)
                        {
                            // Hiding gives the panel's height back to the graph: for a 40-high
                            // panel, MarginTop 60 becomes 20 and a 300-high control becomes 260.
                            Parent.MarginTop -= Size.Height;
                            Parent.Size = (new Size(((Control)Parent).Size.Width, ((Control)Parent).Size.Height - Size.Height));
                            // The height must be saved before the next line collapses Size to
                            // zero, or showing again would restore nothing.
                            SizeHeightSaved = Size.Height;
                            Size = new Size(Size.Width, 0);
                        }
                        else
                        {
                            // Showing restores the height saved when the panel was hidden,
                            // including the panel's own Size.
                            Parent.MarginTop += SizeHeightSaved;
                            Parent.Size = (new Size(((Control)Parent).Size.Width, ((Control)Parent).Size.Height + SizeHeightSaved));
                            Size = new Size(Size.Width, SizeHeightSaved);
                        }
                        // Invalidate forces a repaint so the plot is drawn with the new margin and
                        // size.
                        Parent.Invalidate();
                    }
                }
            }
        }
        #endregion

        #region ToString
        /// <summary>
        /// Overrides the ToString() method and prints out describing Statistics Display properties.
        /// </summary>
        /// <returns>Descrides the  Statistics Display object.</returns>
        public override string ToString()
        {
            return String.Format("Visible={0}", Visible);
        }
        #endregion
        #endregion

        #region Internal Properties and methods

        #region XBound and YBound
        internal RectangleF XBound
        {
            get
            {
                return m_xBound;
            }
            set
            {
                m_xBound = value;
            }
        }

        internal RectangleF YBound
        {
            get
            {
                return m_yBound;
            }
            set
            {
                m_yBound = value;
            }
        }
        #endregion

        #region Width and Height
        internal float ColWidth
        {
            get
            {
                return m_colWidth;
            }
            set
            {
                m_colWidth = value;
            }
        }


        internal double LongestMkrHeader
        {
            get
            {
                return m_longestMkrHeader;
            }
            set
            {
                m_longestMkrHeader = value;
            }
        }
        #endregion

        #region DrawMarkerDisplayBackGround
        /// <summary>
        /// This method draw a background for markerDisplay
        /// </summary>
        internal void DrawMarkerDisplayBackGround(Graphics g, GraphBase parent)
        {
	
            SolidBrush displayBrush = new SolidBrush(BackColor);
            SolidBrush fontBrush = new SolidBrush(FontColor);

            Pen drawPen = new Pen(Border.Color, Border.Thickness);
            drawPen.DashStyle = Border.DashStyle;

            try
            {

                string headerStr = "[ MarkerDisplay ]\n";
                // Resets the line counter and takes LineHeight from a measured sample header, so
                // line spacing follows the current Font.
                LineCount = 0;

                SizeF dim = g.MeasureString(headerStr, Font);
                LineHeight = dim.Height;

                // Fills the graph's MarkerDisplay bound, while this object's Location and Size
                // drive the column layout below.
                g.FillRectangle(displayBrush, parent.MarkerDisplay.Bound);


                if (Border.Visible)
                {
                    g.DrawRectangle(drawPen, parent.MarkerDisplay.Bound);
                }

                #region Left, Right Bound calc
                int labelWidth;
                // Label column width is 137 when no header width is known; otherwise it is the
                // header width plus 33 of padding, so a 100-wide header gives 133.
                if ( LongestMkrHeader == 0)
                    labelWidth = 137;  
                else
                 labelWidth =(int)LongestMkrHeader + 13 + 6 + 2 + 12;
                

                // Everything right of the label column is the info box; with Location.X 10,
                // Size.Width 400 and a 133 label, it starts at 143 and is 267 wide.
                PointF markerInfoLocation = new PointF( 
                        Location.X + labelWidth, Location.Y);
                SizeF markerInfoSize = new SizeF(
                    Size.Width - labelWidth, Size.Height);

                RectangleF theRMarkerInfoBox = new RectangleF(markerInfoLocation, markerInfoSize);

                // The info box is split into two equal columns, X then Y: 267 wide gives ColWidth
                // 133.5, XBound starting at 143 and YBound at 276.5.
                m_colWidth = markerInfoSize.Width / 2;
                SizeF XSize = new SizeF(m_colWidth, markerInfoSize.Height);
                RectangleF theXRectF = new RectangleF(markerInfoLocation, XSize);

                XBound = new RectangleF(theXRectF.Location, theXRectF.Size);
                if (parent.XAxis.TickLabels.Units != "")
                {
                    string XDataStr = String.Format("  X Data ({0})", parent.XAxis.TickLabels.Units);

                }
                PointF YLocation = new PointF(markerInfoLocation.X + m_colWidth, markerInfoLocation.Y);
                SizeF YSize = new SizeF (m_colWidth, markerInfoSize.Height);
                RectangleF theYRectF = new RectangleF(YLocation, YSize);

                YBound = new RectangleF(theYRectF.Location, theYRectF.Size);

                if (parent.YAxis.TickLabels.Units != "")
                {
                    string YDataStr = String.Format("  Y Data ({0})", parent.YAxis.TickLabels.Units);

                }
                #endregion


            }
            finally
            {
                // Both brushes are released even if measuring or filling throws.
                if (displayBrush!= null)
                    displayBrush.Dispose();
                if (fontBrush != null)
                    fontBrush.Dispose();


            }
        }
        #endregion
        
        /// <summary>
        /// Compares only the panel's top edge with the plot area's top edge, so a panel overlapping
        /// the plot area still counts as above.
        /// </summary>
        internal bool IsAbovePlotArea(GraphBase parent)
        {
            if( this.Location.Y < parent.PlotArea.Location.Y)
                return true;

            return false;
        }
        internal bool IsBelowPlotArea(GraphBase parent)
        {
            // True when the panel's top edge lies past the plot area's bottom edge; with plot area
            // Y 50 and height 200, Location.Y must exceed 250.
            if( this.Location.Y > parent.PlotArea.Location.Y + parent.PlotArea.Size.Height)
            return true;

            return false;
        }
        #endregion
        
    }
    #endregion
}
