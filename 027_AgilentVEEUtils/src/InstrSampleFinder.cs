using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Policy;
using Agilent.VEE.Utils;
using Microsoft.Win32;


namespace Agilent.VEE.Utils {

	/// <summary>
	/// Finds the instrument samples described by xml snippet files and loads a selected sample.
	/// </summary>
	public class InstrSampleFinder {

		/// <summary>
		/// Filled once by the constructor and never replaced afterwards, so it is empty rather than
		/// null when no sample files are found.
		/// </summary>
		private InstrSampleXmlInfoCollection m_instrSampleXmlInfoCollection;
		public InstrSampleFinder(string examplesInstallDir, ArrayList errorInfoColl) {
			FindSamples(examplesInstallDir, errorInfoColl);
		}

		/// <summary>
		/// Get the short directory name for the location of the instrument driver xml snippet files.
		/// The host PC directory for this location would be:  $(VEEPROGRAMS)\Examples\InstrumentIO\InstrManagerIntegrated
		/// </summary>
		static private string s_InstrumentSamplesDirName = null;
		public static string InstrumentSamplesDirName {
			get {
				if (s_InstrumentSamplesDirName == null) {
					// Built lazily and cached, so every caller gets the same relative path and can
					// combine it with the examples root.
					s_InstrumentSamplesDirName = Path.Combine("InstrumentIO", "InstrManagerIntegrated");
				}
				return s_InstrumentSamplesDirName;
			}
		}

		/// <summary>
		/// Gets the number of samples found in the InstrSampleXmlInfo collection.
		/// </summary>
		public int NumSamples {
			get {
				return m_instrSampleXmlInfoCollection.Count;
			}
		}
		/// <summary>
		/// Gets the InstrumentSample xml structures found as an InstrSampleXmlInfoCollection.
		/// </summary>
		public InstrSampleXmlInfoCollection InstrSampleXmlInfoCollection {
			get {
				return m_instrSampleXmlInfoCollection;
			}
		}

		/// <summary>
		/// Looks for samples in the Examples directory, under InstrumentIO/InstrManagerIntegrated.
		/// Peek at each xml file in this directory, check it's schema, and put the static info into
		/// the InstrSampleXmlInfoCollection.  We won't actually load the samples until requested,
		/// at which point we will open the veeio file embedded in the xml file, merge that into the exemplar
		/// sysconfig, save that as a new file in the users program area, and open it in VEE.
		/// </summary>
		private void FindSamples(string examplesInstallDir, ArrayList errorInfoColl) {
			m_instrSampleXmlInfoCollection = new InstrSampleXmlInfoCollection();

			int nIdnFiles = 0;
			string[] idnFilesFullPath = null;
			if (examplesInstallDir != null && Directory.Exists(examplesInstallDir)) {
				string idnSampleDir = Path.Combine(examplesInstallDir, InstrumentSamplesDirName);
				if (Directory.Exists(idnSampleDir)) {
					idnFilesFullPath = Directory.GetFiles(idnSampleDir, "*.xml");
					nIdnFiles = idnFilesFullPath.Length;
				}
			}
			// A missing or null examples directory, or one with no xml files, leaves the
			// collection empty instead of throwing.
			if (nIdnFiles <= 0) {
				return;
			}
			SchemaValidator validator = new SchemaValidator( "InstrSampleSnippet" );  // get schema for this xml type

			for (int i_idnFile = 0; i_idnFile < nIdnFiles; i_idnFile++) {
				string idnFileFullPath = idnFilesFullPath[i_idnFile];
				// Directory.GetFiles with "*.xml" can also match longer extensions such as
				// ".xmlx", and this check is case sensitive, so "A.XML" is skipped.
				if (!idnFileFullPath.EndsWith(".xml")) { // skip anything not xml
					continue;
				}
				StringCollection validationResults = null;
				bool validationFailed = true;
				try {
					validationFailed = validator.ValidateFile(idnFileFullPath, out validationResults);
				}
				catch (Exception e) {
					// If ValidateFile throws, the out parameter may still be null, so a list is
					// made here to hold the exception message.
					if (validationResults == null) {
						validationResults = new StringCollection();
					}
					validationResults.Add(e.Message);
					validationFailed = true;
				}
				// Invalid files are only skipped when errorInfoColl is given; with a null
				// collection they fall through to ReadXmlInfo, which drops them only if parsing
				// throws.
				if (errorInfoColl != null) {
					if (validationFailed || validationResults.Count > 0) { // there were errors or warnings during validation
						InstrSampleXmlErrorInfo errorInfo = new InstrSampleXmlErrorInfo();
						errorInfo.ValidationFailed = validationFailed;
						errorInfo.FileName = idnFileFullPath;
						int nMessages = validationResults.Count;
						string failuresList = null;
						for (int i_msg = 0; i_msg < nMessages; i_msg++) {
							// Messages are joined with a trailing newline each, so two messages
							// "a" and "b" give "a\nb\n".
							failuresList = failuresList + validationResults[i_msg] + "\n";
						}
						errorInfo.FailuresList = failuresList;
						errorInfoColl.Add(errorInfo);
						continue;
					}
				}
				InstrSampleXmlInfo xmlInfo = new InstrSampleXmlInfo();
				xmlInfo.XmlFileName = idnFileFullPath;
				// Only files whose Sample fields can all be read are added; a file that throws
				// while reading is left out without any report.
				bool goodInfo = ReadXmlInfo(idnFileFullPath, xmlInfo, validator);
				if (goodInfo) {
					m_instrSampleXmlInfoCollection.Add(xmlInfo);
				}
			}
		}

