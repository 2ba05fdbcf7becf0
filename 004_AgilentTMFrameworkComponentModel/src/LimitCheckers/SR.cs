using System;
using System.Resources;

namespace Agilent.TMFramework.ComponentModel.LimitCheckers
{
	  /// <summary>
		/// Internal helper class for string resources.
		/// </summary>
		internal sealed class SR
		{
			#region String tokens
      internal const string ExpectedArrayType = "ExpectedArrayType";
      internal const string InvalidArraySize = "InvalidArraySize";
      internal const string ServiceNotAvailable = "ServiceNotAvailable";
      internal const string InvalidComparisonTypeException = "InvalidComparisonTypeException";
      internal const string InvalidResultTypeException = "InvalidResultTypeException";
      internal const string InvalidCoverageFactor="InvalidCoverageFactor";
      internal const string ComparisonResultsMapError = "ComparisonResultsMapError";
      internal const string UnitConversionException = "UnitConversionException";
      internal const string PublishStateException = "PublishStateException";
      internal const string ArgumentUnexpectedlyNull = "ArgumentUnexpectedlyNull";
			#endregion

			/// <summary>
			/// Creates a new resource manager to load from assembly resource files.
			/// </summary>
			private static ResourceManager m_rm; 

			/// <summary>
			/// Initializes a new instance of the <see cref="SR"/> class.
			/// </summary>
			private SR()
			{
			}
	
			/// <summary>
			/// Gets or sets the resource manager.
			/// </summary>
			public static ResourceManager ResourceManager
			{
				get
				{
					if (m_rm == null)
					{
            // Resources are loaded from a ".Res" resource set named after this class's namespace
            // in the same assembly; the manager is created lazily on first access.
            m_rm = new ResourceManager(typeof(SR).Namespace + ".Res", typeof(SR).Module.Assembly);
					}
					return m_rm;
				}
			}

			/// <summary>
			/// Returns the spcified string resource.
			/// </summary>
			/// <param name="name">The string resource.</param>
			/// <returns>The string extracted from the resource.</returns>
			public static string GetString(string name)
			{
				// A null culture uses the current UI culture; a missing key returns null.
				return ResourceManager.GetString(name, null);
			}

			/// <summary>
			/// Returns the specifed string resource using the given arguments to format the string.
			/// </summary>
			/// <param name="name">The string resource.</param>
			/// <param name="args">The list of arguments to format.</param>
			/// <returns>The formatted string extracted from the resource.</returns>
			public static string GetString(string name, params object[] args)
			{
				string format = ResourceManager.GetString(name, null);
				// A missing resource returns null instead of throwing, so exception messages built
				// from it can be null.
				if (format == null)
				{
					return null;
				}

				// Formatting happens only when arguments are given, so a resource with literal
				// braces and no arguments is returned unchanged.
				if (args != null && args.Length > 0 )
				{
					format = string.Format(null, format, args);
				}
	
				return format;
			}

			/// <summary>
			/// Returns the specifed object resource.
			/// </summary>
			/// <param name="name">The object resource.</param>
			/// <returns>The object extracted from the resource.</returns>
			public static object GetObject(string name)
			{
				return ResourceManager.GetObject(name, null);
			}
		}
}
