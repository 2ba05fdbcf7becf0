using System;

using System.Collections;

using System.Collections.Specialized;

using System.Text;

using System.Threading;

using System.Diagnostics;

using System.Xml;

using Agilent.TMFramework;



namespace Agilent.TMFramework.InstrumentIO.Discovery

{

	/// <summary>

	/// Contains methods to detect instruments via VISA (Virtual Instrument Software Architecture).

	/// </summary>

	/// <remarks>

	///	The InstrumentFinder class has the following capabilities when communicating

	/// with VISA.

	///		<list type="numbered">

	///			<item>Find resources (without being connected to them) that VISA can

	///				talk to.</item>

	///			<item>Gather information about the instrument, also don't have to be

	///				connected.</item>

	///			<item>*IDN? an instrument without having to connect to the instrument (and

	///				close it afterwards).

	///				<p/>

	///				Once you find resources, you will have a string of the resource name.

	///				You can use this string to 'Make' a connection to the instrument.</item>

	///		</list>

	/// <para>

	/// Agilent.TMFramework.InstrumentIO namespace depends on VISA COM. Make sure you have

	/// VISA COM installed before you use instrument finder.

	/// </para>

	/// </remarks>

	/// <example>

	/// <para>

	/// This example shows how to display the resources on your computer and instruments

	/// attached to your computer. It then shows how to select an instrument and open

	/// a communications link to it.

	/// </para>

	/// <code lang="VB">

	///	'C:\MyDocuments\VC++\DetectInstrument.cpp

	///

	///	Create an instrument detector.<para/>

	///	InstrumentFinder instFinder = new InstrumentFinder()<para/>

	///	Get a list of all the VISA resources.<para/>

	///	Debug.WriteLine("Searching for generic VISA resources...")<para/>

	///	String[] visaResources = instFinder.FindAllInstrResources()<para/>

	///	Debug.WriteLine("Found " + visaResources.Length + " generic VISA resources.")<para/>

	///	foreach(String resource in visaResources)<para/>

	///	{<para/>

	///		Debug.WriteLine(resource)<para/>

	///	}<para/>

	///

	///	Get a list of all the VISA resources.<para/>

	///	Debug.WriteLine()<para/>

	///	Debug.WriteLine("Searching for instrument resources...")<para/>

	///	String[] instResources = instFinder.FindAllInstrResources()<para/>

	///	Debug.WriteLine("Found " + instResources.Length + " instrument resources.")<para/>

	///	foreach(String instResource in instResources)<para/>

	///	{<para/>

	///		Debug.WriteLine(instResource)<para/>

	///	}<para/>

	///

	///	I just got a list of all instrument resources.  Use the last instrument in

	///	instResources to print out the information.  Note that you have to know or

	///	assume that there is at least one resource found.<para/>

	///

	///	Get instrument information (later you can connect and talk to the

	///	instrument).<para/>

	///	Debug.WriteLine("Instrument in first slot: " + instResources[instResources.Length-1])<para/>

	///	InstrAttributes instrAttr\_ = instFinder.GetInstrAttributes(instResources[instResources.Length-1])<para/>

	///

	///	Show some of the general attributes of the instrument.<para/>

	///	Debug.WriteLine("Interface Type is " + instrAttr\_.InterfaceType)<para/>

	///	Debug.WriteLine("Interface Number is " + instrAttr\_.InterfaceNumber)<para/>

	///	Debug.WriteLine("Instrument Resource Name is " + instrAttr\_.ResourceName)<para/>

	///

	///	Perform a GPIB:<b>specific</b> action with an instrument:

	///	For this GPIB instrument found in the previous i/face, print it's

	///	primary and secondary GPIB addresses.<para/>

	///

	///	Debug.WriteLine("It is a GPIB device.")<para/>

	///	Debug.WriteLine("It's GPIB Secondary Address is: " + instrAttr\_.SecondaryAddress)<para/>

	///	Debug.WriteLine("It's GPIB Primary Address is: " + instrAttr\_.PrimaryAddress)<para/>

	///

	///	Open a connection to the instrument!

	///	if(instrAttr\_.InterfaceType == VisaInterfaceType.Gpib)<para/>

	///	{<para/>

	///		VisaGpibInstr myDevice = new VisaGpibInstr(]<para/>

	///		instrAttr\_.InterfaceType, instrAttr\_.InterfaceNumber,<para/>

	///		instrAttr\_.SecondaryAdress, instrAttr\_.PrimaryAddress)<para/>

	///

	///		Now we can do a*IDN? query to see what instrument we are connected to.<para/>

	///		byte[] rdDataAry = myDevice.IO.SRQ\_(~*IDN?")<para/>

	///	}<para/>

	///

	/// </code>

	/// <code>

	/// The output of the detection is shown below. The output is from detection on a

	/// computer with an E5810 LAN, an E5812A serial GPIB (MyGPIB), an E2050A GPIB<->

	/// USB adapter and an 82341C PCII GPIB card.

	///

	/// Searching for generic VISA resources...

	/// Found 8 generic VISA resources.

	/// GPIB0::14::INSTR

	/// ASRL1::INSTR

	/// GPIB1::0::INSTR

	/// GPIB1::15::INSTR

	/// GPIB0::1::INSTR

	/// MyGPIB::22::INSTR

	/// USB0::2391::31992::US17240046::0::INSTR

	/// VXI0::2::INSTR

	///

	/// Searching for instrument resources...

	/// Found 7 instrument resources.

	/// GPIB0::14::INSTR

	/// ASRL1::INSTR

	/// GPIB1::0::INSTR

	/// GPIB1::15::INSTR

	/// GPIB0::1::INSTR

	/// MyGPIB::22::INSTR

	/// USB0::2391::31992::US17240046::0::INSTR

	///

	/// Instrument in first slot: USB0::2391::31992::US17240046::0::INSTR

	/// Interface Type is 4

	/// Interface Number is 0

	/// Instrument Resource Name is USB0::2391::31992::US17240046::0::INSTR

	/// It is a USB device.

	///

	/// </code>

	/// </example>

	/// <seealso cref="Agilent.TMFramework.InstrumentIO.VisaResourceName"/>

	/// <seealso cref="Agilent.TMFramework.InstrumentIO.VisaDevice"/>

	public sealed class InstrumentFinder : MarshalByRefObject, IDisposable

	{

		/// <summary>Default open timeout for an instrument. Currently 2000 milliseconds</summary>

		private const int OPEN_TIMEOUT = 2000;

		/// <summary>Default timeout for an instrument. Currently 2000 milliseconds</summary>

		private const int DEFAULT_TIMEOUT = 2000;

		private const int BUF_SIZE = 256;

		

		/// <summary>Open instrument in no lock mode.</summary>

		private const int ACCESS_MODE_NO_LOCK = 0;

		

		/// <summary>VISA's default/session resource manager.</summary>

		private int m_defRM=0;



		private bool m_disposed=false;



		// CancellationPending() Flags.

		private volatile bool m_findResourcesCancelled=false;

		private volatile bool m_getInstrAttributesCancelled=false;

		private volatile bool m_identifyInstrResourcesCancelled=false;



		private static TraceSwitch s_traceSwitch=null;



		/// <summary>An occurrence of FindResources() progress update event.</summary>

		/// <include file='doc/Canceling.doc.xml' path='//Canceling'/>

		/// <include file='doc/InstrumentFinder.doc.xml' path='//InstrumentFinder.FindResourcesProgress'/>

		public event ProgressUpdateEventHandler FindResourcesProgress;

		/// <summary>An occurrence of GetInstrAttributes() progress update event.</summary>

		/// <include file='doc/Canceling.doc.xml' path='//Canceling'/>

		/// <include file='doc/InstrumentFinder.doc.xml' path='//InstrumentFinder.GetInstrAttributesProgress'/>

		public event ProgressUpdateEventHandler GetInstrAttributesProgress;

		/// <summary>An occurrence of IdentifyInstrResources() progress update event.</summary>

		/// <include file='doc/Canceling.doc.xml' path='//Canceling'/>

		/// <include file='doc/InstrumentFinder.doc.xml' path='//InstrumentFinder.IdentifyInstrResourcesProgress'/>

		public event ProgressUpdateEventHandler IdentifyInstrResourcesProgress;



