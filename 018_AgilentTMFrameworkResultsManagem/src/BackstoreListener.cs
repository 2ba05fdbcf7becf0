using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;

namespace Agilent.TMFramework.ResultsManagement
{
	#region public class BackstoreListener : ResultsListener
	/// <summary>
	/// Writes <see cref="ResultsRecord"/>s to an XML data file.  Records can be
	/// replayed at a later time, causing the records to be presented to the
	/// <see cref="Results"/> manager.
	/// </summary>
	public class BackstoreListener : ResultsListener
	{
		#region private const string elements

		// XML elements
		private const string c_sessionElement = "Session";
		private const string c_expandedAttribute = "Expanded";
		private const string c_recordElement = "Record";
		private const string c_fieldElement = "Field";
		private const string c_nameAttribute = "name";
		private const string c_typeAttribute = "type";
		private const string c_valueAttribute = "value";
		private const string c_timestampAttribute = "timestamp";
		private const string c_filenameAttribute = "filename";
		private const string c_trueValue = "true";
		private const string c_falseValue = "false";
		private const int c_linesPerBlock = 512;
		/// <summary>
		/// A null listener value stands for every registered listener.
		/// </summary>
		private const ResultsListener c_allListeners = null;

		#endregion

		private delegate void UpdateProgressDelegate (long lines);
		private delegate void FinishedProgressDelegate (Exception ex);

		#region private static string[] s_decorationNames

		/// <summary>
		/// Default decoration names.
		/// </summary>
		private static string[]
			s_decorationNames = null;

		#endregion
		#region private static long s_estimatedBytesPerLine

		/// <summary>
		/// A rough estimate for number of bytes per record or sub-record.
		/// </summary>
		private static long
			s_estimatedBytesPerLine = 30;

		#endregion
		#region private ResultsReplayProgressDialog m_progressDialog

		/// <summary>
		/// For replaying, a progress dialog to display during the process
		/// </summary>
		private ResultsReplayProgressDialog
			m_progressDialog = null;

		#endregion
		#region private UpdateProgressDelegate m_updateProgressDelegate

		/// <summary>
		/// A delegate for updating the progress dialog.
		/// </summary>
		private UpdateProgressDelegate
			m_updateProgressDelegate = null;

		#endregion
		#region private FinishedProgressDelegate m_finishedProgressDelegate

		/// <summary>
		/// A delegate for closing the progress dialog.
		/// </summary>
		private FinishedProgressDelegate
			m_finishedProgressDelegate = null;

		#endregion

		#region private string m_fileName

		/// <summary>
		/// Path to the results file.
		/// </summary>
		private string
			m_fileName;

		#endregion
		#region private XmlTextWriter m_xmlWriter

		/// <summary>
		/// Writes results to an xml text stream.
		/// </summary>
		private XmlTextWriter
			m_xmlWriter;

		#endregion
		#region private FileStream m_xmlStream

		/// <summary>
		/// Writes <see cref="ResultsRecord"/>s to an XML file.
		/// </summary>
		private FileStream
			m_xmlStream;

		#endregion
		#region private long m_recordsSaved

		/// <summary>
		/// Remember the number of <see cref="ResultsRecords"/ is has received.
		/// </summary>
		private long
			m_recordsSaved;

		#endregion
		#region private bool m_autoOpen

		/// <summary>
		/// True to auto-open the backstore when the first results comes in.
		/// </summary>
		private bool
			m_autoOpen;

		#endregion
		#region private bool m_compress

		/// <summary>
		/// True to compress file size by eliminating some truly non-essential elements.
		/// </summary>
		private bool
			m_compress;

		#endregion
		#region private object m_syncObject

		/// <summary>
		/// Synchronizes operations.
		/// </summary>
		private object
			m_syncObject;

		#endregion

		#region private void Initialize ()

		/// <summary>
		/// Initializes members of the object.
		/// </summary>
		private void Initialize ()
		{
			Name = "Backstore";
			m_fileName = string.Empty;
			m_xmlWriter = null;
			m_xmlStream = null;
			m_recordsSaved = 0;
			m_autoOpen = true;
			m_compress = true;
			m_syncObject = new object ();
			// The names are shared by all instances and are created only by the first one.
			if (s_decorationNames == null)
			{
				s_decorationNames = new string[]
					{
					"Decade",
					"IntegerFormat",
					"Prefix",
					"Scaled",
					"SignificantDigits",
					"StringFormat",
					"Units",
					"Unscaled"
					};
			}
			m_progressDialog = null;
			m_updateProgressDelegate = new UpdateProgressDelegate (UpdateProgressDialog);
			m_finishedProgressDelegate = new FinishedProgressDelegate (CloseProgressDialog);
			m_exceptionDuringReplay = null;
		}

		#endregion

		#region public BackstoreListener()

		/// <summary>
		/// Initialize members of the listener..
		/// </summary>
		public BackstoreListener ()
		{
			Initialize ();
		}

		#endregion
		#region public BackstoreListener(FileName value)

		/// <summary>
		/// Initializes the results listener and sets the <see cref="FileName"/>.
		/// </summary>
		/// <param name="fileName">Sets the <see cref="FileName"/> property.</param>
		/// <exception cref="ArgumentException"><paramref name="fileName"/> is null or empty.</exception>
		public BackstoreListener (string fileName)
		{
			// Names are trimmed before use. A null name and an all-blank name are rejected with
			// different exception types.
			if (fileName == null)
			{
				throw new ArgumentNullException ("fileName");
			}
			fileName = fileName.Trim ();
			if (fileName.Length == 0)
			{
				throw new ArgumentException (ResMgr.FileNameIsEmpty, "fileName");
			}
			Initialize ();
			FileName = fileName;
		}

		#endregion

		#region public string FileName

		/// <summary>
		/// Gets or sets the name of the data file to create.
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is null.</exception>
		public string FileName
		{
			get
			{
				return m_fileName;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException ("FileName");
				}

				string temp = value.Trim ();
				if (m_fileName == value)
				{
					// value is identical to current value
					return;
				}
				// value is different

				// first, make sure stream is closed
				if (m_xmlWriter != null)
				{
					throw new InvalidOperationException (ResMgr.XmlStreamIsOpen);
				}

				m_fileName = temp;
			}
		}