		/// <summary>
		/// Find all InstrSampleXmlInfo items with the specified IDN string.
		/// If exactly one is found it is returned; if several are found, show a dialog asking
		/// which sample to use.  If no samples found for the specified idn string, show a dialog
		/// asking for user to select one of all the samples.
		/// </summary>
		public InstrSampleXmlInfo InstrSampleFinderXmlFileInfoForIdn(string idnString) {
			// Returns null without showing a dialog when the IDN is empty or no samples are
			// loaded.
			if (idnString == null || idnString == String.Empty) {
				return null;
			}
			InstrSampleXmlInfoCollection specificIdnSamples = new InstrSampleXmlInfoCollection();
			int max = m_instrSampleXmlInfoCollection.Count;
			if (max <= 0) {
				return null;
			}
			for  (int i = 0; i < max; i++) {
				InstrSampleXmlInfo info = m_instrSampleXmlInfoCollection[i];
				StringCollection idnStrsInInfo = info.IdnStringsSupported;
				if (idnStrsInInfo != null) {
					int nIdnStrs = idnStrsInInfo.Count;
					for (int j = 0; j < nIdnStrs; j++) {
						string idnStrInInfo = idnStrsInInfo[j];
						// Case-insensitive compare; the break stops one sample from being added
						// twice when it lists the same IDN more than once.
						if (String.Compare(idnStrInInfo, idnString, true) == 0) {
							specificIdnSamples.Add(info);
							break;
						}
					}
				}
			}
			int nIdnSamples = specificIdnSamples.Count;
			switch (nIdnSamples) {
				case 0: { // none supporting this idn found
					string asGenericMessage = "No Sample found for this IDN string.  Pick another Sample?";
					InstrSampleSelectionDialog form = new InstrSampleSelectionDialog(m_instrSampleXmlInfoCollection, asGenericMessage);
					System.Windows.Forms.DialogResult result = form.ShowDialog();
					if (result == System.Windows.Forms.DialogResult.OK) {
						int idx = form.SelectedIndex;
						// The index is used against the full collection because that is what the
						// dialog was given here.
						InstrSampleXmlInfo info = (InstrSampleXmlInfo) m_instrSampleXmlInfoCollection[idx];
						return info;
					}
					return null;
				}
				case 1: { // only one specific to this idn
					InstrSampleXmlInfo info = (InstrSampleXmlInfo) specificIdnSamples[0];
					return info;
				}
				default: { // more than one specific to this idn
					string msg = "Multiple Samples found for this IDN string.  Choose one:"; 
					InstrSampleSelectionDialog form = new InstrSampleSelectionDialog(specificIdnSamples, msg);
					System.Windows.Forms.DialogResult result = form.ShowDialog();
					if (result == System.Windows.Forms.DialogResult.OK) {
						int idx = form.SelectedIndex;
						// The index is used against the filtered list, matching the collection
						// passed to this dialog.
						InstrSampleXmlInfo info = (InstrSampleXmlInfo) specificIdnSamples[idx];
						return info;
					}
					return null;
				}
			}
		}

