/*
 * Holds a sampled signal: an array of Y values with a start time and a uniform spacing between
 * samples. Every arithmetic method and operator returns a new Waveform. The new object is built
 * through the private length constructor, which gives zeroed storage, and then filled through the
 * indexer. Binary operations and pointwise comparisons first require IsCompatible: same length,
 * start time and spacing. Equals checks those headers and then each value. GetHashCode uses only
 * the headers, so it agrees with Equals. The namespace also declares a data-source interface for
 * the public constructor, an event delegate, and two enums that Waveform does not read.
 */
using System;
using System.Text;


///  The waveform class represents a waveform with header information and has
///  many arithmetic functions defined on it. Normal arithmetic functions operate
///  on the individual Y values of the waveform. Most of the operations on the
///  waveform require headers to be compatible. If not, then an exception is thrown.
///
///  <para>The equality operations compare the headers in addition to individual Y
///  values.</para>

namespace Agilent.TMFramework
{
  #region enums
  /// <summary>
  /// The explicit values fix the underlying integers (Linear is 0, Log is 1), so reordering the
  /// members does not change the meaning of stored or cast values. Nothing in Waveform reads this
  /// enum.
  /// </summary>
  public enum MapType
  {
    /// <summary>
    /// Used for linear mapping
    /// </summary>
    Linear = 0,
    Log = 1,
  }
  #endregion


  /// <summary>
  /// Runtime serialization copies the three private fields, so renaming or retyping them changes
  /// the serialized form.
  /// </summary>
  [Serializable]
    public sealed class Waveform : System.ICloneable
    {

        /// <summary>
        /// Initialize always allocates this with at least one element, so the code that reads index
        /// 0 without a check (GetMaxValue, GetMinValue, GetXData) never meets an empty array. The
        /// indexer setter writes into it directly, so a Waveform's values can change after
        /// construction even though the arithmetic never changes its inputs.
        /// </summary>
        private double[] m_yData = null;
        /// <summary>
        /// Time of sample 0. StopTime, GetXData and ToString all measure from here.
        /// </summary>
        private double m_startTime;
        /// <summary>
        /// Initialize rejects negative values. Zero is accepted, in which case every sample has the
        /// same time and TimeSpan is 0.
        /// </summary>
        private double m_timeBetweenPoints;

        #region Constructors
        /// <summary>
        ///  Constructor which takes in an object that implements the IWaveformData
        ///  interface.
        /// </summary>
        public Waveform(IWaveformData waveformData)
            : this(waveformData.YData, waveformData.StartTime, waveformData.TimeBetweenPoints)
        { }

        /// <summary>
        ///  Constructor that takes in the Y data, start time and time between points.
        /// </summary>
        public Waveform(double[] yData, double startTime, double timeBetweenPoints)
        {
            // The null check comes first because the next line reads yData.Length.
            if (yData == null)
                throw new ArgumentNullException("yData");

            // Initialize validates the header and allocates a fresh array. The copy that follows
            // means later changes to the caller's yData array do not reach this waveform, and the
            // reverse holds too.
            Initialize(yData.Length, startTime, timeBetweenPoints);

            // After the initialize, m_yData should point to a valid array
            System.Array.Copy(yData, m_yData, yData.Length);
        }

        /// <summary>
        /// Used only by the arithmetic and concat methods. They need a validated header and zeroed
        /// storage of a given length, which they then fill one element at a time.
        /// </summary>
        private Waveform(int length, double startTime, double timeBetweenPoints)
        {
            Initialize(length, startTime, timeBetweenPoints);
        }

