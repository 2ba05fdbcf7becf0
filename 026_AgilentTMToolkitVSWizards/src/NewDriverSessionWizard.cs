using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Ivi.ConfigServer.Interop;

using Agilent.TMFramework;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.WinForms;
using Agilent.TMFramework.InstrumentDriverInterop.Design;

using EnvDTE;
using MessageBox = System.Windows.Forms.MessageBox;

using Agilent.TMToolkit.Utils;

namespace Agilent.TMToolkit.VSWizards
{
    /// <summary>
    /// This class implements the New Driver/Session Wizard for Visual Studio .Net.
    /// It handles the context parameters passed to the wizard and holds the wrapper, session,
    /// code generation and finish pages as well as the driver code choices.
    /// </summary>
    public partial class NewDriverSessionWizard : Wizard
    {
        #region Variables

        #region File System Variables
        /// <summary>
        /// File System object to monitor the config store's file changes.
        /// </summary>
        private FileSystemWatcher m_fileSysWatcher;
        #endregion

        #region Config Store And Logical Name Variables
        /// <summary>
        /// The Config Store API 3.0 object representing the currently loaded store.
        /// </summary>
        private IviConfigStore m_configStore;
        /// <summary>
        /// The Config Store file path.
        /// </summary>
        private string m_configStorePath;
        /// <summary>
        /// The Config Store API 3.0 hardware asset that either the session or simulator's hardware asset. Used
        /// to determine the model number, resource descriptor, etc of the instrument
        /// </summary>
        private IviHardwareAsset m_hardwareAsset;
        /// <summary>
        /// The Config Store API 3.0 logical name that contains either the IVI-C or IVI-COM session.
        /// </summary>
        private IviLogicalName m_logicalName;
        /// <summary>
        /// The Config Store API 3.0 IviSession object that contains either the IVI-C or IVI-COM session.
        /// </summary>
        private IviSession m_session;
        #endregion

        #region Wizard Pages
        /// <summary>
        /// The wrapper setup page.
        /// </summary>
        private WizardPage m_vxipnpWrapSetupPage;
        /// <summary>
        /// The Wrapper status page.
        /// </summary>
        private WizardPage m_vxipnpWrapStatusPage;
        /// <summary>
        /// The IVI-C Wrapper setup page.
        /// </summary>
        private WizardPage m_ivicWrapSetupPage;
        /// <summary>
        /// The IVI-C Wrapper status page.
        /// </summary>
        private WizardPage m_ivicWrapStatusPage;
        /// <summary>
        /// Direct I/O Config session page.
        /// </summary>
        private WizardPage m_directIoConfigSessionPage;
        /// <summary>
        /// VXIplug&amp;play config session page.
        /// </summary>
        private WizardPage m_vxipnpConfigSessionPage;
        /// <summary>
        /// IVI-C Config session page.
        /// </summary>
        private WizardPage m_iviCConfigSessionPage;
        /// <summary>
        /// IVI-COM Config session page.
        /// </summary>
        private WizardPage m_iviComConfigSessionPage;
        /// <summary>
        /// Generate code page.
        /// </summary>
        private WizardPage m_genCodePage;
        /// <summary>
        /// Finish page.
        /// </summary>
        private WizardPage m_finishPage;
        #endregion

        #region Instrument Driver Variables
        /// <summary>
        /// The VXIplug&amp;play driver finder variable.
        /// </summary>
        private VxipnpDriverFinder m_vppDriverFinder;
        /// <summary>
        /// The VXIplug&amp;play wrapper generator variable.
        /// </summary>
        private VxipnpWrapperGenerator m_vppWrapperGenerator;
        /// <summary>
        /// The IVI-C driver finder variable.
        /// </summary>
        private IviCDriverFinder m_iviCDriverFinder;
        /// <summary>
        /// The IVI-C Wrapper generator variable.
        /// </summary>
        private IviCWrapperGenerator m_iviCWrapperGenerator;
        /// <summary>
        /// The IVI-COM driver finder variable.
        /// </summary>
        private IviComDriverFinder m_iviComDriverFinder;
        #endregion

        #region Boolean Variables
        /// <summary>
        /// Set when the Config Store file was modified while the wizard is open.
        /// </summary>
        private bool m_configStoreModified = false;
        /// <summary>
        /// Determines if a new session is being created from scratch.
        /// </summary>
        private bool m_creatingNewSession;
        /// <summary>
        /// Determines if the wizard is being called from a drop event.
        /// </summary>
        private bool m_calledFromDragDrop;
        /// <summary>
        /// Determines if the wizard is allowed to perform code generation.
        /// </summary>
        private bool m_codeGenAllowed;
        /// <summary>
        /// Determines if the wizard will pass the useSessionFactory argument to the
        /// generated code.
        /// </summary>
        private bool m_useSessionFactory = false;
        /// <summary>
        /// Determines if the Config Store should be saved to disk after exiting the wizard.
        /// </summary>
        private bool m_saveConfigStore = true;
        /// <summary>
        /// Determines if the user wants to add the references to his or her project.
        /// </summary>
        private bool m_addReferences;
        /// <summary>
        /// Determines if the user wants to copy the code snippet to the clipboard.
        /// </summary>
        private bool m_copyToClipboard;
        /// <summary>
        /// Determines if the wizard is allowed to perform Instrument Driver wrapping.
        /// </summary>
        private bool m_driverWrappingAllowed;
        /// <summary>
        /// Determines if the wizard will generate Import Wrapper Files.
        /// </summary>
        private bool m_vppGenerateXmlFile = true;
        /// <summary>
        /// The Hardware Asset's Model Number.
        /// </summary>
        private string m_hardwareAssetModelNumber = string.Empty;
        #endregion

        #region String Variables
        /// <summary>
        /// Prefix to be used when generating code.
        /// </summary>
        private string m_prefix = string.Empty;
        /// <summary>
        /// The string to be copied to the clipboard (only valid if m_copyToClipboard == true).
        /// </summary>
        private string m_copyToClipboardData;

