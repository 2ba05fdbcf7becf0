/*
 * Holds what is known about one instrument driver library: the functions, #define values and enums
 * that callers add as they parse its files, plus the paths of its include, function panel (.fp)
 * and DLL files. Paths are either given to the constructor or searched for by LocateFiles, using
 * the driver type and file-name prefix. Standard entry points such as init, close, reset and the
 * attribute getters and setters are found on first access by FindInitCloseFunctions, which matches
 * the added functions by name. Functions must therefore be added before those properties are read,
 * or the lookups come back null. Define lookups check a fixed table of built-in type aliases
 * before the parsed defines.
 */
using System;
using System.Collections;
using System.IO;
using Agilent.TMFramework.InternalUtils;

namespace Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils
{
	public class VppLibrary
	{
        #region Member Variables

        /// <summary>
        /// File-name prefix used to build candidate file names such as prefix + ".h" and to match
        /// prefixed function names like prefix + "_init".
        /// </summary>
        private string m_prefix = null;
        private string m_className = null;
        /// <summary>
        /// When true, LocateFiles returns at once, so the paths given to a constructor are never
        /// replaced by a search.
        /// </summary>
        private bool m_fixedFileLocation = false;
        
        /// <summary>
        /// Selects which base, include, bin and source directories the path properties return; it
        /// stays Vxipnp unless a constructor or the DriverType setter changes it.
        /// </summary>
        private VppDriverType m_driverType = VppDriverType.Vxipnp;
        /// <summary>
        /// The three file paths are null until located or given, and LocateFiles sets them back to
        /// null when a file is not found.
        /// </summary>
        private string m_includeFileName = null;
        private string m_fpFileName = null;
        private string m_dllFileName = null;
        private string m_libraryBaseDir = string.Empty;

        /// <summary>
        /// Stored and returned as set by callers; nothing in this class computes it.
        /// </summary>
        private bool m_selfTestFunctionHasViPInt32 = false;
        /// <summary>
        /// Functions in the order they were added; both name lookups return the earliest match, so
        /// this order decides which entry wins.
        /// </summary>
        private ArrayList m_vppFunctions = null;
        /// <summary>
        /// Lazily resolved entry points: each starts null and is filled by FindInitCloseFunctions,
        /// which keeps any value already set.
        /// </summary>
        private VppFunction m_initFunction = null;
        private VppFunction m_closeFunction = null;
        private VppFunction m_resetFunction = null;
        private VppFunction m_selfTestFunction = null;
        private VppFunction m_revisionQueryFunction = null;
        private VppFunction m_errorQueryFunction = null;
        private VppFunction m_errorMessageFunction = null;
        private VppFunction m_clearErrorFunction = null;
        private VppFunction m_clearInterchangeWarningsFunction = null;
        private VppFunction m_disableFunction = null;
        private VppFunction m_getAttributeViInt32Function = null;
        private VppFunction m_getAttributeViReal64Function = null;
        private VppFunction m_getAttributeViBooleanFunction = null;
        private VppFunction m_getAttributeViSessionFunction = null;
        private VppFunction m_getAttributeViStringFunction = null;
        private VppFunction m_getErrorFunction = null;
        private VppFunction m_getNextCoercionRecordFunction = null;
        private VppFunction m_getNextInterchangeWarningFunction = null;
        private VppFunction m_getSpecificDriverCHandleFunction = null;
        private VppFunction m_getSpecificDriverIUnknownPtrFunction = null;
        private VppFunction m_invalidateAllAttributesFunction = null;
        private VppFunction m_lockSessionFunction = null;
        private VppFunction m_resetInterchangeCheckFunction = null;
        private VppFunction m_resetWithDefaultsFunction = null;
        private VppFunction m_setAttributeViInt32Function = null;
        private VppFunction m_setAttributeViReal64Function = null;
        private VppFunction m_setAttributeViBooleanFunction = null;
        private VppFunction m_setAttributeViSessionFunction = null;
        private VppFunction m_setAttributeViStringFunction = null;
        private VppFunction m_unlockSessionFunction = null;
        private VppFunction m_initWithOptionsFunction = null;

        /// <summary>
        /// Defines parsed from the driver's files, keyed by name; AddVppDefine resolves their
        /// values against earlier defines and built-ins as they are added.
        /// </summary>
        private Hashtable m_vppDefines = null;
        /// <summary>
        /// Fixed table filled by CreateVppBuiltinDefines; these names take precedence in
        /// VppDefineFor and cannot be redefined through AddVppDefine.
        /// </summary>
        private Hashtable m_vppBuiltinDefines = null;
        /// <summary>
        /// Distinct parameter enums, kept unique by AddParameterEnum.
        /// </summary>
        private ArrayList m_vppEnums = null;
        
