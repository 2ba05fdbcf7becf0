/*
 * Holds one xml snippet file's validation outcome; the sample finder records one per file whose
 * validation fails or reports messages, and skips loading that file.
 */
namespace Agilent.VEE.Utils {
	public class InstrSampleXmlErrorInfo {
		bool m_validationFailed;
		string m_fileName;
		string m_failuresList;

		public bool ValidationFailed {
			get {
				return m_validationFailed;
			}
			set {
				m_validationFailed = value;
			}
		}
		public string FileName {
			get {
				return m_fileName;
			}
			set {
				m_fileName = value;
			}
		}
		/// <summary>
		/// Each validation message followed by a newline; stays null when validation failed without
		/// any message.
		/// </summary>
		public string FailuresList {
			get {
				return m_failuresList;
			}
			set {
				m_failuresList = value;
			}
		}
	}
}