        /// <summary>
        /// Shared by both constructors, so every instance passes the same checks. A zero length is
        /// reported under the parameter name "yData" even when the private length constructor is
        /// the caller. A negative length passes the check but fails when the array is created.
        /// </summary>
        private void Initialize(int length, double startTime, double timeBetweenPoints)
        {
            if (length == 0)
                throw new System.ArgumentException(ResMgr.GetString("ArgEx_EmptyArrayNotAllowed"), "yData");

            if (timeBetweenPoints < 0)
            {
                string msg = ResMgr.GetString("ArgEx_ValueMustBePositive");
                throw new System.ArgumentOutOfRangeException(msg, "timeBetweenPoints");
            }

            m_yData = new double[length];
            m_startTime = startTime;
            m_timeBetweenPoints = timeBetweenPoints;
        }
        #endregion


        #region Waveform Properties
        /// <summary>
        ///  Gets the number of Y data points
        /// </summary>
        public int Length
        {
            get { return m_yData.Length; }
        }

        /// <summary>
        ///  Gets the start time (sec) of the waveform
        /// </summary>
        public double StartTime
        {
            get { return m_startTime; }
        }

        /// <summary>
        ///  Gets the stop time (sec) of the waveform
        /// </summary>
        public double StopTime
        {
            // The last sample lies Length - 1 spacings after the first. For example, 5 points
            // starting at 1.0 with spacing 0.5 give 4 * 0.5 + 1.0 = 3.0. A single-point waveform
            // has StopTime equal to StartTime.
            get { return ((m_yData.Length - 1) * m_timeBetweenPoints) + m_startTime; }
        }

        /// <summary>
        ///  Gets the time between points (sec) of the waveform
        /// </summary>
        public double TimeBetweenPoints
        {
            get { return m_timeBetweenPoints; }
        }

        /// <summary>
        ///  Gets the time span (sec) of the waveform
        /// </summary>
        public double TimeSpan
        {
            // Works out to (Length - 1) * TimeBetweenPoints. In the 5-point example that is 3.0 -
            // 1.0 = 2.0.
            get { return StopTime - m_startTime; }
        }

        /// <summary>
        /// The only checks on index are the array's own bounds checks. Setting a value changes what
        /// Equals sees but not GetHashCode, which uses only the headers.
        /// </summary>
        public double this[int index]
        {
            get
            {
                return this.m_yData[index];
            }
            set
            {
                this.m_yData[index] = value;
            }
        }
        #endregion


        #region ICloneable implementation

        /// <summary>
        /// Explicit interface implementation, so the ICloneable call hands back the typed Clone
        /// result as an object.
        /// </summary>
        object System.ICloneable.Clone()
        {
            return Clone();
        }

        ///<summary>
        ///  Returns a deep copy of the Waveform.
        ///</summary>
        public Waveform Clone()
        {
            // Goes through the public constructor, which copies m_yData, so the clone and the
            // original never share storage.
            return new Waveform(this.m_yData, this.m_startTime, this.m_timeBetweenPoints);
        }

        #endregion


        ///<summary>
        ///  Evaluate the headers to determine if both waveforms can
        ///  be processed with a single call.
        ///</summary>
        public bool IsCompatible(Waveform waveform)
        {
            // Compares the headers with exact double equality. A spacing of 0.1 written directly
            // and a spacing computed as 1.0 / 10 can still make two waveforms incompatible if
            // their last bits differ. Passing null throws NullReferenceException here; the callers
            // check for null first.
            if (this.Length != waveform.Length ||
                this.StartTime != waveform.StartTime ||
                this.TimeBetweenPoints != waveform.TimeBetweenPoints)
                return false;
            else
                return true;
        }

        /// <summary>
        ///  Get an array of doubles that represents the x-axis data of the waveform.
        /// </summary>
        public double[] GetXData()
        {
            // Each time is built by repeated addition rather than StartTime + i * spacing.
            // Rounding can therefore build up, and the last element may differ slightly from
            // StopTime, which uses one multiplication.
            double[] ret = new double[this.Length];
            ret[0] = this.m_startTime;  // first time value is the same as start time.
            for (int i = 1; i < this.Length; i++)
                ret[i] = ret[i - 1] + this.m_timeBetweenPoints;
            return ret;
        }