		/// <summary>
		/// Get the embedded veeio (sysconfig), and writes out a sample with that customized
		/// into the user's Programs directory, launches the new sample.
		/// </summary>
		public static void LoadInstrumentSample(InstrSampleXmlInfo instrSampleXmlInfo, string tmpVeeioFullFileName,
													string examplesInstallDir, string veeProgramsDirName) {
			if (tmpVeeioFullFileName == null || tmpVeeioFullFileName == String.Empty) {
				throw new ArgumentNullException("tmpVeeioFullFileName");
			}
			// A missing file throws the same exception type as a null name, so callers cannot tell
			// the two cases apart from the type.
			if (!File.Exists(tmpVeeioFullFileName)) {
				throw new ArgumentNullException("tmpVeeioFullFileName");
			}
			// Passing true shows a message box when the sample file is missing; null then means
			// the user has already been told.
			string idnSampleFullFileName = VerifyLoadInstrumentSampleParameters(instrSampleXmlInfo, examplesInstallDir, true);
			if (idnSampleFullFileName == null) {
				return;
			}
			StreamReader streamReader = null;
			StreamReader sysConfigStreamReader = null;
			string newSampleFullFileName = null;
			StreamWriter streamWriter = null;

			try {
				string myDocsDir = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				string programsDir = Path.Combine(myDocsDir, veeProgramsDirName);
				if (!Directory.Exists(programsDir)) {
					Directory.CreateDirectory(programsDir);
				}
				string samplesDir = Path.Combine(programsDir, "Samples");
				if (!Directory.Exists(samplesDir)) {
					Directory.CreateDirectory(samplesDir);
				}
				string sampleFileName = instrSampleXmlInfo.SampleFileName;
				newSampleFullFileName = Path.Combine(samplesDir, sampleFileName);
				// check if file exists and if so add a "<nn>" number to the file name
				if (File.Exists(newSampleFullFileName)) {
					string fileNameNoExt = Path.GetFileNameWithoutExtension(sampleFileName);
					string noExtPath = Path.Combine(samplesDir, fileNameNoExt);
					int n = 1;
					newSampleFullFileName = noExtPath + n.ToString() + ".vee";
					while (File.Exists(newSampleFullFileName)) {
						n = n + 1;
						newSampleFullFileName = noExtPath + n.ToString() + ".vee";
					}
				}
				streamReader = new StreamReader(idnSampleFullFileName);
				streamWriter = new StreamWriter(newSampleFullFileName);
				bool foundSysConfig = false;
				// Copies the sample up to the sysconfig line and drops that line, because the
				// merged configuration replaces that block.
				foundSysConfig = ReadSampleUpToSysConfig(streamReader, streamWriter);
				if (!foundSysConfig) {
						ShowMessageBoxInvalidSample(idnSampleFullFileName, "no embedded veeio (sysconfig) found");
						return;
				}
				// The line straight after sysconfig must be the IODevice for this sample's logical
				// instrument, or the merge stops.
				bool isIODevLine = ReadIODeviceLineMatches(streamReader, instrSampleXmlInfo.LogicalInstrName);
				if (!isIODevLine) {
					ShowMessageBoxInvalidSample(idnSampleFullFileName, "invalid embedded veeio (sysconfig) found");
						return;
				}
				sysConfigStreamReader = new StreamReader(tmpVeeioFullFileName);
				string bufStr;
				//  copy the veeio source up until (readTerm, and skip that line
				bufStr = ReadWriteLinesUpTo(sysConfigStreamReader, tmpVeeioFullFileName, "READTERM", streamWriter);
				if (bufStr == null) {
					ShowMessageBoxInvalidSample(tmpVeeioFullFileName, "no veeio (readTerm found");
					return;
				}
				bufStr = ReadWriteLinesUpTo(streamReader, idnSampleFullFileName, "READTERM", null);
				if (bufStr == null) {
					ShowMessageBoxInvalidSample(idnSampleFullFileName, "no (readTerm found");
					return;
				}
				// The sample's READTERM line is kept.
				streamWriter.WriteLine(bufStr);
				//  now look for byteOrder and copy all that's up until that
				bufStr = ReadWriteLinesUpTo(streamReader, idnSampleFullFileName, "BYTEORDER", streamWriter);
				if (bufStr == null) {
					ShowMessageBoxInvalidSample(idnSampleFullFileName, "no (byteOrder found");
					return;
				}
				// The sample's BYTEORDER line is written after the lines that come before it, so
				// the merged file keeps the sample's settings up to and including byte order.
				streamWriter.WriteLine(bufStr);
				// Skips past the configuration's own BYTEORDER line. Everything after it is then
				// copied in the next steps.
				bufStr = ReadWriteLinesUpTo(sysConfigStreamReader, tmpVeeioFullFileName, "BYTEORDER", null); 
				if (bufStr == null) {
					ShowMessageBoxInvalidSample(tmpVeeioFullFileName, "no (byteOrder found");
					return;
				}
				string restOfLine = sysConfigStreamReader.ReadToEnd();  // read till EOF on veeio source
				if (restOfLine == null) {
					ShowMessageBoxInvalidSample(tmpVeeioFullFileName, "no (model found");
					return;
				}
				streamWriter.Write(restOfLine);  // write to new sample instance
				// Skips the rest of the sample's embedded sysconfig by counting parentheses. The
				// rest of the sample is copied only if the end is found.
				bool eatReturn = EatToEndOfSysConfig(streamReader, idnSampleFullFileName);
				if (eatReturn) {
					restOfLine = streamReader.ReadToEnd(); // write to new sample instance
					if (restOfLine == null) {
						ShowMessageBoxInvalidSample(tmpVeeioFullFileName, "no (ROOTCONTEXT found");
						return;
					}
					streamWriter.Write(restOfLine);
					// The writer is closed before launching, so the new process sees the complete
					// file. Setting it to null stops the finally block from closing it twice.
					streamWriter.Close();
					streamWriter = null;

					Process thisProc = Process.GetCurrentProcess();
					// Relaunches the current executable with the new file as its argument. The
					// path is quoted so that spaces in it survive.
					string vieweFullFilePath = thisProc.MainModule.FileName;
					string argString = "\"" + newSampleFullFileName + "\"";
					Process.Start(vieweFullFilePath, argString);
				}
			}
			finally {
				if (streamReader != null) {
					streamReader.Close();
				}
				if (sysConfigStreamReader != null) {
					sysConfigStreamReader.Close();
				}
				if (streamWriter != null) {
					streamWriter.Close();
				}
			}
		}