        /// <summary>
        /// The Direct I/O default Project References. The Project References list the .Net Assemblies
        /// that will be added to a Project for compilation.
        /// </summary>
        string[] m_projectReferencesDirectIO = null;
        /// <summary>
        /// The Direct I/O default Project References Copy Local. The copy local list determines if the .Net
        /// Assembly will be copied to the Project Directory (ie. possibly moved from the GAC or other relative
        /// path).
        /// </summary>
        bool[] m_projectReferencesCopyLocalDirectIO = null;
        /// <summary>
        /// The Direct I/O default Project Import Namespaces. The Import Namespaces list the .Net name space
        /// that will be used by the Project for compilation (ie. Imports Agilent.TMFrameworkInstrumentIO).
        /// </summary>
        string[] m_projectImportNamespacesDirectIO = null;

        /// <summary>
        /// The VXIplug&amp;play default Project References. The Project References list the .Net Assemblies
        /// that will be added to a Project for compilation.
        /// </summary>
        string[] m_projectReferencesVxipnp = null;
        /// <summary>
        /// The VXIplug&amp;play default Project References Copy Local. The copy local list determines if the .Net
        /// Assembly will be copied to the Project Directory (ie. possibly moved from the GAC or other relative
        /// path).
        /// </summary>
        bool[] m_projectReferencesCopyLocalVxipnp = null;
        /// <summary>
        /// The VXIplug&amp;play default Project Import Namespaces. The Import Namespaces list the .Net name space
        /// that will be used by the Project for compilation (ie. Imports Agilent.TMFrameworkInstrumentIO).
        /// </summary>
        string[] m_projectImportNamespacesVxipnp = null;

        /// <summary>
        /// The IVI-C default Project References. The Project References list the .Net Assemblies
        /// that will be added to a Project for compilation.
        /// </summary>
        string[] m_projectReferencesIviC = null;
        /// <summary>
        /// The IVI-C default Project References Copy Local. The copy local list determines if the .Net
        /// Assembly will be copied to the Project Directory (ie. possibly moved from the GAC or other relative
        /// path).
        /// </summary>
        bool[] m_projectReferencesCopyLocalIviC = null;
        /// <summary>
        /// The IVI-C default Project Import Namespaces. The Import Namespaces list the .Net name space
        /// that will be used by the Project for compilation (ie. Imports Agilent.TMFrameworkInstrumentIO).
        /// </summary>
        string[] m_projectImportNamespacesIviC = null;

        /// <summary>
        /// The IVI-COM default Project References. The Project References list the .Net Assemblies
        /// that will be added to a Project for compilation.
        /// </summary>
        string[] m_projectReferencesIviCom = null;
        /// <summary>
        /// The IVI-COM default Project References Copy Local. The copy local list determines if the .Net
        /// Assembly will be copied to the Project Directory (ie. possibly moved from the GAC or other relative
        /// path).
        /// </summary>
        bool[] m_projectReferencesCopyLocalIviCom = null;
        /// <summary>
        /// The IVI-COM default Project Import Namespaces. The Import Namespaces list the .Net name space
        /// that will be used by the Project for compilation (ie. Imports Agilent.TMFrameworkInstrumentIO).
        /// </summary>
        string[] m_projectImportNamespacesIviCom = null;


        /// <summary>
        /// The Config Store API 3.0 session driver type this wizard is working with. Used to determine
        /// if the Prefix, VISA alias, ClassName, and other generated code will differ.
        /// </summary>
        private SessionDriverType m_sessionDriverTypeBeingCreated = SessionDriverType.Unknown;
        #endregion

        #region Text Point Variables
        /// <summary>
        /// The Starting Text Point variable in a Drag &amp; Drop event. This is where the user's mouse was 
        /// depressed when the Drag &amp; Drop event was initiated.
        /// </summary>
        private TextPoint m_dragDropStartPoint = null;
        /// <summary>
        /// The Ending Text Point variable in a Drag &amp; Drop event. This is where the user's mouse was
        /// released when the Drag &amp; Drop event was initiated.
        /// </summary>
        private TextPoint m_dragDropStopPoint = null;
        #endregion

        #region EnvDTE Variables
        /// <summary>
        /// The reference to the current Visual Studio .Net Project.
        /// </summary>
        private Project m_project = null;
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for the New Driver Session Wizard. Creates all of the pages for IVI-C,
        ///  IVI-COM, and VXIPlug&amp;Play instrument drivers and setups member variables for .Net
        ///  Drag and Drop Visual Studio Project file support.
        /// </summary>
        public NewDriverSessionWizard()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Driver Start and Session selection
            //
            Pages.Add( new DriverStartPage() );
            // The order of Pages.Add fixes the page indices the wizard navigates by.
            // StartingPageIndex depends on the generate-code page being found in this list.
            Pages.Add( new SelectSessionTypePage() );

            //
            // Wrapper Pages
            //
            m_vxipnpWrapSetupPage = new VxipnpWrapSetupPage();
            Pages.Add( m_vxipnpWrapSetupPage );
            m_vxipnpWrapStatusPage = new VxipnpWrapStatusPage();
            Pages.Add( m_vxipnpWrapStatusPage );

            m_ivicWrapSetupPage = new IviCWrapSetupPage();
            Pages.Add( m_ivicWrapSetupPage );
            m_ivicWrapStatusPage = new IviCWrapStatusPage();
            Pages.Add( m_ivicWrapStatusPage );

            //
            // TMFramework Session Pages
            //
            m_directIoConfigSessionPage = new DirectIoConfigSessionPage();
            Pages.Add( m_directIoConfigSessionPage );
            m_vxipnpConfigSessionPage = new VxipnpConfigSessionPage();
            Pages.Add( m_vxipnpConfigSessionPage );
            m_iviCConfigSessionPage = new IviCConfigSessionPage();
            Pages.Add( m_iviCConfigSessionPage );
            // The IVI-COM session page is the same object as the IVI-C session page and is not
            // added to Pages a second time. Both properties return one instance, and Pages.IndexOf
            // gives the same index for either.
            m_iviComConfigSessionPage = m_iviCConfigSessionPage;

            //
            // Driver Code Gen
            //
            m_genCodePage = new GenCodePage();
            Pages.Add( m_genCodePage );

