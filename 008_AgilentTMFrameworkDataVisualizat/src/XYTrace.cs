using System;
using System.ComponentModel;


namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Represents a trace of X versus Y data to display in the XYGraph.
	/// XYTrace objects are contained in the XYGraph object.
	/// </summary>
	[System.ComponentModel.TypeConverterAttribute(typeof(XYTraceConverter))]
	public class XYTrace : Trace
	{
		/// <summary>
		/// Default constructor, creates a XYTrace object
		/// </summary>
		public XYTrace()
		{
			// Marks traces created at run time as non-default; the full constructor used by the
			// designer marks them as default instead.
			Points.IsPoints = true;
			IsDefault = false;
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
		public XYTrace(Line line, FillBar bar, Shape pntStyle, bool visible, string displayName)
		{
			// This constructor matches the signature that XYTraceConverter looks up for designer
			// serialization; its parameter list has to stay in step with that lookup.
			this.Line = line;
			FillBarStyle = bar;
			Points = pntStyle;
			Visible = visible;

			//all XYTrace objects have points set to true
			Points.IsPoints = true;

			IsDefault = true;
			DisplayName = displayName;
		}

		#region Public methods

		/// <overloads>
		/// Sets the XYTrace point values
		/// </overloads>
		/// <param name="xyData">
		/// data the Trace is set to,
		/// which consists of x,y pairs.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="xyData"/> is <see langword="null"/>.
		/// </exception>
		/// <remarks>
		/// This method does not plot the XYTrace - you must also use the 
		/// appropriate <see cref="GraphBase.PlotAll()">PlotAll</see> method of the graph.
		/// </remarks>
		public void SetData(float[] xyData)
		{
			if (xyData == null)
			{
				throw new ArgumentNullException("xyData");
			}
			// Data is interleaved as x0, y0, x1, y1, so an odd length would leave one X value
			// without a Y.
			if (xyData.Length % 2 != 0)
			{
				throw new ArgumentException(ResMgr.GetString("EvenLengthArraysRequired"), "xyData");
			}

			this.DataSetType = DataSetType.Float;
			// Resets the range before the loop so the min/max scan starts fresh rather than
			// widening the bounds of the previous data.
			ResetMinMax();

			// For example, six values give three points.
			PointCount = xyData.Length / 2;

			XDataF = new float[PointCount];
			YDataF = new float[PointCount];
			for (int i = 0; i < PointCount; i++)
			{
				// Copies the values, so later changes to the caller's array do not affect the
				// trace.
				XDataF[i] = xyData[2 * i];
				YDataF[i] = xyData[2 * i + 1];

				if(xyData[2 * i] < XMinFloat)
				{
					XMinFloat = xyData[2 * i];
				}
				if(xyData[2 * i] > XMaxFloat)
				{
					XMaxFloat = xyData[2 * i];
				}
				if(xyData[2 * i + 1] < YMinFloat)
				{
					YMinFloat = xyData[2 * i + 1];
				}
				if(xyData[2 * i + 1] > YMaxFloat)
				{
					YMaxFloat = xyData[2 * i + 1];
				}
			}
			// Marks the trace as holding data that has not been plotted yet; PlotDirect will not
			// reuse it while this is set.
			ReadyToPlot = true;
		}

		/// <inheritdoc select="overloads|remarks"/>
		/// <param name="xData">x values of the Trace.</param>
		/// <param name="yData">y values of the Trace.</param>
		public void SetData(float[] xData, float[] yData)
		{
			if (xData == null)
			{
				throw new ArgumentNullException("xData");
			}
			if (yData == null)
			{
				throw new ArgumentNullException("yData");
			}
			// The two arrays are paired by index, so their lengths must match.
			if (xData.Length != yData.Length)
			{
				string message = string.Format(ResMgr.GetString("SameLengthArraysRequired"),
					"xData", xData.Length, "yData", yData.Length);
				throw new ArgumentException(message);
			}

			this.DataSetType = DataSetType.Float;
			ResetMinMax();

			PointCount = xData.Length;

			XDataF = new float[PointCount];
			YDataF = new float[PointCount];
			for (int i = 0; i < PointCount; i++)
			{
				XDataF[i] = xData[i];
				YDataF[i] = yData[i];

				if(xData[i] < XMinFloat)
				{
					XMinFloat = xData[i];
				}
				if(xData[i] > XMaxFloat)
				{
					XMaxFloat = xData[i];
				}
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
		[CLSCompliant(false)]
		public void SetData(float[,] xyData)
		{
			if (xyData == null)
			{
				throw new ArgumentNullException("xyData");
			}
			// Each row must be one (x, y) pair; the row count gives the point count.
			if (xyData.GetLength(1) != 2)
			{
				throw new ArgumentException(ResMgr.GetString("Nx2ArrayRequired"));
			}

			this.DataSetType = DataSetType.Float;
			ResetMinMax();

			// An empty 0x2 matrix gives zero points and leaves the range as ResetMinMax set it.
			PointCount = xyData.GetLength(0);

			XDataF = new float[PointCount];
			YDataF = new float[PointCount];
			for (int i = 0; i < PointCount; i++)
			{
				XDataF[i] = xyData[i, 0];
				YDataF[i] = xyData[i, 1];

				if(xyData[i, 0] < XMinFloat)
				{
					XMinFloat = xyData[i, 0];
				}
				if(xyData[i, 0] > XMaxFloat)
				{
					XMaxFloat = xyData[i, 0];
				}
				if(xyData[i, 1] < YMinFloat)
				{
					YMinFloat = xyData[i, 1];
				}
				if(xyData[i, 1] > YMaxFloat)
				{
					YMaxFloat = xyData[i, 1];
				}
			}
			ReadyToPlot = true;
		}

		/// <inheritdoc select="overloads|param|remarks"/>
		public void SetData(double[] xyData)
		{
			if (xyData == null)
			{
				throw new ArgumentNullException("xyData");
			}
			if (xyData.Length % 2 != 0)
			{
				throw new ArgumentException(ResMgr.GetString("EvenLengthArraysRequired"), "xyData");
			}

			this.DataSetType = DataSetType.Double;
			ResetMinMax();

			PointCount = xyData.Length / 2;

			XDataD = new double[PointCount];
			YDataD = new double[PointCount];
			for (int i = 0; i < PointCount; i++)
			{
				XDataD[i] = xyData[2 * i];
				YDataD[i] = xyData[2 * i + 1];

				if(xyData[2 * i] < XMinDouble)
				{
					XMinDouble = xyData[2 * i];
				}
				if(xyData[2 * i] > XMaxDouble)
				{
					XMaxDouble = xyData[2 * i];
				}
				if(xyData[2 * i + 1] < YMinDouble)
				{
					YMinDouble = xyData[2 * i + 1];
				}
				if(xyData[2 * i + 1] > YMaxDouble)
				{
					YMaxDouble = xyData[2 * i + 1];
				}
			}
			ReadyToPlot = true;
		}

		/// <inheritdoc select="overloads|remarks"/>
		/// <param name="xData">x values of the Trace.</param>
		/// <param name="yData">y values of the Trace.</param>
		public void SetData(double[] xData, double[] yData)
		{
			if (xData == null)
			{
				throw new ArgumentNullException("xData");
			}
			if (yData == null)
			{
				throw new ArgumentNullException("yData");
			}
			if (xData.Length != yData.Length)
			{
				string message = string.Format(ResMgr.GetString("SameLengthArraysRequired"),
					"xData", xData.Length, "yData", yData.Length);
				throw new ArgumentException(message);
			}

			this.DataSetType = DataSetType.Double;
			ResetMinMax();

			PointCount = xData.Length;

			XDataD = new double[PointCount];
			YDataD = new double[PointCount];
			for (int i = 0; i < PointCount; i++)
			{
				XDataD[i] = xData[i];
				YDataD[i] = yData[i];

				if(xData[i] < XMinDouble)
				{
					XMinDouble = xData[i];
				}
				if(xData[i] > XMaxDouble)
				{
					XMaxDouble = xData[i];
				}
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

		/// <inheritdoc select="overloads|param|remarks"/>
		[CLSCompliant(false)]
		public void SetData(double[,] xyData)
		{
			if (xyData == null)
			{
				throw new ArgumentNullException("xyData");
			}
			if (xyData.GetLength(1) != 2)
			{
				throw new ArgumentException(ResMgr.GetString("Nx2ArrayRequired"));
			}

			// Here the range is reset before the type is set, the reverse of the float overloads.
			ResetMinMax();
			this.DataSetType = DataSetType.Double;

			PointCount = xyData.GetLength(0);

			XDataD = new double[PointCount];
			YDataD = new double[PointCount];
			for (int i = 0; i < PointCount; i++)
			{
				XDataD[i] = xyData[i, 0];
				YDataD[i] = xyData[i, 1];

				if(xyData[i, 0] < XMinDouble)
				{
					XMinDouble = xyData[i, 0];
				}
				if(xyData[i, 0] > XMaxDouble)
				{
					XMaxDouble = xyData[i, 0];
				}
				if(xyData[i, 1] < YMinDouble)
				{
					YMinDouble = xyData[i, 1];
				}
				if(xyData[i, 1] > YMaxDouble)
				{
					YMaxDouble = xyData[i, 1];
				}
			}
			ReadyToPlot = true;
		}

		/// <inheritdoc select="overloads|remarks"/>
		/// <param name="complexData">
		/// Complex values; the real parts are the x values and
		/// the imaginary parts are the y values.
		/// </param>
		public void SetData(Complex[] complexData)
		{
			if (complexData == null)
			{
				throw new ArgumentNullException("complexData");
			}

			ResetMinMax();
			// Complex data is stored in the double arrays, with the real part as X and the
			// imaginary part as Y.
			this.DataSetType = DataSetType.Complex;

			PointCount = complexData.Length;

			XDataD = new double[PointCount];
			YDataD = new double[PointCount];
			for (int i = 0; i < PointCount; i++)
			{
				XDataD[i] = complexData[i].Real;
				YDataD[i] = complexData[i].Imaginary;

				if(complexData[i].Real < XMinDouble)
				{
					XMinDouble = complexData[i].Real;
				}
				if(complexData[i].Real > XMaxDouble)
				{
					XMaxDouble = complexData[i].Real;
				}
				if(complexData[i].Imaginary < YMinDouble)
				{
					YMinDouble = complexData[i].Imaginary;
				}
				if(complexData[i].Imaginary > YMaxDouble)
				{
					YMaxDouble = complexData[i].Imaginary;
				}
			}
			ReadyToPlot = true;
		}

		#endregion Public methods

		#region Internal methods SetData and Plot
		internal void SetDataAndPlot(float[] xyData)
		{
			//set the data and set the data flag to 'plotted' so
			//we don't plot these data again unless we call PlotAll()
			SetData(xyData);
			// DataPlotted is set after SetData has succeeded, so data that fails validation is
			// never flagged as plotted.
			DataPlotted = true;
		}
		internal void SetDataAndPlot(float[] xData, float[] yData)
		{
			SetData(xData, yData);
			DataPlotted = true;
		}
		internal void SetDataAndPlot(float[,] xyData)
		{
			SetData(xyData);
			DataPlotted = true;
		}
		internal void SetDataAndPlot(double[] xyData)
		{
			SetData(xyData);
			DataPlotted = true;
		}
		internal void SetDataAndPlot(double[] xData, double[] yData)
		{
			SetData(xData, yData);
			DataPlotted = true;
		}
		internal void SetDataAndPlot(double[,] xyData)
		{
			SetData(xyData);
			DataPlotted = true;
		}
		internal void SetDataAndPlot(Complex[] complexData)
		{
			SetData(complexData);
			DataPlotted = true;
		}
		#endregion
	}
}