		/// <summary>
		/// Helper for loading sample.
		/// </summary>
		static private bool ReadXmlInfo(string fileName, InstrSampleXmlInfo info, SchemaValidator validator) {
			try {
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(fileName);
				XmlNamespaceManager nsmgr = new XmlNamespaceManager( xmlDoc.NameTable);
				string ns = validator.RootNamespaceName;
				nsmgr.AddNamespace("vss", ns );
				// The schema allows one Sample a file, which fills the info object.
				XmlNodeList testNode = xmlDoc.DocumentElement.SelectNodes("//vss:Sample", nsmgr);
				int nSampleNodes = testNode.Count;
				for (int idx = 0; idx < nSampleNodes; idx++) {
					XmlNode sampleNode = testNode[idx];
					info.SampleFileName = sampleNode.SelectSingleNode("@filename", nsmgr).Value;
					info.Description = sampleNode.SelectSingleNode("vss:Description", nsmgr).InnerText;
					info.LogicalInstrName = sampleNode.SelectSingleNode("vss:LogicalInstrument/@name", nsmgr).Value;
					// Only the Instrument idns inside this Sample are collected.
					XmlNodeList instrNodesColl = sampleNode.SelectNodes(".//vss:Instrument", nsmgr);
					int idnCnt = instrNodesColl.Count;
					info.IdnStringsSupported = new StringCollection();
					for (int idnIdx = 0; idnIdx < idnCnt; idnIdx++) {
						XmlNode oneInstrNode = instrNodesColl[idnIdx];
						string idnString = oneInstrNode.SelectSingleNode("@idn", nsmgr).Value;
						info.IdnStringsSupported.Add(idnString);
					}
				}
			}
			catch (Exception ) {
				// Any missing node throws a NullReferenceException when its Value is read, which
				// is reported here simply as false.
				return false;
			}
			return true;
		}