		/// <summary>

		/// Constructs new <see cref="InstrumentFinder"/> object using default Read/Write/

		/// Lock (for shared environment support) and a resource manager session.

		/// </summary>

		public InstrumentFinder()

		{

			// Created on the first construction and shared by all instances. Every trace check
			// below relies on it being non-null, which holds because those checks are only reached
			// through an instance.
			if(s_traceSwitch == null)

			{

				s_traceSwitch = new TraceSwitch("InstrumentFinderSwitch", "Tracing Switch for Agilent InstrumentFinder class");

			}

			//Open default resource manager.

			int status=0;

			try

			{

				// Every other VISA call in this class goes through m_defRM, so the object is
				// unusable unless this succeeds.
				status = VisaInterop.viOpenDefaultRM(ref m_defRM);

			}

			catch (System.EntryPointNotFoundException e)

			{

				// VisaInterop.viOpenDefaultRM was not found.

				string msg = String.Format("{0}\n\n{1}",

					e.Message,

					SR.GetString("Discovery_VisaNewerVersionRequired"));

				// visa32 was found but does not export viOpenDefaultRM.
				throw new VisaNewerVersionRequiredException(msg);

			}

			catch(System.DllNotFoundException e)

			{

				// visa32.dll was not found.

				string msg = String.Format("{0}\n\n{1}",

					e.Message,

					SR.GetString("Discovery_VisaNotFound"));

				// visa32 itself could not be loaded.
				throw new VisaNotInstalledException(msg);

			}

			

			// Report error if we couldn't create the session to default resource manager.

			if(VisaInteropUtil.Failed(status))

			{

				// The status text is requested from the session that failed to open.
				string description = VisaInteropUtil.GetStatusDescription(m_defRM, status);

				string msg = SR.GetString("Discovery_OpenDefaultRmFailed") + "\n\n" + description;

				throw new VisaException((VisaStatus)status, msg);

			}

		}



		/// <summary>

		/// Clean up resources associated with this object when the object gets garbage

		/// collected.

		/// </summary>

		~InstrumentFinder()

		{

			Dispose(false);

		}



		/// <summary>

		/// Release managed & unmanaged resources associated with this object.

		/// </summary>

		public void Dispose()

		{

			Dispose(true);

			GC.SuppressFinalize(this);

		}



		/// <summary>
		/// The disposing flag makes no difference here. The only resource is an unmanaged VISA
		/// handle, which must be closed both from Dispose and from the finalizer.
		/// </summary>
		private void Dispose(bool disposing)

		{

			if(m_disposed)

				return;



			// In VISA, closing the resource manager session also closes any sessions that were
			// opened through it.
			if (m_defRM!=0)

			{

				VisaInterop.viClose(m_defRM);

				// Reset to 0 so that the handle is never closed twice.
				m_defRM=0;

			}



			// Set even when no session was open, so every public method afterwards throws
			// ObjectDisposedException.
			m_disposed=true;

		}



		/// <summary>Cancel asynchronous FindResources() invocation.</summary>

		/// <include file='doc/Canceling.doc.xml' path='//Canceling'/>

		public void CancelFindResourcesInvocation()

		{

			// The flag is volatile so that a call from another thread is seen by the running loop
			// on its next pass. The loop clears it again when it starts.
			m_findResourcesCancelled=true;

		}

		/// <summary>Cancel asynchronous GetInstrAttributes() invocation.</summary>

		/// <include file='doc/Canceling.doc.xml' path='//Canceling'/>

		public void CancelGetInstrAttributesInvocation()

		{

			m_getInstrAttributesCancelled=true;

		}

		/// <summary>Cancel asynchronous IdentifyInstrResources() invocation.</summary>

		/// <include file='doc/Canceling.doc.xml' path='//Canceling'/>

		public void CancelIdentifyInstrResourcesInvocation()

		{

			m_identifyInstrResourcesCancelled=true;

		}



		/// <summary>Finds all VISA <see cref="VisaResourceType.Instr"/> resources in all interfaces.</summary>

		/// <returns>Array of all <see cref="VisaResourceType.Instr"/> resources</returns>

		public string[] FindAllInstrResources()

		{

			// Matches every resource whose name ends in INSTR, on any interface.
			return FindResources("?*INSTR");

		}



		/// <summary>Finds all VISA Gpib <see cref="VisaResourceType.Instr"/> resources.</summary>

		/// <returns>Array of all Gpib <see cref="VisaResourceType.Instr"/> resources</returns>

		public string[] FindAllGpibInstrResources()

		{

			// [0-9]* must be followed directly by "::". GPIB-VXI names have a '-' at that point,
			// so they are not matched here.
			return this.FindResources("GPIB[0-9]*::?*INSTR");

		}



		/// <summary>Finds all VISA Gpib-Vxi <see cref="VisaResourceType.Instr"/> resources.</summary>

		/// <returns>Array of all Gpib-Vxi <see cref="VisaResourceType.Instr"/> resources</returns>

		public string[] FindAllGpibVxiInstrResources()

		{

			return this.FindResources("GPIB-VXI?*INSTR");

		}



		/// <summary>Finds all VISA VXI <see cref="VisaResourceType.Instr"/> resources.</summary>

		/// <returns>Array of all VXI <see cref="VisaResourceType.Instr"/> resources</returns>

		public string[] FindAllVxiInstrResources()

		{

			return this.FindResources("VXI?*INSTR");

		}



		/// <summary>Finds all VISA Serial <see cref="VisaResourceType.Instr"/> resources.</summary>

		/// <returns>Array of all Serial <see cref="VisaResourceType.Instr"/> resources</returns>

		public string[] FindAllAsrlInstrResources()

		{

			return this.FindResources("ASRL?*INSTR");

		}



		/// <summary>Finds all VISA Tcpip <see cref="VisaResourceType.Instr"/> resources.</summary>

		/// <returns>Array of all Tcpip <see cref="VisaResourceType.Instr"/> resources</returns>

		public string[] FindAllTcpipInstrResources()

		{

			return this.FindResources("TCPIP?*INSTR");

		}



		/// <summary>

		/// Returns an array of <see cref="VisaResourceName.ResourceName"/> strings regardless of

		/// interface type.

		/// </summary>

		/// <param name="searchExpression">The search expression.</param>

		/// <returns>array of <see cref="VisaResourceName.ResourceName"/> strings</returns>

		/// <include file='doc/Canceling.doc.xml' path='//Canceling'/>

		/// <example>

		/// <include file='doc/InstrumentFinder.doc.xml' path='//InstrumentFinder.FindResources'/>>

		/// </example>

		public string[] FindResources(string searchExpression)

		{

			return FindResources(searchExpression, true);

		}



		/// <summary>

		/// Returns an array of <see cref="VisaResourceName.ResourceName"/> strings regardless of

		/// interface type.

		/// </summary>

		/// <param name="searchExpression">The search expression.</param>

		/// <param name="sortResults">

		/// If true, the results will be sorted and unique. If false, the results will be

		/// unsorted and may contain duplicate elments.

		/// </param>

		/// <returns>array of <see cref="VisaResourceName.ResourceName"/> strings</returns>

		/// <include file='doc/Canceling.doc.xml' path='//Canceling'/>

		public string[] FindResources(string searchExpression, bool sortResults)

