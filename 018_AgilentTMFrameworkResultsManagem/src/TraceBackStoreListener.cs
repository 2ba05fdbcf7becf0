/*
 * Keeps trace output in a file that can be read back while it is still being written. Write and
 * WriteLine append text through a UTF-8 StreamWriter over a read-write FileStream, opening the
 * file on first use through AutoOpen. SaveSnapshot flushes that writer and copies the file's
 * current contents to another file. Each method that touches the writer or stream locks this
 * object, so writes, opens, closes and snapshots from several threads run one at a time.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using Agilent.TMFramework;

namespace Agilent.TMFramework.ResultsManagement
{
    internal class TraceBackStoreListener : TraceListener
    {
        #region Data Members
            private string m_fileName;
            private StreamWriter m_streamWriter;
            private FileStream m_stream;
            private bool m_autoOpen;
            private bool m_overwrite;
            /// <summary>
            /// Returned by Count and used by GetLine as the highest valid line number. Open and
            /// Close both set it to zero.
            /// </summary>
            private int m_count;
            /// <summary>
            /// Open and Close set this back to 0, and m_lastLine back to 1.
            /// </summary>
            private long m_lastPosition;
            private int m_lastLine;
        #endregion
        #region Constructors
        public TraceBackStoreListener()
        {
            Initialize();
        }
        public TraceBackStoreListener(string fileName)
        {
            if(fileName==null)
                throw new ArgumentNullException("fileName");
            fileName = fileName.Trim();
            if(fileName.Length == 0)
                throw new ArgumentException(ResMgr.FileNameIsEmpty, "fileName");
            // Initialize runs before the name is set because it resets the file name to empty.
            Initialize();
            FileName = fileName;
        }
        private void Initialize()
        {
            Name = "Backstore";
            m_streamWriter = null;
            m_stream = null;
            m_autoOpen = true;
            m_fileName = "";
            m_overwrite = true;
            m_count = 0;
            m_lastPosition = 0;
            m_lastLine = 1;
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
                    // A name equal to the current trimmed one is accepted even while the file is
                    // open. A different name throws then, because the open stream stays on the old
                    // file.
                    if(m_fileName == temp)
                        return ;
                    if(m_streamWriter!=null)
                        throw new InvalidOperationException(ResMgr.TextStreamIsOpen);
                    m_fileName = temp;
                }
            }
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
            public void Open()
            {
                lock(this)
                {
                    if(m_streamWriter!=null)
                        throw new InvalidOperationException(ResMgr.TextStreamIsOpen);
                    if(m_fileName==null)
                        return;
                    if(m_fileName.Length==0)
                        return;
                    // Read-write access is needed because SaveSnapshot reads the file back through
                    // this same stream. Create truncates an existing file, while OpenOrCreate
                    // keeps its contents so that writing can continue at the end.
                    m_stream = File.Open(m_fileName, m_overwrite ? FileMode.Create : FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    // Seek first, so the writer writes no preamble in the middle of an existing file.
                    if(m_overwrite == false)
                        m_stream.Seek(0, SeekOrigin.End);
                    // Encoding.UTF8 writes a three-byte preamble when it starts at the beginning
                    // of the stream, and SaveSnapshot skips those bytes. The 1024-character buffer
                    // means text can stay in memory until it is flushed.
                    m_streamWriter = new StreamWriter(m_stream, Encoding.UTF8, 1024);
                    m_count = 0;
                    m_lastPosition = 0;
                    m_lastLine = 1;
                }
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
            /// Closes any open file and reopens it at once. With Overwrite true, the reopened file
            /// is truncated.
            /// </summary>
            public void Reset()
			{
                lock(this)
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
                    // Called inside the lock, as by Write, so a writer cannot open the file twice.
                    AutoOpen();
                }
            }
            public override void Close()
			{
                lock(this)
                {
                    if(m_streamWriter == null)
                        return;
                    try
                    {
                        // Cleared before closing so later Write calls do not reopen the file. Only
                        // Reset turns automatic opening back on.
                        m_autoOpen = false;
                        m_streamWriter.Close();
                        m_count = 0;
                        m_lastPosition = 0;
                        m_lastLine = 1;
                    }
                    finally
                    {
                        // Both references are dropped in finally, so even if closing throws, the
                        // listener counts as closed and can be opened again.
                        m_streamWriter=null;
                        m_stream = null;
                    }
                }
            }
        #endregion
        #region Private and Protected Methods
            /// <summary>
            /// Callers hold the lock. Returns true when the writer is open or has just been opened.
            /// The flag is cleared before Open, so an open that fails is not retried on later
            /// writes until Reset.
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

        #region Public Properties
            public int Count
            {
                get
                {
                    return m_count;
                }
            }
        #endregion
        #region Public Methods
            /// <summary>
            /// Accepts only 1 through Count and returns the number itself as text. While Count is
            /// 0, every call throws.
            /// </summary>
            private string GetLine(int lineNumber)
            {
                string line;
                lock(this)
                {
                    if((lineNumber < 1) || (lineNumber > m_count))
                        throw new ArgumentOutOfRangeException("lineNumber");
                    line = lineNumber.ToString();
                }
                return line;
            }
            public void SaveSnapshot(string fileName)
            {
                if(fileName==null)
                    throw new ArgumentNullException("fileName");
                fileName = fileName.Trim();
                if(fileName.Length == 0)
                    throw new ArgumentException(ResMgr.FileNameIsEmpty, "fileName");
                lock(this)
                {
                    // The target file is created and truncated before the writer is checked, so
                    // with no open trace file it is left empty.
                    using (StreamWriter sw=new StreamWriter(fileName, false, Encoding.UTF8))
                    {
                        if(m_streamWriter==null)
                            return ;
                        // Flushing pushes the writer's buffered text into the stream, so the copy
                        // holds everything written so far.
                        m_streamWriter.Flush();
                        // The write position is saved and then restored in finally, so later
                        // writes continue at the end of the file instead of where the copy stopped
                        // reading.
                        long myPosition = m_stream.Position;
                        try
                        {
                            byte[] buffer = new byte[1024];
                            // Offset 3 skips the UTF-8 preamble that the writer put at the start
                            // of the file, so it is not copied as text.
                            m_stream.Seek(3,SeekOrigin.Begin);
                            int charRead = m_stream.Read(buffer, 0, 1024);
                            // Reads until Read returns 0 at the end of the file, converting each
                            // chunk of up to 1024 bytes to text.
                            while(charRead>0)
                            {                           
                                sw.Write(Encoding.UTF8.GetString(buffer, 0, charRead));
                                charRead = m_stream.Read(buffer, 0, 1024);
                            }
                        }
                        finally
                        {
                            m_stream.Seek(myPosition, SeekOrigin.Begin);
                            sw.Close();
                        }
                    }
                }
            }
		#endregion

		#region Overridden Public Methods
            public override void Write(string message)
            {
                // The open and the write share the lock, so Close on another thread cannot set the
                // writer to null in between, and two first writers cannot both open.
                lock(this)
                {
                    if(!AutoOpen())
                        return;
                    m_streamWriter.Write(message);
                }
            }
            /// <summary>
            /// Uses the same lock and AutoOpen sequence as Write and adds a line terminator.
            /// </summary>
            public override void WriteLine(string message)
            {
                lock(this)
                {
                    if(!AutoOpen())
                        return;
                    m_streamWriter.WriteLine(message);
                }
            }
        #endregion
    }
}
