/*
 * InitializeFields runs in a fixed order: default field values first, then the helper objects,
 * then the graph parts, then the context menu. The order matters. The plot size and caption
 * positions are computed from the margin fields, and each caption's LayOut reads the plot area, so
 * the plot area has to be placed before the captions are laid out. ZoomMenuItems builds each row
 * of zoom items for the three zoom submenus.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace Agilent.TMFramework.DataVisualization
{
    /// <summary>
    /// Builds the parts every graph shares: plot area, title, axes, graticule, information
    /// areas, scaler, zoom history and the context menu.
    /// </summary>
    abstract public partial class GraphBase
    {
        private void InitializeFields()
        {
            // The [DefaultValue] settings. Fields are set directly, because the property setters
            // move the parts that are built below.
            m_marginTop = 32;
            m_marginLeft = 78;
            m_marginBtm = 30;
            m_marginRight = 20;
            m_contextMenuEnabled = true;
            m_keyEnabled = true;
            m_mouseMode = MouseMode.EnableAll;
            m_mouseModeInternal = MouseModeInternal.EnableAll;
            m_zoomDeltaFactor = 0.01;
            m_axisColor = Color.Silver;
            m_smoothingMode = SmoothingMode.Default;
            m_graphType = GraphType.Base;
            m_dataFile = "";
            m_ci = CultureInfo.CurrentCulture;
            m_mouseDraggingPenColor = Color.Gray;
            m_mouseDraggingDashStyle = DashStyle.Dash;
            // No drag line or box is drawn until a mouse button goes down.
            m_draggingMode = DraggingMode.MoveMarker;

            m_scaler = new Scaler(this);
            m_border = new Line();
            m_xMinMaxStack = new Stack();
            m_yMinMaxStack = new Stack();
            m_trcNameTable = new Hashtable();
            m_mkrCmTable = new Hashtable();
            m_defaultMarkers = new MarkerCollection(this);
            // The extremes start at the values that mean no data, which AutoScale tests for.
            ResetMinMax();

            Graticule = new Graticule();

            // The plot size is the initial size less the margins. For example, 400×300 gives
            // 400-78-20 = 302 wide by 300-32-30 = 238 high.
            Size plotSize = new Size(m_initialSize.Width - m_marginLeft - m_marginRight, m_initialSize.Height - m_marginTop - m_marginBtm);
            PlotArea plotArea = new PlotArea();
            plotArea.ParentWidth = m_initialSize.Width;
            plotArea.ParentHeight = m_initialSize.Height;
            PlotArea = plotArea;
            // The plot area's top left is the margin corner, (78, 32) with the defaults.
            plotArea.LocationD = new Point(m_marginLeft, m_marginTop);
            plotArea.SizeD = plotSize;

            Caption title = new Caption();
            title.CaptionType = CaptionType.MainTitle;
            Title = title;
            XAxis = new XAxis();
            YAxis = new YAxis();
            foreach (Caption caption in new Caption[] { title, XAxis.Caption, YAxis.Caption })
            {
                caption.Top = m_marginTop;
                caption.Left = m_marginLeft;
                caption.Bottom = m_marginBtm;
                caption.Right = m_marginRight;
                // LayOut measures the caption and moves it to its alignment spot. The title, at
                // its default TopLeft, goes to x = MarginLeft (78 by default) and y = MarginTop -
                // height - 4, just above the plot area. While GraphType is still Base, a
                // non-X-axis caption at MiddleLeft goes to x = 25.
                caption.LayOut();
            }

            MarkerDisplay markerDisplay = new MarkerDisplay();
            // The marker display starts as a zero-height strip one pixel from the top, as wide as
            // the plot area and lined up with its left edge.
            markerDisplay.Location = new Point(m_marginLeft, 1);
            markerDisplay.Size = new Size(plotSize.Width, 0);
            MarkerDisplay = markerDisplay;

            // The legend column runs from x = 2 to 74, inside the 78-pixel left margin, and is as
            // tall as the plot area.
            TraceLegend = new TraceLegend(SystemColors.ControlLight, Color.Black, new Font("Microsoft Sans Serif", 8f),
                new Point(2, m_marginTop), new Size(72, plotSize.Height), false, new Line());

            // The context menu, in the order the ContextMenuOptions setter rebuilds it.
            m_autoscaleMenuItemX = new MenuItem("X", new EventHandler(OnAutoScaleClicked));
            m_autoscaleMenuItemY = new MenuItem("Y", new EventHandler(OnAutoScaleClicked));
            m_autoscaleMenuItemXY = new MenuItem("XY", new EventHandler(OnAutoScaleClicked));
            m_autoscaleMenuItem = new MenuItem("AutoScale", new MenuItem[] { m_autoscaleMenuItemX, m_autoscaleMenuItemY, m_autoscaleMenuItemXY });

            // Each row is one factor, from zoom in x10 to zoom out x10.
            string[] zoomTexts = new string[] { "Zoom In x10", "Zoom In x5", "Zoom In x2", "Zoom Out x2", "Zoom Out x5", "Zoom Out x10" };
            MenuItem[] zoomXY = ZoomMenuItems(zoomTexts, new EventHandler(OnZoomClicked));
            MenuItem[] zoomX = ZoomMenuItems(zoomTexts, new EventHandler(OnZoomXClicked));
            MenuItem[] zoomY = ZoomMenuItems(zoomTexts, new EventHandler(OnZoomYClicked));
            // Index i of each row matches zoomTexts[i], so m_zoom100000MenuItem is "Zoom In x10"
            // and m_zoom1MenuItem is "Zoom Out x10"; the x and y fields follow the same order.
            m_zoom100000MenuItem = zoomXY[0]; m_zoom10000MenuItem = zoomXY[1]; m_zoom1000MenuItem = zoomXY[2];
            m_zoom100MenuItem = zoomXY[3]; m_zoom10MenuItem = zoomXY[4]; m_zoom1MenuItem = zoomXY[5];
            m_zoom100000xMenuItem = zoomX[0]; m_zoom10000xMenuItem = zoomX[1]; m_zoom1000xMenuItem = zoomX[2];
            m_zoom100xMenuItem = zoomX[3]; m_zoom10xMenuItem = zoomX[4]; m_zoom1xMenuItem = zoomX[5];
            m_zoom100000yMenuItem = zoomY[0]; m_zoom10000yMenuItem = zoomY[1]; m_zoom1000yMenuItem = zoomY[2];
            m_zoom100yMenuItem = zoomY[3]; m_zoom10yMenuItem = zoomY[4]; m_zoom1yMenuItem = zoomY[5];
            m_zoomMenuItem = new MenuItem("Zoom");
            // Each submenu gets its own row of six items, and each row is wired to its own
            // handler.
            m_zoomMenuItem.MenuItems.Add(new MenuItem("XY", zoomXY));
            m_zoomMenuItem.MenuItems.Add(new MenuItem("X", zoomX));
            m_zoomMenuItem.MenuItems.Add(new MenuItem("Y", zoomY));

            m_undoZoomMenuItem = new MenuItem("Undo Zoom", new EventHandler(OnUndoZoomClicked));
            // Undo Zoom starts disabled while the zoom history stacks are still empty.
            m_undoZoomMenuItem.Enabled = false;
            m_printMenuItem = new MenuItem("Print", new EventHandler(OnPrintClicked));
            m_viewMarkerMenuItem = new MenuItem("View Marker");
            m_copyMenuItem = new MenuItem("Copy", new EventHandler(OnCopyClicked));
            m_saveMenuItem = new MenuItem("Save Image...", new EventHandler(OnSaveImageClicked));
            cmProperties = new MenuItem(ResMgr.GetString("Properties"), new EventHandler(OnPropertiesClicked));

            m_contextMenu = new ContextMenu(new MenuItem[] {
                m_autoscaleMenuItem, m_zoomMenuItem, m_undoZoomMenuItem, m_printMenuItem,
                m_viewMarkerMenuItem, m_copyMenuItem, m_saveMenuItem, cmProperties });
        }

        /// <summary>
        /// Builds one item per text, in the same order, all with the given handler; the handler
        /// learns which item was clicked from its sender argument. An empty texts array gives an
        /// empty row.
        /// </summary>
        private static MenuItem[] ZoomMenuItems(string[] texts, EventHandler handler)
        {
            MenuItem[] items = new MenuItem[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                items[i] = new MenuItem(texts[i], handler);
            }
            return items;
        }
    }
}