		#endregion
		#region public bool Compress

		/// <summary>
		/// True to compress file size by eliminating some truly non-essential information.
		/// </summary>
		public bool Compress
		{
			get {return m_compress;}
			set
			{
				// first, make sure stream is closed
				if (m_xmlWriter != null)
				{
					throw new InvalidOperationException (ResMgr.XmlStreamIsOpen);
				}
				
				m_compress = value;
			}
		}

		#endregion
		#region public long ResultsRecordsSaved

		/// <summary>
		/// Gets the number of results records to send.
		/// </summary>
		public long ResultsRecordsSaved
		{
			get
			{
				// Need to flush to ensure even buffered results records are in the file
				if (m_xmlWriter != null)
				{
					m_xmlWriter.Flush ();
				}
				return m_recordsSaved;
			}
		}

		#endregion

		#region public void Open()

		/// <summary>
		/// Opens the listener for writing results records to the <see cref="FileName"/>.
		/// </summary>
		/// <exception cref="InvalidOperationException">Listener is already open.</exception>
		public void Open ()
		{
			lock (m_syncObject)
			{
				InternalOpen ();
			}
		}


		#endregion
		#region public void Open(string fileName)

		/// <summary>
		/// Opens the listener for writing results records to the file named <paramref name="fileName"/>.
		/// </summary>
		/// <exception cref="ArgumentException"><paramref name="fileName"/> is null or empty.</exception>
		/// <exception cref="InvalidOperationException">Listener is already open.</exception>
		/// <param name="fileName">A new file for writing the results records.</param>
		public void Open (string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException ("fileName");
			}
			fileName = fileName.Trim ();
			if (fileName.Length == 0)
			{
				throw new ArgumentException (ResMgr.FileNameIsEmpty, "fileName");
			}

