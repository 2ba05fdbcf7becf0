using System;
using Agilent.TMFramework.ComponentModel.Utility;


namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// Attribute class that indicates that the ITmComponent derived class belongs to a particular category.
	/// </summary>
	/// <remarks>
	/// At this moment this	attribute has no functionality, since we have not implemented a service that 
	/// reads this attribute.  
	/// In the future the Name and Version service may use this attribute along with the AssemblyAssetName attribute
	/// and the AssemblyVersion attributeto construct an alias for the Name and version of the class.  If an AssemblyAssetName 
	/// and AssemblyVersion is not specified, then the class may attempt to get the assetName
	/// form the class that actually inherits from ITmComponent.  In other words
	/// an ITmMeasurementModule,  ITmDriver or ITmClass, which are the
	/// derived classes of ITmComponent.  When these classes are inherited from the
	/// class author can use the AssemblyAssetName attribute.  An implementer of on of these classes can
	/// use the AssemblyVersion attribute.  Then ITmComponent.Name service could construct the properly formatted alias
	/// based on this information.
	///</remarks>
	[AttributeUsage(AttributeTargets.Class|AttributeTargets.Interface)]
	public class TmComponentCategoryAttribute : Attribute
	{
		private	string m_category;

		/// <summary>
		/// The default constructor .
		/// </summary>
		public TmComponentCategoryAttribute()
		{
			m_category = string.Empty;
		}

		/// <summary>
		///  A constructor that accepts a category and initilizes a new TmComponentCategoryAttribute.
		/// </summary>
		/// <param name="category">One of
		/// TmComponentCategories.MeasurementModule, 
		/// or TmComponentCategories.MeasurementInterface
		/// or TmComponentCategories.CompositeMeasurement
		/// or TmComponentCategories.Sequence
		/// or TmComponentCategories.Test
		/// or TmComponentCategories.AssetDescriptor
		/// or TmComponentCategories.CalibrationData
		/// or TmComponentCategories.DrivingData
		/// or TmComponentCategories.LimitChecker
		/// or TmComponentCategories.ConnectionInterface
		/// or TmComponentCategories.ConnectionModule
		/// </param>
		public TmComponentCategoryAttribute(string category)
		{
			m_category = category;
		}
		/// <summary>
		/// The Name of this attribute.
		/// </summary>
		public string Category
		{
			get
			{
				return m_category;
			}

			set
			{
				m_category = value;
			}
		}

		/// <summary>
		/// Inherited from System.Attribute.  Explained in detail there.
		/// </summary>
		/// <returns>True if the class is the default.</returns>
		public override bool IsDefaultAttribute() 
		{
			// Compares by value, so only an empty category counts as default; null does not.
			if (m_category == string.Empty)
			{
				return true;
			}

			return false;
		}
	}


	/// <summary>
	/// Constant strings values that denotes the values that TmComponentCategory takes.
	/// </summary>
	public class TmComponentCategories
	{
		/// <summary>
		/// MeasurementModule category
		/// </summary>
		public const string MeasurementModule = "MeasurementModule";
		/// <summary>
		/// MeasurementInterface category
		/// </summary>
		public const string MeasurementInterface = "MeasurementInterface";
		/// <summary>
		/// CompositeMeasurement category
		/// </summary>
		public const string CompositeMeasurement = "CompositeMeasurement";
		/// <summary>
		/// Sequence category
		/// </summary>
		public const string Sequence = "Sequence";
		/// <summary>
		/// Test category
		/// </summary>
		public const string Test = "Test";
		/// <summary>
		/// AssetDescriptor category
		/// </summary>
		public const string AssetDescriptor = "AssetDescriptor";
		/// <summary>
		/// CalibrationData category
		/// </summary>
		public const string CalibrationData = "CalibrationData";
		/// <summary>
		/// DrivingData category
		/// </summary>
		public const string DrivingData = "DrivingData";
		/// <summary>
		/// LimitChecker category
		/// </summary>
		public const string LimitChecker = "LimitChecker";
		/// <summary>
		/// ConnectionInterface category
		/// </summary>
		public const string ConnectionInterface = "ConnectionInterface";
		/// <summary>
		/// ConnectionModule category
		/// </summary>
		public const string ConnectionModule = "ConnectionModule";

		/// <summary>
		/// Private so the class serves only as a holder of constants.
		/// </summary>
		private TmComponentCategories()
		{
		}

		/// <summary>
		/// An array of constants denoting all the categories that TmComponentCategory can take.  
		/// These categories are sorted alphabetically.
		/// </summary>
		public static string[] AllCategories
		{
			get
			{
				Type t = typeof(TmComponentCategories);

				// Reads every public static field declared here, so any such field added to this
				// class must be a string or the cast below throws.
				System.Reflection.FieldInfo[] fieldInfoArray = t.GetFields(System.Reflection.BindingFlags.Public | 
					System.Reflection.BindingFlags.DeclaredOnly | 
					System.Reflection.BindingFlags.Static);

				string[] results = (string[])Array.CreateInstance(typeof(string), fieldInfoArray.Length);
				for(int j=0;j<fieldInfoArray.Length;j++)
				{
					results[j] = (string)fieldInfoArray[j].GetValue(null);
				}

				// Sorted with the current culture's ordering, so the result does not follow the
				// declaration order.
				Array.Sort(results);
				return results;
			}
		}
	}

	/// <summary>
	/// Attribute class that gives a name to the class, interface, property or field it is applied to.
	///	</summary>
	[AttributeUsage(AttributeTargets.Class|AttributeTargets.Interface|AttributeTargets.Property|AttributeTargets.Field)]
	public class NameAttribute : Attribute
	{
		private string m_val=string.Empty;

		/// <summary>
		/// Required constructor.
		/// </summary>
		/// <param name="val">The name held by this attribute.</param>
		public NameAttribute(string val)
		{
			m_val = val;
		}
		/// <summary>
		/// The name held by this attribute.
		/// </summary>
		public string Name
		{
			get
			{
				return m_val;
			}

			set
			{
				m_val = value;
			}

		}

		/// <summary>
		/// Inherited from System.Attribute.
		/// </summary>
		/// <returns>True if the name is empty.</returns>
		public override bool IsDefaultAttribute() 
		{
			// An empty name counts as default; a null name set through the property does not.
			if (m_val == string.Empty)
			{
				return true;
			}

			return false;
		}
	}
}