            //
            // Finish
            //
            m_finishPage = new FinishPage();
            Pages.Add( m_finishPage );

            // Each wizard gets its own copies of the default lists, because
            // SetAssemblyNameNamespace later overwrites their last entries in place.
            ConfigStoreUtils.CopyDefaultProjectInfoDirectIO(
                ref m_projectImportNamespacesDirectIO, ref m_projectReferencesDirectIO,
                ref m_projectReferencesCopyLocalDirectIO );
            ConfigStoreUtils.CopyDefaultProjectInfoVpp(
                ref m_projectImportNamespacesVxipnp, ref m_projectReferencesVxipnp,
                ref m_projectReferencesCopyLocalVxipnp );
            ConfigStoreUtils.CopyDefaultProjectInfoIviC(
                ref m_projectImportNamespacesIviC, ref m_projectReferencesIviC,
                ref m_projectReferencesCopyLocalIviC );
            ConfigStoreUtils.CopyDefaultProjectInfoIviCom(
                ref m_projectImportNamespacesIviCom, ref m_projectReferencesIviCom,
                ref m_projectReferencesCopyLocalIviCom );

            // This runs after all four copies, so it sees the filled reference arrays.
            ConfigStoreUtils.SetupProjectReferencesDirectories(
                m_projectReferencesDirectIO, m_projectReferencesVxipnp,
                m_projectReferencesIviC, m_projectReferencesIviCom );
        }
        #endregion

        #region Overridden Wizard Properties
        /// <summary>
        /// First page in the wizard.
        /// </summary>
        /// <value></value>
        [Browsable(false)]
        public override int StartingPageIndex
        {
            // When a logical name exists, the wizard is editing a driver and starts at the code
            // generation page, skipping the driver start, session type and wrapper pages.
            get
            {
                //
                // Only the session is valid and that's only when editing the driver not when creating it.
                //
                if ( m_logicalName == null )
                    return base.StartingPageIndex;
                
                //
                // Editing a Driver
                //
                return Pages.IndexOf( m_genCodePage );
            }
        }
        #endregion
        #region Overridden Loaded Method.

        /// <summary>
        /// Overridded method to determine if we should even be doing this step.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad( EventArgs e )
        {
            bool exit = false;

            //
            // Config Store information.
            //
            object[]    contextParams = ContextParams;
            // The context array has a fixed layout. Slot 0 is the store, 1 its file path, 2 the
            // hardware asset, 3 the logical name, 4 the model number, 5 the save flag returned to
            // the caller, and 6 to 8 the drag-and-drop start point, stop point and pattern.
            m_configStore = ( IviConfigStore )contextParams[ 0 ];
            if ( m_configStore == null )
                throw new ArgumentNullException( "configStore" );
            m_configStorePath = ( string )contextParams[ 1 ];
            // The watcher is installed before any other setup, so a store change made while the
            // rest of loading runs still marks the wizard as stale.
            InstallFileSystemWatcher( m_configStorePath );

            m_vppDriverFinder = new VxipnpDriverFinder( false );
            m_iviCDriverFinder = new IviCDriverFinder( m_configStore );
            m_iviComDriverFinder = new IviComDriverFinder( m_configStore );

            //
            // Hardware Asset and logical name(NewSession or Edit Driver)
            //
            m_hardwareAsset = ( IviHardwareAsset )contextParams[ 2 ];
            m_logicalName = ( IviLogicalName )contextParams[ 3 ];

            m_hardwareAssetModelNumber = ( string )contextParams[ 4 ];

            //
            // Drag and Drop Handling
            //
            if ( contextParams[ 6 ] == null )
            {
                m_calledFromDragDrop = false;
            }
            else
            {
                m_calledFromDragDrop = true;
                // Slots 7 and 8 are read only when slot 6 is non-null. A drag-drop caller must
                // supply all three.
                m_dragDropStartPoint = ( TextPoint )contextParams[ 6 ];
                m_dragDropStopPoint = ( TextPoint )contextParams[ 7 ];
                m_dragDropReplacementPattern = ( string )contextParams[ 8 ];
                EditPoint start = m_dragDropStartPoint.CreateEditPoint();
                EditPoint stop = m_dragDropStopPoint.CreateEditPoint();
                TextRanges replaceTRs = null;
                int numReplaced = 0;
                // This removes every occurrence of the pattern between the two points, leaving the
                // dropped text empty before any code is generated. numReplaced is passed by value,
                // so the replacement count is never read back here.
                start.ReplacePattern( stop, m_dragDropReplacementPattern, string.Empty, numReplaced, ref replaceTRs );
            }

            //
            // Editing a driver.
            //
            if ( m_logicalName != null )
            {
                m_creatingNewSession = false;
                string format = ResMgr.GetString( "Wizard_Title_GenCode" );
                string name = m_logicalName.Name;
                string title = string.Format( format, name );
                Text = title;

                // exit comes back true only when an IVI session has no software module. The DTE
                // check below then turns off both code generation and wrapping.
                SetupInfoForIviLogicalName( out exit );
            }

            //
            // Creating a new session on a simulator or a HardwareAsset.
            //
            else
            {
                m_creatingNewSession = true;
                string format = ResMgr.GetString( "Wizard_Title_Create" );
                // A new session needs a non-null hardware asset in slot 2. The title is built from
                // that asset's name, and this line throws otherwise.
                string name = m_hardwareAsset.Name;
                string title = string.Format( format, name );
                Text = title;
            }

            //
            // If the call from VS .NET or is it from Config Store?
            //
            if ( ( DTE != null ) && !exit )
            {
                m_codeGenAllowed = true;
                m_driverWrappingAllowed = true;
            }

            //
            // Standalone IE Version. ( Driver Wrapping only )
            //
            else
            {
                m_codeGenAllowed = false;
                m_driverWrappingAllowed = false;
            }
            // The base load runs last, so anything it does sees the fields set above, including
            // m_logicalName, which StartingPageIndex reads.
            base.OnLoad( e );
        }
        #endregion

