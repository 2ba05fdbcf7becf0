/*
 * Reads a binary function panel file in big-endian order and attaches its function tree, panels
 * and controls to the given VppLibrary, then decides which library functions stay included in the
 * target. Parse checks the header and its offsets, reads the user data type table, then the
 * fixed-size tree node records, then walks the window-info section once per panel node. For help
 * text and control lists it seeks to absolute offsets and then returns to the saved position. Each
 * panel or function it rejects is reported through the results log, and a bad file raises
 * VxipnpParseFpFileException after its message is logged.
 */
using System;
using System.IO;
using System.Text;
using System.Resources;

namespace Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils
{
	/// <summary>
	/// All parse state lives in fields set by Parse and ReadFpHeader, so the private readers rely
	/// on m_binReader, m_resultsLog, m_majorVersion and the user data type table already being in
	/// place when they run.
	/// </summary>
	public class VppFpParser
	{
		#region Private enums
		/// <summary>
		/// Data type ids as stored in the file. Ids below kFPUserDataTypeBase are predefined and
		/// map through TranslateVppFpPredefinedDataTypeToVppParameterType. Ids from that base up
		/// refer to entries of the user data type table. The literal 1000 tested in
		/// TranslateIdToVppParameterType and StringForBadDataTypeId equals kFPUserDataTypeBase.
		/// </summary>
		private enum VppFpPredefinedDataType
		{
			kfpInteger = 0,
			kfpLong = 1,
			kfpShort = 2,
			kfpChar = 3,
			kfpUnsignedInteger = 4,
			kfpUnsignedLong = 5,
			kfpUnsignedShort = 6,
			kfpUnsignedChar = 7,
			kfpIntegerArray = 8,
			kfpLongArray = 9,
			kfpShortArray = 10,
			kfpCharArray = 11,
			kfpUnsignedIntegerArray = 12,
			kfpUnsignedLongArray = 13,
			kfpUnsignedShortArray = 14,
			kfpUnsignedCharArray = 15,
			kfpDouble = 16,
			kfpFloat = 17,
			kfpDoubleArray = 18,
			kfpFloatArray = 19,
			kfpCharPtr = 20,
			kfpCharPtrArray = 21,
			kfpVoidPtr = 22,
			kfpNumericArray = 23,
			kfpAnyType = 24,
			kfpAnyArray = 25,
			kfpVarArgs = 26,

			kFPUserDataTypeBase = 1000,
			kFPInvalidType = 0xffff
		}
		#endregion
		#region Private members
		private string m_fileName;
		/// <summary>
		/// Upper bound for every offset, count and length read from the file. Each value is checked
		/// against it before the reader seeks or reads that many bytes.
		/// </summary>
		private int m_fileLength;
		/// <summary>
		/// Created in Parse over the opened stream and set to null once the window-info pass ends.
		/// Every Read and EatBytes call below advances its position, so the order of calls mirrors
		/// the byte layout.
		/// </summary>
		BigEndianBinaryReader m_binReader;
		private TextWriter m_resultsLog;
		/// <summary>
		/// When false, the float and float array ids map to ViReal64 and ViAReal64 instead of the
		/// 32-bit types.
		/// </summary>
		private bool m_allowViReal32;

		/// <summary>
		/// One entry of the user data type table. Id is matched against control data type ids,
		/// VppType is the translated type, and OriginalName is the declared text used in log
		/// messages.
		/// </summary>
		private class FpUserDataTypeWithString
		{
			public VppParameterType VppType;
			public string OriginalName;
			public ushort Id;
		};
		/// <summary>
		/// Sized to m_numFpUserDataTypes and left null when that count is zero. Both lookups loop
		/// up to the count, so they never index it in that case.
		/// </summary>
		FpUserDataTypeWithString[] m_fpUserDataTypes;
		int m_numFpUserDataTypes;

		/// <summary>
		/// Either the Rev4 or the Rev5 value, since ReadFpHeader rejects anything else. Many record
		/// widths and optional fields below depend on it.
		/// </summary>
		int m_majorVersion;
		/// <summary>
		/// Absolute file position of the tree node table. Parse seeks here before reading the
		/// nodes.
		/// </summary>
		int m_offsetFuncTreeNodes;
		/// <summary>
		/// Absolute position of the window-info records, which are read once per panel node.
		/// </summary>
		int m_offsetWinInfos;
		int m_offsetAutoLoadList;
		VppLibrary m_vppLibrary;
		/// <summary>
		/// Created in ReadFpHeader and assigned to the library at once, so nodes read later are
		/// reachable through m_vppLibrary.FpFunctionTreeHeader.
		/// </summary>
		VppFpFunctionTreeHeader m_fpTreeHeader;
		
		/// <summary>
		/// Supplies the format strings for log and exception messages, keyed by resource names such
		/// as NoGen_BadOffset.
		/// </summary>
		ResourceManager m_rm;
		#endregion

		#region Public methods and properties
		/// <summary>
		/// Only stores its arguments. The file is not opened until Parse runs.
		/// </summary>
		public VppFpParser(VppLibrary lib, string fpFileName)
		{
			m_vppLibrary = lib;
			m_fileName = fpFileName;
			m_rm = new ResourceManager(typeof(VppFpParser));
		}
		#endregion

		#region Public Parse method
		/// <summary>
		/// The order of steps matters. The header sets the counts and offsets used by every later
		/// step. User data types are read next, because control data type ids are resolved against
		/// them. The tree nodes must exist before the window-info pass, which indexes TreeNodes.
		/// The user data type records are read straight after the header with no seek, so they must
		/// follow it directly in the file.
		/// </summary>
		public void Parse(TextWriter resultsLog, bool allowViReal32)
		{
			m_allowViReal32 = allowViReal32;
			m_resultsLog = resultsLog;

			FileInfo info = new FileInfo(m_fileName);
			string xmlFmt;

			// A missing file raises FileNotFoundException, not the parse exception, and nothing is
			// written to the log.
			if (!info.Exists)
			{
				xmlFmt = m_rm.GetString("NoGen_FileDoesNotExist");
				throw new FileNotFoundException(string.Format(xmlFmt, m_fileName),
					m_fileName);
			}

			// Get file length.
			m_fileLength = (int)info.Length;

			// Open the file and create a big endian binary reader.
			FileStream fs = info.OpenRead();
			// BigEndianBinaryReader supplies the multi-byte reads, EatBytes to skip bytes, and the
			// fixed-width string reads used throughout.
			m_binReader = new BigEndianBinaryReader(fs);

			// The finally block closes the file stream whether parsing succeeds or throws.
			try 
			{
				// Read the fp file header.
				ReadFpHeader();

				// Read the user data type info.
				if (m_numFpUserDataTypes > 0)
				{
					// Each entry is allocated before ReadFpUserDataType fills it by index. The
					// records are consumed back to back from the current reader position.
					m_fpUserDataTypes = new FpUserDataTypeWithString[m_numFpUserDataTypes];
					for(int i = 0; i < m_numFpUserDataTypes; i++)
					{
						m_fpUserDataTypes[i] = new FpUserDataTypeWithString();
						ReadFpUserDataType(i);
					}
				}

				// Read the function tree nodes.
				if (m_fpTreeHeader.NumNodes > 0)
				{
					// Tree nodes are fixed-size records read one after another from this offset,
					// each into its slot of TreeNodes.
					m_binReader.BaseStream.Position = m_offsetFuncTreeNodes;
					m_fpTreeHeader.TreeNodes = new VppFpTreeNode[m_fpTreeHeader.NumNodes];
				
					for(int i = 0; i < m_fpTreeHeader.NumNodes; i++)
					{
						ReadFunctionTreeNode(i);
					}
				}

				// The offset was already range-checked in ReadFpHeader; the check is repeated
				// right before the seek.
				if (m_offsetWinInfos >= m_fileLength)
				{
					ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadWinInfosOffset");
				}
				m_binReader.BaseStream.Position = m_offsetWinInfos;

				// Only panel nodes consume a window-info record here, so the records must appear
				// in the same order as the panel nodes in the tree.
				for(int i = 0; i < m_fpTreeHeader.NumNodes; i++)
				{
					VppFpTreeNode node = m_fpTreeHeader.TreeNodes[i];
					if (node.NodeType != VppFpNodeType.FunctionPanelWindow)
						continue;

					ReadFpWinInfoPanelControlsForNode(node);
				}
				
				// Clean up member variables.
				m_binReader.Close();
				m_binReader = null;

				// Disallow bad functions. 
				DisallowBadFunctions();
			}
			finally
			{
				fs.Close();
			}
		}
		#endregion