        /// <summary>
        /// Once set, its prefix becomes FpPrefix and so the preferred BestPrefix.
        /// </summary>
        private VppFpFunctionTreeHeader m_fpFunctionTreeHeader = null;

        #endregion

        #region CTORs

        /// <summary>
        /// Searches for the files straight away; the IviC source directory depends on BestPrefix,
        /// which equals the prefix here because no function tree header is set yet.
        /// </summary>
        public VppLibrary( VppDriverType driverType, string prefix )
        {
            CreateMemberVariableLists();
            
            m_prefix = prefix;
            m_fixedFileLocation = false;
            m_driverType = driverType;
            LocateFiles();
        }

        /// <summary>
        /// All four strings are required; the paths are stored as given and marked fixed, so no
        /// file search ever runs for this instance.
        /// </summary>
        public VppLibrary( VppDriverType driverType, string prefix,
            string includeFileName, string fpFileName, string dllFileName )
        {
            if (prefix == null)
            {
                throw new ArgumentNullException("prefix");
            }
            else if (includeFileName == null)
            {
                throw new ArgumentNullException("includeFileName");
            }
            else if (fpFileName == null)
            {
                throw new ArgumentNullException("fpFileName");
            }
            else if (dllFileName == null)
            {
                throw new ArgumentNullException("dllFileName");
            }

            CreateMemberVariableLists();
            
            m_prefix = prefix;
            m_includeFileName = includeFileName;
            m_fixedFileLocation = true;
            m_fpFileName = fpFileName;
            m_dllFileName = dllFileName;
            m_driverType = driverType;
        }

        //fixed locations, but assumes vxipnp with unspecified dllpath
        private VppLibrary( string prefix, string includeFileName,
            string fpFileName )
        {
            // Driver type keeps its Vxipnp field default, and the DLL name has no directory, so it
            // is resolved relative to the current directory.
            CreateMemberVariableLists();
                        
            m_prefix = prefix;
            m_includeFileName = includeFileName;
            m_fixedFileLocation = true;
            m_fpFileName = fpFileName;
            // For example, prefix "ab12" gives "ab12_32.dll".
            m_dllFileName = prefix + "_32.dll";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Plain storage for a name chosen by the caller; no other member here reads it.
        /// </summary>
        public string TranslatedPrefix
        {
            set { m_className = value; }
            get { return m_className; }
        }

        /// <summary>
        /// Changing this does not search again by itself; the cached paths stay until DriverType is
        /// set or a null path property triggers LocateFiles.
        /// </summary>
        public string FileNamePrefix
        {
            set { m_prefix = value; }
            get { return m_prefix; }
        }

        /// <summary>
        /// Null until FpFunctionTreeHeader is set.
        /// </summary>
        public string FpPrefix
        {
            get
            {
                if (m_fpFunctionTreeHeader != null)
                {
                    return m_fpFunctionTreeHeader.Prefix;
                }
                return null;
            }
        }

        /// <summary>
        /// Prefers the prefix from the function panel header and falls back to the file-name
        /// prefix, e.g. header prefix "AB12" wins over file prefix "ab12".
        /// </summary>
        public string BestPrefix
        {
            get
            {
                string rv = FpPrefix;
                if (rv == null)
                {
                    rv = FileNamePrefix;
                }
                return rv;
            }
        }

        /// <summary>
        /// Returns the live list, so changes made through it are seen by the name lookups.
        /// </summary>
        public ArrayList VppFunctions
        {
            get { return m_vppFunctions; }
        }

        public Hashtable VppDefines
        {
            get { return m_vppDefines; }
        }

        public ArrayList VppEnums
        {
            get { return m_vppEnums; }
        }

        /// <summary>
        /// Setting this changes BestPrefix and so the IviC source directory used by the next file
        /// search, but it does not start one.
        /// </summary>
        public VppFpFunctionTreeHeader FpFunctionTreeHeader
        {
            get { return m_fpFunctionTreeHeader; }
            set { m_fpFunctionTreeHeader = value; }
        }

        /// <summary>
        /// Each assignment runs LocateFiles, which sets all three paths again unless the location
        /// is fixed.
        /// </summary>
        public VppDriverType DriverType
        {
            set {m_driverType = value; LocateFiles(); }
            get { return m_driverType; }
        }

        /// <summary>
        /// A null path runs a full LocateFiles, which also resets the .fp and DLL paths; if the
        /// file still is not found the search repeats on every read.
        /// </summary>
        public string IncludeFileName
        {
            get
            {
                if (m_includeFileName == null)
                {
                    LocateFiles();
                }
                return m_includeFileName;
            }
        }

        /// <summary>
        /// Same lazy search as IncludeFileName; a library without an .fp file searches the disk on
        /// every read.
        /// </summary>
        public string FpFileName
        {
            get
            {
                if (m_fpFileName == null)
                {
                    LocateFiles();
                }
                return m_fpFileName;
            }
        }

        /// <summary>
        /// Same lazy search as IncludeFileName, covering the four DLL candidates in LocateFiles.
        /// </summary>
        public string DllFileName
        {
            get
            {
                if (m_dllFileName == null)
                {
                    LocateFiles();
                }
                return m_dllFileName;
            }
        }


        /// <summary>
        /// Runs the name scan while the field is null; if no matching function was added, each read
        /// scans again and returns null.
        /// </summary>
        public VppFunction InitFunction
        {
            get
            {
                if (m_initFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_initFunction;
            }
        }

        public VppFunction CloseFunction
        {
            get
            {
                if (m_closeFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_closeFunction;
            }
        }

        public VppFunction ResetFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_resetFunction;
            }
        }

        public VppFunction SelfTestFunction
        {
            get
            {
                if (m_selfTestFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_selfTestFunction;
            }
        }

        public VppFunction RevisionQueryFunction
        {
            get
            {
                if (m_revisionQueryFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_revisionQueryFunction;
            }
        }

        public VppFunction ErrorQueryFunction
        {
            get
            {
                if (m_errorQueryFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_errorQueryFunction;
            }
        }

        public VppFunction ErrorMessageFunction
        {
            get
            {
                if (m_errorMessageFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_errorMessageFunction;
            }
        }

        public VppFunction ClearErrorFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_clearErrorFunction;
            }
        }

        public VppFunction ClearInterchangeWarningsFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_clearInterchangeWarningsFunction;
            }
        }

        public VppFunction DisableFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_disableFunction;
            }
        }

