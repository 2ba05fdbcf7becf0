/*
 * Holds the text, font, colours and placement of one graph caption, paints it onto a Graphics
 * supplied by its parent graph, and keeps its alignment and location in step as that graph
 * resizes. Each visual setter invalidates the parent when one is attached and the value changes.
 * Text, Font, Vertical and AutoSize also mark the caption dirty, so DrawCaption remeasures before
 * the next paint. Setting Location compares the point with anchor points worked out from the
 * parent's margins and plot-area size for the caption's CaptionType. A match records that anchor's
 * ContentAlignment, while an unmatched point set outside a base-size change marks the caption as
 * freely placed with MiddleCenter. MovedByDeltaX and MovedByDeltaY shift the caption when the plot
 * area grows or shrinks, choosing per alignment whether to recentre, shift or stay, and flag the
 * move through LocationChangedByResize.
 */
using System ;
using System.Drawing ;
using System.Drawing.Design ;
using System.Drawing.Drawing2D ;
using System.ComponentModel ;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Represents a Caption for the Legacy Graph Components. 
    /// </summary>
    [TypeConverter (typeof(ExpandableObjectConverter))]
    public partial class Caption
    {
        /// <summary>
        /// Graph that owns this caption; while it is null, setters skip invalidation, Position
        /// skips validation, Location keeps the current alignment and DrawCaption draws nothing.
        /// </summary>
        private GraphBase m_parentGraph ;

        private string           m_text ;

        private Font             m_font ;

        private Color            m_backColor ;

        private Color            m_foreColor ;

        private bool             m_visible ;

        private bool             m_vertical ;

        private bool             m_transparent ;

        /// <summary>
        /// Set by Text, Font, Vertical and AutoSize; DrawCaption clears it after remeasuring, so a
        /// burst of such changes costs one remeasure at the next paint.
        /// </summary>
        private bool             m_isDirty ;

        /// <summary>
        /// Alignment of the caption against the plot area; MiddleCenter doubles as the mark of a
        /// freely placed caption, which the Location setter writes when a point matches no anchor.
        /// </summary>
        private ContentAlignment m_position ;

		private SizeF            m_stringSize ;

		private bool             m_autoSize ; 

        /// <summary>
        /// Top-left corner of the box DrawCaption fills and draws the text into.
        /// </summary>
        private Point            m_location ; 

        private Size             m_size ; 

		/// <summary>
		/// Chooses which anchor table IsSameSetByPosition checks and how MovedByDeltaY treats
		/// middle alignments; types other than MainTitle, XAxis and YAxis match no anchor.
		/// </summary>
		private CaptionType      m_captionType;

        private Utility			 m_utility;
    
        private int              m_top ;

        private int              m_btm ;

        private int              m_left ;

        private int              m_right ;
        
        /// <summary>
        /// True after MovedByDeltaX or MovedByDeltaY has moved the caption; while true,
        /// IsSameSetByPosition reports an anchor match without overwriting the alignment, and the
        /// Location setter clears it on the next matching point.
        /// </summary>
        private bool			 m_locationChangedByResize;

        private Size             m_hSize ;

        private Point            m_hLctn ;

        private Size             m_vSize ;

        private Point            m_vLctn ;

        [
        Description("Specify whether the Caption is visible or not."),
        DefaultValue(true)
        ]
        public virtual bool Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                // The equality check keeps an unchanged value from triggering a repaint of the
                // parent.
                if (m_visible != value)
                {
                    m_visible = value;
                    if (m_parentGraph != null)
                    {
                        m_parentGraph.Invalidate();
                    }
                }
            }
        }


        /// <summary>
        /// Paints the caption into the rectangle given by Location and Size; the parent argument is
        /// not read, and only the stored parent decides whether anything is drawn.
        /// </summary>
        internal void DrawCaption(Graphics g, GraphBase parent)
        {
            if (!m_visible || m_parentGraph == null)
                return;

            if (m_isDirty)
            {
                UpdateStringSize() ;
                // CheckValid is handed the current alignment, and m_position is put back
                // afterwards, so any change the check makes to the alignment during a repaint is
                // undone.
                ContentAlignment oldPosition = m_position ;
                CheckValid(m_position);
                m_position = oldPosition ;
               
                m_isDirty = false ;
            }


            // The rectangle comes straight from Location and Size; nothing here derives it from
            // the measured string.
            RectangleF rect = new RectangleF(m_location, m_size) ;
            
            // Both brushes are disposed when the block ends, including when DrawString throws.
            using (SolidBrush backBrush = new SolidBrush(BackColor), foreBrush = new SolidBrush(ForeColor))
            {
                // With Transparent true the area under the caption keeps whatever the parent
                // already painted.
                if (m_transparent == false) {
                    g.FillRectangle(backBrush, rect);
                }             
                StringFormat strFmt = StringFormat.GenericTypographic;
                            
                if (m_vertical)
                {
                    // Assignment replaces all of the typographic format's flags with the vertical
                    // flag alone, whereas the horizontal branch clears only that one bit.
                    strFmt.FormatFlags = StringFormatFlags.DirectionVertical;
                    // Graphics.Transform returns a copy, so this saved matrix can restore the
                    // prior transform after drawing.
                    Matrix mtx = g.Transform;
                    // Rotation and then translation are both prepended, so a point (x, y) is first
                    // shifted and then turned, landing at (X+Right-x, Y+Bottom-y), which flips the
                    // rectangle onto itself about its centre. For X=10 and width 14, Right is 24,
                    // so x=10 lands on 24 and x=24 on 10, and top-to-bottom vertical text ends up
                    // reading bottom-to-top in the same box.
                    g.RotateTransform(180);
                    g.TranslateTransform(-(rect.X + rect.Right), -(rect.Y + rect.Bottom));
                            
                    g.DrawString(this.Text, this.Font, foreBrush, rect,
                             strFmt);
                    // Restoring here keeps the flip from affecting anything the parent draws
                    // afterwards with the same Graphics.
                    g.Transform = mtx;
                }
                else
                {
                    // Clearing just this bit keeps the remaining typographic flags for horizontal
                    // text.
                    strFmt.FormatFlags &= ~StringFormatFlags.DirectionVertical;
                    g.DrawString(this.Text, this.Font, foreBrush, rect,
                                 strFmt);
                }
            }
        }
       

        [
        Description("Specify the caption text drawn. ")
        ]
        public string Text
        {
            get
            {
                return m_text;
            }
            set
            {
                // Unchanged text returns early so no remeasure or repaint is triggered.
                if (m_text == value)
                    return;

                m_text = value;
                // New text changes the measured size, so the next paint must remeasure.
                m_isDirty = true ;
                if (m_parentGraph != null)
                {
                    m_parentGraph.Invalidate() ;
                }
            }
        }

        [
        Description("Specify the Caption Font. "),
        DefaultValue(typeof(Font), "Microsoft Sans Serif")
        ]
        public Font Font
        {
            get
            {
                return m_font;
            }
            set
            {
                // Font does not overload ==, so this compares references: assigning an equal but
                // distinct Font object still marks the caption dirty.
                if (m_font == value)
                    return;
                m_font = value;
                m_isDirty = true ;
                if (m_parentGraph != null)
                {
                    m_parentGraph.Invalidate();
                }
            }
        }
        

        [
        Description("The background color used to fill the caption background."),
        DefaultValue(typeof(Color), "Control")]
        public Color BackColor
        {
            get
            {
                return m_backColor;
            }
            set
            {
                if (m_backColor == value)
                    return;

                // Colour changes affect only painting, so the dirty flag is left alone here and in
                // ForeColor.
                m_backColor = value; 
                if (m_parentGraph != null)
                {
                    m_parentGraph.Invalidate();
                }
            }
        }
        

        [
        Description("The foreground color used to display the caption text."),
        DefaultValue(typeof(Color), "ControlText")
        ]
        public Color ForeColor
        {
            get
            {
                return m_foreColor;
            }
            set
            {
                if (m_foreColor == value)
                    return;
                m_foreColor = value;
                if (m_parentGraph != null)
                {
                    m_parentGraph.Invalidate();
                }
            }
        }
		
		/// <summary>
		/// Specify whether the caption is drawn vertically or horizontally. 
		/// </summary>
        [
        Description("Specify whether the caption is drawn vertically or horizontally. "),
        DefaultValue(false)
        ]
        public bool Vertical
        {
            get
            {
                return m_vertical;
            }
            set
            {
                if (m_vertical == value)
                    return;
                m_vertical = value;
                m_isDirty = true ;
                if (m_parentGraph != null)
                {
                    m_parentGraph.Invalidate();
                }
            }
        }

        [
        Description("Specify whether the background of the Caption is drawn or not. "),
        DefaultValue(true)
        ]
        public bool Transparent
        {
            get
            {
                return m_transparent;
            }
            set
            {
                if (m_transparent == value)
                    return;
                m_transparent = value;
                if (m_parentGraph != null)
                {
                    m_parentGraph.Invalidate();
                }
            }
        }


	   [
	   Description("Specify the auto-positioning alignment style for the PlotArea."),
	   DefaultValue(ContentAlignment.TopLeft)]
       public ContentAlignment Position
       {
           get
           {
               return m_position ;
           }
           set
           {
               if (m_position != value)
               {
                   
                   // Validation runs only once a parent is attached, so a detached caption accepts
                   // any alignment; the requested value is then stored over whatever the check
                   // left in m_position.
                   if (m_parentGraph != null)
                   {
                       CheckValid(value);
                   }
                    
                   m_position = value;
                   if (m_parentGraph != null)
                   {
                       m_parentGraph.Invalidate() ;
                   }
               }
           }
       }

	   [
	   Description("Specify whether the Caption's Size is set to fit the Size of the text required to be drawn. Only applied for Horizontally drawn Caption."),
	   DefaultValue(true)
	   ]
	   public bool AutoSize
	   {
		   get
		   {
			   return m_autoSize ;
		   }
		   set
		   {
			   if (m_autoSize != value)
			   {
				   m_autoSize = value ;
				   // Marking dirty makes the next paint remeasure under the new AutoSize setting.
				   m_isDirty = true ;
                   if (m_parentGraph != null)
                   {
                       m_parentGraph.Invalidate() ;
                   }
			   }
		   }
	   }
	   

       [
       Description("Specify the Caption Location customized. When the location is customized, ContentAlignment will be set to MiddleCenter as non-auto-positioning flag."),
       DefaultValue(typeof(Point), "78,14")
       ]
       public Point Location
       {
           get
           {
               return m_location ;
           }
           set
           {
               if (m_location != value)
               {
                   m_location = value ;

                   if (m_parentGraph != null)
                   {
                       // IsSameSetByPosition may itself write the matched anchor's alignment when
                       // the last move was not a resize, so the resize flag is cleared only after
                       // that test.
                       if (IsSameSetByPosition(value))
                       {
                           LocationChangedByResize = false;
                       }
                       else if (!Parent.BaseSizeChanged)
                       {
                           // A point matching no anchor, set while the parent's base size has not
                           // changed, marks the caption as freely placed; during a base-size
                           // change the existing alignment is left in place.
                           m_position = ContentAlignment.MiddleCenter ;
                       }
                   }


                   if (m_parentGraph != null)
                   {
                       m_parentGraph.Invalidate() ;
                   }
               }
           }
       }
	   
       [
       Description ("Specify the Caption Size. "),
       DefaultValue(typeof (Size), "14,35")]
       public Size Size
       {
           get
           {
               return m_size ;
           }

           set
           {
               // Size does not mark the caption dirty, but it shifts several anchor points that
               // IsSameSetByPosition compares Location against.
               if (m_size != value)
               {
                   m_size = value ;
                   if (m_parentGraph != null)
                   {
                       m_parentGraph.Invalidate() ;
                   }
               }
           }
       }
       

	   [
	   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
	   Browsable(false)
	   ]
	   public bool IsVertical
	   {
		   get
		   {
			   return m_vertical ;
		   }
		   set
		   {
			   // Delegates to Vertical, so the dirty flag and parent invalidation apply exactly as
			   // for that property.
			   this.Vertical = value ;
		   }
	   }  


	[
	Browsable(false), 
	DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
	Obsolete("Use Caption.Transparent instead") 
	] 
	public bool IsTransparent
	{
		get
		{
			return m_transparent ;
		}
		set
		{
			// Delegates to Transparent so the parent is invalidated just as with that property.
			this.Transparent = value ;
		}
	}
   

        public override string ToString()
        {
            return string.Format("Text='{0}', Visible={1}", this.Text, this.Visible);
        }

       internal Size HSize
       {
           get
           {
               return m_hSize;
           }
           set
           {
               m_hSize = value;
           }
       }


        internal Point HLocation
        {
            get
            {
                return m_hLctn;
            }
            set
            {
                m_hLctn = value;
            }
        }

        internal Size VSize
        {
            get
            {
                return m_vSize;
            }
            set
            {
                m_vSize = value;
            }
        }

        internal Point VLocation
        {
            get
            {
                return m_vLctn;
            }
            set
            {
                m_vLctn = value;
            }
        }

        /// <summary>
        /// Specify whether the caption's Location is set by nearest Graph Component border
        /// </summary>
        internal bool LocationChangedByResize
        {
            get
            {
                return m_locationChangedByResize ;
            }
            set
            {
                m_locationChangedByResize = value ;
            }
        }
       
        internal int Top
        {
            get
            {
                return m_top ;
            }
		    set
		    {
		        m_top = value ;
		    }
        }

        internal int Bottom
        {
            get
            {
                return m_btm ;
            }
            set
            {
                m_btm = value ;
            }
        }

        internal int Left
        {
            get
            {
                return m_left ;
            }
            set
            {
                m_left = value ;
            }
        }

        internal int Right
        {
            get
            {
                return m_right ;
            }
            set
            {
                m_right = value ;
            }
        }
        
        
        /// <summary>
        /// Read-only; IsSameSetByPosition and the move methods call its IntHalfUp without a null
        /// check, so m_utility must be set before any of them runs.
        /// </summary>
        internal Utility Utility
        {
            get
            {
                return m_utility ;
            }
        }
        
        /// <summary>
        /// Setting Parent neither invalidates nor revalidates; it only changes which graph later
        /// setters and DrawCaption consult.
        /// </summary>
        internal GraphBase Parent
        {
            get
            {
                return m_parentGraph ;
            }
            set
            {
                m_parentGraph = value ;
            }
        }

        internal CaptionType CaptionType
        {
            get
            {
                return m_captionType ;
            }
            set
            {
                m_captionType = value ;  
            }
        }  
        
        /// <summary>
        /// Returns true when location equals one of the anchor points the parent's layout gives for
        /// this caption's type. Anchors are tested in a fixed order, so the first match wins, and
        /// when the last move was not a resize the matched alignment is also recorded.
        /// </summary>
        private bool IsSameSetByPosition(System.Drawing.Point location)
        {
            // Titles and X-axis captions use a three-by-two grid: left, centre or right against
            // the plot width, in a row just above or below the plot area.
            if (this.CaptionType == CaptionType.MainTitle || this.CaptionType == CaptionType.XAxis)
            {
                if (location.X == Parent.MarginLeft)
                {
                    // Top row: the caption's bottom edge sits 4 pixels above MarginTop; with
                    // MarginTop 40 and caption height 14, Y must be 22.
                    if (location.Y == Parent.MarginTop - this.Size.Height - 4)
                    {
                        if (!this.LocationChangedByResize)
                        {
                            // The field is written directly here, bypassing CheckValid and
                            // invalidation, unlike the YAxis branch which goes through the
                            // Position setter.
                            this.m_position = ContentAlignment.TopLeft;
                        }
                        return true;
                    }
                }

                if (location.X == Parent.MarginLeft + this.Utility.IntHalfUp(Parent.PlotArea.Size.Width) - this.Utility.IntHalfUp(this.Size.Width))
                {
                    if (location.Y == Parent.MarginTop - this.Size.Height - 4)
                    {
                        if (!this.LocationChangedByResize)
                        {
                            this.m_position = ContentAlignment.TopCenter;
                        }
                        return true;
                    }
                }    
                // The right anchor puts the caption's right edge on the plot's right edge:
                // MarginLeft 50, plot width 300 and caption width 80 give X = 270. When the
                // caption is as wide as the plot this equals the left anchor, which is tested
                // first and wins.
                if (location.X == Parent.MarginLeft + Parent.PlotArea.Size.Width - this.Size.Width)
                {
                    if (location.Y == Parent.MarginTop - this.Size.Height - 4)
                    {
                        if (!this.LocationChangedByResize)
                        {
                            this.m_position = ContentAlignment.TopRight;
                        }
                        return true;
                    }
                }
                if (location.X == Parent.MarginLeft)
                {
                    // Bottom-row Y is plot height plus MarginTop plus the caption's own height,
                    // leaving a gap one caption tall below the plot: height 200, MarginTop 40 and
                    // caption 14 give 254.
                    if (location.Y == Parent.PlotArea.Size.Height + Parent.MarginTop + this.Size.Height)
                    {
                        if (!this.LocationChangedByResize)
                        {
                            this.m_position = ContentAlignment.BottomLeft;
                        }
                        return true;
                    }
                }

                if (location.X == Parent.MarginLeft + this.Utility.IntHalfUp(Parent.PlotArea.Size.Width) - this.Utility.IntHalfUp(this.Size.Width) )
                {
                    if (location.Y == Parent.PlotArea.Size.Height + Parent.MarginTop + this.Size.Height)
                    {
                        if (!this.LocationChangedByResize)
                        {
                            this.m_position = ContentAlignment.BottomCenter;
                        }
                        return true ;
                    }
                }
                if (location.X == Parent.MarginLeft + Parent.PlotArea.Size.Width - this.Size.Width)
                {
                    if (location.Y == Parent.PlotArea.Size.Height + Parent.MarginTop + this.Size.Height)
                    {
                        if (!this.LocationChangedByResize)
                        {
                            this.m_position = ContentAlignment.BottomRight;
                        }
                        return true ;
                    }
                }   
            }
            else if (this.CaptionType == CaptionType.YAxis)
            {
                // Y-axis anchors use fixed X values for the left column and MarginLeft plus plot
                // width plus 2 for the right one; the top row sits at MarginTop + 7.
                if (location.X == 8 && location.Y == Parent.MarginTop + 7)
                {
                    if (!this.LocationChangedByResize)
                    {
                        // The Position setter runs CheckValid and invalidates the parent when the
                        // alignment changes, unlike the title branch.
                        this.Position = ContentAlignment.TopLeft ;
                    }
                    return true ;
                }

                // The left middle anchor's X depends on the graph type (5, 15, 20, or 25 for any
                // other type), while its Y centres the caption on the plot height.
                if (Parent.GraphType == GraphType.PhaseSpectrumGraph)
                {
                    if (location.X == 5)
                    {
                        if (location.Y == Parent.MarginTop + this.Utility.IntHalfUp(Parent.PlotArea.Size.Height) - this.Utility.IntHalfUp(this.Size.Height))
                        {
                            if (!this.LocationChangedByResize)
                            {
                                this.Position = ContentAlignment.MiddleLeft;
                            }
                            return true ;
                        }
                    }
                }
                else if (Parent.GraphType == GraphType.MagnitudeSpectrumGraph)
                {
                    if (location.X == 15)
                    {
                        if (location.Y == Parent.MarginTop + this.Utility.IntHalfUp(Parent.PlotArea.Size.Height) - this.Utility.IntHalfUp(this.Size.Height))
                        {
                            if (!this.LocationChangedByResize)
                            {
                                this.Position = ContentAlignment.MiddleLeft;
                            }
                            return true ;
                        }
                    }
                }
                else if (Parent.GraphType == GraphType.WaveformGraph)
                {
                    if (location.X == 20)
                    {
                        if (location.Y == Parent.MarginTop + this.Utility.IntHalfUp(Parent.PlotArea.Size.Height) - this.Utility.IntHalfUp(this.Size.Height))
                        {
                            if (!this.LocationChangedByResize)
                            {
                                this.Position = ContentAlignment.MiddleLeft;
                            }
                            return true ;
                        }
                    }
                }
                else
                {
                    if (location.X == 25)
                    {
                        if (location.Y == Parent.MarginTop + this.Utility.IntHalfUp(Parent.PlotArea.Size.Height) - this.Utility.IntHalfUp(this.Size.Height))
                        {
                            if (!this.LocationChangedByResize)
                            {
                                this.Position = ContentAlignment.MiddleLeft;
                            }
                            return true ;
                        }
                    }
                }

                if (location.X == 8)
                {
                    // Bottom-left lines the caption's bottom edge up with the plot's bottom:
                    // MarginTop 40, plot height 200 and caption height 60 give Y = 180.
                    if (location.Y == Parent.MarginTop + Parent.PlotArea.Size.Height - this.Size.Height)
                    {
                        if (!this.LocationChangedByResize)
                        {
                            this.Position = ContentAlignment.BottomLeft;
                        }
                        return true ;
                    }
                }
                
                // The right column sits two pixels past the plot's right edge and mirrors the
                // three left-hand rows.
                if (location.X == Parent.MarginLeft + Parent.PlotArea.Size.Width + 2 && location.Y == Parent.MarginTop + 7)
                {
                    if (!this.LocationChangedByResize)
                    {
                        this.Position = ContentAlignment.TopRight;
                    }
                    return true ;
                }
                
                if (location.X == Parent.MarginLeft + Parent.PlotArea.Size.Width + 2)
                {
                    if (location.Y == Parent.MarginTop + this.Utility.IntHalfUp(Parent.PlotArea.Size.Height) - this.Utility.IntHalfUp(this.Size.Height))
                    {
                        if (!this.LocationChangedByResize)
                        {
                            this.Position = ContentAlignment.MiddleRight;
                        }
                        return true ;
                    }
                }
                
                if (location.X == Parent.MarginLeft + Parent.PlotArea.Size.Width + 2)
                {
                    if (location.Y == Parent.MarginTop + Parent.PlotArea.Size.Height - this.Size.Height)
                    {
                        if (!this.LocationChangedByResize)
                        {
                            this.Position = ContentAlignment.BottomRight;
                        }
                        return true ;
                    }
                }
            }
            // Any other caption type, and any point that matches no anchor, falls through to
            // false.
            return false ;
        }
        
        /// <summary>
        /// Keeps the caption aligned after the plot width changes by deltaX, with deltaFromRight
        /// telling which edge moved; geometry is read from the parent argument, while the Location
        /// setter it calls consults the stored Parent.
        /// </summary>
        internal void MovedByDeltaX(GraphBase parent, int deltaX, bool deltaFromRight)
        {
            if (deltaFromRight)
            {
                // Centred captions are recomputed from the current plot width rather than shifted,
                // so the result does not depend on deltaX.
                if (this.Position == ContentAlignment.BottomCenter || this.Position == ContentAlignment.TopCenter)
                {
                    this.Location = new Point(parent.MarginLeft + this.Utility.IntHalfUp(parent.PlotArea.Size.Width) - this.Utility.IntHalfUp(this.Size.Width), this.Location.Y) ;
                    // The flag is set after the Location setter has run, so that setter's anchor
                    // matching cannot leave it cleared.
                    this.LocationChangedByResize = true;
                }
                else if (this.Position == ContentAlignment.BottomLeft || this.Position == ContentAlignment.TopLeft)
                {
                    // Left-aligned captions hang off MarginLeft and need no move when the right
                    // edge moves.
                    return ;     
                }
                else if (this.Position == ContentAlignment.BottomRight || this.Position == ContentAlignment.TopRight)
                {
                    // Right-aligned captions follow the right edge by the full delta.
                    this.Location = new Point(this.Location.X + deltaX, this.Location.Y);
                    this.LocationChangedByResize = true;
                }
                else
                {
                    // The middle row and freely placed captions compare their centre with the
                    // midpoint of a plot deltaX narrower than the current one. Right of it, the
                    // caption follows the edge fully; exactly on it, it moves by half the delta to
                    // stay centred; left of it, it stays put.
                    if (this.Location.X + m_utility.IntHalfUp(this.Size.Width) > parent.MarginLeft + m_utility.IntHalfUp(parent.PlotArea.Size.Width -  deltaX) )
                    {
                        this.Location = new Point(this.Location.X + deltaX, this.Location.Y);
                        this.LocationChangedByResize = true ;
                    }
                    else if (this.Location.X + m_utility.IntHalfUp(this.Size.Width) == parent.MarginLeft + m_utility.IntHalfUp(parent.PlotArea.Size.Width - deltaX))
                    {
                        this.Location = new Point( this.Location.X + m_utility.IntHalfUp(deltaX), this.Location.Y);
                        this.LocationChangedByResize = true ;
                    }
                }
            }
            else// deltaoFromLeft
            {
                if (this.Position == ContentAlignment.BottomCenter || this.Position == ContentAlignment.TopCenter)
                {
                    this.Location = new Point(parent.MarginLeft + this.Utility.IntHalfUp(parent.PlotArea.Size.Width) - this.Utility.IntHalfUp(this.Size.Width), this.Location.Y) ;
                    this.LocationChangedByResize = true;
                }
                else if (this.Position == ContentAlignment.BottomLeft || this.Position == ContentAlignment.TopLeft) 
                {
                    // Left-aligned captions keep their X when the left edge moves.
                    return ;
                }
                else
                {
                    // Right-aligned captions also land in this branch, so every remaining caption
                    // moves by deltaX only when its centre lies left of the midpoint of a plot
                    // deltaX narrower, and stays otherwise.
                    if (this.Location.X + m_utility.IntHalfUp(this.Size.Width) < parent.MarginLeft + m_utility.IntHalfUp(parent.PlotArea.Size.Width - deltaX))
                    {
                        this.Location = new Point(this.Location.X + deltaX, this.Location.Y);
                        this.LocationChangedByResize = true ;
                    }
                }
            }
        }
        
        /// <summary>
        /// Vertical counterpart of MovedByDeltaX for a change of deltaY in plot height, with
        /// deltaFromBtm telling which edge moved.
        /// </summary>
        internal void MovedByDeltaY(GraphBase parent, int deltaY, bool deltaFromBtm)
        {
            if (deltaFromBtm)
            {
                if ((this.Position == ContentAlignment.MiddleLeft || this.Position == ContentAlignment.MiddleRight) && m_captionType != CaptionType.XAxis)
                {
                    // Middle-left and middle-right captions are recentred on the new plot height;
                    // an X-axis caption there sits below the plot and moves as a bottom one.
                    this.Location = new Point(this.Location.X, parent.MarginTop + this.Utility.IntHalfUp(parent.PlotArea.Size.Height) - this.Utility.IntHalfUp(this.Size.Height)) ;
                    this.LocationChangedByResize = true;
                }
                else if (this.Position == ContentAlignment.TopLeft || this.Position == ContentAlignment.TopCenter)
                {
                    // Top-aligned captions keep their Y when the bottom edge moves.
                    return ;     
                }
                else if (this.Position == ContentAlignment.TopRight)
                {
                    return ;
                }   
                else
                {
                    // Bottom alignments always shift by deltaY through one test or the other;
                    // MiddleCenter and X-axis middle captions shift only when their centre is
                    // below the midpoint of a plot deltaY shorter.
                    if (this.Location.Y + m_utility.IntHalfUp(this.Size.Height) > parent.MarginTop + m_utility.IntHalfUp(parent.PlotArea.Size.Height - deltaY) )
                    {
                        this.Location = new Point(this.Location.X, this.Location.Y + deltaY);
                        this.LocationChangedByResize = true ;
                    }
                    else if (this.Position == ContentAlignment.BottomRight || this.Position == ContentAlignment.BottomLeft || this.Position == ContentAlignment.BottomCenter)
                    {
                        this.Location = new Point(this.Location.X, this.Location.Y + deltaY) ;
                        this.LocationChangedByResize = true ;
                    }
                }
            }
            else// deltaoFromTop
            {
                if ((this.Position == ContentAlignment.MiddleLeft || this.Position == ContentAlignment.MiddleRight) && m_captionType != CaptionType.XAxis)
                {
                    // Middle captions are recentred exactly as when the bottom edge moves.
                    this.Location = new Point(this.Location.X, parent.MarginTop + this.Utility.IntHalfUp(parent.PlotArea.Size.Height) - this.Utility.IntHalfUp(this.Size.Height)) ;
                    this.LocationChangedByResize = true;
                }
                else if (this.Position == ContentAlignment.BottomLeft || this.Position == ContentAlignment.BottomRight)
                {
                    // BottomCenter is not among these, so it goes to the midpoint check below
                    // along with top alignments, MiddleCenter and X-axis middle captions.
                    return ;     
                }
                else
                {
                    // Captions whose centre is above the midpoint of a plot deltaY shorter follow
                    // the top edge by deltaY; those at or below it stay.
                    if (this.Location.Y + m_utility.IntHalfUp(this.Size.Height) < parent.MarginTop + m_utility.IntHalfUp(parent.PlotArea.Size.Height - deltaY) )
                    {
                        this.Location = new Point(this.Location.X, this.Location.Y + deltaY);
                        this.LocationChangedByResize = true ;
                    }
                }
            }
        }
    }
}