		{

			if(m_disposed)

			{

				throw new ObjectDisposedException(GetType().ToString());			

			}



			if(searchExpression == null)

				throw new ArgumentNullException("searchExpression");



			ArrayList resources = new ArrayList(30);

			string statusMsg = string.Empty;



			// Set flags.

			m_findResourcesCancelled=false;



			// Preset results.

			int vi=0;

			// The cancel flag was cleared just above. A cancel requested before this call started
			// is therefore ignored, and only a cancel made while the loop runs takes effect.
			try

			{

				double currPromillePos=0;

				OnFindResourcesProgressEvent(SR.GetString("Discovery_QueryRmProgressUpdate"), (int) currPromillePos);



				// Call private FindResources().

				int rscount=0;

				StringBuilder buf = new StringBuilder(BUF_SIZE);

				int status = VisaInterop.viFindRsrc(m_defRM, searchExpression, ref vi, ref rscount, buf);

				// ResourceNotFound means nothing matched. It is not an error: the method raises
				// the final event and returns an empty array. Any other failing status throws.
				if (VisaInteropUtil.Succeeded(status))

				{

					// Used only as a set of names already added; the stored values are always
					// null.
					StringDictionary rscDict = new StringDictionary();



					// Log the first resource.

					string rscName = buf.ToString();

					// Names that fail validation are left out of the result. They are still traced
					// and still advance the progress position.
					if(VisaResourceName.IsValid(rscName))

					{

						rscDict.Add(rscName, null);

						resources.Add(rscName);

					}



					if(s_traceSwitch.TraceInfo)

					{

						Trace.WriteLine("Detected instrument at " + rscName);

					}



					// Don't forget progress update to client.

					string resourceFoundFormat =

						SR.GetString("Discovery_FoundResourceProgressUpdate");



					statusMsg = string.Format(resourceFoundFormat, rscName);

					// Splits the remaining progress range evenly over the reported match count.
					// For example, 8 matches give 12.5 per step, so the events report 12, 25, 37,
					// 50 and so on, because the (int) cast truncates. Math.Max keeps the divisor
					// at least 1 if rscount is 0.
					double increment=((100-currPromillePos)/Math.Max(rscount,1));

					currPromillePos+=increment;

					OnFindResourcesProgressEvent(statusMsg, (int) currPromillePos);



					// Starts at 1 because viFindRsrc already put the first match in buf. Each
					// further match must be pulled with viFindNext.
					for(int r=1; r<rscount; r++)

					{

						// Check to see if canceling has been requested.

						if (m_findResourcesCancelled)

						{

							statusMsg = SR.GetString("Discovery_OperationCancelled");

							// Cancelling returns whatever was collected so far, unsorted. No
							// closing 100% event is raised, but the finally block still closes the
							// find list.
							return (string[])resources.ToArray(typeof(string));

						}



						// Prepare for next.

						status = VisaInterop.viFindNext(vi, buf);



						// Done when there are no more.

						if (VisaInteropUtil.Failed(status)) break;



						// Log the next resource.

						rscName = buf.ToString();

						if(VisaResourceName.IsValid(rscName))

						{

							// StringDictionary keys are case-insensitive, so names that differ
							// only in case count as duplicates. The first spelling seen is the one
							// kept.
							if(!rscDict.ContainsKey(rscName))

							{

								rscDict.Add(rscName, null);

								resources.Add(rscName);

							}

						}



						if(s_traceSwitch.TraceInfo)

						{

							Trace.WriteLine("Detected instrument at " + rscName);

						}



						// Don't forget progress update to client.

						statusMsg = string.Format(resourceFoundFormat, rscName);

						currPromillePos+=increment;

						OnFindResourcesProgressEvent(statusMsg, (int) currPromillePos);

					}



					// Duplicates have already been dropped whatever sortResults is; this flag only
					// decides the order.
					if(sortResults)

					{

						resources.Sort(new VisaResourceNameComparer());

					}

					statusMsg = SR.GetString("Discovery_DetectCompleteProgressUpdate");

				}

				else if (status != (int)VisaStatus.ErrorResourceNotFound)

				{

					//Detect and handle error

					string description = VisaInteropUtil.GetStatusDescription(m_defRM, status);

					throw new VisaException((VisaStatus)status, description);

				}

			}

			// Clean up.

			finally

			{

				// vi is the find-list session returned by viFindRsrc. It stays 0 if no list was
				// opened, and then there is nothing to close.
				if (vi != 0)

				{

					VisaInterop.viClose(vi);

				}

			}



			// Also raised when nothing matched; statusMsg is still empty in that case.
			OnFindResourcesProgressEvent(statusMsg, 100);



			// After catching out the possible exception, should return the result.

			return (string[])resources.ToArray(typeof(string));

		}



		/// <summary>Retrieves properties of an instrument.</summary>

		/// <param name="resourceNames">An array of resource strings for each device.</param>

		/// <returns>

		///		Return InstrAttributes or derived class that contain properties of an instrument.

		///		Type of instrument attribute is determined by interface type of resource.

		/// </returns>

		/// <include file='doc/Canceling.doc.xml' path='//Canceling'/>

		public InstrAttributes[] GetInstrAttributes(string[] resourceNames)

		{

			if(m_disposed)

			{

				throw new ObjectDisposedException(GetType().ToString());			

			}

			if(resourceNames == null)

				throw new ArgumentNullException("resourceNames");



			// Set flags.

			m_getInstrAttributesCancelled=false;



			// Preset results.

			ArrayList instrAttrsList = new ArrayList();



			// Loop thru all resources.

			double currPromillePos=0;

			// Progress advances by an equal share per name. For example, 4 names give events at 0,
			// 25, 50 and 75, then a final 100. Math.Max avoids dividing by zero for an empty
			// array.
			double increment=100.0/Math.Max(resourceNames.Length,1);



			string statusMsg = string.Empty;

			foreach(string resName in resourceNames)

			{

				// Check to see if canceling has been requested.

				if (m_getInstrAttributesCancelled)

				{

					statusMsg = SR.GetString("Discovery_OperationCancelled");

					break;

				}



				// Perform the action then go to the next subtask.

				string statusFormat =

					SR.GetString("Discovery_QueryAttrProgressUpdate");

				statusMsg = string.Format(statusFormat, resName);

				OnGetInstrAttributesProgressEvent(statusMsg, (int) currPromillePos);



				// Exceptions from the single-name overload are not caught here. One unparsable or
				// non-INSTR name ends the whole call, and the results gathered so far are
				// discarded.
				InstrAttributes attrs = GetInstrAttributes(resName);

				instrAttrsList.Add(attrs);

				currPromillePos+=increment;

			}

			// Raised after the loop whether it finished or was cancelled. When cancelled, it
			// carries the cancelled message.
			OnGetInstrAttributesProgressEvent(statusMsg, 100);

		

			// Cast back to an Instrument Description.

			return (InstrAttributes[])instrAttrsList.ToArray(typeof(InstrAttributes));

		}



		/// <summary>Retrieves properties of an instrument.</summary>

		/// <param name="resourceName">String resource name.</param>

		/// <returns>

		///		Return InstrAttributes or derived class that contain properties of an instrument.

		///		Type of instrument attribute is determined by interface type of resource.

		/// </returns>

		public InstrAttributes GetInstrAttributes(string resourceName)

		{

			if(m_disposed)

			{

				throw new ObjectDisposedException(GetType().ToString());			

			}

			if(resourceName == null)

				throw new ArgumentNullException("resourceName");



			// Check that this is an instrument resource.

			VisaResourceName rscName = new VisaResourceName(resourceName);

			// Only INSTR resources have the attributes queried below; any other resource class is
			// rejected before VISA is called.
			if( rscName.ResourceType != VisaResourceType.Instr )

			{

				throw new ArgumentException(SR.GetString("OnlyInstrResourceClassSupported"), "resourceName");

			}



			// It is faster to use viParseRsrc() rather than string parsing.

			short interfaceType=-1;

			short interfaceNumber=-1;

			// The -1 presets are replaced only if the parse succeeds. On failure, the method
			// throws before they are used.
			int status = VisaInterop.viParseRsrc(m_defRM, resourceName, ref interfaceType, ref interfaceNumber);

			if (VisaInteropUtil.Failed(status))

			{

				string description = VisaInteropUtil.GetStatusDescription(m_defRM, status);

				throw new VisaException((VisaStatus)status, description);

			}



			// Use a helper method to obtain formatted Instrument descriptor.

			VisaInterfaceType ifType = (VisaInterfaceType)interfaceType;

			InstrAttributes attrs = null;

			string msg;

			// The interface type chooses which derived attributes class is built and which
			// attribute groups are queried.
			switch (ifType)

			{

				case VisaInterfaceType.Gpib: 

					attrs = this.CreateGpibInstrAttributes(resourceName, ifType, interfaceNumber);

					break;

				case VisaInterfaceType.GpibVxi: 

					attrs = this.CreateGpibVxiInstrAttributes(resourceName, ifType, interfaceNumber);

					break;

				case VisaInterfaceType.Asrl: 

					attrs = this.CreateAsrlInstrAttributes(resourceName, ifType, interfaceNumber);

					break;

				case VisaInterfaceType.TcpIp: 

					attrs = this.CreateTcpipInstrAttributes(resourceName, ifType, interfaceNumber);

					break;

				case VisaInterfaceType.Vxi: 

					attrs = this.CreateVxiInstrAttributes(resourceName, ifType, interfaceNumber);

					break;

				case VisaInterfaceType.Usb: 

					attrs = this.CreateUsbInstrAttributes(resourceName, ifType, interfaceNumber);

					break;

				default:

					// The unknown type number is put into the message, and the resource name is
					// formatted in after that.
					msg = SR.GetString("ArgEx_UnrecognizedInterfaceType", (int)interfaceType);

					msg = string.Format(msg, resourceName);

					throw new ArgumentException(msg, "resourceName");

			}



			return attrs;

		}



