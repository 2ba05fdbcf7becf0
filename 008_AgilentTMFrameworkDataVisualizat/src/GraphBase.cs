/*
 * Implements the abstract WinForms graph control that concrete graphs derive from. It positions a
 * plot area, title, axis captions, marker display and trace legend by pixel margins, paints them,
 * and turns mouse, wheel, keyboard and context-menu input into axis range changes, marker moves
 * and control resizing. OnPaint, CreateImage and printing all run DrawBackground and then
 * DrawTracesAndInfoAreas, while CreateTrace lets each subclass supply the trace type used for the
 * designer's default trace. Autoscaling and zooming record the axis state as five-value frames on
 * two parallel stacks, which UndoZooming pops back, falling back to the baseline saved by
 * SaveInitXYAxisState. The input handlers share press, move and release pixels, key flags, step
 * counters and DraggingMode, so each event acts on what earlier events left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Agilent.TMFramework.DataVisualization
{
    /// <summary>
    /// A Custom Control providing a plotting area in which X-Axis and Y-Axis Data can be ploted.Basic functionality and some properties has been
    /// implemented in a Abstract- Base Control Class (GraphBase) which are derived to Create Genrable Control for ScalarGraph, PhasorGraph, VectorGraph,
    /// ComplexScalarGraph, ComplexVectorGraph Classes. .
    /// </summary>
    abstract public partial class GraphBase : UserControl
    {
        #region Member Variables

        /// <summary>
        /// Upper bound on marker thickness, exposed through MaxMkrThickness; it starts at 8 pixels.
        /// </summary>
        private int m_maxMkrThickness = 8;
        private int m_plotCnt;
        private CultureInfo m_ci;

        // initialize plot time
        private DateTime m_initPlotTime;

        // initialize the Border property, in order to keep the graph always have a border around its edge
        private Line m_border;

        // initialize unbound x and y axis min and max values holders
        private float m_xMinFloat;
        /// <summary>
        /// The float extremes mirror into the double fields below, because each float setter also
        /// writes its double counterpart: assigning XMinFloat writes XMin as well, and likewise for
        /// the other three.
        /// </summary>
        private float m_xMaxFloat;
        private float m_yMinFloat;
        private float m_yMaxFloat;

        /// <summary>
        /// Double extremes across the visible traces, filled by SetXYMinMaxInGraph and read by the
        /// trace-based autoscale methods to size their margins. ResetMinMax seeds them with
        /// inverted sentinels, min at double.MaxValue and max at double.MinValue, so the first
        /// trace always replaces them.
        /// </summary>
        private double m_xMinDouble;
        private double m_xMaxDouble;
        private double m_yMinDouble;
        private double m_yMaxDouble;

        // Property to indicate if initial Autoscaling for both X &Y Axies is done
        private bool m_initDrawn;
        /// <summary>
        /// Raised by PlotAll; it gates trace drawing in DrawTracesAndInfoAreas, marker hit-tests on
        /// press and the autoscale menu item on right click.
        /// </summary>
        private bool m_dataPlotted;
        private bool m_isTicking;

        /// <summary>
        /// Specifies the rendering quality for this Graphics object
        /// </summary>
        private SmoothingMode m_smoothingMode;

        // Graph Type
        private GraphType m_graphType;

        // Specifies the quality of text rendering.
        private TextRenderingHint m_textRenderHint;

        // Data source file name for loading data from.
        private string m_dataFile;

        // Property to check if this graph is in design mode
        private bool m_isDesignMode;

        // Property to check if the size of the graph is changed after iniatialize finished, which means during 
        // Property set by code
        private bool m_sizeChangedByRuntime;

        // Property to check if the size of the graph is changed
        private bool m_sizeChanged;

        // Plot area property
        private PlotArea m_plotArea;

        // Region for plot area of the graph display
        private Rectangle m_plotAreaBound;

        // Region for a plot area inside the plotlimit
        private Rectangle m_scalingBound;

        // Bound for X Axis tick labels
        private Rectangle m_xTickLabelssBound;

        // Bound for Y Axis tick labels
        private Rectangle m_yTickLabelssBound;

        // Marker display control
        private MarkerDisplay m_markerDisplay;

        // Trace legend display control
        private TraceLegend m_traceLegend;
        /// <summary>
        /// Pixel margins around the plot area. Each margin setter works from the change against the
        /// stored value, moving or resizing the plot area and info areas by that delta instead of
        /// laying them out from scratch, so the stored values and the parts' positions must stay in
        /// step.
        /// </summary>
        private int m_marginTop;

        // control margin, since these won't relocate section
        private int m_marginLeft;

        private int m_marginBtm;
        private int m_marginRight;
        // Title Graph caption - main title
        private Caption m_titleCaption;

        // Graticule displayed  at the borders of the plotlimit
        private Graticule m_graticule;

        // Collections that holds all the traces to be displayed on the Graph
        private TraceCollection m_traceCollection;

        // XAxis of the Graph control
        private XAxis m_xAxis;

        // YAxis of the Graph control
        private YAxis m_yAxis;

        // Property to check if keyboard input is enabled for graph control
        private bool m_keyEnabled;

        // Gets or sets the color of the graph's axes.
        private Color m_axisColor;

        // Scaler to calculate the corresponding coordinates
        internal Scaler m_scaler;

        // mouse mode apply to the graph
        private MouseMode m_mouseMode;

        // mouse mode apply to the graph for internal use
        private MouseModeInternal m_mouseModeInternal;

        // dragging mode apply to the graph
        private DraggingMode m_draggingMode;

        // key mode apply to the graph
        private KeyMode m_keyMode;

        // When UP/DOWN/LEFT/RIGHT key pressed only, control from InitAutoScale to AutoScale
        private int m_keyLeftCnt;
        /// <summary>
        /// Arrow-key zoom counters. ZoomingByArrowKey turns Up minus Down into the Y zoom factor
        /// and Right minus Left into the X factor; when all four are zero the next arrow zoom
        /// restarts both factors from 1.
        /// </summary>
        private int m_keyRightCnt;
        private int m_keyUpCnt;
        private int m_keyDownCnt;

        // Members for ControlZoomStatus
        private int m_xWheelDownCnt;

        /// <summary>
        /// Wheel zoom counters for X-only, Y-only and both-axes zooming. ZoomingByWheel multiplies
        /// up minus down notches by ZoomDeltaFactor, so every other range change clears them
        /// through ResetWheelCnt to keep a stale count from being reapplied.
        /// </summary>
        private int m_xWheelUpCnt;
        private int m_yWheelDownCnt;
        private int m_yWheelUpCnt;
        private int m_zWheelDownCnt;
        private int m_zWheelUpCnt;
        /// <summary>
        /// Step size per arrow press or wheel notch when zooming; its setter refuses zero and
        /// negative values and keeps the previous one.
        /// </summary>
        private double m_zoomDeltaFactor;

        /// <summary>
        /// While raised, GetMkrOnMouse reports a visible marker at any distance and
        /// MoveMarkerByMouseMove lets the trackable marker follow the pointer.
        /// </summary>
        private bool m_mouseMovingMkrEnabled;

        // Mouse Coordinates when mouse down
        // Mouse Coordinates when mouse up
        private double m_mouseDownX, m_mouseDownY;

        /// <summary>
        /// Data coordinates of press and release, converted through the linear or log scaler by
        /// axis style. Their difference drives mouse panning, and in ZoomInByMouse their values
        /// become the new axis limits.
        /// </summary>
        private double m_mouseUpX, m_mouseUpY;

        // Mouse Coordinates Pixel when mouse down
        // Mouse Coordinates when mouse move
        // Mouse Coordinates Pixel when mouse up
        // maximum x,y coordinates needed for drawing rectangle during mouse move.
        internal int m_mouseDownXPix;

        /// <summary>
        /// Pixel positions of the press and the current pointer, kept for the zoom box, the delta
        /// line and edge resizing; internal so other classes in the assembly can read them.
        /// </summary>
        internal int m_mouseDownYPix;
        internal int m_mouseMoveXPix;
        internal int m_mouseMoveYPix;
        /// <summary>
        /// Release pixels; ZoomInByMouse compares them with the press pixels to pick which point
        /// supplies each axis limit and to ignore boxes whose corners both lie outside the plot.
        /// </summary>
        private int m_mouseUpXPix;
        private int m_mouseUpYPix;

        // maximum(smallest) x,y coordinates needed for drawing rectangle during mouse move.
        internal int m_mouseMoveXPixMax;

        /// <summary>
        /// Far corner of the repaint region during a box drag. It only grows through Math.Max and
        /// is pulled back to the X max and Y min pixels once it leaves the plot.
        /// </summary>
        internal int m_mouseMoveYPixMax;

        /// <summary>
        /// Control size captured on press. ResizeAtEdgeOnDragging adds the drag distance to these
        /// values rather than to the live size, so a stream of move events does not compound the
        /// growth.
        /// </summary>
        internal int m_clientWidthOnMouseDown;
        internal int m_clientHeightOnMouseDown;

        // to check if box is drawn on mouse move
        internal bool m_isRectangleDrawnOnMouseMove;

        // Pen and Brush used for Dragging Zoom Box
        private Color m_mouseDraggingPenColor;

        /// <summary>
        /// Dash style shared by the zoom box pen and the delta line pen.
        /// </summary>
        private DashStyle m_mouseDraggingDashStyle;

        private bool m_leftShifted;

        /// <summary>
        /// Raised by SizingModeSetAtEdge; OnMouseUp checks it to return DraggingMode to its resting
        /// MoveMarker value after an edge drag.
        /// </summary>
        private bool m_isSizing = false;

        //The number of points plotted if there is increment(Y) on previously plotted graph control
        private int m_incrPoints;

        // size of the graph control when initialized
        private Size m_sizeCtl;

        /// <summary>
        /// Starting size of the control, 600 by 400 pixels; it is also stored in m_sizeCtl so the
        /// first resize delta is measured from it.
        /// </summary>
        private static readonly Size m_initialSize = new Size(600, 400);

        /// <summary>
        /// Width and height change seen by the last OnResize, measured against m_sizeCtl; growing
        /// from 600 to 650 pixels wide stores 50 in the X value.
        /// </summary>
        internal int m_deltaXOnResize;
        internal int m_deltaYOnResize;

        /// <summary>
		/// Contains the ContextMenu items defined for this GraphCtrl instance.
		/// </summary>
		private ContextMenu m_contextMenu;

        /// <summary>
        /// When false, a right click leaves the context menu detached, because OnMouseDown sets
        /// ContextMenu to null for any press that does not qualify.
        /// </summary>
        private bool m_contextMenuEnabled;
        private MenuItem m_autoscaleMenuItem;
        /// <summary>
        /// Autoscale submenu items. OnAutoScaleClicked tells them apart by reference, and
        /// OnMouseDown enables each only while its own axis is not already autoscaling.
        /// </summary>
        internal MenuItem m_autoscaleMenuItemX;
        internal MenuItem m_autoscaleMenuItemY;
        internal MenuItem m_autoscaleMenuItemXY;

        private MenuItem m_printMenuItem;
        /// <summary>
        /// Enabled on a right click in the plot only when MarkerCount is nonzero.
        /// </summary>
        internal MenuItem m_viewMarkerMenuItem;
        private MenuItem m_copyMenuItem;
        private MenuItem m_saveMenuItem;

        private MenuItem cmProperties;
        private MenuItem cmMkrProperties;
        private MenuItem cmMarker;
        private MenuItem cmParentTrace;

        /// <summary>
        /// Zoom and undo menu items. The three zoom click handlers compare the sender with these
        /// fields by reference and map each to a divisor for ZoomX or ZoomY.
        /// </summary>
        private MenuItem m_zoomMenuItem;
        private MenuItem m_undoZoomMenuItem;
        private MenuItem m_zoom100000MenuItem;
        private MenuItem m_zoom10000MenuItem;
        private MenuItem m_zoom1000MenuItem;
        private MenuItem m_zoom100MenuItem;
        private MenuItem m_zoom10MenuItem;
        private MenuItem m_zoom1MenuItem;
        private MenuItem m_zoom100000xMenuItem;
        private MenuItem m_zoom10000xMenuItem;
        private MenuItem m_zoom1000xMenuItem;
        private MenuItem m_zoom100xMenuItem;
        private MenuItem m_zoom10xMenuItem;
        private MenuItem m_zoom1xMenuItem;
        private MenuItem m_zoom100000yMenuItem;
        private MenuItem m_zoom10000yMenuItem;
        private MenuItem m_zoom1000yMenuItem;
        private MenuItem m_zoom100yMenuItem;
        private MenuItem m_zoom10yMenuItem;
        private MenuItem m_zoom1yMenuItem;

        internal Hashtable m_trcNameTable;
        internal Hashtable m_mkrCmTable;

        // Collections that holds all the default(if no trace is added) markers to be displayed on . Graph
        private Marker m_defaultMarker;

        /// <summary>
        /// The Default graph markers.
        /// </summary>
        private MarkerCollection m_defaultMarkers;

        /// <summary>
        /// Backs MarkerCount, which OnMouseDown reads to enable or disable the view-marker item.
        /// </summary>
        private int m_mkrCnt;

        // xMinMaxValue Stack Pushed when minMaxs chaged by drag a box.
        private System.Collections.Stack m_xMinMaxStack;

        // yMinMaxValue Stack Pushed when minMaxs chaged by drag a box.
        private System.Collections.Stack m_yMinMaxStack;

        // markers added to the display if marker is live
        private Marker m_trackableMarker;

        /// <summary>
        /// The trackable marker parked here while Ctrl, Alt or a gesture letter is held, so arrows
        /// and wheel pan or zoom instead of moving it; OnKeyUp puts it back.
        /// </summary>
        private Marker m_savedTrackableMarker;
        /// <summary>
        /// Marker found by GetMkrOnMouse on the latest move in EnableAll or Disabled mode; null
        /// when none qualified.
        /// </summary>
        private Marker m_mouseCoveredMarker;

        // Utility class for common utilitis
        private Utility m_utility = new Utility();

        private PropertyDisplayOnMarker m_pptForm;
        private bool m_propertiesShownOnMkr;

        private System.ComponentModel.Container components = null;
        private bool m_lastInvalidated = false;

        // Key states
        internal bool m_ctlKeyPressed = false;
        /// <summary>
        /// Key states set in OnKeyDown and read by OnMouseWheel: H, V, E, W and Ctrl select wheel
        /// panning, while X, Y, Z and Alt select wheel zooming.
        /// </summary>
        private bool m_hKeyPressed = false;
        private bool m_vKeyPressed = false;
        private bool m_eKeyPressed = false;
        private bool m_wKeyPressed = false;
        private bool m_zKeyPressed = false;
        private bool m_xKeyPressed = false;
        private bool m_yKeyPressed = false;
        /// <summary>
        /// Raised by Escape and consumed by EscToQuit on the next mouse release or zoom, or cleared
        /// by the next key release.
        /// </summary>
        private bool m_escKeyPressed = false;
        private bool m_altKeyPressed = false;

        /// <summary>
        /// Raised by each XY push. While it is raised, UndoZooming first discards the top frame,
        /// which records the view being left, before restoring the frame beneath it.
        /// </summary>
        private bool m_1stUndoZoomClickAfterZoomIn = false;
        /// <summary>
        /// Flag set of context menu entries; the setter rebuilds the menu only when the value
        /// changes.
        /// </summary>
        private ContextMenuOptions m_contextMenuOptions = ContextMenuOptions.ShowAll;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Turns on user painting with double buffering and no separate background erase, so
        /// OnPaint draws every layer itself without flicker, and makes the control selectable so it
        /// receives key input. InitializeComponent assigns Size before InitializeFields runs, so
        /// any OnResize raised by that assignment finds the plot area, title and axes still null;
        /// OnResize's null check lets it pass through and only records the size.
        /// </summary>
        public GraphBase()
        {
            ControlStyles controlStyles = ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.Selectable |
                ControlStyles.DoubleBuffer;

            base.SetStyle(controlStyles, true);

            InitializeComponent();
            InitializeFields();
        }

        #endregion Constructor

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on explicit disposal; the finalizer path, with
            // disposing false, goes straight to the base.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "GraphBase";
            this.Size = m_initialSize;
            m_sizeCtl = m_initialSize;
        }

        #endregion Component Designer generated code
    
     
        #region ReadOnly Properties

        /// <summary>
        /// This specifies ContextMenuOptions property for GraphBase Class.
        /// </summary>
        [DefaultValue(ContextMenuOptions.ShowAll)]
        [Category("Graph Behavior")]
        [Description("Enables selection of what appears on the context menu.")]
        public ContextMenuOptions ContextMenuOptions
        {
            get
            {
                return m_contextMenuOptions;
            }
            set
            {
                // Returning early on an equal value keeps the current menu, including items later
                // added by ConfigContextMenuItem or the properties swaps, which a rebuild would
                // drop.
                if (m_contextMenuOptions == value)
                {
                    return;
                }
                m_contextMenuOptions = value;
                // The menu is rebuilt from scratch in a fixed order, so the order of flags in the
                // value does not matter: ShowPrint combined with ShowZoom yields Zoom first, then
                // Print. Items whose flag is absent are simply not added back.
                m_contextMenu.MenuItems.Clear();

                //Add only selected ContextMenuOptions for this control.								
                if ((value & ContextMenuOptions.ShowAutoscale) == ContextMenuOptions.ShowAutoscale)
                {
                    m_contextMenu.MenuItems.Add(m_autoscaleMenuItem);
                }
                if ((value & ContextMenuOptions.ShowZoom) == ContextMenuOptions.ShowZoom)
                {
                    m_contextMenu.MenuItems.Add(m_zoomMenuItem);
                }
                if ((value & ContextMenuOptions.ShowUndoZoom) == ContextMenuOptions.ShowUndoZoom)
                {
                    m_contextMenu.MenuItems.Add(m_undoZoomMenuItem);
                }
                if ((value & ContextMenuOptions.ShowPrint) == ContextMenuOptions.ShowPrint)
                {
                    m_contextMenu.MenuItems.Add(m_printMenuItem);
                }
                if ((value & ContextMenuOptions.ShowViewMarker) == ContextMenuOptions.ShowViewMarker)
                {
                    m_contextMenu.MenuItems.Add(m_viewMarkerMenuItem);
                }
                if ((value & ContextMenuOptions.ShowCopy) == ContextMenuOptions.ShowCopy)
                {
                    m_contextMenu.MenuItems.Add(m_copyMenuItem);
                }
                if ((value & ContextMenuOptions.ShowSave) == ContextMenuOptions.ShowSave)
                {
                    m_contextMenu.MenuItems.Add(m_saveMenuItem);
                }
            }
        }

        /// <summary>
        /// Specifies the rendering quality for this Graphics object
        /// </summary>
        [Category("Graph Appearance"), Description("Specifies the rendering quality for this Graphics object"), DefaultValue(SmoothingMode.Default)]
        public SmoothingMode SmoothingMode
        {
            get
            {
                return m_smoothingMode;
            }
            set
            {
                // Only a real change is applied and repainted; SmoothingMode.Invalid is rejected
                // with ArgumentException before the field is touched, so the previous mode stays
                // in effect.
                if (m_smoothingMode != value)
                {
                    if (value == SmoothingMode.Invalid)
                    {
                        throw new ArgumentException(ResMgr.GetString("InvalidSmoothingMode"));
                    }

                    m_smoothingMode = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The foreground color of the display area.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // Children are recolored only when the color actually changes, so colors set
                // directly on the axis captions, tick labels, title, marker display or legend
                // survive assigning the same ForeColor again. The base value is written last,
                // after every present child.
                if (base.ForeColor != value)
                {
                    // Update XAxis.
                    if (XAxis != null)
                    {
                        XAxis.Caption.ForeColor = value;
                        XAxis.TickLabels.Color = value;
                    }

                    // Update YAxis.
                    if (YAxis != null)
                    {
                        YAxis.Caption.ForeColor = value;
                        YAxis.TickLabels.Color = value;
                    }

                    // Update Title.
                    if (Title != null)
                    {
                        Title.ForeColor = value;
                    }

                    // Update MarkerDisplay.
                    if (MarkerDisplay != null)
                    {
                        MarkerDisplay.FontColor = value;
                    }

                    // Update TraceLegend.
                    if (TraceLegend != null)
                    {
                        TraceLegend.FontColor = value;
                    }
                    base.ForeColor = value;
                }
            }
        }

        /// <summary>
        /// The area where traces are displayed.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Graph Appearance"),
        Description("The area where traces are displayed.")
        ]
        public PlotArea PlotArea
        {
            get
            {
                return m_plotArea;
            }
            set
            {
                // Parent links are set before the equality check, so reassigning the current
                // instance still rewires it and its border to this graph; a null value fails on
                // this dereference, before any field changes.
                value.Parent = this;
                value.Border.Parent = this;

                if (m_plotArea != value)
                {
                    m_plotArea = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// context menu Enabled property
        /// <value>ContextMenuEnable accepts or returns a bool to specify the context menu Enabled</value>
        /// </summary>
        [Description("Enables the ContextMenu setting at run time.")]
        [DefaultValue(true)]
        [Category("Graph Behavior")]
        public bool ContextMenuEnabled
        {
            get
            {
                return m_contextMenuEnabled;
            }
            set
            {
                m_contextMenuEnabled = value;
            }
        }

        /// <summary>
        /// Specifies that if keyboard input is enabled for graph control or not.
        /// <value>KeyboardEnable accepts or returns a bool to specify the keyboard enabled</value>
        /// </summary>
        [Category("Graph Behavior")]
        [DefaultValue(true)]
        [Description("Enables keyboard input for graph control (Pan/MoveMarker) at run time.")]
        public bool KeyboardEnabled
        {
            get
            {
                return m_keyEnabled;
            }
            set
            {
                m_keyEnabled = value;
            }
        }

        /// <summary>
        /// The area where marker information is displayed.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Graph Appearance"),
        Description("The area where marker information is displayed.")
        ]
        public MarkerDisplay MarkerDisplay
        {
            get
            {
                return m_markerDisplay;
            }
            set
            {
                // Same wiring as the PlotArea setter: the marker display and its border are
                // parented to this graph before the change test.
                value.Parent = this;
                value.Border.Parent = this;

                if (m_markerDisplay != value)
                {
                    m_markerDisplay = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The area where traff information is displayed
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Graph Appearance"),
        Description("The area where trace information is displayed.")
        ]
        public TraceLegend TraceLegend
        {
            get
            {
                return m_traceLegend;
            }
            set
            {
                // The legend and its border are parented before the change test, as for the other
                // info areas.
                value.Parent = this;
                value.Border.Parent = this;

                if (m_traceLegend != value)
                {
                    m_traceLegend = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The text and format of the title string
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Graph Appearance"),
        Description("The main title of the Graph Control")
        ]
        public Caption Title
        {
            get
            {
                return m_titleCaption;
            }
            set
            {
                // Only the caption itself is parented; there is no border to wire here.
                value.Parent = this;

                if (m_titleCaption != value)
                {
                    m_titleCaption = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The ticks on the plot area boundaries that would match the axis ticks.
        /// </summary>
        [
        Category("Graph Axes"),
        Description("The ticks on the plot area boundaries that would match the Axis ticks."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        public Graticule Graticule
        {
            get
            {
                return m_graticule;
            }
            set
            {
                value.Parent = this;

                if (m_graticule != value)
                {
                    m_graticule = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// X axis of the graph
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Graph Axes"),
        Description("X Axis of the Graph Control.")
        ]
        public XAxis XAxis
        {
            get
            {
                return m_xAxis;
            }
            set
            {
                // Wires the axis and its caption to this graph and points its major ticks and tick
                // labels back at the new axis, even when the same axis is assigned again.
                value.Parent = this;
                value.Caption.Parent = this;
                value.MajorTick.ParentAxis = value;
                value.TickLabels.ParentAxis = value;

                if (m_xAxis != value)
                {
                    m_xAxis = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Y axis of the graph
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Graph Axes"),
        Description("Y Axis of the Graph Control.")
        ]
        public YAxis YAxis
        {
            get
            {
                return m_yAxis;
            }
            set
            {
                // Mirrors the XAxis setter for the Y axis.
                value.Parent = this;
                value.Caption.Parent = this;
                value.MajorTick.ParentAxis = value;
                value.TickLabels.ParentAxis = value;

                if (m_yAxis != value)
                {
                    m_yAxis = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Specifies the margin at the top of a graph in pixel.
        /// </summary>
        [
        Category("Graph Appearance"),
        Description("Space (in pixels) between the top of the plot area and the top of the Graph Control."),
        DefaultValue(32),
        RefreshProperties(RefreshProperties.All)
        ]
        virtual public int MarginTop
        {
            get
            {
                return m_marginTop;
            }
            set
            {
                if (m_marginTop != value)
                {
                    // Work from the change, not the new value: raising MarginTop from 32 to 40
                    // gives deltaY 8, so the plot area moves down 8 and loses 8 pixels of height
                    // while its bottom edge stays where it was.
                    int deltaY = value - m_marginTop;
                    m_marginTop = value;

                    // m_marginTop is already stored when this test runs, so if the X caption's Top
                    // already equals the new margin the margin changes without anything being
                    // moved or repainted.
                    if (m_marginTop != XAxis.Caption.Top)
                    {
                        XAxis.Caption.Top = m_marginTop;
                        YAxis.Caption.Top = m_marginTop;
                        Title.Top = m_marginTop;

                        m_plotArea.LocationD = new Point(m_plotArea.LocationD.X, m_plotArea.LocationD.Y + deltaY);
                        m_plotArea.SizeD = new Size(m_plotArea.SizeD.Width, m_plotArea.SizeD.Height - deltaY);

                        m_titleCaption.MovedByDeltaY(this, deltaY, false);
                        XAxis.Caption.MovedByDeltaY(this, deltaY, false);
                        YAxis.Caption.MovedByDeltaY(this, deltaY, false);

                        // The marker display follows the top edge when docked on the left, moving
                        // down by the delta, and grows by the delta when docked on top. The trace
                        // legend on the left both shrinks and moves down, so its bottom edge stays
                        // fixed.
                        if (m_markerDisplay.SideOfPlotArea == AnchorStyles.Left)
                        {
                            m_markerDisplay.Location = new Point(m_markerDisplay.Location.X, m_markerDisplay.Location.Y + deltaY);
                        }
                        if (m_markerDisplay.SideOfPlotArea == AnchorStyles.Top)
                        {
                            m_markerDisplay.Size = new Size(m_markerDisplay.Size.Width, m_markerDisplay.Size.Height + deltaY);
                        }
                        if (m_traceLegend.SideOfPlotArea == AnchorStyles.Left)
                        {
                            m_traceLegend.Size = new Size(m_traceLegend.Size.Width, m_traceLegend.Size.Height - deltaY);
                            m_traceLegend.Location = new Point(m_traceLegend.Location.X, m_traceLegend.Location.Y + deltaY);
                        }
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Specifies the margin at the left of a graph in pixel
        /// <value>MarginLeft accepts or returns an int to specify MarginLeft</value>
        /// </summary>
        [
        Category("Graph Appearance"),
        Description("Space (in pixels) between the plot area's left side and the left side of the Graph Control."),
        DefaultValue(78)
        ]
        virtual public int MarginLeft
        {
            get
            {
                return m_marginLeft;
            }
            set
            {
                if (m_marginLeft != value)
                {
                    // Raising MarginLeft from 78 to 90 gives deltaX 12: the plot area shifts right
                    // 12 and narrows 12, keeping its right edge, and the X axis receives the same
                    // 12 as TickMarginDelta.
                    int deltaX = value - m_marginLeft;
                    m_marginLeft = value;

                    if (m_marginLeft != this.XAxis.Caption.Left)
                    {
                        this.XAxis.Caption.Left = m_marginLeft;
                        this.YAxis.Caption.Left = m_marginLeft;
                        this.Title.Left = m_marginLeft;

                        m_plotArea.LocationD = new Point(m_plotArea.LocationD.X + deltaX, m_plotArea.LocationD.Y);
                        m_plotArea.SizeD = new Size(m_plotArea.SizeD.Width - deltaX, m_plotArea.SizeD.Height);

                        m_titleCaption.MovedByDeltaX(this, deltaX, false);
                        XAxis.Caption.MovedByDeltaX(this, deltaX, false);
                        YAxis.Caption.MovedByDeltaX(this, deltaX, false);

                        // After the relative move, the title's X position is set to the new margin
                        // directly, so it equals MarginLeft whatever the relative move produced.
                        m_titleCaption.Location = new Point(m_marginLeft, m_titleCaption.Location.Y);

                        m_xAxis.TickMarginDelta = deltaX;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Specifies the margin at the bottom of a graph.
        /// </summary>
        [
        Category("Graph Appearance"),
        Description("Space (in pixels) between the bottom of the plot area and the bottom of the Graph Control."),
        DefaultValue(30)
        ]
        virtual public int MarginBottom
        {
            get
            {
                return m_marginBtm;
            }
            set
            {
                if (m_marginBtm != value)
                {
                    // Only the plot area's height changes, its top stays: raising MarginBottom
                    // from 30 to 40 gives deltaY 10 and a plot area 10 pixels shorter. Captions
                    // move by the negated delta with true as the third argument, and the trace
                    // legend loses the same height.
                    int deltaY = value - m_marginBtm;
                    m_marginBtm = value;

                    if (m_marginBtm != XAxis.Caption.Bottom)
                    {
                        XAxis.Caption.Bottom = m_marginBtm;
                        YAxis.Caption.Bottom = m_marginBtm;
                        Title.Bottom = m_marginBtm;
                        
                        m_plotArea.SizeD = new Size(m_plotArea.SizeD.Width, m_plotArea.SizeD.Height - deltaY);
                       
                        m_titleCaption.MovedByDeltaY(this, -deltaY, true);
                        XAxis.Caption.MovedByDeltaY(this, -deltaY, true);
                        YAxis.Caption.MovedByDeltaY(this, -deltaY, true);

                        m_traceLegend.Size = new Size(m_traceLegend.Size.Width, m_traceLegend.Size.Height - deltaY);
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Specifies the margin at the right of a graph
        /// <value>MarginRight accepts or returns an int to specify MarginRight</value>
        /// </summary>
        [
        Category("Graph Appearance"),
        Description("Space (in pixels) between the plot area's right side and the right side of the Graph Control."),
        DefaultValue(20)
        ]
        virtual public int MarginRight
        {
            get
            {
                return m_marginRight;
            }
            set
            {
                if (m_marginRight != value)
                {
                    // Raising MarginRight from 20 to 30 gives deltaX 10: the plot area narrows by
                    // 10 from the right, the captions move by -10 with true as the third argument,
                    // and the marker display widens by 10.
                    int deltaX = value - m_marginRight;
                    m_marginRight = value;

                    if (m_marginRight != XAxis.Caption.Right)
                    {
                        XAxis.Caption.Right = m_marginRight;
                        YAxis.Caption.Right = m_marginRight;
                        Title.Right = m_marginRight;

                        m_plotArea.SizeD = new Size(m_plotArea.SizeD.Width - deltaX, m_plotArea.SizeD.Height);

                        m_titleCaption.MovedByDeltaX(this, -deltaX, true);
                        XAxis.Caption.MovedByDeltaX(this, -deltaX, true);
                        YAxis.Caption.MovedByDeltaX(this, -deltaX, true);

                        m_markerDisplay.Size = new Size(m_markerDisplay.Size.Width + deltaX, m_markerDisplay.Size.Height);
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Mouse Mode property
        /// <value>MouseMode accepts or returns a <see cref="MouseMode"/></value>
        /// </summary>
        [DefaultValue(MouseMode.EnableAll),
        Category("Graph Behavior"),
        Description("Mouse operation mode parameter indicates what kind of mouse move/drag operation associated with operating the Graph Control.")
        ]
        public MouseMode MouseMode
        {
            get
            {
                return m_mouseMode;
            }
            set
            {
                // Choosing EnableAll also returns the internal mode to EnableAll, ending any
                // internal marker-move or delta-marker mode; other choices leave the internal mode
                // as it was.
                m_mouseMode = value;
                if (m_mouseMode == MouseMode.EnableAll)
                {
                    m_mouseModeInternal = MouseModeInternal.EnableAll;
                }
            }
        }
        #endregion ReadOnly Properties

        #region Methods

        /// <summary>
        /// This method Plots all traces.
        /// </summary>
        public virtual void PlotAll()
        {
            // Raising DataPlotted repaints and lets traces draw. At most one autoscale runs,
            // chosen by the two AutomaticScaling flags; with both false the axis ranges are kept
            // as they are.
            DataPlotted = true;

            if (XAxis.AutomaticScaling == true && YAxis.AutomaticScaling == false)
            {
                AutoScaleX();
            }
            else if (YAxis.AutomaticScaling == true && XAxis.AutomaticScaling == false)
            {
                AutoScaleY();
            }
            else if (XAxis.AutomaticScaling == true && YAxis.AutomaticScaling == true)
            {
                AutoScaleXY();
            }
            // Counters and zoom factors are reset before the current range is saved as the initial
            // state, so undo and later arrow or wheel zooms all start from this view.
            ResetArrowKeyCnt();
            ResetWheelCnt();
            this.XAxis.ResetZoomFactor();
            this.YAxis.ResetZoomFactor();

            SaveInitXYAxisState();

            // Autoscaling has just pushed a frame; clearing both stacks afterward makes the
            // freshly scaled view the floor of the undo history, reached through the saved Init
            // values, and the undo item is disabled to match.
            XMinMaxStack.Clear();
            YMinMaxStack.Clear();
            m_undoZoomMenuItem.Enabled = false;
        }

        /// <summary>
        /// This method performs AutoScaling for both X and Y Axies.
        /// </summary>
        public void AutoScaleXY()
        {
            // Counters are cleared first so a later arrow or wheel zoom restarts from factor 1.
            // SetXYMinMaxInGraph refreshes the data extremes before AutoScale is switched on, so
            // the axes are fitted to current data.
            ResetArrowKeyCnt();
            ResetWheelCnt();
            SetXYMinMaxInGraph();
            // Setting AutoScale is bracketed by MinMaxChangedByZoom true and false, the same
            // bracket used around the other zoom and autoscale range changes in this class.
            this.XAxis.MinMaxChangedByZoom = true;
            this.YAxis.MinMaxChangedByZoom = true;
            this.XAxis.AutoScale = true;
            this.YAxis.AutoScale = true;
            this.XAxis.MinMaxChangedByZoom = false;
            this.YAxis.MinMaxChangedByZoom = false;

            // The fitted view is pushed so UndoZooming can step back to it.
            PushXYMinMaxValue(this);
        }

        /// <summary>
        /// This method performs AutoScaling for X Axis.
        /// </summary>
        public void AutoScaleX()
        {
            // X-only variant: the extremes scan still covers both axes, but only the X axis is
            // switched to autoscale; the pushed frame records both axes so the stacks keep equal
            // depth.
            ResetArrowKeyCnt();
            ResetWheelCnt();
            SetXYMinMaxInGraph();
            this.XAxis.MinMaxChangedByZoom = true;
            this.XAxis.AutoScale = true;
            this.XAxis.MinMaxChangedByZoom = false;

            PushXYMinMaxValue(this);
        }

        /// <summary>
        /// This method performs AutoScaling for Y Axis.
        /// </summary>
        public void AutoScaleY()
        {
            // Y-only variant of the same steps; the X axis keeps its range but is still recorded
            // in the pushed frame.
            ResetArrowKeyCnt();
            ResetWheelCnt();
            SetXYMinMaxInGraph();
            this.YAxis.MinMaxChangedByZoom = true;
            this.YAxis.AutoScale = true;
            this.YAxis.MinMaxChangedByZoom = false;

            PushXYMinMaxValue(this);
        }

        /// <summary>
        /// This method performs AutoScaling for X and Y Axies by specified trace
        /// </summary>
        public void AutoScaleXY(Trace trace)
        {
            // Fits both axes to one trace, widened on each side by AutoScaleMargin percent of the
            // graph-wide extremes in XMin to YMax rather than of the trace's own span. Example: a
            // margin of 5 with graph X extremes 0 and 200 gives dX 10, so a trace spanning 50 to
            // 80 gets an X range of 40 to 90.
            ResetArrowKeyCnt();
            ResetWheelCnt();

            this.XAxis.MinMaxChangedByZoom = true;
            this.YAxis.MinMaxChangedByZoom = true;

            // The extremes come from the last SetXYMinMaxInGraph scan; this method does not rescan
            // them.
            double dY = this.YAxis.AutoScaleMargin * (this.YMax - this.YMin) / 100;
            double dX = this.XAxis.AutoScaleMargin * (this.XMax - this.XMin) / 100;

            // Every data set type other than Float takes the double extremes, so Double and
            // Complex traces share this branch; in the float branch the values widen to double in
            // the arithmetic.
            if (trace.DataSetType != DataSetType.Float)
            {
                this.XAxis.MinValue = trace.XMinDouble - dX;
                this.XAxis.MaxValue = trace.XMaxDouble + dX;
                this.YAxis.MinValue = trace.YMinDouble - dY;
                this.YAxis.MaxValue = trace.YMaxDouble + dY;
            }
            else
            {
                this.XAxis.MinValue = trace.XMinFloat - dX;
                this.XAxis.MaxValue = trace.XMaxFloat + dX;
                this.YAxis.MinValue = trace.YMinFloat - dY;
                this.YAxis.MaxValue = trace.YMaxFloat + dY;
            }

            this.XAxis.MinMaxChangedByZoom = false;
            this.YAxis.MinMaxChangedByZoom = false;

            PushXYMinMaxValue(this);
        }

        /// <summary>
        /// This method performs AutoScaling for X Axis by specified trace
        /// </summary>
        public void AutoScaleX(Trace trace)
        {
            // Same fit as the two-axis trace overload, limited to X; the Y axis keeps its range,
            // though its current values are still pushed with the frame.
            ResetArrowKeyCnt();
            ResetWheelCnt();
            this.XAxis.MinMaxChangedByZoom = true;

            double dX = this.XAxis.AutoScaleMargin * (this.XMax - this.XMin) / 100;

            if (trace.DataSetType != DataSetType.Float)
            {
                this.XAxis.MinValue = trace.XMinDouble - dX;
                this.XAxis.MaxValue = trace.XMaxDouble + dX;
            }
            else
            {
                this.XAxis.MinValue = trace.XMinFloat - dX;
                this.XAxis.MaxValue = trace.XMaxFloat + dX;
            }

            this.XAxis.MinMaxChangedByZoom = false;

            PushXYMinMaxValue(this);
        }

        /// <summary>
        /// This method performs AutoScaling for Y Axis by specified Trace
        /// </summary>
        public void AutoScaleY(Trace trace)
        {
            // Same fit limited to Y; the X range stays and is recorded unchanged in the pushed
            // frame.
            ResetArrowKeyCnt();
            ResetWheelCnt();
            this.YAxis.MinMaxChangedByZoom = true;

            double dY = this.YAxis.AutoScaleMargin * (this.YMax - this.YMin) / 100;

            if (trace.DataSetType != DataSetType.Float)
            {
                this.YAxis.MinValue = trace.YMinDouble - dY;
                this.YAxis.MaxValue = trace.YMaxDouble + dY;
            }
            else
            {
                this.YAxis.MinValue = trace.YMinFloat - dY;
                this.YAxis.MaxValue = trace.YMaxFloat + dY;
            }

            this.YAxis.MinMaxChangedByZoom = false;

            PushXYMinMaxValue(this);
        }

        /// <summary>
        /// Creates an image that represents GraphDisplay.Image
        /// </summary>
        /// <returns>returns the image representing GraphDisplay image created.</returns>
        public Image CreateImage()
        {
            // Renders the whole control off screen at its current size in 32-bit ARGB, filling it
            // with BackColor first because a new bitmap starts fully transparent. It runs the same
            // two drawing passes as OnPaint but without AddDefaultTrace or the TextRenderingHint
            // assignment. The caller receives the image.
            Image image = new Bitmap(Size.Width, Size.Height, PixelFormat.Format32bppArgb);

            using (Graphics g = Graphics.FromImage(image))
            using (SolidBrush solidBrush = new SolidBrush(this.BackColor))
            {
                g.FillRectangle(solidBrush, ClientRectangle);
                DrawBackground(g);
                DrawTracesAndInfoAreas(g);
            }
            return image;
        }

        /// <summary>
        /// This method saves the graph to a file
        /// </summary>
        /// <param name="filename"></param>
        public void SaveImage(string filename)
        {
            // Each call renders a new image through CreateImage, so the file reflects the control
            // as it is at that moment.
            Image image = CreateImage();
            image.Save(filename);
        }

        /// <summary>
        /// This method saves the graph to a file with the specified filename and image format
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="format"> Image format for the save file</param>
        public void SaveImage(string filename, ImageFormat format)
        {
            // The save dialog handler calls this overload with a format chosen from the file
            // extension.
            Image image = CreateImage();
            image.Save(filename, format);
        }

        /// <summary>
        /// This method raises the paint event for Graph Control .By default it calls method to draw background and traces.
        /// </summary>
        /// <param name="e"><see cref="PaintEventArgs"/> class The PaintEventArgs passed to the OnPaint event handler.
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // TextRenderingHint is applied to the paint Graphics first so every caption and label
            // drawn afterward uses it. Background layers go first, then AddDefaultTrace, which
            // acts only in the designer with no traces, then traces on top; DrawBackground leaves
            // the clip at the scaling bound.
            base.OnPaint(e);
            e.Graphics.TextRenderingHint = TextRenderingHint;

            DrawBackground(e.Graphics);
            AddDefaultTrace();
            this.DrawTracesAndInfoAreas(e.Graphics);
        }

        /// <summary>
        /// This method is called when the size of the Graph Control is changed.By default this method handles the 
        /// resizing of the Graph Control when the size is changed.
        /// </summary>
        /// <param name="e"><see cref="EventArgs"/> class The EventArgs passed to the OnPaint event handler.
        /// </param>
        protected override void OnResize(EventArgs e)
        {
            // Deltas are measured against m_sizeCtl, the size seen at the previous resize: growing
            // from 600x400 to 650x400 gives lengthX 50 and lengthY 0. They are kept in
            // m_deltaXOnResize and m_deltaYOnResize for readers outside this handler, and
            // BaseSizeChanged is raised for the duration.
            base.OnResize(e);

            BaseSizeChanged = true;
            int lengthX = Size.Width - m_sizeCtl.Width;
            m_deltaXOnResize = lengthX;
            int lengthY = Size.Height - m_sizeCtl.Height;
            m_deltaYOnResize = lengthY;

            // Skipped while any of these parts is still null, as during construction; the deltas
            // and the saved size are still updated below.
            if (m_plotArea != null && m_titleCaption != null && XAxis != null && YAxis != null)
            {
                // Each dimension is applied only when the plot area's recorded parent size
                // differs, and that record is then updated, so one resize is never applied twice.
                // A width change grows the plot area and the marker display by lengthX and moves
                // the captions by it.
                if (m_plotArea.ParentWidth != Size.Width) // left-right dragging
                {
                    m_plotArea.SizeD = new Size(m_plotArea.SizeD.Width + lengthX, m_plotArea.SizeD.Height);
                    m_plotArea.ParentWidth = Size.Width;

                    m_titleCaption.MovedByDeltaX(this, lengthX, true);
                    XAxis.Caption.MovedByDeltaX(this, lengthX, true);
                    YAxis.Caption.MovedByDeltaX(this, lengthX, true);
                    m_markerDisplay.Size = new Size(m_markerDisplay.Size.Width + lengthX, m_markerDisplay.Size.Height);
                }
                // A height change grows the plot area and the trace legend by lengthY and moves
                // the captions by it; a negative delta shrinks them.
                if (m_plotArea.ParentHeight != Size.Height) // up-down dragging
                {
                    m_plotArea.SizeD = new Size(m_plotArea.SizeD.Width, m_plotArea.SizeD.Height + lengthY);
                    m_plotArea.ParentHeight = Size.Height;

                    m_titleCaption.MovedByDeltaY(this, lengthY, true);
                    XAxis.Caption.MovedByDeltaY(this, lengthY, true);
                    YAxis.Caption.MovedByDeltaY(this, lengthY, true);
                    m_traceLegend.Size = new Size(m_traceLegend.Size.Width, m_traceLegend.Size.Height + lengthY);
                }
            }
            // Saving the new size last makes the next resize's delta relative to this one.
            m_sizeCtl.Width = Size.Width;
            m_sizeCtl.Height = Size.Height;
            BaseSizeChanged = false;
        }

        /// <summary>
        /// This method is called when an active mouse is active in Graph Control.
        /// This method saves the position of mouses when down and perform respective actions based on the mode in which mouse is operated.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // initialize these values
            m_clientWidthOnMouseDown = Size.Width;
            // The size at press is the base that ResizeAtEdgeOnDragging adds drag distances to.
            m_clientHeightOnMouseDown = Size.Height;

            // The context menu is attached only for a right click with ContextMenuEnabled; any
            // other press detaches it, so it cannot appear for other buttons.
            if (e.Button == MouseButtons.Right && ContextMenuEnabled)
            {
                this.ContextMenu = m_contextMenu;

                // Item states are recomputed only when the right click lands inside the plot area;
                // outside it the items keep whatever states the last in-plot click left.
                if (IsInPlotArea(e.X, e.Y))
                {
                    if (MarkerCount == 0)
                    {
                        m_viewMarkerMenuItem.Enabled = false;
                    }
                    else
                    {
                        m_viewMarkerMenuItem.Enabled = true;
                    }
                    // Undo is offered as soon as either stack holds a frame.
                    if (XMinMaxStack.Count == 0 && YMinMaxStack.Count == 0)
                    {
                        m_undoZoomMenuItem.Enabled = false;
                    }
                    else
                    {
                        m_undoZoomMenuItem.Enabled = true;
                    }
                    // The autoscale parent first follows DataPlotted, but the next test overrides
                    // it: with both axes already autoscaling it is disabled even after plotting.
                    if (DataPlotted == false)
                    {
                        m_autoscaleMenuItem.Enabled = false;
                    }
                    else
                    {
                        m_autoscaleMenuItem.Enabled = true;
                    }
                    // With both axes autoscaling, the parent and the both-axes item are disabled;
                    // otherwise, once data is plotted, both are enabled.
                    if (this.XAxis.AutoScale && this.YAxis.AutoScale)
                    {
                        m_autoscaleMenuItem.Enabled = false;
                        m_autoscaleMenuItemXY.Enabled = false;
                    }
                    else if (DataPlotted)
                    {
                        m_autoscaleMenuItemXY.Enabled = true;
                        m_autoscaleMenuItem.Enabled = true;
                    }
                    // Each single-axis item is disabled while its own axis autoscales, independent
                    // of DataPlotted.
                    if (this.XAxis.AutoScale)
                    {
                        m_autoscaleMenuItemX.Enabled = false;
                    }
                    else
                    {
                        m_autoscaleMenuItemX.Enabled = true;
                    }
                    if (this.YAxis.AutoScale)
                    {
                        m_autoscaleMenuItemY.Enabled = false;
                    }
                    else
                    {
                        m_autoscaleMenuItemY.Enabled = true;
                    }
                }
            }
            else
            {
                this.ContextMenu = null;
            }
            // The press pixel is recorded for every button and mode; the drag box, delta line,
            // edge resize and pixel-based checks all measure from it.
            m_mouseDownXPix = e.X;
            m_mouseDownYPix = e.Y;

            // In the internal delta-marker mode the press starts a dashed line from this point;
            // DrawLine paints it while DraggingMode stays DrawLine.
            if (MouseModeInternal == MouseModeInternal.SetDeltaMarker)
            {
                DraggingMode = DraggingMode.DrawLine;
            }

            // Marker trackable enable after invoking OnMouseDownEnableMarkerTracking
            if (MouseMode == MouseMode.Disabled && this.MouseModeInternal != MouseModeInternal.SetDeltaMarker)
            {
                // In Disabled mode a press still lets the trackable marker follow the pointer,
                // unless the internal delta-marker mode is active.
                MouseMovingMkrEnabled = true;
            }
            // Data coordinates are taken only in modes that later zoom or pan; log axes use the
            // log conversion so both press and release end up in the same data units on either
            // style.
            if (MouseMode == MouseMode.ZoomIn || MouseMode == MouseMode.EnableAll || MouseMode == MouseMode.Pan)
            {
                if (XAxis.CoordStyle == CoordStyle.Linear)
                {
                    m_mouseDownX = m_scaler.XPixToData(e.X);
                }
                else
                {
                    m_mouseDownX = m_scaler.XPixToLogData(e.X);
                }

                if (YAxis.CoordStyle == CoordStyle.Linear)
                {
                    m_mouseDownY = m_scaler.YPixToData(e.Y);
                }
                else
                {
                    m_mouseDownY = m_scaler.YPixToLogData(e.Y);
                }
            }

            if (MouseMode == MouseMode.ZoomIn)
            {
                // Dedicated zoom mode paints the box from the first move on.
                m_isRectangleDrawnOnMouseMove = true;
            }

            if (MouseMode == MouseMode.EnableAll)
            {
                // In EnableAll the gesture depends on what is under the pointer: on a covered
                // marker, a left press grabs it; elsewhere a plain left press starts a zoom box
                // inside the plot or an edge resize outside it, and Ctrl with left starts panning.
                if (MouseCoveredMarker == null)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        if (m_ctlKeyPressed == false)
                        {
                            MouseMovingMkrEnabled = false;
                            // DrawBox is set before the plot-area test, so a press outside the
                            // plot that is not on an edge band keeps DrawBox; ZoomInByMouse later
                            // ignores such a box unless one corner lies inside.
                            DraggingMode = DraggingMode.DrawBox;

                            if (IsInPlotArea(e.X, e.Y) == true)
                            {
                                Cursor = Cursors.Cross;
                            }
                            else
                            {
                                // Outside the plot the press may sit on the control's 3-pixel edge
                                // band, and the cursor and sizing mode are chosen from the edge
                                // tests.
                                SizingCursorShapeAtEdge(e.X, e.Y);
                                MouseMovingMkrEnabled = false;
                                SizingModeSetAtEdge(e.X, e.Y);
                            }
                        }
                        else // ctlKey is pressed!
                        {
                            // Ctrl with left press pans; OnMouseUp applies the data displacement
                            // between press and release.
                            DraggingMode = DraggingMode.Panning;
                        }
                    }
                }
                else // MouseCoveredMarker is not null
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // Grabbing a marker shows the hand cursor, which OnMouseMove uses as the
                        // signal to drag the trackable marker.
                        Cursor = Cursors.Hand;
                        MouseMovingMkrEnabled = true;
                        DraggingMode = DraggingMode.MoveMarker;
                    }
                }
            }
            // Runs for every press after the gesture is chosen; it returns early unless MouseMode
            // is EnableAll or Disabled.
            OnMouseDownEnableMarkerTracking(e);
        }

        /// <summary>
        /// This method enables marker tracking when mouse down.
        /// </summary>
        /// <param name="e"><see cref="MouseEventArgs"/> class The MouseEventArgs passed to the OnPaint event handler.
        /// </param>
        internal virtual void OnMouseDownEnableMarkerTracking(MouseEventArgs e)
        {
            // Picks the visible marker closest to the press across all traces and enables tracking
            // on it. distance starts at 10, so only markers within 10 pixels can be picked by
            // distance; when none qualifies, both indices stay 0 and the first trace's first
            // marker is enabled, provided that trace has markers.
            if (this.MouseMode != MouseMode.EnableAll && this.MouseMode != MouseMode.Disabled)
            {
                return;
            }

            int p = 0;
            int j = 0;
            int selectedTraceIndex = 0;
            int selectedMarkerIndex = 0;
            int markerXPix;
            int markerYPix;

            double minDistance;

            double distance = 10;

            // Find the marker-closet trace
            for (int i = 0; i < this.TracesInternal.Count; ++i)
            {
                // The collection is read through IList by position so the chosen trace index can
                // be used again after the loop.
                Trace currTrace = (Trace)((IList)this.TracesInternal)[i];

                for (j = 0; j < currTrace.Markers.Count; ++j)
                {
                    // A marker is considered only once its trace has screen points and data has
                    // been plotted, because its pixel comes from ScaledPointArray at the marker's
                    // point index.
                    if (currTrace.ScaledPointArray != null && currTrace.Markers[j].Visible == true && DataPlotted == true)
                    {
                        p = currTrace.Markers[j].PointIndex;
                        markerXPix = currTrace.ScaledPointArray[p].X;
                        markerYPix = currTrace.ScaledPointArray[p].Y;
                        // Equal distances let the later marker win, a strictly farther one does
                        // not: with markers at 4 and 7 pixels, distance becomes 4 and 7 differs
                        // from it, so the 4-pixel marker stays; a later marker also at 4 pixels
                        // would replace it.
                        minDistance = ComputeDistanceFromCursorLocationToMarker(e.X, e.Y, markerXPix, markerYPix);
                        distance = Math.Min(distance, minDistance);

                        if (distance == minDistance)
                        {
                            selectedTraceIndex = i;
                            selectedMarkerIndex = j;
                        }
                    }
                }
            }
            if (this.TracesInternal.Count != 0)
            {
                Trace currSelectedTrace = (Trace)((IList)this.TracesInternal)[selectedTraceIndex];
                if (currSelectedTrace != null && currSelectedTrace.Markers.Count > 0)
                {
                    currSelectedTrace.Markers[selectedMarkerIndex].TrackingEnabled = true;
                    // Enabling tracking also switches the internal mode to MoveMarker, leaving the
                    // public MouseMode unchanged.
                    MouseModeInternal = MouseModeInternal.MoveMarker;
                }
            }
        }

        /// <summary>
        /// This method raises the MouseMove event for Graph Control . This method also checks the cursors in different modes.
        /// </summary>
        /// <param name="e"><see cref="MouseEventArgs"/> class The MouseEventArgs passed to the OnPaint event handler.
        /// </param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // The current pointer is stored first; the zoom box, delta line and pan cursors all
            // read it during the next paint or in the checks below.
            m_mouseMoveXPix = e.X;
            m_mouseMoveYPix = e.Y;
            // A hand cursor, set on grabbing or while hovering a marker, routes moves to
            // MoveMarkerByMouseMove, which moves the marker only while MouseMovingMkrEnabled is
            // also raised.
            if (Cursor == Cursors.Hand)
            {
                MoveMarkerByMouseMove(e);
            }
            // Covers the dedicated zoom mode as well as a zoom box started in EnableAll.
            if (MouseMode == MouseMode.ZoomIn || DraggingMode == DraggingMode.DrawBox)
            {
                if (IsInPlotArea(e.X, e.Y) == true)
                {
                    Cursor = Cursors.Cross;
                }
                else
                {
                    Cursor = Cursors.Default;
                }

                // The far corner is the farthest the cursor has gone, and at least the press
                // point, so a shrinking box still repaints its old edges. If it falls outside
                // the plot, it is pulled in to the X max and Y min pixels.
                m_mouseMoveXPixMax = Math.Max(m_mouseMoveXPixMax, Math.Max(m_mouseMoveXPix, m_mouseDownXPix));
                m_mouseMoveYPixMax = Math.Max(m_mouseMoveYPixMax, Math.Max(m_mouseMoveYPix, m_mouseDownYPix));

                // The clamp uses the axis limits through the scaler, matching each axis's linear
                // or log style.
                if (IsInPlotArea(m_mouseMoveXPixMax, m_mouseMoveYPixMax) == false)
                {
                    if (this.XAxis.CoordStyle == CoordStyle.Linear)
                    {
                        m_mouseMoveXPixMax = this.Scaler.XDataToPix(XAxis.MaxValue);
                    }
                    else
                    {
                        m_mouseMoveXPixMax = this.Scaler.XLogDataToPix(XAxis.MaxValue);
                    }

                    if (this.YAxis.CoordStyle == CoordStyle.Linear)
                    {
                        m_mouseMoveYPixMax = this.Scaler.YDataToPix(YAxis.MinValue);
                    }
                    else
                    {
                        m_mouseMoveYPixMax = this.Scaler.YLogDataToPix(YAxis.MinValue);
                    }
                }
                // Invalidates from one pixel before the press to the far corner plus slack: press
                // (100,50) and far corner (180,120) give origin (99,49) and size 84 by 74, keeping
                // the pen's edges inside the repainted region.
                Point p = new Point(m_mouseDownXPix - 1, m_mouseDownYPix - 1);
                Size s = new Size(m_mouseMoveXPixMax - m_mouseDownXPix + 4, m_mouseMoveYPixMax - m_mouseDownYPix + 4);
                Rectangle r = new Rectangle(p, s);

                Invalidate(r);
            }
            // Any move ends the internal delta-marker mode; DraggingMode keeps DrawLine, so the
            // line is still drawn on later paints.
            if (MouseModeInternal == MouseModeInternal.SetDeltaMarker)
            {
                MouseModeInternal = MouseModeInternal.EnableAll;
            }

            // The pan cursor follows the sign of the drag from the press in screen pixels, where Y
            // grows downward, so a drag down and right shows PanSE; with both offsets zero no
            // branch matches and the cursor stays as it was.
            if (MouseMode == MouseMode.Pan)
            {
                if (IsInPlotArea(e.X, e.Y) == true)
                {
                    int mouseOffsetPixXDefault;
                    int mouseOffsetPixYDefault;
                    mouseOffsetPixXDefault = m_mouseMoveXPix - m_mouseDownXPix;
                    mouseOffsetPixYDefault = m_mouseMoveYPix - m_mouseDownYPix;
                    if (mouseOffsetPixXDefault > 0 && mouseOffsetPixYDefault == 0)
                    {
                        Cursor = Cursors.PanEast;
                    }
                    if (mouseOffsetPixXDefault > 0 && mouseOffsetPixYDefault > 0)
                    {
                        Cursor = Cursors.PanSE;
                    }
                    if (mouseOffsetPixXDefault == 0 && mouseOffsetPixYDefault > 0)
                    {
                        Cursor = Cursors.PanSouth;
                    }
                    if (mouseOffsetPixXDefault < 0 && mouseOffsetPixYDefault > 0)
                    {
                        Cursor = Cursors.PanSW;
                    }
                    if (mouseOffsetPixXDefault < 0 && mouseOffsetPixYDefault == 0)
                    {
                        Cursor = Cursors.PanWest;
                    }
                    if (mouseOffsetPixXDefault < 0 && mouseOffsetPixYDefault < 0)
                    {
                        Cursor = Cursors.PanNW;
                    }
                    if (mouseOffsetPixXDefault == 0 && mouseOffsetPixYDefault < 0)
                    {
                        Cursor = Cursors.PanNorth;
                    }
                    if (mouseOffsetPixXDefault > 0 && mouseOffsetPixYDefault < 0)
                    {
                        Cursor = Cursors.PanNE;
                    }
                }
                else
                {
                    Cursor = Cursors.Default;
                }
            }

            if (MouseMode == MouseMode.EnableAll || MouseMode == MouseMode.Disabled)
            {
                // Hover detection runs in both of these modes so MouseCoveredMarker stays current;
                // GetMkrOnMouse also sets the cursor itself as it scans.
                MouseCoveredMarker = GetMkrOnMouse(e.X, e.Y);
            }
            if (MouseMode == MouseMode.EnableAll && DraggingMode == DraggingMode.DrawBox)
            {
                if (IsInPlotArea(e.X, e.Y) == true)
                {
                    Cursor = Cursors.Cross;
                }
                else
                {
                    Cursor = Cursors.Default;
                }

                // In this path the far corner is only raised to the press point, not to the
                // pointer, and the whole scaling bound is repainted instead of a tight box.
                m_mouseMoveXPixMax = Math.Max(m_mouseMoveXPixMax, m_mouseDownXPix);
                m_mouseMoveYPixMax = Math.Max(m_mouseMoveYPixMax, m_mouseDownYPix);

                if (IsInPlotArea(m_mouseMoveXPixMax, m_mouseMoveYPixMax) == false)
                {
                    if (this.XAxis.CoordStyle == CoordStyle.Linear)
                    {
                        m_mouseMoveXPixMax = this.Scaler.XDataToPix(XAxis.MaxValue);
                    }
                    else
                    {
                        m_mouseMoveXPixMax = this.Scaler.XLogDataToPix(XAxis.MaxValue);
                    }

                    if (this.YAxis.CoordStyle == CoordStyle.Linear)
                    {
                        m_mouseMoveYPixMax = this.Scaler.YDataToPix(YAxis.MinValue);
                    }
                    else
                    {
                        m_mouseMoveYPixMax = this.Scaler.YLogDataToPix(YAxis.MinValue);
                    }
                }

                Invalidate(this.PlotArea.ScalingBound);
            }

            // Same cursor mapping as MouseMode.Pan, for a Ctrl with left drag in EnableAll.
            if (MouseMode == MouseMode.EnableAll && DraggingMode == DraggingMode.Panning)
            {
                if (IsInPlotArea(e.X, e.Y) == true)
                {
                    int mouseOffsetPixX;
                    int mouseOffsetPixY;
                    mouseOffsetPixX = m_mouseMoveXPix - m_mouseDownXPix;
                    mouseOffsetPixY = m_mouseMoveYPix - m_mouseDownYPix;
                    if (mouseOffsetPixX > 0 && mouseOffsetPixY == 0)
                    {
                        Cursor = Cursors.PanEast;
                    }
                    if (mouseOffsetPixX > 0 && mouseOffsetPixY > 0)
                    {
                        Cursor = Cursors.PanSE;
                    }
                    if (mouseOffsetPixX == 0 && mouseOffsetPixY > 0)
                    {
                        Cursor = Cursors.PanSouth;
                    }
                    if (mouseOffsetPixX < 0 && mouseOffsetPixY > 0)
                    {
                        Cursor = Cursors.PanSW;
                    }
                    if (mouseOffsetPixX < 0 && mouseOffsetPixY == 0)
                    {
                        Cursor = Cursors.PanWest;
                    }
                    if (mouseOffsetPixX < 0 && mouseOffsetPixY < 0)
                    {
                        Cursor = Cursors.PanNW;
                    }
                    if (mouseOffsetPixX == 0 && mouseOffsetPixY < 0)
                    {
                        Cursor = Cursors.PanNorth;
                    }
                    if (mouseOffsetPixX > 0 && mouseOffsetPixY < 0)
                    {
                        Cursor = Cursors.PanNE;
                    }
                }
                else
                {
                    Cursor = Cursors.Default;
                }
            }

            // Last word on the cursor: anywhere outside the plot area it reverts to the default
            // arrow, overriding every choice above.
            if (IsInPlotArea(e.X, e.Y) == false)
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// This method is called when an active mouse release.It performs the required actions on mouse release based on the mouse mode selected.
        /// </summary>
        /// <param name="e"><see cref="MouseEventArgs"/> class The MouseEventArgs passed to the OnPaint event handler.
        /// </param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A pending Escape swallows this release: no zoom, pan or mode reset happens, the
            // cursor is left as it is, and the flag is cleared.
            if (EscToQuit())
            {
                return;
            }
            double mouseMovedX = 0;
            double mouseMovedY = 0;

            m_mouseUpXPix = e.X;
            m_mouseUpYPix = e.Y;

            // In Disabled mode the release only stops the marker from following; no coordinates
            // are converted.
            if (MouseMode == MouseMode.Disabled)
            {
                MouseMovingMkrEnabled = false;
            }
            else
            {
                // Release coordinates use the same linear or log conversion as the press, so both
                // ends are in the same data units.
                if (XAxis.CoordStyle == CoordStyle.Linear)
                {
                    m_mouseUpX = m_scaler.XPixToData(e.X);
                }
                else // LogLog, LinearLog
                {
                    // use alog in log()
                    m_mouseUpX = m_scaler.XPixToLogData(e.X);
                }
               if (YAxis.CoordStyle == CoordStyle.Linear)
                {
                    m_mouseUpY = m_scaler.YPixToData(e.Y);
                }
                else // LogLog, LogLinear
                {
                    // use alog in log()
                    m_mouseUpY = m_scaler.YPixToLogData(e.Y);
                }

                // Panning subtracts the data displacement on both axes so the data follows the
                // cursor; the Y displacement is stored negated and then added, which is the same
                // subtraction. Example: a drag from X 10 to 12 on a 0 to 100 axis gives 2, and the
                // axis becomes -2 to 98.
                mouseMovedX = m_mouseUpX - m_mouseDownX;
                mouseMovedY = -(m_mouseUpY - m_mouseDownY);

                if (MouseMode == MouseMode.ZoomIn)
                {
                    // A box under 5 pixels in either direction counts as a click: the box flag is
                    // dropped and the plot area repainted without zooming.
                    if (IsDragBoxBigEnough(e))
                    {
                        ZoomInByMouse();
                    }
                    else
                    {
                        m_isRectangleDrawnOnMouseMove = false;
                        Invalidate(this.PlotArea.Bound);
                    }
                }
                else if (MouseMode == MouseMode.Pan)
                {
                    XAxis.MaxValue -= mouseMovedX;
                    XAxis.MinValue -= mouseMovedX;
                    YAxis.MaxValue += mouseMovedY;
                    YAxis.MinValue += mouseMovedY;
                }
            }
            if (MouseMode == MouseMode.EnableAll)
            {
                if (DraggingMode == DraggingMode.DrawBox)
                {
                    if (IsDragBoxBigEnough(e))
                    {
                        ZoomInByMouse();
                    }
                    else
                    {
                        m_isRectangleDrawnOnMouseMove = false;
                        Invalidate(this.PlotArea.Bound);
                    }
                    // MoveMarker is the resting DraggingMode; returning to it ends the box gesture
                    // whether or not a zoom happened.
                    DraggingMode = DraggingMode.MoveMarker;
                }
                else if (DraggingMode == DraggingMode.MoveMarker)
                {
                    // Releasing a grabbed marker stops it from following the pointer; the marker
                    // keeps its last point.
                    MouseMovingMkrEnabled = false;
                }
                else if (DraggingMode == DraggingMode.Panning)
                {
                    // Ctrl-drag panning applies the displacement once on release; during the drag
                    // only the cursor changes.
                    XAxis.MaxValue -= mouseMovedX;
                    XAxis.MinValue -= mouseMovedX;
                    YAxis.MaxValue += mouseMovedY;
                    YAxis.MinValue += mouseMovedY;
                }
                else if (IsSizing)
                {
                    // An edge-resize drag also falls back to the resting mode.
                    DraggingMode = DraggingMode.MoveMarker;
                }
            }
            // Every release that Escape did not swallow resets the cursor; the next move picks the
            // right one again.
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// This method is called whenever a key is pressed.It performs the required actions based on the keys that are pressed.
        /// </summary>
        /// <param name="e"><see cref="KeyEventArgs"/> class The KeyEventArgs passed to the OnPaint event handler.
        /// </param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // With keyboard input disabled nothing below runs, so key flags, counters and the
            // trackable marker stay unchanged.
            if (KeyboardEnabled == false)
            {
                return;
            }

            if (e.Control)
            {
                // Ctrl, Alt and each gesture letter park the trackable marker in
                // m_savedTrackableMarker and clear it, so wheel and arrow input pan or zoom
                // instead of moving it; OnKeyUp restores it.
                m_ctlKeyPressed = true;
                if (TrackableMarker != null)
                {
                    m_savedTrackableMarker = TrackableMarker;
                    TrackableMarker = null;
                }
            }
            if (e.KeyCode == (Keys.Escape))
            {
                // Escape cancels a zoom box in progress and returns to the resting mode; the flag
                // also makes the next mouse release or box zoom stop early.
                m_escKeyPressed = true;
                m_isRectangleDrawnOnMouseMove = false;
                DraggingMode = DraggingMode.MoveMarker;
                Invalidate(this.PlotArea.Bound);
            }
            if (e.Control && MouseMode == MouseMode.EnableAll)
            {
                // Ctrl during a zoom-box drag turns it into panning, still measured from the
                // original press.
                m_ctlKeyPressed = true;
                KeyMode = KeyMode.Panning;
                if (DraggingMode == DraggingMode.DrawBox)
                {
                    DraggingMode = DraggingMode.Panning;
                }
            }
            if (e.KeyCode == (Keys.H))
            {
                m_hKeyPressed = true;
                if (TrackableMarker != null)
                {
                    m_savedTrackableMarker = TrackableMarker;
                    TrackableMarker = null;
                }
            }
            if (e.KeyCode == (Keys.V))
            {
                m_vKeyPressed = true;
                if (TrackableMarker != null)
                {
                    m_savedTrackableMarker = TrackableMarker;
                    TrackableMarker = null;
                }
            }
            if (e.KeyCode == (Keys.E))
            {
                m_eKeyPressed = true;
                if (TrackableMarker != null)
                {
                    m_savedTrackableMarker = TrackableMarker;
                    TrackableMarker = null;
                }
            }
            if (e.KeyCode == (Keys.W))
            {
                m_wKeyPressed = true;
                if (TrackableMarker != null)
                {
                    m_savedTrackableMarker = TrackableMarker;
                    TrackableMarker = null;
                }
            }
            if (e.KeyCode == (Keys.Z))
            {
                m_zKeyPressed = true;
                if (TrackableMarker != null)
                {
                    m_savedTrackableMarker = TrackableMarker;
                    TrackableMarker = null;
                }
            }
            if (e.KeyCode == (Keys.X))
            {
                m_xKeyPressed = true;
                if (TrackableMarker != null)
                {
                    m_savedTrackableMarker = TrackableMarker;
                    TrackableMarker = null;
                }
            }
            if (e.KeyCode == (Keys.Y))
            {
                m_yKeyPressed = true;
                if (TrackableMarker != null)
                {
                    m_savedTrackableMarker = TrackableMarker;
                    TrackableMarker = null;
                }
            }
            if (e.Alt)
            {
                m_altKeyPressed = true;
                if (TrackableMarker != null)
                {
                    m_savedTrackableMarker = TrackableMarker;
                    TrackableMarker = null;
                }
            }
            // Plain keys go to marker movement and stop there; letter keys land here too, but only
            // arrows move the marker and a letter has just parked it anyway.
            if (!e.Control && !e.Alt)
            {
                MoveMarkerByArrowKey(e);
                return;
            }
            // Ctrl arrows pan and Alt arrows zoom; with both held, both run for the same key.
            if (e.Control)
            {
                PanningByArrowKey(e);
            }
            if (e.Alt)
            {
                ZoomingByArrowKey(e);
            }
        }

        /// <summary>
        /// This method is called whenever wheel rolled.It performs the required actions in zooming and panning based on the mode selected.
        /// </summary>
        /// <param name="e"><see cref="MouseEventArgs"/> class The MouseEventArgs passed to the OnPaint event handler.
        /// </param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Disabled mode ignores the wheel entirely, including marker moves.
            if (MouseMode == MouseMode.Disabled)
            {
                return;
            }

            // Panning and zooming both run if keys from both groups are held. The marker move runs
            // last in every case, but does nothing while a modifier has parked the trackable
            // marker.
            if (m_vKeyPressed || m_hKeyPressed || m_eKeyPressed || m_wKeyPressed || m_ctlKeyPressed)
            {
                PanningByWheel(e);
            }
            if (m_xKeyPressed || m_yKeyPressed || m_zKeyPressed || m_altKeyPressed)
            {
                ZoomingByWheel(e);
            }
            MoveMarkerByWheel(e);
        }

        /// <summary>
        /// This method is called whenever a pressed key is Up.This method performs the required actions.
        /// </summary>
        /// <param name="e"><see cref="KeyEventArgs"/> class The KeyEventArgs passed to the OnPaint event handler.
        /// </param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (KeyboardEnabled == false)
            {
                return;
            }

            // Once the event no longer reports Ctrl, any Ctrl pan ends: the mode returns to
            // MoveMarker and the four straight pan cursors are reset, while diagonal ones stay
            // until the next move.
            if (e.Control == false && MouseMode == MouseMode.EnableAll)
            {
                m_ctlKeyPressed = false;
                DraggingMode = DraggingMode.MoveMarker;
                if (Cursor == Cursors.PanEast || Cursor == Cursors.PanWest || Cursor == Cursors.PanNorth || Cursor == Cursors.PanSouth)
                {
                    Cursor = Cursors.Default;
                }
            }
            // Each letter flag is cleared on any key release, not only its own, so holding two
            // letters and releasing one clears both; each cleared flag also brings back the parked
            // marker.
            if (m_hKeyPressed == true)
            {
                m_hKeyPressed = false;
                if (m_savedTrackableMarker != null)
                {
                    TrackableMarker = m_savedTrackableMarker;
                }
            }
            if (m_vKeyPressed == true)
            {
                m_vKeyPressed = false;
                if (m_savedTrackableMarker != null)
                {
                    TrackableMarker = m_savedTrackableMarker;
                }
            }
            if (m_eKeyPressed == true)
            {
                m_eKeyPressed = false;
                if (m_savedTrackableMarker != null)
                {
                    TrackableMarker = m_savedTrackableMarker;
                }
            }
            if (m_wKeyPressed == true)
            {
                m_wKeyPressed = false;
                if (m_savedTrackableMarker != null)
                {
                    TrackableMarker = m_savedTrackableMarker;
                }
            }
            if (m_zKeyPressed == true)
            {
                m_zKeyPressed = false;
                if (m_savedTrackableMarker != null)
                {
                    TrackableMarker = m_savedTrackableMarker;
                }
            }
            if (m_xKeyPressed == true)
            {
                m_xKeyPressed = false;
                if (m_savedTrackableMarker != null)
                {
                    TrackableMarker = m_savedTrackableMarker;
                }
            }
            if (m_yKeyPressed == true)
            {
                m_yKeyPressed = false;
                if (m_savedTrackableMarker != null)
                {
                    TrackableMarker = m_savedTrackableMarker;
                }
            }
            // Clearing the truncation flag here lets the next zoom check start fresh after Escape.
            if (m_escKeyPressed)
            {
                m_escKeyPressed = false;
                this.Scaler.ValueTruncated = false;
            }
            // Alt and Ctrl are read from the event's modifier state, so releasing another key
            // while they are still held keeps them set.
            if (e.Alt == false)
            {
                m_altKeyPressed = false;
                if (m_savedTrackableMarker != null)
                {
                    TrackableMarker = m_savedTrackableMarker;
                }
            }
            if (e.Control == false)
            {
                m_ctlKeyPressed = false;
                if (m_savedTrackableMarker != null)
                {
                    TrackableMarker = m_savedTrackableMarker;
                }
            }
        }

        /// <summary>
        /// This method no longer have default behaviour to select among non-input key like 
        /// arrow key or Enter/Esc key. It allows these keys pass through daughter control in this control's GraphicsHandleSubClassProc.
        /// This function will be obsolete one day.
        /// </summary>
        /// <param name="keyData"><see cref="Keys"/> class </param>
        protected override bool IsInputKey(Keys keyData)
        {
            // Arrow keys are claimed as input so WinForms delivers them to OnKeyDown for marker
            // moves, panning and zooming instead of using them to move focus between controls;
            // every other key keeps the base decision.
            bool isInputKey = true;
            switch (keyData)
            {
                case Keys.Down:
                case Keys.Up:
                case Keys.Left:
                case Keys.Right:
                    break;

                default:
                    isInputKey = base.IsInputKey(keyData);
                    break;
            }

            return isInputKey;
        }

        /// <summary>
        /// Collection of the markers for the default trace.
        /// Internal Use only for code serialization.
        /// </summary>
        [Description("Collection of the Markers for the default trace.InternalUse only for code serialization.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [TypeConverter(typeof(CollectionConverter))]
        [Browsable(false)]
        public MarkerCollection DefaultMarkers
        {
            get
            {
                return m_defaultMarkers;
            }
        }

        internal TraceCollection TracesInternal
        {
            get
            {
                return m_traceCollection;
            }
            set
            {
                m_traceCollection = value;
            }
        }

        #endregion Methods

        #region Methods

        /// <summary>
        ///  This method can be overrided to call a method to draw traces.
        /// </summary>
        /// <param name="g">The graphics object in which the surface is drawn.</param>
        internal virtual void DrawTracesAndInfoAreas(Graphics g)
        {
            // Every trace receives InitDrawInfo with its position in the collection on each pass,
            // whether or not data has been plotted.
            TraceCollection traces = TracesInternal;
            for (int i = 0; i < traces.Count; i++)
            {
                Trace trace = (Trace)((IList)traces)[i];
                trace.InitDrawInfo(g, this, i);
            }
            // A visible marker display above the plot can change MarginTop, whose setter repaints
            // only on change; the next pass finds the margin already right, so this settles after
            // one extra paint.
            if (MarkerDisplay.Visible && MarkerDisplay.IsAbovePlotArea(this))
            {
                ChangeMarginTopByMarkerDisplay();
            }
            if (DataPlotted == true)
            {
                // Traces are clipped to the scaling bound so they cannot spill over margins and
                // labels, and the smoothing mode is applied here, after the background has already
                // been drawn.
                g.SetClip(this.PlotArea.ScalingBound);
                g.SmoothingMode = this.SmoothingMode;
                DrawTraces(g);
            }
        }

        /// <summary>
        /// This method can be overrided to call a method to draw traces.
        /// </summary>
        /// <param name="g">The graphics object in which the surface is drawn.</param>
        internal virtual void DrawTraces(Graphics g)
        {
            // A trace draws when it has plotted data or is marked ready; other traces are skipped
            // but stay in the collection.
            foreach (Trace trace in this.TracesInternal)
            {
                if (trace.DataPlotted == true || trace.ReadyToPlot == true)
                {
                    trace.DrawTrace(g, this);
                }
            }
        }

        /// <summary>
        /// This method returns the DataPointIndex value for a given cursor position (pixel) value.
        /// This method can also be overrided to return different ditance for other types of trace.
        /// </summary>
        /// <param name="j"></param>
        /// <returns></returns>
        internal virtual int ToDataPointIndex(int j)
        {
            // The base graph maps a pixel index straight to a data index; derived graphs can
            // override this mapping.
            int jData = j;
            return jData;
        }

        /// <summary>
        /// This method returns the distance of cursor position to a marker.
        /// This method can also be overrided to return different distance for other types of trace.
        /// </summary>
        /// <param name="cursorX"></param>
        /// <param name="cursorY"></param>
        /// <param name="markerX"></param>
        /// <param name="markerY"></param>
        /// <returns></returns>
        internal virtual double ComputeDistanceFromCursorLocationToMarker(int cursorX, int cursorY, int markerX, int markerY)
        {
            // Plain Euclidean pixel distance: a cursor 3 pixels right of and 4 below a marker is 5
            // away. Derived graphs can measure differently for their trace types.
            return (double)Math.Sqrt(Math.Pow(Math.Abs(cursorX - markerX), 2) + Math.Pow(Math.Abs(cursorY - markerY), 2));
        }

        /// <summary>
        /// Determine the marker on the mouse location when mouse moves.
        /// </summary>
        /// <param name="eX"></param>
        /// <param name="eY"></param>
        /// <returns></returns>
        internal virtual Marker GetMkrOnMouse(int eX, int eY)
        {
            // Returns the first visible marker, in trace then marker order, within 10 pixels of
            // the pointer; while MouseMovingMkrEnabled is raised the first visible marker matches
            // at any distance. The scan also sets the cursor: hand on a hit unless boxing or
            // panning, otherwise cross while boxing or the default arrow.
            int selectedTraceIndex = 0;
            int selectedMarkerIndex = 0;
            int markerXPix, markerYPix;
            bool isFound = false;
            double distance;
            double maxDistance;
            Trace currTrace;

            if (this.TracesInternal.Count != 0)
            {
                maxDistance = 10;
                selectedTraceIndex = 0;

                for (; selectedTraceIndex < this.TracesInternal.Count; ++selectedTraceIndex)
                {
                    currTrace = (Trace)((IList)this.TracesInternal)[selectedTraceIndex];
                    selectedMarkerIndex = 0;
                    for (; selectedMarkerIndex < currTrace.Markers.Count; ++selectedMarkerIndex)
                    {
                        if (currTrace.Markers[selectedMarkerIndex].Visible == true && currTrace.ScaledPointArray != null)
                        {
                            int p = currTrace.Markers[selectedMarkerIndex].PointIndex;
                            markerXPix = currTrace.ScaledPointArray[p].X;
                            markerYPix = currTrace.ScaledPointArray[p].Y;
                            distance = ComputeDistanceFromCursorLocationToMarker(eX, eY, markerXPix, markerYPix);
                            if (distance <= maxDistance || MouseMovingMkrEnabled == true)
                            {
                                if (DraggingMode != DraggingMode.DrawBox && DraggingMode != DraggingMode.Panning)
                                {
                                    Cursor = Cursors.Hand;
                                }
                                isFound = true;
                                break;
                            }
                            else
                            {
                                if (DraggingMode == DraggingMode.DrawBox)
                                {
                                    Cursor = Cursors.Cross;
                                }
                                else
                                {
                                    Cursor = Cursors.Default;
                                }
                            }
                        }
                    }
                    if (isFound == true)
                    {
                        break;
                    }
                }
            }
            // Null means no visible marker qualified, which includes an empty trace collection.
            if (isFound == false)
            {
                return null;
            }
            Trace selectedTrace = (Trace)((IList)this.TracesInternal)[selectedTraceIndex];
            return selectedTrace.Markers[selectedMarkerIndex];
        }

        /// <summary>
        /// Add a Default Trace if no trace has been added to the Graph.This also add the default markers if there is any 
        /// marker in the default marker collection and add these markers to this default trace.
        /// </summary>
        internal virtual void AddDefaultTrace()
        {
            // Acts only in the designer and only while the collection is empty, so it adds at most
            // one trace; that trace is flagged as default and given the DefaultMarkers collection.
            if (DesignMode == true && TracesInternal.Count == 0)
            {
                Trace t = CreateTrace();
                t.IsDefault = true;
                t.Markers = DefaultMarkers;
                TracesInternal.Add(t);
            }
        }

        /// <summary>
        /// Each concrete graph supplies the trace type it plots; AddDefaultTrace is the caller in
        /// this class.
        /// </summary>
        internal abstract Trace CreateTrace();

        /// <summary>
        /// Set XAxis.Max/Min and YAxis.Max/Min with the current min/max of;
        /// after check which class (float/float4/float8/int8) of dataarray,
        /// and Which type(x/y/x&y) of axis&data direction.
        /// </summary>
        internal virtual void SetXYMinMaxInGraph()
        {
            // Starts from inverted sentinels so the first visible trace replaces them. Float
            // traces compare through their float extremes but update the double XMin to YMax;
            // Double and Complex traces use their double extremes. Hidden traces and traces
            // without X data are skipped, and with none left the sentinels remain.
            ResetMinMax();

            foreach (Trace trace in TracesInternal)
            {
                if (trace != null && trace.Visible == true)
                {
                    if (trace.DataSetType == DataSetType.Float)
                    {
                        // A float trace is considered only when its float X data is present; its Y
                        // extremes are read from the trace's own fields.
                        if (trace.XDataF != null)
                        {
                            if (trace.XMinFloat < XMin)
                            {
                                XMin = trace.XMinFloat;
                            }
                            if (trace.XMaxFloat > XMax)
                            {
                                XMax = trace.XMaxFloat;
                            }
                            if (trace.YMinFloat < YMin)
                            {
                                YMin = trace.YMinFloat;
                            }
                            if (trace.YMaxFloat > YMax)
                            {
                                YMax = trace.YMaxFloat;
                            }
                        }
                    }
                    else if (trace.DataSetType == DataSetType.Double || trace.DataSetType == DataSetType.Complex)
                    {
                        // Double and Complex traces are considered only when their double X data
                        // is present.
                        if (trace.XDataD != null)
                        {
                            if (trace.XMinDouble < XMin)
                            {
                                XMin = trace.XMinDouble;
                            }
                            if (trace.XMaxDouble > XMax)
                            {
                                XMax = trace.XMaxDouble;
                            }
                            if (trace.YMinDouble < YMin)
                            {
                                YMin = trace.YMinDouble;
                            }
                            if (trace.YMaxDouble > YMax)
                            {
                                YMax = trace.YMaxDouble;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handle the PrintClicked Event for plotting to the printer. On Print Menu this function 
        /// uses the default printer to print the contents of the graph.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal virtual void OnPrintClicked(object sender, EventArgs e)
        {
            // Prints one page on the default printer through OnPrintPage. Any failure is caught
            // and shown in a message box whose caption argument carries the exception text.
            try
            {
                PrintDocument pd = new PrintDocument();

                pd.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
                pd.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while printing", ex.ToString());
            }
        }

        /// <summary>
        /// Draws the same two layers as OnPaint onto the page Graphics and reports that no further
        /// pages follow.
        /// </summary>
        internal virtual void OnPrintPage(object sender, PrintPageEventArgs ev)
        {
            DrawBackground(ev.Graphics);
            this.DrawTracesAndInfoAreas(ev.Graphics);
            ev.HasMorePages = false;
        }

        /// <summary>
        /// Puts a fresh rendering on the clipboard; the second argument asks for it to remain
        /// available after the application exits.
        /// </summary>
        internal virtual void OnCopyClicked(object sender, EventArgs e)
        {
            Image image = CreateImage();
            Clipboard.SetDataObject(image, true);
        }

        /// <summary>
        /// Chooses the image format from the file name's extension, case-insensitively, not from
        /// the selected filter: "plot.JPG" saves as JPEG, while ".tif" and unknown extensions fall
        /// back to BMP. Exceptions from the dialog or the save are swallowed, so a failed save
        /// shows nothing.
        /// </summary>
        internal virtual void OnSaveImageClicked(object sender, EventArgs e)
        {
            try
            {
                // Create SaveFileDialog control
                SaveFileDialog objSaveFileDialog = new SaveFileDialog();

                // Set filter for only image files
                objSaveFileDialog.Filter = "24-bit Bitmap (*.bmp)|*.bmp|GIF (*.gif)|*.gif|JPEG (*.jpg,*.jpeg)|*.jpg;*.jpeg|PNG (*.png)|*.png|TIFF (*.tiff)|*.tiff|All Files (*.*)|*.*";

                // Display the SaveFileDialog
                // User selected to save a file
                if (objSaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    ImageFormat format;
                    string fileName = objSaveFileDialog.FileName;
                    string fileExtension = Path.GetExtension(fileName);
                    if (String.Compare(fileExtension, ".bmp", true) == 0)
                    {
                        format = ImageFormat.Bmp;
                    }
                    else if (String.Compare(fileExtension, ".png", true) == 0)
                    {
                        format = ImageFormat.Png;
                    }
                    else if (String.Compare(fileExtension, ".gif", true) == 0)
                    {
                        format = ImageFormat.Gif;
                    }
                    else if (String.Compare(fileExtension, ".jpeg", true) == 0 || String.Compare(fileExtension, ".jpg", true) == 0)
                    {
                        format = ImageFormat.Jpeg;
                    }
                    else if (String.Compare(fileExtension, ".tiff", true) == 0)
                    {
                        format = ImageFormat.Tiff;
                    }
                    else
                    {
                        format = ImageFormat.Bmp;
                    }

                    // Save in the selected format
                    SaveImage(objSaveFileDialog.FileName, format);
                }
            }
            catch (Exception)
            {
                //Do nothing Exception might be raised when we try to move back to graph view.
            }
        }

        internal virtual void OnSaveDataClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The sender identifies the item by reference. A single trace is fitted only when a
        /// trackable marker exists and the pointer was last over a marker; the trackable marker's
        /// parent trace is then used, otherwise the whole-graph autoscale for that axis runs.
        /// </summary>
        internal virtual void OnAutoScaleClicked(object sender, EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            if (menuItem == m_autoscaleMenuItemX)
            {
                if (TrackableMarker != null && MouseCoveredMarker != null)
                {
                    this.AutoScaleX(TrackableMarker.ParentTrace);
                }
                else
                {
                    this.AutoScaleX();
                }
            }
            else if (menuItem == m_autoscaleMenuItemY)
            {
                if (TrackableMarker != null && MouseCoveredMarker != null)
                {
                    this.AutoScaleY(TrackableMarker.ParentTrace);
                }
                else
                {
                    this.AutoScaleY();
                }
            }
            else if (menuItem == m_autoscaleMenuItemXY)
            {
                if (TrackableMarker != null && MouseCoveredMarker != null)
                {
                    this.AutoScaleXY(TrackableMarker.ParentTrace);
                }
                else
                {
                    this.AutoScaleXY();
                }
            }
        }

        /// <summary>
        /// Each item maps to a divisor applied to both axes: 10, 5 and 2 shrink the range, 0.5, 0.2
        /// and 0.1 widen it, since ZoomX and ZoomY divide the limits. The resulting view is pushed
        /// for undo.
        /// </summary>
        private void OnZoomClicked(object sender, EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            if (menuItem == m_zoom100000MenuItem)
            {
                this.ZoomX(10);
                this.ZoomY(10);
            }
            else if (menuItem == m_zoom10000MenuItem)
            {
                this.ZoomX(5);
                this.ZoomY(5);
            }
            else if (menuItem == m_zoom1000MenuItem)
            {
                this.ZoomX(2);
                this.ZoomY(2);
            }
            else if (menuItem == m_zoom100MenuItem)
            {
                this.ZoomX(0.5);
                this.ZoomY(0.5);
            }
            else if (menuItem == m_zoom10MenuItem)
            {
                this.ZoomX(0.2);
                this.ZoomY(0.2);
            }
            else if (menuItem == m_zoom1MenuItem)
            {
                this.ZoomX(0.1);
                this.ZoomY(0.1);
            }
            PushXYMinMaxValue(this);
            m_1stUndoZoomClickAfterZoomIn = true;
        }

        /// <summary>
        /// X-only counterpart; the pushed frame still records both axes so the two stacks keep
        /// equal depth.
        /// </summary>
        private void OnZoomXClicked(object sender, EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            if (menuItem == m_zoom100000xMenuItem)
            {
                this.ZoomX(10);
            }
            else if (menuItem == m_zoom10000xMenuItem)
            {
                this.ZoomX(5);
            }
            else if (menuItem == m_zoom1000xMenuItem)
            {
                this.ZoomX(2);
            }
            else if (menuItem == m_zoom100xMenuItem)
            {
                this.ZoomX(0.5);
            }
            else if (menuItem == m_zoom10xMenuItem)
            {
                this.ZoomX(0.2);
            }
            else if (menuItem == m_zoom1xMenuItem)
            {
                this.ZoomX(0.1);
            }
            PushXYMinMaxValue(this);
            m_1stUndoZoomClickAfterZoomIn = true;
        }

        /// <summary>
        /// Y-only counterpart with the same divisors; the pushed frame again records both axes.
        /// </summary>
        private void OnZoomYClicked(object sender, EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            if (menuItem == m_zoom100000yMenuItem)
            {
                this.ZoomY(10);
            }
            else if (menuItem == m_zoom10000yMenuItem)
            {
                this.ZoomY(5);
            }
            else if (menuItem == m_zoom1000yMenuItem)
            {
                this.ZoomY(2);
            }
            else if (menuItem == m_zoom100yMenuItem)
            {
                this.ZoomY(0.5);
            }
            else if (menuItem == m_zoom10yMenuItem)
            {
                this.ZoomY(0.2);
            }
            else if (menuItem == m_zoom1yMenuItem)
            {
                this.ZoomY(0.1);
            }
            PushXYMinMaxValue(this);
            m_1stUndoZoomClickAfterZoomIn = true;
        }

        /// <summary>
        /// Forwards the undo item to UndoZooming after checking the sender by reference.
        /// </summary>
        private void OnUndoZoomClicked(object sender, EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            if (menuItem == m_undoZoomMenuItem)
            {
                UndoZooming();
            }
        }

        /// <summary>
        /// Over a marker it opens the marker window bound to the trackable marker and, when set,
        /// its parent trace; elsewhere it opens a window with grids for the graticule, plot area
        /// and both axes. Each click creates a new window.
        /// </summary>
        private void OnPropertiesClicked(object sender, EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            if (menuItem == cmProperties)
            {
                if (MouseCoveredMarker != null)
                {
                    m_pptForm = new PropertyDisplayOnMarker();
                    if (TrackableMarker != null)
                    {
                        m_pptForm.PropertyGridMarker.SelectedObject = this.TrackableMarker;
                        if (TrackableMarker.ParentTrace != null)
                        {
                            m_pptForm.PropertyGridParentTrace.SelectedObject = TrackableMarker.ParentTrace;
                        }
                    }
                    m_pptForm.Show();
                }
                else
                {
                    PropertyDisplay pptForm = new PropertyDisplay();
                    pptForm.PropertyGridGraticule.SelectedObject = this.Graticule;
                    pptForm.PropertyGridPlotArea.SelectedObject = this.PlotArea;
                    pptForm.PropertyGridXAxis.SelectedObject = this.XAxis;
                    pptForm.PropertyGridYAxis.SelectedObject = this.YAxis;
                    pptForm.Show();
                }
            }
        }

        #region Plot background-Border, Marker Display and TraceDisplay plot area. Title, X and Y Axis of the Graph
        /// <summary>
        /// This method ploat the back ground of the graph control.
        /// </summary>
        /// <param name="g"></param>
        internal void DrawBackground(Graphics g)
        {
            // Records design mode for other parts, then paints back to front: border, plot area,
            // marker display, legend, title, axis min and max labels, X axis, X caption, Y axis
            // and Y caption.
            if (DesignMode == true)
            {
                this.IsDesignMode = true;
            }
            else
            {
                this.IsDesignMode = false;
            }

            if (Border.Visible)
            {
                DrawBorder(g);
            }
            m_plotArea.DrawPlotAreaBackground(g, this);

            if (MarkerDisplay.Visible)
            {
                MarkerDisplay.DrawMarkerDisplayBackGround(g, this);
            }

            if (TraceLegend.Visible)
            {
                TraceLegend.DrawTraceLegend(g, this);
            }

            this.m_titleCaption.DrawCaption(g, this);

            if (this.XAxis != null)
            {
                this.XAxis.DrawXMinMaxLabels(g, this);
            }

            if (this.YAxis != null)
            {
                this.YAxis.DrawYMinMaxLabels(g, this);
            }

            m_xAxis.DrawAxisX(g, this);

            // When the control is anchored other than top-left and
            // XAxis.IsLoopBreakByTicksPerLabelSet is true, the X axis is drawn a second time.
            if (Anchor != (AnchorStyles.Top | AnchorStyles.Left))
            {
                if (XAxis.IsLoopBreakByTicksPerLabelSet)
                {
                    m_xAxis.DrawAxisX(g, this);
                }
            }
            if (this.XAxis != null)
            {
                this.XAxis.Caption.DrawCaption(g, this);
            }
            m_yAxis.DrawAxisY(g, this);

            if (this.YAxis != null)
            {
                this.YAxis.Caption.DrawCaption(g, this);
            }
            // The clip is narrowed to the scaling bound only after the axes and captions, which
            // lie outside it; the graticule, zoom box and delta line are then confined to the
            // plot.
            g.SetClip(this.PlotArea.ScalingBound);
            m_graticule.DrawGraticule(g, this);

            if (m_isRectangleDrawnOnMouseMove || DraggingMode == DraggingMode.DrawBox)
            {
                DrawZoomBox(g);
            }

            if (m_draggingMode == DraggingMode.DrawLine)
            {
                DrawLine(g);
            }

            // On the first background pass after m_initDrawn is raised, the axis ranges are saved
            // as the undo baseline, and clearing the flag keeps this to one time.
            if (m_initDrawn)
            {
                SaveInitXYAxisState();
                m_initDrawn = false;
            }
        }

        /// <summary>
        /// This method draw the zoom box.
        /// </summary>
        private void DrawZoomBox(Graphics g)
        {
            Rectangle r;
            Size s;
            Point p;

            // The origin is the smaller of press and current pixel on each axis; in the first
            // branch both coordinates move in by one pixel, in the second neither, in the third
            // only Y and in the last only X.
            if (m_utility.IsTopLeft(m_mouseMoveXPix, m_mouseMoveYPix, m_mouseDownXPix, m_mouseDownYPix) == true)
            {
                p = new Point(m_utility.GetMinIntOf(m_mouseDownXPix, m_mouseMoveXPix) + 1, m_utility.GetMinIntOf(m_mouseDownYPix, m_mouseMoveYPix) + 1);
            }
            else if (m_utility.IsBottomRight(m_mouseMoveXPix, m_mouseMoveYPix, m_mouseDownXPix, m_mouseDownYPix) == true)
            {
                p = new Point(m_utility.GetMinIntOf(m_mouseDownXPix, m_mouseMoveXPix), m_utility.GetMinIntOf(m_mouseDownYPix, m_mouseMoveYPix));
            }
            else if (m_utility.IsTopRight(m_mouseMoveXPix, m_mouseMoveYPix, m_mouseDownXPix, m_mouseDownYPix) == true)
            {
                p = new Point(m_utility.GetMinIntOf(m_mouseDownXPix, m_mouseMoveXPix), m_utility.GetMinIntOf(m_mouseDownYPix, m_mouseMoveYPix) + 1);
            }
            else
            {
                p = new Point(m_utility.GetMinIntOf(m_mouseDownXPix, m_mouseMoveXPix) + 1, m_utility.GetMinIntOf(m_mouseDownYPix, m_mouseMoveYPix));
            }

            // The pen color is half the inverse of the plot background: white (255,255,255) gives
            // black, and (55,155,255) gives (100,50,0). On a black background the stored
            // ZoomBoxColor is used unchanged.
            if (PlotArea.BackColor != Color.Black)
            {
                m_mouseDraggingPenColor = Color.FromArgb((Math.Abs(PlotArea.BackColor.R - 255) / 2), Math.Abs(PlotArea.BackColor.G - 255) / 2, Math.Abs(PlotArea.BackColor.B - 255) / 2);
            }
            Pen pen = new Pen(m_mouseDraggingPenColor);
            pen.DashStyle = m_mouseDraggingDashStyle;

            try
            {
                if (m_isRectangleDrawnOnMouseMove || DraggingMode == DraggingMode.DrawBox)
                {
                    // Mouse dragging pix value can't larger than max value
                    if (m_mouseMoveXPix > this.Scaler.XDataToPix(this.XAxis.MaxValue))
                    {
                        // Clamping writes back into m_mouseMoveXPix and m_mouseMoveYPix, so later
                        // readers see the clamped values rather than the raw pointer.
                        m_mouseMoveXPix = this.Scaler.XDataToPix(this.XAxis.MaxValue);
                    }
                    if (m_mouseMoveYPix > this.Scaler.YDataToPix(this.YAxis.MinValue))
                    {
                        m_mouseMoveYPix = this.Scaler.YDataToPix(this.YAxis.MinValue);
                    }

                    // Width and height are the pixel distances less one because DrawRectangle's
                    // outline reaches one pixel beyond the given size.
                    s = new Size(Math.Abs(m_mouseMoveXPix - m_mouseDownXPix) - 1, Math.Abs(m_mouseMoveYPix - m_mouseDownYPix) - 1);
                    r = new Rectangle(p, s);
                    g.DrawRectangle(pen, r);
                }
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                }
            }
        }

        /// <summary>
        /// This method draw the zoom box.
        /// </summary>
        private void DrawZoomBox()
        {
            Graphics g = CreateGraphics();
            Rectangle r;
            Point p = new Point(m_mouseDownXPix, m_mouseDownYPix);
            if (PlotArea.BackColor != Color.Black)
            {
                m_mouseDraggingPenColor = Color.FromArgb((Math.Abs(PlotArea.BackColor.R - 255) / 2), Math.Abs(PlotArea.BackColor.G - 255) / 2, Math.Abs(PlotArea.BackColor.B - 255) / 2);
            }
            Pen pen = new Pen(m_mouseDraggingPenColor);
            pen.DashStyle = m_mouseDraggingDashStyle;

            Size s;
            try
            {
                if (m_isRectangleDrawnOnMouseMove)
                {
                    // Mouse dragging pix value can't larger than max value
                    if (m_mouseMoveXPix > this.Scaler.XDataToPix(this.XAxis.MaxValue))
                    {
                        m_mouseMoveXPix = this.Scaler.XDataToPix(this.XAxis.MaxValue);
                    }
                    if (m_mouseMoveYPix > this.Scaler.YDataToPix(this.YAxis.MinValue))
                    {
                        m_mouseMoveYPix = this.Scaler.YDataToPix(this.YAxis.MinValue);
                    }

                    s = new Size(m_mouseMoveXPix - m_mouseDownXPix - 1, m_mouseMoveYPix - m_mouseDownYPix - 1);
                    r = new Rectangle(p, s);
                    g.DrawRectangle(pen, r);
                }
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                }
                if (g != null)
                {
                    g.Dispose();
                }
            }
        }

        /// <summary>
        /// This method plots a dashed line to enable marker tracking.
        /// </summary>
        /// <param name="g"></param>
        private void DrawLine(Graphics g)
        {
            // Draws the dashed delta line from the press point to the current pointer, using the
            // same inverse-background pen color as the zoom box, and only while DraggingMode is
            // DrawLine.
            if (PlotArea.BackColor != Color.Black)
            {
                m_mouseDraggingPenColor = Color.FromArgb((Math.Abs(PlotArea.BackColor.R - 255) / 2), Math.Abs(PlotArea.BackColor.G - 255) / 2, Math.Abs(PlotArea.BackColor.B - 255) / 2);
            }
            Pen pen = new Pen(m_mouseDraggingPenColor);
            pen.DashStyle = m_mouseDraggingDashStyle;
            try
            {
                if (m_draggingMode == DraggingMode.DrawLine)
                {
                    g.DrawLine(pen, new Point(m_mouseDownXPix, m_mouseDownYPix), new Point(m_mouseMoveXPix, m_mouseMoveYPix));
                }
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                }
            }
        }

        private void DrawBorder(Graphics g)
        {
            // The rectangle is one pixel smaller than the control because GDI+ draws an outline
            // one pixel past the given width and height; at full size the right and bottom edges
            // would fall outside.
            Pen pen = new Pen(Border.Color, Border.Thickness);
            try
            {
                g.DrawRectangle(pen, new Rectangle(Point.Empty, new Size(base.Size.Width - 1, base.Size.Height - 1)));
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                }
            }
        }
        #endregion Plot Margin and Graph Back Ground

        #region Using mouse to resize graph control

        /// <summary>
        /// This method checks wether the cursor is in the edge.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        internal bool IsOnLeftEdge(int x, int y)
        {
            // Edge bands are 3 pixels deep and inclusive at both ends: x from 0 to 2 is the left
            // edge, and on a 600-wide control x from 598 to 600 is the right edge. A corner point
            // satisfies two of these tests at once.
            if (y >= 0 && y <= Convert.ToInt32(Size.Height) && x >= 0 && x <= 2)
            {
                return true;
            }
            return false;
        }

        internal bool IsOnRightEdge(int x, int y)
        {
            if (y >= 0 && y <= Convert.ToInt32(Size.Height) && x <= Convert.ToInt32(Size.Width) && x >= Convert.ToInt32(Size.Width) - 2)
            {
                return true;
            }
            return false;
        }

        internal bool IsOnDownEdge(int x, int y)
        {
            if (x >= 0 && x <= Convert.ToInt32(Size.Width) && y <= Convert.ToInt32(Size.Height) && y >= Convert.ToInt32(Size.Height) - 2)
            {
                return true;
            }
            return false;
        }

        internal bool IsOnUpEdge(int x, int y)
        {
            if (x >= 0 && x <= Convert.ToInt32(Size.Width) && y <= 2 && y >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method sets the sizing mode when sizing is done using mouse at the graph boarders.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        internal void SizingModeSetAtEdge(int x, int y)
        {
            // Left and right bands are checked first, with a top or bottom hit picking the corner
            // mode; points only on the top or bottom band give the vertical modes. IsSizing is
            // raised on every call, and DraggingMode keeps its previous value when no band
            // matches.
            if (IsOnLeftEdge(x, y))
            {
                if (IsOnUpEdge(x, y))
                {
                    DraggingMode = DraggingMode.SizeNW;
                }
                else if (IsOnDownEdge(x, y))
                {
                    DraggingMode = DraggingMode.SizeSW;
                }
                else
                {
                    DraggingMode = DraggingMode.SizeWELeft;
                }
            }
            else if (IsOnRightEdge(x, y))
            {
                if (IsOnUpEdge(x, y))
                {
                    DraggingMode = DraggingMode.SizeNE;
                }
                else if (IsOnDownEdge(x, y))
                {
                    DraggingMode = DraggingMode.SizeSE;
                }
                else
                {
                    DraggingMode = DraggingMode.SizeWERight;
                }
            }
            else if (IsOnUpEdge(x, y))
            {
                DraggingMode = DraggingMode.SizeNSUp;
            }
            else if (IsOnDownEdge(x, y))
            {
                DraggingMode = DraggingMode.SizeNSDown;
            }
            IsSizing = true;
        }

        /// <summary>
        /// This method remains to assign the required cursors in edge based on the sizing mode selected.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        internal void SizingCursorShapeAtEdge(int x, int y)
        {
            // Top-left and bottom-right corners use the NW-SE arrow, top-right and bottom-left the
            // NE-SW arrow, the sides the horizontal or vertical arrow, and any other point the
            // default cursor.
            if (IsOnLeftEdge(x, y))
            {
                if (IsOnUpEdge(x, y))
                {
                    this.Cursor = Cursors.SizeNWSE;
                }
                else if (IsOnDownEdge(x, y))
                {
                    this.Cursor = Cursors.SizeNESW;
                }
                else
                {
                    this.Cursor = Cursors.SizeWE;
                }
            }
            else if (IsOnRightEdge(x, y))
            {
                if (IsOnUpEdge(x, y))
                {
                    this.Cursor = Cursors.SizeNESW;
                }
                else if (IsOnDownEdge(x, y))
                {
                    this.Cursor = Cursors.SizeNWSE;
                }
                else
                {
                    this.Cursor = Cursors.SizeWE;
                }
            }
            else if (IsOnUpEdge(x, y) || IsOnDownEdge(x, y))
            {
                this.Cursor = Cursors.SizeNS;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// This method remains to resize based on the sizing mode selected when mouse dragging is done.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        internal void ResizeAtEdgeOnDragging(int x, int y)
        {
            Point p;
            // Both points go through PointToScreen, so the difference is a screen-pixel distance.
            // Example: pressing on the right band of a 600-wide control and dragging 40 pixels
            // right gives 640 wide.
            p = this.PointToScreen(new Point(x, y));
            Point pMouseDown = this.PointToScreen(new Point(m_mouseDownXPix, m_mouseDownYPix));
            int dragX;
            int dragY;
            dragX = p.X - pMouseDown.X;
            dragY = p.Y - pMouseDown.Y;

            if (DraggingMode == DraggingMode.SizeNE || DraggingMode == DraggingMode.SizeSE)
            {
                Size = new Size(m_clientWidthOnMouseDown + dragX, m_clientHeightOnMouseDown + dragY);
            }
            else if (DraggingMode == DraggingMode.SizeNSDown)
            {
                Size = new Size(m_clientWidthOnMouseDown, m_clientHeightOnMouseDown + dragY);
            }
            else if (DraggingMode == DraggingMode.SizeWERight)
            {
                Size = new Size(m_clientWidthOnMouseDown + dragX, m_clientHeightOnMouseDown);
            }
            else if (DraggingMode == DraggingMode.SizeNW)
            {
                // NW mode moves the location by the drag and shrinks the size from the press size
                // by the same amount; sizing modes not listed leave the control unchanged.
                this.Location = new Point(Location.X + dragX, Location.Y + dragY);
                Size = new Size(m_clientWidthOnMouseDown - dragX, m_clientHeightOnMouseDown - dragY);
            }
        }
        #endregion Using mouse to resize graph control

        #region BooleanFunctions for checking Location of mouse pointers

        private bool IsMouseDownLeftEdge(int x, int y)
        {
            // Splits the control at half its width: on a 600-wide control any x below 300 counts
            // as the left half, regardless of y.
            if (x < Convert.ToInt32(Size.Width) / 2)
            {
                return true;
            }
            return false;
        }

        private bool IsMouseDownUpEdge(int x, int y)
        {
            // Same split vertically: y below half the height is the upper half.
            if (y < Convert.ToInt32(Size.Height) / 2)
            {
                return true;
            }
            return false;
        }

        private bool IsMouseDownRightEdge(int x, int y)
        {
            // Complement of the left-half test: x at or beyond half the width is the right half.
            if (x < Convert.ToInt32(Size.Width) / 2)
            {
                return false;
            }
            return true;
        }

        private bool IsMouseDownDownEdge(int x, int y)
        {
            // Complement of the upper-half test: y at or beyond half the height is the lower half.
            if (y < Convert.ToInt32(Size.Height) / 2)
            {
                return false;
            }
            return true;
        }

        internal bool IsInPlotArea(int x, int y)
        {
            // Pixel limits are refreshed from the axes on every call, so the test follows margin
            // and size changes, and the refreshed values stay stored on the axes. Bounds are
            // inclusive, so a point on the plot border counts as inside.
            XAxis.MinPix = this.XAxis.GetMinPix(this);
            XAxis.MaxPix = this.XAxis.GetMaxPix(this);
            YAxis.MinPix = this.YAxis.GetMinPix(this);
            YAxis.MaxPix = this.YAxis.GetMaxPix(this);

            if (x >= XAxis.MinPix && x <= XAxis.MaxPix && y >= YAxis.MinPix && y <= YAxis.MaxPix)
            {
                return true;
            }
            return false;
        }

        internal bool IsInPlotAreaFromData(double X, double Y)
        {
            // Converts through the linear data-to-pixel mapping, then applies the pixel test.
            int pixXMin = Scaler.XDataToPix(X);
            int pixYMin = Scaler.YDataToPix(Y);
            return IsInPlotArea(pixXMin, pixYMin);
        }

        private bool IsInPlotAreaXRange(int x)
        {
            // X-only form of the plot-area test, refreshing and storing the X pixel limits first.
            XAxis.MinPix = this.XAxis.GetMinPix(this);
            XAxis.MaxPix = this.XAxis.GetMaxPix(this);

            if (x >= XAxis.MinPix && x <= XAxis.MaxPix)
            {
                return true;
            }
            return false;
        }

        private bool IsInPlotAreaYRange(int y)
        {
            // Y-only form of the plot-area test, refreshing and storing the Y pixel limits first.
            YAxis.MinPix = this.YAxis.GetMinPix(this);
            YAxis.MaxPix = this.YAxis.GetMaxPix(this);

            if (y >= YAxis.MinPix && y <= YAxis.MaxPix)
            {
                return true;
            }
            return false;
        }

        #endregion BooleanFunctions for checking Location of mouse pointers

        #region Using mouse to zoom in/out

        /// <summary>
        /// Zoom by mouse dragging box
        /// </summary>
        private void ZoomInByMouse()
        {
            // Counters are cleared so the next arrow or wheel zoom starts from factor 1 on the new
            // range.
            ResetArrowKeyCnt();
            ResetWheelCnt();

            // A box counts when at least one of its corners lies inside the plot; only when both
            // are outside is the release ignored.
            if (IsInPlotArea(m_mouseDownXPix, m_mouseDownYPix) == false && IsInPlotArea(m_mouseUpXPix, m_mouseUpYPix) == false)
            {
                return;
            }

            // The truncation warning is shown but the zoom still goes ahead.
            CheckValueTruncatedWarnEsc();
            if (EscToQuit())
            {
                return;
            }
            // A data span of 1e-9 or less on either axis cancels the zoom and leaves the box flag
            // as it is.
            if (Math.Abs(m_mouseUpY - m_mouseDownY) <= 1e-9 || Math.Abs(m_mouseUpX - m_mouseDownX) <= 1e-9)
            {
                return;
            }
            if (Math.Abs(m_mouseUpY - m_mouseDownY) <= double.Epsilon || Math.Abs(m_mouseUpX - m_mouseDownX) <= double.Epsilon)
            {
                m_isRectangleDrawnOnMouseMove = false;
                return;
            }

            // Each branch puts the smaller data value into MinValue, with data Y growing upward
            // while pixel Y grows downward. Example for the first branch: press at data (10, 8)
            // and release at (20, 2) give X 10 to 20 and Y 2 to 8.
            if (m_utility.IsBottomRight(m_mouseUpXPix, m_mouseUpYPix, m_mouseDownXPix, m_mouseDownYPix) == true)
            {
                XAxis.MinMaxChangedByZoom = true;
                XAxis.MaxValue = this.m_mouseUpX;
                XAxis.MinValue = this.m_mouseDownX;
                XAxis.MinMaxChangedByZoom = false;

                YAxis.MinMaxChangedByZoom = true;
                YAxis.MaxValue = this.m_mouseDownY;
                YAxis.MinValue = this.m_mouseUpY;
                YAxis.MinMaxChangedByZoom = false;
            }
            else if (m_utility.IsBottomLeft(m_mouseUpXPix, m_mouseUpYPix, m_mouseDownXPix, m_mouseDownYPix) == true)
            {
                XAxis.MinMaxChangedByZoom = true;
                XAxis.MaxValue = this.m_mouseDownX;
                XAxis.MinValue = this.m_mouseUpX;
                XAxis.MinMaxChangedByZoom = false;

                YAxis.MinMaxChangedByZoom = true;
                YAxis.MaxValue = this.m_mouseDownY;
                YAxis.MinValue = this.m_mouseUpY;
                YAxis.MinMaxChangedByZoom = false;
            }
            else if (m_utility.IsTopLeft(m_mouseUpXPix, m_mouseUpYPix, m_mouseDownXPix, m_mouseDownYPix) == true)
            {
                XAxis.MinMaxChangedByZoom = true;
                XAxis.MaxValue = this.m_mouseDownX;
                XAxis.MinValue = this.m_mouseUpX;
                XAxis.MinMaxChangedByZoom = false;

                YAxis.MinMaxChangedByZoom = true;
                YAxis.MaxValue = this.m_mouseUpY;
                YAxis.MinValue = this.m_mouseDownY;
                YAxis.MinMaxChangedByZoom = false;
            }
            else
            {
                XAxis.MinMaxChangedByZoom = true;
                XAxis.MaxValue = this.m_mouseUpX;
                XAxis.MinValue = this.m_mouseDownX;
                XAxis.MinMaxChangedByZoom = false;

                YAxis.MinMaxChangedByZoom = true;
                YAxis.MaxValue = this.m_mouseUpY;
                YAxis.MinValue = this.m_mouseDownY;
                YAxis.MinMaxChangedByZoom = false;
            }
            // The new view is pushed and the box flag dropped; the push also marks the top frame
            // as the current view for the next undo.
            PushXYMinMaxValue(this);
            m_isRectangleDrawnOnMouseMove = false;
            m_1stUndoZoomClickAfterZoomIn = true;
        }

        /// <summary>
        /// Zoom by menus for X only.
        /// </summary>
        /// <param name="zoomFactor"></param>
        private void ZoomX(double zoomFactor)
        {
            // Divides both limits by the factor, which scales the range about zero rather than its
            // center: 0 to 100 at factor 2 becomes 0 to 50, and 10 to 20 becomes 5 to 10. Spans of
            // 1e-9 or less after division show a warning but are still applied; spans within
            // double.Epsilon are refused.
            ResetArrowKeyCnt();
            ResetWheelCnt();
            double zoomedMaxXValue = XAxis.MaxValue / zoomFactor;
            double zoomedMinXValue = XAxis.MinValue / zoomFactor;

            // A truncation flag left by earlier scaling shows a warning but does not stop this
            // zoom.
            if (this.Scaler.ValueTruncated)
            {
                MessageBox.Show(ResMgr.GetString("WarningTraceDistorted"));
            }
            if (Math.Abs(zoomedMaxXValue - zoomedMinXValue) <= 1e-9)
            {
                MessageBox.Show(ResMgr.GetString("OverflowWarning"));
            }
            if (Math.Abs(zoomedMaxXValue - zoomedMinXValue) <= double.Epsilon)
            {
                MessageBox.Show(ResMgr.GetString("OverflowWarning"));
                m_isRectangleDrawnOnMouseMove = false;
                return;
            }
            // The new limits are written inside the same MinMaxChangedByZoom bracket as the
            // autoscale methods; this method pushes nothing, its menu callers do.
            XAxis.MinMaxChangedByZoom = true;
            XAxis.MaxValue = zoomedMaxXValue;
            XAxis.MinValue = zoomedMinXValue;
            XAxis.MinMaxChangedByZoom = false;
        }

        /// <summary>
        /// Zoom by menus for Y only.
        /// </summary>
        /// <param name="zoomFactor"></param>
        private void ZoomY(double zoomFactor)
        {
            // Y counterpart of ZoomX with the same divisor rule and warnings: -4 to 6 at factor
            // 0.5 becomes -8 to 12.
            ResetArrowKeyCnt();
            ResetWheelCnt();
            double zoomedMaxYValue = YAxis.MaxValue / zoomFactor;
            double zoomedMinYValue = YAxis.MinValue / zoomFactor;
            if (this.Scaler.ValueTruncated)
            {
                MessageBox.Show(ResMgr.GetString("WarningTraceDistorted"));
            }
            if (Math.Abs(zoomedMaxYValue - zoomedMinYValue) <= 1e-9)
            {
                MessageBox.Show(ResMgr.GetString("OverflowWarning"));
            }
            if (Math.Abs(zoomedMaxYValue - zoomedMinYValue) <= double.Epsilon)
            {
                MessageBox.Show(ResMgr.GetString("OverflowWarning"));
                m_isRectangleDrawnOnMouseMove = false;
                return;
            }
            
            YAxis.MinMaxChangedByZoom = true;
            YAxis.MaxValue = zoomedMaxYValue;
            YAxis.MinValue = zoomedMinYValue;
            YAxis.MinMaxChangedByZoom = false;
        }
        #endregion Using mouse to zoom in/out

        #region Using keyboard up/down/left/right to zoom in/out
        private double ZoomFactorMagic(double zoomFactorDelta, double maxValue)
        {
            zoomFactorDelta = zoomFactorDelta * (100 / maxValue);
            return zoomFactorDelta;
        }

        /// <summary>
        /// This method remains to perform the required actions when the arrow keys are selected.
        /// </summary>
        /// <param name="e"></param>
        private void ZoomingByArrowKey(KeyEventArgs e)
        {
            // Reached with Alt held. Wheel counters are cleared so wheel zooming starts over after
            // an arrow zoom.
            double zoomFactorDelta = 0;
            ResetWheelCnt();

            bool resetZoomFactor = false;
            // All four counters at zero means a fresh zoom sequence, so both axes drop back to
            // factor 1 before the counts are applied.
            if (m_keyUpCnt == 0 && m_keyDownCnt == 0 && m_keyLeftCnt == 0 && m_keyRightCnt == 0)
            {
                resetZoomFactor = true;
            }
            if (resetZoomFactor)
            {
                this.XAxis.ResetZoomFactor();
                this.YAxis.ResetZoomFactor();
                resetZoomFactor = false;
            }

            if (e.KeyCode == (Keys.Up) || e.KeyCode == (Keys.Down))
            {
                if (e.KeyCode == (Keys.Up))
                {
                    m_keyUpCnt++;
                }
                if (e.KeyCode == (Keys.Down))
                {
                    m_keyDownCnt++;
                }
                // The factor is cumulative over the sequence: with ZoomDeltaFactor 0.01, three Up
                // presses and one Down give 1.02 on the Y axis. A result of zero or below is not
                // applied, so 100 Down presses at 0.01 leave the previous factor in place.
                zoomFactorDelta = ((m_keyUpCnt - m_keyDownCnt) * ZoomDeltaFactor);

                if (1.0 + zoomFactorDelta > double.Epsilon)
                {
                    this.YAxis.ZoomFactor = 1.0 + zoomFactorDelta;
                }
            }
            if (e.KeyCode == (Keys.Left) || e.KeyCode == (Keys.Right))
            {
                if (e.KeyCode == (Keys.Left))
                {
                    m_keyLeftCnt++;
                }
                if (e.KeyCode == (Keys.Right))
                {
                    m_keyRightCnt++;
                }

                // Right presses add and Left presses subtract: two Right and one Left at 0.01 give
                // an X factor of 1.01.
                zoomFactorDelta = ((m_keyRightCnt - m_keyLeftCnt) * ZoomDeltaFactor);

                if (1.0 + zoomFactorDelta > double.Epsilon)
                {
                    this.XAxis.ZoomFactor = 1.0 + zoomFactorDelta;
                }
            }
            // Each press is pushed for undo; if scaling reported truncated values, the step is
            // undone at once with a warning.
            PushXYMinMaxValue(this);
            CheckValueTruncatedForceUndoZoom();
        }

        /// <summary>
        /// This method performs Panning operations based on the arrow key selected.
        /// </summary>
        /// <param name="e"></param>
        private void PanningByArrowKey(KeyEventArgs e)
        {
            // Reached with Ctrl held; each press shifts one axis by the data span of one pixel
            // through the scaler's pixel-to-delta conversion. Up and Down pass the negated pixel
            // step to the Y conversion, Left and Right pass it unchanged to the X conversion, and
            // both limits move together so the span stays the same. Nothing is pushed for undo.
            int deltaPixKeyOffset = 0;
            double deltaDataOffsetX = 0;
            double deltaDataOffsetY = 0;

            if (e.KeyCode == (Keys.Up))
            {
                deltaPixKeyOffset++;
                deltaDataOffsetY = m_scaler.YPixToYDelta(-deltaPixKeyOffset);
                Cursor = Cursors.PanNorth;
                YAxis.MinValue = YAxis.MinValue + deltaDataOffsetY;
                YAxis.MaxValue = YAxis.MaxValue + deltaDataOffsetY;
            }
            if (e.KeyCode == (Keys.Down))
            {
                deltaPixKeyOffset--;
                deltaDataOffsetY = m_scaler.YPixToYDelta(-deltaPixKeyOffset);
                Cursor = Cursors.PanSouth;
                YAxis.MinValue = YAxis.MinValue + deltaDataOffsetY;
                YAxis.MaxValue = YAxis.MaxValue + deltaDataOffsetY;
            }
            if (e.KeyCode == (Keys.Left))
            {
                deltaPixKeyOffset++;
                deltaDataOffsetX = m_scaler.XPixToXDelta(deltaPixKeyOffset);
                Cursor = Cursors.PanWest;
                XAxis.MinValue = XAxis.MinValue + deltaDataOffsetX;
                XAxis.MaxValue = XAxis.MaxValue + deltaDataOffsetX;
            }
            if (e.KeyCode == (Keys.Right))
            {
                deltaPixKeyOffset--;
                deltaDataOffsetX = m_scaler.XPixToXDelta(deltaPixKeyOffset);
                Cursor = Cursors.PanEast;
                XAxis.MinValue = XAxis.MinValue + deltaDataOffsetX;
                XAxis.MaxValue = XAxis.MaxValue + deltaDataOffsetX;
            }
        }

        #endregion Using keyboard up/down/left/right to zoom in/out
        #region Using arrow keys to move marker;

        /// <summary>
        /// This method remains to perform actions based on left and right arrow keys.
        /// </summary>
        /// <param name="e"></param>
        private void MoveMarkerByArrowKey(KeyEventArgs e)
        {
            // Right and Up step the trackable marker forward, wrapping to the first point after
            // the last; Left and Down step back and stop at index 0 without wrapping. Linked
            // markers follow each step.
            if (e.KeyCode == (Keys.Right) || e.KeyCode == (Keys.Up))
            {
                if (TrackableMarker != null)
                {
                    if (TrackableMarker.PointIndex < TrackableMarker.ParentTrace.PointCount - 1)
                    {
                        TrackableMarker.PointIndex += 1;
                        TrackableMarker.MoveLinkedMarkers();
                    }
                    else // PointIndex = PtsCnt-1)
                    {
                        // At the last point, the index wraps around to 0. For example, with
                        // PointCount 10 and index 9, the index becomes 10, the quotient is 10/10 =
                        // 1, and 10 - 10 = 0.
                        int cntIndex = TrackableMarker.PointIndex;
                        cntIndex++;
                        int intQuotient = cntIndex / TrackableMarker.ParentTrace.PointCount;
                        cntIndex -= TrackableMarker.ParentTrace.PointCount * (intQuotient);

                        TrackableMarker.PointIndex = cntIndex;
                        TrackableMarker.MoveLinkedMarkers();
                    }
                }
            }
            else if (e.KeyCode == (Keys.Left) || e.KeyCode == (Keys.Down))
            {
                // At index 0 a backward key leaves the marker and its linked markers untouched.
                if (TrackableMarker != null && TrackableMarker.PointIndex > 0)
                {
                    TrackableMarker.PointIndex -= 1;
                    TrackableMarker.MoveLinkedMarkers();
                }
            }
        }

        #endregion Using arrow keys to move marker;

        /// <summary>
        /// This method performs maker moving when the mouse is dragged is done.
        /// </summary>
        /// <param name="e"></param>
        internal virtual void MoveMarkerByMouseMove(MouseEventArgs e)
        {
            // Scans every screen point of the marker's trace and snaps the marker to the nearest
            // one. Each time a point is as close as the best so far the index is written and
            // linked markers moved, so the final write is the nearest point, with the latest of
            // equal ties winning.
            if (TrackableMarker != null && MouseMovingMkrEnabled)
            {
                int markerXPix, markerYPix;
                double distance = 0;
                double minDistance = double.MaxValue;

                if (TrackableMarker.ParentTrace != null && TrackableMarker.ParentTrace.ScaledPointArray != null)
                {
                    for (int i = 0; i < TrackableMarker.ParentTrace.ScaledPointArray.Length; i++)
                    {
                        if (TrackableMarker.Visible == true)
                        {
                            markerXPix = TrackableMarker.ParentTrace.ScaledPointArray[i].X;
                            markerYPix = TrackableMarker.ParentTrace.ScaledPointArray[i].Y;
                            distance = Math.Sqrt((double)(Math.Abs(markerXPix - e.X) * Math.Abs(markerXPix - e.X) + Math.Abs(markerYPix - e.Y) * Math.Abs(markerYPix - e.Y)));

                            minDistance = (distance < minDistance) ? distance : minDistance;

                            if (distance == minDistance)
                            {
                                TrackableMarker.PointIndex = i;
                                TrackableMarker.MoveLinkedMarkers();
                            }
                        }
                    }
                }
            }
        }

        #region Using mouse Wheel to zoom in/out
        #region Using mouse Wheel to zoom in/out through all keys;
        /// <summary>
        /// This method remains to perform the actions when the mouse wheel is roll based in the mode selected.
        /// </summary>
        /// <param name="e"></param>
        private void PanningByWheel(MouseEventArgs e)
        {
            // One notch is a Delta of 120 and the sign is flipped: a forward notch gives -1, a
            // backward notch +1. Integer division drops partial deltas, so a Delta of 60 pans by
            // nothing.
            int deltaPixWheelOffset = -e.Delta / 120;
            double deltaDataOffsetX = 0;
            double deltaDataOffsetY = 0;
            double deltaDataOffsetXtmp = 0;

            // H alone pans X; the cursor shows the direction from the sign of the data step.
            if (m_hKeyPressed == true && m_vKeyPressed == false)
            {
                {
                    deltaDataOffsetX = m_scaler.XPixToXDelta(- deltaPixWheelOffset);
                    if (deltaDataOffsetX > 0)
                    {
                        Cursor = Cursors.PanWest;
                    }
                    else
                    {
                        Cursor = Cursors.PanEast;
                    }
                    XAxis.MinValue = XAxis.MinValue + deltaDataOffsetX;
                    XAxis.MaxValue = XAxis.MaxValue + deltaDataOffsetX;
                }
            }
            // V pans Y only when H, W and E are all up.
            if (m_vKeyPressed == true && false == m_hKeyPressed && false == m_wKeyPressed && false == m_eKeyPressed)
            {
                {
                    deltaDataOffsetY = m_scaler.YPixToYDelta(deltaPixWheelOffset);
                    if (deltaDataOffsetY > 0)
                    {
                        Cursor = Cursors.PanSouth;
                    }
                    else
                    {
                        Cursor = Cursors.PanNorth;
                    }
                    YAxis.MinValue = YAxis.MinValue + deltaDataOffsetY;
                    YAxis.MaxValue = YAxis.MaxValue + deltaDataOffsetY;
                }
            }

            // Ctrl pans Y with the same step as V, and when both are held each applies its own
            // shift.
            if (m_ctlKeyPressed)
            {
                {
                    deltaDataOffsetY = m_scaler.YPixToYDelta(deltaPixWheelOffset);
                    if (deltaDataOffsetY > 0)
                    {
                        Cursor = Cursors.PanSouth;
                    }
                    else
                    {
                        Cursor = Cursors.PanNorth;
                    }

                    YAxis.MinValue = YAxis.MinValue + deltaDataOffsetY;
                    YAxis.MaxValue = YAxis.MaxValue + deltaDataOffsetY;
                }
            }

            // E and W pan diagonally: the sign of the Y step decides whether X moves by the
            // positive or negated step, and E and W pair it with opposite X directions.
            deltaDataOffsetY = m_scaler.YPixToYDelta(deltaPixWheelOffset);
            deltaDataOffsetXtmp = m_scaler.XPixToXDelta(-deltaPixWheelOffset);

            if (m_eKeyPressed)
            {
                if (deltaDataOffsetY > 0)
                {
                    Cursor = Cursors.PanSE;
                    XAxis.MinValue = XAxis.MinValue + deltaDataOffsetXtmp;
                    XAxis.MaxValue = XAxis.MaxValue + deltaDataOffsetXtmp;
                    YAxis.MinValue = YAxis.MinValue + deltaDataOffsetY;
                    YAxis.MaxValue = YAxis.MaxValue + deltaDataOffsetY;
                }
                else // deltaDataOffsetY < 0
                {
                    Cursor = Cursors.PanNE;
                    XAxis.MinValue = XAxis.MinValue - deltaDataOffsetXtmp;
                    XAxis.MaxValue = XAxis.MaxValue - deltaDataOffsetXtmp;
                    YAxis.MinValue = YAxis.MinValue + deltaDataOffsetY;
                    YAxis.MaxValue = YAxis.MaxValue + deltaDataOffsetY;
                }
            }
            if (m_wKeyPressed)
            {
                if (deltaDataOffsetY > 0)
                {
                    Cursor = Cursors.PanSW;
                    XAxis.MinValue = XAxis.MinValue - deltaDataOffsetXtmp;
                    XAxis.MaxValue = XAxis.MaxValue - deltaDataOffsetXtmp;
                    YAxis.MinValue = YAxis.MinValue + deltaDataOffsetY;
                    YAxis.MaxValue = YAxis.MaxValue + deltaDataOffsetY;
                }
                else // deltaDataOffsetY < 0
                {
                    Cursor = Cursors.PanNW;
                    XAxis.MinValue = XAxis.MinValue + deltaDataOffsetXtmp;
                    XAxis.MaxValue = XAxis.MaxValue + deltaDataOffsetXtmp;
                    YAxis.MinValue = YAxis.MinValue + deltaDataOffsetY;
                    YAxis.MaxValue = YAxis.MaxValue + deltaDataOffsetY;
                }
            }
        }

        /// <summary>
        /// This method performs the zooming actions based on the key selected while rolling wheel.
        /// </summary>
        /// <param name="e"></param>
        private void ZoomingByWheel(MouseEventArgs e)
        {
            // Arrow counters are cleared so arrow zooming starts over after a wheel zoom.
            ResetArrowKeyCnt();
            double zoomFactorDelta = 0;
            bool isxyKeyBi = m_xKeyPressed && m_yKeyPressed;

            bool resetZoomFactor = false;

            if (m_zWheelUpCnt == 0 && m_zWheelDownCnt == 0 && m_xWheelUpCnt == 0 && m_xWheelDownCnt == 0 && m_yWheelUpCnt == 0 && m_yWheelDownCnt == 0)
            {
                resetZoomFactor = true;
            }
            if (resetZoomFactor)
            {
                this.XAxis.ResetZoomFactor();
                this.YAxis.ResetZoomFactor();
                resetZoomFactor = false;
            }

            // Z, Alt, or X and Y held together zoom both axes from the shared counters: with
            // ZoomDeltaFactor 0.01, two forward notches give 1.02 on both axes. A partial notch
            // with Delta under 120 changes no counter but still reapplies the factor and pushes a
            // frame.
            if (m_zKeyPressed || m_altKeyPressed || isxyKeyBi == true)
            {
                if (e.Delta / 120 > 0)
                {
                    m_zWheelUpCnt++;
                }
                if (e.Delta / 120 < 0)
                {
                    m_zWheelDownCnt++;
                }
                zoomFactorDelta = ((m_zWheelUpCnt - m_zWheelDownCnt) * ZoomDeltaFactor);

                if (1.0 + zoomFactorDelta > double.Epsilon)
                {
                    this.XAxis.ZoomFactor = 1.0 + zoomFactorDelta;
                    this.YAxis.ZoomFactor = 1.0 + zoomFactorDelta;
                }
            }
            // X alone and Y alone each use their own counters and touch only their own axis.
            if (m_xKeyPressed == true && m_yKeyPressed == false)
            {
                if (e.Delta / 120 > 0)
                {
                    m_xWheelUpCnt++;
                }
                if (e.Delta / 120 < 0)
                {
                    m_xWheelDownCnt++;
                }

                zoomFactorDelta = ((m_xWheelUpCnt - m_xWheelDownCnt) * ZoomDeltaFactor);

                if (1.0 + zoomFactorDelta > double.Epsilon)
                {
                    this.XAxis.ZoomFactor = 1.0 + zoomFactorDelta;
                }
            }
            if (m_yKeyPressed == true && m_xKeyPressed == false)
            {
                if (e.Delta / 120 > 0)
                {
                    m_yWheelUpCnt++;
                }
                if (e.Delta / 120 < 0)
                {
                    m_yWheelDownCnt++;
                }
                zoomFactorDelta = ((m_yWheelUpCnt - m_yWheelDownCnt) * ZoomDeltaFactor);

                if (1.0 + zoomFactorDelta > double.Epsilon)
                {
                    this.YAxis.ZoomFactor = 1.0 + zoomFactorDelta;
                }
            }
            // Both X and Y frames are pushed here, so the two stacks keep the same depth after
            // wheel zooming.
            PushXYMinMaxValue(this);
            // A truncation report undoes the frame just pushed and warns.
            CheckValueTruncatedForceUndoZoom();
        }
        #endregion Using mouse Wheel to zoom in/out through all keys;

        #region Using mouse drag and wheel to move Marker
        /// <summary>
        /// This method Remains to move marker by Mouse Wheel.
        /// </summary>
        /// <param name="e"></param>
        private void MoveMarkerByWheel(MouseEventArgs e)
        {
            // Moves the trackable marker one point per notch, backward for a forward notch because
            // the delta is negated. A move that would leave 0 to PointCount-1 is skipped, not
            // clamped: at index 8 of 10 points, a 3-notch backward roll leaves it at 8. Linked
            // markers are refreshed even when nothing moved.
            int deltaPixMousewheelOffset = -e.Delta / 120;

            if (TrackableMarker != null)
            {
                if (deltaPixMousewheelOffset > 0 && TrackableMarker.PointIndex + deltaPixMousewheelOffset <= TrackableMarker.ParentTrace.PointCount - 1)
                {
                    TrackableMarker.PointIndex = TrackableMarker.PointIndex + deltaPixMousewheelOffset;
                }
                if (deltaPixMousewheelOffset < 0 && TrackableMarker.PointIndex + deltaPixMousewheelOffset >= 0)
                {
                    TrackableMarker.PointIndex = TrackableMarker.PointIndex + deltaPixMousewheelOffset;
                }
                TrackableMarker.MoveLinkedMarkers();
            }
        }
        #endregion Using mouse drag and wheel to move Marker
        #endregion Using mouse Wheel to zoom in/out

        #region push, pop and undo
        /// <summary>
        /// This method stores the current Min and Max values to XMinMaxStack and YMinMaxStack respectively.
        /// </summary>
        /// <param name="parent"></param>
        private void PushXYMinMaxValue(GraphBase parent)
        {
            // A stack above 10000 items, that is 2000 frames, is cleared outright before the push,
            // dropping all older undo history for that axis.
            if (parent.XMinMaxStack.Count > 10000)
            {
                parent.XMinMaxStack.Clear();
            }
            if (parent.YMinMaxStack.Count > 10000)
            {
                parent.YMinMaxStack.Clear();
            }
            // Push order is TicksPerLabel, MajorTickSpacing, MinValue, MaxValue, ZoomFactor, so
            // UndoZooming pops them in reverse, zoom factor first and tick settings last. Both
            // axes get a frame on each call, keeping the stacks at equal depth.
            parent.XMinMaxStack.Push(parent.XAxis.TickLabels.TicksPerLabel);
            parent.XMinMaxStack.Push(parent.XAxis.MajorTickSpacing);
            parent.XMinMaxStack.Push(parent.XAxis.MinValue);
            parent.XMinMaxStack.Push(parent.XAxis.MaxValue);
            parent.XMinMaxStack.Push(parent.XAxis.ZoomFactor);
            parent.YMinMaxStack.Push(parent.YAxis.TickLabels.TicksPerLabel);
            parent.YMinMaxStack.Push(parent.YAxis.MajorTickSpacing);
            parent.YMinMaxStack.Push(parent.YAxis.MinValue);
            parent.YMinMaxStack.Push(parent.YAxis.MaxValue);
            parent.YMinMaxStack.Push(parent.YAxis.ZoomFactor);
            m_1stUndoZoomClickAfterZoomIn = true;
        }

        /// <summary>
        /// This method stores the current Min and Max values to XMinMaxStack.
        /// </summary>
        /// <param name="parent"></param>
        internal void PushXMinMaxValue(GraphBase parent)
        {
            // This pushes only onto the X stack.
            parent.XMinMaxStack.Push(parent.XAxis.TickLabels.TicksPerLabel);
            parent.XMinMaxStack.Push(parent.XAxis.MajorTickSpacing);
            parent.XMinMaxStack.Push(parent.XAxis.MinValue);
            parent.XMinMaxStack.Push(parent.XAxis.MaxValue);
            parent.XMinMaxStack.Push(parent.XAxis.ZoomFactor);
        }

        /// <summary>
        /// This method stores the current Min and Max values to YMinMaxStack.
        /// </summary>
        /// <param name="parent"></param>
        internal void PushYMinMaxValue(GraphBase parent)
        {
            // Y-only push: like PushXMinMaxValue it deepens just one stack and leaves the undo
            // flag as it is.
            parent.YMinMaxStack.Push(parent.YAxis.TickLabels.TicksPerLabel);
            parent.YMinMaxStack.Push(parent.YAxis.MajorTickSpacing);
            parent.YMinMaxStack.Push(parent.YAxis.MinValue);
            parent.YMinMaxStack.Push(parent.YAxis.MaxValue);
            parent.YMinMaxStack.Push(parent.YAxis.ZoomFactor);
        }

        /// <summary>
        /// This method removes the last five items from both the XMinMaxStack and the YMinMaxStack.
        /// </summary>
        private void PopXYMinMaxValue()
        {
            // Discards one five-item frame per stack without reading it; each stack must hold at
            // least five items, because Stack.Pop throws InvalidOperationException when empty.
            XMinMaxStack.Pop();
            XMinMaxStack.Pop();
            XMinMaxStack.Pop();
            XMinMaxStack.Pop();
            XMinMaxStack.Pop();
            YMinMaxStack.Pop();
            YMinMaxStack.Pop();
            YMinMaxStack.Pop();
            YMinMaxStack.Pop();
            YMinMaxStack.Pop();
        }

        /// <summary>
        /// This method removes the last five items from the XMinMaxStack.
        /// </summary>
        private void PopXMinMaxValue()
        {
            // Discards one X frame; the X stack must hold at least five items.
            XMinMaxStack.Pop();
            XMinMaxStack.Pop();
            XMinMaxStack.Pop();
            XMinMaxStack.Pop();
            XMinMaxStack.Pop();
        }

        /// <summary>
        /// This method removes the last five items from the YMinMaxStack.
        /// </summary>
        private void PopYMinMaxValue()
        {
            // Discards one Y frame; the Y stack must hold at least five items.
            YMinMaxStack.Pop();
            YMinMaxStack.Pop();
            YMinMaxStack.Pop();
            YMinMaxStack.Pop();
            YMinMaxStack.Pop();
        }

        /// <summary>
        /// This method restores the graph to the previous state using XMinMaxStack and YMinMaxStack.
        /// </summary>
        private void UndoZooming()
        {
            // Undo to initial range if YMinMaxStack is empty
            if (YMinMaxStack.Count == 0)
            {
                // ZoomFactor is set to 1 inside the ZoomFactorRestored bracket, then limits and
                // tick settings return to the values saved by SaveInitXYAxisState; the X axis is
                // reset as well, though only the Y stack was tested.
                YAxis.ZoomFactorRestored = true;
                YAxis.ZoomFactor = 1;
                YAxis.ZoomFactorRestored = false;
                YAxis.MaxValue = YAxis.InitMaxValue;
                YAxis.MinValue = YAxis.InitMinValue;
                YAxis.MajorTickSpacing = YAxis.InitMajorTickSpacing;
                YAxis.TickLabels.TicksPerLabel = YAxis.InitTicksPerLabel;
                XAxis.ZoomFactorRestored = true;
                XAxis.ZoomFactor = 1;
                XAxis.ZoomFactorRestored = false;
                XAxis.MaxValue = XAxis.InitMaxValue;
                XAxis.MinValue = XAxis.InitMinValue;
                XAxis.MajorTickSpacing = XAxis.InitMajorTickSpacing;
                XAxis.TickLabels.TicksPerLabel = XAxis.InitTicksPerLabel;
            }
            // With a frame on either stack: while the flag is raised, each stack's top frame is
            // the current view and is dropped first, and an emptied stack sends its axis back to
            // the baseline. Then, if Y still holds a frame, both axes are restored and the view is
            // pushed again. Example: frames A then B; undo drops B, restores and re-pushes A; the
            // next undo drops A and resets both axes.
            if ((YMinMaxStack.Count >= 5 || XMinMaxStack.Count >= 5))
            {
                if (m_1stUndoZoomClickAfterZoomIn)
                {
                    if (YMinMaxStack.Count != 0)
                    {
                        YMinMaxStack.Pop();
                        YMinMaxStack.Pop();
                        YMinMaxStack.Pop();
                        YMinMaxStack.Pop();
                        YMinMaxStack.Pop();
                        if (YMinMaxStack.Count == 0)
                        {
                            YAxis.ZoomFactorRestored = true;
                            YAxis.ZoomFactor = 1;
                            YAxis.ZoomFactorRestored = false;
                            YAxis.MaxValue = YAxis.InitMaxValue;
                            YAxis.MinValue = YAxis.InitMinValue;
                            YAxis.MajorTickSpacing = YAxis.InitMajorTickSpacing;
                            YAxis.TickLabels.TicksPerLabel = YAxis.InitTicksPerLabel;
                        }
                    }
                    if (XMinMaxStack.Count != 0)
                    {
                        XMinMaxStack.Pop();
                        XMinMaxStack.Pop();
                        XMinMaxStack.Pop();
                        XMinMaxStack.Pop();
                        XMinMaxStack.Pop();
                        if (XMinMaxStack.Count == 0)
                        {
                            XAxis.ZoomFactorRestored = true;
                            XAxis.ZoomFactor = 1;
                            XAxis.ZoomFactorRestored = false;
                            XAxis.MaxValue = XAxis.InitMaxValue;
                            XAxis.MinValue = XAxis.InitMinValue;
                            XAxis.MajorTickSpacing = XAxis.InitMajorTickSpacing;
                            XAxis.TickLabels.TicksPerLabel = XAxis.InitTicksPerLabel;
                        }
                    }
                    m_1stUndoZoomClickAfterZoomIn = false;
                }
                if (YMinMaxStack.Count != 0)
                {
                    YAxis.ZoomFactorRestored = true;
                    // The popped zoom factor is discarded; only limits and tick settings are
                    // restored.
                    YMinMaxStack.Pop();
                    YAxis.ZoomFactorRestored = false;
                    // These casts unbox, so they require the exact types the properties had when
                    // pushed; changing a property's type means changing the cast here too.
                    YAxis.MaxValue = (double)YMinMaxStack.Pop();
                    YAxis.MinValue = (double)YMinMaxStack.Pop();
                    YAxis.MajorTickSpacing = (double)YMinMaxStack.Pop();
                    YAxis.TickLabels.TicksPerLabel = (int)YMinMaxStack.Pop();

                    XAxis.ZoomFactorRestored = true;
                    // X is popped whenever Y had a frame, which depends on both stacks having
                    // equal depth.
                    XMinMaxStack.Pop();
                    XAxis.ZoomFactorRestored = false;
                    XAxis.MaxValue = (double)XMinMaxStack.Pop();
                    XAxis.MinValue = (double)XMinMaxStack.Pop();
                    XAxis.MajorTickSpacing = (double)XMinMaxStack.Pop();
                    XAxis.TickLabels.TicksPerLabel = (int)XMinMaxStack.Pop();
                    // Re-pushing the restored view raises the flag, so the next undo drops it and
                    // steps further back.
                    PushXYMinMaxValue(this);
                }
            }
        }
        #endregion push, pop and undo

        #region Handle Warning Dialog
        /// <summary>
        /// This Method handles the message box displayed when the data is become larger.
        /// </summary>
        /// <returns></returns>
        private bool EscToQuit()
        {
            // Consumes the Escape flag: returns true once, clearing both the flag and the scaler's
            // truncation state.
            if (m_escKeyPressed)
            {
                m_escKeyPressed = false;
                this.Scaler.ValueTruncated = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method displays a warning window, if the data is larger than expected.
        /// </summary>
        /// <returns></returns>
        private bool CheckValueTruncatedWarnEsc()
        {
            // Warns when the scaler reported truncated values and leaves that flag set.
            if (this.Scaler.ValueTruncated)
            {
                MessageBox.Show(ResMgr.GetString("WarningTraceDistorted"));
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method forcefully undoes the zooming action when the data is more than expected.When it does not undo properly, it forcely undo the zooming action when this method invoked.
        /// </summary>
        /// <returns></returns>
        private bool CheckValueTruncatedForceUndoZoom()
        {
            // After an arrow or wheel zoom, a truncation report rolls the step back through
            // UndoZooming and clears the flag, so one warning covers one rejected step.
            if (this.Scaler.ValueTruncated)
            {
                MessageBox.Show(ResMgr.GetString("WarningZoomLimitReached"));
                UndoZooming();
                this.Scaler.ValueTruncated = false;
                return true;
            }
            return false;
        }
        #endregion Handle Warning Dialog

        private void ResetArrowKeyCnt()
        {
            // Zeroing all four counters makes the next arrow zoom reset both axis zoom factors to
            // 1 before counting.
            m_keyDownCnt = 0;
            m_keyUpCnt = 0;
            m_keyLeftCnt = 0;
            m_keyRightCnt = 0;
        }

        private void ResetWheelCnt()
        {
            // Zeroing all six counters makes the next wheel zoom reset both axis zoom factors to 1
            // before counting.
            m_xWheelDownCnt = 0;
            m_xWheelUpCnt = 0;
            m_yWheelDownCnt = 0;
            m_yWheelUpCnt = 0;
            m_zWheelDownCnt = 0;
            m_zWheelUpCnt = 0;
        }

        /// <summary>
        /// This method creates the context menu items defined for this graph control.
        /// </summary>
        /// <param name="menuItem"></param>
        /// <param name="valueSet"></param>
        internal void ConfigContextMenuItem(MenuItem menuItem, bool valueSet)
        {
            // Adds the item only while it is absent, so repeated calls never add it twice; a false
            // value removes it.
            if (valueSet)
            {
                if (ContextMenuPlotArea.MenuItems.IndexOf(menuItem) == -1)
                {
                    ContextMenuPlotArea.MenuItems.Add(menuItem);
                }
            }
            else
            {
                ContextMenuPlotArea.MenuItems.Remove(menuItem);
            }
        }

        /// <summary>
        /// This function remains to properties of the context menu.
        /// </summary>
        internal void ReplaceMenuProperties()
        {
            // Installs the marker variant: a Properties entry whose submenu holds the marker and
            // parent-trace items, replacing the plain Properties item. It acts only while the
            // marker variant is absent, so repeated calls add nothing.
            if (MenuMkrProperties == null)// user right clicked when mouse is not over the marker.
            {
                if (MenuProperties != null)
                {
                    ContextMenuPlotArea.MenuItems.Remove(MenuProperties);
                    MenuProperties = null;
                }
                MenuMkrProperties = ContextMenuPlotArea.MenuItems.Add(ResMgr.GetString("Properties"));
                MenuMkrProperties.MenuItems.AddRange(new MenuItem[] { MenuMarker, MenuParentTrace });
            }
        }

        /// <summary>
        /// This function remains to properties of the context menu
        /// </summary>
        internal void ReplaceMenuMkrProperties()
        {
            // Reverse swap: installs the plain Properties item wired to OnPropertiesClicked and
            // removes the marker variant, again only while the plain item is absent.
            if (MenuProperties == null)//user right clicked when mouse is not over the marker.
            {
                if (MenuMkrProperties != null)
                {
                    ContextMenuPlotArea.MenuItems.Remove(MenuMkrProperties);
                    MenuMkrProperties = null;
                }
                MenuProperties = new MenuItem(ResMgr.GetString("Properties"), new EventHandler(this.OnPropertiesClicked));
                ContextMenuPlotArea.MenuItems.Add(MenuProperties);
            }
        }

        private bool IsDragBoxBigEnough(MouseEventArgs e)
        {
            // Both sides must span at least 5 pixels: press (100,100) and release (103,150) fail
            // on X, so the release is treated as a click.
            return (Math.Abs(m_mouseDownXPix - e.X) >= 5 && Math.Abs(m_mouseDownYPix - e.Y) >= 5);
        }

        /// <summary>
        /// This method Initialize XAxis and YAxis values.
        /// </summary>
        internal void SaveInitXYAxisState()
        {
            // Captures the current limits and tick settings as the baseline UndoZooming returns to
            // when a stack runs out; ZoomFactor is set to 1 within the ZoomFactorRestored bracket
            // first, so the baseline is unzoomed.
            this.XAxis.ZoomFactorRestored = true;
            this.XAxis.ZoomFactor = 1;
            this.XAxis.ZoomFactorRestored = false;
            this.XAxis.InitMaxValue = this.XAxis.MaxValue;
            this.XAxis.InitMinValue = this.XAxis.MinValue;
            this.XAxis.InitMajorTickSpacing=this.XAxis.MajorTickSpacing;
            this.XAxis.InitTicksPerLabel=this.XAxis.TickLabels.TicksPerLabel;
            this.YAxis.ZoomFactorRestored = true;
            this.YAxis.ZoomFactor = 1;
            this.YAxis.ZoomFactorRestored = false;
            this.YAxis.InitMaxValue = this.YAxis.MaxValue;
            this.YAxis.InitMinValue = this.YAxis.MinValue;
            this.YAxis.InitMajorTickSpacing=this.YAxis.MajorTickSpacing;
            this.YAxis.InitTicksPerLabel=this.YAxis.TickLabels.TicksPerLabel;
        }

        /// <summary>
        /// This method Resets Max and Min Values of XMax,XMin,YMax,YMin, XMaxFloat,XMinFloat,YMaxFloat and YMinFloat to maximum and
        /// minumum values.
        /// </summary>
        internal void ResetMinMax()
        {
            // Order matters: each float setter also writes its double field, so the doubles are
            // set afterward to leave them at double.MaxValue and double.MinValue rather than at
            // the float limits.
            XMinFloat = float.MaxValue;
            XMaxFloat = float.MinValue;
            YMinFloat = float.MaxValue;
            YMaxFloat = float.MinValue;
            XMin = double.MaxValue;
            XMax = double.MinValue;
            YMin = double.MaxValue;
            YMax = double.MinValue;
        }

        /// <summary>
        /// This method remains to resize graph control.
        /// </summary>
        internal void ChangeMarginTopByMarkerDisplay()
        {
            // Sets MarginTop to exactly 5 plus the title height plus the marker lines' height,
            // whether the margin was smaller or larger. Example: title 20, LineHeight 14.5 and
            // LineCount 3 give 5 + 20 + 43 = 68, the product truncated by the int cast.
            if (MarginTop < 5 + this.Title.Size.Height + (int)(this.MarkerDisplay.LineHeight * this.MarkerDisplay.LineCount))
            {
                MarginTop = 5 + this.Title.Size.Height + (int)(this.MarkerDisplay.LineHeight * this.MarkerDisplay.LineCount);
            }
            else
                if (MarginTop > 5 + this.Title.Size.Height + (int)(this.MarkerDisplay.LineHeight * this.MarkerDisplay.LineCount))
                {
                    MarginTop = 5 + this.Title.Size.Height + (int)(this.MarkerDisplay.LineHeight * this.MarkerDisplay.LineCount);
                }
            // The marker display's height is set to the same truncated line total, 43 in that
            // example, keeping its location and width.
            this.MarkerDisplay.Bound = new Rectangle(this.MarkerDisplay.Bound.Location, new Size(this.MarkerDisplay.Bound.Size.Width, (int)(this.MarkerDisplay.LineHeight * this.MarkerDisplay.LineCount)));
        }

        #endregion Methods
     
        #region Properties

        internal ContextMenu ContextMenuPlotArea
        {
            get
            {
                return m_contextMenu;
            }
            set
            {
                m_contextMenu = value;
            }
        }
        internal MenuItem MenuProperties
        {
            get
            {
                return cmProperties;
            }
            set
            {
                cmProperties = value;
            }
        }
        internal MenuItem MenuMkrProperties
        {
            get
            {
                return cmMkrProperties;
            }
            set
            {
                cmMkrProperties = value;
            }
        }
        internal MenuItem MenuParentTrace
        {
            get
            {
                return cmParentTrace;
            }
            set
            {
                cmParentTrace = value;
            }
        }
        internal MenuItem MenuMarker
        {
            get
            {
                return cmMarker;
            }
            set
            {
                cmMarker = value;
            }
        }
      
        internal GraphType GraphType
        {
            get
            {
                return m_graphType;
            }
            set
            {
                m_graphType = value;
            }
        }
        internal System.Collections.Stack XMinMaxStack
        {
            get
            {
                // Frames of five boxed values per push; PushXYMinMaxValue and UndoZooming both
                // depend on this layout.
                return m_xMinMaxStack;
            }
            set
            {
                m_xMinMaxStack = value;
            }
        }
        internal System.Collections.Stack YMinMaxStack
        {
            get
            {
                return m_yMinMaxStack;
            }
            set
            {
                m_yMinMaxStack = value;
            }
        }

        /// <summary>
        /// Ticking Style at verticle and horizontal edge of graticule
        /// <value>TickStyle accepts or returns a Tick style like an enumerated stype TickStyle.InsideMajor=1,
        /// OutsideMajor=2,InsideMinor=4,OutsideMinor=8,InOutMajor =InsideMajor | OutsideMajor,InOutMinor=InsideMinor | OutsideMinor
        /// </value>
        /// </summary>
        [Category("Graph")]
        [Description("Ticking Style at verticle and horizontal edge of graticule")]
        [DefaultValue(AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom)]
        internal AnchorStyles GraticuleTickStyle
        {
            get
            {
                return m_graticule.TickStyle;
            }
            set
            {
                // Forwards to the graticule and repaints only on change.
                if (m_graticule.TickStyle != value)
                {
                    m_graticule.TickStyle = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Griding Style at verticle and horizontal direction of graticule
        /// <value>GridStyle accepts or returns a grid style like an enumerated stype 
        /// GridStyle{None, Line, Dot, DashDotDotDash, DashDot,Dash, Cross,}
        /// </value>
        /// </summary>
        [DefaultValue(GridStyle.None),
        Category("Graph"),
        Description("Griding Style at verticle and horizontal direction of graticule")
        ]
        internal GridStyle GraticuleGridStyle
        {
            get
            {
                return m_graticule.GridStyle;
            }
            set
            {
                // Forwards the grid style to the graticule and repaints only on change.
                if (m_graticule.GridStyle != value)
                {
                    m_graticule.GridStyle = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The color of a line at the border of the PlotArea
        /// <value>GraticuleColor accepts or returns a color </value>
        /// </summary>
        [Category("Graph"),
        Description("Graticule Color indicate the color of border line and ticks at the boundary of PlotArea\t")
        ]
        internal Color GraticuleColor
        {
            get
            {
                return m_graticule.Color;
            }
            set
            {
                // Forwards the color to the graticule and repaints only on change; AxisColor also
                // writes this color.
                if (m_graticule.Color != value)
                {
                    m_graticule.Color = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// This property remains to check whether graph control property is set through code.
        /// </summary>
        internal bool SizeChangedByRuntime
        {
            get
            {
                return m_sizeChangedByRuntime;
            }
            set
            {
                if (m_sizeChangedByRuntime != value)
                {
                    m_sizeChangedByRuntime = value;
                }
            }
        }

        /// <summary>
        /// This property remains to check whether the size of graph control is changed during run time.
        /// </summary>
        internal bool BaseSizeChanged
        {
            get
            {
                return m_sizeChanged;
            }
            set
            {
                // Raised only for the duration of OnResize.
                if (m_sizeChanged != value)
                {
                    m_sizeChanged = value;
                }
            }
        }

        /// <summary>
        /// This property remains to save the size in the xml file.
        /// </summary>
        internal System.Drawing.Size SizeCodeSaved
        {
            get
            {
                return m_sizeCtl;
            }
            set
            {
                // Backs the base of the next OnResize delta, so assigning it changes how the next
                // resize is measured.
                if (m_sizeCtl != value)
                {
                    m_sizeCtl = value;
                }
            }
        }

        /// <summary>
        /// This property remains to draw a zoom box in zoom mode when mouse is moved.
        /// </summary>
        internal bool IsRectangleDrawnOnMouseMove
        {
            get
            {
                return m_isRectangleDrawnOnMouseMove;
            }
            set
            {
                // Assigning through the property repaints only the plot area bound, and only on
                // change.
                if (m_isRectangleDrawnOnMouseMove != value)
                {
                    m_isRectangleDrawnOnMouseMove = value;
                    Invalidate(this.PlotArea.Bound);
                }
            }
        }

        /// <summary>
        /// It remains to check wether the graph control is in design mode.
        /// </summary>
        internal bool IsDesignMode
        {
            get
            {
                return m_isDesignMode;
            }
            set
            {
                // Refreshed from DesignMode on every DrawBackground pass.
                m_isDesignMode = value;
            }
        }
        
        /// <summary>
        /// <see cref="TMFramework.DataVisualization.Scaler"/>
        /// Scaler
        /// </summary>
        internal Scaler Scaler
        {
            get
            {
                return m_scaler;
            }
            set
            {
                m_scaler = value;
            }
        }

        /// <summary>
        /// <see cref="TMFramework.DataVisualization.Marker"/>
        /// trackable Marker
        /// </summary>
        internal Marker TrackableMarker
        {
            get
            {
                return m_trackableMarker;
            }
            set
            {
                // Null while a modifier key has parked it; the wheel, arrow and drag handlers
                // check for null before use.
                m_trackableMarker = value;
            }
        }

        /// <summary>
        /// This property remains to get or set the Marker covered by mouse.
        /// </summary>
        internal Marker MouseCoveredMarker
        {
            get
            {
                return m_mouseCoveredMarker;
            }
            set
            {
                m_mouseCoveredMarker = value;
            }
        }

        /// <summary>
        /// Utility class for common utilities.
        /// </summary>
        internal Utility Utility
        {
            get
            {
                return m_utility;
            }
            set
            {
                m_utility = value;
            }
        }

        /// <summary>
        /// MouseMode
        /// <value>MouseInput accepts or returns a MouseModeinternal</value>
        /// </summary>
        [Description("TestOnly")]
        internal MouseModeInternal MouseModeInternal
        {
            get
            {
                return m_mouseModeInternal;
            }
            set
            {
                m_mouseModeInternal = value;
            }
        }

        /// <summary>
        /// Moving Marker Mode
        /// <value>MouseMovingMkrEnable accepts or returns a bool to specify MouseMovingMkrEnable or not </value>
        /// </summary>
        internal bool MouseMovingMkrEnabled
        {
            get
            {
                return m_mouseMovingMkrEnabled;
            }
            set
            {
                m_mouseMovingMkrEnabled = value;
            }
        }

        /// <summary>
        /// StartingDragTrace
        /// <value>DraggingMode</value>
        /// </summary>
        internal DraggingMode DraggingMode
        {
            get
            {
                return m_draggingMode;
            }
            set
            {
                // MoveMarker is the resting value that mouse release and key release return to.
                m_draggingMode = value;
            }
        }

        /// <summary>
        /// KeyPressedMode
        /// <value>KeyPress  accepts or returns a bool to specify  KeyPressed or not </value>
        /// </summary>
        internal KeyMode KeyMode
        {
            get
            {
                return m_keyMode;
            }
            set
            {
                m_keyMode = value;
            }
        }

        internal bool LeftShifted
        {
            get
            {
                return m_leftShifted;
            }
            set
            {
                m_leftShifted = value;
            }
        }

        /// <summary>
        /// <value>Color property</value>
        /// </summary>
        internal System.Drawing.Color ZoomBoxColor
        {
            get
            {
                // Shares its field with MouseDraggingBoxColor; drawing overwrites it with the
                // inverse-background color unless the plot background is black.
                return m_mouseDraggingPenColor;
            }
            set
            {
                m_mouseDraggingPenColor = value;
            }
        }

        /// <summary>
        /// display property and properties from x,y axis.
        /// </summary>
        internal PropertyDisplayOnMarker PropertyDisplayOnMarker
        {
            get
            {
                return m_pptForm;
            }
        }

        #region X and Y Bounds
        internal System.Drawing.Rectangle XTickLabelssBound
        {
            get
            {
                return m_xTickLabelssBound;
            }
            set
            {
                m_xTickLabelssBound = value;
            }
        }
        internal System.Drawing.Rectangle YTickLabelssBound
        {
            get
            {
                return m_yTickLabelssBound;
            }
            set
            {
                m_yTickLabelssBound = value;
            }
        }
        #endregion x and Y Bounds
        #region Data Plotting and ticking flags

        internal bool DataPlotted
        {
            get
            {
                return m_dataPlotted;
            }
            set
            {
                // Every assignment repaints, even when the value is unchanged.
                m_dataPlotted = value;
                Invalidate();
            }
        }

        /// <summary>
        /// This property remains to check wether the ticks repainted or not.
        /// </summary>
        internal bool IsTicking
        {
            get
            {
                return m_isTicking;
            }
            set
            {
                m_isTicking = value;
            }
        }

        /// <summary>
        /// This property remains to get or set the unbound minimum x value(FloatArray).
        /// </summary>
        internal float XMinFloat
        {
            get
            {
                return m_xMinFloat;
            }
            set
            {
                // Writing a float extreme also writes its double counterpart: assigning 1.5f here
                // makes XMin 1.5.
                XMin = m_xMinFloat = value;
            }
        }

        /// <summary>
        /// This property remains to get or set the unbound maximum x value(FloatArray).
        /// </summary>
        internal float XMaxFloat
        {
            get
            {
                return m_xMaxFloat;
            }
            set
            {
                XMax = m_xMaxFloat = value;
            }
        }

        /// <summary>
        /// This property remains to get or set the unbound minimum Y value(FloatArray)
        /// </summary>
        internal float YMinFloat
        {
            get
            {
                return m_yMinFloat;
            }
            set
            {
                YMin = m_yMinFloat = value;
            }
        }

        /// <summary>
        /// This property remains to get or set the unbound maximum Y value(FloatArray).
        /// </summary>
        internal float YMaxFloat
        {
            get
            {
                return m_yMaxFloat;
            }
            set
            {
                YMax = m_yMaxFloat = value;
            }
        }

        /// <summary>
        /// This property remains to get or set the unbound minimum x value for a DoubleArray.
        /// </summary>
        internal double XMin
        {
            get
            {
                return m_xMinDouble;
            }
            set
            {
                m_xMinDouble = value;
            }
        }

        /// <summary>
        /// This property remains to get or set the unbound maximum x value for a DoubleArray.
        /// </summary>
        internal double XMax
        {
            get
            {
                return m_xMaxDouble;
            }
            set
            {
                m_xMaxDouble = value;
            }
        }

        /// <summary>
        /// This property remains to get or set the unbound minimum Y value for a DoubleArray.
        /// </summary>
        internal double YMin
        {
            get
            {
                return m_yMinDouble;
            }
            set
            {
                m_yMinDouble = value;
            }
        }

        /// <summary>
        /// This property remains to get or set the unbound maximum Y value for a DoubleArray.
        /// </summary>
        internal double YMax
        {
            get
            {
                return m_yMaxDouble;
            }
            set
            {
                m_yMaxDouble = value;
            }
        }
        #endregion Data Plotting and ticking flags

        #region Sizing last incr Points and Flags

        internal int IncrPointsYGraph
        {
            get
            {
                return m_incrPoints;
            }
            set
            {
                m_incrPoints = value;
            }
        }

        internal bool IsSizing
        {
            get
            {
                return m_isSizing;
            }
            set
            {
                m_isSizing = value;
            }
        }
        #endregion Sizing last incr Points and Flags

        #region Mouse Dragging (Box) Pen and color
        /// <summary>
        /// color for mouse dragging box
        /// <value>ZoomBoxColor accepts or returns a bool to specify  ZoonBoxColor</value>
        /// </summary>
        internal System.Drawing.Color MouseDraggingBoxColor
        {
            get
            {
                return m_mouseDraggingPenColor;
            }
            set
            {
                m_mouseDraggingPenColor = value;
            }
        }

        /// <summary>
        /// Line style for mouse dragging box
        /// <value>ZoomBoxStyle accepts or returns a bool to specify  ZoomBoxStyle</value>
        /// </summary>
        internal DashStyle MouseDraggingBoxStyle
        {
            get
            {
                return m_mouseDraggingDashStyle;
            }
            set
            {
                m_mouseDraggingDashStyle = value;
            }
        }
        #endregion Mouse Dragging (Box) Pen and color

        #region Nos. of Markers added and their Thickness
        /// <summary>
        /// Counter for the marker number displayed on this control.
        /// <value>MarkerCount accepts or returns an int to specify </value>
        /// </summary>
		[Description(" Test !")]
		[DefaultValue(0)]
		[Category("Graph")]
		internal int MarkerCount
        {
            get
            {
                return m_mkrCnt;
            }
            set
            {
                m_mkrCnt = value;
            }
        }

        /// <summary>
        /// <value>MaxMkrThickness</value>
        /// </summary>
        internal int MaxMkrThickness
        {
            get
            {
                return m_maxMkrThickness;
            }
            set
            {
                m_maxMkrThickness = value;
            }
        }
        #endregion Nos. of Markers added and their Thickness

        /// <summary>
        /// This property remains to get or set the CultureInfo.
        /// </summary>
        internal CultureInfo CultureInfo
        {
            get
            {
                return m_ci;
            }
            set
            {
                m_ci = value;
            }
        }

        /// <summary>
        /// Factor value which times Delta on wheel when Zooming
        /// <value>ZoomDeltaFactor accepts or returns an double to specify ZoomDeltaFactor</value>
        /// </summary>
        [DefaultValue(0.01),
        Category("Graph"),
        Description(" Specifies the Factor value which times Delta on wheel when Zooming by rolling mouse wheel.")
        ]
        internal double ZoomDeltaFactor
        {
            get
            {
                return m_zoomDeltaFactor;
            }
            set
            {
                // Zero or negative values are refused and the previous factor kept; a message
                // appears only in the designer.
                if (value <= 0)
                {
                    if (DesignMode)
                    {
                        MessageBox.Show(ResMgr.GetString("RequirePositive"));
                    }
                }
                else
                {
                    m_zoomDeltaFactor = value;
                }
            }
        }

        /// <summary>
        /// This property remains to get or set the data source file with the data.
        /// This Property is for Polymorphism Purposes.
        /// </summary>
        [
        Category("Graph Data/Display Channels"),
        Description("Provide an OpenFileDialog Box to let you specify the path of a data source file containing static data if required plotting as reference."),
        DefaultValue(""),
        Editor(typeof(FileNameEditor), typeof(UITypeEditor))
        ]
        internal string DataSourceFile
        {
            get
            {
                return m_dataFile;
            }
            set
            {
                m_dataFile = value;
            }
        }

        /// <summary>
        /// This property remains to get or set the Specifies the quality of text rendering.
        /// </summary>
        [
        Category("Graph Appearance"),
        Description("Specifies the quality of text rendering.")
        ]
        internal TextRenderingHint TextRenderingHint
        {
            get
            {
                return m_textRenderHint;
            }
            set
            {
                // Repaints on every assignment; OnPaint applies the hint to its Graphics.
                m_textRenderHint = value;
                Invalidate();
            }
        }

        /// <summary>
        /// This property remains to get or set the axis color for x and y axis.
        /// </summary>
        [Category("Graph")]
        [Description("Specify the color of the XAxis and YAxis.")]
        [DefaultValue(typeof(Color), "Color.Silver")]
        internal Color AxisColor
        {
            get
            {
                return m_axisColor;
            }
            set
            {
                // On change, the same color goes to both axes and the graticule; the graticule can
                // still be recolored alone through GraticuleColor afterward.
                if (m_axisColor != value)
                {
                    m_axisColor = value;

                    // Update XAxis.
                    if (XAxis != null)
                    {
                        XAxis.Color = value;
                    }

                    // Update YAxis.
                    if (YAxis != null)
                    {
                        YAxis.Color = value;
                    }

                    // Update Graticule.
                    if (this.Graticule != null)
                    {
                        this.Graticule.Color = value;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// This property remains to get or set the property to determine if the graph was repainted earlier.
        /// </summary>
        internal bool LastInvalidated
        {
            get
            {
                return m_lastInvalidated;
            }
            set
            {
                m_lastInvalidated = value;
            }
        }

        /// <summary>
        /// Time at which the plot is initialized
        /// <see cref="System.DateTime"/>
        /// <value>InitPlotTime</value>
        /// </summary>
        internal System.DateTime InitPlotTime
        {
            get
            {
                return m_initPlotTime;
            }
            set
            {
                m_initPlotTime = value;
            }
        }

        /// <summary>
        /// This property remains to check No. of times this control is plotted.
        /// </summary>
        internal int PlotCnt
        {
            get
            {
                return m_plotCnt;
            }
            set
            {
                m_plotCnt = value;
            }
        }

        /// <summary>
        /// selected line PropertiesShownOnMarker for graph 
        /// <value>PropertiesShownOnMarker</value>
        /// </summary>
        internal bool PropertiesShownOnMarker
        {
            get
            {
                return m_propertiesShownOnMkr;
            }
            set
            {
                m_propertiesShownOnMkr = value;
            }
        }

        /// <summary>
        /// selected line border for graph 
        /// <see cref="TMFramework.DataVisualization.Line"/>
        /// <value>Border</value>
        /// </summary>
        [TypeConverter(typeof(LineConverter))
        , Description("Specifies the border apprearance for this Graphics object")
        , Category("Graph Appearance")]
        internal Line Border
        {
            get
            {
                return m_border;
            }
            set
            {
                // Drawn by DrawBorder only while its Visible is set; the setter repaints only on
                // change.
                if (m_border != value)
                {
                    m_border = value;
                    Invalidate();
                }
            }
        }
        #endregion Properties
    }
}
