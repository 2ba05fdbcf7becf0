using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using Ivi.Visa.Interop;

namespace Agilent.TMFramework.InstrumentIO
{
    /// <summary>
    /// Provides instrument I/O to VISA instruments.
    /// </summary>
    /// <remarks>
    /// 	<para> 
    /// For all overloads of the Read/Write methods provided by this class, the instrument data will always be formated using the 
    /// <see cref="InstrumentByteOrder"/> (VI_ATTR_FORMATTED_IO_BYTE_ORDER) attribute (see the <see cref="InstrumentByteOrder"/> property and 
    /// <see cref="InstrumentIOSettings"/> for the description of this attribute).  In addition, the reading and writing of IEEE blocks is always
    /// in accordance with the IEEE standard (see the ReadIeeeBlock* and WriteIeeeBlock methods for information on this feature).
    /// </para>
    ///   <para>
    /// For all overloads of the Write/Read methods provided by this class, the way information is formated to and from the instrument is controlled by
    /// the following I/O attributes:
    /// <list type="bullet">
    /// <item><description><see cref="InstrumentByteOrder"/></description></item>
    /// <item><description><see cref="ListSeparator"/></description></item>
    /// <item><description><see cref="NewLine"/></description></item>
    /// </list>
    /// </para>
    /// <para>
    /// When opening a serial or TCPIP socket session, this class will set <see cref="IMessage.TerminationCharacterEnabled"/> to true.  For all sessions the session <see cref="IMessage.TerminationCharacter"/> is set to line feed (0x0A).
    /// </para>
    /// <para>
    /// For the complete list of I/O attributes and their description, see <see cref="InstrumentIOSettings"/>.  For information on the buffering of I/O, please see the 
    /// <a href="Keysight T&amp;MFramework C# ConceptsGuide.chm::/Data_I_O.htm">Instrument Data I/O</a> topic of the C# ConceptsGuide.
    /// </para>
    /// 	<example>
    /// 	This class can be used to do I/O to instruments.
    /// 	<br/>
    /// 		<code>
    /// 		using System;
    /// 		using Agilent.TMFramework.InstrumentIO;
    /// 		
    /// 		public class ExampleProject
    /// 		{
    /// 			static string resourceString = "GPIB0::02::INSTR";
    /// 			
    /// 			static public void Main(string[] args)
    /// 			{
    /// 				using(DirectIO io = new DirectIO(resourceString))
    /// 				{
    /// 					try
    ///                     {
    /// 						io.WriteLine("*CLS");
    /// 					}
    /// 					catch(System.Exception ex)
    /// 					{
    /// 						Console.WriteLine("*CLS failed:  "  + ex.Message);		
    /// 						return;
    /// 					}
    /// 	
    /// 					try
    ///                     {
    /// 						io.WriteLine("*IDN?");					
    /// 						string resp = io.Read();
    /// 						Console.WriteLine(resp);
    /// 					}
    /// 					catch(System.Exception ex)
    /// 					{
    /// 						Console.WriteLine("*IDN? failed:  " + ex.Message);		
    /// 					}
    /// 				}
    /// 			}
    /// 		}
    /// 		</code>
    /// 	</example>
    /// </remarks>
    /// 	<threadsafety static="false" instance="false" />
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public sealed class DirectIO : MarshalByRefObject, IDisposable
    {
        private const bool s_defaultFlushToEND = true;
        private const bool s_defaultSeekToBlock = false;

        private const int s_defaultWaitForLockTimeout = 2000;
        private const int s_defaultReadBufferSize = 1000;
        private const int s_defaultWriteBufferSize = 1000;
        private const char s_defaultTermChar = '\n';
        private const string s_defaultNewLine = "\n";
        private const string s_defaultListSeparator = ",";

        private IMessage m_iMessage = null;
        private IFormattedIO488 m_iFormattedIO = null;
        private ServiceRequestEventHandler m_serviceRequestDelegate;
        private InternalServiceRequestCallback m_serviceRequestCallback;
        private string m_address;
        private string m_newLine;
        private string m_listSeparator;
        private Thread m_serviceRequestThread;
        private ISynchronizeInvoke m_synchronizingObject;
        private object m_disposeSyncObj = new object();
        private object m_serviceRequestDelSyncObj = new object();
        private bool m_disposed = false;
        private bool m_autoFlush = true;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private static TraceSwitch s_traceSwitch = new TraceSwitch("Agilent.TMFramework.InstrumentIO.DirectIO", "Agilent T&M Framework Class Library Tracing");

        /// <summary>
        /// Provides instrument I/O to VISA instruments. 
        /// </summary>
        /// <param name="address"> The visa resource name used to locate and open an instrument session. </param>
        /// <remarks>
        /// See <see cref="DirectIO" /> about how this class handles instrument address resolution.
        /// </remarks>
        /// <exception cref="T:System.NotSupportedException" uri="msdn/Microsoft.Design/Microsoft.Design.ExceptionsRules.htm#NotSupportedExceptionIsGeneric"><para class="Source">CA1062:Validate arguments of public methods</para><para class="Problem">The behavior of this method still has some risk, but the reason for that is with this class' dependencies on other
        /// 			components beyond our control.</para><para class="Solution_CA1031">If a <see cref="T:System.NotSupportedException" /> is thrown by another component that this method uses, then change the documentation
        /// 			of this method to include that the same exception(s) can be thrown from this method as well.</para><para class="Example">
        /// 			<see cref="M:System.Type.GetInterface(System.String)" /> explicitly says that this method can throw <see cref="T:System.NotSupportedException" />; but then goes on
        /// 			to say that trying to call this method on the <see cref="M:System.Type.MakeGenericType(System.Type[])" /> returned object will result in a
        /// 			<see cref="T:System.NotSupportedException" /> but the documentation on <see cref="M:System.Type.GetInterface(System.String)" /> does not indicate that it can throw the
        /// 			exception.</para></exception>
        public DirectIO(string address)
            : this(address, false, s_defaultWaitForLockTimeout)
        {
        }

        /// <summary>
        /// Provides instrument I/O to VISA instruments. 
        /// </summary>
        /// <param name="address"> The visa resource name used to locate and open an instrument session. </param>
        /// <param name="locked"> Boolean value that specifies whether to immediately acquire a lock on the instrument session.</param>
        /// <remarks>
        /// See <see cref="DirectIO" /> about how this class handles instrument address resolution.
        /// </remarks>
        /// <exception cref="T:System.NotSupportedException" uri="msdn/Microsoft.Design/Microsoft.Design.ExceptionsRules.htm#NotSupportedExceptionIsGeneric"><para class="Source">CA1062:Validate arguments of public methods</para><para class="Problem">The behavior of this method still has some risk, but the reason for that is with this class' dependencies on other
        /// 			components beyond our control.</para><para class="Solution_CA1031">If a <see cref="T:System.NotSupportedException" /> is thrown by another component that this method uses, then change the documentation
        /// 			of this method to include that the same exception(s) can be thrown from this method as well.</para><para class="Example">
        /// 			<see cref="M:System.Type.GetInterface(System.String)" /> explicitly says that this method can throw <see cref="T:System.NotSupportedException" />; but then goes on
        /// 			to say that trying to call this method on the <see cref="M:System.Type.MakeGenericType(System.Type[])" /> returned object will result in a
        /// 			<see cref="T:System.NotSupportedException" /> but the documentation on <see cref="M:System.Type.GetInterface(System.String)" /> does not indicate that it can throw the
        /// 			exception.</para></exception>
        public DirectIO(string address, bool locked)
            : this(address, locked, s_defaultWaitForLockTimeout)
        {
        }

        /// <summary>
        /// Provides instrument I/O to VISA instruments. 
        /// </summary>
        /// <param name="address"> The visa resource name used to locate and open an instrument session. </param>
        /// <param name="locked"> Boolean value that specifies whether to immediately acquire a lock on the instrument session.</param>
        /// <param name="waitForLockTimeout"> Amount of time to wait for the lock if an immediate lock could not be acquired (only applies when
        /// locking during <see cref="DirectIO"/> construction).  Units are in milliseconds.</param>
        /// <remarks>
        /// See <see cref="DirectIO" /> about how this class handles instrument address resolution.
        /// </remarks>
        /// <exception cref="T:System.NotSupportedException" uri="msdn/Microsoft.Design/Microsoft.Design.ExceptionsRules.htm#NotSupportedExceptionIsGeneric"><para class="Source">CA1062:Validate arguments of public methods</para><para class="Problem">The behavior of this method still has some risk, but the reason for that is with this class' dependencies on other
        /// 			components beyond our control.</para><para class="Solution_CA1031">If a <see cref="T:System.NotSupportedException" /> is thrown by another component that this method uses, then change the documentation
        /// 			of this method to include that the same exception(s) can be thrown from this method as well.</para><para class="Example">
        /// 			<see cref="M:System.Type.GetInterface(System.String)" /> explicitly says that this method can throw <see cref="T:System.NotSupportedException" />; but then goes on
        /// 			to say that trying to call this method on the <see cref="M:System.Type.MakeGenericType(System.Type[])" /> returned object will result in a
        /// 			<see cref="T:System.NotSupportedException" /> but the documentation on <see cref="M:System.Type.GetInterface(System.String)" /> does not indicate that it can throw the
        /// 			exception.</para></exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "We validate the address, and any exceptions that occur are valid.")]
        public DirectIO(string address, bool locked, int waitForLockTimeout)
        {
            // Null is rejected before parsing so that a missing address reports the parameter name
            // rather than an unrecognized-address message.
            if (address == null)
                throw new ArgumentNullException("address");

            // TryParse returns null instead of throwing, so a malformed address falls through to
            // the ArgumentException below.
            VisaResourceName vrn = VisaResourceName.TryParse(address);

            if (vrn == null)
            {
                if (s_traceSwitch.TraceInfo)
                    LogTraceInfo(string.Format("Invalid address is {0}", address));

                string s = string.Format(SR.GetString("UnrecognizedVisaAddress"), address);
                throw new ArgumentException(s, "address");
            }

            // Only INSTR sessions on GPIB, ASRL and USB, and INSTR or SOCKET sessions on TCPIP,
            // get past this check; anything else is refused before a session is opened.
            if (!SupportsVisaResourceName(vrn))
            {
                if (s_traceSwitch.TraceInfo)
                {
                    // When the address uses an alias, the trace records the expanded name so the
                    // log shows the real resource.
                    string addressWithoutAlias = address;

                    if ((vrn != null) && (vrn.Alias.Length > 0))
                        addressWithoutAlias = vrn.UnaliasedExpandedResourceName;

                    LogTraceInfo(string.Format("Invalid address is {0}", addressWithoutAlias));
                }

                throw new ArgumentException(SR.GetString("OnlyInstrAndSocketResourceClassSupported"), "address");
            }

            if (s_traceSwitch.TraceInfo)
            	LogTraceInfo(string.Format("creating instance ({0})", address));

            // Declared outside the try so the finally block can release the resource manager
            // whether Open succeeds or throws.
            IResourceManager3 im16 = null;
            try
            {
                im16 = new ResourceManagerClass();
  
                // With EXCLUSIVE_LOCK, Open waits up to waitForLockTimeout milliseconds for the
                // lock; with NO_LOCK the timeout has no effect.
                AccessMode lockFlag = locked ? AccessMode.EXCLUSIVE_LOCK : AccessMode.NO_LOCK;
                // The opened session is used through IMessage; later code tests it against IGpib,
                // ISerial, ITcpipInstr, ITcpipSocket and IUsb to pick the interface-specific
                // wrapper.
                m_iMessage = (IMessage)im16.Open(address, lockFlag, waitForLockTimeout, string.Empty);

                // Enable TermChar for serial and TCPIP socket sessions.
                if ((vrn.InterfaceType == VisaInterfaceType.Asrl) || (vrn.ResourceType == VisaResourceType.Socket))
                    m_iMessage.TerminationCharacterEnabled = true;
                else
                    m_iMessage.TerminationCharacterEnabled = false;

                // The termination character is set to line feed for every session type, but it
                // only ends reads where TerminationCharacterEnabled was turned on above.
                m_iMessage.TerminationCharacter = Convert.ToByte(s_defaultTermChar);

                // The formatted I/O object wraps m_iMessage; every buffered Write and Read in this
                // class goes through it, while the Unbuffered methods bypass it.
                m_iFormattedIO = new FormattedIO488Class();
                m_iFormattedIO.IO = m_iMessage;
    
                // Both buffers start at 1000 bytes; SetReadBufferSize and SetWriteBufferSize can
                // change them later.
                m_iFormattedIO.SetBufferSize(BufferMask.IO_IN_BUF, (int)s_defaultReadBufferSize);
                m_iFormattedIO.SetBufferSize(BufferMask.IO_OUT_BUF, (int)s_defaultWriteBufferSize);
                m_newLine = s_defaultNewLine;
                m_listSeparator = s_defaultListSeparator;

                // The address is taken from the opened session rather than from the argument, so
                // it holds the name VISA resolved.
                m_address = m_iMessage.ResourceName;
            }
            catch(COMException ex)
            {
                // Best effort at disposal given that we cannot completely construct.
                Exception currException = ConvertCOMExceptionToVisaException(ex);
                // Ignore the exception from the dispose.  If we could not create, there were
                // already other risks involved.  Better to ignore the inability to dispose
                // and allow the visa exception to propagate up.
                try
                {
                    // Dispose tolerates partly built state because every release step checks its
                    // field for null first.
                    this.Dispose();
                }
                catch (Exception)
                {
                }

                // A converted VisaException is thrown as a new exception; an unconverted
                // COMException is rethrown with a bare throw to keep its original stack trace.
                if (currException is VisaException)
                    throw currException;
                else
                    throw;
            }
            finally
            {
                // Release the resource manager's COM reference right away.
                if (im16 != null)
                {
                    // ReleaseComObject returns the remaining reference count, so the loop runs
                    // until the runtime wrapper holds no references and the COM object is freed
                    // immediately rather than at finalization.
                    while (Marshal.IsComObject(im16) && Marshal.ReleaseComObject(im16) > 0)
                    {
                    }
                }
            }

            if (s_traceSwitch.TraceInfo)
            	LogTraceInfo("instance created");
        }

        /// <summary>
        /// Closes the instrument I/O session.  
        /// </summary>
        /// <remarks>
        /// After calling this method, all subsequent method calls to this I/O session will throw ObjectDisposedException.
        /// </remarks>
        public void Close()
        {
            // Close and Dispose are the same operation; calling either more than once is harmless.
            Dispose();
        }

        /// <summary>
        /// Closes the instrument I/O session.  
        /// </summary>
        /// <remarks>
        /// After calling this method, all subsequent method calls to this I/O
        /// session will throw <see cref="ObjectDisposedException"/>.  Accessing any property raises an <see cref="ObjectDisposedException"/> once 
        /// the object has been disposed.
        /// </remarks>
        public void Dispose()
        {
            // If a user accidently calls Dispose() more then once, we will skip the body
            // below.
            if (m_disposed)
                return;

            // Dispose must not be called from within a ServiceRequest event handler.
            if (System.Threading.Thread.CurrentThread == m_serviceRequestThread)
                throw new InvalidOperationException(SR.GetString("Ex_CantCallMethodOnSrqThread"));

            // The unlocked m_disposed test above is only a shortcut; this second test inside the
            // lock decides, because another thread may have finished disposing between the two.
            lock (m_disposeSyncObj)
            {
                if (m_disposed)
                    return;

                if (s_traceSwitch.TraceInfo)
                    LogTraceInfo("disposing");

                // Subscribers are dropped before the handler is uninstalled, so an SRQ that
                // arrives during teardown finds no delegate to call.
                m_serviceRequestDelegate = null;  // Release any event subscribers.
                // The handler is only uninstalled when one was installed and the session still
                // exists; after a failed constructor m_iMessage may be null.
                if ((m_serviceRequestCallback != null) && (m_iMessage != null))
                    UninstallServiceRequestHandler();
                
                // The formatted I/O object is released before the session because it holds a
                // reference to m_iMessage through its IO property.
                if (m_iFormattedIO != null)
                {
                    // Detaching IO first means the formatted I/O object no longer holds the
                    // session when its own references are released.
                    m_iFormattedIO.IO = null;
                    while (Marshal.IsComObject(m_iFormattedIO) && Marshal.ReleaseComObject(m_iFormattedIO) > 0)
                    {
                    }
                    m_iFormattedIO = null;
                }

                // Close ends the VISA session; the release loop then drops every wrapper reference
                // so the COM object is not kept alive until finalization.
                if (m_iMessage != null)
                {
                    m_iMessage.Close();
                    while (Marshal.IsComObject(m_iMessage) && Marshal.ReleaseComObject(m_iMessage) > 0)
                    {
                    }
                    m_iMessage = null;
                }
                // Set only after all release steps so that a failure part way through leaves the
                // object not disposed and a later Dispose call can retry.
                m_disposed=true;

                if (s_traceSwitch.TraceInfo)
                    LogTraceInfo("disposed");
            }
        }

        /// <summary>
        /// Gets or sets the object used to marshal event-handler calls that are issued as a
        /// result of an event on a component.
        /// </summary>
        /// <value>
        /// The <see cref="T:System.ComponentModel.ISynchronizeInvoke"/> that represents the
        /// object used to marshal the event-handler calls issued as a result of
        /// an event on a component.
        /// </value>
        public System.ComponentModel.ISynchronizeInvoke SynchronizingObject
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "There is no problem with setting this to null as it is okay not to synchronize our object calls.")]
            get
            {
                // Null means service-request handlers run directly on the VISA callback thread.
                return m_synchronizingObject;
            }
            set
            {
                m_synchronizingObject = value;
            }
        }

        /// <summary>
        /// Gets an object that can be used to access Gpib-specific attributes and methods on this instrument I/O session.
        /// Will be null if this instrument I/O session is not Gpib-specific.
        /// </summary>
        public GpibInstr Gpib
        {
            get
            {
                // Each access creates a new wrapper; wrappers hold only a reference to this
                // object, so they become unusable once it is disposed.
                VerifyNotDisposed();

                // The wrapper type is chosen from the interfaces the opened session implements,
                // not from the address string.
                if (m_iMessage is IGpib)
                    return new GpibInstr(this);
                else
                    return null;
            }
        }

        /// <summary>
        /// Gets an object that can be used to access Serial-specific attributes and methods on this instrument I/O session.
        /// Will be null if this instrument I/O session is not Serial-specific.
        /// </summary>
        public SerialInstr Serial
        {
            get
            {
                VerifyNotDisposed();

                // Returns null for non-serial sessions; the SerialInstr members cast m_iMessage to
                // ISerial and depend on this check having passed.
                if (m_iMessage is ISerial)
                    return new SerialInstr(this);
                else
                    return null;
            }
        }

        /// <summary>
        /// Gets an object that can be used to access Tcpip-Instr-specific attributes on this instrument I/O session.
        /// Will be null if this instrument I/O session is not Tcpip-Instr-specific.
        /// </summary>
        public TcpipInstr Tcpip
        {
            get
            {
                VerifyNotDisposed();

                // TCPIP INSTR and TCPIP SOCKET sessions expose different interfaces, so at most
                // one of Tcpip and Socket is non-null.
                if (m_iMessage is ITcpipInstr)
                    return new TcpipInstr(this);
                else
                    return null;
            }
        }

        /// <summary>
        /// Gets an object that can be used to access Tcpip-Socket-specific attributes and methods on this instrument I/O session.
        /// Will be null if this instrument I/O session is not Tcpip-Socket-specific.
        /// </summary>
        public TcpipSocket Socket
        {
            get
            {
                VerifyNotDisposed();
                // Returns null unless the session implements ITcpipSocket; the socket wrapper's
                // casts depend on that.
                if (m_iMessage is ITcpipSocket)
                    return new TcpipSocket(this);
                else
                    return null;
            }
        }

        /// <summary>
        /// Gets an object that can be used to access USB-specific attributes and methods on this instrument I/O session.
        /// Will be null if this instrument I/O session is not USB-specific.
        /// </summary>
        public UsbInstr Usb
        {
            get
            {
                VerifyNotDisposed();

                // Returns null for non-USB sessions; UsbInstr casts m_iMessage to IUsb.
                if (m_iMessage is IUsb)
                    return new UsbInstr(this);
                else
                    return null;
            }
        }

        /// <summary>
        /// Gets the hardware interface type that corresponds to this I/O session's VISA resource.
        /// </summary>
        public VisaInterfaceType HardwareInterfaceType
        {
            get
            {
                VerifyNotDisposed();
                try
                {
                    // The VISA value is cast directly to VisaInterfaceType, so the two
                    // enumerations must keep the same numeric values.
                    return (VisaInterfaceType) m_iMessage.HardwareInterfaceType;
                }
                catch (COMException ex)
                {
                    // Every COM call in this class follows this pattern: errors in the interface
                    // facility become VisaException, and others are rethrown unchanged.
                    Exception visaEx = ConvertCOMExceptionToVisaException(ex);

                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Gets whether the instrument session holds a lock on the instrument.
        /// </summary>
        public bool Locked
        {
            get
            {
                VerifyNotDisposed();
                try
                {
                    // Any lock state other than NO_LOCK counts as locked, so a shared lock would
                    // also report true.
                    return m_iMessage.LockState != AccessMode.NO_LOCK;
                }
                catch (COMException ex)
                {
                    Exception visaEx = ConvertCOMExceptionToVisaException(ex);

                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Gets the VISA resource name (instrument address) that is using this instrument I/O session.
        /// </summary>
        public string Address
        {
            get
            {
                VerifyNotDisposed();
                try
                {
                    // Read from the live session rather than from the m_address field.
                    return m_iMessage.ResourceName;
                }
                catch (COMException ex)
                {
                    Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the time in milliseconds for I/O operations.
        /// </summary>
        /// <remarks>
        /// 	<para>
        ///  The timeout determines the time that this class waits for I/O to start occuring before raising a <see cref="TimeoutException"/> VisaException; when this happens,
        /// this typically indicates that the instrument is waiting for more commands and is ignoring the remaining commands sent by the program.  See the VISA
        /// timeout behavior instructions under the Error messages topic for workaround instructions 
        /// </para>
        /// 	<para>
        /// To workaround the VI_ERROR_TMO (-1073807339) error:  remove any or all "*CLS" and "*ESE 60"
        /// commands from the command sequence.  Be aware that the SCPI *IDN? command usually returns the amount of time needed
        /// by most instruments to complete all command preceeding the *IDN?.
        /// </para>
        /// <para>
        /// Set the timeout to 1 second or 1000 milliseconds.
        /// </para>
        /// 	<para>
        /// To determine where in the command sequence the timeout occurs, comment parts of you program
        /// until only one command is executed.  Add it back and then comment out some other part until you
        /// have figured out which command(s) are causing the problem.
        /// </para>
        ///   <para>
        /// For other scenarios, please see the KnowledgeBase entries for more information: <see href="43884">43884</see> and
        /// <see href="44042">44042</see>.
        /// </para>
        /// </remarks>
        public int Timeout
        {
            get
            {
                VerifyNotDisposed();
                try
                {
                    // Units are milliseconds and the value goes straight to VISA without range
                    // checks here.
                    return m_iMessage.Timeout;
                }
                catch (COMException ex)
                {
                    Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
            set
            {
                VerifyNotDisposed();
                try
                {
                    m_iMessage.Timeout = value;
                }
                catch (COMException ex)
                {
                    Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="LastStatus"/>
        /// </summary>
        /// <value>
        /// The <see cref="LastStatus"/> that represents the
        /// last status that has ben returned from the instrument
        /// </value>
        public VisaStatus LastStatus
        {
             get
            {
                VerifyNotDisposed();
                try
                {
                    // LastStatus is held as an HRESULT; converting it gives the same VISA status
                    // code that a VisaException would carry for the same error.
                    int status = ConvertHResultToVisaStatusCode(m_iMessage.LastStatus);
                    return (VisaStatus)status;
                }
                catch (COMException ex)
                {
                    Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }   
        }

        /// <summary>
        ///  Gets or sets the character that is read or returned as the termination character. 
        /// </summary>
        /// <remarks>
        /// <para>
        /// The character is combined with the <see cref="TerminationCharacterEnabled"/> property such that the 
        /// termination character is only used if the <see cref="TerminationCharacterEnabled"/> is true.
        /// </para>
        /// <para>
        /// For more information on the use of the termination character with respect to serial communication, please read the WindowsHelp 
        /// "Message-based instruments and termination characters".
        /// </para>
        /// </remarks>
        public char TerminationCharacter
        {
            get
            {
                VerifyNotDisposed();
                try
                {
                    // The session stores a byte; Convert.ToChar maps 0 to 255 onto the matching
                    // char.
                    return Convert.ToChar(m_iMessage.TerminationCharacter);
                }
                catch (COMException ex)
                {
                    Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
            set
            {
                VerifyNotDisposed();
                try
                {
                    // Convert.ToByte throws OverflowException for a char above 255, and that
                    // exception is not converted to a VisaException.
                    m_iMessage.TerminationCharacter = Convert.ToByte(value);
                }
                catch (COMException ex)
                {
                    Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to terminate read operations when the termination character is received. 
        /// </summary>
        /// <remarks>
        /// For more information on the use of the termination character with respect to serial communication,
        /// please read the WindowsHelp "Message-based instruments and termination characters".
        /// </remarks>
        public bool TerminationCharacterEnabled
        {
            get
            {
                VerifyNotDisposed();
                try
                {
                    return m_iMessage.TerminationCharacterEnabled;
                }
                catch (COMException ex)
                {
                    Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
            set
            {
                VerifyNotDisposed();
                try
                {
                    // Changing this also changes which characters Read(true) trims, since Read
                    // consults the flag at read time.
                    m_iMessage.TerminationCharacterEnabled = value;
                }
                catch (COMException ex)
                {
                    Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets auto flush behavior
        /// </summary>
        /// <remarks>
        /// This property defines whether an explicit <see cref="FlushWrite()"/> call is automatically made after calling
        /// any of the write methods on this class. The default is true and since in order for the instrument to 
        /// receive the command(s) the write buffer must be flushed, this property should not normally be changed.
        /// </remarks>
        public bool AutoFlush
        {
            get
            {
                // Only affects this class's buffered write methods and the flush argument of the
                // number and block reads; the Unbuffered methods ignore it.
                return m_autoFlush;
            }
            set
            {
                m_autoFlush = value;
            }
        }

        /// <summary>
        /// Gets or sets the newline string marking the end of a line.
        /// </summary>
        /// <remarks>The setting for this property setting is only used when using the <see cref="WriteLine()"/> overloads.</remarks>
        public string NewLine
        {
            get
            {
                // Never null: the setter replaces null with the default line feed.
                return m_newLine;
            }
            // Any non-null string is accepted, including an empty one, which makes WriteLine send
            // no terminator at all.
            set
            {
                // A null value restores the default newline.
                if(value != null)
                    m_newLine = value;
                else
                    m_newLine = s_defaultNewLine;
            }
        }

        /// <summary>
        /// This value is used to separate items in lists.  
        /// </summary>
        /// <remarks>
        /// 	<para><b>Lists</b></para>
        /// 	<para><br/>The instrument recognizes list values as comma-separated, it is possible to set the
        /// 	field separator property to a different value.
        /// </para>
        /// </remarks>
        public string ListSeparator
        {
            get
            {
                // Never null: the setter replaces null with a comma.
                return m_listSeparator;
            }
            // The separator is used both to join written lists and to split lists that are read
            // back, so it must match the instrument's list format in both directions.
            set
            {
                // A null value restores the default separator.
                if(value != null)
                    m_listSeparator = value;
                else
                    m_listSeparator = s_defaultListSeparator;
            }
        }

        /// <summary>
        /// Gets or sets the byte order used when reading or writing binary numeric data.
        /// </summary>
        /// <remarks>
        /// See <see cref="InstrumentIOSettings.FormattedIOByteOrder"/> for information on this I/O setting.
        /// </remarks>
        public InstrumentByteOrder InstrumentByteOrder
        {
            get
            {
                VerifyNotDisposed();
                try
                {
                    // Byte order is a setting of the formatted I/O object, so it applies to
                    // number, list and IEEE block transfers but not to the Unbuffered methods.
                    return (m_iFormattedIO.InstrumentBigEndian ? InstrumentByteOrder.BigEndian : InstrumentByteOrder.LittleEndian);
                }
                catch (COMException ex)
                {
                    Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
            set
            {
                VerifyNotDisposed();
                try
                {
                    // Any value other than BigEndian selects little-endian.
                    if(value == InstrumentByteOrder.BigEndian)
                        m_iFormattedIO.InstrumentBigEndian = true;
                    else
                        m_iFormattedIO.InstrumentBigEndian = false;
                }
                catch (COMException ex)
                {
                    Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
        }
        /// <summary>
        /// Determines whether the specified resource name refers to a VISA resource class that this instrument I/O API supports.
        /// </summary>
        /// <param name="resourceName">A VISA resource name</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "We already do the requisite validation of the address.  ")]
        static public bool SupportsVisaResourceName(string resourceName)
        {
            // Validate the input.
            if(resourceName == null)
                throw new ArgumentNullException("resourceName");

            // An unparseable name returns false rather than throwing; only null throws.
            bool retValue = false;

            VisaResourceName vrn = VisaResourceName.TryParse(resourceName);

            if (vrn != null)
                retValue = SupportsVisaResourceName(vrn);

            return retValue;
        }

        /// <summary>
        /// Determines whether the specified resource name refers to a VISA resource class that this instrument I/O API supports.
        /// </summary>
        /// <param name="resourceName">A VISA resource name</param>
        static public bool SupportsVisaResourceName(VisaResourceName resourceName)
        {
            // Validate the input.
            if(resourceName == null)
                throw new System.ArgumentNullException("resourceName");

            bool retValue = false;

            // Support depends on both the interface type and the resource class; each is taken
            // from the parsed name.
            VisaResourceType type = resourceName.ResourceType;
            VisaInterfaceType interfaceType = resourceName.InterfaceType;

            switch (interfaceType)
            {
                // GPIB, ASRL and USB are only supported as INSTR resources.
                case VisaInterfaceType.Gpib:
                case VisaInterfaceType.Asrl:
                case VisaInterfaceType.Usb:
                    {
                        if (type == VisaResourceType.Instr)
                            retValue = true;

                        break;
                    }
                // TCPIP is the only interface where SOCKET resources are allowed as well as INSTR.
                case VisaInterfaceType.TcpIp:
                    {
                        if (type == VisaResourceType.Instr || type == VisaResourceType.Socket)
                            retValue = true;

                        break;
                    }
            }

            // Interface types not listed in the switch always return false.
            return retValue;
        }

        /// <summary>
        /// Acquires an exclusive lock on the instrument session.
        /// </summary>
        /// <remarks>
        /// Locks essentially prevent other I/O sessions from interfering with one another by preventing other clients from acquiring a lock
        /// on the same instrument session.  Obtaining an exclusive lock waits for up to the default period of time (2 seconds) for the instrument to become available to be acquired.
        /// An alternate overload allows you to set this value.
        /// </remarks>
        public void Lock()
        {
            // Waits up to 2000 milliseconds, the same default used by the constructors.
            Lock(s_defaultWaitForLockTimeout);
        }

        /// <summary>
        /// Specifies that you want to acquire a lock for the object.
        /// </summary>
        /// <param name="timeout">
        /// Specifies the period of time to wait to acquire the lock.
        /// </param>
        /// <remarks>For more informaiton on locking, see <see cref="Lock()"/>.</remarks>
        public void Lock(int timeout)
        {
            VerifyNotDisposed();
            try
            {
                // Always an exclusive lock; a shared lock cannot be requested through this class.
                m_iMessage.LockRsrc(AccessMode.EXCLUSIVE_LOCK, timeout, string.Empty);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Releases the exclusive lock on this instrument I/O object.
        /// </summary>
        public void Unlock()
        {
            VerifyNotDisposed();
            try
            {
                // Releases the lock taken by Lock or by opening with locked set to true.
                m_iMessage.UnlockRsrc();
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a trigger to the instrument.
        /// </summary>
        public void AssertTrigger()
        {
            VerifyNotDisposed();
            try
            {
                // Uses the default trigger protocol for the session type.
                m_iMessage.AssertTrigger(TriggerProtocol.TRIG_PROT_DEFAULT);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Clears an instrument session.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If the instrument session is a GPIB session, this sends the GPIB bus the SDC (Selected Device Clear) command,
        /// which causes the instrument to clear its input and output buffers and reset the command process.
        /// 
        /// If the instrument session is an USB session, this sends an INITIATE_CLEAR request to the USB device.
        /// 
        /// For ASRL sessions, there are some limitations placed on this operation.  Because the ASRL session layer has no knowledge of
        /// any protocols on the instrument, no command is sent to any instrument.  However, the function does clear the interface buffers
        /// and the formatted I/O buffers.
        /// </para>
        /// <para>
        /// Ultimately, this method is the same as calling <see cref="IMessage.Clear"/>.
        /// </para>
        /// </remarks>
        public void Clear()
        {
            VerifyNotDisposed();
            try
            {
                // Clears the session through VISA; buffered formatted data held in m_iFormattedIO
                // is a separate buffer from the session's.
                m_iMessage.Clear();
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Reads an instrument's status byte.
        /// </summary>
        /// <exception cref="NotSupportedException">The session is a TCPIP socket session.</exception>
        public short ReadStatusByte()
        {
            VerifyNotDisposed();

            // Socket sessions are refused here before VISA is called, so the caller gets
            // NotSupportedException rather than a VISA error.
            if (m_iMessage is ITcpipSocket)
                throw new NotSupportedException(SR.GetString("ReadSTB_NotSupportedBySocket"));

            try
            {
                // The SRQ callback also calls this method to decide whether to raise
                // ServiceRequest.
                return m_iMessage.ReadSTB();
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sets sizes for internal buffers that this instrument I/O session uses for formatted reads.
        /// </summary>
        /// <remarks>
        /// This is a convenient wrapper around the FormattedIO488.SetBufferSize.
        /// </remarks>
        /// <exception cref="VisaException"><para>null (VI_ERROR_INV_SETUP)</para><para>null (VI_ERROR_SYSTEM_ERROR)</para><para>null (VI_ERROR_ALLOC)</para><para>null (VI_ERROR_INV_OBJECT)</para></exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="size"/> is less than 0.</exception>
        public void SetReadBufferSize(int size)
        {
            VerifyNotDisposed();
            // Zero is accepted even though the message text speaks of greater than zero; only
            // negative sizes are refused.
            if (size < 0)
            {
                string msg = SR.GetString("Arg_MustBeGreaterThanZero");
                throw new ArgumentOutOfRangeException("size", size, msg);
            }

            try
            {
                // Sets the formatted read buffer only; the driver's own buffers are changed
                // through the Serial or Socket wrappers.
                m_iFormattedIO.SetBufferSize(BufferMask.IO_IN_BUF, size);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sets the size of the buffer used for formatted write operations.
        /// </summary>
        /// <remarks>
        /// This is a convenient wrapper around the FormattedIO488.SetBufferSize.
        /// </remarks>
        /// <exception cref="VisaException"><para>null (VI_ERROR_INV_SETUP)</para><para>null (VI_ERROR_SYSTEM_ERROR)</para><para>null (VI_ERROR_ALLOC)</para><para>null (VI_ERROR_INV_OBJECT)</para></exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="size"/> is less than 0.</exception>
        public void SetWriteBufferSize(int size)
        {
            VerifyNotDisposed();
            if (size < 0)
            {
                string msg = SR.GetString("Arg_MustBeGreaterThanZero");
                throw new ArgumentOutOfRangeException("size", size, msg);
            }

            try
            {
                // Sets the formatted write buffer; with AutoFlush off, data stays here until
                // FlushWrite or until the buffer fills.
                m_iFormattedIO.SetBufferSize(BufferMask.IO_OUT_BUF, size);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Discards any currently buffered formatted read result.
        /// </summary>
        /// <remarks>
        /// This operation will not clear the read buffers of the I/O session's
        /// driver.
        /// </remarks>
        public void FlushRead()
        {
            VerifyNotDisposed();
            try
            {
                // Discards only data buffered by the formatted I/O object; bytes still in the
                // driver remain for the next read.
                m_iFormattedIO.FlushRead();
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Flushes any currently buffered data to the instrument, asserting the END indicator on the last byte to help indicate 
        /// when there is a complete command(s) to send.
        /// </summary>
        public void FlushWrite()
        {
            // By default END is asserted on the last byte so the instrument sees a complete
            // message.
            FlushWrite(s_defaultFlushToEND);
        }

        /// <summary>
        /// Flushes any currently buffered data to the instrument.
        /// </summary>
        /// <param name="sendEnd">Specify true to assert END with the last byte flushed.</param>
        public void FlushWrite(bool sendEnd)
        {
            VerifyNotDisposed();
            try
            {
                // Sends whatever the write methods left in the formatted buffer; with AutoFlush
                // on, the write methods already call this after each write.
                m_iFormattedIO.FlushWrite(sendEnd);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a data value to the instrument.
        /// </summary>
        /// <param name="value">string value to send to the instrument</param>
        /// <remarks>
        /// 	<para>
        /// Sends a string to the instrument, without adding a
        /// <see cref="NewLine"/> at the end.</para>
        /// 	<para>For this method, a terminator will only be sent if the data string itself
        /// 	includes a termination character.</para>
        /// </remarks>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="value"/> is null.</exception>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public void Write(string value)
        {
            VerifyNotDisposed();
            // Null is rejected here; WriteLine(string) avoids this by concatenating first, so a
            // null value there still sends the newline.
            if (value == null)
                throw new ArgumentNullException("value");

            try
            {
                // The false argument defers flushing so the flush below can decide, based on
                // AutoFlush, whether END is sent now.
                m_iFormattedIO.WriteString(value, false);

                // With AutoFlush off, the string stays buffered and no END is asserted until
                // FlushWrite is called.
                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a one-arg formatted data value to the instrument.
        /// </summary>
        /// <param name="format">A format string that will be used to format the specified argument in order to
        /// construct the string representation to send to the instrument.</param>
        /// <param name="arg0">The argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <remarks>
        /// 	<para>For this method, a terminator will only be sent if the data string itself
        /// 	includes a termination character.</para>
        /// </remarks>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="format"/> is null.</exception>
        /// <exception cref="FormatException"><paramref name="format"/> is invalid. -or- The index of a format item is less than zero, or greater than or equal to the length of the args array.</exception>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public void Write(string format, object arg0)
        {
            // The fixed-arity overloads build the array themselves so that a single null argument
            // is passed as one null item, not as a null array.
            object[] args = new object[1];
            args[0] = arg0;
            Write(format, args);
        }

        /// <summary>
        /// Sends a two-arg formatted data value to the instrument.
        /// </summary>
        /// <param name="format">A format string that will be used to format the specified arguments in order to
        /// construct the string representation to send to the instrument.</param>
        /// <param name="arg0">The first argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <param name="arg1">The second argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <remarks>
        /// 	<para>For this method, a terminator will only be sent if the data string itself
        /// 	includes a termination character.</para>
        /// </remarks>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="format"/> is null.</exception>
        /// <exception cref="FormatException"><paramref name="format"/> is invalid. -or- The index of a format item is less than zero, or greater than or equal to the length of the args array.</exception>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public void Write(string format, object arg0, object arg1)
        {
            object[] args = new object[2];
            args[0] = arg0;
            args[1] = arg1;
            Write(format, args);
        }

        /// <summary>
        /// Sends a three-arg formatted data value to the instrument.
        /// </summary>
        /// <param name="format">A format string that will be used to format the specified arguments in order to
        /// construct the string representation to send to the instrument.</param>
        /// <param name="arg0">The first argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <param name="arg1">The second argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <param name="arg2">The third argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <remarks>
        /// 	<para>For this method, a terminator will only be sent if the data string itself
        /// 	includes a termination character.</para>
        /// </remarks>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="format"/> is null.</exception>
        /// <exception cref="FormatException"><paramref name="format"/> is invalid. -or- The index of a format item is less than zero, or greater than or equal to the length of the args array.</exception>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public void Write(string format, object arg0, object arg1, object arg2)
        {
            object[] args = new object[3];
            args[0] = arg0;
            args[1] = arg1;
            args[2] = arg2;
            Write(format, args);
        }

        /// <summary>
        /// Sends a n-arg formatted data value to the instrument.
        /// </summary>
        /// <param name="format">A format string that will be used to format the specified arguments in order to
        /// construct the string representation to send to the instrument.</param>
        /// <param name="args">A object of argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <remarks>
        /// 	<para>The string is formatted using the invariant culture.  For this method, a terminator will only be sent if the data string itself
        /// 	includes a termination character.</para>
        /// </remarks>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="format"/> or <paramref name="args"/> is null.</exception>
        /// <exception cref="FormatException"><paramref name="format"/> is invalid. -or- The index of a format item is less than zero, or greater than or equal to the length of the args array.</exception>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "There is no reason why the args shoulu be null; null is effectively the same as nothing.")]
        public void Write(string format, params object[] args)
        {
            // format and args are checked before VerifyNotDisposed, so a disposed object given bad
            // arguments throws ArgumentNullException.
            if (format == null)
                throw new ArgumentNullException("format");

            if (args == null)
                throw new ArgumentNullException("args");

            VerifyNotDisposed();
            try
            {
                // Invariant culture keeps numbers in instrument form on every machine: 1.5 is sent
                // as "1.5" and never as "1,5".
                string fstr = string.Format(CultureInfo.InvariantCulture, format, args);
                m_iFormattedIO.WriteString(fstr, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a <see cref="NewLine"/> string, which by default is a linefeed character, to the instrument.
        /// </summary>
        public void WriteLine()
        {
            // Goes through Write, so the NewLine string is sent and flushed like any other data.
            Write(m_newLine);
        }

        /// <summary>
        /// Sends a value to the instrument, by appending a <see cref="NewLine"/> string which by
        /// default is a linefeed character to the value when sending the data.
        /// </summary>
        /// <param name="value">The value to send to the instrument as a string.</param>
        /// <remarks>
        /// <para>For this method, a null value sends only the newline string.</para>
        /// <para>Formatted I/O does not support strings containing embedded nulls, that is, a character
        /// with a value of 0.  You receive an error when you attempt to use this method to
        /// send a string that contains embedded nulls. </para>
        /// </remarks>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public void WriteLine(string value)
        {
            // Concatenation turns a null value into the newline alone, for example null + "\n"
            // gives "\n".
            Write(value + m_newLine);
        }

        /// <summary>
        /// Sends a one-arg formatted data value to the instrument, by appending a <see cref="NewLine"/> string which by
        /// default is a linefeed character to the value when sending the data.
        /// </summary>
        /// <param name="format">A format string that will be used to format the specified argument in order to
        /// construct the string representation to send to the instrument.</param>
        /// <param name="arg0">The argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <exception cref="FormatException"><paramref name="format"/> is invalid. -or- The index of a format item is less than zero, or greater than or equal to the length of the args array.</exception>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public void WriteLine(string format, object arg0)
        {
            object[] args = new object[1];
            args[0] = arg0;
            // The newline is appended to the format string, so any brace in NewLine is parsed as
            // part of the format.
            Write(format + m_newLine, args);
        }

        /// <summary>
        /// Sends a two-arg formatted data value to the instrument, by appending a <see cref="NewLine"/> string which by
        /// default is a linefeed character to the value when sending the data.
        /// </summary>
        /// <param name="format">A format string that will be used to format the specified arguments in order to
        /// construct the string representation to send to the instrument.</param>
        /// <param name="arg0">The first argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <param name="arg1">The second argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <exception cref="FormatException"><paramref name="format"/> is invalid. -or- The index of a format item is less than zero, or greater than or equal to the length of the args array.</exception>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public void WriteLine(string format, object arg0, object arg1)
        {
            object[] args = new object[2];
            args[0] = arg0;
            args[1] = arg1;
            Write(format + m_newLine, args);
        }

        /// <summary>
        /// Sends a three-arg formatted data value to the instrument, by appending a <see cref="NewLine"/> string which by
        /// default is a linefeed character to the value when sending the data.
        /// </summary>
        /// <param name="format">A format string that will be used to format the specified arguments in order to
        /// construct the string representation to send to the instrument.</param>
        /// <param name="arg0">The first argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <param name="arg1">The second argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <param name="arg2">The third argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <exception cref="FormatException"><paramref name="format"/> is invalid. -or- The index of a format item is less than zero, or greater than or equal to the length of the args array.</exception>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public void WriteLine(string format, object arg0, object arg1, object arg2)
        {
            object[] args = new object[3];
            args[0] = arg0;
            args[1] = arg1;
            args[2] = arg2;
            Write(format + m_newLine, args);
        }

        /// <summary>
        /// Sends a n-arg formatted data value to the instrument, by appending a <see cref="NewLine"/> string which by
        /// default is a linefeed character to the value when sending the data.
        /// </summary>
        /// <param name="format">A format string that will be used to format the specified arguments in order to
        /// construct the string representation to send to the instrument.</param>
        /// <param name="args">A object of argument to use when formatting the string representation
        /// to be sent to the instrument.</param>
        /// <exception cref="FormatException"><paramref name="format"/> is invalid. -or- The index of a format item is less than zero, or greater than or equal to the length of the args array.</exception>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "We pass the required validation to the Write() method.")]
        public void WriteLine(string format, params object[] args)
        {
            // Validation of format and args happens in Write; a null format here becomes just the
            // newline after concatenation.
            Write(format + m_newLine, args);
        }

        /// <summary>
        /// Sends a Byte value to the instrument
        /// </summary>
        /// <param name="value">Byte value to send to the instrument</param>
        public void WriteNumber(byte value)
        {
            VerifyNotDisposed();
            try
            {
                // The type code tells formatted I/O how to render the value; the trailing false
                // defers the flush to the AutoFlush check.
                m_iFormattedIO.WriteNumber(value, IEEEASCIIType.ASCIIType_UI1, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a single Int16 value to the instrument
        /// </summary>
        /// <param name="value"> Int16 value to send to the instrument </param>
        public void WriteNumber(short value)
        {
            VerifyNotDisposed();
            try
            {
                m_iFormattedIO.WriteNumber(value, IEEEASCIIType.ASCIIType_I2, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a single Int32 value to the instrument
        /// </summary>
        /// <param name="value"> Int32 value to send to the instrument </param>
        public void WriteNumber(int value)
        {
            VerifyNotDisposed();
            try
            {
                m_iFormattedIO.WriteNumber(value, IEEEASCIIType.ASCIIType_I4, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a single Single value to the instrument
        /// </summary>
        /// <param name="value"> Single value to send to the instrument </param>
        public void WriteNumber(float value)
        {
            VerifyNotDisposed();
            try
            {
                m_iFormattedIO.WriteNumber(value, IEEEASCIIType.ASCIIType_R4, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a single Double value to the instrument
        /// </summary>
        /// <param name="value"> Double value to send to the instrument </param>
        public void WriteNumber(double value)
        {
            VerifyNotDisposed();
            try
            {
                m_iFormattedIO.WriteNumber(value, IEEEASCIIType.ASCIIType_R8, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a single object value to the instrument
        /// </summary>
        /// <param name="value"> object value to send to the instrument </param>
        /// <remarks>
        /// The actual layout of the data is determined by the type of <paramref name="value"/>.
        /// </remarks>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public void WriteNumber(object value)
        {
            VerifyNotDisposed();
            try
            {
                // ASCIIType_Any lets formatted I/O choose the layout from the runtime type of the
                // boxed value.
                m_iFormattedIO.WriteNumber(value, IEEEASCIIType.ASCIIType_Any, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a set of Byte value to the instrument
        /// </summary>
        /// <param name="data"> Array of Byte values to be sent to the instrument </param>
        /// <remarks>
        /// The elements are sent separated by <see cref="ListSeparator"/>.
        /// </remarks>
        public void WriteList(byte[] data)
        {
            VerifyNotDisposed();
            if (data == null)
                throw new ArgumentNullException("data");

            try
            {
                // WriteList takes the data by reference as an object, so the typed array is boxed
                // into a local first.
                object buffer = data;
                IEEEASCIIType typ = IEEEASCIIType.ASCIIType_UI1;
                // Items are joined with the current ListSeparator; with the default comma, {1, 2,
                // 3} is sent as "1,2,3".
                m_iFormattedIO.WriteList(ref buffer, typ, m_listSeparator, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a set of Int16 values to the instrument
        /// </summary>
        /// <param name="data"> Array of Int16 values to be sent to the instrument </param>
        /// <remarks>
        /// The elements are sent separated by <see cref="ListSeparator"/>.
        /// </remarks>
        public void WriteList(short[] data)
        {
            VerifyNotDisposed();
            if (data == null)
                throw new ArgumentNullException("data");

            try
            {
                object buffer = data;
                IEEEASCIIType typ = IEEEASCIIType.ASCIIType_I2;
                m_iFormattedIO.WriteList(ref buffer, typ, m_listSeparator, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a set of Int32 values to the instrument
        /// </summary>
        /// <param name="data"> Array of Int32 values to be sent to the instrument </param>
        /// <remarks>
        /// The elements are sent separated by <see cref="ListSeparator"/>.
        /// </remarks>
        public void WriteList(int[] data)
        {
            VerifyNotDisposed();
            if (data == null)
                throw new ArgumentNullException("data");

            try
            {
                object buffer = data;
                IEEEASCIIType typ = IEEEASCIIType.ASCIIType_I4;
                m_iFormattedIO.WriteList(ref buffer, typ, m_listSeparator, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a set of Single values to the instrument
        /// </summary>
        /// <param name="data"> Array of Single values to be sent to the instrument </param>
        /// <remarks>
        /// The elements are sent separated by <see cref="ListSeparator"/>.
        /// </remarks>
        public void WriteList(float[] data)
        {
            VerifyNotDisposed();
            if (data == null)
                throw new ArgumentNullException("data");

            try
            {
                object buffer = data;
                IEEEASCIIType typ = IEEEASCIIType.ASCIIType_R4;
                m_iFormattedIO.WriteList(ref buffer, typ, m_listSeparator, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a set of Double values to the instrument
        /// </summary>
        /// <param name="data"> Array of Double values to be sent to the instrument </param>
        /// <remarks>
        /// The elements are sent separated by <see cref="ListSeparator"/>.
        /// </remarks>
        public void WriteList(double[] data)
        {
            VerifyNotDisposed();
            if (data == null)
                throw new ArgumentNullException("data");

            try
            {
                object buffer = data;
                IEEEASCIIType typ = IEEEASCIIType.ASCIIType_R8;
                m_iFormattedIO.WriteList(ref buffer, typ, m_listSeparator, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a set of String values to the instrument
        /// </summary>
        /// <param name="data"> Array of String values to be sent to the instrument </param>
        /// <remarks>
        /// The elements are sent separated by <see cref="ListSeparator"/>.
        /// </remarks>
        public void WriteList(string[] data)
        {
            VerifyNotDisposed();
            if (data == null)
                throw new ArgumentNullException("data");

            try
            {
                object buffer = data;
                // Strings are sent as list items without extra quoting by this method.
                IEEEASCIIType typ = IEEEASCIIType.ASCIIType_BSTR;
                m_iFormattedIO.WriteList(ref buffer, typ, m_listSeparator, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a set of object values to the instrument
        /// </summary>
        /// <param name="data"> Array of object values to be sent to the instrument </param>
        /// <remarks>
        /// The elements are sent separated by <see cref="ListSeparator"/>.
        /// The actual layout of the data is determined by the type of data in the array.
        /// </remarks>
        public void WriteList(object[] data)
        {
            VerifyNotDisposed();
            if (data == null)
                throw new ArgumentNullException("data");

            try
            {
                object buffer = data;
                IEEEASCIIType typ = IEEEASCIIType.ASCIIType_Any;
                m_iFormattedIO.WriteList(ref buffer, typ, m_listSeparator, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Writes a set of Byte values to the instrument as an IEEE488.2-formatted packet
        /// </summary>
        /// <param name="data"> Array of Byte values to be sent to the instrument </param>
        public void WriteIeeeBlock(byte[] data)
        {
            VerifyNotDisposed();
            if (data == null)
                throw new ArgumentNullException("data");

            try
            {
                // The empty first argument means no command text is sent before the block header.
                m_iFormattedIO.WriteIEEEBlock(string.Empty, data, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Writes a set of Int16 values to the instrument as an IEEE488.2-formatted packet
        /// </summary>
        /// <param name="data"> Array of Int16 values to be sent to the instrument </param>
        public void WriteIeeeBlock(short[] data)
        {
            VerifyNotDisposed();
            if (data == null)
                throw new ArgumentNullException("data");

            try
            {
                // The array element size fixes the block length: 4 shorts make an 8-byte block
                // with header "#18".
                m_iFormattedIO.WriteIEEEBlock(string.Empty, data, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Writes a set of Int32 values to the instrument as an IEEE488.2-formatted packet
        /// </summary>
        /// <param name="data"> Array of Int32 values to be sent to the instrument </param>
        public void WriteIeeeBlock(int[] data)
        {
            VerifyNotDisposed();
            if (data == null)
                throw new ArgumentNullException("data");

            try
            {
                m_iFormattedIO.WriteIEEEBlock(string.Empty, data, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Writes a set of Single values to the instrument as an IEEE488.2-formatted packet
        /// </summary>
        /// <param name="data"> Array of Single values to be sent to the instrument </param>
        public void WriteIeeeBlock(float[] data)
        {
            VerifyNotDisposed();
            if (data == null)
                throw new ArgumentNullException("data");

            try
            {
                m_iFormattedIO.WriteIEEEBlock(string.Empty, data, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Writes a set of Double values to the instrument as an IEEE488.2-formatted packet
        /// </summary>
        /// <param name="data"> Array of Double values to be sent to the instrument </param>
        public void WriteIeeeBlock(double[] data)
        {
            VerifyNotDisposed();
            if (data == null)
                throw new ArgumentNullException("data");

            try
            {
                // Values are written in the byte order set by InstrumentByteOrder.
                m_iFormattedIO.WriteIEEEBlock(string.Empty, data, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Sends a series of characters to the instrument as an IEEE488.2-formatted packet.
        /// </summary>
        /// <param name="data"> Array of characters to be sent to the instrument. </param>
        /// <remarks>
        /// If string contains non-ASCII characters they will be lost.
        /// </remarks>
        public void WriteIeeeBlock(string data)
        {
            VerifyNotDisposed();
            if (data == null)
                throw new ArgumentNullException("data");

            try
            {
                // ASCII encoding turns every non-ASCII character into '?', so the block length
                // equals the string length.
                byte[] buf = Encoding.ASCII.GetBytes(data);
                m_iFormattedIO.WriteIEEEBlock(string.Empty, buf, false);

                if (m_autoFlush)
                    m_iFormattedIO.FlushWrite(s_defaultFlushToEND);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Reads the available output of the instrument and trims any trailing carriage return, line feed
        /// and (if enabled) termination characters.
        /// </summary>
        /// <returns>Returns a string representation of instrument output</returns>
        public string Read()
        {
            return Read(true);
        }

        /// <summary>
        /// Reads the available output of the instrument.
        /// </summary>
        /// <param name="trimEnd">Specifies whether trailing carriage return, line feed and (if enabled)
        /// termination characters are removed.</param>
        /// <returns>Returns a string representation of instrument output.</returns>
        public string Read(bool trimEnd)
        {
            VerifyNotDisposed();
            try
            {
                // ReadString returns one response as delivered by formatted I/O; the trimming
                // below is done here, not by VISA.
                string res = m_iFormattedIO.ReadString();

                if (trimEnd)
                {
                    char[] trimChars;
                    // The termination character is trimmed only while it is enabled, so disabling
                    // it leaves that character in the result unless it is CR or LF.
                    if (m_iMessage.TerminationCharacterEnabled)
                        trimChars = new char[] { '\r', '\n', Convert.ToChar(m_iMessage.TerminationCharacter) };
                    else
                        trimChars = new char[] { '\r', '\n' };

                    // TrimEnd removes any mix of the listed characters from the end: "1.5\r\n"
                    // becomes "1.5".
                    res = res.TrimEnd(trimChars);
                }

                return res;
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Reads a numeric that has no particular type.
        /// </summary>
        /// <remarks>
        /// This method is typically used when an instrument's response may vary, such as when it does not declare
        /// its response type.
        /// </remarks>
        /// <returns>Next available numeric value. Its type depends upon the data at the instrument.</returns>
        public object ReadNumber()
        {
            VerifyNotDisposed();
            try
            {
                // The second argument flushes the rest of the response after the number when
                // AutoFlush is on, so a following read starts at a fresh response.
                return m_iFormattedIO.ReadNumber(IEEEASCIIType.ASCIIType_Any, m_autoFlush);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Reads a numeric value and returns it as a Byte
        /// </summary>
        /// <returns>Next available numeric value converted to a Byte value.</returns>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public byte ReadNumberAsByte()
        {
            VerifyNotDisposed();
            try
            {
                object num = m_iFormattedIO.ReadNumber(IEEEASCIIType.ASCIIType_UI1, m_autoFlush);
                // The unboxing cast assumes ReadNumber returns a boxed double for this type code;
                // any other boxed type throws InvalidCastException.
                double val = (double) num;
                // The double-to-byte cast truncates and, in the default unchecked context, wraps
                // out-of-range values instead of throwing.
                return (byte) val;
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Reads a numeric value and returns it as a Int16
        /// </summary>
        /// <returns>Next available numeric value converted to a Int16 value.</returns>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public short ReadNumberAsInt16()
        {
            VerifyNotDisposed();
            try
            {
                object num = m_iFormattedIO.ReadNumber(IEEEASCIIType.ASCIIType_I2, m_autoFlush);
                double val = (double) num;
                // The conversion truncates toward zero: 12.9 becomes 12.
                return (short) val;
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Reads a numeric value and returns it as a Int32
        /// </summary>
        /// <returns>Next available numeric value converted to a Int32 value.</returns>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public int ReadNumberAsInt32()
        {
            VerifyNotDisposed();
            try
            {
                object num = m_iFormattedIO.ReadNumber(IEEEASCIIType.ASCIIType_I4, m_autoFlush);
                double val = (double) num;
                // Truncates like the other integer readers; values outside the Int32 range give an
                // unspecified result in unchecked context.
                return (int) val;
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Reads a numeric value and returns it as a Single
        /// </summary>
        /// <returns>Next available numeric value converted to a Single value.</returns>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public float ReadNumberAsSingle()
        {
            VerifyNotDisposed();
            try
            {
                object num = m_iFormattedIO.ReadNumber(IEEEASCIIType.ASCIIType_R4, m_autoFlush);
                double val = (double) num;
                // Narrowing to float may lose precision beyond about seven significant digits.
                return (float) val;
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Reads a numeric value and returns it as a Double
        /// </summary>
        /// <returns>Next available numeric value converted to a Double value.</returns>
        /// <exception cref="VisaException"><para>Remarks:  The specific VISA error code returned by the underlying component.</para></exception>
        public double ReadNumberAsDouble()
        {
            VerifyNotDisposed();
            try
            {
                object num = m_iFormattedIO.ReadNumber(IEEEASCIIType.ASCIIType_R8, m_autoFlush);
                double val = (double) num;
                return val;
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Reads a list of data.
        /// </summary>
        /// <remarks>
        /// This method is typically used when an instrument's response contains no particular format, such
        /// as when it does not declare its response type.
        /// </remarks>
        /// <returns>A mix of data corresponding to instrument output.</returns>
        public object[] ReadList()
        {
            VerifyNotDisposed();
            object rtnObject;
            try
            {
                // List items are split on the current ListSeparator, which must match the
                // instrument's output.
                rtnObject = m_iFormattedIO.ReadList(IEEEASCIIType.ASCIIType_Any, m_listSeparator);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }

            // A non-array result, such as an empty response, is returned as an empty array rather
            // than null.
            Array retArr = rtnObject as Array;

            object[] retList;
            if (retArr != null)
            {
                // This cast needs the result to be an object array; an array of any other element
                // type throws InvalidCastException.
                retList = (object[]) retArr;
            }
            else
                retList = new object[0];

            return retList;
        }

        /// <summary>
        /// Reads a numeric list and returns a typed array of the output.
        /// </summary>
        /// <returns>A typed array of the data from the instrument.</returns>
        public byte[] ReadListAsByteArray()
        {
            VerifyNotDisposed();
            object rtnObject;
            try
            {
                rtnObject = m_iFormattedIO.ReadList(IEEEASCIIType.ASCIIType_UI1, m_listSeparator);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }

            Array srcArr = rtnObject as Array;

            byte[] retList;
            if (srcArr != null)
            {
                // Copying into a new typed array gives callers a typed array whatever element type
                // the COM result uses; CopyTo throws if the elements cannot be converted.
                retList = new byte[srcArr.Length];
                srcArr.CopyTo(retList, 0);
            }
            else
                retList = new byte[0];

            return retList;
        }

        /// <summary>
        /// Reads a numeric list and returns a typed array of the output.
        /// </summary>
        /// <returns>A typed array of the data from the instrument.</returns>
        public short[] ReadListAsInt16Array()
        {
            VerifyNotDisposed();
            object rtnObject;
            try
            {
                rtnObject = m_iFormattedIO.ReadList(IEEEASCIIType.ASCIIType_I2, m_listSeparator);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }

            Array srcArr = rtnObject as Array;

            short[] retList;
            if (srcArr != null)
            {
                retList = new short[srcArr.Length];
                srcArr.CopyTo(retList, 0);
            }
            else
                retList = new short[0];

            return retList;
        }

        /// <summary>
        /// Reads a numeric list and returns a typed array of the output.
        /// </summary>
        /// <returns>A typed array of the data from the instrument.</returns>
        public int[] ReadListAsInt32Array()
        {
            VerifyNotDisposed();
            object rtnObject;
            try
            {
                rtnObject = m_iFormattedIO.ReadList(IEEEASCIIType.ASCIIType_I4, m_listSeparator);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }

            Array srcArr = rtnObject as Array;

            int[] retList;
            if (srcArr != null)
            {
                retList = new int[srcArr.Length];
                srcArr.CopyTo(retList, 0);
            }
            else
                retList = new int[0];

            return retList;
        }

        /// <summary>
        /// Reads a numeric list and returns a typed array of the output.
        /// </summary>
        /// <returns>A typed array of the data from the instrument.</returns>
        public float[] ReadListAsSingleArray()
        {
            VerifyNotDisposed();
            object rtnObject;
            try
            {
                rtnObject = m_iFormattedIO.ReadList(IEEEASCIIType.ASCIIType_R4, m_listSeparator);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }

            Array srcArr = rtnObject as Array;

            float[] retList;
            if (srcArr != null)
            {
                retList = new float[srcArr.Length];
                srcArr.CopyTo(retList, 0);
            }
            else
                retList = new float[0];

            return retList;
        }

        /// <summary>
        /// Reads a numeric list and returns a typed array of the output.
        /// </summary>
        /// <returns>A typed array of the data from the instrument.</returns>
        public double[] ReadListAsDoubleArray()
        {
            VerifyNotDisposed();
            object rtnObject;
            try
            {
                rtnObject = m_iFormattedIO.ReadList(IEEEASCIIType.ASCIIType_R8, m_listSeparator);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }

            Array srcArr = rtnObject as Array;

            double[] retList;
            if (srcArr != null)
            {
                retList = new double[srcArr.Length];
                srcArr.CopyTo(retList, 0);
            }
            else
                retList = new double[0];

            return retList;
        }

        /// <summary>
        /// Reads a list of strings and returns a typed array of the output.
        /// </summary>
        /// <returns>A typed array of the data from the instrument.</returns>
        public string[] ReadListAsStringArray()
        {
            VerifyNotDisposed();
            object rtnObject;
            try
            {
                // Each list item is returned as a string without numeric parsing.
                rtnObject = m_iFormattedIO.ReadList(IEEEASCIIType.ASCIIType_BSTR, m_listSeparator);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }

            Array srcArr = rtnObject as Array;

            string[] retList;
            if (srcArr != null)
            {
                retList = new string[srcArr.Length];
                srcArr.CopyTo(retList, 0);
            }
            else
                retList = new string[0];

            return retList;
        }

        /// <summary>
        /// Reads an IEEE block from the VISA I/O session and returns it as a string.
        /// </summary>
        /// <returns>Returns a string</returns>
        public string ReadIeeeBlockAsString()
        {
            // The parameterless block readers never skip leading bytes; any text before '#' makes
            // the read fail instead of being discarded.
            return ReadIeeeBlockAsString(false);
        }

        /// <summary>
        /// Read a series of characters from the VISA I/O session and returns them as a string.
        /// </summary>
        /// <param name="seekToBlock">
        /// Set it to true to cause the I/O session to discard any bytes it reads looking for the '#' 
        /// character that begins a definite-length block; discarded bytes will not be available to future I/O operations.
        /// </param>
        /// <remarks>
        /// If string contains non-ASCII characters they will be lost.
        /// </remarks>
        /// <returns>Returns a string</returns>
        public string ReadIeeeBlockAsString(bool seekToBlock)
        {
            VerifyNotDisposed();
            object rtnObject;
            try
            {
                // With seekToBlock true, bytes before '#' are consumed and lost to later reads.
                rtnObject = m_iFormattedIO.ReadIEEEBlock(IEEEBinaryType.BinaryType_UI1, seekToBlock, m_autoFlush);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }

            Array srcArr = rtnObject as Array;

            string retList;
            if (srcArr != null)
            {
                // The double cast through object needs the result to be a byte array; ASCII
                // decoding turns bytes above 127 into '?'.
                retList = Encoding.ASCII.GetString((byte[]) (object) srcArr);
            }
            else
                retList = string.Empty;

            return retList;
        }

        /// <summary>
        /// Read a series of characters from the VISA I/O session and returns them as an array of bytes.
        /// </summary>
        /// <remarks>
        /// Note that most instruments will send a "#" followed by the size of the data buffer as the first character(s) of a response to a read.
        /// </remarks>
        /// <returns>Returns an array of bytes.</returns>
        public byte[] ReadIeeeBlockAsByteArray()
        {
            return ReadIeeeBlockAsByteArray(false);
        }

        /// <summary>
        /// Read a series of characters from the VISA I/O session and returns them as an array of bytes.
        /// </summary>
        /// <param name="seekToBlock">
        /// Set it to true to cause the I/O session to discard any bytes it reads looking for the '#' 
        /// character that begins a definite-length block; discarded bytes will not be available to future I/O operations.
        /// </param>
        /// <returns>Returns an array of bytes.</returns>
        /// <remarks>
        /// Note that most instruments will send a "#" followed by the size of the data buffer as the first character(s) of a response to a read.
        /// </remarks>
        public byte[] ReadIeeeBlockAsByteArray(bool seekToBlock)
        {
            VerifyNotDisposed();
            object rtnObject;
            try
            {
                rtnObject = m_iFormattedIO.ReadIEEEBlock(IEEEBinaryType.BinaryType_UI1, seekToBlock, m_autoFlush);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }

            Array srcArr = rtnObject as Array;

            byte[] retList;
            if (srcArr != null)
            {
                retList = new byte[srcArr.Length];
                srcArr.CopyTo(retList, 0);
            }
            else
                retList = new byte[0];

            return retList;
        }

        /// <summary>
        /// Read a series of characters from the VISA I/O session and returns them as an array of 2-byte integers.
        /// </summary>
        /// <remarks>
        /// Note that most instruments will send a "#" followed by the size of the data buffer as the first character(s) of a response to a read.
        /// </remarks>
        /// <returns>Returns an array of 2-byte integers.</returns>
        public short[] ReadIeeeBlockAsInt16Array()
        {
            return ReadIeeeBlockAsInt16Array(false);
        }

        /// <summary>
        /// Read a series of characters from the VISA I/O session and returns them as an array of 2-byte integers.
        /// </summary>
        /// <param name="seekToBlock">
        /// Set it to true to cause the I/O session to discard any bytes it reads looking for the '#' 
        /// character that begins a definite-length block; discarded bytes will not be available to future I/O operations.
        /// </param>
        /// <returns>Returns an array of 2-byte integers.</returns>
        /// <remarks>
        /// Note that most instruments will send a "#" followed by the size of the data buffer as the first character(s) of a response to a read.
        /// </remarks>
        public short[] ReadIeeeBlockAsInt16Array(bool seekToBlock)
        {
            VerifyNotDisposed();
            object rtnObject;
            try
            {
                // Element values are assembled using the InstrumentByteOrder setting.
                rtnObject = m_iFormattedIO.ReadIEEEBlock(IEEEBinaryType.BinaryType_I2, seekToBlock, m_autoFlush);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }

            Array srcArr = rtnObject as Array;

            short[] retList;
            if (srcArr != null)
            {
                retList = new short[srcArr.Length];
                srcArr.CopyTo(retList, 0);
            }
            else
                retList = new short[0];

            return retList;
        }

        /// <summary>
        /// Read a series of characters from the VISA I/O session and returns them as an array of 4-byte integers.
        /// </summary>
        /// <returns>Returns an array of 4-byte integers.</returns>
        /// <remarks>
        /// Note that most instruments will send a "#" followed by the size of the data buffer as the first character(s) of a response to a read.
        /// </remarks>
        public int[] ReadIeeeBlockAsInt32Array()
        {
            return ReadIeeeBlockAsInt32Array(false);
        }

        /// <summary>
        /// Read a series of characters from the VISA I/O session and returns them as an array of 4-byte integers.
        /// </summary>
        /// <param name="seekToBlock">
        /// Set it to true to cause the I/O session to discard any bytes it reads looking for the '#' 
        /// character that begins a definite-length block; discarded bytes will not be available to future I/O operations.
        /// </param>
        /// <returns>Returns an array of 4-byte integers.</returns>
        /// <remarks>
        /// Note that most instruments will send a "#" followed by the size of the data buffer as the first character(s) of a response to a read.
        /// </remarks>
        public int[] ReadIeeeBlockAsInt32Array(bool seekToBlock)
        {
            VerifyNotDisposed();
            object rtnObject;
            try
            {
                rtnObject = m_iFormattedIO.ReadIEEEBlock(IEEEBinaryType.BinaryType_I4, seekToBlock, m_autoFlush);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }

            Array srcArr = rtnObject as Array;

            int[] retList;
            if (srcArr != null)
            {
                retList = new int[srcArr.Length];
                srcArr.CopyTo(retList, 0);
            }
            else
                retList = new int[0];

            return retList;
        }

        /// <summary>
        /// Reads a series of characters from the VISA I/O session and returns them as an array of floating-point numbers.
        /// </summary>
        /// <returns>Returns an array of floating-point numbers.</returns>
        /// <remarks>
        /// Note that most instruments will send a "#" followed by the size of the data buffer as the first character(s) of a response to a read.
        /// </remarks>
        public float[] ReadIeeeBlockAsSingleArray()
        {
            return ReadIeeeBlockAsSingleArray(false);
        }

        /// <summary>
        /// Read a series of characters from the VISA I/O session and returns them as an array of floating-point numbers.
        /// </summary>
        /// <param name="seekToBlock">
        /// Set it to true to cause the I/O session to discard any bytes it reads looking for the '#' 
        /// character that begins a definite-length block; discarded bytes will not be available to future I/O operations.
        /// </param>
        /// <returns>Returns an array of floating-point numbers.</returns>
        /// <remarks>
        /// Note that most instruments will send a "#" followed by the size of the data buffer as the first character(s) of a response to a read.
        /// </remarks>
        public float[] ReadIeeeBlockAsSingleArray(bool seekToBlock)
        {
            VerifyNotDisposed();
            object rtnObject;
            try
            {
                rtnObject = m_iFormattedIO.ReadIEEEBlock(IEEEBinaryType.BinaryType_R4, seekToBlock, m_autoFlush);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }

            Array srcArr = rtnObject as Array;

            float[] retList;
            if (srcArr != null)
            {
                retList = new float[srcArr.Length];
                srcArr.CopyTo(retList, 0);
            }
            else
                retList = new float[0];

            return retList;
        }

        /// <summary>
        /// Read a series of characters from the VISA I/O session and returns them as an array of doubles.
        /// </summary>
        /// <returns>Returns an array of doubles.</returns>
        /// <remarks>
        /// Note that most instruments will send a "#" followed by the size of the data buffer as the first character(s) of a response to a read.
        /// </remarks>
        public double[] ReadIeeeBlockAsDoubleArray()
        {
            return ReadIeeeBlockAsDoubleArray(false);
        }

        /// <summary>
        /// Read a series of characters from the VISA I/O session and returns them as an array of 8-byte floating-point numbers.
        /// </summary>
        /// <param name="seekToBlock">
        /// Set it to true to cause the I/O session to discard any bytes it reads looking for the '#' 
        /// character that begins a definite-length block; discarded bytes will not be available to future I/O operations.
        /// </param>
        /// <returns>Returns an array of 8-byte floating-point numbers.</returns>
        /// <remarks>
        /// Note that most instruments will send a "#" followed by the size of the data buffer as the first character(s) of a response to a read.
        /// </remarks>
        public double[] ReadIeeeBlockAsDoubleArray(bool seekToBlock)
        {
            VerifyNotDisposed();
            object rtnObject;
            try
            {
                rtnObject = m_iFormattedIO.ReadIEEEBlock(IEEEBinaryType.BinaryType_R8, seekToBlock, m_autoFlush);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }

            Array srcArr = rtnObject as Array;

            double[] retList;
            if (srcArr != null)
            {
                retList = new double[srcArr.Length];
                srcArr.CopyTo(retList, 0);
            }
            else
                retList = new double[0];

            return retList;
        }

        /// <summary>
        /// Read exactly count bytes from the VISA I/O session.  This method returns the array of data that was read.
        /// </summary>
        /// <param name="count"> The number of bytes to read into the array.</param>
        /// <remarks>
        /// This method bypasses the normal formatted I/O used by the other methods.  If you mix unbuffered calls with other read calls, you may need to
        /// explicitly flush the buffers with FlushRead() before trying to do the formatted I/O.
        /// </remarks>
        /// <returns>Array containing the bytes that were read from the VISA I/O session.</returns>
        public byte[] UnbufferedRead(int count)
        {
            VerifyNotDisposed();
            // Zero is allowed; only negative counts are refused.
            if (count < 0)
            {
                string msg = SR.GetString("Arg_MustBeGreaterThanZero");
                throw new ArgumentOutOfRangeException("count", count, msg);
            }

            try
            {
                // Reads straight from the session, so data already held in the formatted read
                // buffer is not returned here.
                return (byte[]) m_iMessage.Read(count);
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Write exactly count bytes to the VISA I/O session.  This method returns the number of bytes written to the session.
        /// </summary>
        /// <param name="bytes">The array whose bytes will be written out to the I/O session.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="bytes"/> is null.</exception>
        public int UnbufferedWrite(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }
            // Sends the whole array with END asserted on its last byte.
            return UnbufferedWrite(bytes, 0, bytes.Length, true);
        }

        /// <summary>
        /// Write exactly count bytes to the VISA I/O session.  This method returns the number of bytes written to the session.
        /// </summary>
        /// <param name="bytes">The array whose bytes will be written out to the I/O session.</param>
        /// <param name="sendEnd">Specifies whether to assert END with the last byte written.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="bytes"/> is null.</exception>
        public int UnbufferedWrite(byte[] bytes, bool sendEnd)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }
            return UnbufferedWrite(bytes, 0, bytes.Length, sendEnd);
        }

        /// <summary>
        /// Write exactly count bytes to the VISA I/O session.  This method returns the number of bytes written to the session.
        /// </summary>
        /// <param name="bytes">
        ///  An array of bytes to write data from.
        /// </param>
        /// <param name="index">
        ///  The zero-based index within this array to begin writing from.
        /// </param>
        /// <param name="count">
        ///  The number of bytes to write to the session.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        ///  index or count is less than zero.
        /// </exception>
        ///  <exception cref="ArgumentException">
        ///  index is not within the array -or- index plus count
        ///  specifies a position outside this array.
        /// </exception>
        public int UnbufferedWrite(byte[] bytes, int index, int count)
        {
            // Defaults to asserting END on the last byte written.
            return UnbufferedWrite(bytes, index, count, true);
        }
        /// <summary>
        /// Write exactly count bytes to the VISA I/O session. This method returns the number of bytes written to the session. 
        /// </summary>
        ///  <param name="bytes">
        /// An array of bytes to write data from.
        /// </param>
        /// <param name="index">
        ///  The zero-based index within this array to begin writing from.
        /// </param>
        /// <param name="count">
        /// The number of bytes to write to the session.
        /// </param>
        /// <param name="sendEnd">
        ///  Specifies whether to assert END with the last byte written.  
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// index or count is less than zero.
        /// </exception>
        ///  <exception cref="ArgumentException">
        /// index is not within the array -or- index plus count
        /// specifies a position outside this array.
        /// </exception>
        /// <exception cref="ArgumentNullException">bytes is a null reference</exception>
        public int UnbufferedWrite(byte[] bytes, int index, int count, bool sendEnd)
        {
            VerifyNotDisposed();
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }

            // Verify index within the bytes array.
            if (index < 0)
            {
                string msg = SR.GetString("Arg_MustBeGreaterThanZero");
                throw new ArgumentOutOfRangeException("index", index, msg);
            }

            if (count < 0)
            {
                string msg = SR.GetString("Arg_MustBeGreaterThanZero");
                throw new ArgumentOutOfRangeException("count", count, msg);
            }

            // Make sure that index and count are within the valid range of values within
            // the bytes array.
            if (index >= bytes.Length || count > bytes.Length - index)
            {
                // Index must point inside the array, so an empty array is refused even with a
                // count of zero; for 10 bytes, index 8 with count 3 is refused because 3 > 10 - 8.
                throw new ArgumentException(SR.GetString("Arg_InvalidIndexCountCombo"));
            }

            // If index is zero, simply pass the bytes array.  Otherwise, copy the subset of
            // the array between the given index and the given count.
            byte[] writeBytes;
            // A copy is made only for a non-zero index; for 10 bytes, index 2 and count 3 copies
            // bytes 2, 3 and 4 into a new 3-byte array.
            if (index != 0)
            {
                writeBytes = new byte[count];

                Array.Copy(bytes, index, writeBytes, 0, count);
            }
            else
            {
                // With index 0 the whole array is passed and count limits how many bytes are
                // written.
                writeBytes = bytes;
            }

            try
            {
                // Temporarily set the END behavior requested by the caller.
                bool bWasEOM = m_iMessage.SendEndEnabled;
                try
                {
                    // SendEndEnabled is a session setting, so it is changed only for this call and
                    // restored in the finally block.
                    m_iMessage.SendEndEnabled = sendEnd;
                    // Write takes the buffer by reference, which is why writeBytes is a local
                    // variable; the return value is the number of bytes actually sent.
                    return m_iMessage.Write(ref writeBytes, count);
                }
                catch (COMException ex)
                {
                    Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
                finally
                {
                    // The restore runs whether or not the write fails; if the restore itself
                    // fails, the outer catch converts that COMException too.
                    m_iMessage.SendEndEnabled = bWasEOM;
                }
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
        }

        /// <summary>
        /// Adds or removes an event handler for the ServiceRequest event.
        /// </summary>
        /// <remarks>
        /// The event is raised when the instrument requests service and its status byte has the RQS bit (0x40) set.
        /// If <see cref="SynchronizingObject"/> is set, the event is marshaled through it.
        /// Handlers must not call <see cref="Dispose"/> or remove themselves from within the event.
        /// </remarks>
        /// <exception cref="NotSupportedException">The session is a TCPIP socket session.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "We are validating the inputs, it is just that we are doing it in the get method.")]
        public event ServiceRequestEventHandler ServiceRequest
        {
            add
            {
                VerifyNotDisposed();
                // Socket sessions cannot deliver SRQ events, so subscribing is refused before
                // anything is added.
                if (m_iMessage is ITcpipSocket)
                    throw new NotSupportedException(SR.GetString("Srq_NotSupportedBySocket"));

                Debug.Assert(value != null);
                // The delegate is combined before installing the handler, so an SRQ arriving
                // immediately after installation already has a subscriber.
                m_serviceRequestDelegate += value;

                // The SRQ handler is only installed once there are subscribers.
                if (m_serviceRequestCallback == null)
                {
                    // Only the first subscriber installs the VISA handler; later subscribers are
                    // added to the existing delegate.
                    m_serviceRequestCallback = new InternalServiceRequestCallback(this);
                    try
                    {
                        IEventManager mgr = (IEventManager) m_iMessage;
                        IEventHandler handler = m_serviceRequestCallback;
                        // The same user handle must be passed to InstallHandler, EnableEvent and
                        // later UninstallHandler so that VISA matches the three calls.
                        int userHandle = m_serviceRequestCallback.UserHandle;
                        mgr.InstallHandler(EventType.EVENT_SERVICE_REQ, handler, userHandle, 0);
                        // Events must be enabled for the handler mechanism as well as installed,
                        // or VISA never calls HandleEvent.
                        mgr.EnableEvent(EventType.EVENT_SERVICE_REQ, EventMechanism.EVENT_HNDLR, userHandle);

                        if (s_traceSwitch.TraceInfo)
                        	LogTraceInfo(string.Format("installed SRQ handler {0}", userHandle));
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }
            remove
            {
                // Removal after Dispose is silently ignored because Dispose already dropped all
                // subscribers.
                if (m_disposed) return;

                // Same check as in the Dispose method; removing from within the SRQ handler would deadlock.
                if (System.Threading.Thread.CurrentThread == m_serviceRequestThread)
                    throw new InvalidOperationException(SR.GetString("Ex_CantCallMethodOnSrqThread"));

                Debug.Assert(value != null);

                // Taken so removal cannot run while OnServiceRequest is calling the delegate under
                // the same lock.
                lock (m_serviceRequestDelSyncObj)
                {
                    if (m_serviceRequestDelegate != null)
                    {
                        m_serviceRequestDelegate -= value;

                        // The VISA handler is uninstalled only when the last subscriber leaves.
                        if (m_serviceRequestDelegate == null)
                            UninstallServiceRequestHandler();
                    }
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void UninstallServiceRequestHandler()
        {
            // The outer try/finally makes sure that m_serviceRequestCallback is set to null even if one of the below m_iMessage methods fails.
            try
            {
                // Also called from Dispose, where either field may already be null after a failed
                // construction.
                if ((m_serviceRequestCallback != null) && (m_iMessage != null))
                {
                    IEventManager mgr = (IEventManager) m_iMessage;

                    // Events are disabled before the handler is uninstalled so no new SRQ is
                    // dispatched to a handler being removed.
                    mgr.DisableEvent(EventType.EVENT_SERVICE_REQ, EventMechanism.EVENT_HNDLR, 0);
                    mgr.DiscardEvents(EventType.EVENT_SERVICE_REQ, EventMechanism.EVENT_HNDLR, 0); // Need to discard otherwise a subsequent install handler with the same user handle would cause immediate notification of buffered previous event.
                    // Uses the same user handle that was passed to InstallHandler.
                    mgr.UninstallHandler(EventType.EVENT_SERVICE_REQ, m_serviceRequestCallback.UserHandle, 0);

                    if (s_traceSwitch.TraceInfo)
                    	LogTraceInfo(string.Format("uninstalled SRQ handler {0}", m_serviceRequestCallback.UserHandle));
                }
            }
            catch (COMException ex)
            {
                Exception visaEx = ConvertCOMExceptionToVisaException(ex);
                if (visaEx != ex)
                    throw visaEx;
                else
                    throw;
            }
            finally
            {
                // Cleared even when a VISA call above throws, so the next subscriber installs a
                // fresh handler.
                m_serviceRequestCallback = null;
            }
        }

        private void OnServiceRequest(ServiceRequestEventArgs e)
        {
            // The same lock as the remove accessor, so the subscriber list cannot change during
            // the call.
            lock (m_serviceRequestDelSyncObj)
            {
                if (m_serviceRequestDelegate != null)
                {
                    // Marshal the event through the synchronizing object when one is set and requires it.
                    if ((m_synchronizingObject != null) && m_synchronizingObject.InvokeRequired)
                        m_synchronizingObject.Invoke(m_serviceRequestDelegate, new object[] {this, e});
                    else
                        m_serviceRequestDelegate(this, e);
                }
            }
        }

        private void VerifyNotDisposed()
        {
            if (m_disposed)
            {
                Thread curr_thread = Thread.CurrentThread;
                string restr = SR.GetString("ObjectDisposedException_MessageFormat");
                // The message records the object and thread hash codes and the thread name to show
                // which instance and thread used the disposed object.
                string s = string.Format(restr, GetType(), GetHashCode(), curr_thread.GetHashCode(), curr_thread.Name);
                throw new ObjectDisposedException(s);
            }
        }

        /// <summary>
        /// Logs a trace.info message with thread data.
        /// </summary>
        /// <param name="msg">The message.</param>
        private void LogTraceInfo(string msg)
        {
            Thread curr_thread = Thread.CurrentThread;
            // Each trace line carries the instance hash code and thread so interleaved sessions
            // can be told apart in the log.
            string s = string.Format("DirectIO hashcode:{0} {1} on thread hashcode:{2} thread name:\"{3}\"", GetHashCode(), msg, curr_thread.GetHashCode(), curr_thread.Name);
            Trace.WriteLine(s);
        }

        private int ConvertHResultToVisaStatusCode(int hresult)
        {
            // The mask keeps bits 16 to 28, so the shift yields the facility; for 0x80040011 it
            // gives 4.
            int type = (hresult & 536805376) >> 16; // facility field of the HRESULT
            // Keeps the low 12 bits; for 0x80040011 it gives 0x011.
            uint code = (uint) (hresult & 4095); // low 12 bits of the HRESULT
            // Only facility 4 with a code below 0xFF is mapped; every other HRESULT is returned
            // unchanged.
            if (type == 0x00000004 && code < 0x00000FF) // Map the interface-facility codes to VISA status codes.
            {
                // Worked example: code 0x011 becomes 0xBFFF0011, a negative int, as VISA error
                // codes are.
                return (int) code | unchecked((int) 0xBFFF0000);
            }
            else // Otherwise just pass it through.
            {
                // Returning the input unchanged is the signal that no VISA equivalent exists.
                return hresult;
            }
        }

        /// <summary>
        /// Converts <see cref="COMException"/> to its equivalent <see cref="VisaException"/>.
        /// </summary>
        /// <param name="ex">The <see cref="COMException"/> to convert to its VISA equivalent.</param>
        /// <returns>A <see cref="VisaException"/> representing the specifed <see cref="COMException"/>, or <paramref name="ex"/> itself if it has no VISA equivalent.</returns>
        private Exception ConvertCOMExceptionToVisaException(COMException ex)
        {
            int visaHresult = ConvertHResultToVisaStatusCode(ex.ErrorCode);
            // An unchanged code tells callers to rethrow the original COMException.
            if (visaHresult != ex.ErrorCode)
                return new VisaException((VisaStatus) visaHresult, ex.Message, ex);
            else
                return ex;
        }

        /// <summary>
        /// Nested class that DirectIO uses to handle IEventHandler events.  
        /// </summary>
        /// <remarks>Created when the first ServiceRequest subscriber is added.  Not intended for use outside of the DirectIO class.</remarks>
        private class InternalServiceRequestCallback : IEventHandler
        {
            /// <summary>
            /// The callback keeps its parent alive for as long as VISA holds the handler.
            /// </summary>
            private DirectIO m_parent;

            internal InternalServiceRequestCallback(DirectIO parent)
            {
                m_parent = parent;
            }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
            void IEventHandler.HandleEvent(IEventManager vi, IEvent ev, int userHandle)
            {
                // This first check avoids taking the lock during or after disposal.
                if (m_parent.m_disposed) return; // Don't allow events to get sent after the parent has been disposed.

                // Lock the parent's dispose sync object to prevent a race between this handler
                // and the parent's Dispose() method, and check again whether the parent has
                // been disposed once inside the lock.
                lock (m_parent.m_disposeSyncObj)
                {
                    // Rechecked inside the lock because Dispose may have completed while this
                    // thread waited.
                    if (m_parent.m_disposed) return; // Don't allow events to get sent after the parent has been disposed.

                    if (ev.type == EventType.EVENT_SERVICE_REQ)
                    {
                        try
                        {
                            // Recording this thread lets Dispose and the remove accessor detect
                            // calls made from inside a handler and throw instead of blocking.
                            m_parent.m_serviceRequestThread = System.Threading.Thread.CurrentThread;

                            short sb = 0;

                            try
                            {
                                // The status byte is read inside the callback; ReadStatusByte
                                // throws if the parent is disposed, but the dispose lock held here
                                // prevents that.
                                sb = m_parent.ReadStatusByte();
                            }
                            catch (VisaException)
                            {
                                if (s_traceSwitch.TraceError)
                                {
                                    string s = string.Format("ReadStatusByte failed during SRQ processing on handler {0}", UserHandle);
                                    m_parent.LogTraceInfo(s);
                                }

                                //Can't do ReadSTB.  Fine, no point in calling ServiceRequest in this case.
                                return;
                            }

                            if (s_traceSwitch.TraceInfo)
                            {
                                string s = string.Format("received SRQ on handler {0} with status byte 0x{1:x4}", UserHandle, sb);
                                m_parent.LogTraceInfo(s);
                            }

                            // Only raise the event if the RQS bit is set.
                            if ((sb & 0x40) == 0x40)
                            {
                                if (s_traceSwitch.TraceInfo)
                                {
                                    string s = string.Format("calling ServiceRequest listeners on handler {0}", UserHandle);
                                    m_parent.LogTraceInfo(s);
                                }

                                m_parent.OnServiceRequest(new ServiceRequestEventArgs(sb));
                            }
                        }
                        finally
                        {
                            // Cleared in finally so that after a handler throws, Dispose is still
                            // allowed from that thread.
                            m_parent.m_serviceRequestThread = null;
                        }
                    }
                }
            }

            internal int UserHandle
            {
                get
                {
                    // The hash code only has to be the same each time for this object, since
                    // install and uninstall must pass the same handle.
                    return this.GetHashCode();
                }
            }
        }

        /// <summary>
        /// Use this class to access Gpib-specific attributes and methods on an instrument I/O session.
        /// </summary>
        /// <remarks>
        /// This class is used in the instrument I/O framework to provide interface-specific services that only exist
        /// for a certain class.  For example, the Gpib class provides methods useful for Gpib sessions, the Serial
        /// class provides methods useful for Serial sessions, etc.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        public sealed class GpibInstr
        {
            /// <summary>
            /// The wrapper stores only the parent, so every member reads the parent's current
            /// session and dispose state.
            /// </summary>
            private DirectIO m_parent;

            internal GpibInstr(DirectIO parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// Gets the logical interface number of the VISA I/O session.
            /// </summary>
            public short HardwareInterfaceNumber
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    // The cast holds because the Gpib accessor creates this wrapper only for
                    // sessions implementing IGpib.
                    IGpib specMsg = (IGpib) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.HardwareInterfaceNumber;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the logical primary address of the VISA I/O session.
            /// </summary>
            public short PrimaryAddress
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    IGpib specMsg = (IGpib) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.PrimaryAddress;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the logical secondary address of the VISA I/O session.
            /// </summary>
            public short SecondaryAddress
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    IGpib specMsg = (IGpib) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.SecondaryAddress;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the current state of the Remote Enable (REN) interface line.
            /// </summary>
            public VisaLineState RenState
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    IGpib specMsg = (IGpib) m_parent.m_iMessage;
                    try
                    {
                        return (VisaLineState) specMsg.RENState;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets whether repeat addressing is enabled on the VISA I/O session.
            /// </summary>
            public bool RepeatAddressing
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    IGpib specMsg = (IGpib) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.RepeatAddressingEnabled;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets whether unaddressing is enabled on the VISA I/O session.
            /// </summary>
            public bool Unaddressing
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    IGpib specMsg = (IGpib) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.UnaddressingEnabled;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Asserts the REN line, addresses the device and puts it in a local lockout state.
            /// </summary>
            public void SendLocalLockout()
            {
                m_parent.VerifyNotDisposed();
                IGpib specMsg = (IGpib) m_parent.m_iMessage;
                try
                {
                    // One call asserts REN, addresses the device and sends Local Lockout.
                    specMsg.ControlREN(RENControlConst.GPIB_REN_ASSERT_ADDRESS_LLO);
                }
                catch (COMException ex)
                {
                    Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }

            /// <summary>
            /// Addresses the GPIB device and sends it the Go To Local command.
            /// </summary>
            public void SendGoToLocal()
            {
                m_parent.VerifyNotDisposed();
                IGpib specMsg = (IGpib) m_parent.m_iMessage;
                try
                {
                    // Addresses the device and sends Go To Local without releasing REN.
                    specMsg.ControlREN(RENControlConst.GPIB_REN_ADDRESS_GTL);
                }
                catch (COMException ex)
                {
                    Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }

            /// <summary>
            /// Controls the state of the GPIB Remote Enable (REN) interface line and optionally the remote/local
            /// state of the device.  
            /// </summary>
            /// <param name="mode">Specifies the state of the REN line and optionally the device remote/local state</param>
            public void ControlRen(VisaRenControl mode)
            {
                m_parent.VerifyNotDisposed();
                IGpib specMsg = (IGpib) m_parent.m_iMessage;
                try
                {
                    // The mode is passed to VISA unchanged, so VisaRenControl values must match
                    // the VISA REN control constants.
                    specMsg.ControlREN((RENControlConst) mode);
                }
                catch (COMException ex)
                {
                    Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Sentinel class that groups the serial-specific attributes and methods this framework supports.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        public sealed class SerialInstr
        {
            private DirectIO m_parent;

            internal SerialInstr(DirectIO parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// Gets the number of bytes available in the I/O session's read buffers.
            /// </summary>
            public int BytesAvailable
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    // Holds because the Serial accessor only builds this wrapper for ISerial
                    // sessions.
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.BytesAvailable;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            ///  Gets or sets the current baudrate of the I/O session to the specified baud rate.
            /// </summary>
            public int BaudRate
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.BaudRate;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        // The rate is passed unchanged; VISA rejects values the port does not
                        // support with an error that becomes VisaException.
                        specMsg.BaudRate = value;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            ///  Gets or sets the number of data bits to use to represent a character.
            /// </summary>
            public short DataBits
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.DataBits;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        specMsg.DataBits = value;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the current state of the Clear to Send (CTS) interface line.
            /// </summary>
            public VisaLineState ClearToSendState
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return (VisaLineState) specMsg.ClearToSendState;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the current state of the Data Carrier Detect (DCD) interface line.
            /// </summary>
            public VisaLineState DataCarrierDetectState
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return (VisaLineState) specMsg.DataCarrierDetectState;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the current state of the Data Set Ready (DSR) interface line.
            /// </summary>
            public VisaLineState DataSetReadyState
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return (VisaLineState) specMsg.DataSetReadyState;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            ///  Gets or sets the current state of the Data Terminal Ready (DTR) interface line.
            /// </summary>
            public VisaLineState DataTerminalReadyState
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return (VisaLineState) specMsg.DataTerminalReadyState;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        specMsg.DataTerminalReadyState = (LineState) value;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            ///  Gets or sets the end-of-transmission mode for input of serial data.
            /// </summary>
            public VisaSerialEnd EndIn
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return (VisaSerialEnd) specMsg.EndIn;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        specMsg.EndIn = (SerialEndConst) value;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets or sets the end-of-transmission mode for output of serial data.
            /// </summary>
            public VisaSerialEnd EndOut
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return (VisaSerialEnd) specMsg.EndOut;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        specMsg.EndOut = (SerialEndConst) value;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets or sets the flow control used by the I/O session.
            /// </summary>
            public VisaSerialFlowControlModes FlowControl
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return (VisaSerialFlowControlModes) specMsg.FlowControl;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        specMsg.FlowControl = (SerialFlowControl) value;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets or sets the parity of the serial packet used by the I/O session.
            /// </summary>
            public VisaSerialParity Parity
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return (VisaSerialParity) specMsg.Parity;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        specMsg.Parity = (SerialParity) value;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the current state of the Ring Indicator (RI) interface line.
            /// </summary>
            public VisaLineState RingIndicatorState
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return (VisaLineState) specMsg.RingIndicatorState;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets or sets the current state of the Request To Send (RTS) interface line.
            /// </summary>
            public VisaLineState RequestToSendState
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return (VisaLineState) specMsg.RequestToSendState;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        specMsg.RequestToSendState = (LineState) value;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets or sets the number of stop bits used to indicate the end of a frame.
            /// </summary>
            public VisaSerialStopBits StopBits
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return (VisaSerialStopBits) specMsg.StopBits;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        specMsg.StopBits = (SerialStopBits) value;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets or sets the character to be used to replace incoming characters with errors.
            /// </summary>
            public char ReplacementCharacter
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return Convert.ToChar(specMsg.ReplacementCharacter);
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        // Convert.ToByte throws OverflowException for characters above 255 before
                        // VISA is called.
                        specMsg.ReplacementCharacter = Convert.ToByte(value);
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets or sets the XON character used for XON/XOFF flow control.
            /// </summary>
            public char XonCharacter
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return Convert.ToChar(specMsg.XONCharacter);
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        specMsg.XONCharacter = Convert.ToByte(value);
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets or sets the XOFF character used for XON/XOFF flow control.
            /// </summary>
            public char XoffCharacter
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        return Convert.ToChar(specMsg.XOFFCharacter);
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ISerial specMsg = (ISerial) m_parent.m_iMessage;
                    try
                    {
                        specMsg.XOFFCharacter = Convert.ToByte(value);
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Sets the size of the I/O input and output buffer.
            /// </summary>
            /// <param name="buffers">The type of buffer(s) to set the size of.</param>
            /// <param name="size">The size to make the buffer.</param>
            public void SetBufferSize(VisaIoBuffers buffers, int size)
            {
                m_parent.VerifyNotDisposed();
                // Negative sizes are refused here; zero is passed on to VISA.
                if (size < 0)
                {
                    string msg = SR.GetString("Arg_MustBeGreaterThanZero");
                    throw new ArgumentOutOfRangeException("size", size, msg);
                }

                ISerial specMsg = (ISerial) m_parent.m_iMessage;
                try
                {
                    // These are the driver's buffers, separate from the formatted buffers set by
                    // SetReadBufferSize and SetWriteBufferSize.
                    specMsg.SetBufferSize((BufferMask) buffers, size);
                }
                catch (COMException ex)
                {
                    Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }

            /// <summary>
            /// Flushes the I/O input and output buffers.
            /// </summary>
            public void Flush()
            {
                // Flushes both buffers without discarding, so pending output is sent rather than
                // dropped.
                Flush(VisaIoBuffers.Both, false);
            }

            /// <summary>
            /// Flushes the specified I/O buffers.
            /// </summary>
            /// <param name="buffers">Specifies the buffer(s) to flush</param>
            public void Flush(VisaIoBuffers buffers)
            {
                Flush(buffers, false);
            }

            /// <summary>
            /// Flushes the specified I/O buffers.
            /// </summary>
            /// <param name="buffers">Specifies the buffer(s) to flush</param>
            /// <param name="discard">
            /// Specifies whether to discard the buffer contents.
            /// </param>
            public void Flush(VisaIoBuffers buffers, bool discard)
            {
                m_parent.VerifyNotDisposed();
                ISerial specMsg = (ISerial) m_parent.m_iMessage;
                try
                {
                    // With discard true, buffered data is thrown away instead of being sent or
                    // delivered.
                    specMsg.Flush((BufferMask) buffers, discard);
                }
                catch (COMException ex)
                {
                    Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Sentinel class that groups the tcpip-instr-specific attributes this framework supports.
        /// For tcpip-socket sessions, see <see cref="TcpipSocket"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        public sealed class TcpipInstr
        {
            private DirectIO m_parent;

            internal TcpipInstr(DirectIO parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// Gets the IPAddress of the I/O session.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Ip")]
            public string IpAddress
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    // Holds because the Tcpip accessor only builds this wrapper for ITcpipInstr
                    // sessions.
                    ITcpipInstr specMsg = (ITcpipInstr) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.Address;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the Hostname of the I/O session.
            /// </summary>
            public string HostName
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ITcpipInstr specMsg = (ITcpipInstr) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.HostName;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the logical device name of the VISA I/O session.
            /// </summary>
            public string DeviceName
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ITcpipInstr specMsg = (ITcpipInstr) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.DeviceName;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }
        }

        /// <summary>
        /// Sentinel class that groups the tcpip-socket-specific attributes and methods this framework supports.
        /// For tcpip-instr sessions, see <see cref="TcpipInstr"/>.
        /// </summary>
        public sealed class TcpipSocket
        {
            private DirectIO m_parent;

            internal TcpipSocket(DirectIO parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// Gets the HostName of the I/O session.
            /// </summary>
            public string HostName
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    // Holds because the Socket accessor only builds this wrapper for ITcpipSocket
                    // sessions.
                    ITcpipSocket specMsg = (ITcpipSocket) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.HostName;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the Ipaddress of the I/O session.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Ip")]
            public string IpAddress
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ITcpipSocket specMsg = (ITcpipSocket) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.Address;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the Port of the I/O session.
            /// </summary>
            public short Port
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ITcpipSocket specMsg = (ITcpipSocket) m_parent.m_iMessage;
                    try
                    {
                        // The port is returned as a signed short, so ports above 32767 come back
                        // negative.
                        return specMsg.Port;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            ///  Gets or sets whether to send regular communication packets (keep-alive) to the TCPIP socket.
            /// </summary>
            /// <remarks>
            ///  Normally, TCPIP sends and receives packets independently and does not necessarily know when
            /// a connection has been dropped unless keep-alive is switched on.
            /// </remarks>
            public bool KeepAlive
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ITcpipSocket specMsg = (ITcpipSocket) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.KeepAlive;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ITcpipSocket specMsg = (ITcpipSocket) m_parent.m_iMessage;
                    try
                    {
                        // Keep-alive lets the socket notice a dropped connection that would
                        // otherwise only show up when a read times out.
                        specMsg.KeepAlive = value;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets or sets the TcpNoDelay option associated with the socket.
            /// </summary>
            public bool NoDelay
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    ITcpipSocket specMsg = (ITcpipSocket) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.NoDelay;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
                set
                {
                    m_parent.VerifyNotDisposed();
                    ITcpipSocket specMsg = (ITcpipSocket) m_parent.m_iMessage;
                    try
                    {
                        specMsg.NoDelay = value;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Sets the size of the I/O input and output buffer.
            /// </summary>
            /// <param name="buffers">The type of buffer(s) to set the size of.</param>
            /// <param name="size">The size to make the buffer.</param>
            public void SetBufferSize(VisaIoBuffers buffers, int size)
            {
                m_parent.VerifyNotDisposed();
                // Negative sizes are refused here; zero is passed on to VISA.
                if (size < 0)
                {
                    string msg = SR.GetString("Arg_MustBeGreaterThanZero");
                    throw new ArgumentOutOfRangeException("size", size, msg);
                }

                ITcpipSocket specMsg = (ITcpipSocket) m_parent.m_iMessage;
                try
                {
                    specMsg.SetBufferSize((BufferMask) buffers, size);
                }
                catch (COMException ex)
                {
                    Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }

            /// <summary>
            /// Flushes the I/O input and output buffers.
            /// </summary>
            public void Flush()
            {
                // Flushes both buffers without discarding.
                Flush(VisaIoBuffers.Both, false);
            }

            /// <summary>
            /// Flushes the specified I/O buffers.
            /// </summary>
            /// <param name="buffers">Specifies the buffer(s) to flush</param>
            public void Flush(VisaIoBuffers buffers)
            {
                Flush(buffers, false);
            }

            /// <summary>
            /// Flushes the specified I/O buffers.
            /// </summary>
            /// <param name="buffers">Specifies the buffer(s) to flush</param>
            /// <param name="discard">
            /// Specifies whether to discard the buffer contents.
            /// </param>
            public void Flush(VisaIoBuffers buffers, bool discard)
            {
                m_parent.VerifyNotDisposed();
                ITcpipSocket specMsg = (ITcpipSocket) m_parent.m_iMessage;
                try
                {
                    specMsg.Flush((BufferMask) buffers, discard);
                }
                catch (COMException ex)
                {
                    Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Sentinel class that groups the USB-specific attributes and methods this framework supports.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
        public sealed class UsbInstr
        {
            private DirectIO m_parent;

            internal UsbInstr(DirectIO parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// Asserts the REN line, addresses the device and puts it in a local lockout state.
            /// </summary>
            public void SendLocalLockout()
            {
                m_parent.VerifyNotDisposed();
                // Holds because the Usb accessor only builds this wrapper for IUsb sessions.
                IUsb specMsg = (IUsb) m_parent.m_iMessage;
                try
                {
                    // Uses the same GPIB REN constant as the GPIB wrapper; a USB device may reject
                    // it when it does not support the USB488 subclass, which Is4882Compliant
                    // reports.
                    specMsg.ControlREN(RENControlConst.GPIB_REN_ASSERT_ADDRESS_LLO);
                }
                catch (COMException ex)
                {
                    Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }

            /// <summary>
            /// Addresses the USB device and sends it the Go To Local command.
            /// </summary>
            public void SendGoToLocal()
            {
                m_parent.VerifyNotDisposed();
                IUsb specMsg = (IUsb) m_parent.m_iMessage;
                try
                {
                    specMsg.ControlREN(RENControlConst.GPIB_REN_ADDRESS_GTL);
                }
                catch (COMException ex)
                {
                    Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }

            /// <summary>
            /// Controls the state of the USB Remote Enable (REN) interface line and optionally the remote/local
            /// state of the device.  
            /// </summary>
            /// <param name="mode">Specifies the state of the REN line and optionally the device remote/local state</param>
            public void ControlRen(VisaRenControl mode)
            {
                m_parent.VerifyNotDisposed();
                IUsb specMsg = (IUsb) m_parent.m_iMessage;
                try
                {
                    specMsg.ControlREN((RENControlConst) mode);
                }
                catch (COMException ex)
                {
                    Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                    if (visaEx != ex)
                        throw visaEx;
                    else
                        throw;
                }
            }

            /// <summary>
            /// Gets whether the USB device supports the USB488 subclass.
            /// </summary>
            public bool Is4882Compliant
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    IUsb specMsg = (IUsb) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.Is4882Compliant;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the Manufacturer ID of the USB device.
            /// </summary>
            public short ManufacturerID
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    IUsb specMsg = (IUsb) m_parent.m_iMessage;
                    try
                    {
                        // The ID is returned as a signed short, so IDs above 0x7FFF come back
                        // negative.
                        return specMsg.ManufacturerID;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the Manufacturer Name of the USB device.
            /// </summary>
            public string ManufacturerName
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    IUsb specMsg = (IUsb) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.ManufacturerName;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the Model Code of the USB device.
            /// </summary>
            public short ModelCode
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    IUsb specMsg = (IUsb) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.ModelCode;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the Model Name of the USB device.
            /// </summary>
            public string ModelName
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    IUsb specMsg = (IUsb) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.ModelName;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the logical interface number of the VISA I/O session.
            /// </summary>
            public short HardwareInterfaceNumber
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    IUsb specMsg = (IUsb) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.HardwareInterfaceNumber;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the USB interface number of the device.
            /// </summary>
            public short UsbInterfaceNumber
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    IUsb specMsg = (IUsb) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.UsbInterfaceNumber;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }

            /// <summary>
            /// Gets the USB serial number of the device.
            /// </summary>
            public string UsbSerialNumber
            {
                get
                {
                    m_parent.VerifyNotDisposed();
                    IUsb specMsg = (IUsb) m_parent.m_iMessage;
                    try
                    {
                        return specMsg.UsbSerialNumber;
                    }
                    catch (COMException ex)
                    {
                        Exception visaEx = m_parent.ConvertCOMExceptionToVisaException(ex);
                        if (visaEx != ex)
                            throw visaEx;
                        else
                            throw;
                    }
                }
            }
        }
    }
}
