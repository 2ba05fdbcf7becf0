using System;
using System.Collections;
using System.IO;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Resources;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.CodeGen;

namespace Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils
{
   ///<summary>
   /// VppFunction represents a function in a VPP file.
   ///</summary>
    public class VppFunction
    {
        private string m_originalFunctionName = null;
        private string m_translatedFunctionName = null;
        private VppLibrary m_library;
        private bool m_includeInTarget;
        private bool m_hasViSessionAsFirstParm = false;
        private CallingConvention m_callingConvention;
        private ArrayList m_vppParameters;
        private VppParameterType m_returnType;
        private VppFpTreeNodePanel m_panel;

        public VppFunction()
        {
            m_vppParameters = new ArrayList();
            // New functions are included in the generated target unless a caller clears this flag.
            m_includeInTarget = true;
        }

        public string OriginalFunctionName
        {
            get 
            {
                return m_originalFunctionName;
            }
            set
            {
                m_originalFunctionName = value;
            }
        }

        public string TranslatedFunctionName
        {
            get
            {
                return m_translatedFunctionName;
            }
            set
            {
                m_translatedFunctionName = value;
            }
        }

        public ArrayList VppParameters
        {
            get
            {
                return m_vppParameters;
            }    
            set
            {
                m_vppParameters = value;
            }
        }

        /// <summary>
        /// This is the number of parameters added so far and does not count the return type. It
        /// changes if the VppParameters list is replaced.
        /// </summary>
        public int NumParameters
        {
            get
            {
                return m_vppParameters.Count;
            }
        }

        public VppParameterType ReturnType
        {
            get
            {
                return m_returnType;
            }
            set
            {
                m_returnType = value;
            }
        }

        public CallingConvention CallingConvention
        {
            get
            {
                return m_callingConvention;
            }
            set
            {
                m_callingConvention = value;
            }
        }

        public VppLibrary Library
        {
            get
            {
                return m_library;
            }
            set
            {
                m_library = value;
            }
        }

        public bool HasViSessionAsFirstParameter
        {
            get
            {
                return m_hasViSessionAsFirstParm;
            }
            set
            {
                m_hasViSessionAsFirstParm = value;
            }
        }

        public bool IncludeInTarget
        {
            get
            {
                return m_includeInTarget;
            }
            set
            {
                m_includeInTarget = value;
            }
        }

        public VppFpTreeNodePanel FpPanel
        {
            get
            {
                return m_panel;
            }
            set
            {
                m_panel = value;
            }
        }


        /// <summary>
        /// Parameters keep the order in which they are added, which should follow the C declaration
        /// order.
        /// </summary>
        public void AddParameter(string parmName, VppParameterType type)
        {
            VppParameter vpp_p = new VppParameter(parmName, type);

            m_vppParameters.Add(vpp_p);
        }

        public void AddParameter(VppParameter parm)
        {            
            m_vppParameters.Add(parm);
        }
    }

    public class VppIncludeStack
    {
        private Stack m_includes;

        /// <summary>
        /// A list of files that the parser is actively filtering from its include stack. 
        /// </summary>
        /// <remarks>
        /// We filter some files because they cause the include stack to overflow in infinite loops.
        /// They will be ignored in saving information such as included files for the VPP file.  
        /// </remarks>
        private static string[] m_filteredFiles = 
            {"windows.h",
             "types.h",
             "stat.h",
             "timeb.h",
             "ctype.h",
             "Danim.h",
             "new.h",
             "stdarg.h",
             "stdexcpt.h",
             "stdio.h",
             "stdlib.h",
             "tchar.h",
             "time.h",
             "typeinfo.h",
             "varargs.h",
             "wchar.h",
             "yvals.h",
             "cvidef.h"};

        public VppIncludeStack()
        {
            m_includes = new Stack();
        }

        public static bool IsSkipped(string fileName)
        {
            // The match is exact and case-sensitive, so "StdIo.h" is not treated as filtered.
            int index = Array.IndexOf(m_filteredFiles, fileName);

            if (index < 0)
            {
                // Not being filtered.
                return false;
            }
            else
            {
                // We are filtering this file.
                return true;
            }
        }