		/// <summary>Identifies an array of instruments.</summary>

		/// <param name="resourceNames">Resources to identify.</param>

		/// <returns>A string array that contains identity string of the devices.</returns>

		/// <same_as ref="Agilent.TMFramework.InstrumentIO.Discovery.InstrumentFinder.IdentifyInstrResources(string[], int)"/>

		public string[] IdentifyInstrResources(string[] resourceNames)

		{

			return IdentifyInstrResources(resourceNames, OPEN_TIMEOUT);

		}



		/// <summary>Identifies an array of instruments.</summary>

		/// <same_as ref="Agilent.TMFramework.InstrumentIO.Discovery.InstrumentFinder.IdentifyInstrResources(string[])"/>

		/// <include file='doc/Canceling.doc.xml' path='//Canceling'/>

		public string[] IdentifyInstrResources(string[] resourceNames, int timeout)

		{

			if(m_disposed)

			{

				throw new ObjectDisposedException(GetType().ToString());			

			}

			if(resourceNames == null)

				throw new ArgumentNullException("resourceNames");



			// Set flags.

			m_identifyInstrResourcesCancelled=false;



			// Preset results.

			int numNames = resourceNames.Length;

			double currPromillePos=0;

			// Same equal-share progress as GetInstrAttributes: each name adds 100 / count, with a
			// final 100 once the loop ends.
			double increment=100.0/Math.Max(numNames,1);



			string statusMsg = string.Empty;

			// Sized to the input so results[i] always matches resourceNames[i]. Entries that fail,
			// or that come after a cancel, stay null.
			String[] results= new String[resourceNames.Length];

			try

			{

				for(int t=0; t<numNames; t++)

				{

					// Check to see if canceling has been requested.

					if (m_identifyInstrResourcesCancelled)

					{

						statusMsg = SR.GetString("Discovery_OperationCancelled");

						break;

					}



					// Perform the action then go to the next subtask.

					string resName = resourceNames[t];

					string statusFormat = SR.GetString("Discovery_IdentifyProgressUpdate");





					statusMsg = string.Format(statusFormat,resName);

					OnIdentifyInstrResourcesProgressEvent(statusMsg, (int) currPromillePos);



					try

					{

						// A VisaException for one instrument is traced and skipped, so the
						// remaining instruments are still queried. Its entry in results stays
						// null.
						results[t] = IdentifyInstrResource(resName, timeout);

					}

					catch(VisaException e)

					{

						// Keep trying as per Whidbey spec.  The number timeout thrown is

						// on a per instrument basis and will be trapped.

						string description = e.Message.Replace("\r\n",". ");

						string traceMsg = string.Format(SR.GetString("Discovery_IdnFailed"), resName, description);

						Trace.WriteLine(traceMsg);

					}

					catch (ArgumentException argEx)
					{
						// A name that does not parse, or is not an INSTR resource, is skipped
						// like a failed instrument, so the later names are still identified.
						Trace.WriteLine(argEx.Message);
					}
					catch (VisaResourceNameFormatException fmtEx)
					{
						Trace.WriteLine(fmtEx.Message);
					}

					currPromillePos+=increment;

				}

			}

			catch (ArgumentException argEx)

			{

				//Catch VisaResourceName parser error here and continue on.  As per

				//095125-14E Spec Update.

				Trace.WriteLine(argEx.Message);

			}

			OnIdentifyInstrResourcesProgressEvent(statusMsg, 100);

			return results;

		}



		/// <summary>Identifies a single instrument resources.</summary>

		/// <param name="resourceName">Instrument resource to be identified.</param>

		/// <returns>Response from instrument identification string, "*IDN?"</returns>

		/// <same_as ref="Agilent.TMFramework.InstrumentIO.Discovery.InstrumentFinder.IdentifyInstrResource(string, int)"/>

		public string IdentifyInstrResource(string resourceName)

		{

			return IdentifyInstrResource(resourceName, OPEN_TIMEOUT);

		}



		/// <summary>Identifies a single instrument resource.</summary>

		/// <same_as ref="Agilent.TMFramework.InstrumentIO.Discovery.InstrumentFinder.IdentifyInstrResource(string)"/>

		public string IdentifyInstrResource (string resourceName, int timeout)

		{

			if(resourceName == null)

				throw new ArgumentNullException("resourceName");



			if(m_disposed)

			{

				throw new ObjectDisposedException(GetType().ToString());			

			}



			VisaResourceName resource = new VisaResourceName(resourceName);

			if (resource.ResourceType!=VisaResourceType.Instr)

			{

				throw new ArgumentException(SR.GetString("OnlyInstrResourceClassSupported"), "resourceName");

			}



			if(s_traceSwitch.TraceInfo)

			{

				Trace.WriteLine("Attempting to identify " + resourceName);

			}



			string id = string.Empty;



			// Preset results.

			int vi=0;

			try

			{

				// Opened without a lock, so other clients can keep using the instrument while it
				// is queried.
				int status = VisaInterop.viOpen(m_defRM, resource.ResourceName, ACCESS_MODE_NO_LOCK, OPEN_TIMEOUT, ref vi);

				if (VisaInteropUtil.Failed(status))

				{

					string description = VisaInteropUtil.GetStatusDescription(m_defRM, status);

					throw new VisaException((VisaStatus)status, description);

				}



				// Increase timeout.

				const int VI_ATTR_TMO_VALUE = 0x3FFF001A;

				// The I/O timeout can only be set after the session exists, so this must follow
				// viOpen. The returned status is not checked; if the call fails, the session keeps
				// its existing timeout.
				VisaInterop.viSetAttribute(vi, VI_ATTR_TMO_VALUE, timeout);



				// Perform standard serial I/O.

				int numWritten = 0;

				// The query is sent as ASCII and ends in a newline, which terminates the command
				// for the instrument.
				byte[] writeBuf = System.Text.Encoding.ASCII.GetBytes("*IDN?\n");

				status = VisaInterop.viBufWrite(vi, writeBuf, writeBuf.Length, ref numWritten);

				if (VisaInteropUtil.Failed(status))

				{

					// From here on, errors are described through the instrument session rather
					// than the resource manager.
					string description = VisaInteropUtil.GetStatusDescription(vi, status);

					throw new VisaException((VisaStatus)status, description);

				}



				byte[] readBuf = new byte[BUF_SIZE];

				int numRead=0;

				// Asks for at most 255 bytes, one less than BUF_SIZE (256), so viRead can never
				// write past readBuf.
				status = VisaInterop.viRead(vi, readBuf, 0xFF, ref numRead);

				if (VisaInteropUtil.Failed(status))

				{

					string description = VisaInteropUtil.GetStatusDescription(vi, status);

					throw new VisaException((VisaStatus)status, description);

				}

				// Only the numRead bytes actually received are decoded; the rest of readBuf is
				// ignored.
				id = System.Text.Encoding.ASCII.GetString(readBuf, 0, numRead);



				// Trim off the trailing return.

				id = id.TrimEnd((char[])null);

			}

			// Clean up.

			finally

			{

				// Closes the instrument session on every path, including when a write or read
				// throws.
				if (vi != 0)

				{

					VisaInterop.viClose(vi);

				}

			}



			return id;

		}



		// Progress event helper methods.

		private void OnFindResourcesProgressEvent(string message, int percentComplete)

		{

			if (FindResourcesProgress==null)

				return;



			ProgressUpdateEventArgs e = new ProgressUpdateEventArgs(message, percentComplete);

			FindResourcesProgress(this, e);

		}

		private void OnGetInstrAttributesProgressEvent(string message, int percentComplete)