		public static string SampleFullFileName(InstrSampleXmlInfo info, string examplesDir) {
			string samplesDir = Path.Combine(examplesDir, InstrumentSamplesDirName);
			string subPath = info.SampleFileName;
			string idnSampleFullFileName = Path.Combine(samplesDir, subPath);
			return idnSampleFullFileName;
		}

		public static string VerifyLoadInstrumentSampleParameters(InstrSampleXmlInfo instrSampleXmlInfo, string examplesInstallDir, 
																	bool msgBoxOnMissingFile) {
			if (instrSampleXmlInfo == null) {
				throw new ArgumentNullException("instrSampleXmlInfo");
			}
			if (examplesInstallDir == null || examplesInstallDir == String.Empty) {
				throw new ArgumentNullException("examplesInstallDir");
			}
			if (!Directory.Exists(examplesInstallDir)) {
				// A directory that does not exist also throws ArgumentNullException, not
				// DirectoryNotFoundException.
				throw new ArgumentNullException("examplesInstallDir");
			}
			// construct full file name
			string sampleFullFileName = SampleFullFileName(instrSampleXmlInfo, examplesInstallDir);
			if (!File.Exists(sampleFullFileName)) {
				if (msgBoxOnMissingFile) {
					string info = "Sample file '" + 
						sampleFullFileName +
						"'\n not found.  Sample file name was specified in xml information file\n" + 
						instrSampleXmlInfo.XmlFileName;
					MessageBox.Show(info, "File not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return null;
			}
			return sampleFullFileName;
		}

		/// <summary>
		/// Read an input stream up to the '(sysconfig' shortcut, and then copy all the lines read to the output
		/// file.
		/// </summary>
		/// <param name="streamReader">
		/// Read from stream.
		/// </param>
		/// <param name="streamWriter">
		/// Write to stream.
		/// </param>
		/// <returns>
		/// True if the '(sysconfig' line was found.
		/// </returns>
		public static bool ReadSampleUpToSysConfig(StreamReader streamReader, StreamWriter streamWriter) {
			if (streamReader == null) {
				throw new ArgumentNullException("streamReader");
			}
			bool foundSysConfig = false;
			string bufStr = null;
			while (!foundSysConfig) {
				bufStr = streamReader.ReadLine();
				if (bufStr == null) {
					break;
				}
				// The match is case sensitive and can occur anywhere in the line. The matching
				// line itself is never written.
				int idx = bufStr.IndexOf("(sysconfig");
				if (idx >= 0) {
					foundSysConfig = true;
					continue;
				}
				if (streamWriter != null) {
					streamWriter.WriteLine(bufStr);
				}
			}
			return foundSysConfig;
		}
		
		private static void ShowMessageBoxInvalidSample(string fullFileName, string whyInvalid) {
			string bmsg = "Sample file '" + 
							fullFileName +
							"'\n is not a valid VEE Sample Program - " + whyInvalid;
			MessageBox.Show(bmsg, "Invalid File for LoadSample", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private static string ReadWriteLinesUpTo(StreamReader streamReader, string readFromFullFileName, 
												string readUntil, StreamWriter streamWriter) {
			if (streamReader == null) {
				throw new ArgumentNullException("streamReader");
			}
			if (readUntil == null) {
				throw new ArgumentNullException("readUntil");
			}
			if (readFromFullFileName == null) {
				throw new ArgumentNullException("readFromFullFileName");
			}
			// The search is case-insensitive and must include the opening parenthesis, so
			// "READTERM" looks for "(READTERM".
			string readUntilIgnoreCase = "(" + readUntil.ToUpper();
			string lineRead = streamReader.ReadLine();
			while (lineRead != null) {
				string lineOfStrUpCase = lineRead.ToUpper();
				int idx = lineOfStrUpCase.IndexOf(readUntilIgnoreCase);
				if (idx >= 0) {
					break;
				}
				if (streamWriter != null) {
					streamWriter.WriteLine(lineRead);
				}
				lineRead = streamReader.ReadLine();
			}
			if (lineRead == null) {
				// Shows its own message box. Callers that show a second message on a null return
				// can make the user see two boxes.
				ShowMessageBoxInvalidSample(readFromFullFileName, "'(" + readUntil + "' not found");
				return null;
			}
			return lineRead;
		}

		private static bool EatToEndOfSysConfig(StreamReader streamReader, string sampleFullFileName) {
			if (streamReader == null) {
				throw new ArgumentNullException("streamReader");
			}
			// Starts at two because the sysconfig and IODevice lines have already been read and
			// each opened one parenthesis.
			int nOpenParens = 2; // set to two for the shortcut lines we ate
			string lineRead = null;
			while (nOpenParens > 0) {
				lineRead = streamReader.ReadLine();
				if (lineRead == null) {
					ShowMessageBoxInvalidSample(sampleFullFileName, "invalid embedded veeio (sysconfig) found");
					return false;
				}
				string trimLine = lineRead.Trim();
				// Only one opening parenthesis is counted per line, and only when the line starts
				// with it.
				if (trimLine.StartsWith("(")) {
					nOpenParens += 1;
				}
				// Closing parentheses are counted only at the end of a line, up to five. A line
				// ending in six closes only five.
				if (trimLine.EndsWith(")))))")) {
					nOpenParens -= 5;
				}
				else if (trimLine.EndsWith("))))")) {
					nOpenParens -= 4;
				}
				else if (trimLine.EndsWith(")))")) {
					nOpenParens -= 3;
				}
				else if (trimLine.EndsWith("))")) {
					nOpenParens -= 2;
				}
				else if (trimLine.EndsWith(")")) {
					nOpenParens -= 1;
				}
			}
			return true;
		}
		public static bool ReadIODeviceLineMatches(StreamReader streamReader, string instrName) {
			if (streamReader == null) {
				throw new ArgumentNullException("streamReader");
			}
			bool lineMatches = false;
			string lineRead = streamReader.ReadLine();
			if (lineRead != null) {
				string lineReadUCase = lineRead.ToUpper();
				int idx = lineReadUCase.IndexOf("(IODEVICE");
				if (idx >= 0) {
					string lineReadAsUCase = "\"" + instrName + "\"";
					string instrNameUcase = lineReadAsUCase.ToUpper();
					idx = lineReadUCase.IndexOf(instrNameUcase);
					// Uses > 0 rather than >= 0 because the name cannot start at position 0, where
					// "(IODEVICE" already sits.
					if (idx > 0) {
						lineMatches = true;
					}
				}
			}
			return lineMatches;
		}

	}
}
