namespace Agilent.TMFramework.Sequencing.Design
{
    using System;
    using Microsoft.Win32;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using Agilent.TMFramework.ComponentModel;
    using Agilent.TMFramework.ComponentModel.Services.Data;
    using Agilent.TMFramework.ComponentModel.Services.Utility;
    using Agilent.TMFramework.ComponentModel.LimitCheckers;
    using Agilent.TMFramework.ComponentModel.Utility;
    using Agilent.TMFramework.ResultsManagement;
    using System.Collections;
    using System.Windows.Forms;
    using Agilent.Telvelor.Licensing;
    using System.Diagnostics;
    using System.Configuration;
    using Agilent.TMFramework.Configuration;
    using System.Text;
    using Agilent.TMFramework.InstrumentIO.Configuration;
    using System.Data;

    /// <summary>
    /// A design-time instance of the TestAutomator that is not in the context of a sequence host.
    /// This component is generatlly used to manipulate sequence files outside of the TAOnline environment.
    /// </summary>
    public sealed class SequenceHost : System.ComponentModel.Component, ITypeResolutionService, ISite, IServiceProvider
    {
        #region Constants and Fields

        /// <summary>
        /// IsValid tries the c_toolkit registry key and feature prefix first and falls back to the
        /// c_this pair. Each registry prefix gets the two-part assembly version appended as a
        /// subkey.
        /// </summary>
        private const string c_toolkitRegistryKeyPrefix = @"SOFTWARE\Agilent\TMToolkit";
        private const string c_toolkitFeatureNamePrefix = "TMToolkit";
        private const string c_thisFeatureNameSuffix = "";
        private const string c_thisRegistryKeyPrefix = @"SOFTWARE\Agilent\Test Automator";
        private const string c_thisFeatureNamePrefix = "TestAutomator";
        /// <summary>
        /// Given to the worker thread started by RunSequenceRuntime, and passed on as the thread
        /// name when RuntimeThreadExceptionDetected is raised.
        /// </summary>
        public const string SequenceRuntimeThreadName = "SequenceRuntime";
        /// <summary>
        /// GetSubKeyName appends the two-part version to this path. The same subkey is read under
        /// LocalMachine for InstallDir and under CurrentUser for DefinitionsDirectory.
        /// </summary>
        private const string c_sequencingSubKey = @"Software\Agilent\Test Automator";
        private const string c_definitionsDirectory = "DefinitionsDirectory";
        private const string c_installDirectory = "InstallDir";
        public const string DefinitionAppDomainName = "AgilentSequence";
        /// <summary>
        /// Configuration sections are read through ConfigurationData.GetData. Each section is a
        /// dictionary of entries whose values are dictionaries keyed by the attribute names below.
        /// The Initial*ConfigurationSettings builders produce the same shape for use when a section
        /// is absent.
        /// </summary>
        private const string s_ReferenceSectionName = "agilent.tmFramework.sequencing/references";
        private const string s_referenceAssemblyName = "value";
        private const string s_usableTypesSectionName = "agilent.tmFramework.sequencing/variableTypes";
        private const string s_usableTypeTypeName = "type";
        private const string s_usableTypeAsTypeName = "asType";
        private const string s_kindName = "name";
        private const string s_kindCaption = "caption";
        private const string s_kindCategory = "category";
        private const string s_kindDefinitionType = "definitionType";
        private const string s_kindEditorType = "editorType";
        private const string s_kindRuntimeType = "runtimeType";
        private const string s_kindHostObjectType = "hostObjectType";
        private const string s_kindXmlType = "xmlType";
        private const string s_kindImageResourceName = "imageResourceName";
        private const string s_disabledImageResourceName = "disabledImageResourceName";
        private const string s_kindMenuPosition = "menuPosition";

        private Agilent.TMFramework.ComponentModel.BaseServiceManager m_serviceManager;
        private Agilent.TMFramework.ComponentModel.IPauseService m_iPauseService;
        private SequenceDefinition m_definition;
        private SequenceRuntime m_sequenceRuntime;
        private TmExecutableChildStateChangeEventHandler m_sequenceRuntimeChildStateChanged;
        private TmExecutableStateChangeEventHandler m_sequenceRuntimeStateChanged;
        private System.Threading.Thread m_runtimeThread;
        private System.Windows.Forms.Control m_topLevelControl;
        /// <summary>
        /// Built once, on the first read of SequenceContentKinds, and shared by every host in the
        /// AppDomain; configuration read later is not picked up.
        /// </summary>
        private static SequenceContentKind[] m_sequenceContentKinds;
        /// <summary>
        /// Set by any DefinitionChanged event. While set, SequenceRuntimeState and
        /// SequenceRuntimeOutcome report Ready and Pass instead of asking the old runtime, and Step
        /// and Run rebuild the runtime before executing.
        /// </summary>
        private bool m_needRuntimeRefresh = false;
        private bool m_debuggingStateTransitions = false;
        /// <summary>
        /// Cleared while LoadReferenceAssemblies crawls directories. Those assemblies are then only
        /// recorded in m_typeSourceAssemblies and contribute no type alternates.
        /// </summary>
        private bool m_addAssemblyTypes = true;
        /// <summary>
        /// Re-entrancy guard for AssemblyResolver; loads done inside the handler can raise
        /// AssemblyResolve again.
        /// </summary>
        private bool m_resolvingAssembly = false;
        private Hashtable m_referencedAssemblies = new Hashtable();
        /// <summary>
        /// Keyed by TypeAlternate.Label. Indexes handed out by FindTypeViaDialog and accepted by
        /// GetTypeAlternate follow label sort order, so an index shifts when a label that sorts
        /// before it is added.
        /// </summary>
        private SortedList m_typeAlternates = new SortedList();
        /// <summary>
        /// Keyed by assembly full name, so loading the same assembly again replaces its entry.
        /// GetReferenceAssembly indexes in full-name order.
        /// </summary>
        private SortedList m_typeSourceAssemblies = new SortedList();
        /// <summary>
        /// Empty means the samples directory has not been resolved yet.
        /// </summary>
        private static string m_samplesDirectory = string.Empty;

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceHost"/> class.\
        /// </summary>
        public SequenceHost(System.ComponentModel.IContainer container)
        {
            // A null container is allowed; CreateInstance then sites components with this host
            // itself.
            if (container != null)
            {
                container.Add(this);
            }
            InitializeSequenceHost();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceHost"/> class.
        /// </summary>
        public SequenceHost()
        {
            InitializeSequenceHost();
        }


        /// <summary>
        /// The order matters. The pause and type-resolution services are registered and the default
        /// provider is set before any assembly or configuration is read. The AssemblyResolve
        /// handler is attached before the directory crawls so their dependencies can be found in
        /// the definitions and samples directories. Configured usable types are added only after
        /// the reference assemblies are loaded.
        /// </summary>
        private void InitializeSequenceHost()
        {
            m_serviceManager = new Agilent.TMFramework.ComponentModel.BaseServiceManager();
            m_iPauseService = new PauseProvider();
            m_serviceManager.AddService(typeof(Agilent.TMFramework.ComponentModel.IPauseService), m_iPauseService);
            m_serviceManager.AddService(typeof(ITypeResolutionService), this);
            // This is a static shared by all hosts; the most recently constructed host replaces
            // any earlier one.
            TmDefaultServiceProvider.DefaultServiceProvider = this;

            // set an event handler for assembly reloading
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolver);

            LoadReferenceAssemblies();

            LimitChecker resolveAssembly = new LimitChecker();
            
            // Add TMToolkit InstrumentIO types for TA
            Type t = typeof(Agilent.TMFramework.InstrumentIO.Configuration.DirectIOSessionFactory);
            if (t == null)
            {
                throw new ApplicationException("Unable to load Agilent.TMFramework.InstrumentIO.Configuration assembly");
            }
            AddConfigurationUsableTypes();
        }