		{

			if (GetInstrAttributesProgress==null)

				return;



			ProgressUpdateEventArgs e = new ProgressUpdateEventArgs(message, percentComplete);

			GetInstrAttributesProgress(this, e);

		}

		private void OnIdentifyInstrResourcesProgressEvent(string message, int percentComplete)

		{

			if (IdentifyInstrResourcesProgress==null)

				return;



			ProgressUpdateEventArgs e = new ProgressUpdateEventArgs(message, percentComplete);

			IdentifyInstrResourcesProgress(this, e);

		}

		/// <summary>

		/// Creates an Asrl instr attributes using VISA attribute queries given a resource

		/// name.

		/// </summary>

		/// <param name="resource">Instrument resource name wanting to be queried.</param>

		/// <param name="interfaceType">Type of interface for the given resource.</param>

		/// <param name="interfaceNumber">Interface number for the given resource.</param>

		/// <returns>

		/// Fully populated Asrl instr attribute class given by the given resource.

		/// </returns>

		private AsrlInstrAttributes CreateAsrlInstrAttributes(string resource, VisaInterfaceType interfaceType, int interfaceNumber)

		{

			// Create an instrument attribute for this resource.

			AsrlInstrAttributes asrl = new AsrlInstrAttributes(resource, interfaceType, interfaceNumber);



			// Check out the other instrument properties (viewed from me).

			int vi=0;

			// Pattern shared by all Create* methods. If the instrument cannot be opened, the basic
			// attributes built from the name are returned instead of throwing, and the finally
			// block closes vi whenever it was opened.
			try

			{

				// OPEN IT!

				int status = VisaInterop.viOpen(m_defRM, resource, ACCESS_MODE_NO_LOCK, OPEN_TIMEOUT, ref vi);

				if (VisaInteropUtil.Failed(status))

				{

					// Couldn't open it, so return the basic Instrument Attributes.

					return asrl;

				}



				// Get the resource name format for the device from the device itself.

				GetAliasAndExpandedResourceName(asrl);

					

				// Get additional generic instrument attributes.

				GetInstrAttributes(vi, asrl);

			}

			finally

			{

				if (vi != 0)

				{

					VisaInterop.viClose(vi);

				}

			}



			return asrl;

		}



		/// <summary>

		/// Creates a Gpib instr attributes using VISA attribute queries given a resource

		/// name.

		/// </summary>

		/// <param name="resource">Instrument resource name wanting to be queried.</param>

		/// <param name="interfaceType">Type of interface for the given resource.</param>

		/// <param name="interfaceNumber">Interface number for the given resource.</param>

		/// <returns>

		/// Fully populated Gpib instr attribute class given by the given resource.

		/// </returns>

		private GpibInstrAttributes CreateGpibInstrAttributes(string resource, VisaInterfaceType interfaceType, int interfaceNumber)

		{

			// Create an instrument attribute for this resource.

			GpibInstrAttributes gpib = new GpibInstrAttributes(resource, interfaceType, interfaceNumber);



			// Check out the other instrument properties (viewed from me).

			int vi=0;

			// Besides its own fields, a GPIB resource is also queried for the TCPIP attributes.
			// Each query that fails simply leaves its field unset.
			try

			{

				// OPEN IT!

				int status = VisaInterop.viOpen(m_defRM, resource, ACCESS_MODE_NO_LOCK, OPEN_TIMEOUT, ref vi);

				if (VisaInteropUtil.Failed(status))

				{

					// Couldn't open it, so return the basic Instrument Attributes.

					return gpib;

				}



				// Get the resource name format for the device from the device itself.

				GetAliasAndExpandedResourceName(gpib);

					

				// Get additional generic instrument attributes.

				GetInstrAttributes(vi, gpib);



				// Get Gpib specific instrument attributes.

				GetGpibInstrAttributes(vi, gpib);



				// Get TCPIP specific instrument attributes.

				GetTcpipInstrAttributes(vi, gpib);

			}

			finally

			{

				if (vi != 0)

				{

					VisaInterop.viClose(vi);

				}

			}



			return gpib;

		}



		/// <summary>

		/// Creates a GpibVxi instr attributes using VISA attribute queries given a given

		/// resource name.

		/// </summary>

		/// <param name="resource">Instrument resource name wanting to be queried.</param>

		/// <param name="interfaceType">Type of interface for the given resource.</param>

		/// <param name="interfaceNumber">Interface number for the given resource.</param>

		/// <returns>

		/// Fully populated GpibVxi instr attribute class given by the given resource.

		/// </returns>

		private GpibVxiInstrAttributes CreateGpibVxiInstrAttributes(string resource, VisaInterfaceType interfaceType, int interfaceNumber)

		{

			// Create an instrument attribute for this resource.

			GpibVxiInstrAttributes gpibvxi = new GpibVxiInstrAttributes(resource, interfaceType, interfaceNumber);



			// Check out the other instrument properties (viewed from me).

			int vi=0;

			try

			{

				// OPEN IT!

				int status = VisaInterop.viOpen(m_defRM, resource, ACCESS_MODE_NO_LOCK, OPEN_TIMEOUT, ref vi);

				if (VisaInteropUtil.Failed(status))

				{

					// Couldn't open it, so return the basic Instrument Attributes.

					return gpibvxi;

				}



				// Get the parent interface of this Vxi Device.

				short parentInterfaceNumber=0;

				const int VI_ATTR_INTF_PARENT_NUM = 0x3FFF0101;

				status = VisaInterop.viGetAttribute(vi, VI_ATTR_INTF_PARENT_NUM, ref parentInterfaceNumber);

				// The parent interface number is set only when VISA reports it; otherwise the
				// field keeps its default.
				if (VisaInteropUtil.Succeeded(status))

				{

					gpibvxi.ParentInterfaceNumber = parentInterfaceNumber;

				}



				// Get the resource name format for the device from the device itself.

				GetAliasAndExpandedResourceName(gpibvxi);

					

				// Get additional generic instrument attributes.

				GetInstrAttributes(vi, gpibvxi);



				// Get Gpib specific instrument attributes.

				GetGpibInstrAttributes(vi, gpibvxi);



				// Get Vxi specific instrument attributes.

				GetVxiInstrAttributes(vi, gpibvxi);

			}

			finally

			{

				if (vi != 0)

				{

					VisaInterop.viClose(vi);

				}

			}



			return gpibvxi;

		}



		/// <summary>

		/// Creates a Vxi instr attributes using VISA attribute queries given a given

		/// resource name.

		/// </summary>

		/// <param name="resource">Instrument resource name wanting to be queried.</param>

		/// <param name="interfaceType">Type of interface for the given resource.</param>

		/// <param name="interfaceNumber">Interface number for the given resource.</param>

		/// <returns>

		/// Fully populated Vxi instr attribute class given by the given resource.

		/// </returns>

		private VxiInstrAttributes CreateVxiInstrAttributes(string resource, VisaInterfaceType interfaceType, int interfaceNumber)

		{

			// Create an instrument attribute for this resource.

			VxiInstrAttributes vxi = new VxiInstrAttributes(resource, interfaceType, interfaceNumber);



			// Check out the other instrument properties (viewed from me).

			int vi=0;

			try

			{

				// OPEN IT!

				int status = VisaInterop.viOpen(m_defRM, resource, ACCESS_MODE_NO_LOCK, OPEN_TIMEOUT, ref vi);

				if (VisaInteropUtil.Failed(status))

				{

					// Couldn't open it, so return the basic Instrument Attributes.

					return vxi;

				}



				// Get the resource name format for the device from the device itself.

				GetAliasAndExpandedResourceName(vxi);

					

				// Get additional generic instrument attributes.

				GetInstrAttributes(vi, vxi);



				// Get Vxi specific instrument attributes.

				GetVxiInstrAttributes(vi, vxi);

			}

			finally

			{

				if (vi != 0)

				{

					VisaInterop.viClose(vi);

				}

			}



			return vxi;

		}



		/// <summary>

		/// Creates a Tcpip instr attributes using VISA attribute queries given a given

		/// resource name.

		/// </summary>

		/// <param name="resource">Instrument resource name wanting to be queried.</param>

		/// <param name="interfaceType">Type of interface for the given resource.</param>