			lock (m_syncObject)
			{
				// Insure not already open
				if (m_xmlWriter != null)
				{
					throw new InvalidOperationException (ResMgr.XmlStreamIsOpen);
				}

				FileName = fileName;
				InternalOpen ();
			}
		}


		#endregion


		#region public override void Reset()

		/// <summary>
		/// Resets the writer to its initial state after closing any open results file.
		/// </summary>
		public override void Reset()
		{
			lock (m_syncObject)
			{
				// Auto-open is held off while the current file is closed, so a record arriving in
				// between cannot reopen it.
				m_autoOpen = false;
				if (m_xmlWriter != null)
				{
					try
					{
						Close ();
					}
					finally
					{
						m_xmlWriter = null;
					}
				}
				if ((m_fileName == null) || (m_fileName.Length == 0))
				{
					m_autoOpen = true;	// won't happen unless m_fileName is modified
					return;
				}
				try
				{
					InternalOpen ();
					m_autoOpen = false;	// keep open, if possible
				}
				finally
				{
					m_autoOpen = false;	// avoid reopening
				}
			}
		}

		#endregion

		#region public override void Close()

		/// <summary>
		/// Closes the results file if it is open.
		/// </summary>
		public override void Close ()
		{
			lock (m_syncObject)
			{
				if (m_xmlWriter == null)
				{
					return;
				}

				try
				{
					// Closing clears auto-open, so later records are not written into a freshly
					// truncated file.
					m_autoOpen = false;		// make sure not to reopen
					m_xmlWriter.WriteEndDocument ();
					m_xmlWriter.Close ();
				}
				finally
				{
					m_xmlWriter = null;
					m_xmlStream = null;
				}
			}
		}

		#endregion

		#region public void SaveSnapshot(string fileName)

		/// <summary>
		/// Flush but keep the backstore open
		/// </summary>
		public void SaveSnapshot (string fileName)
		{
			// validate parameters
			if (fileName == null)
			{
				throw new ArgumentNullException ("fileName");
			}
			fileName = fileName.Trim ();
			if (fileName.Length == 0)
			{
				throw new ArgumentException (ResMgr.FileNameIsEmpty, "fileName");
			}

			// passed test, get to work
			lock (m_syncObject)
			{
				using (StreamWriter snapshot = new StreamWriter (fileName, false, System.Text.Encoding.UTF8))
				{
					if (m_xmlWriter == null)
					{
						return;
					}
					m_xmlWriter.Flush ();
					long oldPosition = m_xmlStream.Position;
					try
					{
						// copy the bytes of the session to the snapshot
						m_xmlStream.Seek (3, SeekOrigin.Begin);		// 3 == "\xEF\xBB\xBF" end of UTF8 encoding
						int bytesPerBlock = 1024;
						byte[] buffer = new byte[bytesPerBlock];
						int bytesRead = m_xmlStream.Read (buffer, 0, bytesPerBlock);
						while (bytesRead > 0)
						{
							snapshot.Write (System.Text.Encoding.UTF8.GetString (buffer, 0, bytesRead));
							bytesRead = m_xmlStream.Read (buffer, 0, bytesPerBlock);
						}
						// and make sure the snapshot is valid XML
						snapshot.WriteLine ();
						snapshot.WriteLine ("</" + c_sessionElement + ">");
					}
					finally
					{
						// put things back the way they were
						m_xmlStream.Seek (oldPosition, SeekOrigin.Begin);
						snapshot.Close ();
					}
				}
			}
		}
		#endregion

		#region private bool AutoOpen()

		/// <summary>
		/// Insures the receiver is ready to receive <see cref="ResultsRecord"/>s.
		/// </summary>
		/// <returns><b>true</b> if the listener is open.</returns>
		/// <exception cref="InvalidOperationException"><see cref="FileName"/> isn't set.</exception>
		private bool AutoOpen()
		{
			if (m_fileName == null)
			{
				return false;
			}
			if (m_fileName.Length == 0)
			{
				return false;
			}
			if (m_xmlWriter != null)
			{
				return true;
			}
			if (!m_autoOpen)
			{
				return false;
			}

			// Auto-open is tried only once. If it fails or the file is later closed, records are
			// dropped until Open or Reset is called.
			m_autoOpen = false;
			InternalOpen ();
			if (m_xmlWriter == null)
			{
				return false;
			}
			return true;
		}

		#endregion
		#region private void InternalOpen ()

		/// <summary>
		/// Opens the listener without checking whether it's already open.
		/// </summary>
		/// <exception cref="InvalidOperationException">Listener is already open.</exception>
		private void InternalOpen ()
		{
			if (m_xmlWriter != null)
			{
				throw new InvalidOperationException (ResMgr.XmlStreamIsOpen);
			}

			if (m_fileName == null)
			{
				return;
			}
			if (m_fileName.Length == 0)
			{
				return;
			}
			m_xmlStream = File.Open (m_fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
			// The file is truncated because OpenOrCreate keeps existing bytes. Otherwise a shorter
			// new session would leave stale tail data after it.
			m_xmlStream.SetLength (0);
			m_xmlWriter = new XmlTextWriter (m_xmlStream, System.Text.Encoding.UTF8);
			m_xmlWriter.Formatting = Formatting.Indented;
			m_xmlWriter.WriteStartDocument ();

			// Open up the root element
			m_xmlWriter.WriteStartElement (c_sessionElement);
			m_xmlWriter.WriteAttributeString (c_timestampAttribute, XmlConvert.ToString (DateTime.Now));
			// The Expanded attribute is the inverse of Compress. The reader treats a missing
			// attribute as compressed, and accepts only true or false in any case.
			string s = c_trueValue;
			if (m_compress)
			{
				s = c_falseValue;
			}
			m_xmlWriter.WriteAttributeString (c_expandedAttribute, s);
			m_recordsSaved = 0;
		}

		#endregion
		#region private void WriteResultFieldItem(ResultField field)

		/// <summary>
		/// Writes a <see cref="ResultField"/> that has no sub-fields using XML.
		/// </summary>
		/// <param name="field">The <see cref="ResultField"/> to record.</param>
		private void WriteResultFieldItem (ResultField field)
		{
			object fieldValue = field.Value;

			// Elements
			if (m_compress)
			{
				// In compressed form, the field name becomes the element name. EncodeName escapes
				// characters that are not valid in XML names, and the reader reverses this with
				// DecodeName.
				m_xmlWriter.WriteStartElement (XmlConvert.EncodeName (field.Name));
			}
			else
			{
				m_xmlWriter.WriteStartElement (c_fieldElement);
				m_xmlWriter.WriteAttributeString (c_nameAttribute, field.Name);
			}

			// Attributes common to compressed and uncompressed files
			try
			{
				TypeConverter tc = TypeDescriptor.GetConverter (fieldValue.GetType ());
				m_xmlWriter.WriteAttributeString (c_valueAttribute, tc.ConvertToString (fieldValue));
			}
			catch
			{
				m_xmlWriter.WriteAttributeString (c_valueAttribute, fieldValue.ToString());
			}

			// Attributes appropriate for compressed files
			if (m_compress)
			{
				// In compressed form, strings carry no type attribute. On reading, a missing type
				// produces a string field value.
				if (!(fieldValue is string))
				{
					// Insure compatibility of Framework 1.0 and 1.1 encodings
					if (fieldValue.GetType().Namespace == "System")
					{
						m_xmlWriter.WriteAttributeString (c_typeAttribute, fieldValue.GetType ().Name.ToString ());
					}
					else if (fieldValue.GetType().Namespace == "Agilent.TMFramework.ResultsManagement")
					{
						m_xmlWriter.WriteAttributeString (c_typeAttribute, fieldValue.GetType ().Name.ToString ());
					}
					else
					{
						m_xmlWriter.WriteAttributeString (c_typeAttribute, fieldValue.GetType ().FullName.ToString ());
					}
				}
			}
			else
			{
				m_xmlWriter.WriteAttributeString (c_typeAttribute, fieldValue.GetType ().ToString ());
			}
			m_xmlWriter.WriteEndElement ();
		}

		#endregion
		#region private void WriteResultSubfields(ResultField field)

		/// <summary>
		/// Traverses each <see cref="ResultField"/> and writes it as part of recursive element.
		/// </summary>
		/// <param name="field">The <see cref="ResultField"/> to traverse</param>
		private void WriteResultSubfields (ResultField field)
		{
			if (field.HasSubfields)
			{
				// Field has sub-fields, recursively call for each
				if (m_compress)
				{
					m_xmlWriter.WriteStartElement (XmlConvert.EncodeName (field.Name));
				}
				else
				{
					m_xmlWriter.WriteStartElement (c_fieldElement);
					m_xmlWriter.WriteAttributeString (c_nameAttribute, field.Name);
				}
				foreach (ResultField field2 in field.Subfields)
				{
					WriteResultSubfields (field2);
				}
				m_xmlWriter.WriteEndElement ();
			}
			else
			{
				// Write out the item as appropriate for type
				WriteResultFieldItem (field);
			}
		}

		#endregion
		#region public override void Publish(ResultsRecord record)

		/// <summary>
		/// Listens for results records from the <see cref="Results"/> manager.
		/// Records are written to the current results file.
		/// </summary>
		/// <param name="record">A descriptor of a data record.</param>
		public override void Publish (ResultsRecord record)
		{
			lock (m_syncObject)
			{
				// Keep track of amount published so far
				m_recordsSaved++;

				// Make sure we are ready to receive
				if (!AutoOpen ())
				{
					return;
				}

				// Write out each element
				if (m_compress)
				{
					m_xmlWriter.WriteStartElement (XmlConvert.EncodeName (record.Name));
				}
				else
				{
					m_xmlWriter.WriteStartElement (c_recordElement);
					m_xmlWriter.WriteAttributeString (c_nameAttribute, record.Name);
				}
				m_xmlWriter.WriteAttributeString (c_timestampAttribute, XmlConvert.ToString (record.Published));

				// Decompose the report elements and write out as appropriate
				foreach (ResultField field in record.Fields)
				{
					WriteResultSubfields (field);
				}

				m_xmlWriter.WriteEndElement ();
			}
		}

		#endregion

		#region public void Replay(string fileName)

		/// <summary>
		/// Replays the specified results file without preserving timing.
		/// </summary>
		/// <param name="fileName">The results file to replay.</param>
		/// <exception cref="ArgumentException"><paramref name="fileName"/> is null or empty.</exception>
		public void Replay (string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException ("fileName");
			}
			fileName = fileName.Trim ();
			if (fileName.Length == 0)
			{
				throw new ArgumentException (ResMgr.FileNameIsEmpty, "fileName");
			}

			// Run it synchronously
			Player player = new Player (fileName, null, false);
			player.Play ();
		}

		#endregion
		#region public void Replay(string fileName, bool preserveTiming)

		/// <summary>
		/// Replays the specified results file with optional timing preservation.
		/// </summary>
		/// <param name="fileName">The results file to replay.</param>
		/// <param name="preserveTiming"><b>true</b> to preserve, <b>false</b> to ignore.</param>
		/// <exception cref="ArgumentException"><paramref name="fileName"/> is null or empty.</exception>
		public void Replay (string fileName, bool preserveTiming)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException ("fileName");
			}
			fileName = fileName.Trim ();
			if (fileName.Length == 0)
			{
				throw new ArgumentException (ResMgr.FileNameIsEmpty, "fileName");
			}

			// Run it synchronously
			Player player = new Player (fileName, null, preserveTiming);
			player.Play ();
		}

		#endregion
		#region public void Replay(string fileName, ResultsListener[] listeners)

		/// <summary>
		/// Replays the specified results file without timing, to specified listeners.
		/// </summary>
		/// <param name="fileName">The results file to replay.</param>
		/// <param name="listeners">The results listeners.</param>
		/// <exception cref="ArgumentException"><paramref name="fileName"/> is null or empty.</exception>
		public void Replay (string fileName, ResultsListener[] listeners)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException ("fileName");
			}
			fileName = fileName.Trim ();
			if (fileName.Length == 0)
			{
				throw new ArgumentException (ResMgr.FileNameIsEmpty, "fileName");
			}
			if (listeners == null)
			{
				throw new ArgumentNullException ("listeners");
			}

			// Run it synchronously
			Player player = new Player (fileName, listeners, false);
			player.Play ();
		}

		#endregion
		#region public void Replay(string fileName, ResultsListener[] listeners, bool preserveTiming)

		/// <summary>
		/// Replays the specified results file with optional timing preservation, 
		/// to specified listeners.
		/// </summary>
		/// <param name="fileName">The results file to replay.</param>
		/// <param name="listeners">The results listeners.</param>
		/// <param name="preserveTiming"><b>true</b> to preserve, <b>false</b> to ignore.</param>
		/// <exception cref="ArgumentException"><paramref name="fileName"/> is null or empty.</exception>
		public void Replay (string fileName, ResultsListener[] listeners, bool preserveTiming)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException ("fileName");
			}
			fileName = fileName.Trim ();
			if (fileName.Length == 0)
			{
				throw new ArgumentException (ResMgr.FileNameIsEmpty, "fileName");
			}
			if (listeners == null)
			{
				throw new ArgumentNullException ("listener");
			}

			// Run it synchronously
			Player player = new Player (fileName, listeners, preserveTiming);
			player.Play ();
		}

		#endregion

		#region public bool Replay(string fileName, ResultsListener[] listeners, bool preserveTiming, IWin32Window progressOwner)

		/// <summary>
		/// Replay the results.  If the file is large, do it asynchronously.
		/// </summary>
		/// <param name="fileName">File name</param>
		/// <param name="listeners">Listeners</param>
		/// <param name="preserveTiming">Preserve report timing</param>
		/// <param name="progressOwner">Owner of progress dialog.  If retried for larger files.</param>
		/// <returns>true if not aborted</returns>
		public bool Replay(string fileName, ResultsListener[] listeners, bool preserveTiming, IWin32Window progressOwner)
		{
			// validate
			if (fileName == null)
			{
				throw new ArgumentNullException ("fileName");
			}
			fileName = fileName.Trim ();
			if (fileName.Length == 0)
			{
				throw new ArgumentException (ResMgr.FileNameIsEmpty, "fileName");
			}
			if (listeners == null)
			{
				throw new ArgumentNullException ("listener");
			}
			if (progressOwner == null)
			{
				throw new ArgumentNullException ("progressOwner");
			}

			bool aborted = false;
			m_exceptionDuringReplay = null;

			Player player = new Player (fileName, listeners, preserveTiming,
				m_updateProgressDelegate, m_finishedProgressDelegate);
			// start with an estimate
			long estimatedLines = player.Length / s_estimatedBytesPerLine;
			// Only files estimated at more than five progress blocks (2560 lines) get a worker
			// thread and a dialog. With the starting estimate of 30 bytes per line, that means
			// files over about 76,800 bytes. Smaller files replay on the calling thread with no
			// dialog.
			if (estimatedLines > c_linesPerBlock * 5)
			{
				// For long files, start and monitor a player on a worker thread
				Thread workerThread = new Thread (new ThreadStart (player.Play));
				workerThread.Name = "Replay Results";
				workerThread.Priority = ThreadPriority.Normal;
				workerThread.IsBackground = true;
				// Show the progress
				m_progressDialog = new ResultsReplayProgressDialog (0, (int)estimatedLines / c_linesPerBlock);
				try
				{
					workerThread.Start ();
					m_progressDialog.ShowDialog (progressOwner);
					// indicate abort to player
					if (m_progressDialog.DialogResult == DialogResult.Cancel)
					{
						player.AbortReplay ();
						// allow workerThread to shutdown gracefully...
						for (int i = 1; i < 20; i++)		// for various lengths of time...
						{
							Thread.Sleep (100);				// give it time to shutdown...
							if (!workerThread.IsAlive)		// until it finishes cleanly
							{
								break;						// 'nuff waiting then...
							}
						}
						// worker thread not completing gracefully...
						if (workerThread.IsAlive)
						{
							// interrupt
							workerThread.Interrupt ();
							for (int i = 1; i < 20; i++)		// for various lengths of time...
							{
								Thread.Sleep (100);				// give it time to shutdown...
								if (!workerThread.IsAlive)		// until it finishes cleanly
								{
									break;						// 'nuff waiting then...
								}
							}
							// abort
							if (workerThread.IsAlive)
							{
								workerThread.Abort ();
							}
							// damn the torpedos
							Thread.Sleep (500);
						}
						// Any exception from a cancelled replay is discarded. The return value of
						// false reports the abort instead.
						m_exceptionDuringReplay = null;
						aborted = true;
					}
				}
				finally
				{
					m_progressDialog.Dispose ();
					m_progressDialog = null;
				}
			}
			else
			{
				// small files, run entirely on the calling thread.
				player.Play ();
			}
			if (m_exceptionDuringReplay != null)
			{
				throw m_exceptionDuringReplay;
			}
			return !aborted;
		}


		#endregion
		#region private void UpdateProgressDialog(long lines)

		/// <summary>
		/// Update the progress dialog, if there is one.
		/// </summary>
		private void UpdateProgressDialog (long lines)
		{
			if (m_progressDialog == null)
			{
				return;
			}
			// Progress arrives from the worker thread. The call is marshalled back onto the
			// dialog's UI thread before the control is touched.
			if (m_progressDialog.InvokeRequired)
			{
				m_progressDialog.Invoke (m_updateProgressDelegate, new object[]{lines});
				return;
			}
			// convert lines to approximate value accounting for multiple lines per block
			int value = (int) lines / c_linesPerBlock;
			m_progressDialog.Value = value;
		}

		#endregion
		#region private void CloseProgressDialog(Exception ex)

		/// <summary>
		/// Close the progress dialog, if there is one
		/// </summary>
		private void CloseProgressDialog (Exception ex)
		{
			// The exception is stored before the dialog check. The UI thread rethrows it after
			// ShowDialog returns, and in the small-file path it is rethrown with no dialog at all.
			m_exceptionDuringReplay = ex;
			if (m_progressDialog == null)
			{
				return;
			}
			// BeginInvoke is used here, unlike the Invoke for progress, so the worker does not
			// block while the UI thread closes the dialog and then waits on the worker.
			if (m_progressDialog.InvokeRequired)
			{
				m_progressDialog.BeginInvoke (m_finishedProgressDelegate, new object[]{ex});
				return;
			}
			// Setting OK distinguishes a normal finish from the user's Cancel, which Replay checks
			// to decide whether to abort.
			m_progressDialog.DialogResult = DialogResult.OK;
			m_progressDialog.Close ();
		}

		#endregion

		#region private System.Exception m_exceptionDuringReplay = null;

		/// <summary>
		/// An exception that occurred during the replay process.
		/// </summary>
		private System.Exception
			m_exceptionDuringReplay = null;

		#endregion

		#region private class Player

		/// <summary>
		/// Incapsulates the behaviors of playing a backstore.
		/// </summary>
		private class Player
		{
			#region private void Initialize(string fileName)

			/// <summary>
			/// Initializes the object.
			/// </summary>
			/// <param name="fileName">The path to the results file.</param>
			private void Initialize (string fileName)
			{
				// Validate parameters
				if (fileName == null)
				{
					throw new ArgumentNullException ("fileName");
				}
				fileName = fileName.Trim ();
				if (fileName.Length == 0)
				{
					throw new ArgumentException (ResMgr.FileNameIsEmpty, "fileName");
				}

				m_xmlReader = null;
				m_fileName = fileName;
				m_listeners = null;
				m_preserveTiming = false;
				m_context = new Stack ();
				m_updateProgressDelegate = null;
				m_finishedProgressDelegate = null;
				m_lastSize = 0;
				m_lastLine = 0;
				m_abort = false;
			}

			#endregion

			#region public Player(string fileName)

			/// <summary>
			/// Initializes the object.
			/// </summary>
			/// <param name="fileName">The path to the results file.</param>
			public Player (string fileName)
			{
				Initialize (fileName);
			}

			#endregion
			#region public Player(string fileName, bool preserveTiming)

			/// <summary>
			/// Initializes the object.
			/// </summary>
			/// <param name="fileName">The path to the results file.</param>
			public Player (string fileName, bool preserveTiming)
			{
				Initialize (fileName);
				m_preserveTiming = preserveTiming;
			}

			#endregion
			#region public Player(string fileName, ResultsListener[] listeners)

			/// <summary>
			/// Initializes the object with alternate <paramref name="listeners"/>.
			/// </summary>
			/// <param name="fileName">The path to the results file.</param>
			/// <param name="listeners">Alternate listeners for the results, or null for the current <see cref="Results"/> collection.</param>
			public Player (string fileName, ResultsListener[] listeners)
			{
				Initialize (fileName);
				m_listeners = listeners;
			}

			#endregion
			#region public Player(string fileName, ResultsListener[] listeners, bool preserveTiming)

			/// <summary>
			/// Initializes the object with alternate <paramref name="listeners"/> and optional timing preservation.
			/// </summary>
			/// <param name="fileName">The path to the results file.</param>
			/// <param name="listeners">Alternate listeners for the results, or null for the current <see cref="Results"/> collection.</param>
			/// <param name="preserveTiming"><b>true</b> to preserve, <b>false</b> to ignore.</param>
			public Player (string fileName, ResultsListener[] listeners, bool preserveTiming)
			{
				Initialize (fileName);
				m_listeners = listeners;
				m_preserveTiming = preserveTiming;
			}

			#endregion
			#region public Player(string fileName, ResultsListener[] listeners, bool preserveTiming, UpdateProgressDelegate progressDelegate, FinishedProgressDelegate finishedDelegate)

			/// <summary>
			/// Initializes the object with alternate <paramref name="listeners"/> and optional timing preservation.
			/// </summary>
			/// <param name="fileName">The path to the results file.</param>
			/// <param name="listeners">Alternate listeners for the results, or null for the current <see cref="Results"/> collection.</param>
			/// <param name="preserveTiming"><b>true</b> to preserve, <b>false</b> to ignore.</param>
			/// <param name="progressDelegate">Delegate for updating progress</param>
			/// <param name="finishedDelegate">Delegate for shutting down progress dialog.</param>
			public Player (string fileName, ResultsListener[] listeners, bool preserveTiming,
				UpdateProgressDelegate progressDelegate, FinishedProgressDelegate finishedDelegate)
			{
				Initialize (fileName);
				m_listeners = listeners;
				m_preserveTiming = preserveTiming;
				m_updateProgressDelegate = progressDelegate;
				m_finishedProgressDelegate = finishedDelegate;
			}

			#endregion


			#region public long Length

			/// <summary>
			/// The length of the results file.
			/// </summary>
			public long Length
			{
				// A missing or unreadable file reports length 0, so it takes the small-file path
				// and the error surfaces from Play.
				get
				{
					if (m_fileName == null)
					{
						return 0;
					}
					try
					{
						FileInfo fi = new FileInfo (m_fileName);
						return fi.Length;
					}
					catch
					{
						return 0;
					}
				}
			}

			#endregion
			#region public long LineNumber

			/// <summary>
			/// The current record number (line number) being read from XML file
			/// </summary>
			public long LineNumber
			{
				// The last line is kept after the reader closes, so the position stays available
				// after an error.
				get
				{
					if (m_xmlReader == null)
					{
						return m_lastLine;
					}
					return m_xmlReader.LineNumber;
				}
			}

			#endregion


			#region private ResultField CreateField(string name, string valueText, string typeName)

			/// <summary>
			/// Creates a <see cref="ResultField"/> to be added to a <see cref="ResultsRecord"/>.
			/// </summary>
			/// <param name="name">Name of the field</param>
			/// <param name="valueText">Text of a serialized install.</param>
			/// <param name="typeName">Fully qualified type name of serialized object.</param>
			/// <returns></returns>
			private ResultField CreateField(string name, string valueText, string typeName)
			{
				// first create a type converter
				try
				{
					Type valueType = null;
					TypeConverter tc = null;
					try
					{
						// try it as it is.  works for everything created by 2.0 writer
						if (valueType == null)
							valueType = Type.GetType (typeName);
						// try with "System". prepended.  works for system primatives such
						// as numbers and strings created with writer 1.1
						if (valueType == null)
							valueType = Type.GetType ("System." + typeName);
						// try with "Agilent.TMFramework.ResultsManagement." prepended
						if (valueType == null)
							valueType = Type.GetType("Agilent.TMFramework.ResultsManagement." + typeName);
						// valueType null will cause next exception below
						tc = TypeDescriptor.GetConverter(valueType);
					}
					catch(Exception ex)
					{
						// create appropriate exception based upon where exception occurred
						throw new XmlException (ResMgr.ValueTypeError(name, m_xmlReader.LineNumber, m_xmlReader.LinePosition), ex);
					}

					// now that we have a type converter, convert the string to the actual field value
					object fieldValue = tc.ConvertFromString (valueText);

					// done...
					ResultField field = ResultField.RawPerformanceNew(ResultNames.Add(name), fieldValue);
					return field;
				}
				catch(Exception ex)
				{
					// create appropriate exception based upon where exception occurred
					throw new XmlException (ResMgr.ValueTypeError(name, m_xmlReader.LineNumber, m_xmlReader.LinePosition), ex);
				}
			}

			#endregion
			#region private ResultField ReadField(bool compressed)

			/// <summary>
			/// Reads one field, whether simple or complex.
			/// </summary>
			/// <param name="compressed"><b>true</b> when in compressed format.</param>
			/// <returns>The corresponding <see cref="ResultField"/>.</returns>
			private ResultField ReadField(bool compressed)
			{
				// Read element name
				string elementName = m_xmlReader.Name;
				string fieldName = string.Empty;
				if (compressed)
				{
					fieldName = XmlConvert.DecodeName (elementName);
				}
				else
				{
					// Make sure it's correct
					if (m_xmlReader.Name != c_fieldElement)
					{
						throw new SerializationException (ResMgr.ElementNotExpected(m_xmlReader.Name, c_fieldElement, m_xmlReader.LineNumber, m_xmlReader.LinePosition));
					}

					// Get the name attribute
					fieldName = m_xmlReader.GetAttribute (c_nameAttribute);
					if (fieldName == null)
					{
						throw new SerializationException (ResMgr.AttributeMissing(c_nameAttribute,  m_xmlReader.LineNumber, m_xmlReader.LinePosition));
					}
				}

				// If it isn't complex, the value is right there...
				string fieldValueText = m_xmlReader.GetAttribute (c_valueAttribute);
				if (fieldValueText != null)
				{
					ResultField field = null;

					// See if it's a custom value type
					string typeName = m_xmlReader.GetAttribute (c_typeAttribute);
					if (typeName == null)
					{
						// instantiate a field from the name, and the value.
						field = ResultField.RawPerformanceNew(ResultNames.Add(fieldName), fieldValueText);
					}
					else
					{
						// create a custom value type
						field = CreateField (fieldName, fieldValueText, typeName);
					}

					// done...
					m_xmlReader.ReadStartElement ();
					return field;
				}

				// Otherwise, this is complex, and has subfields within
				// read subfields into a field list
				ModifiableResultFieldList fieldList = ModifiableResultFieldList.New();

				m_xmlReader.ReadStartElement ();
				m_xmlReader.MoveToContent();
				while(m_xmlReader.NodeType != XmlNodeType.EndElement)
				{
					if(m_xmlReader.NodeType == XmlNodeType.Element)
					{
						ResultField readSubField = ReadField(compressed);
						fieldList.Add(readSubField);
					}
				}
				m_xmlReader.ReadEndElement();

				// with subfield list created, create the complex field
                ResultField field2 = ResultField.RawPerformanceNew(ResultNames.Add(fieldName), fieldList);
				return field2;
			}

			#endregion
			#region private ResultsRecord ReadRecord(bool compressed)

			/// <summary>
			/// Reads one <see cref="ResultsRecord"/> from the current node of 
			/// an open <see cref="XmlTextReader"/> for complex results.
			/// </summary>
			/// <param name="compressed"><b>true</b> if fields are in compressed format.</param>
			/// <returns></returns>
			private ResultsRecord ReadRecord(bool compressed)
			{
				// Read record name
				string elementName = m_xmlReader.Name;
				string recordName = string.Empty;
				// IsEmptyElement must be read before ReadStartElement moves the reader off the
				// record element. A self-closing record has no end tag to consume.
				bool isEmpty = m_xmlReader.IsEmptyElement;
				if (compressed)
				{
					recordName = XmlConvert.DecodeName (elementName);
				}
				else
				{
					// Make sure it's correct
					if (elementName != c_recordElement)
					{
						throw new SerializationException (ResMgr.ElementNotExpected(
							elementName, c_recordElement, m_xmlReader.LineNumber, m_xmlReader.LinePosition));
					}

					// Name attribute
					recordName = m_xmlReader.GetAttribute (c_nameAttribute);
					if (recordName == null)
					{
						throw new SerializationException (ResMgr.AttributeMissing(c_nameAttribute,  m_xmlReader.LineNumber, m_xmlReader.LinePosition));
					}
				}

				// read subfields into a field list
				ModifiableResultFieldList fields = ModifiableResultFieldList.New();

				// record metadata
				string timestamp = m_xmlReader.GetAttribute (c_timestampAttribute);
				// A missing or unreadable timestamp leaves the time of reading.
				DateTime published = DateTime.Now;
				try
				{
					published = XmlConvert.ToDateTime (timestamp);
				}
				catch
				{
				}

				m_xmlReader.ReadStartElement ();
				// Read data
				if (!isEmpty)
				{
					m_xmlReader.MoveToContent();
					while(m_xmlReader.NodeType != XmlNodeType.EndElement)
					{
						if(m_xmlReader.NodeType == XmlNodeType.Element)
						{
							ResultField readSubField = ReadField(compressed);
							fields.Add(readSubField);
						}
					}
					m_xmlReader.ReadEndElement();
				}

				// with subfield list created, create the record
				return ResultsRecord.RawPeformanceNew (ResultNames.Add (recordName), fields, published);
			}

			#endregion

			#region public void AbortReplay()

			/// <summary>
			/// Indicate to player that replay is being aborted.
			/// </summary>
			public void AbortReplay()
			{
				// This is set from the UI thread and polled by the worker between records.
				m_abort = true;
			}

			#endregion
			#region public void Play()

			/// <summary>
			/// Opens the file to record results to.
			/// </summary>
			public void Play ()
			{
				// Assume normal
				m_abort = false;
				m_lastSize = 0;

				// Validate position
				if (m_xmlReader != null)
				{
					throw new InvalidOperationException (ResMgr.XmlStreamIsOpen);
				}

				// Create the reader
				try
				{
					// Automatically uses encoding in XML header
					m_xmlReader = new XmlTextReader (m_fileName);
					// never resolve external entities
					m_xmlReader.XmlResolver = null;
					// don't read the encoding declaration as text
					m_xmlReader.WhitespaceHandling = WhitespaceHandling.None;
					m_xmlReader.MoveToContent ();
				}
				catch(Exception ex)
				{
					if (m_xmlReader != null)
					{
						m_lastLine = m_xmlReader.LineNumber;
						m_xmlReader.Close ();
					}
					m_xmlReader = null;
					// worker thread may be have been canceled
					if (m_finishedProgressDelegate != null)
					{
						m_finishedProgressDelegate (ex);
						return;
					}
					// on proper thread, go ahead...
					throw;
				}

				// Assume problem
				Exception exceptionDuringPlay = null;

				try
				{
					// Make sure this is a valid file
					if (!m_xmlReader.IsStartElement (c_sessionElement))
					{
						throw new SerializationException (ResMgr.ElementNotExpected(
							m_xmlReader.Name, c_sessionElement, m_xmlReader.LineNumber, m_xmlReader.LinePosition));
					}

					// Determin if compressed
					bool compressed = true;
					// Timestamps are read but not used. Replay timing comes from each record's
					// Published value.
					m_xmlReader.GetAttribute (c_timestampAttribute);
					string expanded = m_xmlReader.GetAttribute (c_expandedAttribute);
					if (expanded != null)
					{
						if (expanded.ToUpper() == c_trueValue.ToUpper())
						{
							compressed = false;
						}
						else if (expanded.ToUpper() == c_falseValue.ToUpper())
						{
							// compressed already set to default...
							compressed = true;
						}
						else
						{
							throw new SerializationException (ResMgr.UnexpectedValue(
								expanded, m_xmlReader.LineNumber, m_xmlReader.LinePosition));
						}
					}

					// Start playing
					DateTime timestamp1 = DateTime.MinValue;
					DateTime timestamp2 = DateTime.MinValue;
					TimeSpan timeDist;
					TimeSpan actualElapsed = TimeSpan.Zero;
					TimeSpan relativeElapsed = TimeSpan.Zero;
					TimeSpan sleepTime = TimeSpan.Zero;

					m_xmlReader.ReadStartElement(c_sessionElement);
					// The abort flag is checked only between records, so a cancel takes effect
					// after the current record has been read and published.
					while (!m_abort && !(m_xmlReader.NodeType == XmlNodeType.EndElement))
					{
						// check for cancelled before any possible waits, etc on disk read
						if (m_updateProgressDelegate != null)
						{
							// Is a callback proc
							long line = m_xmlReader.LineNumber;
							// Progress is reported at most once per 512 lines, so the UI thread is
							// not flooded with cross-thread calls. The first report sleeps an
							// extra 100 ms, and every report sleeps 30 ms, which gives the dialog
							// time to appear and repaint.
							if (line - m_lastSize > c_linesPerBlock)
							{
								if (m_lastSize <= 0)
								{
									Thread.Sleep (100);
								}
								m_lastSize = line;
								Thread.Sleep (30);
								// this will eventually cause one more call for next frame
								m_updateProgressDelegate (line);
							}
						}
						if (m_preserveTiming)
						{
							// Do before read, since a big read is slower than a small one, usually.
							timestamp2 = DateTime.Now;
						}
						// read the next record, has to happen, sleeping or not sleeping
						ResultsRecord record = ReadRecord(compressed);
						// if preserving timing, sleep since last one...
						if (m_preserveTiming)
						{
							// catch start time
							if (timestamp1 != DateTime.MinValue)
							{
								// subtract the previous time from this one
								timeDist = record.Published.Subtract (timestamp1);
								// figure out how long this later step took
								actualElapsed = DateTime.Now.Subtract (timestamp2);
								// subtract sleep already done, leaving more sleep
								sleepTime = timeDist.Subtract (actualElapsed);
								// if any existing sleep time...
								if (sleepTime > TimeSpan.Zero)
								{
									Thread.Sleep ((int) Math.Min (sleepTime.TotalMilliseconds, int.MaxValue));
								}
							}
							timestamp1 = record.Published;
						}
						// keep track of scope
						if (record.Name == "Start")
						{
							m_context.Push (record);
						}
						else if (record.Name == "End" && m_context.Count > 0)
						{
							m_context.Pop ();
						}
						// Send the event
						if (m_listeners == null)
						{
							// Without alternate listeners, records go to the global Results
							// manager. Null entries in an alternate list are skipped.
							Results.Publish (record);
						}
						else
						{
							foreach (ResultsListener listener in m_listeners)
							{
								if (listener != null)
								{
									listener.Publish (record);
								}
							}
						}
					}
					m_xmlReader.ReadEndElement();
					// Done!
				}
				catch (Exception ex)
				{
					// Things went wrong...
					exceptionDuringPlay = ex;
				}
				finally
				{
					// replace any activity that didn't complete...
					WriteOutPhantomRecords ();
					if (!m_abort)
					{
						// After a replay that ran to completion, the bytes-per-line estimate for
						// the next large-file decision is re-derived from this file and clamped to
						// 40..200. For example, 1,000,000 bytes over 8,000 lines gives 125. The
						// value is static, so it is shared by every listener in the process.
						long length = this.Length;
						long lines = this.m_xmlReader.LineNumber;
						long newEst = length / lines;
						if (newEst < 40)
						{
							newEst = 40;
						}
						if (newEst > 200)
						{
							newEst = 200;
						}
						BackstoreListener.s_estimatedBytesPerLine = newEst;
					}
					if ((m_xmlReader != null))
					{
						m_lastLine = m_xmlReader.LineNumber;
						m_xmlReader.Close ();
						m_xmlReader = null;
					}
				}

				// if on worker thread, just notify
				if (m_finishedProgressDelegate != null)
				{
					m_finishedProgressDelegate (exceptionDuringPlay);
					return;
				}

				// on same thread, go ahead and throw...
				if (exceptionDuringPlay != null)
				{
					throw exceptionDuringPlay;
				}
			}

			#endregion
			#region private void WriteOutPhantomRecords()

			/// <summary>
			/// If there are records in the context stacks (_begin) that didn't close
			/// the file (no _end to match) write them out with a time of 0.
			/// </summary>
			private void WriteOutPhantomRecords()
			{
				// for each phantom record
				while (m_context.Count > 0)
				{
					// adjust backstore to fake an end record for the start record
					ResultsRecord startRecord = m_context.Pop() as ResultsRecord;
					if (startRecord != null)
					{
						ModifiableResultFieldList fields = ModifiableResultFieldList.New();
						ResultField field;
						if (startRecord.Fields.Contains ("Kind"))
						{
							field = startRecord.Fields["Kind"];
							if (field != null && field.Value != null && field.Value is string)
							{
								fields.Add(ResultField.RawPerformanceNew("Kind", field.Value));
							}
						}
						if (startRecord.Fields.Contains ("Id"))
						{
							field = startRecord.Fields["Id"];
							if (field != null && field.Value != null)
							{
								if (field.Value is long)
								{
									fields.Add(ResultField.RawPerformanceNew("Id", new ResultsRecordId((long)(field.Value))));
								}
								else if (field.Value is ResultsRecordId)
								{
									// don't want to keep indirect reference to original object
									fields.Add(ResultField.RawPerformanceNew("Id", 
										new ResultsRecordId(((ResultsRecordId)(field.Value)).Id)));
								}
							}
						}
						// create record and send to listener(s)
						ResultsRecord endRecord = ResultsRecord.New ("End", fields);
						if (m_listeners == null)
						{
							Results.Publish (endRecord);
						}
						else
						{
							foreach (ResultsListener listener in m_listeners)
							{
								if (listener != null)
								{
									listener.Publish (endRecord);
								}
							}
						}
					}
				}
			}
			#endregion

			#region private XmlTextReader m_xmlReader

			/// <summary>
			/// XML text reader.
			/// </summary>
			private XmlTextReader
				m_xmlReader;

			#endregion
			#region private string m_fileName

			/// <summary>
			/// The path to the results file.
			/// </summary>
			private string
				m_fileName;

			#endregion
			#region private ResultsListener[] m_listeners

			/// <summary>
			/// Alternate listeners for the results, or null for the current <see cref="Results"/> collection.
			/// </summary>
			private ResultsListener[]
				m_listeners;

			#endregion
			#region private bool m_preserveTiming

			/// <summary>
			/// <b>true</b> to preserve, <b>false</b> to ignore.
			/// </summary>
			private bool
				m_preserveTiming;

			#endregion
			#region private Stack m_context

			/// <summary>
			/// Keeps track of nested records
			/// </summary>
			private Stack
				m_context;

			#endregion
			#region private UpdateProgressDelegate m_updateProgressDelegate

			/// <summary>
			/// Delegate for updating progress
			/// </summary>
			private UpdateProgressDelegate
				m_updateProgressDelegate;

			#endregion
			#region private FinishedProgressDelegate m_finishedProgressDelegate

			/// <summary>
			/// Delegatge for shutting down progress dialog.
			/// </summary>
			private FinishedProgressDelegate
				m_finishedProgressDelegate;

			#endregion
			#region private long m_lastSize

			/// <summary>
			/// last position as measured in the file (does not advance during tick () operation).
			/// </summary>
			private long
				m_lastSize;

			#endregion
			#region private long m_lastLine

			/// <summary>
			/// Last line read before finishing.
			/// </summary>
			private long
				m_lastLine;

			#endregion
			#region private bool m_abort

			/// <summary>
			/// true if player should abort.
			/// </summary>
			private bool
				m_abort;

			#endregion
		}

		#endregion
	}

	#endregion
}