        #region Properties Used Throughout The Wizard
        /// <summary>
        /// Determines if a new session is being created from scratch.
        /// </summary>
        /// <value></value>
        internal bool CreatingNewSession
        {
            get { return m_creatingNewSession; }
        }
        /// <summary>
        /// Determines if the wizard is being called from a drop event.
        /// </summary>
        /// <value></value>
        internal bool CalledFromDragDrop
        {
            get { return m_calledFromDragDrop; }
        }
        /// <summary>
        /// Determines if the wizard is allowed to perform code generation.
        /// </summary>
        /// <value></value>
        internal bool CodeGenAllowed
        {
            get { return m_codeGenAllowed; }
        }
        /// <summary>
        /// Determines if the wizard is allowed to perform Instrument Driver wrapping.
        /// </summary>
        /// <value></value>
        internal bool DriverWrappingAllowed
        {
            get { return m_driverWrappingAllowed; }
        }
        /// <summary>
        /// Determines if the HardwareAsset supports direct i/o.
        /// </summary>
        /// <value></value>
        internal bool DirectIOAllowed
        {
            // This reads the hardware asset without a null check, so the asset must already be
            // loaded, whether from the context or from the edited session.
            get
            {
                IviHardwareAsset hardwareAsset = IviHardwareAsset;
                string resourceDescriptor = hardwareAsset.IOResourceDescriptor;
                return DirectIO.SupportsVisaResourceName( resourceDescriptor );
            }
        }
        /// <summary>
        /// The text point where the Drag &amp; Drop event started.
        /// </summary>
        /// <value></value>
        internal TextPoint DragDropStartPoint
        {
            get { return m_dragDropStartPoint; }
        }
        /// <summary>
        /// The text point where the Drag &amp; Drop event ended.
        /// </summary>
        /// <value></value>
        internal TextPoint DragDropStopPoint
        {
            get { return m_dragDropStopPoint; }
        }

        /// <summary>
        /// The pattern replaced in the text of a Drag &amp; Drop event.
        /// </summary>
        private string m_dragDropReplacementPattern;
        internal string DragDropReplacementPattern
        {
            get { return m_dragDropReplacementPattern; }
        }
        /// <summary>
        /// The Config Store API 3.0 object representing the currently loaded store.
        /// </summary>
        /// <value></value>
        internal IviConfigStore IviConfigStore
        {
            get { return m_configStore; }
        }
        /// <summary>
        /// The Config Store api 3.0 file path of the Config Store.
        /// </summary>
        /// <value></value>
        internal string IviConfigStorePath
        {
            get { return m_configStorePath; }
        }
        /// <summary>
        /// Determines if the wizard will pass the useSessionFactory="yes"/"no" argument to the
        /// generated code.
        /// </summary>
        internal bool UseSessionFactory
        {
            get { return m_useSessionFactory; }
            set { m_useSessionFactory = value; }
        }
        /// <summary>
        /// Determines if the Config Store should be saved to disk after exiting the wizard.
        /// </summary>
        internal bool SaveConfigStore
        {
            get { return m_saveConfigStore; }
            set { m_saveConfigStore = value; }
        }
        /// <summary>
        /// The Config Store API 3.0 hardware asset involved with this session.
        /// </summary>
        /// <value></value>
        internal IviHardwareAsset IviHardwareAsset
        {
            get { return m_hardwareAsset; }
        }
        /// <summary>
        /// The Config Store API 3.0 hardware asset's Model Number property.
        /// </summary>
        /// <value></value>
        internal string HardwareAssetModelNumber
        {
            get { return m_hardwareAssetModelNumber; }
        }
        /// <summary>
        /// The Config Store API 3.0 LogicalName being edited (thus the Config Store API 3.0 physical session as well).
        /// </summary>
        /// <value></value>
        [CLSCompliant( false )]
        public IviLogicalName IviLogicalName
        {
            get { return m_logicalName; }
            set { m_logicalName = value; }
        }
        /// <summary>
        /// The Config Store API 3.0 physical session this wizard is working with.
        /// </summary>
        /// <value></value>
        [CLSCompliant( false )]
        public IviSession IviSession
        {
            get { return m_session; }
            set { m_session = value; }
        }
        /// <summary>
        /// The prefix to be used when generating code.
        /// </summary>
        /// <value></value>
        internal string Prefix
        {
            get { return m_prefix; }
            set { m_prefix = value; }
        }
        /// <summary>
        /// The Config Store API 3.0 session driver type this wizard is working with. Used to determine
        /// if the Prefix, VISA alias, ClassName, and other generated code will differ.
        /// </summary>
        internal SessionDriverType SessionDriverTypeBeingCreated
        {
            get { return m_sessionDriverTypeBeingCreated; }
            set { m_sessionDriverTypeBeingCreated = value; }
        }

        /// <summary>
        /// Direct I/O Config Session Page.
        /// </summary>
        /// <value></value>
        internal WizardPage DirectIoConfigSessionPage
        {
            get { return m_directIoConfigSessionPage; }
        }
        /// <summary>
        /// VXIplug&amp;play Config Session Page.
        /// </summary>
        /// <value></value>
        internal WizardPage VxipnpConfigSessionPage
        {
            get { return m_vxipnpConfigSessionPage; }
        }
        /// <summary>
        /// IVI-C Config Session Page.
        /// </summary>
        /// <value></value>
        internal WizardPage IviCConfigSessionPage
        {
            get { return m_iviCConfigSessionPage; }
        }
        /// <summary>
        /// IVI-COM Config Session Page.
        /// </summary>
        /// <value></value>
        internal WizardPage IviComConfigSessionPage
        {
            get { return m_iviComConfigSessionPage; }
        }