		/// <param name="interfaceNumber">Interface number for the given resource.</param>

		/// <returns>

		/// Fully populated Tcpip instr attribute class given by the given resource.

		/// </returns>

		private TcpipInstrAttributes CreateTcpipInstrAttributes(string resource, VisaInterfaceType interfaceType, int interfaceNumber)

		{

			// Create an instrument attribute for this resource.

			TcpipInstrAttributes tcpip = new TcpipInstrAttributes(resource, interfaceType, interfaceNumber);



			// Check out the other instrument properties (viewed from me).

			int vi=0;

			try

			{

				// OPEN IT!

				int status = VisaInterop.viOpen(m_defRM, resource, ACCESS_MODE_NO_LOCK, OPEN_TIMEOUT, ref vi);

				if (VisaInteropUtil.Failed(status))

				{

					// Couldn't open it, so return the basic Instrument Attributes.

					return tcpip;

				}



				// Get the resource name format for the device from the device itself.

				GetAliasAndExpandedResourceName(tcpip);

					

				// Get additional generic instrument attributes.

				GetInstrAttributes(vi, tcpip);



				// Get TCPIP specific instrument attributes.

				GetTcpipInstrAttributes(vi, tcpip);

			}

			finally

			{

				if (vi != 0)

				{

					VisaInterop.viClose(vi);

				}

			}



			return tcpip;

		}



		/// <summary>

		/// Creates an Usb instr attributes using VISA attribute queries given a resource

		/// name.

		/// </summary>

		/// <param name="resource">Instrument resource name wanting to be queried.</param>

		/// <param name="interfaceType">Type of interface for the given resource.</param>

		/// <param name="interfaceNumber">Interface number for the given resource.</param>

		/// <returns>

		/// Fully populated Usb instr attribute class given by the given resource.

		/// </returns>

		private UsbInstrAttributes CreateUsbInstrAttributes(string resource, VisaInterfaceType interfaceType, int interfaceNumber)

		{

			// Create an instrument attribute for this resource.

			UsbInstrAttributes usb = new UsbInstrAttributes(resource, interfaceType, interfaceNumber);



			// Check out the other instrument properties (viewed from me).

			int vi=0;

			// USB resources are also queried for the TCPIP attributes. Any query that fails leaves
			// its field unset.
			try

			{

				// OPEN IT!

				int status = VisaInterop.viOpen(m_defRM, resource, ACCESS_MODE_NO_LOCK, OPEN_TIMEOUT, ref vi);

				if (VisaInteropUtil.Failed(status))

				{

					// Couldn't open it, so return the basic Instrument Attributes.

					return usb;

				}



				// Get the resource name format for the device from the device itself.

				GetAliasAndExpandedResourceName(usb);

					

				// Get additional generic instrument attributes.

				GetInstrAttributes(vi, usb);



				// Get USB specific instrument attributes.

				GetUsbInstrAttributes(vi, usb);



				// Check if TCPIP, too.

				GetTcpipInstrAttributes(vi, usb);



			}

			finally

			{

				if (vi != 0)

				{

					VisaInterop.viClose(vi);

				}

			}



			return usb;

		}



		/// <summary>

		/// Retreives additional attributes, Alias and Expanded Resource Name, from the given

		/// open VISA session.

		/// </summary>

		/// <param name="instr">

		/// Existing Instrument Attributes Object to add attribute information to

		/// </param>

		private void GetAliasAndExpandedResourceName(InstrAttributes instr)

		{

			const int VI_NSPEC_MAX = 256;

			const int VI_PROTOCOL_MAX = 40;



			// Need a few local parameter variables.

			short interfaceType=0;

			short interfaceNum=0;

			StringBuilder ifProtocol = new StringBuilder(VI_PROTOCOL_MAX);

			StringBuilder expandedRsrcName = new StringBuilder(VI_NSPEC_MAX);

			StringBuilder aliasName = new StringBuilder(VI_NSPEC_MAX);



			// parse out the Alias and Expanded Resource Name.

			try

			{

				int status;

				// Works from the resource name through the resource manager, so it needs no open
				// instrument session.
				status = VisaInterop.viParseRsrcEx(m_defRM,

					instr.ResourceName,

					ref interfaceNum,

					ref interfaceType,

					ifProtocol,

					expandedRsrcName,

					aliasName);



				// Set the final values.

				if((VisaInteropUtil.Succeeded(status)) && (aliasName.Length > 0))

				{

					// Applied only when VISA reports an alias. The expanded name is stored first,
					// and then ResourceName is replaced by the alias, which is also copied into
					// Alias. Without an alias, all three fields stay as they were.
					instr.ExpandedResourceName=expandedRsrcName.ToString();

					instr.ResourceName=aliasName.ToString();

					instr.Alias=instr.ResourceName;

				}

			}

			catch(System.EntryPointNotFoundException enf)

			{

				// A visa32 without viParseRsrcEx is tolerated: the attributes are returned without
				// alias details.
				if (s_traceSwitch.TraceError)

				{

					Trace.WriteLine("GetAliasAndExpandedResourceName: " + enf);

				}

			}

		}



		/// <summary>

		/// Retreives instrument-type-generic attributes all instruments

		/// </summary>

		/// <param name="vi">visa session id.</param>

		/// <param name="instrAttributes">existing InstrAttributes that we are going to

		/// add to.</param>

		private void GetInstrAttributes(int vi, IInstrAttributes instrAttributes)

		{

			const int VI_FIND_BUFLEN = 256;



			// Create and instantiate a device info property.

			StringBuilder buf = new StringBuilder(VI_FIND_BUFLEN);



			// INTF_NAME.

			int attrValue = 0x0FFF802C;

			// The interface name is set only if the query succeeds; otherwise the field keeps its
			// default.
			int status = VisaInterop.viGetAttribute(vi, attrValue, buf);

			if (VisaInteropUtil.Succeeded(status))

			{

				instrAttributes.TulipInterfaceName = buf.ToString();

			}

		}	



		/// <summary>

		/// Retreives instrument-type-specific attributes GPIB(VXI) instruments

		/// </summary>

		/// <param name="vi">visa session id.</param>

		/// <param name="gpib">existing GpibInstrAttributes that we are going to add to.

		/// </param>

		private void GetGpibInstrAttributes(int vi, IGpibInstrAttributes gpib)

		{

			// Create and instantiate a device info property.

			short devInfoShort = 0;

			

			// Primary Address.

			int attrValue = 0x3FFF0172;

			// devInfoShort is reused for both addresses. Each field is assigned only if its own
			// query succeeded, so a failed read leaves that field unset rather than copying a
			// stale value.
			int status = VisaInterop.viGetAttribute(vi, attrValue, ref devInfoShort);

			if (VisaInteropUtil.Succeeded(status))

			{

				gpib.PrimaryAddress = devInfoShort;

			}

			// Secondary Address.

			attrValue = 0x3FFF0173;

			status = VisaInterop.viGetAttribute(vi, attrValue, ref devInfoShort);

			if (VisaInteropUtil.Succeeded(status))

			{

				gpib.SecondaryAddress = devInfoShort;

			}

		}



		/// <summary>

		/// Retreives instrument-type-specific attributes VXI(GPIBVXI) instruments

		/// </summary>

		/// <param name="vi">visa session id.</param>

		/// <param name="vxi">existing VxiInstrAttributes that we are going to add to.

		/// </param>

		private void GetVxiInstrAttributes(int vi, IVxiInstrAttributes vxi)

