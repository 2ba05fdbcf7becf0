/*
 * Maps values between axis units and screen pixels for a GraphBase. Every call reads the parent's
 * axis Min/Max (or LogMin/LogMax), plot area size, margins and graticule thickness, so results
 * follow any change there. X conversions scale the offset from the axis minimum across the usable
 * width, then add the left margin and graticule thickness. Y conversions measure down from the
 * axis maximum, so larger values land higher on screen. The Direct methods clamp results to
 * ±MAXPIX and record clamping in sticky flags, which callers read through ValueTruncated and clear
 * with ResetValueTruncated.
 */
using System;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Convert between pixel and user unit
	/// </summary>
	internal class Scaler
	{
		/// <summary>
		/// Graph whose axes, plot area, margins and graticule every conversion reads.
		/// </summary>
		private GraphBase m_parent;
		/// <summary>
		/// Clamp limit for pixel results; 500,000,000 lies below int.MaxValue, so a clamped double
		/// casts to int without wrapping. It stays 0 when the parameterless constructor is used.
		/// </summary>
		private int       MAXPIX;
		/// <summary>
		/// Combined flag, recomputed by ValueIsTruncated as true while either axis flag is set.
		/// </summary>
		private bool      m_valueTruncated;
		/// <summary>
		/// Set when an X pixel value has been clamped; it stays set for later in-range values until
		/// it is reset.
		/// </summary>
		private bool      m_xValueTruncated;
		private bool      m_yValueTruncated;

		//Constructor
		internal Scaler()
		{
		}

		internal Scaler( GraphBase parent )
		{
			m_parent = parent;
			MAXPIX = 500000000;
			m_valueTruncated = false;
		}


		/// <summary>
		/// Convert user x unit to x pixel number
		/// </summary>
		internal int XDataToPix( double userUnit )
		{
			try
			{
				// Only ArithmeticException is turned into pixel 0; the ArgumentOutOfRangeException
				// thrown by the range checks is a different type and reaches the caller.
				return DirectXDataToPix( userUnit );
			}
			catch( System.ArithmeticException )
			{
				return 0;
			}
		}

		/// <summary>
		/// Convert user y unit to y pixel number
		/// </summary>
		internal int YDataToPix( double userUnit )
		{
			try
			{
				// Same handling as XDataToPix: an ArithmeticException gives 0, and other
				// exceptions propagate.
				return DirectYDataToPix( userUnit );
			}
			catch( System.ArithmeticException )
			{
				return 0;
			}
		}

		/// <summary>
		/// Convert user x unit to x pixel number
		/// </summary>
		internal int XDataFToPix( float userUnit )
		{
			try
			{
				return DirectXDataFToPix( userUnit );
			}
			catch( System.ArithmeticException )
			{
				return 0;
			}
		}

		/// <summary>
		/// Convert user y unit to y pixel number
		/// </summary>
		internal int YDataFToPix( float userUnit )
		{
			try
			{
				return DirectYDataFToPix( userUnit );
			}
			catch( System.ArithmeticException )
			{
				return 0;
			}
		}

		/// <summary>
		/// Convert user x unit to x pixel number
		/// </summary>
		internal int DirectXDataToPix( double userUnit )
		{

			int pix          = 0;
			// The usable span is the width minus both graticule edges minus one, so Min maps to
			// offset 0 and Max to the last inner pixel. Example: Min 0, Max 10, width 101,
			// thickness 0 gives a span of 100, and userUnit 2.5 gives 2.5*100/10 = 25.
			double pixP = ( userUnit - m_parent.XAxis.MinValue ) * ( m_parent.PlotArea.Size.Width - ( 2 * m_parent.Graticule.Thickness ) - 1 ) / ( m_parent.XAxis.MaxValue - m_parent.XAxis.MinValue );
			// Clamps while still a double, before the int cast, and updates the X and combined
			// truncation flags.
			pixP = CheckXValueTruncated( pixP );
			// Shifts from plot-relative to control coordinates; with MarginLeft 40 the example
			// becomes 65.
			pix = (int)( pixP ) + m_parent.MarginLeft + (int)m_parent.Graticule.Thickness;
			// Rejects an axis range narrower than Double.Epsilon, with the localized message
			// followed by the limit.
			if ( Math.Abs( m_parent.XAxis.MaxValue - m_parent.XAxis.MinValue ) < Double.Epsilon )
			{
				string doubleString = Double.Epsilon.ToString() ;
				throw new ArgumentOutOfRangeException(string.Format("{0}{1}", ResMgr.GetString("WarningMinMaxDiff"), doubleString) );
			}

			if ( Math.Abs( m_parent.XAxis.MaxValue - m_parent.XAxis.MinValue ) > Double.MaxValue )
			{
				string doubleString = Double.MaxValue.ToString();
				throw new ArgumentOutOfRangeException(string.Format( "{0}{1}", ResMgr.GetString("WarningMinMaxDiffGreater"), doubleString ) );
			}

			// The second clamp covers the added margin and thickness, so the returned pixel stays
			// within ±MAXPIX.
			if ( pix > MAXPIX )
			{
				pix = MAXPIX;
			}

			if ( pix < -MAXPIX )
			{
				pix = -MAXPIX;
			}
			return pix;
		}

		/// <summary>
		/// Convert user x unit to x pixel number
		/// </summary>
		internal int DirectXDataFToPix( float userUnit )
		{

			int pix          = 0;
			// Same mapping as DirectXDataToPix; the float input is widened to double before the
			// arithmetic.
			double pixP = ( userUnit - m_parent.XAxis.MinValue ) * ( m_parent.PlotArea.Size.Width - ( 2 * m_parent.Graticule.Thickness ) - 1 ) / ( m_parent.XAxis.MaxValue - m_parent.XAxis.MinValue );
			pixP = CheckXValueTruncated( pixP );
			pix = (int)( pixP ) + m_parent.MarginLeft + (int)m_parent.Graticule.Thickness;
			if ( Math.Abs( m_parent.XAxis.MaxValue - m_parent.XAxis.MinValue ) < Double.Epsilon || pix > Double.MaxValue )
			{
				string doubleString = Double.Epsilon.ToString();
				throw new ArgumentOutOfRangeException(string.Format("{0}{1}", ResMgr.GetString("WarningMinMaxDiff"), doubleString ) );
			}

			if ( pix > MAXPIX )
			{
				pix = MAXPIX;
			}

			if ( pix < -MAXPIX )
			{
				pix = -MAXPIX;
			}
			return pix;
		}


		/// <summary>
		/// Convert user y unit to y pixel number
		/// </summary>
		internal int DirectYDataToPix( double userUnit )
		{

			int pix          = 0;
			// The offset is Max minus the value, so Max maps to 0 and Min to the bottom inner
			// pixel. Example: Min 0, Max 10, height 101, thickness 0, userUnit 7.5 gives
			// (10-7.5)*100/10 = 25, before MarginTop is added.
			double pixP = ( m_parent.YAxis.MaxValue - userUnit ) * ( m_parent.PlotArea.Size.Height - ( 2 * m_parent.Graticule.Thickness ) - 1 ) / ( m_parent.YAxis.MaxValue - m_parent.YAxis.MinValue );
			pixP = CheckYValueTruncated( pixP );
			pix = (int)( pixP ) + m_parent.MarginTop + (int)m_parent.Graticule.Thickness;
			if ( Math.Abs( m_parent.YAxis.MaxValue - m_parent.YAxis.MinValue ) < Double.Epsilon )
			{
				string doubleString = Double.Epsilon.ToString();
				throw new ArgumentOutOfRangeException( string.Format("{0}{1}", ResMgr.GetString("WarningMinMaxDiff"), doubleString ) );
			}

			if ( Math.Abs( m_parent.YAxis.MaxValue - m_parent.YAxis.MinValue ) > Double.MaxValue )
			{
				string doubleString = Double.MaxValue.ToString();
				throw new ArgumentOutOfRangeException( string.Format("{0}{1}", ResMgr.GetString("WarningMinMaxDiffGreater"),doubleString ) );
			}


			if ( pix > MAXPIX )
			{
				pix = MAXPIX;
			}

			if ( pix < -MAXPIX )
			{
				pix = -MAXPIX;
			}
			return pix;
		}

		/// <summary>
		/// Convert user y unit to y pixel number
		/// </summary>
		internal int DirectYDataFToPix( float userUnit )
		{

			int pix          = 0;
			// Same top-down mapping as DirectYDataToPix, with the float input widened to double.
			double pixP = ( m_parent.YAxis.MaxValue - userUnit ) * ( m_parent.PlotArea.Size.Height - ( 2 * m_parent.Graticule.Thickness ) - 1 ) / ( m_parent.YAxis.MaxValue - m_parent.YAxis.MinValue );
			pixP = CheckYValueTruncated( pixP );
			pix = (int)( pixP ) + m_parent.MarginTop + (int)m_parent.Graticule.Thickness;
			if ( Math.Abs( m_parent.YAxis.MaxValue - m_parent.YAxis.MinValue ) < Double.Epsilon || pix > Double.MaxValue )
			{
				throw new ArgumentOutOfRangeException( string.Format("{0}{1}", ResMgr.GetString("WarningMinMaxDiff"), 
											Double.Epsilon.ToString() ) );
			}

			if ( pix > MAXPIX )
			{
				pix = MAXPIX;
			}

			if ( pix < -MAXPIX )
			{
				pix = -MAXPIX;
			}
			return pix;
		}

		/// <summary>
		/// Convert x pixel number to user x unit
		/// </summary>
		internal double XPixToData( int pix )
		{
			// Inverse of the X mapping, using MarginLeft only. With MarginLeft 40, thickness 0,
			// span 100 and range 0–10, pixel 65 gives 25*10/100 + 0 = 2.5.
			return (pix - m_parent.MarginLeft) * (m_parent.XAxis.MaxValue - m_parent.XAxis.MinValue)/(m_parent.PlotArea.Size.Width - ( 2 * m_parent.Graticule.Thickness )- 1) + m_parent.XAxis.MinValue;
		}

		/// <summary>
		/// Convert x pixel number to user x unit
		/// </summary>
		internal float XPixToDataF( int pix )
		{
			// Computes the scaled offset in double, then casts the offset and MinValue to float
			// separately before adding them.
			return (float)((pix - m_parent.MarginLeft) * (m_parent.XAxis.MaxValue - m_parent.XAxis.MinValue)/(m_parent.PlotArea.Size.Width - ( 2 * m_parent.Graticule.Thickness )- 1)) + (float)m_parent.XAxis.MinValue;
		}
		/// <summary>
		/// Convert y pixel unit to user y unit
		/// </summary>
		internal double YPixToData( int pix )
		{
			// Subtracts the scaled distance below MarginTop from Max, so pixel MarginTop returns
			// Max.
			return m_parent.YAxis.MaxValue - (pix - m_parent.MarginTop) * (m_parent.YAxis.MaxValue - m_parent.YAxis.MinValue)/(m_parent.PlotArea.Size.Height - ( 2 * m_parent.Graticule.Thickness )- 1);
		}

		/// <summary>
		/// Convert y pixel unit to user y unit
		/// </summary>
		internal float YPixToDataF( int pix )
		{
			// Scales by the full PlotArea height, without the graticule and one-pixel reduction
			// that YPixToData uses.
			return (float)m_parent.YAxis.MaxValue - (float)((pix - m_parent.MarginTop) * (m_parent.YAxis.MaxValue - m_parent.YAxis.MinValue)/( m_parent.PlotArea.Size.Height ));
		}


		/// <summary>
		/// Used in ClockWnd and HistWnd
		/// </summary>
		/// <param name="userUnit"></param>
		/// <returns></returns>
		internal int XDataToPixP( double userUnit )
		{
			// Plot-relative X pixel with the same scale as DirectXDataToPix, but with no margin,
			// thickness, clamp or flags; the cast truncates toward zero.
			return (int)((userUnit - m_parent.XAxis.MinValue ) * (m_parent.PlotArea.Size.Width  - ( 2 * m_parent.Graticule.Thickness )- 1 ) / ( m_parent.XAxis.MaxValue - m_parent.XAxis.MinValue));
		}

		/// <summary>
		/// Convert delta x to pix
		/// </summary>
		internal int XDeltaToPix(double userUnit)
		{
			// Converts a length, not a position, so there is no MinValue offset and no margin. At
			// the example scale, 2.5 units give 25 pixels.
			return (int)( userUnit * (m_parent.PlotArea.Size.Width - ( 2 * m_parent.Graticule.Thickness ) - 1 ) / ( m_parent.XAxis.MaxValue - m_parent.XAxis.MinValue ) );
		}

		/// <summary>
		/// Convert delta x pix to data
		/// </summary>
		internal double XPixToXDelta(int pix)
		{
			// Inverse length conversion: at the example scale, 25 pixels give 2.5 units.
			return pix * (m_parent.XAxis.MaxValue - m_parent.XAxis.MinValue)/(m_parent.PlotArea.Size.Width - ( 2 * m_parent.Graticule.Thickness ) - 1 );
		}

		internal double XDeltaToPixDouble(double userUnit)
		{
			// Same as XDeltaToPix but keeps the fractional pixel part.
			return userUnit * (m_parent.PlotArea.Size.Width - ( 2 * m_parent.Graticule.Thickness ) - 1 ) / ( m_parent.XAxis.MaxValue - m_parent.XAxis.MinValue );
		}

		/// <summary>
		/// Convert y user unit to y pixel number. Used in ClockGraph.
		/// </summary>
		internal int YDataToPixP( double userUnit )
		{
			// Plot-relative Y pixel measured down from Max, with no margin, clamp or truncation
			// flags.
			return (int)( ( m_parent.YAxis.MaxValue - userUnit ) * ( m_parent.PlotArea.Size.Height - ( 2 * m_parent.Graticule.Thickness ) - 1 ) / ( m_parent.YAxis.MaxValue - m_parent.YAxis.MinValue));
		}

		/// <summary>
		/// Convert delta y user unit to y pixel number. 
		/// </summary>
		internal int YDeltaToPix(double userUnit)
		{
			// Y length conversion; it has no Max offset, so a positive length stays positive
			// instead of being inverted.
			return (int) ( userUnit * (m_parent.PlotArea.Size.Height - ( 2 * m_parent.Graticule.Thickness ) - 1 ) / ( m_parent.YAxis.MaxValue - m_parent.YAxis.MinValue ) ); 
		}

		/// <summary>
		/// Convert y pixel number to y user unit
		/// </summary>
		internal double YPixToYDelta(int pix)
		{
			// Inverse of YDeltaToPix, turning a pixel length into a Y length.
			return pix * (m_parent.YAxis.MaxValue - m_parent.YAxis.MinValue)/(m_parent.PlotArea.Size.Height - ( 2 * m_parent.Graticule.Thickness ) - 1 );
		}

		internal double YDeltaToPixDouble(double userUnit)
		{
			// Same as YDeltaToPix but keeps the fractional pixel part.
			return userUnit * (m_parent.PlotArea.Size.Height - ( 2 * m_parent.Graticule.Thickness ) - 1 ) / ( m_parent.YAxis.MaxValue - m_parent.YAxis.MinValue );
		}

		/// <summary>
		/// Convert x pixel number to user x unit without X and Y margin and Graticule thickness. Used in reading x value in StripChartGraph
		/// </summary>
		/// <param name="pix"></param>
		/// <returns></returns>
		internal double XPixPToData( int pix )
		{
			// pix counts from the plot area's left edge and is scaled over the full width; the
			// result is an offset from MinValue, since MinValue is not added.
			return pix * (m_parent.XAxis.MaxValue - m_parent.XAxis.MinValue)/m_parent.PlotArea.Size.Width;

		}

		internal double YPixPToData( int pix )
		{
			// pix counts from the plot area's top over the full height; the scaled distance is
			// subtracted from Max.
			return m_parent.YAxis.MaxValue - pix * (m_parent.YAxis.MaxValue - m_parent.YAxis.MinValue)/m_parent.PlotArea.Size.Height;
		}

		internal int XLogDataToPix(double userUnit)
		{
			int intPix;
			// Non-positive inputs have no logarithm. They are replaced by log10(1e-6) = -6 and
			// sent through the linear XDataToPix, which scales with MinValue/MaxValue rather than
			// LogMin/LogMax.
			if( userUnit > 0 )
			{
				intPix = XDataLogMinMaxToPix( Math.Log10( userUnit ) );
			}
			else
			{
				intPix = XDataToPix( Math.Log10( 1E-06));

			}
			return intPix;
		}

		internal int YLogDataToPix(double userUnit)
		{
			int intPix;
			// Same split as XLogDataToPix, using the linear YDataToPix for non-positive inputs.
			if( userUnit > 0 )
			{
				intPix = YDataLogMinMaxToPix( Math.Log10(userUnit));
			}
			else
			{
				intPix = YDataToPix(  Math.Log10( 1E-06 ));
			}

			return intPix;
		}

		internal int XDataLogMinMaxToPix( double userUnit )
		{

			int pix          = 0;
		// userUnit is already a log10 value. Example: LogMin 0, LogMax 3, width 301, thickness 0;
		// data 100 (log 2) gives 2*300/3 = 200 plus margins. There is no clamping and no
		// truncation flag.
		pix = (int) ( (userUnit -  m_parent.XAxis.LogMin ) * ( m_parent.PlotArea.Size.Width - ( 2 * m_parent.Graticule.Thickness ) - 1 ) / ( m_parent.XAxis.LogMax -  m_parent.XAxis.LogMin )) + m_parent.MarginLeft + (int)m_parent.Graticule.Thickness;
			if ( Math.Abs( m_parent.XAxis.LogMax - m_parent.XAxis.LogMin ) < Double.Epsilon || pix > Double.MaxValue)
			{
				string doubleString = Double.Epsilon.ToString();
				throw new ArgumentOutOfRangeException( string.Format("{0}{1}", ResMgr.GetString("WarningMinMaxDiff"), doubleString ) );
			}

			return pix;
		}

		internal int YDataLogMinMaxToPix( double userUnit )
		{
			int pix          = 0;
			// Y counterpart, measured down from LogMax so larger values sit higher.
			pix = (int) ( ( m_parent.YAxis.LogMax -  userUnit  ) * ( m_parent.PlotArea.Size.Height - ( 2 * m_parent.Graticule.Thickness ) - 1 ) / ( m_parent.YAxis.LogMax -  m_parent.YAxis.LogMin ) ) + m_parent.MarginTop + (int)m_parent.Graticule.Thickness;
			if ( Math.Abs( m_parent.YAxis.LogMax - m_parent.YAxis.LogMin ) < Double.Epsilon || pix >  Double.MaxValue  )
			{
				string doubleString = Double.Epsilon.ToString();
				throw new ArgumentOutOfRangeException( string.Format("{0}{1}", ResMgr.GetString("WarningMinMaxDiff"), doubleString ) );
			}

			return pix;
		}

		internal double XPixToLogData( int pix )
		{
			// Inverts XDataLogMinMaxToPix, then raises 10 to the result; in the example, pixel 200
			// + MarginLeft gives 10^2 = 100.
			double data = (pix - m_parent.MarginLeft) * (m_parent.XAxis.LogMax - m_parent.XAxis.LogMin)/(m_parent.PlotArea.Size.Width - ( 2 * m_parent.Graticule.Thickness ) - 1) + m_parent.XAxis.LogMin;
			data = Math.Pow( 10, data );
			return data;
		}

		internal double YPixToLogData( int pix )
		{
			// Inverts YDataLogMinMaxToPix from the top edge, then raises 10 to the result.
			double data = m_parent.YAxis.LogMax - (pix - m_parent.MarginTop) * (m_parent.YAxis.LogMax - m_parent.YAxis.LogMin)/(m_parent.PlotArea.Size.Height - ( 2 * m_parent.Graticule.Thickness ) - 1);

			data = Math.Pow( 10, data );
			return data;
		}

		private double CheckXValueTruncated( double pixP )
		{
			// Out-of-range offsets are replaced by the nearest limit and mark the X axis as
			// truncated.
			if( pixP > MAXPIX)
			{
				pixP = MAXPIX;
				m_xValueTruncated = true;

			}
			else if( pixP < ( - MAXPIX ) )
			{
				pixP = -MAXPIX;
				m_xValueTruncated = true;
			}
			else if( m_xValueTruncated == true )
			{
				m_xValueTruncated = true;
			}
			else
			{
				m_xValueTruncated = false;
			}
			// Refreshes the combined flag after every X check; the returned bool is not used here.
			ValueIsTruncated();
			return pixP;
		}

		private double CheckYValueTruncated( double pixP )
		{
			if( pixP > MAXPIX)
			{
				pixP = MAXPIX;
				m_yValueTruncated = true;

			}
			else if( pixP < ( - MAXPIX ) )
			{
				pixP = -MAXPIX;
				m_yValueTruncated = true;
			}
			else if( m_yValueTruncated == true )
			{
				m_yValueTruncated = true;
			}
			else
			{
				m_yValueTruncated = false;
			}
			ValueIsTruncated();
			return pixP;
		}

		/// <summary>
		/// Derives ValueTruncated from the two axis flags and returns the same value.
		/// </summary>
		private bool ValueIsTruncated()
		{
			if( m_xValueTruncated == true || m_yValueTruncated == true )
			{
				ValueTruncated = true;
				return true;
			}
			else
			{
				ValueTruncated = false;
				return false;
			}

		}

		/// <summary>
		/// Clears all three flags, which is the only way, apart from the property setters, for the
		/// sticky axis flags to return to false.
		/// </summary>
		internal void ResetValueTruncated()
		{
			ValueTruncated = false;
			XValueTruncated = false;
			YValueTruncated = false;
		}


		internal bool ValueTruncated
		{
			get
			{
				return m_valueTruncated;
			}
			set
			{
				m_valueTruncated = value;
			}
		}

		internal bool XValueTruncated
		{
			get
			{
				return m_xValueTruncated;
			}
			set
			{
				m_xValueTruncated = value;
			}
		}

		internal bool YValueTruncated
		{
			get
			{
				return m_yValueTruncated;
			}
			set
			{
				m_yValueTruncated = value;
			}
		}
	}		
}
