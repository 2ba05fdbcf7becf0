/*
 * Writes selected results records as text lines to a file. Publish first calls AutoOpen, which
 * opens the file only once, on the first call. It then keeps only records whose Name equals
 * RecordName ("Measurement" by default) and renders each kept record with a CompoundFieldFormatter
 * built from Format and FieldSeparator. The file name, Overwrite and separator take effect when
 * the stream opens, and changing the file name while it is open throws. Close stops automatic
 * opening, and Reset closes and reopens the file, so with Overwrite true a new run of records
 * starts a new file.
 */
using System;
using System.IO;

namespace Agilent.TMFramework.ResultsManagement
{
	/// <summary>
	/// Summary description for TextWriterListener.
	/// </summary>
    public class TextWriterListener : ResultsListener
    {
        #region Constants
            /// <summary>
            /// These characters have roles in the format syntax, so the FieldSeparator setter
            /// rejects any separator that contains one of them.
            /// </summary>
            private const string c_startBrace = "{";
            private const string c_endBrace = "}";
            private const string c_alignmentSeparator = ",";
            private const string c_formatSeparator = ":";
            private const char c_escapeChar = '\\';
            private const char c_formatListSeparator = '|';
            /// <summary>
            /// The default line layout puts a record's Name first, then its value and its minimum
            /// and maximum limits, with commas between them. Its dotted paths match the default "."
            /// field separator.
            /// </summary>
            private const string c_defaultFormat = "{Name},{Value.Value:g|Value:g},{Limits.Minimum.Value:g|Limits.Minimum:g},{Limits.Maximum.Value:g|Limits.Maximum:g}";
            private const string c_defaultRecord = "Measurement";
            private string m_fileName;
            private string m_format;
            private string m_selectRecordsNamed;
            private string m_fieldSeparator;
            /// <summary>
            /// Starts true and is set back to true by Reset. AutoOpen clears it so the file is
            /// opened at most once per Reset, and Close clears it so that publishing after Close
            /// writes nothing.
            /// </summary>
            private bool m_autoOpen;
            private bool m_overwrite;
            /// <summary>
            /// Built from m_format and m_fieldSeparator. Null means Publish must build it first,
            /// which is the case after FieldSeparator changes or while Format was never changed
            /// from its default.
            /// </summary>
            private CompoundFieldFormatter m_formatter;
        #endregion

        #region Data Members
            private StreamWriter m_streamWriter=null;
        #endregion
        #region Constructors
            public TextWriterListener()
			{
				Initialize();
            }
            public TextWriterListener(string fileName)
            {
                // The name is trimmed and checked here too, so a blank name fails at construction
                // instead of being stored as an empty name, which would make Open do nothing.
                if(fileName==null)
                    throw new ArgumentNullException("fileName");
                fileName = fileName.Trim();
                if(fileName.Length == 0)
                    throw new ArgumentException(ResMgr.FileNameIsEmpty, "fileName");
                // Initialize must run before the properties are set because it resets the file
                // name, record name and format to their defaults, which would replace the
                // arguments.
                Initialize();
                FileName = fileName;
            }
            public TextWriterListener(string fileName, string format)
            {
                if(fileName==null)
                    throw new ArgumentNullException("fileName");
                fileName = fileName.Trim();
                if(fileName.Length == 0)
                    throw new ArgumentException(ResMgr.FileNameIsEmpty, "fileName");
                
                Initialize();
                Format = format;
                FileName = fileName;
            }
            public TextWriterListener(string fileName, string format, string recordName)
            {
                if(fileName==null)
                    throw new ArgumentNullException("fileName");
                fileName = fileName.Trim();
                if(fileName.Length == 0)
                    throw new ArgumentException(ResMgr.FileNameIsEmpty, "fileName");
                
                Initialize();
                // Record name and format are set before the file name. Neither needs the stream,
                // and no file is opened until the first Publish.
                RecordName = recordName;
                Format = format;
                FileName = fileName;
            }
            /// <summary>
            /// Leaves the formatter null and the separator as ".", so the first Publish builds the
            /// formatter from the default format.
            /// </summary>
            private void Initialize()
            {
                Name = "Text";
                m_streamWriter = null;
                m_autoOpen = true;
                m_fileName = "";
                m_selectRecordsNamed = c_defaultRecord;
                m_format = c_defaultFormat;
                m_formatter = null;
                m_overwrite = true;
                m_fieldSeparator = ".";
            }
        #endregion

