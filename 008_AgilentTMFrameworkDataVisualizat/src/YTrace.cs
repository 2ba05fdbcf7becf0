using System;
using System.ComponentModel;


namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Represents a Y trace of data to display in the YGraph dependent upon the
	/// domain of the YTrace x-axis values. YTrace objects are contained
	/// in the YGraph object.
	/// </summary>	
	[System.ComponentModel.TypeConverterAttribute(typeof(YTraceConverter))]
	public class YTrace : Trace
	{
		/// <summary>
		/// The spacing between X positions; X is the sample index times this value.
		/// </summary>
		private float m_autoDeltaF;
		private double m_autoDeltaD;
		private bool m_isInitDrawTrace;
		private int m_shiftCnt;
		/// <summary>
		/// Default constructor, creates a YTrace object
		/// </summary>
		public YTrace()
		{
			//all YTrace objects have points set to true
			Points.IsPoints = true;

			// A spacing of 1 makes X equal to the sample index.
			m_autoDeltaF = 1;
			m_autoDeltaD = 1;

			// This constructor sets the initial-draw flag; the designer constructor leaves its
			// default value.
			m_isInitDrawTrace = true;
			m_shiftCnt = 0;
		}

		/// <summary>
		/// Constructor with most values initialized
		/// </summary>
		/// <param name="line">
		/// Specifies values for how to draw the line -
		/// width, pattern, style, and color.
		/// </param>
		/// <param name="bar">
		/// Specifies values for how to fill in the data points -
		/// width, pattern, style, and color.
		/// </param>
		/// <param name="pntStyle">
		/// Specifies values for how to draw each area
		/// of data - style, size, and color.
		/// </param>
		/// <param name="visible">
		/// true if the trace is visible
		/// </param>
		/// <param name="displayName">
		/// The trace display name
		/// </param>
		public YTrace(Line line, FillBar bar, Shape pntStyle, bool visible, string displayName) 
		{
			this.Line = line;
			FillBarStyle = bar;
			Points = pntStyle;
			Visible = visible;

			//all YTrace objects have points set to true
			Points.IsPoints = true;

			m_autoDeltaF = 1;
			m_autoDeltaD = 1;

			base.IsDefault = true;
			DisplayName = displayName;
		}


		#region Data Members

		#region Public methods

		/// <overloads>
		/// Sets the YTrace point values
		/// </overloads>
		/// <param name="yData">
		/// data the Trace is set to,
		/// which consists of y values.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="yData"/> is <see langword="null"/>.
		/// </exception>
		/// <remarks>
		/// This method does not plot the YTrace - you must also use the 
		/// appropriate <see cref="GraphBase.PlotAll()">PlotAll</see> method of the graph.
		/// </remarks>
		
		public void SetData(float[] yData)
		{
			if (yData == null)
			{
				throw new ArgumentNullException("yData", ResMgr.GetString("Parameter") + ResMgr.GetString("<yData>") + ResMgr.GetString("CannotBeNull"));
			}

			ResetMinMax();
			this.DataSetType = DataSetType.Float;

			PointCount = yData.Length;

			//set XMinFloat or XMaxFloat
			if (m_autoDeltaF > 0) {
				XMinFloat = 0;
				// With zero points this gives -spacing, not 0.
				XMaxFloat = (PointCount-1) * m_autoDeltaF;
			}
			else {
				XMaxFloat = 0;
				XMinFloat = (PointCount-1) * m_autoDeltaF;
			}

			XDataF = new float[PointCount];
			YDataF = new float[PointCount];
			for (int i = 0; i < PointCount; i++)
			{
				// X is derived from the index rather than taken from input; for example, index 3
				// with spacing 0.5 gives 1.5.
				XDataF[i] = i * m_autoDeltaF;
				YDataF[i] = yData[i];

				if(yData[i] < YMinFloat)
				{
					YMinFloat = yData[i];
				}
				if(yData[i] > YMaxFloat)
				{
					YMaxFloat = yData[i];
				}
			}
			ReadyToPlot = true;
		}

		/// <inheritdoc select="overloads|param|remarks"/>
		public void SetData(double[] yData)
		{
			if (yData == null)
			{
				throw new ArgumentNullException("yData", ResMgr.GetString("Parameter") + ResMgr.GetString("<yData>") + ResMgr.GetString("CannotBeNull"));
			}
			ResetMinMax();
			this.DataSetType = DataSetType.Double;
            
			PointCount = yData.Length;

			//set XMinDouble or XMaxDouble
			if(m_autoDeltaD > 0) {
				XMinDouble = 0;
				XMaxDouble = (PointCount-1) * m_autoDeltaD;
			}
			else {
				XMaxDouble = 0;
				XMinDouble = (PointCount-1) * m_autoDeltaD;
			}

			XDataD = new double[PointCount];
			YDataD = new double[PointCount];
			for (int i = 0; i < PointCount; i++)
			{
				XDataD[i] = i * m_autoDeltaD;
				YDataD[i] = yData[i];

				if(yData[i] < YMinDouble)
				{
					YMinDouble = yData[i];
				}
				if(yData[i] > YMaxDouble)
				{
					YMaxDouble = yData[i];
				}
			}
			ReadyToPlot = true;
		}

		#endregion Public methods

		#region Internal methods

		/// <summary>
		/// A X-position value automatically created when data are set to YTrace.
		/// </summary>
		internal float AutoDeltaFloat
		{
			get
			{
				return m_autoDeltaF;
			}
			set
			{
				m_autoDeltaF = value;
			}
		}

		/// <summary>
		/// A X-position value (in double) automatically created when data are set to YTrace.
		/// </summary>
		internal double AutoDeltaDouble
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

		/// <summary>
		/// A X-position difference between two points.
		/// </summary>
		internal float XIntervalF
		{
			get
			{
				return m_autoDeltaF;
			}
		}

		/// <summary>
		/// A X-position difference between two points in double.
		/// </summary>
		internal double XIntervalD
		{
			get
			{
				return m_autoDeltaD;
			}
		}

		/// <summary>
		/// A flag indicating the YTrace has been initially drawn.
		/// This API is for internal use only.
		/// </summary>
		internal bool IsInitDrawTrace
		{
			get
			{
				return m_isInitDrawTrace;
			}
			set
			{
				m_isInitDrawTrace = value;
			}
		}

		/// <summary>
		/// The count of shifts of YTrace when graph is updated by <see cref="YTrace.SetData(System.Single[])">SetData</see>.
		/// </summary>
		internal int ShiftCnt
		{
			get
			{
				return m_shiftCnt;
			}
			set
			{
				m_shiftCnt = value;
			}
		}

		#endregion Internal methods

		#region Internal methods GetData, SetData and Plot
		internal void SetDataAndPlot(float[] yData)
		{
			//set the data and set the data flag to 'plotted' so
			//we don't plot these data again unless we call PlotAll()
			SetData(yData);
			DataPlotted = true;
		}
		internal void SetDataAndPlot(double[] yData)
		{
			//set the data and set the data flag to 'plotted' so
			//we don't plot these data again unless we call PlotAll()
			SetData(yData);
			DataPlotted = true;
		}
		#endregion

		/// <summary>
		/// Adds two traces point by point; beyond the shorter trace's length, the result copies the
		/// longer trace's values.
		/// </summary>
		internal YTrace Overlay(YTrace yTrace1, YTrace yTrace2)
		{
			//if any YTrace arg is null, creat a default YTrace for the YTrace arg
			if(yTrace1 == null)
			{
				// A null argument acts as an empty trace, so the other trace passes through
				// unchanged.
				yTrace1 = new YTrace();
			}
			if(yTrace2 == null)
			{
				yTrace2 = new YTrace();
			}

			//if all YTrace args have no data points, we can't overlay the YTrace.
			if(yTrace1.PointCount == 0 && yTrace2.PointCount == 0)
				throw new ArgumentException(ResMgr.GetString("SourceTraceNotSet"));
			
			//create a result Trace
			YTrace result = new YTrace();
			
			// Point counts come from the traces rather than the array lengths, so indexing assumes
			// the two agree.
			int minPntCnt = result.Utility.GetMinIntOf(yTrace1.PointCount, yTrace2.PointCount);
			int maxPntCnt = result.Utility.GetMaxIntOf(yTrace1.PointCount, yTrace2.PointCount);

			//set DataSetType of result YTrace.
			result.DataSetType = DataSetType.Double;

			//calclate X and Y values of the result YTrace.
			result.XDataD = new double[maxPntCnt];
			// The result is always double, with X equal to the index and not scaled by either
			// trace's spacing.
			result.YDataD = new double[maxPntCnt];
			for(int i = 0; i < maxPntCnt; i++)
			{
				result.XDataD[i] = i;
				if(i < minPntCnt)
				{
					// The array matching the trace's current data type is used when a trace has both.
					if(yTrace1.YDataD != null && yTrace1.DataSetType != DataSetType.Float)
					{
						if(yTrace2.YDataD != null && yTrace2.DataSetType != DataSetType.Float)
						{
							result.YDataD[i] = yTrace1.YDataD[i] + yTrace2.YDataD[i];
						}
						else if(yTrace2.YDataF != null)
						{
							result.YDataD[i] = yTrace1.YDataD[i] + yTrace2.YDataF[i];
						}
					}
					else if(yTrace1.YDataF != null)
					{
						if(yTrace2.YDataD != null && yTrace2.DataSetType != DataSetType.Float)
						{
							result.YDataD[i] = yTrace1.YDataF[i] + yTrace2.YDataD[i];
						}
						else if(yTrace2.YDataF != null)
						{
							result.YDataD[i] = yTrace1.YDataF[i] + yTrace2.YDataF[i];
						}
					}
				}
				else
				{
					// For example, with 3 and 5 points, indices 3 and 4 come from the 5-point
					// trace alone.
					YTrace longerTrace = (yTrace1.PointCount > yTrace2.PointCount) ? yTrace1 : yTrace2;
					if(longerTrace.YDataD != null && longerTrace.DataSetType != DataSetType.Float)
					{
						result.YDataD[i] = longerTrace.YDataD[i];
					}
					else if(longerTrace.YDataF != null)
					{
						result.YDataD[i] = longerTrace.YDataF[i];
					}
				}

				//calculate (yMin, yMax) of the ressult YTrace.
				if(result.YDataD[i] < result.YMinDouble)
				{
					result.YMinDouble = result.YDataD[i];
				}
				if(result.YDataD[i] > result.YMaxDouble)
				{
					result.YMaxDouble = result.YDataD[i];
				}
			}
			// The X range of the result is not set here; the range comes only from the Y scan.
			result.ReadyToPlot = true;

			return result;
		}
		/// <summary>
		/// Copies the sum into this trace and resets its X spacing and range through SetData.
		/// </summary>
		public void SetDataFromOverlay(YTrace sourceTrace1, YTrace sourceTrace2)
		{
			SetDataFrom(Overlay(sourceTrace1, sourceTrace2));
		}
		internal void SetDataFrom(YTrace yTrace)
		{
			// Picks the array that matches the source's DataSetType, so Float keeps float
			// precision.
			if(yTrace.DataSetType == DataSetType.Float)
			{
				this.SetData(yTrace.YDataF);
			}
			else
			{
				this.SetData(yTrace.YDataD);
			}
		}
		#endregion Data Members
	}
}
