using System;
using System.Text;

namespace Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils
{
	#region VppEnum

	// This class is used to describe instances of VI_ATTR_RANGE enums and ParameterType enums.
	public class VppEnum
	{

		private string m_name;               // The name of the enum ("RangeTypeDesc1")
		private VppParameterType m_enumType;
		private string[] m_enumLabels;
		private string[] m_enumValues;       // Cooked to work as XML enum elements/subtypes
		private string[] m_origEnumLabels;
		private string[] m_origEnumValues;   // Original, values, potentially char, etc.
		private string m_typeHelp;           // Driver type help -- should be the same for any enum used program-wide
		private string m_squashedTypeHelp;   // Type Help with whitespace removed, for comparison
		/// <summary>
		/// Set only by the full constructor; the default constructor leaves it false.
		/// </summary>
		private bool m_mustMapEnumValues = false;
		

		/// <summary>
		/// Starts with empty arrays and empty help, so Equals and CompareArrays never see null
		/// arrays from this constructor. Name stays null until it is set.
		/// </summary>
		public VppEnum()
		{
			m_enumType = VppParameterType.ViInt32;
			m_enumLabels = new string[0];
			m_enumValues = new string[0];
			m_origEnumLabels = new string[0];
			m_origEnumValues = new string[0];
			m_typeHelp = string.Empty;
			m_squashedTypeHelp = string.Empty;
			
		}

		public VppEnum(
			string name, 
			VppParameterType enumType, 
			string[] origLabels,
			string[] origValues,
			string[] labels, 
			string[] values,
			string typeHelp,
			bool mapValues)
		{

			m_name = name;
			m_enumType = enumType;
			m_origEnumLabels = origLabels;
			m_origEnumValues = origValues;
			m_enumLabels = labels;
			m_enumValues = values;
			m_typeHelp = typeHelp;
			// Must follow the m_typeHelp assignment, since it reads that field.
			CacheHelpCompareString();
			m_mustMapEnumValues = mapValues;
		}

		//These are the total code help of the type, which includes 
		//help for all labels.  Needed to find the correct type that matches
		//a particular RangeType
		public string TypeHelp
		{
			get 
			{
				return m_typeHelp;
			}
			set
			{
				m_typeHelp = value;
				// Keeps CompressedTypeHelp in step whenever the help changes.
				CacheHelpCompareString();
			}
		}

		// Squashed type help is type help squshed down for a semantic compare.
		public string CompressedTypeHelp
		{
			get 
			{
				return m_squashedTypeHelp;
			}
		}

		// Grouped label help is used for this particular enum
		public string[] ElementHelp
		{
			// Returns the original labels, so element help compares the raw labels and not the
			// cooked ones.
			get 
			{
				return m_origEnumLabels;
		}
		}

		public string Name
		{
			get 
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public VppParameterType EnumType
		{
			get 
			{
				return m_enumType;
			}
		}

		public string[] OriginalLabels 
		{
			get 
			{
				return m_origEnumLabels;
			}
		}

		public string[] OriginalValues 
		{
			get
			{
				return m_origEnumValues;
			}
		}

		public string[] Labels
		{
			get 
		{
			return m_enumLabels;
		}
		}

		public string[] Values
		{
			get 
			{
				return m_enumValues;
			}
		}

		public bool MapValues
		{
			get 
			{
				return m_mustMapEnumValues;
			}
		}
	

		// This is an exact match, including type help
		public override bool Equals(object o)
		{
			bool b = false;
			// Checks run from cheapest to most costly; the name and EnumType are not compared, so
			// two enums with different names can be equal.
			if (o is VppEnum)
			{
				VppEnum compareToEnum = (VppEnum)o;
				if (compareToEnum.Labels.Length == this.Labels.Length)
				{
					// Heavy-weight!
					// (Could possibly do a hash for compare -- this is an expensive compare...)
					if ( CompareArrays(compareToEnum.Labels, this.Labels) && 
						 CompareArrays(compareToEnum.Values, this.Values) &&
						 CompareArrays(compareToEnum.ElementHelp, this.ElementHelp) &&
						 string.Equals(compareToEnum.CompressedTypeHelp, this.CompressedTypeHelp) )
					{
						b = true;
					}
				}

			}
			return b;
		}

		// We'll override this fairly naively (e.g. "collisions will occur for those
		// sets that differ only by labels, etc.)
		// The Map function for values checks both name and values equality
		public override int GetHashCode()
		{
			// Built only from fields that Equals compares, so equal enums hash alike.
			int hash = this.Labels.Length;
			if (this.CompressedTypeHelp != null)
			{
				hash ^= this.CompressedTypeHelp.GetHashCode();
			}
			return hash;
		}

		private bool CompareArrays(string[] left, string[] right)
		{

			if (left.Length != right.Length)
			{
				return false;
			}

			bool b = true;
			for (int i = 0; i < left.Length; i++)
			{
				// Compares with string ==, which is ordinal and case-sensitive; null matches only
				// null.
				if (left[i] != right[i])
				{
					b = false;
				}
					
			}
			return b;
		}

		// This strips out all the code help spaces not otherwise denoted by newlines to the right
		private void CacheHelpCompareString()
		{
			// This is trivial if it's just the empty string
			if (m_typeHelp == null || m_typeHelp.Length == 0)
			{
				// Leaves m_squashedTypeHelp unchanged, so setting TypeHelp to empty keeps the last
				// squashed value.
				return;
			}

			// Strip out newlines
			StringBuilder sb = new StringBuilder(m_typeHelp);
			// Newlines turn into spaces, then every space is removed, e.g. "A b\nc" becomes "Abc".
			// Tabs and carriage returns stay.
			sb.Replace('\n', ' ');
			sb.Replace(" ", "");
			m_squashedTypeHelp = sb.ToString();
		}
	}
	#endregion VppEnum

