using System;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms; 

namespace Agilent.TMFramework.DataVisualization
{
    /// <summary> 
    /// Handles the display of one wavform channel within a Trace Collection.
    /// </summary> 
    [TypeConverter(typeof(WaveformTraceConverter))]
    public class WaveformTrace : Trace
    {
       #region private members
        private Single	m_autoDeltaF;
		private Double	m_autoDeltaD;
        #endregion

        #region Instantiation
        /// <summary> 
        /// Initializes a new instance of the WaveformTrace class.
        /// </summary> 
        public WaveformTrace()
        {
            // 1 is the default spacing until SetData computes the real one.
            m_autoDeltaF = 1.0f;
            m_autoDeltaD = 1.0d;
        }

        /// <summary> 
        /// Initializes a new instance of the WaveformTrace class with the specified parameters.
        /// </summary> 
        public WaveformTrace(Line line, FillBar bar, Shape pntStyle, Boolean visible, String displayName)
        {
            // Used by the InstanceDescriptor from WaveformTraceConverter, so designer-generated
            // code rebuilds traces through this constructor. It always marks the trace as default
            // and its shape as points.
            Line = line;
            FillBarStyle = bar;
            Points = pntStyle;
            Visible = visible;
            Points.IsPoints = true;
            IsDefault = true;
            DisplayName = displayName;
            m_autoDeltaF = 1.0f;
            m_autoDeltaD = 1.0d;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Set single precision (float) data for plotting.
        /// </summary>
        /// <param name="yData">The float[] of yData</param>
        /// <param name="startTime">
        /// The x-value that corresponds to the first value in the data array.
        /// </param>
        /// <param name="stopTime">
        /// The x-value that corresponds to the last value in the data array.
        /// </param>
        public void SetData(Single[] yData, Single startTime, Single stopTime)
        {
            if (yData == null)
            {
                throw new ArgumentNullException("yData",
                    ResMgr.GetString("Parameter") + ResMgr.GetString("<yData>") + ResMgr.GetString("CannotBeNull"));
            }
			else if ((stopTime - startTime) <= Double.Epsilon)
            {
                throw new ArgumentOutOfRangeException("stopTime",
                    ResMgr.GetString("StopTimeNoGreaterThanStartTime") +
                    Double.Epsilon.ToString() +
                    ResMgr.GetString("doubleEpsilon"));
            }

            // Min and max must be reset before the loop, which only ever widens them.
            ResetMinMax();
            DataSetType = DataSetType.Float;

            // For a single point the spacing divides by zero and becomes infinity. Only the start
            // time is stored as x. An empty array stores no points but still sets ReadyToPlot.
            PointCount = (Int32)yData.Length;
            XMinFloat = startTime;
            XMaxFloat = stopTime;

            // m_autoDeltaF has to be set before the following variable are initialized.
            // Because x values are calculated by multiplying of i and m_autoDeltaF.
            m_autoDeltaF = ((XMaxFloat - XMinFloat) / (PointCount - 1));

            XDataF = new float[PointCount];
            YDataF = new float[PointCount];
            for (Int32 i = 0; i < PointCount; i++)
            {
                // The end points are set exactly rather than computed, so rounding in the spacing
                // never moves the first or last x value. For example, 0 to 1 with 11 points gives
                // a spacing of 0.1.
                if (i == 0)
                {
                    XDataF[i] = startTime;
                }
                else if (i == PointCount - 1)
                {
                    XDataF[i] = stopTime;
                }
                else
                {
                    XDataF[i] = startTime + (i * m_autoDeltaF);
                }

                YDataF[i] = yData[i];
                
                #region Min Max Calculation
                if (yData[i] < YMinFloat)
                {
                    YMinFloat = yData[i];
                }

                if (yData[i] > YMaxFloat)
                {
                    YMaxFloat = yData[i];
                }
                #endregion
            }
            ReadyToPlot = true;
        }

        /// <summary>
        /// Set double precision (double) data for plotting.
        /// </summary>
        /// <param name="yData">The double[] of yData</param>
        /// <param name="startTime">
        /// The x-value that corresponds to the first value in the data array.
        /// </param>
        /// <param name="stopTime">
        /// The x-value that corresponds to the last value in the data array.
        /// </param>
        public void SetData(Double[] yData, Double startTime, Double stopTime)
        {
            if (yData == null)
            {
                throw new ArgumentNullException("yData",
                    ResMgr.GetString("Parameter") +
                    ResMgr.GetString("<yData>") +
                    ResMgr.GetString("CannotBeNull"));
            }
			else if ((stopTime - startTime) <= Double.Epsilon)
            {
                throw new ArgumentOutOfRangeException("stopTime",
                    ResMgr.GetString("StopTimeNoGreaterThanStartTime") + 
                    Double.Epsilon.ToString() + 
                    ResMgr.GetString("doubleEpsilon"));
            }

            ResetMinMax();
            DataSetType = DataSetType.Double;

            // For a single point the spacing divides by zero and becomes infinity. An empty array
            // gives zero points, but ReadyToPlot is still set.
            PointCount = (Int32)yData.Length;
            XMinDouble = startTime;
            XMaxDouble = stopTime;

            // m_autoDeltaD has to be set before the following variable are initialized.
            // Because x values are calculated by multiplying of i and m_autoDeltaD.
            m_autoDeltaD = ((XMaxDouble - XMinDouble) / (PointCount - 1));

            XDataD = new Double[PointCount];
            YDataD = new Double[PointCount];
            for (Int32 i = 0; i < PointCount; i++)
            {
                // The exact end points avoid accumulated error from i * spacing.
                if (i == 0)
                {
                    XDataD[i] = startTime;
                }
                else if (i == PointCount - 1)
                {
                    XDataD[i] = stopTime;
                }
                else
                {
                    XDataD[i] = startTime + (i * m_autoDeltaD);
                }

                YDataD[i] = yData[i];

                #region Min Max Calculation
                if (yData[i] < YMinDouble)
                {
                    YMinDouble = yData[i];
                }

                if (yData[i] > YMaxDouble)
                {
                    YMaxDouble = yData[i];
                }
                #endregion
            }
            ReadyToPlot = true;
        }

        /// <summary>
        /// Set the waveform object for plotting.
        /// </summary>
        /// <param name="waveform">The waveform object to set into WaveformTrace for plotting.</param>
        public void SetData(Waveform waveform)
        {
            // The stop time is the last sample's x value. For example, start 0, spacing 0.001 and
            // Length 1000 give 0.999. A Length of 1 gives stop equal to start, which the overload
            // rejects.
            SetData(waveform.GetYData(), waveform.StartTime, waveform.StartTime + waveform.TimeBetweenPoints * (waveform.Length-1));
        }

        #endregion

        #region Public Properties

        internal Double DataPointXInterval
        {
            get
            {
                // This follows whichever SetData overload ran last.
                return (DataSetType == DataSetType.Double) ?  m_autoDeltaD : m_autoDeltaF; 
            }
        }

        internal Single AutoDeltaFloat
        {
            get
            {
                return m_autoDeltaF ;
            }
            set
            {
                m_autoDeltaF = value;
            }
        }

        internal Double AutoDeltaDouble
        {
            get
            {
                return m_autoDeltaD;
            }
            set
            {
                m_autoDeltaD = value;
            }
        }
        #endregion

        /// <summary>
        /// DataPlotted keeps PlotDirect from reusing this trace for new data.
        /// </summary>
        internal void SetDataAndPlot(Single[] yData, Single startTime, Single stopTime)
        {
            SetData(yData, startTime, stopTime);
            DataPlotted = true;
        }

        internal void SetDataAndPlot(Double[] yData, Double startTime, Double stopTime)
        {
            SetData(yData, startTime, stopTime);
            DataPlotted = true;
        }
    }
}
