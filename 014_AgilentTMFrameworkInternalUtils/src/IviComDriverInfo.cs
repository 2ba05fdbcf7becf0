/*
 * Immutable record of a driver's prefix, ProgId, path and supported-models string, fixed at
 * construction and exposed only through read-only properties.
 */
namespace Agilent.TMFramework.InternalUtils {
	internal sealed class IviComDriverInfo {

		private string m_prefix;
		private string m_progId;
		private string m_path;
		private string m_supportedModels;		
	
		/// <summary>
		/// No argument is checked, so a property returns null if null was passed here.
		/// </summary>
		public IviComDriverInfo (string prefix, string progId, string path, 
														 string supportedModels) {
			m_prefix = prefix;
			m_progId = progId;
			m_path = path;
			m_supportedModels = supportedModels;
		}
		public string Prefix {
			get {return m_prefix;}
		}
		public string ProgId {
			get {return m_progId;}
		}
		public string Path {
			get {return m_path;}
		}		
		public string SupportedModels {
			get {return m_supportedModels;}
		}	
	}
}