	//*********************************************************************************
	#region VppDefineValue class definition

	public class VppDefineValue
	{
		//Necessary if attribute ranges are to be used interchangebly
		//with parameter ranges and other ranges

		private double m_double = -1;
		private string m_string = null;
		private VppDefineValueType m_type = VppDefineValueType.Uninitialized;
		private int m_enumClasses = 0;

		public VppDefineValue(string sValue)
		{
			m_enumClasses = 0;

			m_type = VppDefineValueType.StringType;
			m_string = sValue;
			try
			{
				// A string that does not parse keeps -1, the same as a real value of -1.
				m_double = Double.Parse(sValue);
			}
			catch
			{
				m_double = -1;
			}
		}
		public VppDefineValue(VppDefineValueType type, double dValue)
		{
			m_enumClasses = 0;

			m_type = type;
			m_double = dValue;
			// Uses the current culture's format, so the text can differ between machines.
			m_string = dValue.ToString();
		}

		public VppDefineValueType Type
		{
			get
			{
				return m_type;
			}
			set
			{
				m_type = value;
			}
		}

		public string StringValue
		{
			get
			{
				return m_string;
			}
		}

		public double DoubleValue
		{
			get
			{
				return m_double;
			}
		}

		public bool UsedInAnyClassEnum
		{
			get
			{
				if (m_enumClasses > 0)
				{
					return true;
				}
				return false;
			}
		}

		// This is different since a DefineValue is in and of itself
		// "simple" -- can't compare labels in the same manner
		public bool DefineValuesMatch(object o)
		{
			bool returnBool = false;

			// Note that the code does not compare pass two things that are not
			// really note comparable, e.g. no VppDefineValues  
			if (o.GetType() == typeof(VppDefineValue))
			{
				VppDefineValue left = (VppDefineValue)o;
				if (left.m_double == this.m_double)
				{
					if (left.m_string == this.m_string)
					{
						if (left.m_type == this.m_type)
						{
							returnBool = true;
						}
						else
						{
							returnBool = false;
						}
					}
					else
					{
						returnBool = false;
					}
				}
				else
				{
					returnBool = false;
				}
			}
			return returnBool;
		}

		/// <summary>
		/// Equals is not overridden, so this hash is not used for value equality.
		/// </summary>
		public override int GetHashCode()
		{
			//    ViBooleanParameter has no value "enum" like parameters as far
			//    as I know, so it shouldn't require an arbitrary hash code.
			//
			if (m_type == VppDefineValueType.StringType && m_string != null)
			{
				return m_string.GetHashCode();
			}
			else
			{
				return m_double.GetHashCode();
			}
		}


		/// <summary>
		/// Counts uses; UsedInAnyClassEnum is true after the first call. It is never decreased.
		/// </summary>
		public void UseInClassEnum()
		{
			m_enumClasses++;
		}
	}

	#endregion VppDefineValue class definition

}