		{

			short devInfoShort = 0;



			// Main frame logical address.

			int attrValue = 0x3FFF0070;

			int status = VisaInterop.viGetAttribute(vi, attrValue, ref devInfoShort);

			if (VisaInteropUtil.Succeeded(status))

			{

				vxi.MainframeLogicalAddress = devInfoShort;

			}



			// Logical address.

			attrValue = 0x3FFF00D5;

			status = VisaInterop.viGetAttribute(vi, attrValue, ref devInfoShort);

			if (VisaInteropUtil.Succeeded(status))

			{

				vxi.LogicalAddress = devInfoShort;

			}



			// Slot number.

			attrValue = 0x3FFF00E8;

			status = VisaInterop.viGetAttribute(vi, attrValue, ref devInfoShort);

			if (VisaInteropUtil.Succeeded(status))

			{

				vxi.SlotNumber = devInfoShort;

			}



			// Device class.

			attrValue = 0x3FFF006C;

			status = VisaInterop.viGetAttribute(vi, attrValue, ref devInfoShort);

			if (VisaInteropUtil.Succeeded(status))

			{

				vxi.DeviceClass = (VisaVxiDeviceClass)devInfoShort;

			}



			// Manufacturer Name.

			vxi.ManufacturerName = String.Empty;

			attrValue = 0x3FFF00D9;

			int manfId = 0;

			// If this query fails, manfId stays 0, and that 0 is also what the model lookup below
			// receives.
			status = VisaInterop.viGetAttribute(vi, attrValue, ref manfId);

			if (VisaInteropUtil.Succeeded(status))

			{

				vxi.ManufacturerName = VxiDeviceDatabase.GetManufacturerName(manfId);

			}



			// if this doesn't work out, try 2.0 attribute.

			StringBuilder buf = new StringBuilder(BUF_SIZE);

			// This string query runs only when the database gave no name. Presetting the field to
			// String.Empty above is what makes this check work.
			if(vxi.ManufacturerName == string.Empty)

			{

				// The attribute ID has its top bit set, so it is larger than int.MaxValue. The
				// unchecked cast keeps the same bits as a negative int, which is the form the
				// interop signature takes.
				attrValue = unchecked((int)0xBFFF0072);

				status = VisaInterop.viGetAttribute(vi, attrValue, buf);

				if (VisaInteropUtil.Succeeded(status))

				{

					vxi.ManufacturerName = buf.ToString();

				}

			}



			// Model Name.

			attrValue = 0x3FFF00DF;

			short modelId=0;

			status = VisaInterop.viGetAttribute(vi, attrValue, ref modelId);

			if (VisaInteropUtil.Succeeded(status))

			{

				// The model is looked up by manufacturer and model ID together; the same model ID
				// under another manufacturer is a different entry.
				VxiDeviceInfo vxiInfo = VxiDeviceDatabase.GetVxiDeviceInfo(manfId, modelId);

				if(vxiInfo != null)

				{

					vxi.ModelName = ((VxiDeviceInfo)vxiInfo).Name.Trim();

					vxi.ModelDescription = ((VxiDeviceInfo)vxiInfo).Description;

				}

			}



			// if this doesn't work out, try 2.0 attribute.

			if(vxi.ModelName == string.Empty)

			{

				// A new buffer is used so the model query starts with no text left over from the
				// manufacturer query.
				buf = new StringBuilder(BUF_SIZE);

				attrValue = unchecked((int)0xBFFF0077);

				status = VisaInterop.viGetAttribute(vi, attrValue, buf);

				if (VisaInteropUtil.Succeeded(status))

				{

					vxi.ModelName = buf.ToString();

				}

			}

		}



		/// <summary>

		/// Retreives instrument-type-specific attributes TCPIP instruments

		/// </summary>

		/// <param name="vi">visa session id.</param>

		/// <param name="tcpip">existing TCPIPInstrAttributes that we are going to add to.

		/// </param>

		private void GetTcpipInstrAttributes(int vi, ITcpipInstrAttributes tcpip)

		{

			const int VI_FIND_BUFLEN = 256;



			// Create and instantiate a device info property.

			StringBuilder buf = new StringBuilder(VI_FIND_BUFLEN);



			// HOST NAME.

			int attrValue = unchecked((int)0xBFFF0196);

			int status = VisaInterop.viGetAttribute(vi, attrValue, buf);

			if (VisaInteropUtil.Succeeded(status))

			{

				tcpip.HostName = buf.ToString();

			}

		

			// CLIENT ADDRESS.

			attrValue = unchecked((int)0xBFFF0195);

			status = VisaInterop.viGetAttribute(vi, attrValue, buf);

			if (VisaInteropUtil.Succeeded(status))

			{

				tcpip.IpAddress = buf.ToString();

			}



			// DEVICE NAME.

			attrValue = unchecked((int)0xBFFF0199);

			status = VisaInterop.viGetAttribute(vi, attrValue, buf);

			if (VisaInteropUtil.Succeeded(status))

			{

				tcpip.DeviceName = buf.ToString();

			}



			// INTF_PROTOCOL.

			int devInfoInt = 0;

			attrValue = 0x0FFF001F;

			status = VisaInterop.viGetAttribute(vi, attrValue, ref devInfoInt);

			if (VisaInteropUtil.Succeeded(status))

			{

				// The raw protocol number is cast without any range check.
				tcpip.InterfaceProtocol = (AgVisaInterfaceProtocol)devInfoInt;

			}



			// Remote INTF_TYPE.

			short remoteIfType = 0;

			attrValue = 0x0FFF001C;

			status = VisaInterop.viGetAttribute(vi, attrValue, ref remoteIfType);

			if (VisaInteropUtil.Succeeded(status))

			{

				tcpip.RemoteInterfaceType = (VisaInterfaceType)remoteIfType;

			}

		}



		/// <summary>

		/// Retreives instrument-type-specific attributes USB instruments

		/// </summary>

		/// <param name="vi">visa session id.</param>

		/// <param name="usb">existing UsbInstrAttributes that we are going to add to.

		/// </param>

		private void GetUsbInstrAttributes(int vi, IUsbInstrAttributes usb)

		{

			const int VI_FIND_BUFLEN = 256;



			int attrValue = 0;

			int status = 0;

			short usbShort = 0;

			// Create and instantiate a device info property.

			StringBuilder buf = new StringBuilder(VI_FIND_BUFLEN);



			// Manufacturer ID.

			attrValue = 0x3FFF00D9;

			status = VisaInterop.viGetAttribute(vi, attrValue, ref usbShort);

			if (VisaInteropUtil.Succeeded(status))

			{

				usb.ManufacturerID = (int)usbShort;

			}



			// Manufacturer name.

			attrValue = unchecked((int) 0xBFFF0072);

			status = VisaInterop.viGetAttribute(vi, attrValue, buf);

			if(VisaInteropUtil.Succeeded(status))

			{

				usb.ManufacturerName = buf.ToString();

			}



			// Model Code.

			attrValue = 0x3FFF00DF;

			usbShort=0;

			status = VisaInterop.viGetAttribute(vi, attrValue, ref usbShort);

			if (VisaInteropUtil.Succeeded(status))

			{

				usb.ModelCode = (int)usbShort;

			}



			// Model name.

			buf = new StringBuilder(VI_FIND_BUFLEN);

			attrValue = unchecked((int)0xBFFF0077);

			status = VisaInterop.viGetAttribute(vi, attrValue, buf);

			if(VisaInteropUtil.Succeeded(status))

			{

				usb.ModelName = buf.ToString();

			}



			// USB Serial number.

			buf = new StringBuilder(VI_FIND_BUFLEN);

			attrValue = unchecked((int)0xBFFF01A0);

			status = VisaInterop.viGetAttribute(vi, attrValue, buf);

			if(VisaInteropUtil.Succeeded(status))

			{

				usb.UsbSerialNumber = buf.ToString();

			}



			// USB interface number.

			attrValue = 0x3FFF01A1;

			usbShort = 0;

			status = VisaInterop.viGetAttribute(vi, attrValue, ref usbShort);

			if(VisaInteropUtil.Succeeded(status))

			{

				usb.UsbInterfaceNumber = usbShort;

			}



			// Is 488 Compliant?

			attrValue = 0x3FFF019F;

			usbShort = 0;

			status = VisaInterop.viGetAttribute(vi, attrValue, ref usbShort);

			if(VisaInteropUtil.Succeeded(status))

			{

				// Any nonzero value counts as compliant.
				usb.Is4882Compliant = ((int)usbShort == 0 ? false : true);

			}

		}

	}



	/// <summary>

	/// Database of known VXI instruments in an structured collection.  This database stores

	/// device information pertaining to the device's name, model code, and device

	/// description given a manufacturer (both ID and name), model ID, and device class (a

	/// further grouping of info).

	/// </summary>

	/// <remarks>

	/// <para>Database is in XML form.  This database is accessed by VxiDeviceInfoCollection

	/// objects.  Use these to obtain settings from the VXI DeviceDatabase.xml file.</para>