        public VppFunction GetAttributeViInt32Function
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_getAttributeViInt32Function;
            }
        }

        public VppFunction GetAttributeViReal64Function
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_getAttributeViReal64Function;
            }
        }

        public VppFunction GetAttributeViBooleanFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_getAttributeViBooleanFunction;
            }
        }

        public VppFunction GetAttributeViSessionFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_getAttributeViSessionFunction;
            }
        }

        public VppFunction GetAttributeViStringFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_getAttributeViStringFunction;
            }
        }

        public VppFunction GetErrorFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_getErrorFunction;
            }
        }

        public VppFunction GetNextCoercionRecordFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_getNextCoercionRecordFunction;
            }
        }

        public VppFunction GetNextInterchangeWarningFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_getNextInterchangeWarningFunction;
            }
        }

        public VppFunction GetSpecificDriverCHandleFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_getSpecificDriverCHandleFunction;
            }
        }

        public VppFunction GetSpecificDriverIUnknownPtrFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_getSpecificDriverIUnknownPtrFunction;
            }
        }

        public VppFunction InvalidateAllAttributesFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_invalidateAllAttributesFunction;
            }
        }

        public VppFunction LockSessionFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_lockSessionFunction;
            }
        }

        public VppFunction ResetInterchangeCheckFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_resetInterchangeCheckFunction;
            }
        }

        public VppFunction ResetWithDefaultsFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_resetWithDefaultsFunction;
            }
        }

        public VppFunction SetAttributeViInt32Function
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_setAttributeViInt32Function;
            }
        }

        public VppFunction SetAttributeViReal64Function
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_setAttributeViReal64Function;
            }
        }

        public VppFunction SetAttributeViBooleanFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_setAttributeViBooleanFunction;
            }
        }

        public VppFunction SetAttributeViSessionFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_setAttributeViSessionFunction;
            }
        }

        public VppFunction SetAttributeViStringFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_setAttributeViStringFunction;
            }
        }

        public VppFunction UnlockSessionFunction
        {
            get
            {
                if (m_resetFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_unlockSessionFunction;
            }
        }

        public VppFunction InitWithOptionsFunction
        {
            get
            {
                if (m_initWithOptionsFunction == null)
                {
                    FindInitCloseFunctions();
                }
                return m_initWithOptionsFunction;
            }
        }

        /// <summary>
        /// Set and read by callers only.
        /// </summary>
        public bool SelfTestFunctionHasViPInt32
        {
            set { m_selfTestFunctionHasViPInt32 = value; }
            get { return m_selfTestFunctionHasViPInt32; }
        }

        /// <summary>
        /// Static path helpers simply forward to the driver finders, so their values come from
        /// those classes.
        /// </summary>
        private static string VisaBaseDir
        {
            get { return VxipnpDriverFinder.VxipnpDriverBaseDir; }
        }

        private static string IviCBaseDir
        {
            get { return IviCDriverFinder.IviCDriverBaseDir; }
        }

        private static string IviCBinDir
        {
            get { return IviCDriverFinder.IviCDriverBinDir; }
        }

        private static string IviCIncludeDir
        {
            get { return IviCDriverFinder.IviCDriverIncludeDir; }
        }

        private static string IviCDriversDir
        {
            get { return IviCDriverFinder.IviCDriverDriversDir; }
        }

        public static string VisaBinDir
        {
            get { return VxipnpDriverFinder.VxipnpDriverBinDir; }
        }

        /// <summary>
        /// Built as VisaBaseDir plus the "include" subdirectory.
        /// </summary>
        private static string VisaIncludeDir
        {
            get { return Path.Combine(VisaBaseDir, "include"); }
        }

        /// <summary>
        /// Unrecognised driver types yield an empty string here and in the other directory
        /// properties; Path.Combine then produces bare file names relative to the current
        /// directory.
        /// </summary>
        public string BaseDirectory
        {
            get
            {
                if ( DriverType == VppDriverType.Vxipnp)
                {
                    return VisaBaseDir;
                }
                else if ( DriverType == VppDriverType.IviC)
                {
                    return IviCBaseDir;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        private string IncludeDirectory
        {
            get
            {
                if ( DriverType == VppDriverType.Vxipnp)
                {
                    return VisaIncludeDir;
                }
                else if ( DriverType == VppDriverType.IviC)
                {
                    return IviCIncludeDir;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        private string BinDirectory
        {
            get
            {
                if ( DriverType == VppDriverType.Vxipnp)
                {
                    return VisaBinDir;
                }
                else if ( DriverType == VppDriverType.IviC)
                {
                    return IviCBinDir;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gives the per-driver directory that LocateFiles probes for the .h, .fp and DLL files.
        /// </summary>
        private string DriverSourceDirectory
        {
            get
            {
                if ( DriverType == VppDriverType.Vxipnp)
                {
                    // VXIplug&play drivers are looked up by the file-name prefix through the
                    // finder.
                    VxipnpDriverFinder vdf = new VxipnpDriverFinder();
                    return vdf.VxipnpDriverPath( FileNamePrefix );
                }
                else if ( DriverType == VppDriverType.IviC)
                {
                    // IviC drivers use a subfolder named by BestPrefix, so a function panel prefix
                    // can choose a different folder than the file prefix, e.g. IviCDriversDir\AB12
                    // for header prefix "AB12".
                    return Path.Combine( IviCDriversDir, BestPrefix);
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Resolves all the standard entry points in one pass over the added functions. The name
        /// table, the copy into outputArray and the copy back into the fields must keep the same
        /// order, because index i ties a name to its field.
        /// </summary>
        private void FindInitCloseFunctions()
        {
            // make sure we find the first, or _first, i.e., no prefix, then prefix
            string[] initCloseFunctionStrings = new string[] { 
                    "init", "close", "reset", "self_test", "revision_query", 
                            "error_query", "error_message", "ClearError", 
                            "ClearInterchangeWarnings", "Disable", 
                            "GetAttributeViInt32", "GetAttributeViReal64", 
                            "GetAttributeViBoolean", "GetAttributeViSession", 
                            "GetAttributeViString", "GetError", 
                            "GetNextCoercionRecord", "GetNextInterchangeWarning", 
                            "GetSpecificDriverCHandle", "GetSpecificDriverIUnknownPtr", 
                            "InvalidateAllAttributes", "LockSession", 
                            "ResetInterchangeCheck", "ResetWithDefaults", 
                            "SetAttributeViInt32", "SetAttributeViReal64", 
                            "SetAttributeViBoolean", "SetAttributeViSession", 
                            "SetAttributeViString", "UnlockSession", 
                            "InitWithOptions"};
            // Starts from the current field values so entries already found, or set earlier, are
            // kept rather than searched again.
            VppFunction[] outputArray = new VppFunction[initCloseFunctionStrings.Length];

            int i = 0;
            outputArray[i++] = m_initFunction;
            outputArray[i++] = m_closeFunction;
            outputArray[i++] = m_resetFunction;
            outputArray[i++] = m_selfTestFunction;
            outputArray[i++] = m_revisionQueryFunction;
            outputArray[i++] = m_errorQueryFunction;
            outputArray[i++] = m_errorMessageFunction;
            outputArray[i++] = m_clearErrorFunction;
            outputArray[i++] = m_clearInterchangeWarningsFunction;
            outputArray[i++] = m_disableFunction;
            outputArray[i++] = m_getAttributeViInt32Function;
            outputArray[i++] = m_getAttributeViReal64Function;
            outputArray[i++] = m_getAttributeViBooleanFunction;
            outputArray[i++] = m_getAttributeViSessionFunction;
            outputArray[i++] = m_getAttributeViStringFunction;
            outputArray[i++] = m_getErrorFunction;
            outputArray[i++] = m_getNextCoercionRecordFunction;
            outputArray[i++] = m_getNextInterchangeWarningFunction;
            outputArray[i++] = m_getSpecificDriverCHandleFunction;
            outputArray[i++] = m_getSpecificDriverIUnknownPtrFunction;
            outputArray[i++] = m_invalidateAllAttributesFunction;
            outputArray[i++] = m_lockSessionFunction;
            outputArray[i++] = m_resetInterchangeCheckFunction;
            outputArray[i++] = m_resetWithDefaultsFunction;
            outputArray[i++] = m_setAttributeViInt32Function;
            outputArray[i++] = m_setAttributeViReal64Function;
            outputArray[i++] = m_setAttributeViBooleanFunction;
            outputArray[i++] = m_setAttributeViSessionFunction;
            outputArray[i++] = m_setAttributeViStringFunction;
            outputArray[i++] = m_unlockSessionFunction;
            outputArray[i++] = m_initWithOptionsFunction;

            // Marks which slots are already filled; numFound lets the scan stop as soon as every
            // name has a function.
            bool[] functionFound = new bool[initCloseFunctionStrings.Length];
            int numFound = 0;       //use this to break out of loops.
            for (i=0; i<initCloseFunctionStrings.Length; i++)
            {
                functionFound[i] = false;
                if (outputArray[i] != null)
                {
                    numFound++;
                    functionFound[i] = true;
                }
            }
            
            // Each function is tried against every unfilled name. Matching ignores case, and a
            // bare name or a prefixed one is accepted. Example: with prefix "ab12",
            // "AB12_self_test" fills the self_test slot, and "init" alone would fill the init
            // slot.
            foreach (VppFunction func in m_vppFunctions)
            {
                string funcName = func.OriginalFunctionName;
                // Because a slot is marked found on its first match, a later function with the
                // same name does not replace the one added earlier.
                for (i=0; i<initCloseFunctionStrings.Length; i++)
                {
                    if (functionFound[i] == false)
                    {
                        // A case-insensitive comparison, so "INIT" and "init" both count as a
                        // direct match.
                        if (string.Compare(funcName, initCloseFunctionStrings[i], true) == 0)
                        {
                            //we have a direct match
                            outputArray[i] = func;
                            functionFound[i] = true;
                            numFound++;
                        }
                        else
                        {
                            //do the prefix_function comparison
                            string prefixedFunction =
                                FileNamePrefix + "_" + initCloseFunctionStrings[i];
                            // Uses FileNamePrefix, not BestPrefix, so functions named with the
                            // function panel prefix match only when the two prefixes agree apart
                            // from case.
                            if (string.Compare(funcName, prefixedFunction, true) == 0 )
                            {
                                outputArray[i] = func;
                                functionFound[i] = true;
                                numFound++;
                            }
                        }
                    }
                    // Stops checking names once every slot is filled; the outer check then ends
                    // the function loop as well.
                    if (numFound == initCloseFunctionStrings.Length)
                    {
                        break;
                    }
                }
                if (numFound == initCloseFunctionStrings.Length)
                {
                    break;
                }
            }
            
            // Writes every slot back, so unmatched entry points stay null and will trigger another
            // scan on a later read.
            i=0;
			m_initFunction = outputArray[i++];
			m_closeFunction = outputArray[i++];
			m_resetFunction = outputArray[i++];
			m_selfTestFunction = outputArray[i++];
			m_revisionQueryFunction = outputArray[i++];
			m_errorQueryFunction = outputArray[i++];
			m_errorMessageFunction = outputArray[i++];
			m_clearErrorFunction = outputArray[i++];
			m_clearInterchangeWarningsFunction = outputArray[i++];
			m_disableFunction = outputArray[i++];
			m_getAttributeViInt32Function = outputArray[i++];
			m_getAttributeViReal64Function = outputArray[i++];
			m_getAttributeViBooleanFunction = outputArray[i++];
			m_getAttributeViSessionFunction = outputArray[i++];
			m_getAttributeViStringFunction = outputArray[i++];
			m_getErrorFunction = outputArray[i++];
			m_getNextCoercionRecordFunction = outputArray[i++];
			m_getNextInterchangeWarningFunction = outputArray[i++];
			m_getSpecificDriverCHandleFunction = outputArray[i++];
			m_getSpecificDriverIUnknownPtrFunction = outputArray[i++];
			m_invalidateAllAttributesFunction = outputArray[i++];
			m_lockSessionFunction = outputArray[i++];
			m_resetInterchangeCheckFunction = outputArray[i++];
			m_resetWithDefaultsFunction = outputArray[i++];
			m_setAttributeViInt32Function = outputArray[i++];
			m_setAttributeViReal64Function = outputArray[i++];
			m_setAttributeViBooleanFunction = outputArray[i++];
			m_setAttributeViSessionFunction = outputArray[i++];
			m_setAttributeViStringFunction = outputArray[i++];
			m_unlockSessionFunction = outputArray[i++];
			m_initWithOptionsFunction = outputArray[i++];
        }

        /// <summary>
        /// Unlike the entry-point scan, this is an exact, case-sensitive comparison, and it returns
        /// the first function added with that name or null.
        /// </summary>
        public VppFunction VppFunctionWithOriginalName(string origFuncName)
        {
            foreach (VppFunction func in m_vppFunctions)
            {
                if (func.OriginalFunctionName == origFuncName)
                {
                    return func;
                }
            }

            return null;
        }

        /// <summary>
        /// True when the name is a built-in or a parsed define; a null key makes
        /// Hashtable.ContainsKey throw ArgumentNullException.
        /// </summary>
        public bool HasVppDefineFor(string key)
        {
            if ((m_vppDefines.ContainsKey(key)) || (m_vppBuiltinDefines.ContainsKey(key)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Built-ins are checked first; AddVppDefine refuses built-in names, so a key cannot be
        /// found in both tables.
        /// </summary>
        public VppDefineValue VppDefineFor(string key)
        {
            if (m_vppBuiltinDefines.ContainsKey(key))
            {
                return (VppDefineValue)m_vppBuiltinDefines[key];
            }
            else
            {
                return (VppDefineValue)m_vppDefines[key];
            }
        }
        
        #region Add Methods


        /// <summary>
        /// No duplicate check; the first of several functions with the same name is the one the
        /// lookups return.
        /// </summary>
        public void AddVppFunction(VppFunction vppFunc)
        {
            m_vppFunctions.Add(vppFunc);
        }

        /// <summary>
        /// Adds a parsed define after checking for conflicts and collapsing aliases, so stored
        /// values already point at their final target.
        /// </summary>
        public void AddVppDefine(string key, VppDefineValue parsedValue)
        {
            // Built-in names are reserved; a define that reuses one throws a parse exception
            // whatever its value.
            if (m_vppBuiltinDefines.ContainsKey(key))
            {
                throw new VxipnpParseIncludeFileException("#define syntax error:  re-define of '" +
                    key + "' not allowed");
            }
            else if (m_vppDefines.ContainsKey(key))
            {
                // Repeating a define is accepted only when DefineValuesMatch reports the same
                // value; any other value throws.
                VppDefineValue existingValue = (VppDefineValue)m_vppDefines[key];
                if (existingValue.DefineValuesMatch(parsedValue))
                {
                    //fine if they are the same values
                    return;
                }
                else
                {
                    throw new VxipnpParseIncludeFileException("#define syntax error:  re-define of '" +
                        key + "' not allowed");
                }
            }

            //before adding the new one, we try and look UP to see if we need to abbreviate.
            if (parsedValue.StringValue != null && m_vppDefines.ContainsKey(parsedValue.StringValue))
            {
                // If the value names an earlier parsed define, that define's stored value is used
                // instead. Because stored values are already resolved, a chain such as A -> B ->
                // ViBusAddress collapses in one step.
                parsedValue = (VppDefineValue)m_vppDefines[parsedValue.StringValue];
            }
            //before adding the new one, we try and look DOWN to see if we need to abbreviate
            if (parsedValue.StringValue != null && m_vppBuiltinDefines.ContainsKey(parsedValue.StringValue))
            {
                // Runs after the parsed-define step, so a value that resolved to a built-in name
                // is replaced by the built-in's value. Example: "#define MyAddr ViBusAddress" is
                // stored with the ViInt32 value.
                parsedValue = (VppDefineValue)m_vppBuiltinDefines[parsedValue.StringValue];
            }
            // Hashtable.Add would throw on a duplicate key, but the checks above have already
            // returned or thrown for any existing key.
            m_vppDefines.Add(key, parsedValue);
        }


        /// <summary>
        /// Returns null for parameters that are not enums, so callers must handle that case.
        /// </summary>
        public VppEnum AddParameterEnum(VppParameter parm)
        {
            if (!parm.IsEnum)
            {
                return null;
            }

            // The enum is built with an empty name from the parameter's translated type, labels,
            // values, help and mapping.
            VppEnum thisEnum = new VppEnum(
                    string.Empty,
                    parm.TranslatedType,
                    parm.OriginalEnumLabels,
                    parm.OriginalEnumValues,
                    parm.EnumLabels,
                    parm.EnumValues,
                    parm.TypeHelp,
                    parm.MapEnumValues
                    );
            
            // ArrayList.IndexOf compares with Equals, so whether two parameters share an enum
            // depends on how VppEnum defines equality.
            int index = m_vppEnums.IndexOf(thisEnum);
            if (index >= 0)
            {
                // The stored instance is returned, so parameters with equal enums end up sharing
                // one object.
                return (VppEnum)m_vppEnums[index]; //already exists, return it
            }

            //It didn't exist, we will add it
            m_vppEnums.Add(thisEnum);
            // New enums are appended, so the list keeps first-seen order.
            return thisEnum;
        }


        #endregion
        #region Find Methods

        /// <summary>
        /// Sets all three paths from the current driver type and prefix; it does nothing for
        /// instances built with fixed paths.
        /// </summary>
        private void LocateFiles()
        {
            if (m_fixedFileLocation)
            {
                return;
            }

            // Read once so all probes use the same directory, computed from DriverType and
            // BestPrefix at this moment.
            string driverSourceDir = DriverSourceDirectory;

            //include (.h, may not be in the driver source dir)
            m_includeFileName = null;
            // The shared include directory is tried before the driver's own directory, e.g.
            // include\ab12.h before source\ab12.h.
            string testName = Path.Combine(IncludeDirectory, FileNamePrefix + ".h");
            if (File.Exists(testName))
            {
                m_includeFileName = testName;
            }
            else
            {
                testName = Path.Combine(driverSourceDir, FileNamePrefix + ".h");
                if (File.Exists(testName))
                {
                    m_includeFileName = testName;
                }
                else
                {
                    m_includeFileName = null;
                }
            }

            //FP File may not exist, don't fail if we can't find it
            testName = Path.Combine(driverSourceDir, FileNamePrefix + ".fp");
            // A missing .fp file is allowed and leaves the path null.
            if (File.Exists(testName))
            {
                m_fpFileName = testName;
            }
            else
            {
                m_fpFileName = null;
            }

            //DLL file
            m_dllFileName = Path.Combine(driverSourceDir, FileNamePrefix + "_32.dll");
            // DLL candidates are tried in order: source and bin directories with "_32.dll", then
            // both with ".dll"; the first existing file wins.
            if (!File.Exists(m_dllFileName))
            {
                m_dllFileName = Path.Combine(BinDirectory, FileNamePrefix + "_32.dll");
                if (!File.Exists(m_dllFileName))
                {
                    m_dllFileName = Path.Combine(driverSourceDir, FileNamePrefix + ".dll");
                    if (!File.Exists(m_dllFileName))
                    {
                        m_dllFileName = Path.Combine(BinDirectory, FileNamePrefix + ".dll");
                        if (!File.Exists(m_dllFileName))
                        {
                            // Null when no candidate exists, which makes DllFileName search again
                            // on its next read.
                            m_dllFileName = null;
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Every constructor calls this first, so the function, define and enum collections are
        /// never null afterwards.
        /// </summary>
        private void CreateMemberVariableLists()
        {
            // Fresh, empty collections each time; anything added earlier to this instance would be
            // dropped.
            m_vppFunctions = new ArrayList();
            m_vppDefines = new Hashtable();
            m_vppEnums = new ArrayList();
            // Built-ins are created here so AddVppDefine and the lookups can rely on the table
            // being present.
            CreateVppBuiltinDefines();
        }

        /// <summary>
        /// Fills the reserved table of type aliases, calling-convention macros and a few numeric
        /// constants that parsed headers may refer to.
        /// </summary>
        private void CreateVppBuiltinDefines()
        {
            // 100 is only the initial capacity; the table grows if more entries are added.
            m_vppBuiltinDefines = new Hashtable(100);
            
            // Each alias maps a VISA or IVI type name to the basic type name that AddVppDefine
            // substitutes when a parsed define refers to it.
            m_vppBuiltinDefines.Add("ViBusAddress", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViPBusAddress", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("ViPFindList", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("ViFindList", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViAccessMode", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViObject", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViAttr", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViAttrState", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViJobId", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViKeyId", new VppDefineValue(@"ViString"));
            m_vppBuiltinDefines.Add("ViEventType", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViEventFilter", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViBusSize", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViPEventType", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViPEvent", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViHndlr", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViAddr", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViBuf", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViPBuf", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViPJobId", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViVAList", new VppDefineValue(@"ViInt32"));
            // Array types map to array types rather than to ViInt32, so ViAUInt8 and ViAUInt16
            // both become ViAInt16.
            m_vppBuiltinDefines.Add("ViAUInt8", new VppDefineValue(@"ViAInt16"));
            m_vppBuiltinDefines.Add("ViAUInt16", new VppDefineValue(@"ViAInt16"));
            m_vppBuiltinDefines.Add("ViAUInt32", new VppDefineValue(@"ViAInt32"));
            m_vppBuiltinDefines.Add("ViPAddr", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ViRsrc", new VppDefineValue(@"ViString"));
            m_vppBuiltinDefines.Add("ViPStatus", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("IviMessage", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("va_list", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("IviAttrFlags", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("IviRangeTablePtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("IviStringValueTable", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("IviValueType", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("IviCallbackType", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("IviLogicalNameEntry", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("IviInvalEntry", new VppDefineValue(@"ViInt32"));
            m_vppBuiltinDefines.Add("ReadAttrViInt32_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("WriteAttrViInt32_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CheckAttrViInt32_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CompareAttrViInt32_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CoerceAttrViInt32_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("ReadAttrViReal64_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("WriteAttrViReal64_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CheckAttrViReal64_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CompareAttrViReal64_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CoerceAttrViReal64_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("ReadAttrViString_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("WriteAttrViString_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CheckAttrViString_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CompareAttrViString_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CoerceAttrViString_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("ReadAttrViBoolean_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("WriteAttrViBoolean_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CheckAttrViBoolean_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CompareAttrViBoolean_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CoerceAttrViBoolean_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("ReadAttrViSession_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("WriteAttrViSession_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CheckAttrViSession_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CompareAttrViSession_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CoerceAttrViSession_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("ReadAttrViAddr_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("WriteAttrViAddr_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CheckAttrViAddr_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CompareAttrViAddr_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("CoerceAttrViAddr_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("RangeTable_CallbackPtr", new VppDefineValue(@"ViPInt32"));
            m_vppBuiltinDefines.Add("Ivi_ValidateChannelStringFunc", new VppDefineValue(@"ViPInt32"));
            // Calling-convention macros map to compiler keywords, not to types.
            m_vppBuiltinDefines.Add("_VI_FUNC", new VppDefineValue(@"__stdcall"));
            m_vppBuiltinDefines.Add("_VI_FUNCC", new VppDefineValue(@"__cdecl"));
            m_vppBuiltinDefines.Add("_VI_FUNCH", new VppDefineValue(@"__stdcall"));
            m_vppBuiltinDefines.Add("_VI_SIGNED", new VppDefineValue(@"signed"));
            // Numeric built-ins use the typed constructor: the value is passed as a double and
            // tagged as Int32.
            m_vppBuiltinDefines.Add("IVI_MAX_PATHNAME_LEN", new VppDefineValue(VppDefineValueType.Int32, 260d));
            m_vppBuiltinDefines.Add("IVI_MAX_DRIVENAME_LEN", new VppDefineValue(VppDefineValueType.Int32, 3d));
            m_vppBuiltinDefines.Add("IVI_MAX_DIRNAME_LEN", new VppDefineValue(VppDefineValueType.Int32, 256d));
            m_vppBuiltinDefines.Add("IVI_MAX_FILENAME_LEN", new VppDefineValue(VppDefineValueType.Int32, 256d));
            // Keys must stay distinct, since Hashtable.Add throws on a duplicate while this table
            // is being built.
            m_vppBuiltinDefines.Add("NIDMM_DECLSPEC", new VppDefineValue(@"__declspec"));
	}

        #endregion
	}
}