        /// <summary>
        ///  Get an array of doubles that represents the y-axis data of the waveform.
        /// </summary>
        public double[] GetYData()
        {
            // Returns a copy, so callers cannot change the waveform through the returned array;
            // only the indexer changes it.
            double[] ret = new double[m_yData.Length];
            System.Array.Copy(m_yData, ret, ret.Length);
            return ret;
        }

        /// <summary>
        /// Seeded with element 0, which always exists. Math.Max returns NaN if either argument is
        /// NaN, so a single NaN sample makes the result NaN.
        /// </summary>
        public double GetMaxValue()
        {
            double maxValue = m_yData[0];
            for (int i = 0; i < this.Length; i++)
                maxValue = Math.Max(m_yData[i], maxValue);
            return maxValue;
        }

        /// <summary>
        /// Same scan as GetMaxValue using Math.Min, so a single NaN sample also makes the result
        /// NaN here.
        /// </summary>
        public double GetMinValue()
        {
            double minValue = m_yData[0];

            for (int i = 0; i < this.Length; i++)
                minValue = Math.Min(m_yData[i], minValue);

            return minValue;
        }


        ///<summary>
        ///  Used for debugging and getting a quick look into the waveform contents.
        ///</summary>
        public override string ToString()
        {
            // Builds a comma-separated list in the form "y[0]=1, y[1]=2". The separator is skipped
            // after the last element.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.Length; i++)
            {
                sb.AppendFormat("y[{0}]={1}", i, System.Convert.ToString(this.m_yData[i]));
                if (i != this.Length - 1)
                    sb.Append(", ");
            }
            // Both header values go through EngineeringFormatter.Default with format "A4" and get
            // the "sec" suffix.
            string dt = string.Format(EngineeringFormatter.Default, "{0:A4}sec", this.TimeBetweenPoints);
            string st = string.Format(EngineeringFormatter.Default, "{0:A4}sec", this.StartTime);
            string data = sb.ToString();

            // The resource format string gets Length as {0}, start time as {1}, spacing as {2} and
            // the value list as {3}.
            return string.Format(ResMgr.GetString("Waveform_ToString_Format"), this.Length, st, dt, data);
        }

        ///<summary>
        ///  Compute the time between points.
        ///  <para>Throws an exception if start is after stop or if length is less than 2.</para>
        ///</summary>
        public static double GetTimeBetweenPoints(int length, double startTime, double stopTime)
        {
            // Example: 5 points from 0.0 to 2.0 give 2.0 / 4 = 0.5. Equal start and stop times
            // pass and give a spacing of 0.
            if (startTime > stopTime)
                throw new System.ArgumentException(ResMgr.GetString("ArgEx_TimeSpanNegative"));
            // Fewer than two points would make the divisor length - 1 zero or negative, so such
            // lengths are rejected before the division.
            if (length <= 1)
                throw new System.ArgumentException(ResMgr.GetString("ArgEx_NumberOfPoints"), "length");

            return (stopTime - startTime) / (length - 1);
        }


        #region Waveform / static arithmetic operations

        /// <summary>
        /// Output has the input's header and value + waveform[i] at each index. The input waveform
        /// is not modified.
        /// </summary>
        public static Waveform Add(Waveform waveform, double value)
        {
            if (waveform == null)
                throw new System.ArgumentNullException("waveform");

            int length = waveform.Length;
            Waveform retWaveform = new Waveform(length, waveform.StartTime,
                                                waveform.TimeBetweenPoints);
            for (int i = 0; i < length; i++)
                retWaveform[i] = waveform[i] + value;
            return retWaveform;
        }