        /// <summary>
        /// The Wrapper setup page.
        /// </summary>
        /// <value></value>
        internal WizardPage VxipnpWrapSetupPage
        {
            get { return m_vxipnpWrapSetupPage; }
        }
        /// <summary>
        /// The VXIplug&amp;play Wrapper status page.
        /// </summary>
        /// <value></value>
        internal WizardPage VxipnpWrapStatusPage
        {
            get { return m_vxipnpWrapStatusPage; }
        }
        /// <summary>
        /// The IVI-C Wrapper setup page.
        /// </summary>
        /// <value></value>
        internal WizardPage IviCWrapSetupPage
        {
            get { return m_ivicWrapSetupPage; }
        }
        /// <summary>
        /// The IVI-C Wrapper status page.
        /// </summary>
        /// <value></value>
        internal WizardPage IviCWrapStatusPage
        {
            get { return m_ivicWrapStatusPage; }
        }
        /// <summary>
        /// The Generate Code page.
        /// </summary>
        /// <value></value>
        internal WizardPage GenCodePage
        {
            get { return m_genCodePage; }
        }
        /// <summary>
        /// The Finish page.
        /// </summary>
        /// <value></value>
        internal WizardPage FinishPage
        {
            get { return m_finishPage; }
        }

        /// <summary>
        /// Determines if the wizard will generate Import Wrapper Files.
        /// </summary>
        /// <value></value>
        internal bool VxipnpGenerateXmlFile
        {
            get { return m_vppGenerateXmlFile; }
            set { m_vppGenerateXmlFile = value; }
        }
        /// <summary>
        /// The VXIplug&amp;play wrapper generator variable.
        /// </summary>
        /// <value></value>
        internal VxipnpWrapperGenerator VxipnpWrapperGenerator
        {
            get { return m_vppWrapperGenerator; }
            set { m_vppWrapperGenerator = value; }
        }

        /// <summary>
        /// The IVI-C wrapper generator variable.
        /// </summary>
        /// <value></value>
        internal IviCWrapperGenerator IviCWrapperGenerator
        {
            get { return m_iviCWrapperGenerator; }
            set { m_iviCWrapperGenerator = value; }
        }

        /// <summary>
        /// The VXIplug&amp;play driver finder variable.
        /// </summary>
        /// <value></value>
        internal VxipnpDriverFinder VxipnpDriverFinder
        {
            get { return m_vppDriverFinder; }
        }
        /// <summary>
        /// The IVI-C driver finder variable.
        /// </summary>
        /// <value></value>
        internal IviCDriverFinder IviCDriverFinder
        {
            get { return m_iviCDriverFinder; }
        }
        /// <summary>
        /// The IVI-COM driver finder variable.
        /// </summary>
        /// <value></value>
        internal IviComDriverFinder IviComDriverFinder
        {
            get { return m_iviComDriverFinder; }
        }

        /// <summary>
        /// Determines if the user wants to add the references into their VS .Net Project.
        /// </summary>
        /// <value></value>
        internal bool AddReferences
        {
            get { return m_addReferences; }
            set { m_addReferences = value; }
        }

        /// <summary>
        /// The reference to the current VS .Net Project.
        /// </summary>
        /// <value></value>
        internal Project Project
        {
            get { return m_project; }
            set { m_project = value; }
        }

        /// <summary>
        /// Determines if the user wants to copy the code snippet to the clipboard.
        /// </summary>
        /// <value></value>
        internal bool CopyToClipboard
        {
            get { return m_copyToClipboard; }
            set { m_copyToClipboard = value; }
        }
        /// <summary>
        /// The string of text the user wants copied to the clipboard.
        /// </summary>
        /// <value></value>
        internal string CopyToClipboardData
        {
            get { return m_copyToClipboardData; }
            set { m_copyToClipboardData = value; }
        }
        #endregion

        #region Session Information Methods

        /// <summary>
        /// Called at the end of the wizard to return info to the browser control.
        /// </summary>
        internal void ReturnIviLogicalName()
        {
            object[] contextParams = ContextParams;
            // Slot 3 carries the logical name, possibly a new or changed one, back to the caller.
            contextParams[ 3 ] = m_logicalName;
            // Only a newly created session reports the user's save choice back in slot 5. Editing
            // always reports false.
            if ( m_creatingNewSession )
                contextParams[ 5 ] = m_saveConfigStore;
            else
                contextParams[ 5 ] = false;
        }

        /// <summary>
        /// Accessor method to get the most pertient session references based on the session driver type.
        /// </summary>
        /// <returns></returns>
        internal string[] ProjectReferencesForSessionDriverType()
        {
            SessionDriverType sessionDriverType = SessionDriverTypeBeingCreated;
            string[] retVal = null;
            // NotSpecified, the initial value, falls to the default case and throws. The three
            // accessors below behave the same way.
            switch ( sessionDriverType )
            {
                case SessionDriverType.DirectIO:
                    retVal = m_projectReferencesDirectIO;
                    break;
                case SessionDriverType.Vxipnp:
                    retVal = m_projectReferencesVxipnp;
                    break;
                case SessionDriverType.IviC:
                    retVal = m_projectReferencesIviC;
                    break;
                case SessionDriverType.IviCom:
                    retVal = m_projectReferencesIviCom;
                    break;
                default:
                    throw new InvalidOperationException( "Unknown value for SessionDriverType" );
            }
            return retVal;
        }
        /// <summary>
        /// Accessor method to get the most pertient session copy local property based on the session driver type.
        /// </summary>
        /// <returns></returns>
        internal bool[] ProjectReferencesCopyLocalForSessionDriverType()
        {
            SessionDriverType sessionDriverType = SessionDriverTypeBeingCreated;
            bool[] retVal = null;
            switch ( sessionDriverType )
            {
                case SessionDriverType.DirectIO:
                    retVal = m_projectReferencesCopyLocalDirectIO;
                    break;
                case SessionDriverType.Vxipnp:
                    retVal = m_projectReferencesCopyLocalVxipnp;
                    break;
                case SessionDriverType.IviC:
                    retVal = m_projectReferencesCopyLocalIviC;
                    break;
                case SessionDriverType.IviCom:
                    retVal = m_projectReferencesCopyLocalIviCom;
                    break;
                default:
                    throw new InvalidOperationException( "Unknown value for SessionDriverType" );
            }
            return retVal;
        }
        /// <summary>
        /// Accessor method to get the most pertient session namespaces based on the session driver type.
        /// </summary>
        /// <returns></returns>
        internal string[] ProjectImportNamespacesForSessionDriverType()
        {
            SessionDriverType sessionDriverType = SessionDriverTypeBeingCreated;
            string[] retVal = null;
            switch ( sessionDriverType )
            {
                case SessionDriverType.DirectIO:
                    retVal = m_projectImportNamespacesDirectIO;
                    break;
                case SessionDriverType.Vxipnp:
                    retVal = m_projectImportNamespacesVxipnp;
                    break;
                case SessionDriverType.IviC:
                    retVal = m_projectImportNamespacesIviC;
                    break;
                case SessionDriverType.IviCom:
                    retVal = m_projectImportNamespacesIviCom;
                    break;
                default:
                    throw new InvalidOperationException( "Unknown value for SessionDriverType" );
            }
            return retVal;
        }