        #region Public Properties
            public string FileName
            {
                get
                {
                    return m_fileName;
                }
                set
                {
                    if(value==null)
                        throw new ArgumentNullException("FileName");
                    string temp = value.Trim();
                    // The same trimmed name is accepted even while the stream is open. Only a
                    // different name is refused then, because the open writer keeps writing to the
                    // old file.
                    if(m_fileName == temp)
                        return ;
                    if(m_streamWriter!=null)
                        throw new InvalidOperationException(ResMgr.TextStreamIsOpen);
                    m_fileName = temp;
                }
            }
            public string Format
            {
                get
                {
                    return m_format;
                }
                set
                {
                    // The comparison comes before the null check, so assigning the current format
                    // again leaves the formatter as it is, even when it is null.
                    if(m_format == value)
                        return ;
                    if(value == null)
                        throw new ArgumentNullException("Format");
                    m_format = value;
                    // The formatter is rebuilt at once with the current separator, and a later
                    // FieldSeparator change discards it again.
                    m_formatter = new CompoundFieldFormatter(m_format, m_fieldSeparator);
                }
            }
            public string RecordName
            {
                get
                {
                    return m_selectRecordsNamed;
                }
                set
                {
                    if(value == null)
                        throw new ArgumentNullException("RecordName");
                    // The name is stored trimmed and compared exactly, and case-sensitively, with
                    // each record's Name in Publish. For example, " Measurement " selects records
                    // named "Measurement".
                    m_selectRecordsNamed = value.Trim();
                }
            }
            public string FieldSeparator
            {
                get
                {
                    return m_fieldSeparator;
                }
                set
                {
                    if(m_fieldSeparator == value)
                        return;
                    if(value == null)
                        throw new ArgumentNullException("FieldSeparator");
                    if(value.Length==0)
                        throw new ArgumentException(ResMgr.ParsingStringArgumentIsEmpty, "FieldSeparator");
                    if(value.IndexOf(c_startBrace) >= 0)
                        throw new ArgumentException(ResMgr.IllegalCharacterInString(c_startBrace), "FieldSeparator");
                    if(value.IndexOf(c_endBrace) >= 0)
                        throw new ArgumentException(ResMgr.IllegalCharacterInString(c_endBrace), "FieldSeparator");
                    if(value.IndexOf(c_alignmentSeparator) >= 0)
                        throw new ArgumentException(ResMgr.IllegalCharacterInString(c_alignmentSeparator), "FieldSeparator");
                    if(value.IndexOf(c_formatSeparator) >= 0)
                        throw new ArgumentException(ResMgr.IllegalCharacterInString(c_formatSeparator), "FieldSeparator");
                    if(value.IndexOf(c_escapeChar) >= 0)
                        throw new ArgumentException(ResMgr.IllegalCharacterInString(c_escapeChar), "FieldSeparator");
                    if(value.IndexOf(c_formatListSeparator) >= 0)
                        throw new ArgumentException(ResMgr.IllegalCharacterInString(c_formatListSeparator), "FieldSeparator");
                    m_fieldSeparator = value;
                    // Dropping the formatter makes Publish rebuild it with the new separator,
                    // whether Format was set before or after this change.
                    m_formatter = null;
                }
            }
            /// <summary>
            /// Only Open reads this value, so a change applies to the next open and not to a stream
            /// that is already open.
            /// </summary>
            public bool Overwrite
            {
                get
                {
                    return m_overwrite;
                }
                set
                {
                    m_overwrite = value;
                }
            }
        #endregion

        #region Public Methods
            /// <summary>
            /// With an empty file name this returns without opening anything, and AutoOpen then
            /// reports that as a failure.
            /// </summary>
            public void Open()
            {
                if(m_streamWriter!=null)
                    throw new InvalidOperationException(ResMgr.TextStreamIsOpen);
                if(m_fileName==null)
                    return;
                if(m_fileName.Length==0)
                    return;
                // CreateText truncates an existing file, while AppendText adds to the end of it.
                if(m_overwrite)
                    m_streamWriter = File.CreateText(m_fileName);
                else
                    m_streamWriter = File.AppendText(m_fileName);
            }
            public void Open(string fileName)
            {
                if(fileName==null)
                    throw new ArgumentNullException("fileName");
                fileName = fileName.Trim();
                if(fileName.Length == 0)
                    throw new ArgumentException(ResMgr.FileNameIsEmpty, "fileName");
                if(m_streamWriter!=null)
                    throw new InvalidOperationException(ResMgr.TextStreamIsOpen);
                FileName = fileName;
                Open();
            }
            /// <summary>
            /// Closing the file and then setting m_autoOpen back to true lets AutoOpen reopen the
            /// same file. With Overwrite true, the reopened file starts empty.
            /// </summary>
            public override void Reset()
			{
                if(m_streamWriter != null)
                {
                    try
                    {
                        Close();
                    }
                    finally
                    {
                        m_streamWriter = null;
                    }
                }
                m_autoOpen = true;
                if(m_fileName == null)
                    return;
                if(m_fileName.Length == 0)
                    return;
                // The file is reopened here at once instead of at the next Publish.
                AutoOpen();
            }
            public override void Close()
			{
                if(m_streamWriter == null)
                    return;
                try
                {
                    // Cleared before closing so a later Publish does not reopen the file. Only
                    // Reset turns automatic opening back on.
                    m_autoOpen = false;
                    m_streamWriter.Close();
                }
                finally
                {
                    m_streamWriter=null;
                }
            }
        #endregion
        #region Private and Protected Methods
            /// <summary>
            /// Returns true when a stream is open or has just been opened. The flag is cleared
            /// before Open is called, so if Open throws, later calls return false without trying
            /// again until Reset.
            /// </summary>
            private bool AutoOpen()
            {
                if(m_fileName == null)
                    return false;
                if(m_fileName.Length == 0)
                    return false;
                if(m_streamWriter != null)
                    return true;
                if(!m_autoOpen)
                    return false;
                m_autoOpen = false;
                Open();
                if(m_streamWriter == null)
                    return false;
                return true;
            }
        #endregion

        #region Overridden Public Methods
            public override void Publish(ResultsRecord record)
            {
                // AutoOpen runs before the name filter, so the file is created on the first
                // published record of any name, even one that is then skipped.
                if(!AutoOpen())
                    return;
                if(record.Name != m_selectRecordsNamed)
                    return;
                // The formatter is built here after a FieldSeparator change, or when Format still
                // holds its default value.
                if(m_formatter==null)
                    m_formatter = new CompoundFieldFormatter(m_format, m_fieldSeparator);
                string line = m_formatter.Format(record);
                m_streamWriter.WriteLine(line);
			}
		#endregion
        }
}