        /// <summary>
        /// Once compatibility is confirmed the two headers are identical, so copying waveform1's
        /// header gives the same result as copying waveform2's.
        /// </summary>
        public static Waveform Add(Waveform waveform1, Waveform waveform2)
        {
            // Parameter checks
            if (waveform1 == null)
                throw new System.ArgumentNullException("waveform1");
            if (waveform2 == null)
                throw new System.ArgumentNullException("waveform2");
            if (!waveform1.IsCompatible(waveform2))
                throw new System.ArgumentException(ResMgr.GetString("ArgEx_WaveformsNotCompatible"));

            int length = waveform1.Length;
            Waveform retWaveform = new Waveform(length, waveform1.StartTime,
                                                waveform1.TimeBetweenPoints);
            for (int i = 0; i < length; i++)
                retWaveform[i] = waveform1[i] + waveform2[i];
            return retWaveform;
        }

        /// <summary>
        /// Same pattern as the scalar Add, subtracting value from each sample.
        /// </summary>
        public static Waveform Subtract(Waveform waveform, double value)
        {
            if (waveform == null)
                throw new System.ArgumentNullException("waveform");

            int length = waveform.Length;
            Waveform retWaveform = new Waveform(length, waveform.StartTime,
                                                waveform.TimeBetweenPoints);
            for (int i = 0; i < length; i++)
                retWaveform[i] = waveform[i] - value;
            return retWaveform;
        }

        /// <summary>
        /// Element-wise waveform1[i] - waveform2[i]. The operands are not interchangeable, so
        /// argument order matters.
        /// </summary>
        public static Waveform Subtract(Waveform waveform1, Waveform waveform2)
        {
            // Parameter checks
            if (waveform1 == null)
                throw new System.ArgumentNullException("waveform1");
            if (waveform2 == null)
                throw new System.ArgumentNullException("waveform2");
            if (!waveform1.IsCompatible(waveform2))
                throw new System.ArgumentException(ResMgr.GetString("ArgEx_WaveformsNotCompatible"));

            int length = waveform1.Length;
            Waveform retWaveform = new Waveform(length, waveform1.StartTime,
                                                waveform1.TimeBetweenPoints);
            for (int i = 0; i < length; i++)
                retWaveform[i] = waveform1[i] - waveform2[i];
            return retWaveform;
        }

        /// <summary>
        /// Scales each sample. The operator * overloads route both value * waveform and waveform *
        /// value here.
        /// </summary>
        public static Waveform Multiply(Waveform waveform, double value)
        {
            if (waveform == null)
                throw new System.ArgumentNullException("waveform");

            int length = waveform.Length;
            Waveform retWaveform = new Waveform(length, waveform.StartTime,
                                                waveform.TimeBetweenPoints);
            for (int i = 0; i < length; i++)
                retWaveform[i] = waveform[i] * value;
            return retWaveform;
        }

        /// <summary>
        /// Element-wise product of two compatible waveforms, keeping the shared header.
        /// </summary>
        public static Waveform Multiply(Waveform waveform1, Waveform waveform2)
        {
            // Parameter checks
            if (waveform1 == null)
                throw new System.ArgumentNullException("waveform1");
            if (waveform2 == null)
                throw new System.ArgumentNullException("waveform2");
            if (!waveform1.IsCompatible(waveform2))
                throw new System.ArgumentException(ResMgr.GetString("ArgEx_WaveformsNotCompatible"));

            int length = waveform1.Length;
            Waveform retWaveform = new Waveform(length, waveform1.StartTime,
                                                waveform1.TimeBetweenPoints);
            for (int i = 0; i < length; i++)
                retWaveform[i] = waveform1[i] * waveform2[i];
            return retWaveform;
        }

        /// <summary>
        /// Uses IEEE division, so a value of 0 gives infinities (or NaN for 0 / 0) instead of an
        /// exception.
        /// </summary>
        public static Waveform Divide(Waveform waveform, double value)
        {
            if (waveform == null)
                throw new System.ArgumentNullException("waveform");

            int length = waveform.Length;
            Waveform retWaveform = new Waveform(length, waveform.StartTime,
                                                waveform.TimeBetweenPoints);
            for (int i = 0; i < length; i++)
                retWaveform[i] = waveform[i] / value;
            return retWaveform;
        }