        /// <summary>
        /// After a wrapper is built, the Wizard must inform the config store of the class
        /// name and namespace (assuming we are suppose to store such information based on
        /// the session driver type).
        /// </summary>
        /// <param name="className">The new class name.</param>
        /// <param name="nameSpace">The namespace of the driver referenced by this
        /// DataComponent</param>
        internal void SetAssemblyNameNamespace(
            string className,
            string nameSpace )
        {
            SessionDriverType sessionDriverType = SessionDriverTypeBeingCreated;
            bool projRefsNeedAssemblyName = ConfigStoreUtils.ProjectReferencesNeedsAssemblyName( sessionDriverType );
            bool projImportNameSpaces = ConfigStoreUtils.ProjectImportNamespacesNeedsNameSpace( sessionDriverType );
            // Some driver types keep neither an assembly name nor a namespace, and for them
            // nothing is written.
            if ( !projRefsNeedAssemblyName && !projImportNameSpaces )
                return;

            //
            // Project References
            //
            if ( projRefsNeedAssemblyName )
            {
                // This throws InvalidOperationException if SessionDriverTypeBeingCreated is still
                // NotSpecified, so the driver type must be chosen before a wrapper's names are
                // stored.
                string[] projReferences = ProjectReferencesForSessionDriverType();
                int lastIndex = projReferences.Length - 1;
                // This writes into the array held in the member field, so the wizard's stored
                // reference list changes in place. Later reads of
                // ProjectReferencesForSessionDriverType see the class name. The array must be
                // non-empty: for a length of 3 the last slot is index 2, and a length of 0 gives
                // index -1 and throws.
                projReferences[ lastIndex ] = className;
            }
            //
            // Data namespaces
            //
            if ( projImportNameSpaces )
            {
                string[] projImportNamespaces = ProjectImportNamespacesForSessionDriverType();
                int lastIndex = projImportNamespaces.Length - 1;
                // The namespace list is also changed in place in the member array, and only its
                // last slot is replaced. For a list of 2 namespaces, index 1 receives nameSpace.
                // An empty list would throw.
                projImportNamespaces[ lastIndex ] = nameSpace;
            }
        }