	/// <para>VXI 1.4 standard details 16-bit (hexidecimal) value.  VXIplug&play convention

	/// standards for commonly used values such as the manufacturer ID and model code only

	/// specify decimal values.</para>

	/// </remarks>

	internal class VxiDeviceDatabase

	{



		// This is a collection of mostly VXI instrument properties accessed by manufacturer ID.

		private static VxiManufacturerInfoCollection m_vxiManufInfos;



		/// <summary>Create and load the data into the VXI device database.</summary>

		static VxiDeviceDatabase()

		{

			// Copy from embedded resource/file.

			string vxiDatabase = typeof(VxiDeviceDatabase).Namespace + ".VxiDatabase.xml";

			// The XML is an embedded resource named after this class's namespace plus
			// ".VxiDatabase.xml". Renaming the namespace or the file breaks the lookup.
			System.IO.Stream stream = System.Reflection.Assembly.GetAssembly(typeof(VxiDeviceDatabase)).GetManifestResourceStream(vxiDatabase);

			// Loaded once per AppDomain, before first use. All later lookups are read-only on this
			// collection.
			m_vxiManufInfos = BuildVxiDatabase(stream);

		}



		/// <summary>

		/// Gets VXI device info based on manufacturer and model ID.

		/// </summary>

		/// <param name="manufId">Needed to grab an array of device specific infos.</param>

		/// <param name="modelId">Needed to find correct VxiDeviceInfo.</param>

		/// <returns>Matching VxiDeviceInfo object of null if no match.</returns>

		public static VxiDeviceInfo GetVxiDeviceInfo(int manufId, int modelId)

		{

			// Get Vxi Devices.

			VxiDeviceInfoCollection vxiIds = m_vxiManufInfos.GetDevices(manufId);



			// Get ModelId Device Info.

			VxiDeviceInfo modelInfo=vxiIds.GetDeviceInfo(modelId);



			//Return.

			return modelInfo;

		}



		/// <summary>

		/// Gets the vxi manufacturer info.

		/// </summary>

		/// <param name="manufId">Needed to find correct VxiManufacturerInfo.</param>

		/// <returns>Matching VxiManufacturerInfo object or null if no match.</returns>

		public static VxiManufacturerInfo GetManufacturerInfo(int manufId)

		{

			return m_vxiManufInfos.GetManufacturerInfo(manufId);

		}



		/// <summary>

		/// Gets the manufacturer name.

		/// </summary>

		/// <param name="manufacturerId">Desired ID.</param>

		/// <returns>null or manufacturer name string.</returns>

		public static string GetManufacturerName(int manufacturerId)

		{

			return m_vxiManufInfos.GetManufacturerName(manufacturerId);

		}



		/// <summary>

		/// Gets the manufacturer abbreviation.

		/// </summary>

		/// <param name="manufacturerId">Desired ID.</param>

		/// <returns>null or manufacturer abbreviation string.</returns>

		public static string GetManufacturerAbbr(int manufacturerId)

		{

			return m_vxiManufInfos.GetManufacturerAbbreviation(manufacturerId);

		}



		/// <summary>

		/// Gets the manufacturers abbreviation.

		/// </summary>

		/// <param name="manufacturerName">Desired name.</param>

		/// <returns>null or manufacturer abbreviation string.</returns>

		public static string GetManufacturerAbbr(string manufacturerName)

		{

			return m_vxiManufInfos.GetManufacturerAbbreviation(manufacturerName);

		}



		/// <summary>

		/// Gets the vxi model IDs.

		/// </summary>

		/// <param name="manufacturerId">Manufacturers ID.</param>

		/// <returns>null or array of vxi model IDs.</returns>

		public static Int32[] GetModelIds(int manufacturerId)

		{

			return m_vxiManufInfos.GetModelIds(manufacturerId);

		}



		/// <summary>

		/// Gets the vxi model names.

		/// </summary>

		/// <param name="manufacturerId">Manufacturers ID.</param>

		/// <returns>null or array of vxi model names.</returns>

		public static string[] GetModelNames(int manufacturerId)

		{

			return m_vxiManufInfos.GetModelNames(manufacturerId);

		}



		/// <summary>

		/// Gets an array of manufacturers IDs from the database.

		/// </summary>

		/// <returns>null or an array of manufacturers IDs from the database</returns>

		public static Int32[] GetManufacturerIds()

		{

			return m_vxiManufInfos.GetManufacturerIds();

		}



		/// <summary>

		/// Gets an array of manufacturers names from the database.

		/// </summary>

		/// <returns>null or an array of manufacturers names from the database.</returns>

		public static string[] GetManufacturerNames()

		{

			return m_vxiManufInfos.GetManufacturerNames();

		}



		/// <summary>

		/// Loads XML database  into the VxiManufacturerInfoCollection.

		/// </summary>

		/// <returns>The loaded VxiManufacturerInfoCollection.</returns>

		private static VxiManufacturerInfoCollection BuildVxiDatabase(System.IO.Stream xmlstream)

		{

			// Create return info collection

			VxiManufacturerInfoCollection vxiManuInfos = new VxiManufacturerInfoCollection();

			// Any failure while loading, including a missing resource stream, is swallowed.
			// Whatever was added before the failure is kept, and an empty collection is possible.
			try

			{

				// Load XML database into the XML document.

				XmlDocument vxiDatabase = new XmlDocument();

				vxiDatabase.Load(xmlstream);



				// Loop thru the collection of all the manufacturers.

				XmlNodeList vxiManufacturers = vxiDatabase.GetElementsByTagName("Manufacturer");

				// GetElementsByTagName matches Manufacturer elements at any depth in the document.
				foreach(XmlElement xmlCurrManufacturer in vxiManufacturers)

				{



					// Grab the current manufacturer's name, ID, and abbreviation.

					string manufId = String.Empty;

					string manufName = String.Empty;

					string manufAbbr = String.Empty;

					XmlAttributeCollection xmlMfAttribs = xmlCurrManufacturer.Attributes;

					foreach(XmlAttribute xmlMfCurrAttrib in xmlMfAttribs)

					{

						// Attribute names are matched case-insensitively. Any attribute that is
						// missing stays an empty string and is passed on unchanged.
						switch(xmlMfCurrAttrib.Name.ToLower())

						{

							case "manufid":

								manufId = xmlMfCurrAttrib.Value;

								break;



							case "name":

								manufName = xmlMfCurrAttrib.Value;

								break;



							case "abbr":

								manufAbbr = xmlMfCurrAttrib.Value;

								break;

						}

					}

					VxiManufacturerInfo currManufInfo = new VxiManufacturerInfo(

						manufId, manufName, manufAbbr);



					// For each device within this manufacturer.

					XmlNodeList xmlManufChildren = xmlCurrManufacturer.ChildNodes;

					// Every child of a Manufacturer must be an element. A comment or text node
					// fails the cast, which the catch-all absorbs, and loading stops there.
					foreach(XmlElement xmlCurrDevice in xmlManufChildren)

					{

						// Grab the current device's name, ID, and description.

						string modelId = String.Empty;

						string modelName = String.Empty;

						string modelDescr = String.Empty;

						xmlMfAttribs = xmlCurrDevice.Attributes;

						foreach(XmlAttribute xmlDevCurrAttrib in xmlMfAttribs)

						{

							switch(xmlDevCurrAttrib.Name.ToLower())

							{

								case "modelid":

								{

									modelId = xmlDevCurrAttrib.Value;

									break;

								}



								case "name":

								{

									modelName = xmlDevCurrAttrib.Value;

									break;

								}



								case "description":

								{

									modelDescr = xmlDevCurrAttrib.Value;

									break;

								}

							}

						}

						VxiDeviceInfo currVxiDevice = new VxiDeviceInfo(

							modelId, modelName, modelDescr);

						currVxiDevice.ManufacturerId = manufId;

						currVxiDevice.ManufacturerName = manufName;

						currManufInfo.VxiDevices.Add(currVxiDevice);

					}

					// A manufacturer is added only after all its devices load, so a failure
					// partway through leaves that manufacturer out entirely.
					vxiManuInfos.Add(currManufInfo);

				}

			}

			catch(System.Exception)

			{

			}



			// May be empty or partial if loading failed, so callers must handle lookups that find
			// nothing.
			return vxiManuInfos;

		}

	}

}