        /// <summary>
        /// A zero in waveform2 gives an infinity or NaN at that index; the method does not throw
        /// for it.
        /// </summary>
        public static Waveform Divide(Waveform waveform1, Waveform waveform2)
        {
            // Parameter checks
            if (waveform1 == null)
                throw new System.ArgumentNullException("waveform1");
            if (waveform2 == null)
                throw new System.ArgumentNullException("waveform2");
            if (!waveform1.IsCompatible(waveform2))
                throw new System.ArgumentException(ResMgr.GetString("ArgEx_WaveformsNotCompatible"));

            int length = waveform1.Length;
            Waveform retWaveform = new Waveform(length, waveform1.StartTime,
                                                waveform1.TimeBetweenPoints);
            for (int i = 0; i < length; i++)
                retWaveform[i] = waveform1[i] / waveform2[i];
            return retWaveform;
        }

        /// <summary>
        ///  Negates the waveform
        /// </summary>
        public static Waveform Negate(Waveform waveform)
        {
            if (waveform == null)
                throw new System.ArgumentNullException("waveform");

            // The result keeps the input's header, with each sample's sign flipped.
            int length = waveform.Length;
            Waveform retWaveform = new Waveform(length, waveform.StartTime,
                                                waveform.TimeBetweenPoints);

            for (int i = 0; i < length; i++)
                retWaveform[i] = -waveform[i];

            return retWaveform;
        }

        /// <summary>
        ///  Indicates equality relation based on header and y array values
        /// </summary>
        public static bool Equals(Waveform waveform1, Waveform waveform2)
        {
            // Parameter checks
            if (waveform1 == null)
                throw new System.ArgumentNullException("waveform1");
            // Unlike the == operator, which returns false for a null operand, this static form
            // throws on null.
            if (waveform2 == null)
                throw new System.ArgumentNullException("waveform2");

            // Delegates to the instance Equals override, so headers and every value must match
            // exactly.
            return waveform1.Equals(waveform2);
        }


        public static Waveform Concat(Waveform waveform1, Waveform waveform2)
        {
            if (waveform1 == null)
                throw new System.ArgumentNullException("waveform1");
            if (waveform2 == null)
                throw new System.ArgumentNullException("waveform2");

            // Only the spacings must match. waveform2's StartTime is ignored and its samples are
            // placed right after waveform1's.
            if (waveform1.TimeBetweenPoints != waveform2.TimeBetweenPoints)
                throw new System.ArgumentException(ResMgr.GetString("ArgEx_TimeBetweenPointsInvalid"));

            // Example: 3 points starting at 0 with spacing 1, followed by 2 points starting at 10,
            // gives 5 points at times 0 through 4.
            int length = waveform1.Length + waveform2.Length;
            Waveform retWaveform = new Waveform(length, waveform1.StartTime, waveform1.TimeBetweenPoints);
            for (int i = 0; i < waveform1.Length; i++)
                retWaveform[i] = waveform1[i];

            // i - waveform1.Length maps each output index back to the matching index in waveform2,
            // starting from 0.
            for (int i = waveform1.Length; i < length; i++)
                retWaveform[i] = waveform2[i - waveform1.Length];

            return retWaveform;
        }

        /// <summary>
        /// An empty array is allowed and gives a copy of waveform with the same header.
        /// </summary>
        public static Waveform Concat(Waveform waveform, double[] array)
        {
            if (waveform == null)
                throw new System.ArgumentNullException("waveform");

            if (array == null)
                throw new System.ArgumentNullException("array");

            // The appended raw values take on waveform's spacing and continue its time axis.
            int length = waveform.Length + array.Length;
            Waveform retWaveform = new Waveform(length, waveform.StartTime, waveform.TimeBetweenPoints);
            for (int i = 0; i < waveform.Length; i++)
                retWaveform[i] = waveform[i];

            for (int i = waveform.Length; i < length; i++)
                retWaveform[i] = array[i - waveform.Length];

            return retWaveform;
        }
        #endregion