        /// <summary>
        /// This retrieves the class name and namespace by getting the info contained in the wrapper
        /// itself.
        /// </summary>
        /// <param name="className">Out parameter for the class name.</param>
        /// <param name="nameSpace">Out parameter for the namespace</param>
        internal void GetClassNameNameSpaceFromAssembly(
            ref string className,
            ref string nameSpace )
        {
            SessionDriverType sessionDriverType = SessionDriverTypeBeingCreated;
            string prefix = Prefix;

            string assemblyName = null;
            string assemblyPath = null;
            if ( sessionDriverType == SessionDriverType.Vxipnp )
            {
                // Only VisaCom uses the VXIplug&play wrapper helpers. Every other type, including
                // DirectIO, goes through the IVI-C helpers.
                assemblyName = VxipnpWrapperUtils.WrapperFileName( prefix );
                assemblyPath = VxipnpWrapperUtils.PathToExistingWrapper( prefix );
            }
            else
            {
                assemblyName = IviCWrapperUtils.WrapperFileName( prefix );
                assemblyPath = IviCWrapperUtils.PathToExistingWrapper( prefix );
            }
            //
            // Bad Assembly
            //
            if ( !File.Exists( assemblyPath ) )
            {
                //
                // Not called from VS IDE, prompt user for the assembly.
                //
                if ( DTE == null )
                {
                    using ( OpenFileDialog findWrapper = new OpenFileDialog() )
                    {
                        findWrapper.InitialDirectory = "C:\\";
                        findWrapper.Filter = "Dll files (*.dll)|*.dll|All files (*.*)|*.*";
                        findWrapper.FilterIndex = 1;
                        findWrapper.RestoreDirectory = true;
                        findWrapper.FileName = assemblyName;
                        // assemblyName is cleared here so that a cancelled dialog leaves it null,
                        // and the check below then returns empty names.
                        assemblyName = null;
                        findWrapper.Title = ResMgr.GetString( "FileOpen_FindWrapperDll" );

                        if ( findWrapper.ShowDialog() == DialogResult.OK )
                        {
                            assemblyPath = findWrapper.FileName;
                            assemblyName = Path.GetFileName( assemblyPath );
                        }
                    }
                    if ( assemblyName == null )
                    {
                        className = string.Empty;
                        nameSpace = string.Empty;
                        return;
                    }
                }
                else
                {
                    // Get the driver type Name
                    string sessionDriverStr = ConfigStoreUtils.SessionDriverTypeString(
                        sessionDriverType );

                    string format = ResMgr.GetString( "Assembly_Deleted" );
                    string msg = string.Format( format, sessionDriverStr, assemblyPath );
                    string title = ResMgr.GetString( "Assembly_Deleted_Title" );
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    MessageBoxIcon icon = MessageBoxIcon.Warning;

                    // In the IDE the user is only warned. Both outputs come back empty rather than
                    // null.
                    MessageBox.Show( this, msg, title, buttons, icon );
                    className = string.Empty;
                    nameSpace = string.Empty;
                    return;
                }
            }

            //
            // Load the assembly and get the class name and namespace from it.
            // 
            ToolkitUtils.GetClassNameNameSpaceFromWrapper( prefix, assemblyName, assemblyPath,
                ref className, ref nameSpace );
        }
        /// <summary>
        /// Display the "Cannot Generate Code" messages.
        /// </summary>
        /// <param name="className">Return Parameter the Class Name.</param>
        /// <param name="nameSpace">Return Parameter the Name Space.</param>
        internal void MessageBoxBadAssembly(
            ref string className,
            ref string nameSpace )
        {
            SessionDriverType sessionDriverType = SessionDriverTypeBeingCreated;

            // Get the driver type Name
            string sessionDriverStr = ConfigStoreUtils.SessionDriverTypeString(
                sessionDriverType );

            // Get the Prefix
            string prefix = Prefix;

            //
            // Get the path to the assembly
            //
            string assemblyPath;
            if ( sessionDriverType == SessionDriverType.Vxipnp )
            {
                assemblyPath = VxipnpWrapperUtils.PathToExistingWrapper( prefix );
            }
            else
            {
                assemblyPath = IviCWrapperUtils.PathToExistingWrapper( prefix );
            }

            //
            // Deleted assembly.
            //
            string msg;
            string title;
            // An empty path from PathToExistingWrapper means no wrapper exists. Any other path
            // means the wrapper exists but holds no class name information.
            if ( assemblyPath == string.Empty )
            {
                // Build the error msg
                string format = ResMgr.GetString( "Assembly_Deleted" );
                if ( sessionDriverType == SessionDriverType.Vxipnp )
                {
                    // With no existing wrapper, the message names the path where the user-created
                    // wrapper would be.
                    assemblyPath = VxipnpWrapperUtils.UserCreatedWrapperFullFileName( prefix );
                }
                else
                {
                    assemblyPath = IviCWrapperUtils.UserCreatedWrapperFullFileName( prefix );
                }
                msg = string.Format( format, sessionDriverStr, assemblyPath );
                // Outside the IDE the message adds a line saying code cannot be generated from the
                // standalone tool.
                if ( DTE == null )
                {
                    string stringformat = ResMgr.GetString( "Assembly_CannotGenerateFromStandaloneIE" );
                    msg = msg + "\n" + stringformat;
                }

                // Get the title
                title = ResMgr.GetString( "Assembly_Deleted_Title" );
            }

            //
            // Existing assembly string info missing.
            //
            else
            {
                // Build the error msg
                string stringformat = ResMgr.GetString( "Assembly_NoClassNameInfo" );
                msg = string.Format( stringformat, sessionDriverStr, assemblyPath );

                // Get the title
                title = ResMgr.GetString( "Assembly_NoClassNameInfo_Title" );
            }
            // Display the message
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Warning;
            MessageBox.Show( this, msg, title, buttons, icon );

            // Set the return properties from the current Prefix
            className = prefix;
            if ( sessionDriverType == Agilent.TMFramework.InternalUtils.SessionDriverType.Vxipnp )
            {
                nameSpace = "Agilent.TMFramework.InstrumentDriverInterop.VxipnpWrappers";
            }
            else
            {
                nameSpace = "Agilent.TMFramework.InstrumentDriverInterop.IviCWrappers";
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Closes the wizard instead of going back when the Config Store was modified.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnBackButtonClick( object sender, EventArgs e )
        {
            // After a store change, Back, Next and Finish all warn and close. The base handler is
            // skipped, so no page change or finish work runs on stale data.
            if ( m_configStoreModified )
            {
                ShowMessageBoxConfigStoreModified();
                Close();
                return;
            }

            base.OnBackButtonClick( sender, e );
        }
        /// <summary>
        /// Closes the wizard instead of finishing when the Config Store was modified.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnFinishButtonClick( object sender, EventArgs e )
        {
            if ( m_configStoreModified )
            {
                ShowMessageBoxConfigStoreModified();
                Close();
                return;
            }

            base.OnFinishButtonClick( sender, e );
        }
        /// <summary>
        /// Closes the wizard instead of going to the next page when the Config Store was modified.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnNextButtonClick( object sender, EventArgs e )
        {
            if ( m_configStoreModified )
            {
                ShowMessageBoxConfigStoreModified();
                Close();
                return;
            }

            base.OnNextButtonClick( sender, e );
        }
        /// <summary>
        /// When the config store is modified, it's time to exit the wizard.
        /// </summary>
        private void ShowMessageBoxConfigStoreModified()
        {
            string msg = null;
            // There is no config store.
            if ( ( m_configStorePath == null ) || (m_configStorePath == string.Empty ) )
                msg = ResMgr.GetString( "Wizard_ConfigStoreModified_Master" );
            // Some config store.
            else
            {
                string format = ResMgr.GetString( "Wizard_ConfigStoreModified" );
                msg = string.Format( format, m_configStorePath );
            }
            string title = ResMgr.GetString( "Wizard_ConfigStoreModified_Title" );
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Warning;
            MessageBox.Show( this, msg, title, buttons, icon );
        }
        #endregion

        #region Private functions

        /// <summary>
        /// Load the IviLogicalName information passed in from the Browser control.
        /// </summary>
        private void SetupInfoForIviLogicalName(
            out bool exit )
        {
            exit = false;

            //
            // Get the session and hardware asset of this logical name
            //
            m_session = m_logicalName.Session;
            // For an edit, the hardware asset passed in slot 2 is replaced by the session's own
            // asset.
            m_hardwareAsset = m_session.HardwareAsset;

            // Get the driver type
            SessionDriverType sessionDriverType = ConfigStoreUtils.SessionDriverTypeOf( m_logicalName );

            m_sessionDriverTypeBeingCreated = sessionDriverType;

            // Process VXIplug&play.
            if ( m_sessionDriverTypeBeingCreated == SessionDriverType.Vxipnp )
            {
                // Get the prefix
                string prefix = VxipnpSessionDriverTypeManager.GetPrefixDataComponentValue( m_session );
                // VXIplug&play keeps its prefix in a session data component. A missing or empty
                // prefix is treated as a corrupt store and throws.
                if ( ( prefix != null ) && ( prefix != string.Empty ) )
                {
                    Prefix = prefix;
                }
                else
                {
                    // The message appends the logical name object to identify the bad entry.
                    throw new InvalidOperationException( "Internal Error: Bad Config Store: No Session DataComponent 'Prefix' for IviLogicalName " + m_logicalName );
                }
            }
            // Process IVI-C or IVI-COM.
            else if ( ( m_sessionDriverTypeBeingCreated == SessionDriverType.IviC ) || ( m_sessionDriverTypeBeingCreated == SessionDriverType.IviCom ) )
            {
                IviSoftwareModule softwareModule = m_session.SoftwareModule;
                // Without the software module there is no prefix and no driver to wrap, so the
                // wizard reports the problem and asks to exit.
                if ( softwareModule == null )
                {
                    //
                    // For whatever reason, if the session and the driver are not in synch in the config
                    // store, a problem occurs. We cannot fix the session.SoftwareModule == null, because
                    // we do not have enough information. For example, the user does not have the driver
                    // installed. Thus, we have to quit.
                    //
                    // The user should either do a find for the new session in MC and reselect the 
                    // correct driver for the model number, or use Alert Driver. In either case, rebuilding
                    // the session should correct the problem. Alternatively, config store can be edited
                    // in which case Alert Driver should handle it.
                    //
                    string format = ResMgr.GetString( "ConfigStore_InvalidSession_NoSofwareModule" );
                    string msg = string.Format( format, m_session.SoftwareModuleName, m_session.Name );
                    string title = ResMgr.GetString( "ConfigStore_InvalidSession_Title" );
                    MessageBox.Show( msg, title, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    exit = true;
                    return;
                }

                // Get the prefix
                string prefix = softwareModule.Prefix;
                // An IVI session's prefix comes from its software module. An empty value throws,
                // as for VXIplug&play.
                if ( ( prefix != null ) && ( prefix != string.Empty ) )
                {
                    Prefix = prefix;
                }
                else
                {
                    throw new InvalidOperationException( "Internal Error:   Bad Config Store: No Session DataComponent 'Prefix' for IviLogicalName " + m_logicalName );
                }
            }
        }
        /// <summary>
        /// Sets up the filesystem watcher to watch the Config Store file for changes.
        /// </summary>
        /// <param name="configFilePath">
        /// The path to the Config Store.
        /// </param>
        private void InstallFileSystemWatcher( string configFilePath )
        {
            // The Config Store does not have a path because it is in the registry. Use the master location.
            if ( ( configFilePath == null ) || ( configFilePath == string.Empty ) )
                configFilePath = m_configStore.MasterLocation;

            // If the master location is also null, nothing is watched and the modified flag is
            // never set.
            if ( configFilePath == null )
                return;

            OperatingSystem osInfo = Environment.OSVersion;
            // On Win32Windows and Win32S platforms no watcher is installed, so store changes go
            // unnoticed there.
            if ( ( osInfo.Platform == PlatformID.Win32Windows ) || ( osInfo.Platform == PlatformID.Win32S ) )
                return;

            if ( m_fileSysWatcher == null )
                m_fileSysWatcher = new FileSystemWatcher();
            // Events are switched off while Path and Filter change, so no notification fires for a
            // half-set target.
            m_fileSysWatcher.EnableRaisingEvents = false;
            // For a store at C:\cfg\store.xml this watches directory C:\cfg with filter store.xml.
            // A path with no directory part yields an empty Path, which FileSystemWatcher rejects.
            m_fileSysWatcher.Path = Path.GetDirectoryName( configFilePath );
            m_fileSysWatcher.Filter = Path.GetFileName( configFilePath );
            // Only last-write changes count. Renames, deletes and attribute changes do not set the
            // flag.
            m_fileSysWatcher.NotifyFilter = NotifyFilters.LastWrite;
            m_fileSysWatcher.Changed += new FileSystemEventHandler( ConfigFile_Changed );
            m_fileSysWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// When the user clicks finish, if checked, show the dialog to paste the class name code snippet.
        /// </summary>
        /// <param name="e">EventArgs for the Clicked event.</param>
        protected override void OnClosed( EventArgs e )
        {
            base.OnClosed( e );

            // The paste dialog appears only after an OK finish, not after a drag-drop, only when
            // the clipboard option was chosen, and only inside the IDE.
            if ( ( DialogResult == DialogResult.OK ) && !CalledFromDragDrop &&
                CopyToClipboard && ( DTE != null ) )
            {
                string insertTextLanguage = null;
                //
                // Get the project language ( if we can ).
                //
                if ( Project != null )
                {
                    Project project = null;
                    project = Project;
                    if ( project != null )
                    {
                        // The language comes from the project's code model. Any identifier other
                        // than the three accepted ones falls back to the first of them.
                        insertTextLanguage = project.CodeModel.Language;
                        // if the language is not csharp, visual basic, or c++, set the language to
                        // csharp.
                        if ( ( insertTextLanguage != "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}" ) &&
                            ( insertTextLanguage != "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}" ) &&
                            ( insertTextLanguage != "{B5E9BD32-6D3E-4B5D-925E-8A43B79820B4}" ) )
                        {
                            insertTextLanguage = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";
                        }
                    }
                    else
                    {
                        // With no project, the same default language identifier is used.
                        insertTextLanguage = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";
                    }
                }
                else
                {
                    insertTextLanguage = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";
                }
                //
                // Create and show the PasteCodeDialog.
                //
                PasteCodeDialog dlg = new PasteCodeDialog();
                // The snippet text is meaningful only when CopyToClipboard is true, which the
                // condition above guarantees.
                dlg.Setup( m_copyToClipboardData, DTE, insertTextLanguage );
                // The dialog is shown modeless and topmost, because the wizard itself has already
                // closed.
                dlg.TopMost = true;
                dlg.Show();
            }
        }

        /// <summary>
        /// Handle the config store modified event.
        /// </summary>
        /// <param name="sender">
        /// Not used.
        /// </param>
        /// <param name="e">
        /// Not used.
        /// </param>
        public void ConfigFile_Changed( object sender,
            FileSystemEventArgs e )
        {
            // This can run on a watcher thread. It only sets a flag, which takes effect at the
            // next Back, Next or Finish click, not at once.
            m_configStoreModified = true;
        }
        #endregion
    }
}