		#region Parse methods

		/// <summary>
		/// Reads the header fields in file order and compares each offset and count with the file
		/// length, throwing on the first bad one. For example, with a 4000-byte file a tree node
		/// offset of 5000 raises NoGen_BadFuncTreeNodeOffset. Fixed-width string fields are read as
		/// their maximum length plus one byte, and their widths depend on the major version.
		/// </summary>
		private void ReadFpHeader()
		{
			m_fpTreeHeader = new VppFpFunctionTreeHeader();
			// The header is attached to the library before any field is read, so the library holds
			// it even when parsing later throws.
			m_vppLibrary.FpFunctionTreeHeader = m_fpTreeHeader;

			// MagicNumber
			uint magicNumber = (uint)m_binReader.ReadInt32();
			// The value is cast to uint so the comparison with the magic number constant is
			// unsigned.
			if (magicNumber != VppFpData.FpFileMagicNumber)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadMagicNumber");
			}
			m_majorVersion = m_binReader.ReadInt32();
			// Only the Rev4 and Rev5 layouts are supported; any other major version stops the
			// parse.
			if (m_majorVersion != VppFpData.FpFunctionTreeMajorRev5 && 
			    m_majorVersion != VppFpData.FpFunctionTreeMajorRev4)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadMajorRevisionNumber");
			}

			// Skip numChars.
			m_binReader.EatBytes(4);