        #region Operator overloads for ease of use

        // Math operators
        public static Waveform operator +(Waveform waveform, double value)
        {
            return Waveform.Add(waveform, value);
        }

        /// <summary>
        /// Gives + both operand orders. Subtraction and division have only the waveform-first
        /// scalar form.
        /// </summary>
        public static Waveform operator +(double value, Waveform waveform)
        {
            return Waveform.Add(waveform, value);
        }

        public static Waveform operator +(Waveform waveform1, Waveform waveform2)
        {
            return Waveform.Add(waveform1, waveform2);
        }

        public static Waveform operator -(Waveform waveform, double value)
        {
            return Waveform.Subtract(waveform, value);
        }

        public static Waveform operator -(Waveform waveform1, Waveform waveform2)
        {
            return Waveform.Subtract(waveform1, waveform2);
        }

        public static Waveform operator *(Waveform waveform, double value)
        {
            return Waveform.Multiply(waveform, value);
        }

        public static Waveform operator *(double value, Waveform waveform)
        {
            return Waveform.Multiply(waveform, value);
        }

        public static Waveform operator *(Waveform waveform1, Waveform waveform2)
        {
            return Waveform.Multiply(waveform1, waveform2);
        }

        public static Waveform operator /(Waveform waveform, double value)
        {
            return Waveform.Divide(waveform, value);
        }

        public static Waveform operator /(Waveform waveform1, Waveform waveform2)
        {
            return Waveform.Divide(waveform1, waveform2);
        }

        /// <summary>
        /// Unary minus, the only operator with a single operand.
        /// </summary>
        public static Waveform operator -(Waveform waveform)
        {
            return Waveform.Negate(waveform);
        }


        // Relational operators
        public static bool operator ==(Waveform waveform1, Waveform waveform2)
        {
            // The ReferenceEquals test comes first so that two nulls, or the same instance,
            // compare equal without calling Equals. The null checks that follow stop a null
            // operand from reaching Equals.
            if (object.ReferenceEquals(waveform1, waveform2))
                return true;
            else if (object.ReferenceEquals(waveform1, null) ||
                     object.ReferenceEquals(waveform2, null))
                return false;
            else
                return waveform1.Equals(waveform2);
        }

        /// <summary>
        /// Defined as the exact inverse of ==.
        /// </summary>
        public static bool operator !=(Waveform waveform1, Waveform waveform2)
        {
            return !(waveform1 == waveform2);
        }

