/*=============================================================================

    Stand-in for the VEE host's data container (AgilentCallableVEELib,
    see CallServer.cs), held in memory: the values written are the values read.

    A container has a data type, zero (scalar) or more dimensions, and per
    dimension a lower and upper limit and a mapping. Its numbers are kept flat,
    "fields" doubles an element: 1 for reals and waveforms, 2 for complex
    (real, imaginary), polar complex and spectrum points (magnitude, phase in
    radians), n for coordinates. Enums keep their name/value pairs. Reading a
    container as another type or shape, or with a dimension or entry it lacks,
    fails with a COMException of the host's facility. WriteContainer gives a
    plain text form that ReadContainer reads back.

=============================================================================*/
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace AgilentCallableVEELib
{
	public enum VeeDataType
	{
		Any = 0, UInt8 = 18, Int16 = 1, Int32 = 2, Real32 = 3, Real64 = 4, Complex = 5, PComplex = 6,
		Text = 7, Nil = 8, Coord = 10, Enum = 11, Record = 12, Waveform = 14, Spectrum = 15, Object = 16
	}

	public enum VeeDataShape
	{
		Scalar = 0, Array1D = 1, Array2D = 2, Array3D = 3, Array = 4, Any = 5
	}

	public enum VeeMapType
	{
		None = 0, Linear = 1, Log = 2
	}

	public class VeeDataContainer
	{
		private VeeDataType m_type = VeeDataType.Nil;
		private int[] m_dims = new int[0];
		private double[] m_lower = new double[0], m_upper = new double[0];
		private VeeMapType[] m_maps = new VeeMapType[0];
		private int m_fields = 1;
		private double[] m_values = new double[0];
		private int m_enumCapacity, m_enumIndex;
		private List<string> m_enumNames = new List<string>();
		private List<int> m_enumValues = new List<int>();

		#region Reflectors

		public VeeDataType DataType { get { return m_type; } }

		public VeeDataShape DataShape
		{
			get { return m_dims.Length <= 3 ? (VeeDataShape)m_dims.Length : VeeDataShape.Array; }
		}

		public int NumElements
		{
			get { return m_type == VeeDataType.Nil ? 0 : m_dims.Aggregate(1, (n, d) => n * d); }
		}

		public short NumDims
		{
			get { return (short)m_dims.Length; }
			set
			{
				if (m_type == VeeDataType.Nil || value < 0)
					throw CallServerClass.Error(CallServerClass.BadArgument, "Cannot give this container " + value + " dimensions");
				int old = m_dims.Length;
				Array.Resize(ref m_dims, value);
				Array.Resize(ref m_lower, value);
				Array.Resize(ref m_upper, value);
				Array.Resize(ref m_maps, value);
				for (int d = old; d < value; d++)
					m_dims[d] = 1;
				Array.Resize(ref m_values, NumElements * m_fields);
			}
		}

		/// <summary>A scalar has size 0 in every dimension.</summary>
		public int get_DimSize(int dim)
		{
			if (m_dims.Length == 0)
				return 0;
			return m_dims[CheckDim(dim)];
		}

		public void set_DimSize(int dim, int size)
		{
			if (size < 1)
				throw CallServerClass.Error(CallServerClass.BadArgument, "Bad size " + size);
			m_dims[CheckDim(dim)] = size;
			m_upper[dim] = m_maps[dim] == VeeMapType.None ? size - 1 : m_upper[dim];
			Array.Resize(ref m_values, NumElements * m_fields);
		}

		public short NumCoordDims
		{
			get { return (short)(m_type == VeeDataType.Coord ? m_fields : 0); }
			set
			{
				if (m_type != VeeDataType.Coord || value < 1)
					throw CallServerClass.Error(CallServerClass.WrongType, "Not a coordinate container");
				double[] values = new double[NumElements * value];
				for (int e = 0; e < NumElements; e++)
					Array.Copy(m_values, e * m_fields, values, e * value, Math.Min(m_fields, (int)value));
				m_fields = value;
				m_values = values;
			}
		}

		#endregion

		#region Creators and accessors

		public void CreateWaveform(double from, double thru, VeeMapType mapType, double[] data)
		{
			Fill(VeeDataType.Waveform, 1, (double[])data.Clone(), data.Length);
			Map(from, thru, mapType);
		}

		public void GetWaveform(ref object from, ref object thru, ref object mapType, ref object data)
		{
			Check(VeeDataType.Waveform, 1);
			from = m_lower[0];
			thru = m_upper[0];
			mapType = m_maps[0];
			data = m_values.Clone();
		}

		/// <summary>Each row of data is one point: magnitude, phase.</summary>
		public void CreateSpectrum(double from, double thru, VeeMapType mapType, double[,] data)
		{
			FillRows(VeeDataType.Spectrum, 2, data);
			Map(from, thru, mapType);
		}

		public void GetSpectrum(ref object from, ref object thru, ref object mapType, ref object data)
		{
			data = Rows(VeeDataType.Spectrum, 2);
			from = m_lower[0];
			thru = m_upper[0];
			mapType = m_maps[0];
		}

		public void CreateComplexScalar(double real, double imaginary) { Fill(VeeDataType.Complex, 2, new[] { real, imaginary }); }
		public void SetComplexScalar(double real, double imaginary) { Set(VeeDataType.Complex, real, imaginary); }
		public void GetComplexScalar(ref object real, ref object imaginary)
		{
			double[] v = Get(VeeDataType.Complex, 2);
			real = v[0];
			imaginary = v[1];
		}

		public void CreatePolarComplexScalar(double magnitude, double phase) { Fill(VeeDataType.PComplex, 2, new[] { magnitude, phase }); }
		public void SetPolarComplexScalar(double magnitude, double phase) { Set(VeeDataType.PComplex, magnitude, phase); }
		public void GetPolarComplexScalar(ref object magnitude, ref object phase)
		{
			double[] v = Get(VeeDataType.PComplex, 2);
			magnitude = v[0];
			phase = v[1];
		}

		public void Create2DCoordScalar(double x, double y) { CreateCoordScalar(new[] { x, y }); }
		public void Set2DCoordScalar(double x, double y) { SetCoordScalar(new[] { x, y }); }
		public void Get2DCoordScalar(ref object x, ref object y)
		{
			double[] v = Get(VeeDataType.Coord, 2);
			x = v[0];
			y = v[1];
		}

		public void Create3DCoordScalar(double x, double y, double z) { CreateCoordScalar(new[] { x, y, z }); }
		public void Set3DCoordScalar(double x, double y, double z) { SetCoordScalar(new[] { x, y, z }); }
		public void Get3DCoordScalar(ref object x, ref object y, ref object z)
		{
			double[] v = Get(VeeDataType.Coord, 3);
			x = v[0];
			y = v[1];
			z = v[2];
		}

		public void CreateCoordScalar(double[] values) { Fill(VeeDataType.Coord, values.Length, (double[])values.Clone()); }
		public void SetCoordScalar(double[] values) { Set(VeeDataType.Coord, values); }
		public void GetCoordScalar(ref object values) { values = Get(VeeDataType.Coord, m_fields); }

		public void CreateComplex1DArray(double[,] data) { FillRows(VeeDataType.Complex, 2, data); }
		public void GetComplex1DArray(ref object data) { data = Rows(VeeDataType.Complex, 2); }
		public void CreatePolarComplex1DArray(double[,] data) { FillRows(VeeDataType.PComplex, 2, data); }
		public void GetPolarComplex1DArray(ref object data) { data = Rows(VeeDataType.PComplex, 2); }
		public void Create2DCoord1DArray(double[,] data) { FillRows(VeeDataType.Coord, 2, data); }
		public void Get2DCoord1DArray(ref object data) { data = Rows(VeeDataType.Coord, 2); }
		public void Create3DCoord1DArray(double[,] data) { FillRows(VeeDataType.Coord, 3, data); }
		public void Get3DCoord1DArray(ref object data) { data = Rows(VeeDataType.Coord, 3); }

		/// <summary>values holds fieldCount numbers an element, one element after the other.</summary>
		public void CreateCoord1DArray(short fieldCount, double[] values)
		{
			if (fieldCount < 1 || values.Length % fieldCount != 0)
				throw CallServerClass.Error(CallServerClass.BadArgument, values.Length + " values don't make coordinates of " + fieldCount);
			Fill(VeeDataType.Coord, fieldCount, (double[])values.Clone(), values.Length / fieldCount);
		}

		public void GetCoord1DArray(ref object fieldCount, ref object values)
		{
			Check(VeeDataType.Coord, 1);
			fieldCount = (short)m_fields;
			values = m_values.Clone();
		}

		public void CreateEnumScalar(short numElements)
		{
			Fill(VeeDataType.Enum, 0, new double[0]);
			m_enumCapacity = numElements;
		}

		public void AddEnumPair(string name, int value)
		{
			Check(VeeDataType.Enum, 0);
			if (m_enumNames.Count >= m_enumCapacity || m_enumNames.Contains(name) || m_enumValues.Contains(value))
				throw CallServerClass.Error(CallServerClass.BadArgument, "Cannot add enum pair " + name + " = " + value);
			m_enumNames.Add(name);
			m_enumValues.Add(value);
		}

		public void DeleteEnumPair(string name) { DeleteEnumAt(EnumIndex(m_enumNames.IndexOf(name), name)); }
		public void DeleteEnumPair(int value) { DeleteEnumAt(EnumIndex(m_enumValues.IndexOf(value), value)); }
		public void SetEnumScalar(string name) { m_enumIndex = EnumIndex(m_enumNames.IndexOf(name), name); }
		public void SetEnumScalar(int value) { m_enumIndex = EnumIndex(m_enumValues.IndexOf(value), value); }

		public void GetEnumScalar(ref object name, ref object value)
		{
			int i = EnumIndex(m_enumIndex < m_enumNames.Count ? m_enumIndex : -1, "(none)");
			name = m_enumNames[i];
			value = m_enumValues[i];
		}

		#endregion

		#region Array methods

		public void AtArrayDimPutLowerLimit(short dim, double lower) { m_lower[CheckDim(dim)] = lower; m_maps[dim] = VeeMapType.None; }
		public void AtArrayDimPutUpperLimit(short dim, double upper) { m_upper[CheckDim(dim)] = upper; m_maps[dim] = VeeMapType.None; }

		public void AtArrayDimPutRange(short dim, double lower, double upper)
		{
			AtArrayDimPutLowerLimit(dim, lower);
			AtArrayDimPutUpperLimit(dim, upper);
		}

		/// <summary>Only a dimension with distinct limits can be mapped.</summary>
		public void AtArrayDimPutMapping(short dim, VeeMapType mapType)
		{
			if (mapType != VeeMapType.None && m_lower[CheckDim(dim)] == m_upper[dim])
				throw CallServerClass.Error(CallServerClass.BadArgument, "Dimension " + dim + " has no range to map");
			m_maps[CheckDim(dim)] = mapType;
		}

		public void MakeMappingsSame(VeeDataContainer source)
		{
			if (source.m_type != m_type || !source.m_dims.SequenceEqual(m_dims))
				throw CallServerClass.Error(CallServerClass.WrongType, "Containers differ in type or dimensions");
			m_lower = (double[])source.m_lower.Clone();
			m_upper = (double[])source.m_upper.Clone();
			m_maps = (VeeMapType[])source.m_maps.Clone();
		}

		public void UnMap()
		{
			for (int d = 0; d < m_maps.Length; d++)
				m_maps[d] = VeeMapType.None;
		}

		#endregion

		#region Text form and copy

		// Lines: "<type> <fields> <enum capacity> <enum index>", one "dim <size> <lower> <upper> <map>" a
		// dimension, "data <numbers>", one "enum <value> <name>" a pair.
		public string WriteContainer()
		{
			StringBuilder s = new StringBuilder();
			s.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} {2} {3}\n", m_type, m_fields, m_enumCapacity, m_enumIndex);
			for (int d = 0; d < m_dims.Length; d++)
				s.AppendFormat(CultureInfo.InvariantCulture, "dim {0} {1:R} {2:R} {3}\n", m_dims[d], m_lower[d], m_upper[d], m_maps[d]);
			s.Append("data").Append(string.Concat(m_values.Select(v => " " + v.ToString("R", CultureInfo.InvariantCulture)))).Append('\n');
			for (int i = 0; i < m_enumNames.Count; i++)
				s.AppendFormat(CultureInfo.InvariantCulture, "enum {0} {1}\n", m_enumValues[i], m_enumNames[i]);
			return s.ToString();
		}

		public void ReadContainer(string text)
		{
			VeeDataContainer c = new VeeDataContainer();
			try
			{
				string[] lines = text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
				string[] head = lines[0].Split(' ');
				c.m_type = (VeeDataType)Enum.Parse(typeof(VeeDataType), head[0]);
				c.m_fields = int.Parse(head[1], CultureInfo.InvariantCulture);
				c.m_enumCapacity = int.Parse(head[2], CultureInfo.InvariantCulture);
				c.m_enumIndex = int.Parse(head[3], CultureInfo.InvariantCulture);
				List<string[]> dims = lines.Skip(1).Select(l => l.Split(' ')).Where(w => w[0] == "dim").ToList();
				c.m_dims = dims.Select(w => int.Parse(w[1], CultureInfo.InvariantCulture)).ToArray();
				c.m_lower = dims.Select(w => double.Parse(w[2], CultureInfo.InvariantCulture)).ToArray();
				c.m_upper = dims.Select(w => double.Parse(w[3], CultureInfo.InvariantCulture)).ToArray();
				c.m_maps = dims.Select(w => (VeeMapType)Enum.Parse(typeof(VeeMapType), w[4])).ToArray();
				c.m_values = lines.Single(l => l.StartsWith("data")).Split(' ').Skip(1)
					.Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
				foreach (string l in lines.Where(l => l.StartsWith("enum ")))
				{
					string[] w = l.Split(new[] { ' ' }, 3);
					c.m_enumValues.Add(int.Parse(w[1], CultureInfo.InvariantCulture));
					c.m_enumNames.Add(w[2]);
				}
			}
			catch (Exception e)
			{
				throw CallServerClass.Error(CallServerClass.BadArgument, "Not a data container: " + e.Message);
			}
			if (c.m_values.Length != c.NumElements * c.m_fields)
				throw CallServerClass.Error(CallServerClass.BadArgument, "Not a data container: wrong number of values");
			c.CopyTo(this);
		}

		public VeeDataContainer Copy()
		{
			VeeDataContainer c = new VeeDataContainer();
			CopyTo(c);
			return c;
		}

		private void CopyTo(VeeDataContainer c)
		{
			c.m_type = m_type;
			c.m_fields = m_fields;
			c.m_dims = (int[])m_dims.Clone();
			c.m_lower = (double[])m_lower.Clone();
			c.m_upper = (double[])m_upper.Clone();
			c.m_maps = (VeeMapType[])m_maps.Clone();
			c.m_values = (double[])m_values.Clone();
			c.m_enumCapacity = m_enumCapacity;
			c.m_enumIndex = m_enumIndex;
			c.m_enumNames = new List<string>(m_enumNames);
			c.m_enumValues = new List<int>(m_enumValues);
		}

		#endregion

		#region Helpers

		/// <summary>Makes this a container of one type: a scalar, or an array of the given sizes,
		/// unmapped with limits 0 to size - 1.</summary>
		private void Fill(VeeDataType type, int fields, double[] values, params int[] dims)
		{
			m_type = type;
			m_fields = fields;
			m_values = values;
			m_dims = dims;
			m_lower = new double[dims.Length];
			m_upper = dims.Select(d => (double)(d - 1)).ToArray();
			m_maps = new VeeMapType[dims.Length];
			m_enumCapacity = m_enumIndex = 0;
			m_enumNames.Clear();
			m_enumValues.Clear();
		}

		private void FillRows(VeeDataType type, int fields, double[,] data)
		{
			if (data.GetLength(1) != fields)
				throw CallServerClass.Error(CallServerClass.BadArgument, "Expected " + fields + " columns");
			double[] values = new double[data.Length];
			Buffer.BlockCopy(data, 0, values, 0, data.Length * sizeof(double));
			Fill(type, fields, values, data.GetLength(0));
		}

		private void Map(double from, double thru, VeeMapType mapType)
		{
			m_lower[0] = from;
			m_upper[0] = thru;
			m_maps[0] = mapType;
		}

		/// <summary>Fails unless this holds the type with the given number of dimensions.</summary>
		private void Check(VeeDataType type, int dims)
		{
			if (m_type != type || m_dims.Length != dims)
				throw CallServerClass.Error(CallServerClass.WrongType, "The container holds " + m_type + " of " + m_dims.Length + " dimensions, not " + type);
		}

		private double[,] Rows(VeeDataType type, int fields)
		{
			Check(type, 1);
			if (m_fields != fields)
				throw CallServerClass.Error(CallServerClass.WrongType, "The container holds " + m_fields + " fields, not " + fields);
			double[,] rows = new double[m_dims[0], fields];
			Buffer.BlockCopy(m_values, 0, rows, 0, m_values.Length * sizeof(double));
			return rows;
		}

		private double[] Get(VeeDataType type, int fields)
		{
			Check(type, 0);
			if (m_fields != fields)
				throw CallServerClass.Error(CallServerClass.WrongType, "The container holds " + m_fields + " fields, not " + fields);
			return (double[])m_values.Clone();
		}

		private void Set(VeeDataType type, params double[] values)
		{
			Check(type, 0);
			if (values.Length < m_fields)
				throw CallServerClass.Error(CallServerClass.BadArgument, "Expected " + m_fields + " values");
			Array.Copy(values, m_values, m_fields);
		}

		private int CheckDim(int dim)
		{
			if (dim < 0 || dim >= m_dims.Length)
				throw CallServerClass.Error(CallServerClass.BadArgument, "No dimension " + dim);
			return dim;
		}

		private int EnumIndex(int index, object key)
		{
			Check(VeeDataType.Enum, 0);
			if (index < 0)
				throw CallServerClass.Error(CallServerClass.BadArgument, "No enum pair " + key);
			return index;
		}

		private void DeleteEnumAt(int index)
		{
			m_enumNames.RemoveAt(index);
			m_enumValues.RemoveAt(index);
			if (m_enumIndex > index || m_enumIndex == m_enumNames.Count)
				m_enumIndex = Math.Max(0, m_enumIndex - 1);
		}

		#endregion
	}
}