        protected override void Dispose(bool disposing)
        {
            // The counter makes the body run once; a second or concurrent Dispose call returns at
            // once.
            if (Interlocked.Increment(ref m_sequenceHostDisposeCount) != 1)
                return;

            if (disposing)
            {
                // DeleteDefinition raises DefinitionUnloading and also deletes the runtime.
                if (Definition != null)
                    DeleteDefinition();
                if (m_sequenceRuntime != null)
                    DeleteSequenceRuntime();
                // Drops the reference to the control passed to the last Run call.
                m_topLevelControl = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Returning null gives a remoting lease that never expires, so a remote reference to the
        /// host stays valid until its AppDomain unloads.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
		#endregion

		#region TMToolkit Properties and Methods
		/// <summary>
		/// License state is static and shared by all hosts. s_IsLicenseInitialized becomes true
		/// only when LicenseUtil.Initialize returns 1, and s_isValid latches true on the first
		/// successful validation.
		/// </summary>
		private static bool s_IsLicenseInitialized = false;
        private static bool s_isValid = false;
        private static bool s_isTMToolkit = false;
        private static string s_productInfo = string.Empty;

        /// <summary>
        /// True only when the first validation attempt, against the c_toolkit key and feature,
        /// succeeded; success through the fallback leaves it false.
        /// </summary>
        public static bool IsTMToolkit
        {
            get { return IsValid() && s_isTMToolkit; }
        }

        /// <summary>
        /// IsValid is called for its side effect: validation fills s_productInfo with the product
        /// key or with an error text.
        /// </summary>
        public static string ProductInfo
        {
            get
            {
                IsValid();
                return s_productInfo;
            }
        }

        /// <summary>
        /// A success is cached and a failure is not, so each later call retries Initialize or
        /// validation and can show the error box again. Example with assembly version 2.0.1234.0:
        /// the version string is "2.0", the registry keys end in "\2.0", and the feature name is
        /// c_toolkitFeatureNamePrefix + "20".
        /// </summary>
        public static bool IsValid()
        {
            if (s_isValid)
            {
                return true;
            }

            if (!s_IsLicenseInitialized)
            {
                s_IsLicenseInitialized = LicenseUtil.Initialize() == 1;
                if (!s_IsLicenseInitialized)
                {
                    return false;
                }
            }

            string version = typeof(SequenceHost).Assembly.GetName().Version.ToString(2);
            // GetProductKey returns an empty string for a missing key, a missing value or a failed
            // read. Any of these makes the first attempt an evaluation check.
            bool isEval = SequenceHost.GetProductKey(c_thisRegistryKeyPrefix, version) == string.Empty;
            string productKey = SequenceHost.GetProductKey(c_toolkitRegistryKeyPrefix, version);
            string featureName = c_toolkitFeatureNamePrefix + version.Replace(".", "") + c_thisFeatureNameSuffix;
            string registryMessageFeature = string.Empty;
            bool isRegistryHandled = false;

            try
            {
                // ValidateLicense reports failure only by throwing; returning normally means the
                // feature is valid. When it reports isRegistryHandled, s_productInfo keeps its
                // previous text.
                LicenseUtil.ValidateLicense(featureName, version, productKey, isEval, out registryMessageFeature, out isRegistryHandled);
                if (!isRegistryHandled)
                {
                    s_productInfo = productKey;
                }
                s_isTMToolkit = true;
                s_isValid = true;
                return s_isValid;
            }
            catch (TelvelorLicenseException)
            {
                // Fallback: the same validation with this product's registry key and feature name,
                // always with the evaluation flag set.
                productKey = SequenceHost.GetProductKey(c_thisRegistryKeyPrefix, version);
                featureName = c_thisFeatureNamePrefix + version.Replace(".", "") + c_thisFeatureNameSuffix;
                registryMessageFeature = string.Empty;
                isRegistryHandled = false;
                try
                {
                    LicenseUtil.ValidateLicense(featureName, version, productKey, true, out registryMessageFeature, out isRegistryHandled);
                    if (!isRegistryHandled)
                    {
                        s_productInfo = productKey;
                    }
                    s_isValid = true;
                    return s_isValid;
                }
                catch (TelvelorLicenseException telvelor)
                {
                    string purchaseMessage = @"To purchase Agilent T&M Toolkit, visit http://www.vendor.example/find/toolkit.";
                    // Only codes other than the two handled here show a message box; those two set
                    // ProductInfo alone. Every path through this catch returns false and leaves
                    // s_isValid unset.
                    if (telvelor.MajorErrorNumber == -5)
                    {
                        s_productInfo = @"The application is not initialized for evaluation.  Please re-install the product.";
                    }
                    else if (telvelor.MajorErrorNumber == -1)
                    {
                        string expireMessage = @"The 30 day evaluation period has expired.";
                        s_productInfo = string.Format("{0} {1}\r\n{2}", productKey, expireMessage, purchaseMessage);
                    }
                    else
                    {
                        string licenseError = @"A licensing error has occurred.";
                        string errorDetails = @"Error Details:";
                        string errorNumber = "Error Number:";
                        string errorCodes = string.Format("{0} {1},{2} ({3})", errorNumber, telvelor.MajorErrorNumber, telvelor.MinorErrorNumber, telvelor.SystemErrorNumber);
                        string assistMessage = @"For assistance on resolving product key errors visit http://www.vendor.example/find/assist.";
                        string errorDescription = telvelor.Message.Replace("\n", "\r\n");
                        s_productInfo = string.Format("{0} {1}\r\n{2} {3}\r\n{4}\r\n{5}", productKey, licenseError, errorDetails, errorDescription, errorCodes, assistMessage);

                        StringBuilder buffer = new StringBuilder();

                        buffer.Append(licenseError);
                        buffer.Append("\n\n");
                        buffer.Append(telvelor.Message);
                        buffer.Append("\n\n");
                        buffer.Append(assistMessage);

                        MessageBox.Show(buffer.ToString(), "Product Key Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Reads the ProductKey value under LocalMachine\keyName\version, e.g.
        /// c_thisRegistryKeyPrefix + "\2.0". The key is opened writable, so a caller without write
        /// access gets an exception here. That exception, like any failure, is traced and yields an
        /// empty string.
        /// </summary>
        private static string GetProductKey(string keyName, string version)
        {
            string keyValue = string.Empty;
            RegistryKey key = null;
            try
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Path.Combine(keyName, version), true);
                if (key != null)
                {
                    keyValue = key.GetValue(@"ProductKey", String.Empty) as string;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Failed to retrieve product key from registry. Exception info: " + ex);
            }
            finally
            {
                // Closed on every path, including after a failed read.
                if (key != null) key.Close();
            }
            return keyValue;
        }
        #endregion

        #region IServiceProvider Implementation

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns>
        /// A service object of type service type.-or-null if there is no service object of type serviceType.
        /// </returns>
        /// <PermissionSet>
        ///   <IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true" />
        /// </PermissionSet>
        public object GetService(Type serviceType)
        {
            // The host's own services (pause and type resolution) win over services of the site
            // this component is placed on. Null is returned when neither has one.
            object service = null;
            if (m_serviceManager != null)
            {
                service = m_serviceManager.GetService(serviceType);
            }

            if (service != null)
            {
                return service;
            }

            return base.GetService(serviceType);
        }
        #endregion


        #region Sequence Definition Management

       /// <summary>
        /// Occurs when a definition has been loaded.
        /// </summary>
        public event EventHandler DefinitionLoaded;

        /// <summary>
        /// Occurs when a definition is being unloaded.
        /// </summary>
        public event EventHandler DefinitionUnloading;



        /// <summary>
        /// Gets the name of the file container for the sequence definition.
        /// </summary>
        public string DefinitionFileName
        {
            get { return m_definitionFileName; }
        }

        /// <summary>
        /// Gets the sequence definition.
        /// </summary>
        public SequenceDefinition Definition
        {
            get { return m_definition; }
        }

        private string m_definitionFileName = String.Empty;
        private int m_sequenceHostDisposeCount = 0;




        /// <summary>
        /// Runs on whatever thread changes the definition. It only marks the runtime stale; the
        /// runtime is rebuilt lazily.
        /// </summary>
        void DefinitionChangedEventHandler(object sender, DefinitionChangeEventArgs e)
        {
            m_needRuntimeRefresh = true;
        }



		/// <summary>
		/// Loads the specified file into the current sequence host, removing any existing definitions.
		/// </summary>
		public bool LoadDefinition(string filename)
		{
			// Returns false only on license failure; every other failure throws. The previous
			// definition is unloaded before the file is read, so after a failed load it is gone
			// and m_definitionFileName already holds the new name.
			if (!IsValid())
			{
				return false;
			}
			if (m_definition != null)
			{
				if (DeleteDefinition() == false)
					return false;
			}

			TmComponentDefinition tmDefinition = null;
			SequenceSerializer serializer = null;

			try
			{
				// set the definition file name property
				this.m_definitionFileName = filename;

				// save the definition directory for resolving assemblies
				string definitionDirectory = Path.GetDirectoryName(filename);

				// open the definition file
				serializer = new SequenceSerializer(filename);
				tmDefinition = new TmComponentDefinition();

				// A file whose top item is not a SequenceDefinition fails the cast below and
				// surfaces as the SerializationException.
				tmDefinition.SetObjectData(serializer, new StreamingContext(StreamingContextStates.All));

				m_definition = (SequenceDefinition)tmDefinition.Item;
				m_definition.UndoActionManager.Invalidate();

				// import any applicable assemblies from the same directory 
				LoadAssemblies(definitionDirectory);
				// Runs after LoadAssemblies so that property types declared in assemblies beside
				// the file are already loaded when they are checked.
				AddTypesFromDefinition();
                // Attached only after loading finishes, so building the definition does not mark
                // the runtime stale.
                m_definition.DefinitionChanged += new DefinitionChangeEventHandler(DefinitionChangedEventHandler);
				m_needRuntimeRefresh = false;

				OnDefinitionLoaded(new EventArgs());
			}
			catch (Exception ex)
			{
				// Exceptions thrown by DefinitionLoaded handlers are wrapped here too, with the
				// file name in the message.
				throw new SerializationException(SR.GetString("FileLoadFailed", filename), ex);
			}
			finally
			{
                if (serializer != null)
                    serializer.Close();
            }

			return true;
		}




		/// <summary>
		/// Serializes the current definition, if any, to a file using the <see cref="SequenceSerializer"/> class.
		/// </summary>
		/// <param name="filename">The new or existing file name to save to or an empty string to save to the existing file.</param> 
		public bool SaveDefinition(string filename)
		{
			// A null or empty filename saves to DefinitionFileName. A definition made by
			// CreateDefinition has no file name, so it needs an explicit one. Saving under a new
			// name does not change DefinitionFileName.
			if (!IsValid())
			{
				return false;
			}
			if (this.m_definition == null)
			{
				// there's no definition, so treat this as a success
				return true;
			}

			try
			{
				// write the definition to the file
				if (filename == null || filename.Length == 0)
				{
					filename = m_definitionFileName;
				}

				// Cannot write to an empty definition name
				if (filename == null || filename.Length == 0)
					return false;

				// Write to a memory stream and then flush to the final destination all at once
				// This is done to accommodate seeking in the stream to the header location to write the file position
				MemoryStream memory = new MemoryStream();
				SequenceSerializer serializer = new SequenceSerializer(memory);
				try
				{
					// Serialize the definition.
					TmComponentDefinition tmDefinition = new TmComponentDefinition();
					tmDefinition.Item = this.m_definition;
					tmDefinition.GetObjectData(serializer, new StreamingContext(StreamingContextStates.All));
					serializer.Flush();					// Necessary to finalize sections/header

					// Now flush to the destination
					memory.Seek(0,0);					// Position 0
					// The file is opened only after the whole definition has been serialized into
					// memory, so a serialization failure leaves an existing file untouched.
					// FileMode.Create truncates the file once it is opened.
					Stream file = new FileStream(filename, FileMode.Create);
					if (memory.Length < Int32.MaxValue)
						file.Write(memory.GetBuffer(),0, (int)memory.Length);
					else
					{
						int bufferSize = 4096;
						int bytesRead = 0;
						byte[] blockBuffer = new byte[bufferSize];
						string blockString;
						do
						{
							bytesRead = memory.Read(blockBuffer,0,bufferSize);		// Read the bytes
							blockString = Encoding.UTF8.GetString(blockBuffer,0,bytesRead);		// Convert to string
							if (bytesRead > 0)
								file.Write(blockBuffer,0,bytesRead);		// Write to the File Stream
						}while (bytesRead > 0);
					}
					file.Close();

				}
				finally
				{
					serializer.Close();
				}
			}
			catch (Exception ex)
			{
				// Any failure, including the file write, is rethrown as SerializationException.
				// False is returned only for license failure or when there is no file name.
				throw new SerializationException(SR.GetString("FileSaveFailed", filename), ex);
			}

			// return an indication of success
			return true;
		}




		/// <summary>
		/// Creates a new sequence definition.
		/// </summary>
		/// <param name="name">The sequence name.</param>
		/// <param name="creator">The sequence name.</param>
		/// <param name="description">The sequence description.</param>
		/// <param name="keywords">An array of keywords</param>
		/// <param name="docUrl">A URL for the sequence's documentation, if any.</param>
		public bool CreateDefinition(string name, string creator, string description, string[] keywords, string docUrl)
		{
			// Returns false on license failure. An existing definition is unloaded first, which
			// raises DefinitionUnloading.
			if (!IsValid())
			{
				return false;
			}
			// delete any loaded definition
			if (m_definition != null && this.DeleteDefinition() == false)
				return false;

			// create a new sequence definition

			m_definition = new SequenceDefinition();

			m_definition.Name = name;
			// A new definition is always typed as Sequence, has an empty file name and carries a
			// private App property of type SequenceApplication.
			m_definition.TypeId = typeof(Sequence).FullName;
			m_definition.Header.Creator = creator;
			m_definition.Header.Description = description;
			m_definition.Header.Keywords = keywords;
			m_definition.Header.DocumentURL = docUrl; 
			//added Private property:
			m_definition.Builder.Property.Add("App", typeof(SequenceApplication).FullName,null,Access.Private);
			m_definitionFileName = String.Empty;
			m_definition.UndoActionManager.Invalidate();
            m_definition.DefinitionChanged += new DefinitionChangeEventHandler(DefinitionChangedEventHandler);
			// The new definition starts without a runtime, so no refresh is pending.
			m_needRuntimeRefresh = false;

			OnDefinitionLoaded(new EventArgs());
			
			return true;
		}




        /// <summary>
        /// Deletes the existing sequence definition.
        /// <seealso cref="RefreshSequenceRuntime() RefreshSequenceRuntime"/>
        /// </summary>
        public bool DeleteDefinition()
        {
            // Always returns true. The change handler is detached first, then DefinitionUnloading
            // is raised while Definition still returns the old definition, so handlers can read
            // it. The runtime is deleted afterwards. Removing with a new delegate instance works
            // because delegates compare by target and method.
            if (m_definition != null)
            {
                m_definition.DefinitionChanged -= new DefinitionChangeEventHandler(DefinitionChangedEventHandler);
                OnDefinitionUnloading(new EventArgs());
            }
            m_definition = null;
            m_definitionFileName = String.Empty;
            DeleteSequenceRuntime();
            m_needRuntimeRefresh = false;
            return true;
        }

        /// <summary>
        /// Walks the definition structures to validate limits and references.
        /// </summary>
        /// <param name="problems">An existing list of problems, if any.</param>
        public bool ValidateDefinition(ref ProblemList problems)
        {
            // The result reflects only this validation. Entries already in problems do not affect
            // it; the new ones are merged into it.
            if (this.m_definition == null)
            {
                // there's no definition, so treat this as a success
                return true;
            }

            // Validate the definition
			ProblemList valProblems = this.m_definition.Validate();

			// The cast to object in the return below forces a reference comparison, bypassing any
			// == operator ProblemList may define.
			ProblemList.Merge(ref problems, valProblems, (ProblemLocation)null);

			// Return true of problems is now null
			return (object)valProblems == null;
		}

        private void OnDefinitionLoaded(EventArgs e)
        {
			// Copied to a local before the null check, so a handler removed on another thread
			// between the check and the call cannot cause a NullReferenceException.
			EventHandler defaultEvt = this.DefinitionLoaded;
			if (defaultEvt != null)
			{
				defaultEvt(this, e);
			}
        }

        private void OnDefinitionUnloading(EventArgs e)
        {
			EventHandler defaultEvt = this.DefinitionUnloading;
			if (defaultEvt != null)
			{
				defaultEvt(this, e);
			}
        }

        #endregion



        #region Results Listener Management

        /// <summary>
        /// These act on Results.Listeners, not on state kept in this host.
        /// </summary>
        public void ClearResultsListeners()
        {
			ResultsListenerCollection listenerColl = Results.Listeners;
			if (listenerColl != null && listenerColl.Count > 0)
			{
				listenerColl.Clear();
			}
        }

        public void AddResultsListener(ResultsListener listener)
        {
			ResultsListenerCollection listenerColl = Results.Listeners;
			if (listenerColl != null)
			{
				listenerColl.Add(listener);
			}
        }


        public void RemoveResultsListener(ResultsListener listener)
        {
			ResultsListenerCollection listenerColl = Results.Listeners;
			if (listenerColl != null && listener != null)
			{
                // Removal is by the listener's Name, not by reference.
                listenerColl.Remove(listener.Name);
			}
        }

        #endregion

        #region Sequence Runtime Management

        /// <summary>
        /// Gets the current execution state of the sequence runtime object.
        /// </summary>
        public TmExecutableState SequenceRuntimeState
        {
            get
            {
                // With no runtime, or a stale one, this reports Ready rather than the state of a
                // runtime that will be replaced.
                if (m_sequenceRuntime != null && m_needRuntimeRefresh == false)
                {
                    return m_sequenceRuntime.State;
                }
                else
                {
                    return TmExecutableState.Ready;
                }
            }
        }

        /// <summary>
        /// Gets the current outcome of the sequence runtime object.
        /// </summary>
        public Outcome SequenceRuntimeOutcome
        {
            get
            {
                if (m_sequenceRuntime != null && m_needRuntimeRefresh == false)
                {
                    return m_sequenceRuntime.Outcome;
                }
                else
                {
                    // Pass is reported when no runtime exists or the runtime is stale.
                    return Outcome.Pass;
                }
            }
        }

        /// <summary>
        /// Gets the sequence runtime's application object.
        /// </summary>
        public SequenceApplication Application
        {
            get
            {
                // Null until a runtime exists; RefreshSequenceRuntime and any Run, Step or Clear
                // call create one.
                if (m_sequenceRuntime != null)
                {
                    return m_sequenceRuntime.Application;
                }
                return null;
            }
        }

        /// <summary>
        /// Subscribers are kept in host fields and the runtime's events are forwarded to them, so
        /// subscriptions survive each runtime rebuild.
        /// </summary>
        public event TmExecutableChildStateChangeEventHandler SequenceRuntimeChildStateChanged
        {
            add { m_sequenceRuntimeChildStateChanged += value; }
            remove { m_sequenceRuntimeChildStateChanged -= value; }
        }

		public event TmExecutableStateChangeEventHandler SequenceRuntimeStateChanged
		{
			add { m_sequenceRuntimeStateChanged += value; }
			remove { m_sequenceRuntimeStateChanged -= value; }
		}
		
		private void OnSequenceRuntimeChildStateChanged(object sender, TmExecutableChildStateChangeEventArgs e)
		{
			if (m_debuggingStateTransitions)
			{
				string locator = "Unknown";
				if (sender is TmComponent)
					locator = ((TmComponent)sender).Locator;
				else if (sender is SequenceItem)
					locator = ((SequenceItem)sender).Locator;
				string childLocator = "Unknown";
				if (e.ChildObject != null)
					childLocator = ((ITmComponent)e.ChildObject).Locator;
			}
 
 			if (m_sequenceRuntimeChildStateChanged != null)
				m_sequenceRuntimeChildStateChanged(sender, e);
		}
        
        /// <summary>
        /// Raised on the thread that changed the runtime state, usually the runtime thread. The
        /// thread reference is dropped once the runtime stops executing; RunSequenceRuntime refuses
        /// to start while it is held.
        /// </summary>
        private void OnSequenceRuntimeStateChanged(object sender, TmExecutableStateChangeEventArgs e)
		{
			// Handle threads for outside access:  Keep the latest thread reference.  Delete reference 
			// if thread is not running.
			if (!IsSequenceRuntimeRunning())
				m_runtimeThread = null;

			if (m_sequenceRuntimeStateChanged != null)
				m_sequenceRuntimeStateChanged(sender, e);
		}

		/// <summary>
		/// Refreshes the current runtime of the sequence by creating a new one from the definition.
		/// </summary>
		public void RefreshSequenceRuntime()
		{
			// The old runtime is always disposed. With no definition the host is left without a
			// runtime.
			this.DeleteSequenceRuntime();

			if (this.m_definition == null)
				return;

			// create the sequence runtime
			this.m_sequenceRuntime = new SequenceRuntime();

			// create the state change handlers
			this.m_sequenceRuntime.ChildStateChanged += OnSequenceRuntimeChildStateChanged;
			this.m_sequenceRuntime.StateChanged += OnSequenceRuntimeStateChanged;

			// set the definition for the sequence runtime
			this.m_sequenceRuntime.Definition = m_definition;

			// set the locator along the trunk
			m_sequenceRuntime.Locator = ResultsHelper.AppendFieldPath(null,(this.Definition.Name));
			m_sequenceRuntime.ReportingName = this.Definition.Name;

			// set the environment information for the definition
			m_sequenceRuntime.Application.Environment.SequenceFileName = DefinitionFileName;
            // Carries the control from the last Run call over to the rebuilt runtime. For this
            // reason RunSequenceRuntime sets m_topLevelControl before refreshing.
            m_sequenceRuntime.Application.Environment.TopLevelControl = m_topLevelControl;
			this.m_needRuntimeRefresh = false;
		}


		/// <summary>
		/// Clears the current runtime of the sequence.
		/// </summary>
		public void ClearSequenceRuntime()
		{
			// lazy creation of the sequence runtime
			if (m_sequenceRuntime == null)
				RefreshSequenceRuntime();

			// Without a definition no runtime can be created, and the call does nothing.
			if (m_sequenceRuntime == null)
				return;

			// clear out any results and initialize the sequence
			m_sequenceRuntime.Clear();
		}


		/// <summary>
		/// Steps through the current runtime of the sequence. If the sequence has not yet been
		/// run, the method effectively starts step mode.  If the sequence is in the middle of
		/// execution, then a single step is executed.  If a single step has completed execution,
		/// then the call will be ignored and the property <see cref="SequenceRuntimeHaltReason"/>
		/// will be set to <see cref="ExecutionHaltReason.NoError"/>.  If an exception occurs during
		/// an attempted step, the <see cref="SequenceRuntimeExceptionInfo"/> property will be set.
		/// </summary>
		public void ResumeSequenceRuntime()
		{
			// lazy creation of the sequence runtime
			if (m_sequenceRuntime == null)
				RefreshSequenceRuntime();

			// Returns silently when no definition exists or no run has been started. Throws
			// ArgumentException when the runtime is not Paused.
			if (m_sequenceRuntime == null)
				return;

			// resume only if the thread was previously created
			if (m_runtimeThread == null)
				return;

			if (m_sequenceRuntime.State != TmExecutableState.Paused)
				throw new ArgumentException(SR.GetString("CannotResumeFromState", m_sequenceRuntime.State.ToString()));

			// resume the sequence
			m_sequenceRuntime.Resume();
		}


		/// <summary>
		/// Attempts to step through the operations of the sequence, using the requested step parameters.
		/// </summary>
		/// <param name="stepRequest">The requested stepping parameters.</param>
		/// <param name="topLevelControl"></param>
		public void StepSequenceRuntime(Agilent.TMFramework.ComponentModel.StepKind stepRequest, System.Windows.Forms.Control topLevelControl)
		{
			// A stale runtime is rebuilt before StepRequested is set, so the request lands on the
			// runtime that will execute. A rebuilt runtime is not Paused, so stepping after a
			// definition change starts again from the beginning.
			if (m_sequenceRuntime == null || m_needRuntimeRefresh == true)
				RefreshSequenceRuntime();

			if (m_sequenceRuntime == null)
				return;

			// start or resume stepping accordingly
			m_sequenceRuntime.StepRequested = stepRequest;
			// A Paused runtime whose thread reference is gone is not resumed, because
			// ResumeSequenceRuntime returns when m_runtimeThread is null.
			if (m_sequenceRuntime.State == TmExecutableState.Paused)
			{
				// will step once the sequence runtime resumes
				ResumeSequenceRuntime();
			}
			else
			{
				// the sequence is not in stepping mode, so start the sequence from the beginning
				RunSequenceRuntime(topLevelControl);
			}
		}


		/// <summary>
		/// Stops the current sequence.
		/// </summary>
		/// <param name="callingForm">The dialog needed to make the call modal.</param>
		/// <param name="queryStop">True to display a dialog before closing.</param>
		public bool StopSequenceRuntime(System.Windows.Forms.Form callingForm, bool queryStop)
		{
			// exit call if the thread does not exist or the runtime is not currently executing
			if (m_sequenceRuntime == null || m_runtimeThread == null)
			{
				return true;
			}

			// Returns true when nothing is executing. When queryStop is false, the dialog's
			// StopOnShow is set.
			if (!m_sequenceRuntime.IsExecuting())
				return true;

			StopRuntimeDialog stopRuntimeDialog =  new StopRuntimeDialog(this.m_sequenceRuntime);
			stopRuntimeDialog.StopOnShow = (queryStop)?false:true;

			try
			{
				DialogResult result = stopRuntimeDialog.ShowDialog(callingForm);
				// Only OK or Abort lead to the thread abort. Any other result, or an exception
				// from the dialog, returns false.
				if (result == DialogResult.OK ||
					result ==  DialogResult.Abort)
				{
					if (m_runtimeThread != null && m_runtimeThread.IsAlive)
					{
						// Thread.Abort raises ThreadAbortException in RunSequenceRuntimeThreaded,
						// which catches it without raising a state change; the Aborted transition
						// is raised below instead.
						m_runtimeThread.Abort();
					}

					 m_runtimeThread =  null;

					// It may happen that simultaneously the thread finishes between the check and the assignment.
					// In this case, we need to trigger the notification.  This ensures the stepping
					// happens in the same manner as it does for IDE operations.

					if (m_sequenceRuntime != null && m_sequenceRuntime.IsExecuting()) 
					{
						// Simulate the aborted state transition
						OnSequenceRuntimeStateChanged(m_sequenceRuntime, 
							new TmExecutableStateChangeEventArgs(
                                (int)m_sequenceRuntime.State, (int)TmExecutableState.Aborted));
						// The aborted runtime is flagged stale so the next Run or Step builds a
						// fresh one.
						m_needRuntimeRefresh = true;
					}

					return true;
				}
			}
			catch
			{

			}
			return false;
		}


		/// <summary>
		/// Returns whether the runtime is executing.
		/// </summary>
		/// <returns>True if the sequence runtime is currently executing.</returns>
		public bool IsSequenceRuntimeRunning()
		{

			// True only while a run thread was started and the runtime reports that it is
			// executing.
			if (m_runtimeThread == null || m_sequenceRuntime == null)
			{
				return false;
			}
			return m_sequenceRuntime.IsExecuting();
		}


		/// <summary>
		/// Run the sequence.
		/// </summary>
		public void RunSequenceRuntime(System.Windows.Forms.Control topLevelControl)
		{
			// lazy creation of the sequence runtime
			if (m_sequenceRuntime == null)
				RefreshSequenceRuntime();

			// there is nothing to run without a definition
			if (m_sequenceRuntime == null)
				return;

			// store the top-level context (for limit dialogs, etc)
			this.Application.Environment.TopLevelControl = topLevelControl;
			// Stored before the refresh below, because RefreshSequenceRuntime copies
			// m_topLevelControl into the new runtime. This happens before the running check, so a
			// call rejected with ApplicationException still replaces the control.
			this.m_topLevelControl = topLevelControl;

			// exit
			if (m_runtimeThread != null)
			{
				throw new System.ApplicationException("The Sequence is still running");
			}

			// refresh the runtime if necessary (after a definition change and a delete)
			if (this.m_needRuntimeRefresh)
				this.RefreshSequenceRuntime();

			// create and start a thread to execute the sequence runtime object
			if (m_sequenceRuntime != null)
			{
				m_runtimeThread = new System.Threading.Thread(new System.Threading.ThreadStart(RunSequenceRuntimeThreaded));
				m_runtimeThread.Name = SequenceRuntimeThreadName;
				// A background thread does not keep the process alive when the application exits.
				m_runtimeThread.IsBackground = true;
				m_runtimeThread.Start();
			}
		}

		/// <summary>
		/// The target method for the sequence runtime thread.
		/// </summary>
		private void RunSequenceRuntimeThreaded()
		{
			// The policy override is created inside the try and reset in finally. The previous
			// policy is restored after normal completion, an abort or an exception.
			PolicyOverride policyOverride = null;
			try
			{
				// The thread default policy is to Continue on threads regardless of other policies
				policyOverride = new PolicyOverride("Normal", true);
				m_sequenceRuntime.Run();
			}
			catch (ThreadAbortException)
			{
				// The user requested an abort through the IDE StopRuntimeForm
				// The state transition notice in done in the Stop request.
			}
			catch (Exception e)
			{
				// Copied to a local so an unsubscribe on another thread cannot cause a
				// NullReferenceException.
				RuntimeThreadExceptionEventHandler handler = RuntimeThreadExceptionDetected;
				if (handler != null)
				{
					// Called on the runtime thread; subscribers that touch controls must marshal
					// to their UI thread.
					handler(this,
						new RuntimeThreadExceptionEventArgs(e, Thread.CurrentThread.Name));
				}
				else
				{
					// Compose a description of the exception that was not handled by the auto thread wrapper.
					string message = "\r\nException: " + e.Message;
					string stack = e.StackTrace;
					while (e.InnerException != null)
					{
						e = e.InnerException;
						message = message + "\r\n  " + e.Message;
					}
					message = message + "\r\n\r\nStackTrace: \r\n" + stack;
				}
			}
			finally
			{
				if (policyOverride != null)
					policyOverride.Reset();
			}
		}
        /// <summary>
        /// Handles notifications about exceptions raised inside the context of
        /// the runtime thread.
        /// </summary>
        public event RuntimeThreadExceptionEventHandler RuntimeThreadExceptionDetected;
        
        
		/// <summary>
		/// Delete any existing sequence runtime.
		/// </summary>
		public void DeleteSequenceRuntime()
		{
			if (m_sequenceRuntime != null)
			{
				// Cleanup event handlers
				m_sequenceRuntime.ChildStateChanged -= OnSequenceRuntimeChildStateChanged;
				// Handlers are detached before Dispose, so nothing raised during disposal is
				// forwarded to subscribers.
				m_sequenceRuntime.StateChanged -= OnSequenceRuntimeStateChanged;
				
				m_sequenceRuntime.Dispose();
			}
			m_sequenceRuntime = null;
		}

		#endregion

		#region Dynamic Assembly Load Management

		/// <summary>
		/// Gets the full path of the samples directory.
		/// </summary>
		public static string SamplesDirectory
		{
			get
			{
				// Resolution order, cached once non-empty: InstallDir under the LocalMachine
				// subkey plus "Samples"; then two fixed fallback directories, each tried only when
				// the previous candidate does not exist on disk; then a directory under Program
				// Files built from the two-part version, used without checking that it exists. A
				// registry value that points at a missing directory is therefore replaced by a
				// fallback.
				if (m_samplesDirectory == String.Empty)
				{
					lock (m_samplesDirectory)
					{
						using (RegistryKey key =  Microsoft.Win32.Registry.LocalMachine.OpenSubKey(GetSubKeyName()))
						{
							Object tmp = null;
							if (key != null)
								tmp = key.GetValue(c_installDirectory);
							if (tmp is string && ((string)tmp) != String.Empty)
							{
								m_samplesDirectory = Path.Combine((String)tmp, "Samples");
							}
						}
						if (m_samplesDirectory.Length == 0)
							m_samplesDirectory = @"Z:\swoosh\Samples\TestAutomator";
						if (!Directory.Exists(m_samplesDirectory))
							m_samplesDirectory = @"T:\Samples\TestAutomator";
						if (!Directory.Exists(m_samplesDirectory))
							m_samplesDirectory = @"C:\Program Files\Agilent\Test Automator " + typeof(SequenceHost).Assembly.GetName().Version.ToString(2) + @"\Samples";
					}
				}
				return m_samplesDirectory;
			}
		}

		/// <summary>
		/// Gets or sets the root directory for definition loading, initialized after the registry value is written.
		/// </summary>
		public static string DefaultAssemblyDir
		{
			// Looks in CurrentUser. A missing or empty DefinitionsDirectory value yields a folder
			// under My Documents named by the SequencesDirectoryName resource.
			get
			{
				// Check the registry first
				lock (c_definitionsDirectory)
				{
					using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(GetSubKeyName()))
					{
						Object tmp = null;
						if (key != null)
							tmp = key.GetValue(c_definitionsDirectory);
						if (tmp is string && ((string)tmp) != String.Empty)
						{
							return (string)tmp;
						}

						// -- If not send the default location and write it to the registry --
						string defaultDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), SR.GetString("SequencesDirectoryName"));
						// The folder and its Bin subfolder are created only when the folder is
						// missing; an existing folder without Bin is left as is. The path is
						// written back only when the CurrentUser subkey already exists, so without
						// that subkey the default is recomputed on every read.
						if (!Directory.Exists(defaultDir))
						{
							Directory.CreateDirectory(defaultDir);
							Directory.CreateDirectory(Path.Combine(defaultDir, @"Bin"));
						}
						// -- Save location back to registry if we have permission to set it --
						if (key != null)
							SequenceHost.DefaultAssemblyDir = defaultDir;

						return defaultDir;
					}
				}
			}

			set
			{
				lock (c_definitionsDirectory)
				{
					using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(GetSubKeyName()))
					{
						if (key != null)
						{
							// Creates the subkey if needed and writes the value as given; no
							// directory is created.
							key.SetValue(c_definitionsDirectory, value);
						}
					}
				}
			}
		}

        /// <summary>
        /// Gets the current path for definition files.
        /// </summary>
        public static string UserSequencesDirectory
        {
            get { return DefaultAssemblyDir; }
        }

		/// <summary>
		/// Formats the registry subkey for the Sequencing library.
		/// </summary>
		/// <returns></returns>
		private static string GetSubKeyName()
		{
			string version = typeof(SequenceHost).Assembly.GetName().Version.ToString(2);
			return Path.Combine(c_sequencingSubKey, version);
		}

		/// <summary>
		/// Loads assemblies in the specifed directory.
		/// </summary>
		/// <param name="assemblyDir">The assembly directory.</param>
		public void LoadAssemblies(string assemblyDir)
		{
			// Every "dll" file the crawler reports is passed to LoadUserAssembly, whose return
			// value reports success per file.
			string[] paths = new string[1];
			paths[0] = assemblyDir;
			string[] extensions = new String[1] { "dll" };
			FileSystemCrawler crawler = new FileSystemCrawler();
			crawler.Crawl(paths, extensions, new FileSystemCrawler.CrawlerCallBack(LoadUserAssembly));
		}

        internal static Assembly LoadAssembly(FileInfo file)
        {
			// Returns null without loading anything when the license is not valid.
			if (!IsValid())
			{
				return null;
			}

			AssemblyName aname = AssemblyName.GetAssemblyName(file.FullName);
			if (aname == null)
				return null;

			// First check if the assembly is already loaded into this AppDomain
			Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
			// An assembly already in the AppDomain with the same full name is returned, so no
			// second copy with duplicate types is loaded.
			foreach (Assembly asm in loadedAssemblies)
			{
				if (asm.FullName == aname.FullName)
				return asm;
			}

			Assembly asob = null;
			string codeBase = file.DirectoryName;
			string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Files outside BaseDirectory are loaded by file codebase; files inside it are loaded
            // by name through the probing path. Example: BaseDirectory "C:\App\" and file
            // "C:\App\plugins\x\Foo.dll" give codeBase "plugins\x", which is appended to the
            // private path, followed by Load("Foo").
            if (codeBase.IndexOf(baseDirectory) != 0)
            {
                // For artifacts outside BaseDirectory, just do a Load by filepath
				aname.CodeBase = "file://" + file.FullName;
				asob = Assembly.Load(aname);
			}
            else
			{
                codeBase = codeBase.Substring(baseDirectory.Length);

                // Append private path element for this file
                string relativeDir = AppDomain.CurrentDomain.RelativeSearchPath;
				if (relativeDir == null || relativeDir.Length == 0)
				{
					// Initialize private path element to bin to prevent unexpected leftover assemblies from rerunning sequences
					AppDomain.CurrentDomain.AppendPrivatePath("sysbin");
					// After the append, relativeDir is no longer empty, which the substring test
					// below needs.
					relativeDir = AppDomain.CurrentDomain.RelativeSearchPath;
				}
                // Strips a leading separator, which is left when BaseDirectory has no trailing
                // backslash.
                if (codeBase[0] == '\\')
                    codeBase = codeBase.Substring(1);
                // This is a plain substring test: "plugins\x" is treated as present when
                // "plugins\x\y" is already in the path.
                if (relativeDir.IndexOf(codeBase) != -1)
                {
                    // We have added this private path to one of some parent directory - ignore
                }
                else
                {
                    // We have not added this private path to one of some parent directory - add
                    AppDomain.CurrentDomain.AppendPrivatePath(codeBase);
                }

                string assemblyName = file.Name;
                string extension = file.Extension;
                if (extension != String.Empty)
                    assemblyName = assemblyName.Substring(0, assemblyName.IndexOf(extension));
                asob = AppDomain.CurrentDomain.Load(assemblyName);
            }
            return asob;
        }

        /// <summary>
        /// Load an assembly to be used in the user session.
        /// </summary>
        /// <param name="file">A <see cref="FileInfo"/> object pointing to the file.</param>
        /// <returns>True if the function succeeds.</returns>
        private bool LoadUserAssembly(FileInfo file)
        {
            // exit if the assembly should be excluded from the AppDomain.CurrentDomain.Load list
            if (ExcludeAssembly(file))
                return true;

            // Excluded files count as success, as does a null from LoadAssembly. False is returned
            // only when loading or type inspection throws, after the exception and each inner
            // exception are traced.
            try
            {
                // load the assembly and append the appropriate private path entry
                Assembly asob = LoadAssembly(file);

				// Collect the types from the assembly as they are located
				if (asob != null && m_addAssemblyTypes)
				{
					// Each exported type that ExcludeType keeps is added with no interface, and
					// once more for each kept interface it implements. An excluded class still
					// gets entries for its kept interfaces.
					Type[] types = asob.GetExportedTypes();
					foreach (Type type in types)
					{
						if (!ExcludeType(type))
							AddTypeAlternate(type.FullName, String.Empty);

						Type[] ifTypes = type.GetInterfaces();
						foreach (Type ifType in ifTypes)
						{
							if (!ExcludeType(ifType))
								AddTypeAlternate(type.FullName,ifType.FullName);
						}
					}
				}
				// Collect assemblies to satisfy dependenices for type searches
				if (asob != null)
					m_typeSourceAssemblies[asob.FullName] = asob;
			}
			catch (Exception e)
			{
				Exception exception;

				Trace.WriteLine(SR.GetString("FileLoadFailed", file.FullName));

				// log subsequent exceptions, if any
				exception = e;
				do
				{
					Trace.WriteLine(string.Format("  Exception: {0}", exception.Message));
					exception = exception.InnerException;
				} while (exception != null);

				return false;
			}
			return true;
        }


		/// <summary>
		/// Loads reference assemblies to include in user sessions by looking at
		/// configuration file settings.
		/// </summary>
		void LoadReferenceAssemblies()
		{
			// Assemblies are only loaded and recorded here; type alternates come from the
			// configured usable types added afterwards. The load order is DefaultAssemblyDir\bin,
			// SamplesDirectory\Bin, the configured references, then names passed to
			// ReferenceAssembly. Reading DefaultAssemblyDir can create the folder and write the
			// registry.
			m_addAssemblyTypes = false;
			// Load all assemblies first then map the public types by discovery
			LoadAssemblies(DefaultAssemblyDir+@"\bin");	// Load the default assembly directory
			string providerDir = SamplesDirectory + @"\Bin"; // Load the sample alternates
			LoadAssemblies(providerDir);
			
			// Load file specified assemblies
			string assemblyName = String.Empty;
			// Each entry's value is a dictionary whose "value" item is an assembly display name.
			// An entry without it is skipped, and a failed load is traced and skipped.
			IDictionary assemblyList = (IDictionary)ConfigurationData.GetData(this,s_ReferenceSectionName,typeof(IDictionary));
			if (assemblyList != null)
			{
				foreach (DictionaryEntry entry in assemblyList)
				{
					assemblyName = String.Empty;
					IDictionary dict = entry.Value as IDictionary;
					if (dict != null)
						assemblyName = dict[s_referenceAssemblyName] as string;
					if (assemblyName != null && assemblyName.Length > 0)
					{
						try
						{
							Assembly asm = AppDomain.CurrentDomain.Load(assemblyName);
							if (asm != null)
								m_typeSourceAssemblies[asm.FullName] =  asm;
						}
						catch (Exception e)
						{
							Trace.WriteLine(string.Format("Assembly load failed for {0}.", assemblyName));
							Exception exception = e;
							do
							{
								Trace.WriteLine(string.Format("  Exception: {0}", exception.Message));
								exception = exception.InnerException;
							} while (exception != null);
						}
					}
				}
			}

			// Load path specified assemblies
			foreach (Object asmName in m_referencedAssemblies)
			{
				AssemblyName assemblyToBind = (AssemblyName)asmName;
				try
				{
					Assembly asm = AppDomain.CurrentDomain.Load(assemblyToBind);
					if (asm != null)
						m_typeSourceAssemblies[asm.FullName] =  asm;
				}
				catch (Exception)
				{
				}

			}
			m_addAssemblyTypes = true;
		}

        internal Assembly AssemblyResolver(Object sender, ResolveEventArgs args)
        {
			// Guard against reentrant calls to the assembly resolver handler as a result of the various sub-calls
			if (m_resolvingAssembly)
				return null;

			string displayName = args.Name;
			// The following is a fix for .NET bug#433228, in short when an assembly load fails during
			// assembly binding (e.g. when the policies for an application are still being set-up)
			// then this event handler may be called before any local policies (e.g. NT 4.0) are loaded.
			// In this situation it is possible that the assembly will be loaded more than once which
			// is an error that involves duplicate types through Activator.CreateInstance
			// There can be other problems with assembly loading on the app domain concerning the
			// effective assembly version that is in the FullName property like in .NET bug#274917
			try // Make sure we reset the re-entrancy lock no matter what
			{
				// Set inside the try so the finally always clears it, even when a load throws.
				m_resolvingAssembly = true;
				AppDomain thisDomain = (AppDomain)sender;
				if (displayName.IndexOf(',') > 0)
					displayName = displayName.Substring(0,displayName.IndexOf(','));
				if (displayName.EndsWith(".resources"))	// Ignore resources
					return null;
				try
				{
					string fullName = string.Empty;
					// Search order is DefaultAssemblyDir, SamplesDirectory, then the current
					// directory, each walked recursively. The first "Foo.dll" found is loaded by
					// file codebase.
					fullName = FindFilePath(DefaultAssemblyDir,displayName,"dll");
					if (fullName.Length == 0)
						fullName = FindFilePath(SamplesDirectory,displayName,"dll");
					if (fullName.Length == 0)
						fullName = FindFilePath(Environment.CurrentDirectory,displayName,"dll");
					if (fullName.Length > 0)
					{
						Assembly asm = null;
						AssemblyName name = AssemblyName.GetAssemblyName(fullName);
						name.CodeBase = "file://" + fullName;
						asm = Assembly.Load(name);
						return asm;
					}
				}

				catch (Exception e)	// Makes it easy to set a break-point when debugging
				{
					for (Exception exception = e; exception != null; exception = exception.InnerException)
					{
					}
				}
			}
			finally
			{
				m_resolvingAssembly = false;
			}

			// Most often the default reference will just pass on to an inherited app domain or default resolution method at some other point.
			return null;
        }

        internal static string FindFilePath(string directoryName, string fileName, string fileExtension)
        {
			// Returns an empty string when the directory is missing; callers treat empty as not
			// found.
			if (!Directory.Exists(directoryName))
				return string.Empty;
			DirectoryInfo directoryInfo = new DirectoryInfo(directoryName);
			return FindFilePath(directoryInfo,fileName,fileExtension);
        }
        /// <summary>
        /// Depth-first: the files of a directory are checked before its subdirectories. The name
        /// comparison is exact and case-sensitive, so "FOO.dll" does not match a search for "Foo".
        /// When nothing matches, every directory in the tree is walked, and an unreadable
        /// subdirectory throws to the caller.
        /// </summary>
        internal static string FindFilePath(DirectoryInfo directory, string fileName, string fileExtension)
        {
			// First look for a match in the files of this directory
			FileInfo[] files = directory.GetFiles("*." + fileExtension);
			string searchName = fileName + "." + fileExtension;
			foreach(FileInfo file in files)
			{
				if (file.Name == searchName)
				{
					return file.FullName;
				}
			}

			// If no match in the files, then search the directories
			DirectoryInfo[] directories = directory.GetDirectories();
			foreach(DirectoryInfo dir in directories)
			{
				string matchingPath = FindFilePath(dir,fileName,fileExtension);
				if (matchingPath.Length > 0)
				{
					return matchingPath;
				}
			}

			return string.Empty;
        }

        /// <summary>
        /// Returns a value indicating whether the specified file is excluded from
        /// the list of acceptable assemblies.
        /// </summary>
        /// <param name="file">A <see cref="FileInfo"/> object encapsulating the file.</param>
        /// <returns>True if the file should be excluded.</returns>
        private bool ExcludeAssembly(FileInfo file)
        {
            // Missing files are excluded. All tests are computed, then any true one excludes the
            // file. The prefix patterns match the file name including extension, case-sensitively:
            // "System.Data.dll" is excluded, "system.data.dll" is not.
            if (!file.Exists)
                return true;

            bool[] excludePatterns = new bool[] 
				{
					Regex.Match(file.Name, @"^Agilent\.TMFramework\.ComponentModel").Success
					,Regex.Match(file.Name, @"^Microsoft\.").Success
					,Regex.Match(file.Name, @"^mscorlib\.").Success
					,Regex.Match(file.Name, @"^System\.").Success
					,file.Name.CompareTo(@"mscorlib") == 0
					,file.Name.CompareTo(String.Empty) == 0
					,file.Name.CompareTo("System") == 0
					,file.Name.CompareTo("Accessibility") == 0
					,file.Name.CompareTo("ADODB") == 0
					,file.Name.CompareTo("VSLangProj") == 0
					,file.Name.CompareTo("stdole") == 0
					,file.Name.CompareTo("Office") == 0
					,file.Name.CompareTo("EnvDTE") == 0
					,file.Name.CompareTo("Extensibility") == 0
				};


			for (int excludeIndex = 0; excludeIndex < excludePatterns.GetLength(0) ; excludeIndex++)
			{
				if (excludePatterns[excludeIndex] == true)
					return true;
			}

			return false;
        }

		#endregion

		#region Definition and Runtime Construction
		/// <summary>
		/// Creates an instance of the specified type and sites the object, if it is a component.
		/// </summary>
		/// <param name="typeId">The type of instance to create.</param>
		public object CreateInstance(string typeId, bool sited)
		{
			// Returns null when the type id cannot be resolved. The type needs a public
			// parameterless constructor, or Activator.CreateInstance throws
			// MissingMethodException.
			Type type = SequenceDefinition.GetType(typeId);
			if (type == null)
				return null;

			object obj = Activator.CreateInstance(type);

			// Only components are sited. They are added to the host's container when there is one;
			// otherwise they get this host as site, unless they already have one.
			if (sited && obj is System.ComponentModel.IComponent)
			{
				// Site the object when requested
				if (this.Container != null)
					Container.Add((System.ComponentModel.IComponent)obj);
				else if (((System.ComponentModel.IComponent)obj).Site == null)
					((System.ComponentModel.IComponent)obj).Site =  this;
			}
			return obj;
		}

		/// <summary>
		/// Creates an instance of the specified type.
		/// </summary>
		/// <param name="typeId">The type of instance to create.</param>
		/// <returns>An instance of the specified type.</returns>
		public object CreateInstance(string typeId)
		{
			return CreateInstance(typeId,false);
		}

		/// <summary>
		/// Creates an instance of the specified type.
		/// </summary>
		/// <param name="instanceType">The type to instantiate.</param>
		/// <returns>An instance of the specified type.</returns>
		public object CreateInstance(System.Type instanceType)
		{
			// Unlike the string overloads, this does not return null; a null type makes
			// Activator.CreateInstance throw ArgumentNullException.
			return Activator.CreateInstance(instanceType);
		}
		#endregion

		#region ITypeResolutionService Implementation
		System.Reflection.Assembly ITypeResolutionService.GetAssembly(AssemblyName name)
		{
			// Get the cached version or load the assembly if it's not present
			Assembly assembly = AppDomain.CurrentDomain.Load(name);
			return assembly;
		}

		Assembly ITypeResolutionService.GetAssembly(AssemblyName name, bool throwOnError)
		{
			Assembly assembly = AppDomain.CurrentDomain.Load(name);
			if (assembly == null)
			{
				if (throwOnError)
					throw new System.IO.FileLoadException(SR.GetString("AssemblyNotFound", name));
			}
			return assembly;
		}

		string ITypeResolutionService.GetPathOfAssembly(AssemblyName name)
		{
		   // Returns the location of the assembly, if it can be resolved.
			Assembly  assembly = ((ITypeResolutionService)this).GetAssembly(name, false);
			if (assembly != null)
			{
				return assembly.Location;
			}
			return "";
		}

		/// <summary>
		/// Gets a <see cref="System.Type"/> object from a given name.
		/// </summary>
		/// <param name="name">The name of the type.</param>
		/// <returns>The type with the specified name.</returns>
		Type ITypeResolutionService.GetType(string name)
		{			
			// The first loaded assembly that defines the name wins, in GetAssemblies order, before
			// Type.GetType is tried.
			Type t = null;

			// According to MSDN Load(string) does not check the current domain
			// use Load(assemblyname) instead
			foreach (Assembly opAssembly in AppDomain.CurrentDomain.GetAssemblies()) 
			{
				t = opAssembly.GetType(name);
				if (t != null)
					return t;
			}
			return Type.GetType(name);
		}

		/// <summary>
		/// Gets a <see cref="System.Type"/> object from a given name and sets the throwing exception behavor.
		/// </summary>
		/// <param name="name">The name of the type.</param>
		/// <param name="throwOnError">True to throw an exception if the specified type cannoc be loaded.</param>
		/// <returns>The type with the specified name.</returns>
		Type ITypeResolutionService.GetType(string name, bool throwOnError)
		{			
			Type t = null;

			// According to MSDN Load(string) does not check the current domain
			// use Load(assemblyname) instead
			foreach (Assembly opAssembly in AppDomain.CurrentDomain.GetAssemblies()) 
			{
				t = opAssembly.GetType(name);
				if (t != null)
					return t;
			}
			return Type.GetType(name,throwOnError);
		}

		/// <summary>
		/// Gets a <see cref="System.Type"/> object from a given name and sets the throwing exception behavor.
		/// </summary>
		/// <param name="name">The name of the type.</param>
		/// <param name="throwOnError">True to throw an exception if the specified type cannoc be loaded.</param>
        /// <param name="ignoreCase">True for case-insenstive matching.</param>
		/// <returns>The type with the specified name.</returns>
		Type ITypeResolutionService.GetType(string name, bool throwOnError, bool ignoreCase)
		{			
			Type t = null;

			// According to MSDN Load(string) does not check the current domain
			// use Load(assemblyname) instead
			foreach (Assembly opAssembly in AppDomain.CurrentDomain.GetAssemblies()) 
			{
				// Per-assembly lookups never throw on a miss; throwOnError applies only to the
				// final Type.GetType.
				t = opAssembly.GetType(name,false,ignoreCase);
				if (t != null)
					return t;
			}
			return Type.GetType(name,throwOnError,ignoreCase);
		}

		/// <summary>
		/// Reference an assembly.
		/// </summary>
		/// <param name="name">The name of the assembly.</param>
		void ITypeResolutionService.ReferenceAssembly(System.Reflection.AssemblyName name)
		{
            // A null name is ignored.
            if (name == null)
				return;
            AssemblyName existing = m_referencedAssemblies[name.GetHashCode()] as AssemblyName;
			if (name.Equals(existing))
			{
				// Already in the list
				return;
			}

            m_referencedAssemblies[name.GetHashCode()] = name;
		}
		#endregion


		#region Array of choices management
		/// <summary>
		/// Gets the number of type alternates.
		/// </summary>
		/// <returns>The number of type alternates.</returns>
		public int GetTypeAlternatesCount()
		{
			return m_typeAlternates.Count;
		}

		/// <summary>
		/// Prompts the user for a type name and returns an index into the array of type alternates.
		/// </summary>
		/// <returns>An index into the array of type alternate names.</returns>
		public int FindTypeViaDialog()
		{
			// Returns -1 when the dialog is not confirmed. The dialog's type name is stored
			// without the resolution check done by the public AddTypeAlternate.
			using(TypeDialog dialog = new TypeDialog())
			{
				dialog.SequenceHost = this;
				DialogResult result = dialog.ShowDialog();
				if (result == DialogResult.OK)
				{
					// add to the type array
					TypeAlternate ta = new TypeAlternate();
					ta.ClassId = dialog.TypeFullName;
					ta.InterfaceId = String.Empty;
					AddTypeAlternate(ta);

					// Label is read after the add because adding may set LabelUsesFullName, so the
					// index is looked up under the key actually stored.
					return m_typeAlternates.IndexOfKey(ta.Label);
				}
			}

			return -1;
		}


		/// <summary>
		/// Gets the name and type of a class that implements a standard interface at the specified index.
		/// </summary>
		/// <param name="index">The index of the type to find.</param>
		/// <returns>An instance of <see cref="TypeAlternate"/> class that represents the result of the search.</returns>
		public TypeAlternate GetTypeAlternate(int index)
		{
			// Out-of-range indexes return null.
			if (index < 0 || index >= m_typeAlternates.Count)
				return null;

			return (TypeAlternate)m_typeAlternates.GetByIndex(index);
		}


		/// <summary>
		/// Adds types associated with a defined interface to a dictionary of alternate types names.
		/// </summary>
		public void AddTypeAlternate(string classId, string interfaceId)
		{
			// confirm that the class type can be created
			Type classType = SequenceDefinition.GetType(classId);
			// Class ids that do not resolve are skipped silently. A null interface id is stored as
			// empty.
			if (classType == null)
				return;

			TypeAlternate typeAlternate = new TypeAlternate();
			typeAlternate.ClassId = classId;
			if (interfaceId != null)
				typeAlternate.InterfaceId = interfaceId;
			else
				typeAlternate.InterfaceId = String.Empty;
			AddTypeAlternate(typeAlternate);
		}

        /// <summary>
        /// Internal method to add a <see cref="TypeAlternate"/> object to the list of editable types.
        /// </summary>
        /// <param name="typeAlternate">The type alternater to be added.</param>
		private void AddTypeAlternate(TypeAlternate typeAlternate)
		{
			if (typeAlternate == null)
				return;
			// Rules for an existing entry under the same label: the same class and interface keeps
			// the existing entry; the same class with a different interface replaces it; a
			// different class is flagged to label itself with its full type name and is stored
			// under that label.
			TypeAlternate existingAlt = m_typeAlternates[typeAlternate.Label] as TypeAlternate;
			if (existingAlt != null)
			{
				// kind already exists in list
				if (existingAlt.ClassId != typeAlternate.ClassId)
				{
					// Two different types have the same label, so flag them to use their full type name
					typeAlternate.LabelUsesFullName = true;
				}
				else if (existingAlt.InterfaceId == typeAlternate.InterfaceId)
				{
					// Same exact types
					return;
				}
			}
			m_typeAlternates[typeAlternate.Label] = typeAlternate;
		}
        /// <summary>
        /// Adds data types defined in the application configuration file, if any, to collection of types that can be referenced by sequence definitions.
        /// </summary>
        private void AddConfigurationUsableTypes()
		{
			string value = string.Empty;
			IDictionary dictionary = (IDictionary)ConfigurationData.GetData(this,s_usableTypesSectionName,typeof(IDictionary));
            // Without a variableTypes section the built-in defaults are used. This way primitives
            // such as int, which ExcludeType keeps out of directory crawls, still reach the type
            // list.
            if (dictionary == null)
                dictionary = InitialVariableTypesConfigurationSettings();

			if (dictionary != null)		// Not required to have any usable types in the config
			{
				foreach (DictionaryEntry entry in dictionary)
				{
					IDictionary usableType = entry.Value as IDictionary;
					if (usableType != null)
					{
						value = usableType[s_usableTypeTypeName] as string;
						Type type = SequenceDefinition.GetType(value);
						if (type != null)
						{
							// An "asType" given as a short interface name is expanded:
							// "IComparable" on System.Int32 becomes "System.IComparable". A name
							// the type does not implement is traced and kept unchanged.
							string asTypeValue = usableType[s_usableTypeAsTypeName] as string;
							// Convert abbreviated asType name to full type name or leave value
							// as the actual full type name when there is no match.
							if (asTypeValue == null)
								asTypeValue = string.Empty;
							
							if (asTypeValue.Length > 0)
							{
								// Type.GetInterface matches case-sensitively. It throws
								// AmbiguousMatchException when the name matches more than one
								// implemented interface.
								Type interfaceType = type.GetInterface(asTypeValue);
								if (interfaceType == null)
									Trace.WriteLine(string.Format("Could not find interface '{0}' for type '{1}'",
										asTypeValue, value));
								else
									asTypeValue = interfaceType.FullName;
							}
                            AddTypeAlternate(type.FullName, asTypeValue);
                        }
                        else if (value.Length > 0)
                        {
                            // A "type" value that does not resolve is traced and skipped.
                            Trace.WriteLine(string.Format("Could not create type '{0}'.", value));
                        }
                    }
                }
            }
        }
        private void AddTypesFromDefinition()
        {
            // Each variable's declared type is added with no interface; unresolvable ones are
            // skipped by AddTypeAlternate.
            if (this.Definition == null || this.Definition.Properties == null)
                return;

            foreach(PropertyDefinition prop in this.Definition.Properties)
            {
                AddTypeAlternate(prop.TypeId,String.Empty);
            }
        }

		/// <summary>
		/// Returns whether the specified exclusion type, belongs in the collection of
		/// useable types.
		/// </summary>
		/// <param name="type">The type that has been found in the set of registered
		/// assemblies.</param>
		/// <returns>True if the type should be searched for.</returns>
		static internal bool ExcludeType(Type type)
		{
			// string is checked first because the System. prefix would otherwise exclude it.
			// Examples: int is excluded as a primitive, and System.Decimal and System.String[] are
			// excluded by prefix.
			if (type == typeof(string))
				return false;
			if (type.IsPrimitive)
				return true;

			// These contorls are usable, but too many are expored to add every one.
			string typeName = type.FullName;
			if (typeName.IndexOf(@"System.") == 0)
				return true;
			if (Regex.Match(typeName, @"^Agilent\.TMFramework\.ComponentModel").Success)
				return true;

			return false;
		}

		#endregion

		#region Sequencing Collections
		/// <summary>
		/// Gets the number of reference assemblies that supplied output data types to the type control.
		/// </summary>
		/// <returns>The number of sequence content kinds.</returns>
		internal System.Reflection.Assembly GetReferenceAssembly(int index)
		{
			// The index follows full-name sort order; an out-of-range index returns null.
			if (index < 0 || index >= m_typeSourceAssemblies.Count)
				return null;

			return m_typeSourceAssemblies.GetByIndex(index) as Assembly;
		}

		/// <summary>
		/// Gets the number of reference assemblies that supplied output data types to the type control.
		/// </summary>
		/// <returns>The number of sequence content kinds.</returns>
		internal int GetReferenceAssemblyCount()
		{
			return m_typeSourceAssemblies.Count;
		}
		/// <summary>
		/// Gets the array of <see cref="SequenceContentKind"/> objects that list all valid sequence kind names.
		/// </summary>
		/// <returns>An array of <see cref="SequenceContentKind"/> objects.</returns>
		public static SequenceContentKind[] SequenceContentKinds
		{
			get
			{
				// Not rebuilt after the first build.
				if (m_sequenceContentKinds != null)
				{
					return m_sequenceContentKinds;
				}

				ArrayList contentKinds = new ArrayList();

				SequenceContentKind kind;
				string imageResourceBase = typeof(SequenceHost).Namespace + ".Images.";

				// add variables (not from config file)
				kind = new SequenceContentKind();
				// The Variable kind always comes first and is not configurable; configured kinds
				// follow in key order.
				kind.DefinitionTypeId = typeof(PropertyDefinition).FullName;
				kind.EditorTypeId = typeof(PropertyEditor).FullName;
				kind.RuntimeTypeId = String.Empty;
				kind.HostObjectTypeId = String.Empty;
				kind.Label = "&Variable...";
				kind.Name = "Variable";
				kind.XmlTypeId = String.Empty;
				kind.ImageResourceName = imageResourceBase + @"Variable.bmp";
				contentKinds.Add(kind);


				// add the content kinds specified in the configuration file
				SortedList configContentKinds = GetConfigContentKinds();
				foreach (DictionaryEntry kindEntry in configContentKinds)
				{
					kind = kindEntry.Value as SequenceContentKind;
					// Entries that are not SequenceContentKind objects are dropped.
					if (kind != null)
						contentKinds.Add(kind);
				}

				// convert to an array for local storage

				m_sequenceContentKinds = new SequenceContentKind[contentKinds.Count];
				for (int index = 0; index < contentKinds.Count; index++)
				{
					m_sequenceContentKinds[index] = contentKinds[index] as SequenceContentKind;
				}
				return m_sequenceContentKinds;
			}
		}


		/// <summary>
		/// Attempts to find the entry in the list of available sequence kind name pairs that matches
		/// the specified keyword.
		/// </summary>
		/// <param name="label">The menu label to search for.</param>
		/// <returns>The corresponding <see cref="SequenceContentKind"/> if found, otherwise <see langword="null"/>.</returns>
		public static SequenceContentKind FindSequenceContentKindByLabel(string label)
		{
			for (int index = 0; index < SequenceContentKinds.Length; index++)
			{
				SequenceContentKind kind = SequenceContentKinds[index];
				// Exact comparison, including the mnemonic ampersand: "&Group" matches, "Group"
				// does not.
				if (kind.Label == label)
					return kind;
			}
			return null;
		}

		/// <summary>
		/// Attempts to find the entry in the list of available sequence kind name pairs that matches
		/// the specified definition type, runtime type, and host object type.
		/// </summary>
		/// <param name="definitionTypeId">The type of the <see cref="SequenceItemDefinition"/> to search for.</param>
		/// <param name="runtimeTypeId">The type of the <see cref="SequenceItemRuntime"/> to search for.</param>
		/// <param name="hostObjectTypeId">An optional hint for distinguishing IF/ELSEIF from sequential structures.</param>
		public static SequenceContentKind FindSequenceContentKind(string definitionTypeId, string runtimeTypeId, string hostObjectTypeId)
		{
			// Null runtime or host ids are treated as empty. Empty on either side means no
			// constraint for that id.
			if (runtimeTypeId == null)
				runtimeTypeId = String.Empty;
			if (hostObjectTypeId == null)
				hostObjectTypeId = String.Empty;

			// Handle extended contentKind search specifications first
			// This allows ambiguous types to resolve to a more specific match
			SequenceContentKind result = null;
			for (int index = 0; index < SequenceContentKinds.Length; index++)
			{
				SequenceContentKind kind = SequenceContentKinds[index];
				bool isMatch = false;
				if (definitionTypeId != null &&
					definitionTypeId == kind.DefinitionTypeId)
				{
					// Extra runtime checks
					isMatch = true;
					if (runtimeTypeId.Length > 0 &&
						kind.RuntimeTypeId.Length > 0 &&
						runtimeTypeId != kind.RuntimeTypeId)
						isMatch = false;
					if (hostObjectTypeId.Length > 0 &&
						kind.HostObjectTypeId.Length > 0 &&
						hostObjectTypeId != kind.HostObjectTypeId)
						isMatch = false;
				}
				if (isMatch)
				{
					// Null is returned both for no match and for more than one. With the built-in
					// kinds, FlowControlItemDefinition plus FlowControlItemRuntime matches Group,
					// If..Then and For..Loop, which gives null. Adding IfThenFlowControl as the
					// host object narrows the match to If..Then. SequenceItemDefinition with
					// SequenceItemRuntime matches both Instrument and Method Call and also gives
					// null.
					if (result == null)
						result = kind;
					else
						return null;	// A unique match is not defined
				}
			}
			return result;
		}


		/// <summary>
		/// Attempts to find the entry in the list of available sequence kind name pairs that matches
		/// the specified runtime type.
		/// </summary>
		/// <param name="runtimeTypeId">The type of the <see cref="SequenceItemRuntime"/> to search for.</param>
		/// <returns>The corresponding <see cref="SequenceContentKind"/> if found, otherwise <see langword="null"/>.</returns>
		public static SequenceContentKind FindSequenceContentKindByRuntimeId(string runtimeTypeId)
		{
			for (int index = 0; index < SequenceContentKinds.Length; index++)
			{
				SequenceContentKind kind = SequenceContentKinds[index];
				// The first match in array order wins. With the built-in kinds,
				// FlowControlItemRuntime returns Group, whose position 90 sorts before If..Then at
				// 100.
				if (kind.RuntimeTypeId == runtimeTypeId)
					return kind;
			}
			return null;
		}


		/// <summary>
		/// Attempts to read the application configuration file for customizations to the set of available
		/// kinds of sequence content.  The core set of content is defined by the set of XmlSerializer
		/// classes.  If the application configuration is present and valid, it will add the contents
		/// of the configuration file to the core set.  Then, the label is used for presentation
		/// in the user interface.
		/// </summary>
		/// <returns>A hashtable of <see cref="SequenceContentKind"/> objects that can be located by the key
		/// of the type <see cref="System.Type.FullName"/>.</returns>
		static private SortedList GetConfigContentKinds()
		{
			string contentKindsSection = "agilent.tmFramework.sequencing/contentKinds";
            // Without a contentKinds section the built-in kinds are used.
            IDictionary kinds = (IDictionary)ConfigurationData.GetData(null, contentKindsSection, typeof(IDictionary));
            if (kinds == null)
                kinds = InitialSequenceKindsConfigurationSettings();

			SortedList contentKinds = new SortedList();

			foreach (DictionaryEntry sectionEntry in kinds)
			{
				IDictionary kindEntry = (IDictionary)sectionEntry.Value;

				SequenceContentKind content = new SequenceContentKind();
				// Records the configuration path of this kind, e.g. contentKindsSection +
				// "/IfThen".
				string sectionName = contentKindsSection + "/" + (string)sectionEntry.Key;
				content.SectionName = sectionName;

				// Absent attributes keep the value the new SequenceContentKind already holds.
				content.Name = (string)GetEntryValue(kindEntry, s_kindName, content.Name);
				content.Label = (string)GetEntryValue(kindEntry, s_kindCaption, content.Label);
				content.Category = (string)GetEntryValue(kindEntry, s_kindCategory, content.Category);
				content.DefinitionTypeId = (string)GetEntryValue(kindEntry, s_kindDefinitionType, content.Label);
				content.EditorTypeId = (string)GetEntryValue(kindEntry, s_kindEditorType, content.EditorTypeId);
				content.RuntimeTypeId = (string)GetEntryValue(kindEntry, s_kindRuntimeType, content.RuntimeTypeId);
				content.HostObjectTypeId = (string)GetEntryValue(kindEntry, s_kindHostObjectType, content.HostObjectTypeId);
				content.XmlTypeId = (string)GetEntryValue(kindEntry, s_kindXmlType, content.XmlTypeId);
				content.ImageResourceName = (string)GetEntryValue(kindEntry, s_kindImageResourceName, content.ImageResourceName);

				string key = (string)GetEntryValue(kindEntry, s_kindMenuPosition, string.Empty);
				if (key == string.Empty)
				{
					// Entries without a position are keyed by their section key and sort among the
					// padded numbers as plain strings.
					key = (string)sectionEntry.Key;
				}
				else
				{
					// Positions are left-padded with zeros to five characters so string order
					// matches numeric order. "90" becomes "00090" and sorts before "00100";
					// unpadded, "100" would sort before "90". Longer values stay unpadded.
					while(key.Length < 5)
					{
						key = "0" + key;
					}
				}
				// Two kinds with the same key collide, and only the one enumerated last is kept.
				contentKinds[key] = content;
			}

			return contentKinds;
		}




		/// <summary>
		/// Retrieves the value from a dictionary, or the default value.
		/// </summary>
		/// <param name="dictionary">The dictionary to search.</param>
		/// <param name="key">The key to look for.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The value of the dictionary at the specified key.</returns>
		static private object GetEntryValue(IDictionary dictionary, string key, object defaultValue)
		{
			try
			{
				// A missing or null value yields the default. A string value is converted to the
				// default's type only when the default is neither null nor a string. A failed
				// conversion or lookup yields the default.
				object value = dictionary[key];
				if (value == null)
				{
					value = defaultValue;
				}
				else if (value is string && !(defaultValue is string) && defaultValue != null)
				{
					try
					{
						// convert parameter to the same type as the defualt value
						TypeConverter converter = TypeDescriptor.GetConverter(defaultValue.GetType());
						value = converter.ConvertTo(value, defaultValue.GetType());
					}
					catch
					{
						// use default value
						value = defaultValue;
					}
				}
				return value;
			}
			catch
			{
				return defaultValue;
			}
		}

        #endregion

        #region Configruation File Management

		internal static Hashtable InitialConfigurationSettings
		{
			get
			{
				// Builds new tables on each read, keyed by the short section names that appear at
				// the end of s_ReferenceSectionName, s_usableTypesSectionName and the contentKinds
				// section.
				Hashtable sequenceSettings = new Hashtable();

				sequenceSettings["contentKinds"] = InitialSequenceKindsConfigurationSettings();
				sequenceSettings["variableTypes"] = InitialVariableTypesConfigurationSettings();
                sequenceSettings["references"] = InitialReferencesConfigurationSettings();

				return sequenceSettings;
			}
		}

        private static Hashtable InitialReferencesConfigurationSettings()
        {
            Hashtable references = new Hashtable();

            // These are the core library that defines int, plus the assemblies that define Timing
            // and InstrumentIO.DirectIO.
            AddReferenceEntry(references, typeof(int).Assembly);
            AddReferenceEntry(references, typeof(Timing).Assembly);
            AddReferenceEntry(references, typeof(InstrumentIO.DirectIO).Assembly);
            return references;
        }

        private static void AddReferenceEntry(Hashtable references, Assembly assembly)
        {
            Hashtable reference = new Hashtable();
            reference[s_referenceAssemblyName] = assembly.FullName;
            // Keyed by full name, so adding the same assembly twice leaves one entry.
            references[assembly.FullName] = reference;
        }

        private static Hashtable InitialVariableTypesConfigurationSettings()
        {
            // Keyed by type full name, e.g. typeof(long[,]) is stored under "System.Int64[,]".
            Hashtable variableTypes = new Hashtable();

			// Basic data types
			AddVariableTypeEntry(variableTypes, typeof(byte),String.Empty);
            AddVariableTypeEntry(variableTypes, typeof(short),String.Empty);
            AddVariableTypeEntry(variableTypes, typeof(int),String.Empty);
            AddVariableTypeEntry(variableTypes, typeof(long),String.Empty);
            AddVariableTypeEntry(variableTypes, typeof(long[]),String.Empty);
			AddVariableTypeEntry(variableTypes, typeof(long[,]),String.Empty);
            AddVariableTypeEntry(variableTypes, typeof(string),String.Empty);
            AddVariableTypeEntry(variableTypes, typeof(string[]),String.Empty);
            AddVariableTypeEntry(variableTypes, typeof(double),String.Empty);
            AddVariableTypeEntry(variableTypes, typeof(double[]),String.Empty);
			AddVariableTypeEntry(variableTypes, typeof(double[,]),String.Empty);
            AddVariableTypeEntry(variableTypes, typeof(bool),String.Empty);
            AddVariableTypeEntry(variableTypes, typeof(bool[]),String.Empty);
            AddVariableTypeEntry(variableTypes, typeof(byte[]), String.Empty);

            // Framework reference types -- defined in first assembly reference list
			AddVariableTypeEntry(variableTypes, typeof(SequenceApplication),String.Empty);
            AddVariableTypeEntry(variableTypes, typeof (InstrumentIO.DirectIO), String.Empty);
			AddVariableTypeEntry(variableTypes, typeof(Timing), String.Empty);			

            return variableTypes;
		}

		private static void AddVariableTypeEntry(IDictionary types, Type type, string asTypeId)
		{
			if (type == null)
				return;
			Hashtable dict = new Hashtable();
			dict[s_usableTypeTypeName] = type.FullName;
			// The asType attribute is written only when non-empty; readers treat a missing one as
			// empty.
			if (asTypeId != null && asTypeId.Length > 0)
				dict[s_usableTypeAsTypeName] = asTypeId;
			types[type.FullName] = dict;
		}

		static private Hashtable InitialSequenceKindsConfigurationSettings()
		{
            Hashtable types = new Hashtable();
			string imageResourceBase = typeof(SequenceHost).Namespace + ".Images.";

			// The default setting uses 10 point increments in the menu placement
			int pos = 0;	// < 99
			// Positions rise by 10, from 10 to 160, so the gaps leave room to insert a kind
			// between neighbours, e.g. at 15 between Instrument and the first bar. Entries with
			// caption "-" and an empty definition type never match FindSequenceContentKind for a
			// non-empty definition type.
			Hashtable sequenceItem;

			//
			// Instruments, Sync Items, Generic Sequence Items
			//

			// Instrument
			sequenceItem = new Hashtable();
			pos += 10;		// 10
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = typeof(SequenceItemDefinition).FullName;
			sequenceItem[s_kindEditorType] = "Agilent.TMToolkit.TestAutomatorControls.InstrumentEditor";
            sequenceItem[s_kindRuntimeType] = typeof(SequenceItemRuntime).FullName;
            sequenceItem[s_kindHostObjectType] = String.Empty;
			sequenceItem[s_kindCaption] = "&Instrument";
			sequenceItem[s_kindCategory] = "";
			sequenceItem[s_kindXmlType] = "tm:SequenceItem";
			sequenceItem[s_kindImageResourceName] = imageResourceBase + @"Instrument.bmp";
			types["Instrument"] = sequenceItem;

			// Bar
			sequenceItem = new Hashtable();
			pos += 10;		// 20
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = String.Empty;
			sequenceItem[s_kindCaption] = "-";
			sequenceItem[s_kindCategory] = "";
			types["SequenceItemBar"] = sequenceItem;

            // Vanilla sequence item
            sequenceItem = new Hashtable();
            pos += 10;		// 30
            sequenceItem[s_kindMenuPosition] = pos.ToString();
            sequenceItem[s_kindDefinitionType] = typeof(SequenceItemDefinition).FullName;
            sequenceItem[s_kindEditorType] = typeof(SequenceItemEditor).FullName;
            sequenceItem[s_kindRuntimeType] = typeof(SequenceItemRuntime).FullName;
            sequenceItem[s_kindHostObjectType] = String.Empty;
            sequenceItem[s_kindCaption] = "&Method Call";
            sequenceItem[s_kindCategory] = "";
            sequenceItem[s_kindXmlType] = "tm:SequenceItem";
            sequenceItem[s_kindImageResourceName] = imageResourceBase + @"Call.bmp";
            sequenceItem[s_disabledImageResourceName] = imageResourceBase + @"CallDisabled.bmp";
            types["Call"] = sequenceItem;
            
            // DirectIO
			sequenceItem = new Hashtable();
			pos += 10;		// 40
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = typeof(DirectIOItemDefinition).FullName;
			sequenceItem[s_kindEditorType] = typeof(DirectIOItemEditor).FullName;
			sequenceItem[s_kindRuntimeType] = typeof(DirectIORuntime).FullName;
            sequenceItem[s_kindHostObjectType] = String.Empty;
            sequenceItem[s_kindCaption] = "&DirectIO Call...";
			sequenceItem[s_kindCategory] = "";
			sequenceItem[s_kindXmlType] = "tm:SequenceItem";
			sequenceItem[s_kindImageResourceName] = imageResourceBase + @"DirectIO.bmp";
			sequenceItem[s_disabledImageResourceName] = imageResourceBase + @"DirectIODisabled.bmp";
			types["DirectIO"] = sequenceItem;

            // AssignExpressionItem
			sequenceItem = new Hashtable();
			pos += 10;		// 50
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = typeof(AssignExpressionItemDefinition).FullName;
			sequenceItem[s_kindEditorType] = typeof(AssignExpressionItemEditor).FullName;
			sequenceItem[s_kindRuntimeType] = typeof(AssignExpressionItemRuntime).FullName;
            sequenceItem[s_kindHostObjectType] = String.Empty;
            sequenceItem[s_kindCaption] = "&Assignment...";
			sequenceItem[s_kindCategory] = "";
			sequenceItem[s_kindXmlType] = "tm:SequenceItem";
			sequenceItem[s_kindImageResourceName] = imageResourceBase + @"Assign.bmp";
			sequenceItem[s_disabledImageResourceName] = imageResourceBase + @"AssignDisabled.bmp";
			types["Assignment"] = sequenceItem;


			//
			// Result
			//
			

			// Publish
			sequenceItem = new Hashtable();
			pos += 10;		// 60
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			// Publish has an editor but no definition or runtime type. The lookups by definition
			// or runtime id therefore never return it for a non-empty id.
			sequenceItem[s_kindDefinitionType] = String.Empty;
			sequenceItem[s_kindEditorType] = typeof(PostValueItemEditor).FullName;
			sequenceItem[s_kindRuntimeType] = String.Empty;
			sequenceItem[s_kindHostObjectType] = String.Empty;
			sequenceItem[s_kindCaption] = "Result &Publish...";
			sequenceItem[s_kindCategory] = "";
			sequenceItem[s_kindXmlType] = "tm:SequenceItem";
			sequenceItem[s_kindImageResourceName] = imageResourceBase + @"LimitCheck.bmp";
			sequenceItem[s_disabledImageResourceName] = imageResourceBase + @"LimitCheckDisabled.bmp";
			types["PublishResult"] = sequenceItem;


			// Limit Check
			sequenceItem = new Hashtable();
			pos += 10;		// 70
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = typeof(LimitCheckItemDefinition).FullName;
			sequenceItem[s_kindEditorType] = typeof(LimitCheckItemEditor).FullName;
			sequenceItem[s_kindRuntimeType] = typeof(LimitCheckItemRuntime).FullName;
			sequenceItem[s_kindHostObjectType] = String.Empty;
			sequenceItem[s_kindCaption] = "Result &Check...";
			sequenceItem[s_kindCategory] = "";
			sequenceItem[s_kindXmlType] = "tm:SequenceItem";
			sequenceItem[s_kindImageResourceName] = imageResourceBase + @"LimitCheck.bmp";
			sequenceItem[s_disabledImageResourceName] = imageResourceBase + @"LimitCheckDisabled.bmp";
			types["LimitCheck"] = sequenceItem;

			//
			// Flow Control
			//

			// "Flow Control" bar
			sequenceItem = new Hashtable();
			pos += 10;		// 80
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = String.Empty;
			sequenceItem[s_kindCaption] = "-";
			sequenceItem[s_kindCategory] = "";
			types["FlowBar"] = sequenceItem;

			// Flow Control Group
			sequenceItem = new Hashtable();
			pos += 10;		// 90
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = typeof(FlowControlItemDefinition).FullName;
			sequenceItem[s_kindEditorType] = typeof(FlowControlItemEditor).FullName;
			sequenceItem[s_kindRuntimeType] = typeof(FlowControlItemRuntime).FullName;
			sequenceItem[s_kindHostObjectType] = typeof(SerialFlowControl).FullName;
			sequenceItem[s_kindCaption] = "&Group";
			sequenceItem[s_kindCategory] = "";
			sequenceItem[s_kindXmlType] = "tm:FlowControlItem";
			sequenceItem[s_kindImageResourceName] = imageResourceBase + @"Group.bmp";
			sequenceItem[s_disabledImageResourceName] = imageResourceBase + @"GroupDisabled.bmp";
			types["Group"] = sequenceItem;

			// Flow Control IfThen
			sequenceItem = new Hashtable();
			pos += 10;		// 100
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = typeof(FlowControlItemDefinition).FullName;
			sequenceItem[s_kindEditorType] = typeof(FlowControlItemEditor).FullName;
			sequenceItem[s_kindRuntimeType] = typeof(FlowControlItemRuntime).FullName;
			sequenceItem[s_kindHostObjectType] = typeof(IfThenFlowControl).FullName;
			sequenceItem[s_kindCaption] = "&If..Then...";
			sequenceItem[s_kindCategory] = "&Flow Control";
			sequenceItem[s_kindXmlType] = "tm:FlowControlItem";
			sequenceItem[s_kindImageResourceName] = imageResourceBase + @"IfThen.bmp";
			sequenceItem[s_disabledImageResourceName] = imageResourceBase + @"IfThenDisabled.bmp";
			types["IfThen"] = sequenceItem;

			// Flow Control ForLoop
			sequenceItem = new Hashtable();
			pos += 10;		// 110
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = typeof(FlowControlItemDefinition).FullName;
			sequenceItem[s_kindEditorType] = typeof(FlowControlItemEditor).FullName;
			sequenceItem[s_kindRuntimeType] = typeof(FlowControlItemRuntime).FullName;
			sequenceItem[s_kindHostObjectType] = typeof(ForLoopFlowControl).FullName;
			sequenceItem[s_kindCaption] = "&For..Loop...";
			sequenceItem[s_kindCategory] = "&Flow Control";
			sequenceItem[s_kindXmlType] = "tm:FlowControlItem";
			sequenceItem[s_kindImageResourceName] = imageResourceBase + @"ForLoop.bmp";
			sequenceItem[s_disabledImageResourceName] = imageResourceBase + @"ForLoopDisabled.bmp";
			types["ForLoop"] = sequenceItem;

			// Flow Control TryCatch
			sequenceItem = new Hashtable();
			pos += 10;		// 120
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = typeof(FlowControlItemDefinition).FullName;
            sequenceItem[s_kindEditorType] = typeof(DetailsDisplayEditor).FullName;
			sequenceItem[s_kindRuntimeType] = typeof(TryCatchItemRuntime).FullName;
			sequenceItem[s_kindHostObjectType] = typeof(TryCatchFlowControl).FullName;
			sequenceItem[s_kindCaption] = "&Try..Catch...";
			sequenceItem[s_kindCategory] = "&Flow Control";
			sequenceItem[s_kindXmlType] = "tm:FlowControlItem";
			sequenceItem[s_kindImageResourceName] = imageResourceBase + @"TryCatch.bmp";
			sequenceItem[s_disabledImageResourceName] = imageResourceBase + @"TryCatchDisabled.bmp";
			types["TryCatch"] = sequenceItem;

			//
			// Flow Control: Routines
			//

			// Bar
			sequenceItem = new Hashtable();
			pos += 10;		// 130
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = String.Empty;
			sequenceItem[s_kindCaption] = "-";
			sequenceItem[s_kindCategory] = "";
			types["RoutineBar"] = sequenceItem;

			// Routine Call
			sequenceItem = new Hashtable();
			pos += 10;		// 140
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = typeof(FlowControlItemDefinition).FullName;
			sequenceItem[s_kindEditorType] = typeof(FlowControlCallEditor).FullName;
			sequenceItem[s_kindRuntimeType] = typeof(FlowControlCallRuntime).FullName;
			sequenceItem[s_kindHostObjectType] = String.Empty;
			sequenceItem[s_kindCaption] = "&Routine Call...";
			sequenceItem[s_kindCategory] = "";
			sequenceItem[s_kindXmlType] = "tm:FlowControlItem";
			sequenceItem[s_kindImageResourceName] = imageResourceBase + @"FlowControlCall.bmp";
			sequenceItem[s_disabledImageResourceName] = imageResourceBase + @"FlowControlCallDisabled.bmp";
			types["RoutineCall"] = sequenceItem;

			// Local Routine
			sequenceItem = new Hashtable();
			pos += 10;		// 150
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = typeof(FlowControlDefinition).FullName;
			sequenceItem[s_kindEditorType] = typeof(FlowControlEditor).FullName;
			sequenceItem[s_kindRuntimeType] = typeof(SerialFlowControl).FullName;
			sequenceItem[s_kindHostObjectType] = String.Empty;
			sequenceItem[s_kindCaption] = "&Local Routine";
			sequenceItem[s_kindCategory] = "Rou&tine";
			sequenceItem[s_kindXmlType] = String.Empty;
			sequenceItem[s_kindImageResourceName] = imageResourceBase + @"Shared.bmp";
			sequenceItem[s_disabledImageResourceName] = imageResourceBase + @"SharedDisabled.bmp";
			types["LocalRoutine"] = sequenceItem;

			// External Routine Call
			sequenceItem = new Hashtable();
			pos += 10;		// 160
			sequenceItem[s_kindMenuPosition] = pos.ToString();
			sequenceItem[s_kindDefinitionType] = typeof(ExternalSequenceDefinition).FullName;
			sequenceItem[s_kindEditorType] = typeof(ExternalSequenceEditor).FullName;
			sequenceItem[s_kindRuntimeType] = typeof(ExternalSequenceFlowControl).FullName;
			sequenceItem[s_kindHostObjectType] = String.Empty;
			sequenceItem[s_kindCaption] = "E&xternal Routine...";
			sequenceItem[s_kindCategory] = "Rou&tine";
			sequenceItem[s_kindXmlType] = "tm:FlowControlItem";
			sequenceItem[s_kindImageResourceName] = imageResourceBase + @"External.bmp";
			sequenceItem[s_disabledImageResourceName] = imageResourceBase + @"ExternalDisabled.bmp";
			types["ExternalRoutine"] = sequenceItem;

			return types;
		}
		#endregion


		/// <summary>
		/// Components sited with this host see it as their component. Container is the host's own
		/// container, which is null when the host was constructed without one.
		/// </summary>
		IComponent ISite.Component
		{
			get { return this; }
		}
		IContainer ISite.Container
		{
			get	{ return base.Container; }
		}

		bool ISite.DesignMode
		{
			// True only when the host itself is sited and its site reports design mode.
			get { return ((Site != null) && Site.DesignMode); }
		}
		/// <summary>
		/// The site name is kept separately from the host's own Site and defaults to
		/// "SequenceHost".
		/// </summary>
		private string m_name = "SequenceHost";
		string ISite.Name
		{
			get	{ return m_name; }
			set	{ m_name = value; }
		}

    }
}
