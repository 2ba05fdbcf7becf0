/*
 * Enumerations shared by the data visualization namespace. The public ones set chart options such
 * as context menu items, mouse behavior, grid, marker shapes and scale. The internal ones name
 * graph kinds, drag and key modes, and caption targets. Several enums give a second name to an
 * existing value, so those names compare equal.
 */
namespace Agilent.TMFramework.DataVisualization
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;

    /// <summary>
    /// Flags lets these bits be combined with bitwise OR, and the Editor attribute has the designer
    /// edit the value through the named UITypeEditor.
    /// </summary>
    [Editor(typeof(CheckedListBoxFlagsEditor), typeof(UITypeEditor)), Flags]
    public enum ContextMenuOptions
    {
        /// <summary>
        /// 0x7f is the OR of the seven single-bit options below (1, 2, 4, 8, 0x10, 0x20, 0x40), so
        /// every option is set.
        /// </summary>
        ShowAll = 0x7f,
        [Description("Determines whether or not the Show View Marker menu item is available on the context menu.")]
        ShowViewMarker = 0x10,
        ShowAutoscale = 1,
        ShowCopy = 0x20,
        ShowPrint = 8,
        ShowSave = 0x40,
        ShowUndoZoom = 4,
        ShowZoom = 2
    }

    public enum CoordStyle
    {
        Linear,
        Log
    }

    internal enum CaptionType
    {
        MainTitle,
        XAxis,
        YAxis
    }

    internal enum DataSetType
    {
        Float,
        Double,
        Complex
    }

    internal enum DraggingMode
    {
        DrawLine,
        MoveMarker,
        DrawBox,
        Panning,
        SizeNW,
        SizeNE,
        SizeSW,
        SizeSE,
        SizeNSUp,
        SizeNSDown,
        SizeWELeft,
        SizeWERight,
        DrawVector
    }

    internal enum GraphType
    {
        YGraph,
        XYGraph,
        StripChart,
        WaveformGraph,
        ComplexGraph,
        MagnitudeSpectrumGraph,
        PhaseSpectrumGraph,
        Base,
        VectorGraph
    }

    public enum GridStyle
    {
        VerticalOnly,
        HorizontalOnly,
        Both,
        None
    }

    internal enum KeyMode
    {
        MoveMarker,
        Zooming,
        Panning
    }

    public enum MouseMode
    {
        MoveMarker,
        ZoomIn,
        Pan,
        EnableAll,
        Disabled,
        EnableMarker,
        /// <summary>
        /// These three aliases all hold value 1, the same as ZoomIn, so they are equal to ZoomIn.
        /// </summary>
        Zoom = ZoomIn,
        ZoomRegion = ZoomIn,
        ZoomButGraticule = ZoomIn
    }

    /// <summary>
    /// The members are ordered differently from MouseMode, so a numeric cast between the two maps
    /// wrongly: for example, 0 is Disabled here but MoveMarker there.
    /// </summary>
    internal enum MouseModeInternal
    {
        Disabled,
        ZoomIn,
        Pan,
        MoveMarker,
        EnableAll,
        LinkingMarker,
        SetDeltaMarker,
        ZoomOut,
        PanningByClick,
        MoveCursor
    }

    public enum ShapeSize
    {
        Large,
        Medium,
        Small,
        Smaller,
        Smallest,
        Regular = Medium
    }

    public enum ShapeStyle
    {
        Diamond,
        Box,
        Cross,
        Plus,
        UpTriangle,
        DownTriangle,
        RightTriangle,
        LeftTriangle,
        UpHome,
        DownHome,
        Splat,
        Circle,
        Star,
        None,
        Dot = Circle,
        Solid = Box,
        Triangle = UpTriangle
    }

    public enum LineDashStyle
    {
        /// <summary>
        /// Takes its value from DashStyle.Solid, so the member can be cast directly to
        /// System.Drawing.Drawing2D.DashStyle.
        /// </summary>
        Solid = System.Drawing.Drawing2D.DashStyle.Solid
    }

    public enum FillStyle
    {
        TraceColorWithHatchedPattern
    }
}