        /// <summary>
        /// Test if waveform1 is strictly greater than waveform2 at every point
        /// </summary>
        public static bool operator >(Waveform waveform1, Waveform waveform2)
        {
            // All samples are compared, and the method returns false on the first one that is not
            // strictly greater. The four ordering operators are pointwise, so they are not
            // inverses of each other: !(a > b) does not imply a <= b when only some points differ.
            if (waveform1 == null || waveform2 == null)
                throw new ArgumentNullException("waveform");
            if (!waveform1.IsCompatible(waveform2))
                throw new ArgumentException(ResMgr.GetString("ArgEx_WaveformsNotCompatible"));

            for (int i = 0; i < waveform1.Length; i++)
            {
                if (waveform1[i] <= waveform2[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Test if waveform1 is strictly less than waveform2 at every point
        /// </summary>
        public static bool operator <(Waveform waveform1, Waveform waveform2)
        {
            // Throws on null or incompatible waveforms instead of returning false.
            if (waveform1 == null)
                throw new ArgumentNullException("waveform1");
            if (waveform2 == null)
                throw new ArgumentNullException("waveform2");
            if (!waveform1.IsCompatible(waveform2))
                throw new ArgumentException(ResMgr.GetString("ArgEx_WaveformsNotCompatible"));

            // Returns false at the first index where waveform1 is not strictly below waveform2.
            for (int i = 0; i < waveform1.Length; i++)
            {
                if (waveform1[i] >= waveform2[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Test if waveform1 is greater than or equal to waveform2 at every point
        /// </summary>
        public static bool operator >=(Waveform waveform1, Waveform waveform2)
        {
            // Same checks as operator <, allowing equality at each point.
            if (waveform1 == null)
                throw new ArgumentNullException("waveform1");
            if (waveform2 == null)
                throw new ArgumentNullException("waveform2");
            if (!waveform1.IsCompatible(waveform2))
                throw new ArgumentException(ResMgr.GetString("ArgEx_WaveformsNotCompatible"));

            // A single index where waveform1 is lower makes the result false.
            for (int i = 0; i < waveform1.Length; i++)
            {
                if (waveform1[i] < waveform2[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Test if waveform1 is less than or equal to waveform2 at every point
        /// </summary>
        public static bool operator <=(Waveform waveform1, Waveform waveform2)
        {
            // Same checks as the other pointwise operators.
            if (waveform1 == null)
                throw new ArgumentNullException("waveform1");
            if (waveform2 == null)
                throw new ArgumentNullException("waveform2");
            if (!waveform1.IsCompatible(waveform2))
                throw new ArgumentException(ResMgr.GetString("ArgEx_WaveformsNotCompatible"));

            // A single index where waveform1 is higher makes the result false.
            for (int i = 0; i < waveform1.Length; i++)
            {
                if (waveform1[i] > waveform2[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        ///  This is the primary equality implementation.
        ///  Indicates equality relation based on header and y array values.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null obj or a non-Waveform obj both become null through the as cast, so either one
            // returns false instead of throwing.
            Waveform waveform = obj as Waveform;
            if (object.ReferenceEquals(waveform, null))
                return false;

            // The header check comes before the loop, so that waveform[i] is known to exist for
            // each index the loop reads.
            if (!this.IsCompatible(waveform))
                return false;

            // Values are compared with exact double equality. A NaN sample never equals anything,
            // so Equals returns false even when a waveform with a NaN is compared with itself; ==
            // still returns true for the same instance.
            for (int i = 0; i < m_yData.Length; i++)
                if (m_yData[i] != waveform[i])
                    return false;

            return true;
        }

        /// <summary>
        /// Equal waveforms always share their headers, so their hashes always match. Changing
        /// values through the indexer leaves the hash unchanged, which matters when a Waveform is
        /// used as a dictionary key.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash is taken from the length, the start time and the spacing, not from
            // the Y values.
            return m_yData.Length.GetHashCode() ^ m_startTime.GetHashCode() ^
                m_timeBetweenPoints.GetHashCode();
        }
        #endregion Operator overloads for ease of use
    }


    /// <summary>
    ///  The interface defition that contains basic methods for retrieving waveform
    ///  type data out of an instrument. 
    /// </summary>
    public interface IWaveformData
    {
        /// <summary>
        /// The Waveform(IWaveformData) constructor reads this once and copies it, so the waveform
        /// does not track later changes to it.
        /// </summary>
        double[] YData { get; }
        double StartTime { get; }
        double TimeBetweenPoints { get; }
    }



    /// <summary>
    /// Follows the standard sender-and-arguments event handler shape. Nothing in this namespace
    /// raises it.
    /// </summary>
    public delegate void ProgressUpdateEventHandler(object sender, ProgressUpdateEventArgs e);


    /// <summary>
    /// The explicit values fix each member's integer from 0 to 5. Waveform does not read this enum.
    /// </summary>
    public enum FunctionType
    {
        Sine = 0,
        Cosine = 1,
        Square = 2,
        Triangle = 3,
        PositiveRamp = 4,
        NegativeRamp = 5,
    }
}
