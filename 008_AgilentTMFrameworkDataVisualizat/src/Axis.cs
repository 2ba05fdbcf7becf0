/*
 * Models one axis of a two-dimensional graph: its data range, coordinate style, tick and label
 * setup, autoscale margin and zoom state, and it repaints the owning Parent when a visible setting
 * changes. The MinValue and MaxValue setters carry most of the logic. They store the bound and
 * clear the autoscale flag when the bound no longer matches the one derived from the data. On
 * linear axes they keep major tick spacing between a pixel-based minimum and maximum, and on log
 * axes they coerce nonpositive bounds. They then apply any bound that was deferred earlier and
 * invalidate Parent. At run time a bound that would cross the other one is parked in a saved field
 * and a flag, and the opposite setter applies it later, so callers can set the two bounds in
 * either order. ZoomFactor, AutoScaleMargin, AutoScale and CoordStyle all change the range by
 * going back through these two setters, while MinV and MaxV write the fields directly.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.ComponentModel;


namespace Agilent.TMFramework.DataVisualization
{
    /// <summary>
    /// <para>
    /// Abstract the two-dimensional <c>Axis</c> of the <c>GraphControl</c>.
    /// The Axis is abstract to protect against adding more general Axes than
    /// what exists.  This class provides a general framework for
    /// features that all Axes should provide.
    /// </para>
    /// 
    /// This class provides functionality to configure and style
    /// the GraphControl's Axes.  It offers the features for configuring
    /// the <c>Ticks</c>, <c>Labels</c>, and colors for the Axes.
    /// </summary>
    public abstract class Axis : Line
    {
        #region private members

        /// <summary>
        /// Default for m_logCycle; the constructor copies it and LogCycle exposes it without any
        /// validation.
        /// </summary>
        internal const int LOGCYCLE = 4;
        /// <summary>
        /// The caption's CaptionType is kept in step with the axis orientation by both the IsAxisX
        /// setter and the Caption setter.
        /// </summary>
        private Caption m_caption; 

        private int m_logCycle; 
        private bool m_isLoopBreakByTicksPerLabelSet; 
        private bool m_ticksPerLabelIsSet; 
        /// <summary>
        /// Autoscale margin as a whole-number percentage of the data span, limited to 0..31 by
        /// AutoScaleMargin; it is added below the data minimum and above the data maximum.
        /// </summary>
        private int m_autoScaleMargin; 
        /// <summary>
        /// Pixel positions of the axis ends, held here for callers; GetMinPix and GetMaxPix compute
        /// candidate values from the parent's margins and plot area.
        /// </summary>
        private int m_minPix; 
        private int m_maxPix; 
        /// <summary>
        /// Set whenever MinValue or MaxValue stores a new bound; it is read and cleared only
        /// through NeedRescale.
        /// </summary>
        private bool m_needRescale; 
        internal int m_labelMinSpacing; 
        internal bool m_isInitialDraw;      //indicating whether it is the first draw

        /// <summary>
        /// Current upper bound in data units; in log style the setters may replace it with a
        /// coerced positive value.
        /// </summary>
        private double m_maxValue; 
        /// <summary>
        /// Baseline maximum: ShouldSerializeMaxValue compares against it, and the span m_initMax -
        /// m_initMin is the numerator of the zoom factor computed from min/max changes.
        /// </summary>
        private double m_initMax; 

        /// <summary>
        /// log10 of the upper bound, recomputed whenever the axis is in log style and a bound or
        /// the style changes; its start value of 2 goes with the default maximum of 100.
        /// </summary>
        private double m_logMax; 

        /// <summary>
        /// The ZoomFactor setter divides this by the factor to get the new MaxValue; InitMaxValue
        /// and ResetZoomFactor rewrite it.
        /// </summary>
        private double m_zoomStartMax; 

        /// <summary>
        /// Current lower bound in data units; it must stay below m_maxValue, which the setters
        /// enforce by throwing or deferring.
        /// </summary>
        private double m_minValue; 
        /// <summary>
        /// Baseline minimum for serialization and for the zoom-factor span; InitMinValue also moves
        /// m_zoomStartMin with it.
        /// </summary>
        private double m_initMin; 

        /// <summary>
        /// log10 of the lower bound while in log style; it starts at -1 and is recomputed together
        /// with m_logMax.
        /// </summary>
        private double m_logMin;

        /// <summary>
        /// The ZoomFactor setter divides this by the factor to get the new MinValue.
        /// </summary>
        private double m_zoomStartMin; 
        
        /// <summary>
        /// Captured from MajorTick in the constructor, so it holds MajorTick's own default spacing
        /// unless InitMajorTickSpacing is set later.
        /// </summary>
        private double m_initMajorTickSpacing;
        /// <summary>
        /// Captured from TickLabels in the constructor in the same way as the initial spacing.
        /// </summary>
        private int m_initTicksPerLabel;

        //these parameters assist saving inputed MaxValue and MinValue
        //being used in Set MaxValue and MinValue 
        private double m_savedMaxV; 
        /// <summary>
        /// A pending bound that was rejected because it crossed the other bound; double.MinValue
        /// here and double.MaxValue in m_savedMaxV mean nothing is pending.
        /// </summary>
        private double m_savedMinV; 
        /// <summary>
        /// Set by the MinValue setter at run time when the requested minimum is not below MaxValue;
        /// the MaxValue setter then applies m_savedMinV after storing the new maximum, or throws if
        /// it still does not fit.
        /// </summary>
        private bool m_setMinAfterMaxNeeded; 
        /// <summary>
        /// The counterpart flag: set by MaxValue, consumed by MinValue, which applies m_savedMaxV.
        /// </summary>
        private bool m_setMaxAfterMinNeeded; 
                
        /// <summary>
        /// Exposed as MinMaxChangedByZoom. While true, each MinValue and MaxValue assignment
        /// recomputes m_zoomFactor from the baseline span over the new span, and the ZoomFactor
        /// setter does not push bounds back.
        /// </summary>
        private bool m_zoomFactorSetByMinMax; 
        /// <summary>
        /// While true, the ZoomFactor setter only stores the number and leaves MinValue and
        /// MaxValue alone.
        /// </summary>
        private bool m_zoomFactorRestored; 
        /// <summary>
        /// Selects the X or the Y side of everything taken from Parent: data extents, pixel scaler,
        /// plot width or height, graticule color and caption type.
        /// </summary>
        private bool m_isAxisX; 
        /// <summary>
        /// Ratio of the baseline span to the current span. For example, a baseline of 0..100 viewed
        /// as 0..50 gives 2.
        /// </summary>
        private double m_zoomFactor; 

        //setting axis at the center
        private bool m_isCenter; 

        // axis properties
        private CoordStyle m_coordStyle; 
        /// <summary>
        /// Autoscale flag. The bound setters clear it in design mode, before data is plotted, and
        /// whenever a new bound differs from the data extent plus margin.
        /// </summary>
        private bool m_isAutoScale; 
        
        // tick properties
        private MajorTick m_majorTick; 
        
        // label properties
        private TickLabels m_tickLabels; 

        // TickMarginDelta is the total value that needed to be added to
        // the value set by the user for changing the MaxPix. 
        // It's gonna add in Draw() right before using MaxPix. 
        private int m_tickMarginDelta; 

        // the length of the MinorTicks measured in pixels
        private int m_minorTickLength; 
        /// <summary>
        /// Besides the drawing count, this feeds the spacing rule in the bound setters: a major
        /// interval must cover at least 2 pixels per minor tick.
        /// </summary>
        private int m_minorTicksPerMajorTick; 

        //a class that provides assisting functions
        private Utility m_utility; 

        //a boolean that indicates whether it's changed from Linear to Log scale the first time
        private bool m_linearChangedToLog; 

        //a boolean that indicates whether it's changed from Log to Linear scale the first time
        private bool m_logChangedToLinear; 

        //the Min/Max value prior to Log scal conversion
        private double m_preLogMinValue; 
        private double m_preLogMaxValue; 
        /// <summary>
        /// Last measured tick label size, stored and returned unchanged for callers.
        /// </summary>
        private SizeF m_previousLabelSize;
        #endregion

        /// <summary>
        /// A linear axis from 0 to 100 with major ticks every 25 data units, 6 pixels long, and
        /// five 3-pixel minor ticks between them.
        /// </summary>
        protected Axis()
        {
            // The helper supplies the Round method that snaps adapted tick spacings.
            m_utility = new Utility();
            m_caption = new Caption();
            // MajorTick and TickLabels receive this axis as their owner so they can read its
            // settings back.
            m_majorTick = new MajorTick(this);
            m_tickLabels = new TickLabels(this);
            m_coordStyle = CoordStyle.Linear;
            m_logCycle = LOGCYCLE;
            // Chained assignment gives the current, baseline and zoom-start minimum the same
            // value, so a fresh axis reports a zoom factor of 1 and nothing to serialize.
            m_minValue = m_initMin = m_zoomStartMin = 0;
            m_maxValue = m_initMax = m_zoomStartMax = 100;
            m_logMin = -1;
            m_logMax = 2;
            // Runs after MajorTick and TickLabels are built, because the initial values are read
            // from those objects.
            m_initMajorTickSpacing = m_majorTick.Spacing;
            m_initTicksPerLabel = m_tickLabels.TicksPerLabel;
            // Sentinels meaning no deferred bound; the deferred-bound checks in the setters
            // compare against exactly these values.
            m_savedMaxV = double.MaxValue;
            m_savedMinV = double.MinValue;
            m_zoomFactor = 1;
            m_minorTickLength = 3;
            m_minorTicksPerMajorTick = 5;
            m_labelMinSpacing = 4;
            m_isInitialDraw = true;
        }

        #region public members
        /// <summary>
        /// Spacing between major ticks 
        /// </summary> 
        [DefaultValue(25d)]
        [Description("Spacing in DataValue units between Major Ticks.")]
        public double MajorTickSpacing
        {
            get
            {
                return MajorTick.Spacing;
            }
            set
            {
                // Zero and negative spacings are rejected because the tick-walking and spacing
                // rules elsewhere divide the range by this interval.
                if(value <=0)
                {
                    throw new ArgumentOutOfRangeException(ResMgr.GetString("RequirePositive"));
                }

                MajorTick.Spacing = value;
            }
        } 

        /// <summary>
        /// length of major ticks in pixel, default is 6 
        /// </summary> 
        [DefaultValue(6)]
        [Description("The length of the Major Ticks measured in pixels.")]
        public int MajorTickLength 
        {
            get
            {
                return MajorTick.Length;
            } 
            set
            {
                // A length of 0 is accepted; only negative values throw.
                if(value < 0)
                    throw new ArgumentException(ResMgr.GetString("NoLessThan0"));
                else
                {
                    // The value is written only when it changes, so the MajorTick setter does not
                    // run for repeated assignments.
                    if (MajorTick.Length != value)
                    {
                        MajorTick.Length = value; 
                    }
                }
            }
        } 

        /// <summary>
        /// Color of the Axis
        /// </summary> 
        [CategoryAttribute("The Appearance")]
        public override Color Color
        {
            get
            {
                return base.Color;
            } 
            set
            {
                // Returning early on an unchanged color avoids rewriting the graticule color and
                // forcing a repaint.
                if(base.Color==value)
                {
                    return;
                }
                base.Color = value;
                if (Parent != null) 
                {
                    // The axis color is mirrored into the matching graticule color (X or Y), so
                    // grid and axis stay the same color.
                    if (IsAxisX) 
                    {
                        Parent.Graticule.XColor = value;
                    } 
                    else 
                    {
                        Parent.Graticule.YColor = value;
                    } 
                    Parent.Invalidate(); 
                } 
            }
        } 

        /// <summary>
        /// only used by Axis, ignore it!!! 
        /// </summary> 
        [Description("MajorTick's configuration.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        internal MajorTick MajorTick 
        {
            get
            {
                return m_majorTick;
            } 
            set
            {
                // The back reference is set before the comparison, so even reassigning the same
                // instance re-links it to this axis; only a different instance triggers a repaint.
                value.ParentAxis = this;
                if(this.m_majorTick!=value) 
                {
                    m_majorTick = value; 
                    if(Parent !=null)
                    {
                        Parent.Invalidate();
                    }
                }
            }
        } 

        /// <summary>
        /// abstracting the TickLabel Object
        /// </summary> 
        /// 
        [Description("The Label configuration for Ticks.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TickLabels TickLabels 
        {
            get
            {
                return m_tickLabels; 
            }
            set
            {
                // Both the incoming and the current TickLabels are pointed at this axis, and the
                // current one takes the incoming TicksPerLabel before the reference comparison.
                // Assigning the same instance therefore still runs that TicksPerLabel setter.
                value.ParentAxis = this;
                m_tickLabels.ParentAxis = this;
                m_tickLabels.TicksPerLabel = value.TicksPerLabel;

                if(m_tickLabels != value)
                {
                    m_tickLabels = value; 
                    if(Parent !=null)
                    {
                        Parent.Invalidate();
                    }
                }
            }
        } 

        /// <summary>
        /// The Caption (title) of the Axis.
        /// </summary> 
        /// 
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("The Axis Caption is drawn beside the Axis. It is the title.")]
        public Caption Caption 
        {
            get
            {
                return m_caption; 
            }
            set
            {
                // The caption gets the parent before the identity check. Only a new instance has
                // its CaptionType derived from IsAxisX and causes a repaint.
                value.Parent = this.Parent;

                if(m_caption != value)
                {
                    if (IsAxisX) 
                    {
                        value.CaptionType = CaptionType.XAxis; 
                    } 
                    else 
                    {
                        value.CaptionType = CaptionType.YAxis; 
                    } 
                    m_caption = value; 
               
                    if(Parent !=null)
                    {
                        Parent.Invalidate();
                    }
                }
            }
            
        } 

        /// <summary>
        /// This property gets and sets the MinValue data value of the Axis.
        /// </summary> 
        [Description("Minimum data value setting for the Axes in the PlotArea.")]
        public double MinValue
        {
            get
            {
                return m_minValue; 
            }
            set
            {
                // deltaV is the data span of one pixel, tickDelta the smallest allowed major
                // spacing and tempDelta the largest; they feed the linear-style spacing adaptation
                // below.
                double deltaV = 1, tickDelta = 1, tempDelta = 1; 
                // mO1F/mI1F record that the lower-limit adjustment ran for X/Y, so the upper-limit
                // enlargement is skipped in the same call; mO2F/mI2F are set by the upper-limit
                // branch.
                bool mO1F = false, mI1F = false, mO2F = false, mI2F = false; 

                //revise the parameter valueDelta
                if(m_zoomFactorSetByMinMax)
                {
                    // Runs before the bound is validated. For example, with a baseline of 0..100,
                    // MaxValue 100 and a new minimum of 50, the factor becomes 100 / (100 - 50) =
                    // 2.
                    m_zoomFactor = (m_initMax - m_initMin) / (m_maxValue - value); 
                } 

                //maintain ideal situation, i.e. m_min < m_max
                if (value >= MaxValue) 
                {
                    if(Parent!=null)
                    {
                        if(Parent.IsDesignMode)
                        {
                            if (value >= MaxValue)
                            {
                                throw new System.ArgumentException(ResMgr.GetString("MinNoLessThanMax"));
                            }
                        }
                        else //m_max is changed after m_min, so a flag set for m_max
                        {
                            // Example: with a range of 0..100, setting MinValue = 150 parks 150. A
                            // later MaxValue = 200 stores 200 and then installs 150 as the
                            // minimum.
                            m_savedMinV = value; 
                            m_setMinAfterMaxNeeded = true; 
                            return; 
                        }
                    }
                }
                // set min value 
                else 
                {
                    // The field is stored before the checks below, because they read MinValue and
                    // MaxValue back.
                    m_minValue = value;
                    m_needRescale = true; 

                    if(Parent !=null) 
                    {
                        // Clears the scaler's truncation markers for this axis and the shared one,
                        // because the range has changed.
                        ResetValueTruncated(); 

                        // In design mode, or before any trace is plotted, an explicit minimum
                        // turns autoscale off.
                        if(Parent.IsDesignMode || !Parent.DataPlotted) 
                        {
                            if(m_isAutoScale) 
                            {
                                m_isAutoScale = false; 
                            } 
                        } 

                        // After plotting, autoscale stays on only if the new minimum equals the
                        // data minimum less the margin exactly. For example, with XMin 10, XMax
                        // 110 and margin 5, only 10 - 5*100/100 = 5 keeps it.
                        if(Parent.DataPlotted)  
                        {
                            if(IsAxisX)
                            {
                                if(m_isAutoScale && this.MinValue != Parent.XMin - m_autoScaleMargin * (Parent.XMax - Parent.XMin) / 100)
                                {
                                    m_isAutoScale = false; 
                                } 
                            } 
                            else 
                            {
                                if(m_isAutoScale && this.MinValue != Parent.YMin - m_autoScaleMargin * (Parent.YMax - Parent.YMin) / 100)
                                {
                                    m_isAutoScale = false; 
                                } 
                            } 
                        } 

                        // Linear style keeps the major spacing between two limits measured in
                        // pixels. The low limit is 2 pixels per minor tick. For example, 5 minor
                        // ticks at 0.5 units per pixel give a floor of 2*5*0.5 = 5 units.
                        if(CoordStyle == CoordStyle.Linear)
                        {
                            if(IsAxisX)
                            {
                                deltaV = Parent.Scaler.XPixToXDelta(1);
                                tickDelta = 2 * MinorTicksPerMajorTick * deltaV;

                                // Too dense: the old spacing is saved so it can be restored later,
                                // and the floor, passed through Utility.Round with the labels'
                                // significant digits, becomes the new spacing.
                                if (this.MajorTick.Spacing < tickDelta && !mO2F)
                                {
                                    this.MajorTick.SpacingB4AutoMagicOut = this.MajorTick.Spacing;
                                    tickDelta = m_utility.Round(tickDelta, TickLabels.SignificantDigit, true);


                                    this.MajorTick.Spacing = tickDelta;
                                    this.MajorTick.AutoMagicIsOut = true;
                                    mO1F = true;
                                }
                                else if (this.MajorTick.AutoMagicIsOut && !mO2F && MajorTick.SpacingB4AutoMagicOut >= tickDelta)
                                {
                                    this.MajorTick.Spacing = this.MajorTick.SpacingB4AutoMagicOut;
                                    this.MajorTick.AutoMagicIsOut = false;
                                    mO1F = true;
                                }

                                // The high limit is half of the usable width (width minus 2
                                // pixels, integer division), converted to data units. For example,
                                // width 302 gives 150 pixels.
                                tempDelta = Parent.Scaler.XPixToXDelta((Parent.PlotArea.ScalingBound.Size.Width - 2) / 2);
                                // Too sparse: the spacing is saved and replaced by a third of the
                                // usable width (100 pixels in the example above), rounded the same
                                // way. The branch is skipped if the floor branch already changed
                                // the spacing in this call.
                                if (this.MajorTick.Spacing > tempDelta && !mO1F)
                                {
                                    this.MajorTick.SpacingB4AutoMagicIn = this.MajorTick.Spacing;
                                    tempDelta = Parent.Scaler.XPixToXDelta((Parent.PlotArea.ScalingBound.Size.Width - 2) / 3);
                                    tempDelta = m_utility.Round(tempDelta, this.TickLabels.SignificantDigit, false);

                                    this.MajorTick.Spacing = tempDelta;
                                    this.MajorTick.AutoMagicIsIn = true;
                                    mO2F = true;
                                }
                                else if (this.MajorTick.AutoMagicIsIn && this.MajorTick.SpacingB4AutoMagicIn <= tempDelta)
                                {
                                    this.MajorTick.Spacing = this.MajorTick.SpacingB4AutoMagicIn;
                                    this.MajorTick.AutoMagicIsIn = false;
                                    mO2F = true;
                                }
                            }
                            else
                            {
                                // The Y axis repeats the same rules using the plot height and the
                                // Y pixel-to-data conversion.
                                deltaV = Parent.Scaler.YPixToYDelta(1);
                                tickDelta = 2 * MinorTicksPerMajorTick * deltaV;
                                if (this.MajorTick.Spacing < tickDelta && !mI2F)
                                {
                                    this.MajorTick.SpacingB4AutoMagicOut = this.MajorTick.Spacing;
                                    tickDelta = m_utility.Round(tickDelta, TickLabels.SignificantDigit, true);
                                    this.MajorTick.Spacing = tickDelta;

                                    this.MajorTick.AutoMagicIsOut = true;
                                    mI1F = true;
                                }
                                else if (this.MajorTick.AutoMagicIsOut && !mI2F && MajorTick.SpacingB4AutoMagicOut >= tickDelta)
                                {
                                    this.MajorTick.Spacing = this.MajorTick.SpacingB4AutoMagicOut;
                                    this.MajorTick.AutoMagicIsOut = false;

                                    mI1F = true;
                                }

                                tempDelta = Parent.Scaler.YPixToYDelta((Parent.PlotArea.ScalingBound.Size.Height - 2) / 2);

                                if (this.MajorTick.Spacing > tempDelta && !mI1F)
                                {
                                    MajorTick.SpacingB4AutoMagicIn = this.MajorTick.Spacing;
                                    tempDelta = Parent.Scaler.YPixToYDelta((Parent.PlotArea.ScalingBound.Size.Height - 2) / 3);
                                    tempDelta = m_utility.Round(tempDelta, this.TickLabels.SignificantDigit, false);

                                    this.MajorTick.Spacing = tempDelta;
                                    this.MajorTick.AutoMagicIsIn = true;
                                    mI2F = true;
                                }
                                else if (this.MajorTick.AutoMagicIsIn && MajorTick.SpacingB4AutoMagicIn <= tempDelta)
                                {
                                    this.MajorTick.Spacing = this.MajorTick.SpacingB4AutoMagicIn;
                                    this.MajorTick.AutoMagicIsIn = false;

                                    mI2F = true;
                                }
                            }
                        } 
                        else if (m_coordStyle == CoordStyle.Log) 
                        {
                            // A log axis cannot show nonpositive values. If only the minimum is
                            // nonpositive, it is remembered and replaced with 10^(trunc(log10 max)
                            // - 3). For example, max 500 gives trunc(2.69) = 2, so the minimum
                            // becomes 10^-1 = 0.1.
                            if (MaxValue > 0)
                            {
                                if (MinValue <= 0)
                                {
                                    MinValuePreLogScaling = MinValue; 
                                    m_minValue = System.Math.Pow(10, (int)System.Math.Log10(MaxValue) - 3); 
                                    // For a maximum below 1 the spacing is reset from the
                                    // truncated exponent. For example, max 0.5 gives log10 -0.30,
                                    // truncated to 0, so the spacing becomes 10^0/10 = 0.1.
                                    if (MaxValue < 1)
                                    {
                                        MajorTick.Spacing = (System.Math.Pow(10, (int)System.Math.Log10(MaxValue))) / 10; 
                                    } 
                                }
                            } 
                            else 
                            {
                                // When the maximum is not positive, both bounds are remembered and
                                // replaced with 1e-6 and 1e-3. The spacing is then derived from
                                // the replaced maximum, because MaxValue now reads 0.001.
                                MinValuePreLogScaling = MinValue; 
                                m_minValue = 0.000001; 
                                MaxValuePreLogScaling = MaxValue; 
                                m_maxValue = 0.001; 
                                MajorTick.Spacing = (System.Math.Pow(10, (int)System.Math.Log10(MaxValue)))/ 10; 
                            }
                        } 

                        // Applies a maximum parked earlier by the MaxValue setter. It is written
                        // straight to the field, so it skips the autoscale and spacing checks
                        // above.
                        if (m_setMaxAfterMinNeeded) 
                        {
                            if (m_savedMaxV != double.MaxValue && m_savedMaxV > m_minValue)
                            {
                                m_maxValue = m_savedMaxV; 
                            } 
                            else 
                            {
                                // The parked maximum still does not exceed the new minimum, so an
                                // ArgumentException reports both values with < or =. m_minValue
                                // keeps the new value, and the pending flag is left set because
                                // the reset lines are not reached.
                                if (IsAxisX) 
                                {
                                    if(m_savedMaxV < m_minValue)
                                    {
                                        throw new ArgumentException(ResMgr.GetString("XAxis") + ResMgr.GetString("Setting") + ResMgr.GetString("MaxValue") 
                                            + ":" + m_savedMaxV + "<" + ResMgr.GetString("MinValue") + ":" + m_minValue);
                                    }
                                    else
                                    {
                                        throw new ArgumentException(ResMgr.GetString("XAxis") + ResMgr.GetString("Setting") + ResMgr.GetString("MaxValue") 
                                            + ":" + m_savedMaxV + " = " + ResMgr.GetString("MinValue") + ":" + m_minValue);
                                    }
                                } 
                                else 
                                {
                                    if (m_savedMaxV < m_minValue)
                                    {
                                        throw new ArgumentException(ResMgr.GetString("YAxis") + ResMgr.GetString("Setting") + ResMgr.GetString("MaxValue") 
                                            + ":" + m_savedMaxV + " < " + ResMgr.GetString("MinValue") + ":" + m_minValue);
                                    }
                                    else
                                    {
                                        throw new ArgumentException(ResMgr.GetString("YAxis") + ResMgr.GetString("Setting") + ResMgr.GetString("MaxValue") 
                                            + ":" + m_savedMaxV + " = " + ResMgr.GetString("MinValue") + ":" + m_minValue);
                                    }
                                } 
                            } 
                            // Restores the no-pending sentinel and the flag after a successful
                            // apply.
                            m_savedMaxV = double.MaxValue; 
                            m_setMaxAfterMinNeeded = false; 
                        } 
                        // Runs after any deferred bound is applied, so the log bounds describe the
                        // final pair.
                        if (m_coordStyle == CoordStyle.Log)
                        {
                            LogMin = System.Math.Log10(MinValue); 
                            LogMax = System.Math.Log10(MaxValue); 
                        }

                        Parent.Invalidate();
                    } // end of parent != null 
                } 
            }
        } 

        /// <summary> 
        /// This method determines whether the MinValue property should be persisted
        /// in the control's source.  
        /// </summary>
        private bool ShouldSerializeMinValue() 
        {
            // The designer persists MinValue only when it differs from the baseline, which is 0
            // unless InitMinValue has changed it.
            if (m_minValue != m_initMin) 
            {
                return true; 
            } 
            return false; 
        } 

        /// <summary>
        /// This property sets and gets the MaxValue data value of the Axis.
        /// </summary> 
        [Description("Maximum data value setting for the Axes in the PlotArea.")]
        public double MaxValue
        {
            get
            {
                return m_maxValue;   
            }
            set
            {
                double deltaV = 1, tickDelta = 1, tempDelta = 1;
                bool mO1F = false, mI1F = false, mO2F = false, mI2F = false;


                // revise the parameter valueDelta 
                if (m_zoomFactorSetByMinMax) 
                {
                    // Same recomputation as in MinValue. For example, a baseline of 0..100 with
                    // minimum 0 and a new maximum of 25 gives 100/25 = 4.
                    m_zoomFactor = (m_initMax - m_initMin) / (value - m_minValue); 
                } 

                // make sure that MaxV > Minv
                if (value <= this.MinValue) // m_max is changed after m_min
                {
                    if (Parent != null)
                    {
                        if (Parent.IsDesignMode) 
                        {
                            if (value <= MinValue) 
                            { 
                                throw new System.ArgumentException(ResMgr.GetString("MaxNoGreaterThanMin")); 
                            } 
                        } 
                        else 
                        {
                            m_savedMaxV = value; 
                            m_setMaxAfterMinNeeded = true; 
                            return; 
                        } 
                    }
                } 
                else 
                {
                    // The field is stored first so the autoscale test and the spacing rules below
                    // see the new maximum.
                    this.m_maxValue = value; 
                    m_needRescale = true; 

                    if(Parent !=null)
                    {
                        ResetValueTruncated(); 

                        //design mode or not drawn at all 
                        if(Parent.IsDesignMode || !Parent.DataPlotted) 
                        {
                            if(m_isAutoScale) 
                            {
                                m_isAutoScale = false; 
                            } 
                        } 

                        // After plotting, autoscale survives only for the exact data maximum plus
                        // margin. For example, with YMin 0, YMax 50 and margin 10, only 50 +
                        // 10*50/100 = 55 keeps it.
                        if (Parent.DataPlotted) 
                        {
                            if (IsAxisX) 
                            {
                                if (m_isAutoScale && MaxValue != Parent.XMax + m_autoScaleMargin * (Parent.XMax - Parent.XMin) / 100) 
                                {
                                    m_isAutoScale = false; 
                                } 
                            } 
                            else 
                            {
                                if (m_isAutoScale && MaxValue != Parent.YMax + m_autoScaleMargin * (Parent.YMax - Parent.YMin) / 100) 
                                {
                                    m_isAutoScale = false; 
                                } 
                            } 
                        } 

                        // The spacing limits are the same as in MinValue: at least 2 pixels per
                        // minor tick, and at most half the usable width or height, with the saved
                        // spacing restored once it fits again.
                        if (CoordStyle == CoordStyle.Linear) 
                        {
                            if (IsAxisX) 
                            {
                                deltaV = Parent.Scaler.XPixToXDelta(1); 
                                tickDelta = 2 * MinorTicksPerMajorTick * deltaV; 
                                if (this.MajorTick.Spacing < tickDelta && !mO2F) 
                                {
                                    this.MajorTick.SpacingB4AutoMagicOut = this.MajorTick.Spacing; 

                                    tickDelta = m_utility.Round(tickDelta, TickLabels.SignificantDigit, true); 

                                    this.MajorTick.Spacing = tickDelta; 

                                    this.MajorTick.AutoMagicIsOut = true; 
                                    mO1F = true; 
                                } 
                                else if (this.MajorTick.AutoMagicIsOut && !mO2F && MajorTick.SpacingB4AutoMagicOut >= tickDelta)
                                {
                                    this.MajorTick.Spacing = this.MajorTick.SpacingB4AutoMagicOut; 
                                    this.MajorTick.AutoMagicIsOut = false; 
                                    mO1F = true; 
                                } 

                                tempDelta = Parent.Scaler.XPixToXDelta((Parent.PlotArea.ScalingBound.Size.Width - 2) / 2); 
                                if (this.MajorTick.Spacing > tempDelta && !mO1F) 
                                {
                                    this.MajorTick.SpacingB4AutoMagicIn = this.MajorTick.Spacing; 
                                    tempDelta = Parent.Scaler.XPixToXDelta((Parent.PlotArea.ScalingBound.Size.Width - 2) / 3); 
                                    tempDelta = m_utility.Round(tempDelta, TickLabels.SignificantDigit, false); 

                                    this.MajorTick.Spacing = tempDelta; 
                                    this.MajorTick.AutoMagicIsIn = true; 
                                    mO2F = true; 
                                } 
                                else if (this.MajorTick.AutoMagicIsIn && MajorTick.SpacingB4AutoMagicIn <= tempDelta) 
                                {
                                    this.MajorTick.Spacing = this.MajorTick.SpacingB4AutoMagicIn; 
                                    this.MajorTick.AutoMagicIsIn = false; 
                                    mO2F = true; 
                                } 
                            } 
                            else 
                            {
                                deltaV = Parent.Scaler.YPixToYDelta(1); 
                                tickDelta = 2 * MinorTicksPerMajorTick * deltaV; 
                                
                                if (this.MajorTick.Spacing < tickDelta && !mI2F) 
                                {
                                    this.MajorTick.SpacingB4AutoMagicOut = this.MajorTick.Spacing; 
                                    tickDelta = m_utility.Round(tickDelta, TickLabels.SignificantDigit, true); 
                                    this.MajorTick.Spacing = tickDelta; 

                                    this.MajorTick.AutoMagicIsOut = true; 
                                    mI1F = true; 
                                } 
                                else if (this.MajorTick.AutoMagicIsOut && !mI2F && MajorTick.SpacingB4AutoMagicOut >= tickDelta) 
                                {
                                    this.MajorTick.Spacing = this.MajorTick.SpacingB4AutoMagicOut; 
                                    this.MajorTick.AutoMagicIsOut = false; 

                                    mI1F = true; 
                                } 

                                tempDelta = Parent.Scaler.YPixToYDelta((Parent.PlotArea.ScalingBound.Size.Height - 2) / 2); 

                                if (this.MajorTick.Spacing > tempDelta && !mI1F) 
                                {
                                    MajorTick.SpacingB4AutoMagicIn = this.MajorTick.Spacing; 
                                    tempDelta = Parent.Scaler.YPixToYDelta((Parent.PlotArea.ScalingBound.Size.Height - 2) / 3); 
                                    tempDelta = m_utility.Round(tempDelta, TickLabels.SignificantDigit, false); 

                                    this.MajorTick.Spacing = tempDelta; 
                                    this.MajorTick.AutoMagicIsIn = true; 
                                    mI2F = true; 
                                } 
                                else if (this.MajorTick.AutoMagicIsIn && MajorTick.SpacingB4AutoMagicIn <= tempDelta) 
                                {
                                    this.MajorTick.Spacing = this.MajorTick.SpacingB4AutoMagicIn; 
                                    this.MajorTick.AutoMagicIsIn = false; 

                                    mI2F = true; 
                                } 
                            } 
                        } 
                        else if (m_coordStyle == CoordStyle.Log) 
                        {
                            if (MaxValue > 0) 
                            {
                                if (MinValue <= 0) 
                                {
                                    MinValuePreLogScaling = MinValue; 
                                    m_minValue = System.Math.Pow(10, (int)System.Math.Log10(MaxValue) - 3); 
                                    if (MaxValue < 1) 
                                    {
                                        MajorTick.Spacing = (System.Math.Pow(10, (int)System.Math.Log10(MaxValue))) / 10; 
                                    } 
                                } 
                            } 
                            else 
                            {
                                MinValuePreLogScaling = MinValue; 
                                m_minValue = 0.000001; 
                                MaxValuePreLogScaling = MaxValue; 
                                m_maxValue = 0.001; 

                                MajorTick.Spacing = (System.Math.Pow(10, (int)System.Math.Log10(MaxValue))) / 10;
                            } 
                        } 

                        // max is changed after min
                        if(m_setMinAfterMaxNeeded)
                        {
                            if (m_savedMinV != double.MinValue && m_savedMinV < m_maxValue)
                            {
                                m_minValue = m_savedMinV; 
                            } 
                            else 
                            {
                                if (IsAxisX) 
                                {
                                    if (m_savedMinV > m_maxValue) 
                                    {
                                        throw new System.ArgumentException(ResMgr.GetString("XAxis") + ResMgr.GetString("Setting") + ResMgr.GetString("MinValue") 
                                            + ":" + m_savedMinV + ">" + ResMgr.GetString("MaxValue") + ":" + m_maxValue);
                                    } 
                                    else
                                    {
                                        throw new System.ArgumentException(ResMgr.GetString("XAxis") + ResMgr.GetString("Setting") + ResMgr.GetString("MinValue") 
                                            + ":"+ m_savedMinV + " = " + ResMgr.GetString("MaxValue") + ":" + m_maxValue);
                                    } 
                                } 
                                else 
                                {
                                    if (m_savedMinV > m_maxValue) 
                                    {
                                        throw new System.ArgumentException(ResMgr.GetString("YAxis") + ResMgr.GetString("Setting") + ResMgr.GetString("MinValue")
                                            + ":" + m_savedMinV + ">" + ResMgr.GetString("MaxValue") + ":" + m_maxValue);
                                    } 
                                    else
                                    {
                                        throw new System.ArgumentException(ResMgr.GetString("YAxis") + ResMgr.GetString("Setting") + ResMgr.GetString("MinValue")
                                            + ":" + m_savedMinV + " = " + ResMgr.GetString("MaxValue") + ":" + m_maxValue);
                                    } 
                                } 
                            } 

                            // Clears the pending state only after a successful apply.
                            m_savedMinV = double.MinValue; 
                            m_setMinAfterMaxNeeded = false; 
                        }
                        // The log bounds are recomputed from the final pair, including any coerced
                        // or deferred value.
                        if (m_coordStyle == CoordStyle.Log)
                        {
                            LogMin = System.Math.Log10(MinValue); 
                            LogMax = System.Math.Log10(MaxValue); 
                        }
                        Parent.Invalidate();
                    } 
                } // end of else
            }
        } 

        /// <summary>
        /// This method determines whether the MaxValue property should be persisted
        /// in the control's source.  
        /// </summary> 
        private bool ShouldSerializeMaxValue() 
        {
            // MaxValue is persisted only when it differs from the baseline maximum, which is 100
            // by default.
            if (m_maxValue != m_initMax) 
            {
                return true; 
            } 
            return false; 
        }

        /// <summary>
        /// This property and the zoom function of the GraphControl.
        /// </summary> 
        [CategoryAttribute("Scaling Configuration")]
        [Description("ZoomFactor is the ratio of the absolute difference of MaxValue/MinValue of the GraphControl and the absolute difference of the current MaxValue/MinValue of the Axis")]
        [DefaultValue(1d)]
        internal double ZoomFactor
        {
            get
            {
                return m_zoomFactor; 
            }
            set
            {	
                // Zero is rejected because the setter divides the zoom-start bounds by the factor.
                if(value<=0)
                {
                    throw new System.ArgumentException(ResMgr.GetString("RequirePositive"));
                }
         
                m_zoomFactor = value; 

                // Both zoom-start bounds are divided by the factor, so zooming scales toward zero.
                // For example, a start of 20..100 at factor 2 gives 10..50. Going through the
                // public setters lets a minimum that would cross the old maximum be deferred until
                // MaxValue is set.
                if(Parent !=null && !m_zoomFactorSetByMinMax && !m_zoomFactorRestored) 
                {
                    MinValue = ZoomStartMin / m_zoomFactor; 
                    MaxValue = ZoomStartMax / m_zoomFactor; 
                } 
            }
        } 

        /// <summary>
        /// This is an attribute of an Axis.  When autoscaled, AutoscaleMargin
        /// provides the distance from the MinValue and MaxValue of the Traces to the
        /// MinValue and MaxValue of the Axis respectively.
        /// </summary> 
        [Description("Specify the absolute difference, as a percentage, of the distance between the MaxValue and the axis when autoscaled or the MinValue and the Axis when AutoScaled. This distance is a configurable margin.")]
        [DefaultValue(0)]
        [CategoryAttribute("Scaling Configuration")] 
        public int AutoScaleMargin
        {
            get
            {
                return m_autoScaleMargin; 
            } 
            set
            {
                if(m_autoScaleMargin!=value)
                {
                    // The 0..31 range check runs only when the value actually changes.
                    if(value < 0 || value > 31) 
                    {
                        throw new System.ArgumentOutOfRangeException(ResMgr.GetString("InvalidAutoScaleMargin"));
                    } 
                    else 
                    {
                        m_autoScaleMargin = value; 
                        if(Parent !=null) 
                        {
                            if(AutoScale) 
                            {
                                if(IsAxisX) 
                                {
                                    if(!Parent.IsDesignMode && Parent.DataPlotted) 
                                    {
                                        // The flag is raised around the two assignments so each
                                        // setter recomputes the zoom factor from the new span. For
                                        // example, XMin 0, XMax 200 and margin 10 give deltaX 20
                                        // and a range of -20..220. The resulting range is then
                                        // passed to Parent.PushXMinMaxValue.
                                        MinMaxChangedByZoom = true; 
                                        double deltaX = m_autoScaleMargin * (Parent.XMax - Parent.XMin) / 100; 
                                        MinValue = (Parent.XMin - deltaX); 
                                        MaxValue = (Parent.XMax + deltaX); 
                                        MinMaxChangedByZoom = false; 
                                        Parent.PushXMinMaxValue(Parent); 
                                    } 
                                } 
                                else 
                                {
                                    if(!Parent.IsDesignMode && Parent.DataPlotted) 
                                    {
                                        // The Y axis follows the same sequence with the Y data
                                        // extents and PushYMinMaxValue.
                                        MinMaxChangedByZoom = true; 
                                        double deltaY = m_autoScaleMargin * (Parent.YMax - Parent.YMin) / 100; 
                                        MinValue = (Parent.YMin - deltaY); 
                                        MaxValue = (Parent.YMax + deltaY); 

                                        MinMaxChangedByZoom = false;
                                        Parent.PushYMinMaxValue(Parent); 
                                    } 
                                } 
                            } 
                            // The repaint happens whenever there is a Parent, even when autoscale
                            // is off and the bounds stay unchanged.
                            Parent.Invalidate(); 
                        } 
                    } 
                }
            }
        } 

        /// <summary>
        /// Public alias that reads and writes the internal AutoScale property.
        /// </summary>
        [Description("Indicates whether the Axis' Min/Max are automatically scaled when the Traces are initially plotted.")]
        [CategoryAttribute("Scaling Configuration")]
        public bool AutomaticScaling
        {
            get
            {
                return AutoScale; 
            }
            set 
            {
                AutoScale = value; 
            }
        }

        /// <summary>
        /// This property sets the autoscale function of the GraphControl.
        /// </summary> 
        [Description("Indicates whether the GraphControl's traces are automtically scaled or not.")]
        [CategoryAttribute("Scaling Configuration")]
        [DefaultValue(false)]
        internal bool AutoScale
        {
            get
            {
                return m_isAutoScale; 
            }
            set
            {
                // Only enabling at run time with a Parent moves the bounds; disabling, or any
                // assignment without a Parent or in design mode, just stores the flag.
                if(Parent !=null)
                {
                    if (value) 
                    {	
                        if(IsAxisX) 
                        {
                            if(Parent !=null && !Parent.IsDesignMode) 
                            {
                                double deltaX;
                                // Normal case: the margin is a percentage of the data span.
                                if (Parent.XMax - Parent.XMin != 0) 
                                {
                                    deltaX = m_autoScaleMargin * (Parent.XMax - Parent.XMin) / 100;
                                } 
                                else if (Parent.XMax != 0) 
                                {
                                    deltaX = Math.Abs(Parent.XMax) * 20 / 100; 
                                    MajorTick.Spacing = deltaX; 
                                } 
                                else 
                                {
                                    // All X data are 0: the margin is 0.1 and the spacing 0.02,
                                    // giving a range of -0.1..0.1.
                                    deltaX = 0.1; 
                                    MajorTick.Spacing = (deltaX * 20 / 100);
                                }
                                // A bound still holding double.MaxValue (minimum) or
                                // double.MinValue (maximum) is not applied.
                                if(Parent.XMin != double.MaxValue)
                                {
                                    MinValue = (Parent.XMin - deltaX); 
                                }
                                if(Parent.XMax != double.MinValue)
                                {
                                    MaxValue = (Parent.XMax + deltaX); 
                                } 
                            }
                        } 
                        else 
                        {
                            if(Parent !=null && !Parent.IsDesignMode) 
                            {
                                double deltaY; 
                                // The Y axis uses the same three cases; its zero case sets the
                                // spacing to 0.02 directly, which equals 0.1 * 20 / 100.
                                if (Parent.YMax - Parent.YMin != 0) 
                                {
                                    deltaY = m_autoScaleMargin * (Parent.YMax - Parent.YMin) / 100; 
                                } 
                                else if (Parent.YMax != 0) 
                                {
                                    deltaY = Math.Abs(Parent.YMax) * 20 / 100; 
                                    MajorTick.Spacing = deltaY; 
                                } 
                                else 
                                {
                                    deltaY = 0.1; 
                                    MajorTick.Spacing = 0.02; 
                                } 
                                if(Parent.YMin != double.MaxValue)
                                {
                                    MinValue = (Parent.YMin - deltaY); 
                                }
                                if(Parent.YMax != double.MinValue)
                                {
                                    MaxValue = (Parent.YMax + deltaY); 
                                } 
                            }
                        }
                    }
                }
                // The flag is stored last because the MinValue and MaxValue assignments above can
                // clear m_isAutoScale, for example before data is plotted; writing it afterwards
                // leaves the requested state.
                m_isAutoScale = value; 
            }
        } 

        /// <summary>
        /// This property gets and sets the coordinate style of the GraphControl's Axes
        /// </summary> 
        [Description("Indicates whether the Axis Coordinate Style is Log or Linear.")]
        [CategoryAttribute("Scaling Configuration")]
        [DefaultValue(CoordStyle.Linear)]
        public CoordStyle CoordStyle
        {
            get
            {
                return m_coordStyle; 
            }
            set
            {
                // Only a real change runs the conversion, so reassigning Log does not overwrite
                // the remembered pre-log bounds.
                if(this.m_coordStyle != value)
                {
                    m_coordStyle = value; 
                    if (m_coordStyle == CoordStyle.Log)
                    {
                        // On entering log style, the current bounds are remembered for the way
                        // back, and nonpositive bounds are coerced as in the bound setters. For
                        // example, 0..1000 becomes 1..1000. Unlike the setters, this path leaves
                        // MajorTick.Spacing unchanged.
                        LinearChangedToLog = true; 
                        MinValuePreLogScaling = MinValue; 
                        MaxValuePreLogScaling = MaxValue; 
                        if (MaxValue > 0) 
                        {
                            if (MinValue <= 0) 
                            {
                                MinValuePreLogScaling = MinValue; 
                                m_minValue = System.Math.Pow(10, (int)System.Math.Log10(MaxValue) - 3); 
                            } 
                        } 
                        else 
                        {
                            MinValuePreLogScaling = MinValue; 
                            m_minValue = 0.000001;
                            MaxValuePreLogScaling = MaxValue; 
                            m_maxValue = 0.001; 
                        } 
                        // The log bounds are recomputed from the possibly coerced values, and one
                        // tick per label is forced for log style.
                        LogMin = System.Math.Log10(MinValue); 
                        LogMax = System.Math.Log10(MaxValue); 
                        TickLabels.TicksPerLabelV = 1; 
                    }
                    else if (m_coordStyle == CoordStyle.Linear)
                    {
                        // Returning to linear style restores the remembered bounds through the
                        // public setters, so the usual validation, deferral and spacing rules
                        // apply. This happens only if an earlier switch to log set
                        // LinearChangedToLog.
                        LogChangedToLinear = true; 
                        if (LinearChangedToLog) 
                        {
                            MinValue = MinValuePreLogScaling; 
                            MaxValue = MaxValuePreLogScaling; 
                            LinearChangedToLog = false; 
                        } 
                    } 
                    if(Parent != null)
                    {
                        Parent.Invalidate(); 
                    } 
                } 
            } 
        } 

        /// <summary>
        /// This property sets and gets the minor tick length for an Axis
        /// </summary> 
        [CategoryAttribute("Tick Configuration")]
        [Description("The MinorTick in pixels.")]
        [DefaultValue(3)]
        public int MinorTickLength 
        {
            get
            {
                return m_minorTickLength; 
            } 
            set
            {
                // Negative lengths throw only when the value differs from the current one; 0 is
                // accepted.
                if(m_minorTickLength!=value) 
                {
                    if(value < 0) 
                    {
                        throw new System.ArgumentException(ResMgr.GetString("NoLessThan0"));
                    } 
                    else  
                    {
                        m_minorTickLength = value; 
                        if (Parent != null) 
                        {
                            Parent.Invalidate(); 
                        } 
                    } 
                } 
            } 
        } 


        /// <summary>
        /// This property sets and gets the number of minor ticks per a major tick.
        /// </summary> 
        [CategoryAttribute("Tick Configuration")]
        [Description("The number of MinorTicks between two MajorTicks.")]
        [DefaultValue(5)]
        public int MinorTicksPerMajorTick
        {
            get
            {
                return m_minorTicksPerMajorTick; 
            }
            set
            {
                // dv, td and ttd and the four flags play the same roles as deltaV, tickDelta,
                // tempDelta and the flags in the bound setters.
                double dv = 1, td = 1, ttd = 1;
                bool mO1F = false, mI1F = false, mO2F = false, mI2F = false;

                if(this.m_minorTicksPerMajorTick!=value)
                {
                    if(value < 0)
                    {
                        throw new System.ArgumentException(ResMgr.GetString("NoLessThan0"));
                    } 
                    else 
                    {
                        // The new count is stored before the spacing checks because td is computed
                        // from it. For example, 10 minor ticks at 0.2 units per pixel give a floor
                        // of 2*10*0.2 = 4 units.
                        m_minorTicksPerMajorTick = value; 
                        if(Parent != null) 
                        {
                            // Only linear style adapts the spacing; a log axis just repaints. A
                            // count of 0 makes the floor 0, so the too-dense branch cannot run.
                            if (CoordStyle == CoordStyle.Linear) 
                            {
                                if (IsAxisX) 
                                {
                                    dv = Parent.Scaler.XPixToXDelta(1); 
                                    td = 2 * MinorTicksPerMajorTick * dv; 

                                    if (this.MajorTick.Spacing < td && !mO2F) 
                                    {
                                        this.MajorTick.SpacingB4AutoMagicOut = this.MajorTick.Spacing; 
                                        td = m_utility.Round(td, TickLabels.SignificantDigit, true); 

                                        this.MajorTick.Spacing = td; 
                                        this.MajorTick.AutoMagicIsOut = true; 
                                        mO1F = true; 
                                    } 
                                    else if (this.MajorTick.AutoMagicIsOut && !mO2F && MajorTick.SpacingB4AutoMagicOut >= td) 
                                    {
                                        this.MajorTick.Spacing = this.MajorTick.SpacingB4AutoMagicOut; 
                                        this.MajorTick.AutoMagicIsOut = false; 
                                        mO1F = true; 
                                    } 

                                    // The upper limit is half the usable plot width; an oversize
                                    // spacing is replaced by a third of that width, rounded,
                                    // unless the floor branch already acted.
                                    ttd = Parent.Scaler.XPixToXDelta((Parent.PlotArea.ScalingBound.Size.Width - 2) / 2); 
                                    if (this.MajorTick.Spacing > ttd && !mO1F) 
                                    {
                                        this.MajorTick.SpacingB4AutoMagicIn = this.MajorTick.Spacing; 
                                        ttd = Parent.Scaler.XPixToXDelta((Parent.PlotArea.ScalingBound.Size.Width - 2) / 3); 
                                        ttd = m_utility.Round(ttd, TickLabels.SignificantDigit, false); 

                                        this.MajorTick.Spacing = ttd; 
                                        this.MajorTick.AutoMagicIsIn = true; 
                                        mO2F = true; 
                                    } 
                                    else if (this.MajorTick.AutoMagicIsIn && MajorTick.SpacingB4AutoMagicIn <= ttd) 
                                    {
                                        this.MajorTick.Spacing = this.MajorTick.SpacingB4AutoMagicIn;
                                        this.MajorTick.AutoMagicIsIn = false; 
                                        mO2F = true; 
                                    }

                                } 
                                else 
                                {
                                    dv = Parent.Scaler.YPixToYDelta(1); 
                                    td = 2 * MinorTicksPerMajorTick * dv; 

                                    if (this.MajorTick.Spacing < td && !mI2F) 
                                    {
                                        this.MajorTick.SpacingB4AutoMagicOut = this.MajorTick.Spacing; 
                                        td = m_utility.Round(td, TickLabels.SignificantDigit, true); 

                                        this.MajorTick.Spacing = td; 
                                        this.MajorTick.AutoMagicIsOut = true; 
                                        mI1F = true; 
                                    } 
                                    else if (this.MajorTick.AutoMagicIsOut && !mI2F && MajorTick.SpacingB4AutoMagicOut >= td) 
                                    {
                                        this.MajorTick.Spacing = this.MajorTick.SpacingB4AutoMagicOut; 
                                        this.MajorTick.AutoMagicIsOut = false; 

                                        mI1F = true; 
                                    } 

                                    // The Y axis applies the same limits using the plot height.
                                    ttd = Parent.Scaler.YPixToYDelta((Parent.PlotArea.ScalingBound.Size.Height - 2) / 2); 

                                    if (this.MajorTick.Spacing > ttd && !mI1F) 
                                    {
                                        MajorTick.SpacingB4AutoMagicIn = this.MajorTick.Spacing; 
                                        ttd = Parent.Scaler.YPixToYDelta((Parent.PlotArea.ScalingBound.Size.Height - 2) / 3); 
                                        ttd = m_utility.Round(ttd, TickLabels.SignificantDigit, false); 

                                        this.MajorTick.Spacing = ttd; 
                                        this.MajorTick.AutoMagicIsIn = true; 
                                        mI2F = true; 
                                    } 
                                    else if (this.MajorTick.AutoMagicIsIn && MajorTick.SpacingB4AutoMagicIn <= ttd) 
                                    {
                                        this.MajorTick.Spacing = this.MajorTick.SpacingB4AutoMagicIn; 
                                        this.MajorTick.AutoMagicIsIn = false; 

                                        mI2F = true; 
                                    } 
                                }  
                            } 
                            Parent.Invalidate(); 
                        } 
                    } 
                } 
            } 
        } 

        /// <summary>
        /// Short diagnostic text showing only the autoscale flag and coordinate style.
        /// </summary>
        public override string ToString() 
        {
            return "Autoscale=" + AutoScale + ", CoordStyle=" + CoordStyle; 
        } 

        #endregion


        // PROTECTED ROUTINES 
        #region protected routines
        // layman property
        internal int LogCycle
        {
            get 
            {
                return m_logCycle; 
            } 
            set 
            {
                m_logCycle = value; 
            } 
        } 

        internal bool IsLoopBreakByTicksPerLabelSet 
        {
            get 
            {
                return m_isLoopBreakByTicksPerLabelSet; 
            } 
            set 
            {
                m_isLoopBreakByTicksPerLabelSet = value; 
            } 
        } 

        internal bool TicksPerLabelIsSet
        {
            get
            {
                return m_ticksPerLabelIsSet;
            }
            set
            {
                m_ticksPerLabelIsSet = value;
            }
        }
        
        internal Utility Utility 
        {
            get 
            {
                return m_utility; 
            } 
        } 

        internal int MinPix 
        {
            get 
            {
                return this.m_minPix; 
            } 
            set 
            {
                m_minPix = value; 
            } 
        } 

        internal SizeF PreviousLabelSize 
        {
            get 
            {
                return m_previousLabelSize; 
            } 
            set 
            {
                m_previousLabelSize = value; 
            } 
        } 

        internal int MaxPix 
        {
            get 
            {
                return this.m_maxPix; 
            } 
            set 
            {
                m_maxPix = value; 
            } 
        } 

        internal double InitMajorTickSpacing 
        {
            get 
            {
                return m_initMajorTickSpacing; 
            } 
            set 
            {
                m_initMajorTickSpacing = value; 
                if (Parent != null) 
                {
                    Parent.Invalidate(); 
                } 
            }
        } 

        internal int InitTicksPerLabel
        {
            get
            {
                return this.m_initTicksPerLabel; 
            } 
            set
            {
                m_initTicksPerLabel = value; 
                if (Parent != null)
                {
                    Parent.Invalidate();
                }
            }
        } 

        internal double InitMaxValue
        {
            get
            {
                return this.m_initMax; 
            } 
            set
            {
                m_initMax = value; 
                m_zoomStartMax = value; 
                if (Parent != null) 
                {
                    Parent.Invalidate();
                }
            }
        } 

        internal double InitMinValue 
        {
            get 
            {
                return this.m_initMin; 
            }
            set 
            {
                m_initMin = value; 
                m_zoomStartMin = value; 
                if (Parent != null) 
                {
                    Parent.Invalidate(); 
                } 
            }
        } 

        internal double ZoomStartMin 
        {
            get 
            {
                return this.m_zoomStartMin; 
            } 
            set 
            {
                m_zoomStartMin = value; 
            }
        } 

        internal double ZoomStartMax 
        {
            get 
            {
                return this.m_zoomStartMax; 
            } 
            set 
            {
                m_zoomStartMax = value; 
            }
        } 

        /// <summary>
        /// Raw access to the stored bounds: no crossing check, deferral, autoscale, spacing or log
        /// handling, and no repaint.
        /// </summary>
        internal double MinV
        {
            get
            {
                return m_minValue; 
            }
            set
            {
                m_minValue = value; 
            }
        }

        internal double MaxV
        {
            get
            {
                return m_maxValue; 
            }
            set
            {
                m_maxValue = value; 
            }
        }

        /// <summary>
        /// Callers raise this around programmatic MinValue/MaxValue pairs, as AutoScaleMargin does,
        /// so the zoom factor follows the new span instead of re-driving the bounds.
        /// </summary>
        internal bool MinMaxChangedByZoom
        {
            get
            {
                return m_zoomFactorSetByMinMax; 
            }
            set
            {
                m_zoomFactorSetByMinMax = value; 
            }
        }

        internal bool ZoomFactorRestored 
        {
            get 
            {
                return m_zoomFactorRestored; 
            }
            set 
            {
                m_zoomFactorRestored = value; 
            }
        } 

        /// <summary>
        /// Set when switching to log style and cleared when the pre-log bounds are restored; the
        /// CoordStyle setter restores bounds only while it is set.
        /// </summary>
        internal bool LinearChangedToLog
        {
            get
            {
                return m_linearChangedToLog; 
            }
            set
            {
                m_linearChangedToLog = value; 
            }
        } 

        /// <summary>
        /// Set on each switch to linear style; within this class nothing reads it back.
        /// </summary>
        internal bool LogChangedToLinear 
        {
            get 
            {
                return m_logChangedToLinear; 
            }
            set 
            {
                m_logChangedToLinear = value; 
            }
        } 

        internal double LogMax 
        {
            get 
            {
                return m_logMax; 
            } 
            set 
            {
                m_logMax = value; 
            }
        } 

        internal double LogMin 
        {
            get 
            {
                return m_logMin; 
            } 
            set 
            {
                m_logMin = value; 
            } 
        } 

        //indicating that the axis crosses at (0, 0)
        [CategoryAttribute("The Appearance")]
        internal bool Centered 
        {
            get 
            {
                return m_isCenter; 
            } 
            // A repaint happens only on an actual change and only while a Parent is attached.
            set 
            {
                if(m_isCenter != value) 
                {
                    m_isCenter = value; 
                    if (Parent != null) 
                    {
                        Parent.Invalidate(); 
                    } 
                } 
            }    
        } 
        
        internal bool IsAxisX
        {
            get
            {
                return m_isAxisX; 
            } 
            // The caption type follows the orientation immediately, which keeps m_caption
            // consistent even if the caption was assigned earlier.
            set
            {
                m_isAxisX = value; 

                if(m_isAxisX) 
                {
                    m_caption.CaptionType = CaptionType.XAxis; 
                } 
                else 
                {
                    m_caption.CaptionType = CaptionType.YAxis; 
                } 
            }
        } 

        internal int TickMarginDelta 
        {
            get 
            {
                return m_tickMarginDelta; 
            } 
            set 
            {
                // Invalidates only on a real change while a Parent is attached.
                if(m_tickMarginDelta != value) 
                {
                    m_tickMarginDelta = value; 
                    if(Parent !=null) 
                    {
                        Parent.Invalidate(); 
                    } 
                } 
            }
        } 

        internal bool NeedRescale 
        {
            get 
            {
                return m_needRescale; 
            } 
            // Raised by the bound setters; consumers reset it through this property.
            set 
            {
                m_needRescale = value; 
            } 
        } 

        #endregion 

        // PRIVATE ROUTINES 
        #region private routines 
        internal double MinValuePreLogScaling
        {
            // The bounds in effect before log coercion, written by the CoordStyle and bound
            // setters and read when CoordStyle returns to linear.
            get
            {
                return m_preLogMinValue; 
            }
            set
            {
                m_preLogMinValue = value; 
            }
        }

        internal double MaxValuePreLogScaling
        {
            get
            {
                return m_preLogMaxValue; 
            }
            set
            {
                m_preLogMaxValue = value; 
            }
        }

		internal int GetMaxPix(GraphBase parent) 
		{
			// The far pixel end is the margin plus the plot size, less twice the graticule
			// thickness truncated to an int. For example, margin 40, width 300 and thickness 1.0
			// give 338.
			if(IsAxisX) 
			{
                return (parent.MarginLeft + parent.PlotArea.Size.Width - 2 * (int)(parent.Graticule.Thickness)); 
			} 
			else 
			{
                return (parent.MarginTop + parent.PlotArea.Size.Height - 2 * (int)(parent.Graticule.Thickness)); 
			}
		} 

		internal int GetMinPix(GraphBase parent)
		{
			// The near pixel end is the margin plus one truncated graticule thickness. With the
			// same numbers this gives 41, so the usable run is 297 pixels.
			if(IsAxisX)
			{
                return (parent.MarginLeft + (int)(parent.Graticule.Thickness)); 
			} 
			else 
			{
                return (parent.MarginTop + (int)(parent.Graticule.Thickness)); 
			}
		}

        internal void ResetValueTruncated()
        {
            // Parent is dereferenced without a check, so callers must have a Parent attached;
            // MinValue and MaxValue call this only inside their Parent != null block.
            if (IsAxisX)
            {
                Parent.Scaler.XValueTruncated = false; 
            }
            else
            {
                Parent.Scaler.YValueTruncated = false; 
            } 
            // The shared truncation marker is cleared along with the per-axis one.
            Parent.Scaler.ValueTruncated = false; 
        }

        //resets the ZoomFactor
        internal void ResetZoomFactor() 
        {
           // Makes the current range the new zoom origin, so a later ZoomFactor of 2 halves these
           // bounds instead of the earlier ones.
           m_zoomFactor = 1; 
           ZoomStartMin = MinValue; 
           ZoomStartMax = MaxValue; 
        }
        #endregion


        // INTERNAL
        protected string GetTickLabelStringForDataValue(double val)
        {
            // Doubled braces build a composite format string. For example, ParsedFormat "F2"
            // yields "{0:F2}", so 3.14159 becomes "3.14" before Units is appended.
            string format = string.Format("{{0:{0}}}", TickLabels.ParsedFormat);
            string text;
            // A supplied FormatProvider controls culture-specific output; otherwise the current
            // culture is used.
            if (TickLabels.FormatProvider != null)
            {
                text = string.Format(TickLabels.FormatProvider, format, val);
            }
            else
            {
                text = string.Format(format, val);
            }
            text += TickLabels.Units;
            return text;
        }

        internal String GetFormattedValueNearBound(string format, double min)
        {
            string tickLabel = "";
            // depend on the range toggle scientific format on when it's neccessary
            if ((MinValue < -1.0e300 ||
                     MinValue > 1.0e300 ||
                     MaxValue < -1.0e300 ||
                     MaxValue > 1.0e300))
            {
                // For a format starting with A, M, m or S, the leading letter (and a following
                // "t", if present) is stripped and the rest becomes the E precision. For example,
                // "A3" becomes "E3". This writes TickLabels.LabelFormat, so the change persists
                // after the call.
                if (TickLabels.Format.Substring(0, 1) == "A" ||
                    TickLabels.Format.Substring(0, 1) == "M" ||
                    TickLabels.Format.Substring(0, 1) == "m" ||
                    TickLabels.Format.Substring(0, 1) == "S")
                {
                    string subStr = "1";
                    int n = 1;
                    int length = TickLabels.Format.Length;

                    if (TickLabels.Format.Substring(1, 1) == "t")
                    {
                        n = length - 2;
                        subStr = TickLabels.Format.Substring(2, n);
                        TickLabels.LabelFormat = "E" + subStr;
                    }
                    else
                    {
                        n = length - 1;
                        subStr = TickLabels.Format.Substring(1, n);
                        TickLabels.LabelFormat = "E" + subStr;
                    }

                }

                // The exponential path formats with LabelFormat and ignores both the incoming
                // format and any FormatProvider.
                format = string.Format("{{0:{0}}}", TickLabels.LabelFormat);

                tickLabel = string.Format(format, min);
            }
            else if (TickLabels.FormatProvider != null)
            {
                // In range, the caller's composite format is used as given, with the provider when
                // one is set.
                tickLabel = string.Format(TickLabels.FormatProvider, format, min);
            }
            else
            {
                tickLabel = string.Format(format, min);
            }
            return tickLabel;
        }

    } // end of class Axis 
} // end of namespace DVC