			m_offsetFuncTreeNodes = m_binReader.ReadInt32();
			if (m_offsetFuncTreeNodes >= m_fileLength)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadFuncTreeNodeOffset");
			}

			m_fpTreeHeader.NumNodes = m_binReader.ReadInt32();
			if (m_fpTreeHeader.NumNodes >= m_fileLength)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadNumNodes");
			}

			m_offsetWinInfos = m_binReader.ReadInt32();
			if (m_offsetWinInfos >= m_fileLength)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadWinInfosOffset");
			}

			// WinInfosNumBytes.
			int winInfosNumBytes = m_binReader.ReadInt32();
			if (winInfosNumBytes >= m_fileLength)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadWinInfosNumBytes");
			}

			// UserDataTypesOffset.
			int rsUserDataTypeOffset = m_binReader.ReadInt32();
			if (rsUserDataTypeOffset >= m_fileLength)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadUserDataTypesOffset");
			}

			// NumUserDataTypes.
			m_numFpUserDataTypes = m_binReader.ReadInt32();
			if (m_numFpUserDataTypes >= m_fileLength)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadNumUserDataTypes");
			}

			// FPAutoLoadListOffset.
			m_offsetAutoLoadList = m_binReader.ReadInt32();
			if (m_offsetAutoLoadList >= m_fileLength)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadAutoLoadListOffset");
			}

			// Skip past reserved section.
			m_binReader.EatBytes(24);

			// A Rev5 file must carry exactly the Rev5 minor number. A Rev4 file accepts any minor
			// number up to the Rev4 maximum.
			int minorVersion = m_binReader.ReadInt16();
			if (m_majorVersion == VppFpData.FpFunctionTreeMajorRev5)
			{
				if (minorVersion != VppFpData.FpFunctionTreeMinorRev5)
				{
					ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadMinorRevisionNumber");
				}
			}
			else if (minorVersion > VppFpData.FpFunctionTreeMinorRev4)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadMinorRevisionNumber");
			}

			// Skip unknown 2 bytes.
			m_binReader.EatBytes(2);
			// Skip unknown byte.
			m_binReader.EatBytes(1);
			// Skip NumAutoLoadFunctions.
			m_binReader.EatBytes(3);
			
			// The prefix field is a fixed width of the maximum prefix length plus one, and that
			// maximum differs between Rev5 and Rev4.
			int prefixLength;
			if (m_majorVersion == VppFpData.FpFunctionTreeMajorRev5)
			{
				prefixLength = VppFpData.MaxInstrumentPrefixLength5 + 1;
			}
			else
			{
				prefixLength = VppFpData.MaxInstrumentPrefixLength4 + 1;
			}
			m_fpTreeHeader.Prefix = m_binReader.ReadBytesToString(prefixLength);
			
			// The comparison ignores case. A mismatch throws with both prefixes in the message; a
			// null prefix skips the check.
			if (m_fpTreeHeader.Prefix != null)
			{
				if (string.Compare(m_fpTreeHeader.Prefix, m_vppLibrary.FileNamePrefix, true) != 0)
				
				{
					ThrowVxipnpParseFpFileException("NoGen_MismatchPrefix",	
						m_fpTreeHeader.Prefix, m_vppLibrary.FileNamePrefix);
				}
			}
			// Rev4 headers have three extra bytes before the tree name.
			if (m_majorVersion == VppFpData.FpFunctionTreeMajorRev4)
			{
				m_binReader.EatBytes(3);
			}
			m_fpTreeHeader.Name = m_binReader.ReadBytesToString(
				VppFpData.MaxFunctionTreeNameLength + 1);
			m_binReader.EatBytes(3);
			// Only Rev5 headers carry a qualifier field; for Rev4 the reader does not advance and
			// Qualifier is null.
			if (m_majorVersion == VppFpData.FpFunctionTreeMajorRev5)
			{
				m_fpTreeHeader.Qualifier = m_binReader.ReadBytesToString(
					VppFpData.MaxQualifierLength + 1);
			}
			else
			{
				m_fpTreeHeader.Qualifier = null;
			}
			
			// If the AutoLoadList exists, parse it.
			if (m_offsetAutoLoadList > 0)
			{
				ParseAutoLoadList();
			}
		}

		/// <summary>
		/// Each record holds a pad, an id that is read and discarded, the name length, the name id,
		/// a pad and a name offset that is skipped, followed by the name text inline. The name id
		/// becomes the Id that control data type ids are matched against. The name text is
		/// translated by ParseDataTypeStr; for example "ViReal64[]" gives the type for one bracket
		/// over ViReal64.
		/// </summary>
		private void ReadFpUserDataType(int index)
		{
			// zero filled 2 byte field (can't help, doesn't follow C structure alignment rules)
			m_binReader.EatBytes(2);

			// id
			m_binReader.ReadInt16();

			// nameLen
			short nameLength = m_binReader.ReadInt16();

			// nameId
			ushort nameId = (ushort)m_binReader.ReadInt16();

			// two byte pad field
			m_binReader.EatBytes(2);

			// nameOffset
			m_binReader.EatBytes(2);

			// sanity check on the offset
			if (nameLength > m_fileLength)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadOffset");
			}
			string name = m_binReader.ReadBytesToString(nameLength);

			VppParameterType vppType = ParseDataTypeStr(name);
			m_fpUserDataTypes[index].VppType = vppType;
			m_fpUserDataTypes[index].OriginalName = name;
			m_fpUserDataTypes[index].Id = nameId;
		}

		/// <summary>
		/// A node record is a type byte, a level byte, a two-byte pad, a help offset and a
		/// fixed-width name. The type byte chooses the node subclass through CreateTreeNodeOfType.
		/// For class and root nodes with a positive help offset, the help text is read out of line
		/// and the reader is then returned to the end of the record.
		/// </summary>
		private void ReadFunctionTreeNode(int index)
		{
			// Type.
			byte typeAsByte = m_binReader.ReadByte();
			VppFpNodeType type = (VppFpNodeType)typeAsByte;
			
			m_fpTreeHeader.TreeNodes[index] = CreateTreeNodeOfType(type);
			VppFpTreeNode node = m_fpTreeHeader.TreeNodes[index];
			node.NodeType = type;
			
			// Level.
			node.TreeLevel = m_binReader.ReadByte();
			m_binReader.EatBytes(2);

			// HelpOffset.
			int helpOffset = m_binReader.ReadInt32();
			if (helpOffset >= m_fileLength)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadHelpOffset");
			}
			
			// Name.
			int nameLength;
			if (m_majorVersion == VppFpData.FpFunctionTreeMajorRev5)
			{
				nameLength = VppFpData.MaxNodeNameLength5 + 1;
			}
			else
			{
				nameLength = VppFpData.MaxNodeNameLength4 + 1;
			}
			node.NodeName = m_binReader.ReadBytesToString(nameLength);

			// Only class and root nodes take help text here. Panel help is read later in the
			// window-info pass.
			if (node.NodeType != VppFpNodeType.FuntreeClass && node.NodeType != VppFpNodeType.FuntreeRoot)
				return;

			// An offset of zero or less means the node has no help text.
			if (helpOffset <= 0)
				return;

			// The position is saved and restored so the next node record is read from the right
			// place after the jump to the help text.
			long currentPos = m_binReader.BaseStream.Position;
			if (helpOffset >= m_fileLength)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadHelpOffset");
			}
			m_binReader.BaseStream.Position = helpOffset;
			string helpText = ReadFpHelpText();
			m_binReader.BaseStream.Position = currentPos;
			// Only class and root nodes reach this point, so the cast in the else branch always
			// meets a root node.
			if (node is VppFpTreeNodeClass)
			{
				VppFpTreeNodeClass c = (VppFpTreeNodeClass)node;
				c.HelpText = helpText;
			}
			else
			{
				VppFpTreeNodeRoot r = (VppFpTreeNodeRoot)node;
				r.HelpText = helpText;
			}
		}

		/// <summary>
		/// Reads at the current position a four-byte length, a four-byte pad, then that many bytes
		/// of text. Callers seek to the help offset first and restore their own position
		/// afterwards.
		/// </summary>
		private string ReadFpHelpText()
		{
			int textLength = m_binReader.ReadInt32();
			// eat the four byte pad
			m_binReader.EatBytes(4);

			// sanity check on the offset
			if (textLength > m_fileLength)
			{
				ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadOffset");
			}
			string text = m_binReader.ReadBytesToString((int)textLength);
			return text;
		}

		/// <summary>
		/// Reads one window-info record for a panel node. Any panel count other than one excludes
		/// the node. The first panel record fills the tree node itself, while later records go into
		/// new panel objects that are never attached anywhere and serve only to advance the reader.
		/// For example, with three panels the tree node is excluded and records two and three are
		/// consumed into throwaway objects.
		/// </summary>
		private void ReadFpWinInfoPanelControlsForNode(VppFpTreeNode node)
		{
			VppFpTreeNodePanel paneNode = (VppFpTreeNodePanel)node;

			// Skip x,y position of the window.
			m_binReader.EatBytes(4);
			m_binReader.EatBytes(4);

			// Read number of panels (5.0 only).
			int numPanels = m_binReader.ReadInt16();
			if (numPanels > 1)
			{
				// Treat as not _IN_TARGET to mimic behaviour of fpparse program.
				paneNode.IncludeInTarget = false;
				WriteToResultsLog("DisallowFunc_CommonControlPanels", node.NodeName);
			}
			// With zero panels the loop below does not run, so this node reads nothing past its
			// count and the two following bytes.
			if (numPanels < 1)
			{
				// Treat as not _IN_TARGET to mimic behaviour of fpparse program.
				paneNode.IncludeInTarget = false;
				WriteToResultsLog("DisallowFunc_NoFpPanelFound", node.NodeName);
			}
			
			// Unknown 2 bytes.
			m_binReader.EatBytes(2);

			for(int i = 0; i < numPanels; i++)
			{
				bool isCommonPanel;
				VppFpTreeNodePanel targetPaneNode;

				// Only the first record counts as the common panel; just that one gets a function
				// lookup, help text and controls.
				if (i == 0)
				{
					isCommonPanel = true;

					// If there are more than 1 panels, then only consider the first as the 
					// common panel and treat it as not _IN_TARGET to mimic behaviour of 
					// fpparse program.
					targetPaneNode = paneNode;
				}
				else
				{
					isCommonPanel = false;
					targetPaneNode = new VppFpTreeNodePanel();
				}

				// Get the offsets.
				int helpOffset = m_binReader.ReadInt32();
				if (helpOffset >= m_fileLength)
				{
					ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadHelpOffset");
				}
				int panelControlListOffset = m_binReader.ReadInt32();
				if (panelControlListOffset >= m_fileLength)
				{
					ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadPanelControlListOffset");
				}

				// Rev5 records carry eight extra bytes here that are skipped.
				if (m_majorVersion == VppFpData.FpFunctionTreeMajorRev5) 
				{
					// Skip 2 unknown offsets.
					m_binReader.EatBytes(8);
				}
				
				targetPaneNode.NumControls = m_binReader.ReadInt16();
				int baseIndex = m_binReader.ReadInt16();
				// A nonzero base index on the common panel excludes it. The IncludeInTarget test
				// keeps the message from being logged a second time.
				if (baseIndex != 0 && targetPaneNode.IncludeInTarget) 
				{
					if (isCommonPanel)
					{
						// Treat as not _IN_TARGET to mimic behaviour of fpparse program.
						targetPaneNode.IncludeInTarget = false;
						WriteToResultsLog("DisallowFunc_CommonControlPanels", targetPaneNode.NodeName);
					}
				}

				// The file stores Y before X, and height before width.
				targetPaneNode.YPos = m_binReader.ReadInt16();
				targetPaneNode.XPos = m_binReader.ReadInt16();
				targetPaneNode.Height = m_binReader.ReadInt16();
				targetPaneNode.Width = m_binReader.ReadInt16();

				// Skip unknown 4 bytes.
				if (m_majorVersion == VppFpData.FpFunctionTreeMajorRev5) 
				{
					m_binReader.EatBytes(4);
				}

				targetPaneNode.Disabled = m_binReader.ReadByteToBoolean();
				targetPaneNode.HasScrollBars = m_binReader.ReadByteToBoolean();
				m_binReader.EatBytes(2);

				int nameLength;
				if (m_majorVersion == VppFpData.FpFunctionTreeMajorRev5)
				{
					nameLength = VppFpData.MaxFunctionNameLength5 + 1;
				}
				else
				{
					nameLength = VppFpData.MaxFunctionNameLength4 + 1;
				}
				targetPaneNode.FunctioName = m_binReader.ReadBytesToString(nameLength);

				if (m_majorVersion == VppFpData.FpFunctionTreeMajorRev5) 
				{
					targetPaneNode.Qualifier = m_binReader.ReadBytesToString(
						VppFpData.MaxQualifierLength + 1);
				}
				else
				{
					targetPaneNode.Qualifier = null;
				}

				// The function is looked up by the raw panel function name first and then by
				// BestPrefix, an underscore and the name. For example, panel name "Init" with
				// prefix "ab" tries "Init" and then "ab_Init". If both fail, the panel is excluded
				// and logged once.
				if (isCommonPanel)
				{
					// Look up function node corresponding to panel node.
					targetPaneNode.VppFunction = m_vppLibrary.VppFunctionWithOriginalName(targetPaneNode.FunctioName);
				
					if (targetPaneNode.VppFunction == null)
					{
						// Try a prefixed version of the name:
						string prefix = m_vppLibrary.BestPrefix;
						string prefixedName = prefix + "_" + targetPaneNode.FunctioName;
						targetPaneNode.VppFunction = m_vppLibrary.VppFunctionWithOriginalName(prefixedName);
						if (targetPaneNode.VppFunction == null)
						{
							if (targetPaneNode.IncludeInTarget)
							{
								targetPaneNode.IncludeInTarget = false;
								WriteToResultsLog("DisallowFunc_NoFuncInIncludeFile", targetPaneNode.FunctioName);
							}
						}
					}
				}

				// Help text and the control list are read only for the common panel, so the extra
				// panels keep NumControls but never get controls.
				if (isCommonPanel)
				{
					// Now read the additional data for the control panel that is pointed at by 
					// the file offsets. Seek to appropriate locations to make this work.
					if (helpOffset > 0 || panelControlListOffset > 0)
					{
						// The position is restored after both jumps so the next panel record, or
						// the next node's record, is read in sequence.
						long currentPos = m_binReader.BaseStream.Position;
						if (helpOffset > 0)
						{
							m_binReader.BaseStream.Position = helpOffset;
							targetPaneNode.HelpText = ReadFpHelpText();
						}
						if (panelControlListOffset > 0)
						{
							m_binReader.BaseStream.Position = panelControlListOffset;
							// This fills the panel's Controls, which ControlForParameterNumber
							// needs below.
							ReadFpPanelControls(targetPaneNode);
						}
						m_binReader.BaseStream.Position = currentPos;
					}
				}
			
				// Check for out of class initialize function.
				if (targetPaneNode.VppFunction != null && targetPaneNode.VppFunction.VppParameters.Count > 0)
				{
					VppFpControl parm1Control = ControlForParameterNumber(1, targetPaneNode);
					if (parm1Control != null)
					{
						VppParameterType parm1Type = parm1Control.DataType;
						if (parm1Type == VppParameterType.ViSession)
						{
							switch (parm1Control.ControlType)
							{
								case VppFpCtrlType.FpCtrlTypeInput:
								case VppFpCtrlType.FpCtrlTypeRing:
								case VppFpCtrlType.FpCtrlTypeIntegerVal:
									targetPaneNode.VppFunction.HasViSessionAsFirstParameter = true;
									break;
								default:
									targetPaneNode.VppFunction.HasViSessionAsFirstParameter = false;
									break;
							}
						}
					}
				}

				// Links the function to this panel. If a later panel resolves to the same function
				// it overwrites FpPanel. DisallowBadFunctions then excludes any panel whose
				// function's FpPanel is not that panel, so with two panels for one function the
				// earlier one is excluded.
				if (isCommonPanel && targetPaneNode.VppFunction != null)
				{
					targetPaneNode.VppFunction.FpPanel = targetPaneNode;
				
					// Exclusion is made mutual, so a function and its panel always leave the
					// target together.
					if (!targetPaneNode.IncludeInTarget || !targetPaneNode.VppFunction.IncludeInTarget)
					{
						targetPaneNode.IncludeInTarget = false;
						targetPaneNode.VppFunction.IncludeInTarget = false;
					}
				}
			}
		}

		/// <summary>
		/// Works in two passes over the same list. The first reads the fixed record of every
		/// control and creates a typed control. The second reads the type-specific data in the same
		/// order, so that data is expected after all the fixed records. The control type from the
		/// first pass decides the layout the second pass reads.
		/// </summary>
		private void ReadFpPanelControls(VppFpTreeNodePanel panel)
		{
			panel.Controls = new VppFpControl[panel.NumControls];

			// Read the primary control info for each control.
			for(int i = 0; i < panel.NumControls; i++)
			{
				// Offsets.
				int helpOffset = m_binReader.ReadInt32();

				// XPos, YPos.
				short ctrlYPos = m_binReader.ReadInt16();
				short ctrlXPos = m_binReader.ReadInt16();

				// ParameterPosition.
				short ctrlParameterPosition = m_binReader.ReadInt16();
			
				// Data type ID.
				ushort ctrlDataTypeID = (ushort)m_binReader.ReadInt16();
				// An unresolved id excludes the panel and logs a readable type name from
				// StringForBadDataTypeId. This happens for every such control, not only the first
				// one.
				VppParameterType ctrlParameterType = TranslateIdToVppParameterType(ctrlDataTypeID);
				if (ctrlParameterType == VppParameterType.Uninitialized)
				{
					// Treat as not _IN_TARGET to mimic behaviour of fpparse program.
					panel.IncludeInTarget = false;
					string id = StringForBadDataTypeId(ctrlDataTypeID);
					WriteToResultsLog("DisallowFunc_BadParmType", panel.FunctioName, id);
				}

				// Control type.
				VppFpCtrlType ctrlType = (VppFpCtrlType)m_binReader.ReadByte();
				byte ctrlSubType = m_binReader.ReadByte();
				// A ring with subtype 2 becomes an integer value control, and subtype 3 a real
				// value control. That changes both the class created below and the data layout
				// read in the second pass.
				if (ctrlType == VppFpCtrlType.FpCtrlTypeRing)
				{
					if (ctrlSubType == 2)
					{
						ctrlType = VppFpCtrlType.FpCtrlTypeIntegerVal;
					}
					else if (ctrlSubType == 3)
					{
						ctrlType = VppFpCtrlType.FpCtrlTypeRealVal;
					}
				}

				// Create the control object.
				panel.Controls[i] = CreateControlOfType(ctrlType);

				// A global control excludes the panel, and the IncludeInTarget test logs this only
				// once per panel.
				if (ctrlType == VppFpCtrlType.FpCtrlTypeGlobal)
				{
					// Treat as not _IN_TARGET to mimic behaviour of fpparse program.
					if (panel.IncludeInTarget)
					{
						panel.IncludeInTarget = false;
						WriteToResultsLog("DisallowFunc_GlobalFound", panel.FunctioName);
					}
				}
				VppFpControl control = panel.Controls[i];
				control.YPos = ctrlYPos;
				control.XPos = ctrlXPos;
				control.ParameterPosition = ctrlParameterPosition;
				control.DataType = ctrlParameterType;
				control.ControlType = ctrlType;
				control.ControlWidth = m_binReader.ReadInt16();
				m_binReader.EatBytes(4); // Skip label position.
				control.Label = m_binReader.ReadBytesToString(
					VppFpData.MaxControlLabelLength + 1);
				// Help text is fetched only while the panel is still included, so controls read
				// after the panel was excluded keep no help text. The position is restored so the
				// next fixed record follows.
				if (panel.IncludeInTarget) 
				{
					// Save helptext for later.
					if (helpOffset > 0)
					{
						long currentPos = m_binReader.BaseStream.Position;
						if (helpOffset >= m_fileLength)
						{
							ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadHelpOffset");
						}
						m_binReader.BaseStream.Position = helpOffset;
						control.HelpText = ReadFpHelpText();
						m_binReader.BaseStream.Position = currentPos;
					}
				}
			
				// Note: Don't read the control specific data yet, since we may need the panel
				//       controls to be completely initialized for some data types.
			}
			
			// Read the control specific data.
			for( int i = 0; i < panel.NumControls; i++)
			{
				ReadControlSpecificData(panel, i);
			}
		}

		/// <summary>
		/// Reads the type-specific data of one control at the current reader position. The layout
		/// depends on the control type and, for some types, on the major version. Control types
		/// without a case here read nothing. Every length is bounded by the file length before
		/// reading.
		/// </summary>
		private void ReadControlSpecificData(VppFpTreeNodePanel panel, int controlIndex)
		{
			VppFpControl control = panel.Controls[controlIndex];
			switch (control.ControlType)
			{
				case VppFpCtrlType.FpCtrlTypeBinary:
				{
					VppFpBinaryControl c = (VppFpBinaryControl)control;
					// For binary controls this is the length of the value block, which holds
					// NUL-separated strings for the on label, on value, off label and off value.
					short valueOffset = m_binReader.ReadInt16();
					m_binReader.EatBytes(1); // 1 byte pad.
					c.DefaultValue = m_binReader.ReadByte();
					if (valueOffset > m_fileLength)
					{
						ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadOffset");
					}
					string strVal = m_binReader.ReadBytesToString(valueOffset, false);
					// For example, a block "On\01\0Off\00" splits into four pieces. Fewer than
					// four pieces throws, and extra pieces are ignored.
					string[] allVals = strVal.Split('\0');
					if (allVals.Length < 4)
					{
						ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadOffset");
					}
					c.OnLabel = allVals[0];
					c.OnValue = allVals[1];
					c.OffLabel = allVals[2];
					c.OffValue = allVals[3];
					break;
				}

				case VppFpCtrlType.FpCtrlTypeGlobal:
				{
					// The stored length includes the 8-byte tag. For example, a length of 20 skips
					// the 8-byte tag and then 12 bytes of data.
					int globalDataLength = m_binReader.ReadInt32();
					// Skip 8 byte tag.
					m_binReader.EatBytes(8);
					// Skip global data.
					if (globalDataLength-8 > m_fileLength)
					{
						ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadOffset");
					}
					m_binReader.EatBytes(globalDataLength-8);
					break;
				}

				case VppFpCtrlType.FpCtrlTypeInput:
				{
					VppFpInputControl c = (VppFpInputControl)control;
					// Input controls store a length followed by that many bytes of default text.
					int defaultValueLength = m_binReader.ReadInt32();
					if (defaultValueLength > m_fileLength)
					{
						ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadOffset");
					}
					c.DefaultTextEntry = m_binReader.ReadBytesToString(
						defaultValueLength);
					break;
				}

				case VppFpCtrlType.FpCtrlTypeIntegerVal:
				{
					VppFpIntegerValueControl c = (VppFpIntegerValueControl)control;
					// The four values are read in the order increment, maximum, minimum and
					// default. The unused field and the three-byte pad after the display format
					// are skipped.
					c.Increment = m_binReader.ReadInt32();
					c.MaxValue = m_binReader.ReadInt32();
					c.MinValue = m_binReader.ReadInt32();
					c.DefaultValue = m_binReader.ReadInt32();
					// Eat unused.
					m_binReader.EatBytes(4);
					c.DisplayFormat = (VppFpNumericDisplayFormat)m_binReader.ReadByte();
					m_binReader.EatBytes(3);
					break;
				}

				case VppFpCtrlType.FpCtrlTypeMessage:
				{
					VppFpMessageControl c = (VppFpMessageControl)control;
					int textLength = m_binReader.ReadInt32();
					if (textLength > m_fileLength)
					{
						ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadOffset");
					}
					c.MessageText = m_binReader.ReadBytesToString(textLength);
					break;
				}

				case VppFpCtrlType.FpCtrlTypeOutput:
				{
					VppFpOutputControl c = (VppFpOutputControl)control;
					int valueLength = m_binReader.ReadInt32();
					m_binReader.EatBytes(4);
					c.DisplayFormat = (VppFpNumericDisplayFormat)m_binReader.ReadByte();
					// 3) For output controls FP 5 version writes an 8 bytes for text (ignored earlier), 
					//	  if its FP 4 and string length is > 8 bytes then write that much. 
					//	  If its less than 8 bytes write 8 bytes.
					
					if (m_majorVersion ==  VppFpData.FpFunctionTreeMajorRev5 || valueLength > 8)
					{
						m_binReader.EatBytes(3);
						if (valueLength-8 > m_fileLength)
						{
							ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadOffset");
						}
						c.DefaultTextEntry = m_binReader.ReadBytesToString(valueLength-8);
					}
					else
					{
						m_binReader.EatBytes(4);
					}
					break;
				}

				case VppFpCtrlType.FpCtrlTypeRealVal:
				{
					VppFpRealValueControl c = (VppFpRealValueControl)control;
					// Four doubles are read in the order increment, maximum, minimum and default,
					// followed by 8 skipped bytes. Both versions then use four bytes: Rev5 holds
					// the format, precision and a 2-byte pad; Rev4 holds the format and a 3-byte
					// pad, and precision is fixed at 2.
					c.Increment = m_binReader.ReadDouble();
					c.MaxValue = m_binReader.ReadDouble();
					c.MinValue = m_binReader.ReadDouble();
					c.DefaultValue = m_binReader.ReadDouble();
					m_binReader.EatBytes(8);
					c.DisplayFormat = (VppFpNumericDisplayFormat)m_binReader.ReadByte();
					if (m_majorVersion == VppFpData.FpFunctionTreeMajorRev5)
					{
						c.Precision = m_binReader.ReadByte();
						// 2 byte pad.
						m_binReader.EatBytes(2);
					}
					else
					{
						c.Precision = 2;
						// 3 byte pad.
						m_binReader.EatBytes(3);
					}

					break;
				}

				case VppFpCtrlType.FpCtrlTypeReturnValue:
				{
					VppFpReturnControl c = (VppFpReturnControl)control;
					// In Rev5 the default text length includes an 8-byte value field, so length
					// minus 8 bytes of text follow. Rev4 stores no text: 8 bytes, the format byte,
					// then 4 more bytes.
					if (m_majorVersion == VppFpData.FpFunctionTreeMajorRev5)
					{
						int defaultValueLength = m_binReader.ReadInt32();
						m_binReader.EatBytes(4);	// Skip rest of value.
						c.DisplayFormat = (VppFpNumericDisplayFormat)m_binReader.ReadByte();
						m_binReader.EatBytes(3);
						if (defaultValueLength-8 > m_fileLength)
						{
							ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadOffset");
						}
						c.DefaultTextEntry = m_binReader.ReadBytesToString(defaultValueLength-8);
					}
					else 
					{
						m_binReader.EatBytes(8);
						c.DisplayFormat = (VppFpNumericDisplayFormat)m_binReader.ReadByte();
						m_binReader.EatBytes(4);
					}
					break;
				}

				case VppFpCtrlType.FpCtrlTypeRing:
				{
					VppFpRingControl c = (VppFpRingControl)control;
					// Two byte pad (and two byte pad for valueIndex!)
					m_binReader.EatBytes(4);
					// A default index and a pair count come before the length of a NUL-separated
					// block of alternating labels and values.
					c.DefaultValueIndex = m_binReader.ReadInt32();
				
					c.NumPairs = m_binReader.ReadInt32();
					int valueOffset = m_binReader.ReadInt32();
					if (valueOffset > m_fileLength)
					{
						ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadOffset");
					}

					string strVal = m_binReader.ReadBytesToString(valueOffset, false);
					string[] allVals = strVal.Split('\0');
					// The pair count must fit in the split pieces. For example, "A\01\0B\02\0"
					// splits into five pieces, the last one empty, so at most 2 pairs are allowed.
					if (c.NumPairs < 0 || c.NumPairs > allVals.Length / 2)
					{
						ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadOffset");
					}
					c.Labels = new string[c.NumPairs];
					c.Values = new string[c.NumPairs];
					for(int j = 0; j < c.NumPairs; j++)
					{
						c.Labels[j] = allVals[j * 2];
						string val = allVals[j * 2 + 1];
					
						// This is kind of a hack, but the data stored from fprp
						// could have a space at the end, and this was how the old
						// fpparse program chose to handle it.  If this is a string
						// and ends in a space then chop it off
						if (val.EndsWith(" "))
							val = val.Substring(0, val.Length - 1);
					
						c.Values[j] = val;
					}
					break;
				}

				case VppFpCtrlType.FpCtrlTypeSlide:
				{
					VppFpSlideControl c = (VppFpSlideControl)control;
					// Two byte pad (and two byte pad for valueIndex!)
					m_binReader.EatBytes(4);
				
					// Slide controls use the same layout and pair rules as ring controls.
					c.DefaultValueIndex = m_binReader.ReadInt32();
					c.NumPairs = m_binReader.ReadInt32();
					int valueOffset = m_binReader.ReadInt32();
					if (valueOffset > m_fileLength)
					{
						ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadOffset");
					}

					string strVal = m_binReader.ReadBytesToString(valueOffset, false);
					string[] allVals = strVal.Split('\0');
					if (c.NumPairs < 0 || c.NumPairs > allVals.Length / 2)
					{
						ThrowVxipnpParseFpFileExceptionWithFilename("NoGen_BadOffset");
					}
					c.Labels = new string[c.NumPairs];
					c.Values = new string[c.NumPairs];
					for(int j = 0; j < c.NumPairs; j++)
					{
						c.Labels[j] = allVals[j * 2];
						string val = allVals[j * 2 + 1];
					
						// This is kind of a hack, but the data stored from fprp
						// could have a space at the end, and this was how the old
						// fpparse program chose to handle it.  If this is a string
						// and ends in a space then chop it off
						if (val.EndsWith(" "))
							val = val.Substring(0, val.Length - 1);
					
						c.Values[j] = val;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Reads nothing, so calling it does not move the reader.
		/// </summary>
		private void ParseAutoLoadList()
		{
			// not handled
		}

		private void DisallowBadFunctions()
		{
			// First examine all panel nodes.  If any of them have too many parameters, then set
			// them as not in target, because if there are more controls in the panel than parameters
			// in the actual function, then it will crash swireg

			// Overview of all of this code:  Temporarily set the panels that can't work to not include
			// in target.  At the end of this, for all panels that can't work, disassociate panel and
			// function.  Then go through and disassociate all functions that are not associated with
			// a panel, since we are only including functions that have a panel.
			for(int i = 0; i < m_fpTreeHeader.NumNodes; i++)
			{
				VppFpTreeNode node = m_fpTreeHeader.TreeNodes[i];
				if (node.NodeType != VppFpNodeType.FunctionPanelWindow)
					continue;

				VppFpTreeNodePanel panel = (VppFpTreeNodePanel)node;
				if (panel.IncludeInTarget == false) 
				{
					// Nothing left to do.
					continue;
				}

				// Only included panels reach this line, and an included common panel always has a
				// resolved VppFunction, because a failed lookup excludes it. The counts must
				// match. For example, a function with 3 parameters and a panel with input, ring,
				// return and message controls gives a panel count of 2, so the panel is excluded.
				int numParmsInFunc = panel.VppFunction.VppParameters.Count;
				int numParmsInPanel = NumParametersInPanel(panel);

				if (numParmsInFunc != numParmsInPanel) 
				{
					panel.IncludeInTarget = false;
					WriteToResultsLog("DisallowFunc_NumParmsMismatch", panel.FunctioName);
				}
			}

			// Go through all the panel nodes and figure out if they have return controls
			// If they do not, they do not qualify for IN_TARGET.
			for( int i = 0; i < m_fpTreeHeader.NumNodes; i++ )
			{
				VppFpTreeNode node = m_fpTreeHeader.TreeNodes[i];
				if (node.NodeType != VppFpNodeType.FunctionPanelWindow)
					continue;

				VppFpTreeNodePanel panel = (VppFpTreeNodePanel)node;
				if (panel.IncludeInTarget == false) 
				{
					// Nothing left to do.
					continue;
				}

				// A panel with no return value control is excluded.
				bool hasReturnCtrl = false;
				for (int j = 0; j < panel.NumControls; j++)
				{
					VppFpCtrlType type = panel.Controls[j].ControlType;
					if (type == VppFpCtrlType.FpCtrlTypeReturnValue)
						hasReturnCtrl = true;
				}
				if (hasReturnCtrl == false)
				{
					panel.IncludeInTarget = false;
					WriteToResultsLog("DisallowFunc_NoReturnControlFp", panel.FunctioName);
				}
			}

			// Go through the panel tree looking for two root level panel windows that 
			// have the same function associated
			// These nodes cannot be IN_TARGET.
			for( int i = 0; i < m_fpTreeHeader.NumNodes; i++ )
			{
				VppFpTreeNode node = m_fpTreeHeader.TreeNodes[i];
				if (node.NodeType != VppFpNodeType.FunctionPanelWindow)
					continue;

				VppFpTreeNodePanel panel = (VppFpTreeNodePanel)node;
				if (panel.IncludeInTarget == false) 
				{
					// Nothing left to do.
					continue;
				}

				// Because a later panel overwrites the function's FpPanel link, only the last
				// included panel for a function passes this test. The others are excluded and
				// unlinked from the function.
				if (panel.VppFunction.FpPanel != panel) 
				{
					WriteToResultsLog("DisallowFunc_MultipleNodesInFpPerFunction", panel.FunctioName);
					panel.IncludeInTarget = false;
					panel.VppFunction = null;
				}
			}

			// Panels still linked to a function share their exclusion with that function in both
			// directions.
			for( int i = 0; i < m_fpTreeHeader.NumNodes; i++ )
			{
				VppFpTreeNode node = m_fpTreeHeader.TreeNodes[i];
				if (node.NodeType != VppFpNodeType.FunctionPanelWindow)
					continue;

				VppFpTreeNodePanel panel = (VppFpTreeNodePanel)node;
				if (panel.VppFunction != null)
				{
					if (!panel.IncludeInTarget || !panel.VppFunction.IncludeInTarget)
					{
						panel.IncludeInTarget = false;
						panel.VppFunction.IncludeInTarget = false;
					}
				}
			}


			// Finally deal with functions that have no panel.
			// We only put the funcs with panels in the include file, so the rest should be not IN_TARGET
			foreach(VppFunction func in m_vppLibrary.VppFunctions)
			{
				if (func.FpPanel != null)
					continue;

				WriteToResultsLog("DisallowFunc_NoPanelInFpFile", func.OriginalFunctionName);
				func.IncludeInTarget = false;
			}
		}

		/// <summary>
		/// Counts the controls that stand for function parameters: every control except return
		/// value, global and message controls.
		/// </summary>
		int NumParametersInPanel(VppFpTreeNodePanel panel)
		{
			int numParms = 0;
			for (int i = 0; i < panel.NumControls; i++)
			{
				VppFpCtrlType type = panel.Controls[i].ControlType;
				if (type == VppFpCtrlType.FpCtrlTypeReturnValue)
					continue;
				if (type == VppFpCtrlType.FpCtrlTypeGlobal)
					continue;
				if (type == VppFpCtrlType.FpCtrlTypeMessage)
					continue;
			
				numParms ++;
			}
			return numParms;
		}

		/// <summary>
		/// Finds the control for a 1-based parameter number, while ParameterPosition is 0-based.
		/// For example, parameter number 1 matches ParameterPosition 0. It returns null when the
		/// number exceeds the control count or when no control matches, and the first match wins.
		/// </summary>
		public static VppFpControl ControlForParameterNumber(int parameterNumber, VppFpTreeNodePanel panel)
		{
			if (panel == null)
				throw new ArgumentNullException("panel");
			if (parameterNumber < 1)
				throw new ArgumentException("must be >= 1", "parameterNumber");
		
			if (parameterNumber > panel.NumControls)
				return null;

			foreach(VppFpControl c in panel.Controls)
			{
				if (c.ParameterPosition + 1 == parameterNumber)
					return c;
			}
			return null;
		}

		/// <summary>
		/// Predefined ids go through the fixed switch. Other ids are searched linearly in the user
		/// data type table, and an id not found gives Uninitialized, which makes the caller exclude
		/// the panel.
		/// </summary>
		private VppParameterType TranslateIdToVppParameterType(ushort dataTypeId)
		{
			// If dataType is predefined type.
			if (dataTypeId < 1000)
			{
				VppParameterType type = TranslateVppFpPredefinedDataTypeToVppParameterType(dataTypeId);
				return type;
			}

			// Else is a custom data type. Find declared data type.
			for(int i = 0; i < m_numFpUserDataTypes; i++)
			{
				if (m_fpUserDataTypes[i].Id == dataTypeId)
				{
					return m_fpUserDataTypes[i].VppType;
				}
			}

			return VppParameterType.Uninitialized;
		}

		/// <summary>
		/// Returns null for any node type without a case here.
		/// </summary>
		private VppFpTreeNode CreateTreeNodeOfType(VppFpNodeType nodeType) 
		{
			VppFpTreeNode node = null;
			switch(nodeType)
			{
				case VppFpNodeType.FunctionPanelWindow:
					node = new VppFpTreeNodePanel();
					break;
				case VppFpNodeType.FuntreeClass:
					node = new VppFpTreeNodeClass();
					break;
				case VppFpNodeType.FuntreeRoot:
					node = new VppFpTreeNodeRoot();
					break;
				case VppFpNodeType.FuntreePlaceholder:
					node = new VppFpTreeNodePlaceHolder();
					break;
			}
			return node;
		}

		/// <summary>
		/// Returns null for any control type without a case here.
		/// </summary>
		private VppFpControl CreateControlOfType(VppFpCtrlType controlType) 
		{
			VppFpControl panelControl = null;
			switch (controlType)
			{
				case VppFpCtrlType.FpCtrlTypeInput:
					panelControl = new VppFpInputControl();
					break;
				case VppFpCtrlType.FpCtrlTypeOutput:
					panelControl = new VppFpOutputControl();
					break;
				case VppFpCtrlType.FpCtrlTypeRing:
					panelControl = new VppFpRingControl();
					break;
				case VppFpCtrlType.FpCtrlTypeBinary:
					panelControl = new VppFpBinaryControl();
					break;
				case VppFpCtrlType.FpCtrlTypeSlide:
					panelControl = new VppFpSlideControl();
					break;
				case VppFpCtrlType.FpCtrlTypeReturnValue:
					panelControl = new VppFpReturnControl();
					break;
				case VppFpCtrlType.FpCtrlTypeGlobal:
					panelControl = new VppFpGlobalControl();
					break;
				case VppFpCtrlType.FpCtrlTypeMessage:
					panelControl = new VppFpMessageControl();
					break;
				case VppFpCtrlType.FpCtrlTypeIntegerVal:
					panelControl = new VppFpIntegerValueControl();
					break;
				case VppFpCtrlType.FpCtrlTypeRealVal:
					panelControl = new VppFpRealValueControl();
					break;
			}
			return panelControl;
		}

		/// <summary>
		/// Strips trailing "*" and "[]" from the name, counting each, then trailing spaces and
		/// tabs, and maps the base name. The counts then refine the type. For example, "ViInt16 *"
		/// loses the star (count 1), then the space, and maps "ViInt16" with one star. A name with
		/// no stars or brackets keeps the base mapping unchanged.
		/// </summary>
		private VppParameterType ParseDataTypeStr(string dataTypeStr)
		{
			//
			// Parse out star count and remove it.
			//
			int starCount = 0;
			int bracketCount = 0;
			string str = dataTypeStr;
			while(str.EndsWith("*") || str.EndsWith("[]"))
			{
				if (str.EndsWith("*"))
				{
					starCount++;
					str = str.Substring(0, str.Length - 1);
				}
				else
				{
					bracketCount++;
					str = str.Substring(0, str.Length - 2);
				}
			}

			// Remove spaces from end of string.
			while(str.EndsWith(" ") || str.EndsWith("\t"))
			{
				str = str.Substring(0, str.Length - 1);
			}
			VppParameterType vppType = VppParameter.VppParmTypeFromString(str);
			VppParameterType type = vppType;

			if (starCount != 0 || bracketCount != 0)
			{
				string errorMessage = null;
				type = VppParameter.TranslateTypeStarBracketToVppParameterType(starCount, bracketCount, vppType, ref errorMessage);
			}
			return type;
		}
		
		/// <summary>
		/// Gives the text logged for a data type id that did not resolve. Predefined ids without a
		/// name here and user ids missing from the table both give "Unknown"; a found user id gives
		/// its declared text.
		/// </summary>
		private string StringForBadDataTypeId(ushort dataTypeId)
		{
			// If dataType is predefined type.
			if (dataTypeId < 1000)
			{
				VppFpPredefinedDataType fpType = (VppFpPredefinedDataType)dataTypeId;
				switch(fpType)
				{
					case VppFpPredefinedDataType.kfpVoidPtr :
						return "void *";
					case VppFpPredefinedDataType.kfpNumericArray :
						return "Numeric Array";
					case VppFpPredefinedDataType.kfpAnyType :
						return "Any Type";
					case VppFpPredefinedDataType.kfpAnyArray :
						return "Any Array";
					case VppFpPredefinedDataType.kfpVarArgs :
						return "Var Args";
					default :
						return "Unknown";
				}
			}

			// Else is a custom data type.  Find declared data type.
			for(int i = 0; i < m_numFpUserDataTypes; i++)
			{
				if (m_fpUserDataTypes[i].Id == dataTypeId)
				{
					return m_fpUserDataTypes[i].OriginalName;
				}
			}
			
			return "Unknown";
		}

		/// <summary>
		/// Char and unsigned types map to signed types of the same width, or to ViInt16 for chars,
		/// and char pointers map to ViAChar. Float types depend on m_allowViReal32. Void pointer,
		/// numeric array, any type, any array, var args and unknown ids give Uninitialized, which
		/// excludes the panel that uses them.
		/// </summary>
		private VppParameterType TranslateVppFpPredefinedDataTypeToVppParameterType(
			ushort dataTypeId)
		{
			VppFpPredefinedDataType fpType = (VppFpPredefinedDataType)dataTypeId;
			switch(fpType)
			{
				case VppFpPredefinedDataType.kfpInteger :
					return VppParameterType.ViInt32;
				case VppFpPredefinedDataType.kfpLong :
					return VppParameterType.ViInt32;
				case VppFpPredefinedDataType.kfpShort :
					return VppParameterType.ViInt16;
				case VppFpPredefinedDataType.kfpChar :
					return VppParameterType.ViInt16;
				case VppFpPredefinedDataType.kfpUnsignedInteger :
					return VppParameterType.ViInt32;
				case VppFpPredefinedDataType.kfpUnsignedLong :
					return VppParameterType.ViInt32;
				case VppFpPredefinedDataType.kfpUnsignedShort :
					return VppParameterType.ViInt16;
				case VppFpPredefinedDataType.kfpUnsignedChar :
					return VppParameterType.ViInt16;
				case VppFpPredefinedDataType.kfpIntegerArray :
					return VppParameterType.ViAInt32;
				case VppFpPredefinedDataType.kfpLongArray :
					return VppParameterType.ViAInt32;
				case VppFpPredefinedDataType.kfpShortArray :
					return VppParameterType.ViAInt16;
				case VppFpPredefinedDataType.kfpCharArray :
					return VppParameterType.ViAChar;
				case VppFpPredefinedDataType.kfpUnsignedIntegerArray :
					return VppParameterType.ViAInt32;
				case VppFpPredefinedDataType.kfpUnsignedLongArray :
					return VppParameterType.ViAInt32;
				case VppFpPredefinedDataType.kfpUnsignedShortArray :
					return VppParameterType.ViAInt16;
				case VppFpPredefinedDataType.kfpUnsignedCharArray :
					return VppParameterType.ViAChar;
				case VppFpPredefinedDataType.kfpDouble :
					return VppParameterType.ViReal64;
				case VppFpPredefinedDataType.kfpFloat :
					if(m_allowViReal32)
					{
						return VppParameterType.ViReal32;
					}
					else
					{
						return VppParameterType.ViReal64;
					}
				case VppFpPredefinedDataType.kfpDoubleArray :
					return VppParameterType.ViAReal64;
				case VppFpPredefinedDataType.kfpFloatArray :
					if(m_allowViReal32)
					{
						return VppParameterType.ViAReal32;
					}
					else
					{
						return VppParameterType.ViAReal64;
					}
				case VppFpPredefinedDataType.kfpCharPtr :
					return VppParameterType.ViAChar;
				case VppFpPredefinedDataType.kfpCharPtrArray :
					return VppParameterType.ViAChar;
				case VppFpPredefinedDataType.kfpVoidPtr :
					return VppParameterType.Uninitialized;
				case VppFpPredefinedDataType.kfpNumericArray :
					return VppParameterType.Uninitialized;
				case VppFpPredefinedDataType.kfpAnyType :
					return VppParameterType.Uninitialized;
				case VppFpPredefinedDataType.kfpAnyArray :
					return VppParameterType.Uninitialized;
				case VppFpPredefinedDataType.kfpVarArgs :
					return VppParameterType.Uninitialized;
				default :
					return VppParameterType.Uninitialized;
			}
		}

		#endregion Parse methods

		#region Private methods
		/// <summary>
		/// Formats the resource message, writes it to the results log and then throws, so every
		/// parse failure is also logged. The log must already be set, which Parse does before any
		/// read.
		/// </summary>
		private void ThrowVxipnpParseFpFileException(string resxName, string parm)
		{
			string xmlFmt = m_rm.GetString(resxName);
			string msg = string.Format(xmlFmt, parm);
			m_resultsLog.WriteLine(msg);
			throw new VxipnpParseFpFileException(msg, m_fileName);
		}
		private void ThrowVxipnpParseFpFileException(string resxName, string parm1, string parm2)
		{
			string xmlFmt = m_rm.GetString(resxName);
			string msg = string.Format(xmlFmt, parm1, parm2);
			m_resultsLog.WriteLine(msg);
			throw new VxipnpParseFpFileException(msg, m_fileName);
		}
		/// <summary>
		/// The file name fills the first format slot, so these resource strings expect it at
		/// position 0.
		/// </summary>
		private void ThrowVxipnpParseFpFileExceptionWithFilename(string resxName)
		{
			string xmlFmt = m_rm.GetString(resxName);
			string msg = string.Format(xmlFmt, m_fileName);
			m_resultsLog.WriteLine(msg);
			throw new VxipnpParseFpFileException(msg, m_fileName);
		}
		private void ThrowVxipnpParseFpFileExceptionWithFilename(string resxName, string parm2, string parm3)
		{
			string xmlFmt = m_rm.GetString(resxName);
			string msg = string.Format(xmlFmt, m_fileName, parm2, parm3);
			m_resultsLog.WriteLine(msg);
			throw new VxipnpParseFpFileException(msg, m_fileName);
		}

		/// <summary>
		/// Logs a message without throwing. It is used for each exclusion decision.
		/// </summary>
		private void WriteToResultsLog(string resxName, string nodeName)
		{
			string xmlFmt = m_rm.GetString(resxName);
			string msg = string.Format(xmlFmt, nodeName);
			m_resultsLog.WriteLine(msg);
		}

		private void WriteToResultsLog(string resxName, string nodeName, string parm2)
		{
			string xmlFmt = m_rm.GetString(resxName);
			string msg = string.Format(xmlFmt, nodeName, parm2);
			m_resultsLog.WriteLine(msg);
		}

		/// <summary>
		/// A name is valid only if it is a legal identifier and the library has no define with the
		/// same name.
		/// </summary>
		private bool isValidParameterName(string val)
		{
			if (!Agilent.TMFramework.InternalUtils.CodeGen.CodeDomUtils.IsValidIdentifier(val, false))
			{
				return false;
			}

			// Don't allow reserved words.
			if (m_vppLibrary.HasVppDefineFor(val))
			{
				return false;
			}

			return true;
		}
		#endregion 
	}
}