        /// <summary>
        /// Pushes a frame for the file being left, so that popping it later resumes the including
        /// file at its line and stream. Returns false when the new file is not to be entered at
        /// all, so callers should open newFileName only on true.
        /// </summary>
        public bool pushInclude(string oldFileName, string newFileName, int lineNumber, int stream)
        {
            // Save the current file name with its line number.
            IncludeContext include = new IncludeContext(newFileName, 0, 0);

            // Don't push files that are already on the stack.  This prevents us from overflowing the stack.
            if (m_includes.Contains(include))
            {
                // The stack holds the files that are mid-parse, and the check matches by file name
                // alone. A header that includes itself, directly or through others, is therefore
                // refused instead of recursing without end. The line and stream values of this
                // probe never take part in the match.
                return false;
            }
            else
            {
                // Don't push files that are being filtered on the stack.  This prevents us from overflowing the stack.
    
                // Get the name of the file from the passed file path.
                string file = Path.GetFileName(newFileName);

                // Only the bare name is tested against the filter list, so "C:\inc\stdio.h" and
                // "stdio.h" are both skipped, whatever folder they came from.
                if (VppIncludeStack.IsSkipped(file))
                {
                    return false;
                }
                else
                {
                    // The stored frame names the including file, not the included one. The
                    // duplicate check above therefore sees only files that are still open further
                    // up the chain.
                    include = new IncludeContext(oldFileName, lineNumber, stream);

                    m_includes.Push(include);

                    return true;
                }
            }
        }

        public IncludeContext popInclude()
        {
            IncludeContext vppFileInfo;

            // An empty stack yields null rather than an exception, which lets the caller see that
            // the outermost file has ended.
            if (m_includes.Count > 0)
            {
                vppFileInfo = (IncludeContext) m_includes.Pop();
            }
            else
            {
                vppFileInfo = null;
            }

            return vppFileInfo;
        }

        ///<summary>
        ///This method tries to locate VXIplug&play environment INCLUDE (C Header) files as well.
        ///It first tries the path of original file, then the INCLUDE environment variable, before
        ///trying the IVI-C and VXIplug&play installation directories.
        ///</summary>
        public static string LocateIncludeFile(string fileName, string originalPath)
        {
            // Relative names are resolved against the folder of the including file first, so a
            // header next to the source wins over any copy on the include path.
            string directory = Path.GetDirectoryName(originalPath);

            // A rooted name is never searched for elsewhere. It either exists as given or the
            // result is null.
            if (Path.IsPathRooted(fileName))
            {
                if (File.Exists(fileName))
                {
                    return fileName;
                }
                else
                {
                    return null;
                }
            }

            string foundFile = Path.Combine(directory, fileName);

            if (File.Exists(foundFile))
            {
                return foundFile;
            }

            // If we can't find it there check ENV Variable INCLUDE:
            string includePath = Environment.GetEnvironmentVariable("INCLUDE");

            if (includePath != null)
            {
                // Directories are tried in the order listed, and the first hit wins. An empty
                // entry, as in "C:\a;;C:\b", combines to the bare file name, which is then looked
                // up relative to the current directory.
                foreach (string includeDir in includePath.Split(';'))
                {
                    foundFile = Path.Combine(includeDir, fileName);

                    if (File.Exists(foundFile))
                    {
                        return foundFile;
                    }
                }
            }

            // Finally try the IVI-C and the vxipnp Install Directories

            // Try IVI-C Directory

            foundFile = Path.Combine(IviCDriverFinder.IviCDriverBaseDir, "include");
            // The IVI-C folder is tried before the VXIplug&play folder, so a header present in
            // both comes from the IVI-C include directory.
            foundFile = Path.Combine(foundFile, fileName);
            if (File.Exists(foundFile))
            {
                return foundFile;
            }


            // Try vxipnp Directory
            foundFile = Path.Combine(VxipnpDriverFinder.VxipnpDriverBaseDir, "include");
            foundFile = Path.Combine(foundFile, fileName);
            if (File.Exists(foundFile))
            {
                return foundFile;
            }


            // if we can't find it any where, return null
            return null;

        }
    }

    ///<summary>
    /// IncludeContext contains information about an include file that the parser needs for placement
    /// on the include stack while it is parsing.
    ///</summary>
    public class IncludeContext
    {
        private string m_fileName;
        private int m_lineNumber;
        private int m_stream;

        public IncludeContext(string fileName, int lineNumber, int stream)
        {
            m_fileName = fileName;
            m_lineNumber = lineNumber;
            m_stream = stream;
        }

        public string fileName
        {
            get
            {
                return m_fileName;
            }
        }

        public int lineNumber
        {
            get
            {
                return m_lineNumber;
            }
        }

        public int stream
        {
            get
            {
                return m_stream;
            }
        }

        /// <summary>
        /// Equality is by file name only, and it also holds against a plain string. This lets the
        /// include stack be searched either by a context or by a name.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o.GetType() == this.GetType())
            {
                // Names are compared as exact strings, so the same file reached through different
                // path spellings counts as two files.
                if (((IncludeContext) o).fileName == this.fileName)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (o.GetType() == typeof(string))
            {
                if ((string) o == this.fileName)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // The hash is taken from the file name alone, to stay consistent with Equals, which
            // ignores line number and stream.
            return this.fileName.GetHashCode();
        }
    }
}
