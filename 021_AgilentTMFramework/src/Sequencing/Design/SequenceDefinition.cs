using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.LimitCheckers;
using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.Sequencing.Design;

namespace Agilent.TMFramework.Sequencing.Design
{
    /// <summary>
    /// Describes a sequence.
    /// </summary>
    /// <threadsafety>
    /// Instances of this type are not thread-safe because instances are intended for 
    /// serialization and deserialization (configuration) operations
    /// which occur solely on the main thread in a multithreaded design-time environment.
    /// As such, designs which use this type should do so from the main
    /// thread.</threadsafety>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SequenceDefinition : NamedDefinition, ISequenceSerializable
    {
        #region Consts
        /// <summary>
        /// Property name for App.
        /// </summary>
        public const string AppPropertyName = "App";
        /// <summary>
        /// Name of <see cref="FlowControlDefinition"/> for main flow control.
        /// </summary>
        public const string MainFlowControlName = "Main";
        /// <summary>
        /// Name of <see cref="FlowControlDefinition"/> for all items.
        /// </summary>
        public const string ItemsName = "Items";
        /// <summary>
        /// Name of <see cref="FlowControlDefinition"/> for initializing,       
        /// </summary>
        public const string InitializeFlowControlName = "Initialize";
        /// <summary>
        /// Prefix used on all shared flow controls.
        /// </summary>
        public const string SharedFlowControlPrefix = "Shared.";
        /// <summary>
        /// Prefix used for external imports to flow control.
        /// </summary>
        public const string ExternalFlowControlPrefix = "External.";

        /// <summary>
        /// Names of internal members used by generated code; renaming them changes what callers
        /// look up.
        /// </summary>
        private const string s_This = "this";

        internal const string ReturnName = "_Return";
        private const string s_CreateInstanceName = "CreateInstance";
        private const string s_CreateInstanceTypeName = "typeName";
        #endregion

        #region Data

        /// <summary>
        /// Refers to the sequence definition which should be considered
        /// the first entry point during execution.
        /// </summary>
        private const int s_MainFlowControlIndex = 0;
        /// <summary>
        /// Refers to the sequence definition which is will be considered
        /// to be used to initialize instances and execution. This flow control
        /// is optional.
        /// </summary>
        internal const int InitializeFlowControlIndex = 1;

        private SequenceDefinitionBuilder m_builder;

        private HeaderDefinition m_header;
        /// <summary>
        /// Placeholder for reporting workname.
        /// </summary>
        private string m_reportingName;
        private PropertyList m_properties;
        private FlowControlList m_flowControls;
        private string m_runPolicy = string.Empty;

        /// <summary>
        /// The Run method name using this sequence.
        /// </summary>
        internal const string TmExecutableRunMethodName = "Run";

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="SequenceDefinition"/> class.
        /// </summary>
        public SequenceDefinition()
        {
            // The builder is created first because the flow-control setup below goes through
            // Builder.
            m_builder = new SequenceDefinitionBuilder(this);
            m_properties = new PropertyList();
            m_properties.Parent = this;
            m_properties.DefinitionChanged +=
                new DefinitionChangeEventHandler(this.OnChildChanged);
            m_header = new HeaderDefinition();
            m_header.Description = "Sequence Definition";
            m_serializedName = s_sequenceDefinitionDefaultName;
            m_flowControls = new FlowControlList();
            m_flowControls.Parent = this;
            m_flowControls.DefinitionChanged += new DefinitionChangeEventHandler(this.OnChildChanged);
            // Creates the Main flow first, then Initialize, to match the fixed indexes above.
            FlowControlDefinition mainDefinition = 
                Builder.FlowControl.Create(MainFlowControlName, typeof(SerialFlowControl).FullName,
                FlowControlUse.Standard);
            Builder.FlowControl.Add(mainDefinition);
            FlowControlDefinition initDefinition =
                Builder.FlowControl.Create(InitializeFlowControlName, typeof(SerialFlowControl).FullName,
                FlowControlUse.Standard);
            // The Initialize flow runs under the "Initialization" policy.
            initDefinition.RunPolicy = "Initialization";
            Builder.FlowControl.Add(initDefinition);
        }

        internal SequenceDefinitionBuilder GetBuilder()
        {
            return m_builder;
        }

        #endregion

        #region Consts
        const string s_sequenceDefinitionDefaultName = "Sequence";
        const int s_sequenceDefinitionVersion = 2;
        const string s_headerDefinitionName = "Header";
        const string s_reportingName = "ReportingName";
        const string s_runPolicyName = "RunPolicy";
        const string s_propertiesName = "Properties";
        const string s_propertyDefinitionName = "PropertyDefinition";
        const string s_flowcontrolsName = "FlowControls";
        const string s_flowControlDefinitionName = "FlowControl";
        #endregion

        #region External Properties
        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>The header.</value>
        [Description("Define Sequence Description.")]
        public HeaderDefinition Header
        {
            get
            {
                return m_header;
            }
            set
            {
                // Setting null when already null, or a value equal to the current header, records
                // no undo and changes nothing.
                if (m_header == null && value == null)
                {
                    return;
                }
                if (m_header != null && m_header.Equals(value))
                {
                    return;
                }
                if (this.AllowUndo)
                {
                    // The undo action is recorded before the field changes, so it captures the old
                    // header.
                    RegisterUndoAction(new PropertyUndoAction(this, s_headerDefinitionName));
                }
                // Moves change monitoring from the old header to the new one.
                if (m_header != null)
                {
                    RemoveChangeMonitoredChild(m_header);
                }
                m_header = value;
                if (m_header != null)
                {
                    AddChangeMonitoredChild(m_header);
                }
            }
        }

        /// <summary>
        /// Gets or sets the run policy for this definition.
        /// </summary>
        /// <value>The run policy for this definition.</value>
        [Description("Define the Run Policy for this definition, if different from 'Normal'.")]
        public string RunPolicy
        {
            get
            {
                return m_runPolicy;
            }
            set
            {
                if (m_runPolicy == value)
                {
                    return;
                }

                // Checks the policy before anything changes, so an invalid policy throws without
                // recording undo or changing state.
                ValidatePolicy(value);

                if (this.AllowUndo)
                {
                    this.UndoActionManager.RegisterUndoAction(new PropertyUndoAction(this, s_runPolicyName));
                }
                m_runPolicy = value;
                RaiseDefinitionChangeEvent();
            }
        }

        /// <summary>
        /// Gets or sets property to define the description of what this this definition does.
        /// </summary>
        /// <value></value>
        [Browsable(false)]
        public override string Comment
        {
            get
            {
                // Sequences have no comment; reads give empty and writes are ignored.
                return string.Empty;
            }
            set
            {
                // Do nothing.
            }
        }

        /// <summary>
        /// Gets or sets the reporting name.
        /// </summary>
        /// <value>The reporting name.</value>
        [Description("Define the unique name for reporting results.")]
        [DefaultValue("")]
        public string ReportingName
        {
            get
            {
                return m_reportingName;
            }
            set
            {
                if (m_reportingName == value)
                {
                    return;
                }
                if (this.AllowUndo)
                {
                    RegisterUndoAction(new PropertyUndoAction(this, s_reportingName));
                }
                m_reportingName = value;
                RaiseDefinitionChangeEvent();
            }
        }

        /// <summary>
        /// Gets or sets properties for the sequence.
        /// </summary>
        /// <value>The properties.</value>
        [Category("Value")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        public PropertyList Properties
        {
            get
            {
                return m_properties;
            }
            set
            {
                if (m_properties == null && value == null)
                {
                    return;
                }
                // Equals here decides whether anything changes, so setting an equal list records
                // no undo and raises no event.
                if (m_properties != null && m_properties.Equals(value))
                {
                    return;
                }
                if (this.AllowUndo)
                {
                    RegisterUndoAction(
                        new PropertyUndoAction(this, s_propertiesName));
                }
                if (m_properties != null)
                {
                    // Detaches from the old list so its changes no longer reach this definition.
                    m_properties.DefinitionChanged -=
                        new DefinitionChangeEventHandler(this.OnChildChanged);
                }
                m_properties = value;
                if (m_properties != null)
                {
                    m_properties.DefinitionChanged +=
                        new DefinitionChangeEventHandler(this.OnChildChanged);
                }
                RaiseDefinitionChangeEvent();
            }
        }

        /// <summary>
        /// Gets or sets flow controls for the sequence.
        /// </summary>
        /// <value>The flow controls.</value>
        [Browsable(false)]
        [XmlArrayItem(IsNullable = false)]
        public FlowControlList FlowControls
        {
            get
            {
                return m_flowControls;
            }
            set
            {
                if (m_flowControls == null && value == null)
                {
                    return;
                }
                if (m_flowControls != null && m_flowControls.Equals(value))
                {
                    return;
                }
                if (this.AllowUndo)
                {
                    RegisterUndoAction(
                        new PropertyUndoAction(this, s_flowcontrolsName));
                }
                if (m_flowControls != null)
                {
                    m_flowControls.DefinitionChanged -=
                        new DefinitionChangeEventHandler(this.OnChildChanged);
                }
                m_flowControls = value;
                if (m_flowControls != null)
                {
                    // A replacement flow-control list is re-parented to this definition. No change
                    // event is raised here, unlike the other setters.
                    m_flowControls.Parent = this;
                    m_flowControls.DefinitionChanged +=
                        new DefinitionChangeEventHandler(this.OnChildChanged);
                }
            }
        }
        #endregion

        #region System Addin Interface
        public override string ToString()
        {
            string summaryString = "SequenceDefinition";
            if (this.ReportingName != null && this.ReportingName.Length > 0)
            {
                summaryString = this.ReportingName;
            }
            else if (this.Name != null && this.Name.Length > 0)
            {
                summaryString = this.Name;
            }
            if (this.RunPolicy != null && this.RunPolicy.Length > 0)
            {
                summaryString = summaryString +
                    "; Policy = " + RunPolicy;
            }
            // The summary counts items across every item list of every flow control.
            int count = 0;
            foreach (FlowControlDefinition fc in this.FlowControls)
            {
                foreach (NamedItemList il in fc.ItemLists)
                {
                    count += il.Items.Count;
                }
            }
            summaryString = summaryString + "; " + count + " items";
            return TruncateSummary(summaryString);
        }

        #endregion

        #region External methods

        /// <summary>
        /// Prefixed to CreationItems that are always envisioned as creating an instance.
        /// </summary>
        /// <value>The prefix.</value>
        public static string CreationItemPrefix
        {
            get
            {
                return "Create_";
            }
        }

        /// <summary>
        /// Prefixed to CreationItems that are always envisioned as creating 
        /// an instance and describe timeout periods.
        /// </summary>
        /// <value>The prefix.</value>
        public static string CreateTimeoutPrefix
        {
            get
            {
                return "Create_Timeout_";
            }
        }

        /// <summary>
        /// Locates a type corresponding to the typeId.
        /// </summary>
        /// <param name="typeID">The type definition.</param>
        /// <returns>The type specified.</returns>
        public static Type GetType(string typeID)
        {
            // A null or empty id gives null.
            if (typeID == null || typeID.Length == 0)
            {
                return null;
            }

            Type t = null;

            // First attempt to use the current runtime assembly to resolve
            // reference (works with some exe scenarios).
            t = Type.GetType(typeID);

            if (t != null)
            {
                return t;
            }

            // Attempt again, against assemblies known to the framework.
            Assembly a = typeof(Sequence).Assembly;

            t = a.GetType(typeID);
            if (t != null)
            {
                return t;
            }

            a = typeof(TmComponent).Assembly;
            t = a.GetType(typeID);

            if (t != null)
            {
                return t;
            }

            a = typeof(IConfigurationDataService).Assembly;
            t = a.GetType(typeID);

            if (t != null)
            {
                return t;
            }

            // Last attempt happens against the type resolution service, but that depends on the 
            // appdomain holding assemblies being loaded.
            ITypeResolutionService typeResolver =
                (ITypeResolutionService)TmDefaultServiceProvider.GetService(typeof(ITypeResolutionService));

            if (typeResolver != null)
            {
                t = typeResolver.GetType(typeID);
            }

            if (t != null)
            {
                return t;
            }

            return t;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Serializes the data of the sequence definition,
        /// and optionally includes the base class.
        /// </summary>
        /// <param name="serializer">The serializer where data should be recorded.
        /// Must be a <see cref="SequenceSerializer"/>.</param>
        protected override void SerializeData(SequenceSerializer serializer)
        {
            // If a file from a newer data version was loaded, saving it may lose data. The user
            // must confirm, and Cancel aborts the save with an exception.
            if (Definition.s_newerDataVersionRead)
            {
                DialogResult result = MessageBox.Show(SR.GetString("DataSavePossibleDataLoss"), "Possible Data Loss", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result != DialogResult.OK)
                {
                    throw new ApplicationException(SR.GetString("DataSaveCancelled"));
                }
            }
            serializer.SetDataVersion(typeof(SequenceDefinition).FullName,
                s_sequenceDefinitionVersion);
            base.SerializeData(serializer);
            serializer.AddValue(s_headerDefinitionName, m_header, false);
            // Run policy and reporting name are written only when set, and loading reads them only
            // when present. This keeps older files loading without them.
            if (m_runPolicy != string.Empty)
            {
                serializer.AddValue(s_runPolicyName, m_runPolicy, false);
            }
            if (m_reportingName != null && m_reportingName.Length > 0)
            {
                serializer.AddValue(s_reportingName, m_reportingName, false);
            }
            // Each variable and flow control is written as a repeated child element inside its
            // container, in list order. Loading relies on this order.
            serializer.StartAddValue(s_propertiesName);
            foreach (PropertyDefinition def in m_properties)
            {
                serializer.AddValue(s_propertyDefinitionName, def, false);
            }
            serializer.StopAddValue(s_propertiesName);
            serializer.StartAddValue(s_flowcontrolsName);
            foreach (FlowControlDefinition def in m_flowControls)
            {
                serializer.AddValue(s_flowControlDefinitionName, def, false);
            }
            serializer.StopAddValue(s_flowcontrolsName);
        }

        /// <summary>
        /// Deserializes the data of the sequence definition
        /// and optionally includes the base class.
        /// </summary>
        /// <param name="serializer">The serializer from where data should be read.
        /// Must be a <see cref="SequenceSerializer"/>.</param>
        protected override void DeserializeData(SequenceSerializer serializer)
        {
            // The version is checked before any data is read.
            CheckVersion(serializer, s_sequenceDefinitionVersion,
                typeof(SequenceDefinition).FullName);
            base.DeserializeData(serializer);
            m_header = (HeaderDefinition)serializer.GetValue(s_headerDefinitionName,
                typeof(HeaderDefinition));
            if (serializer.Contains(s_runPolicyName))
            {
                m_runPolicy = serializer.GetString(s_runPolicyName);
            }
            if (serializer.Contains(s_reportingName))
            {
                m_reportingName = serializer.GetString(s_reportingName);
            }
            if (serializer.Contains(s_propertiesName))
            {
                // Loaded variables are added to the existing list with undo switched off, so a
                // load records no undo.
                m_properties.AllowUndo = false;
                serializer.StartGetValue(s_propertiesName);
                while (serializer.Contains(s_propertyDefinitionName))
                {
                    m_properties.Add((PropertyDefinition)serializer.GetValue(s_propertyDefinitionName,
                        typeof(PropertyDefinition)));
                }
                serializer.StopGetValue(s_propertiesName);
                m_properties.AllowUndo = true;
            }
            if (serializer.Contains(s_flowcontrolsName))
            {
                serializer.StartGetValue(s_flowcontrolsName);
                // The flow-control list is replaced on load. This drops the default Main and
                // Initialize flows the constructor created, along with their handler.
                m_flowControls = new FlowControlList();
                m_flowControls.Parent = this;
                m_flowControls.AllowUndo = false;
                // Reference checks are off while flow controls load, because a flow control may
                // refer to one that has not been read yet.
                this.Builder.AllowReferenceValidation = false;
                while (serializer.Contains(s_flowControlDefinitionName))
                {
                    FlowControlDefinition currFlowControl = (FlowControlDefinition)serializer.GetValue(s_flowControlDefinitionName,
                        typeof(FlowControlDefinition));
                    m_flowControls.Add(currFlowControl);
                }
                // Undo and validation are re-enabled only after a normal load; an exception leaves
                // them off.
                m_flowControls.AllowUndo = true;
                m_flowControls.DefinitionChanged += new DefinitionChangeEventHandler(OnChildChanged);
                this.Builder.AllowReferenceValidation = true;
                serializer.StopGetValue(s_flowcontrolsName);
            }
        }

        /// <summary>
        /// Deserializes the definition header attributes
        /// includes the base class.
        /// </summary>
        /// <param name="serializer">The serializer from where data should be read.
        /// Must be a <see cref="SequenceSerializer"/>.</param>
        protected override void DeserializeAttributes(SequenceSerializer serializer)
        {
            // Clears the newer-version flag at the start of each load, so only the file just read
            // can set it.
            Definition.s_newerDataVersionRead = false;
            CheckVersion(serializer, s_sequenceDefinitionVersion,
                typeof(SequenceDefinition).FullName);

            base.DeserializeAttributes(serializer);
        }
        #endregion

        #region Core
        /// <summary>
        /// Implements the base class logic to check a definition.
        /// </summary>
        /// <returns>Any problems detected.</returns>
        public override ProblemList Validate()
        {
            // Problems are collected with their path, using the container name and index, so each
            // one points to its source.
            ProblemList problems = base.Validate();

            // Check the header.
            if (m_header != null)
            {
                ProblemList.Merge(ref problems, m_header.Validate(), s_headerDefinitionName);
            }

            // Check run policy.
            try
            {
                this.ValidatePolicy(this.RunPolicy);
            }
            catch (Exception e)
            {
                Problem.Add(ref problems, new ProblemExceptionWrapper(
                    new ProblemLocation(s_runPolicyName, ProblemIdKind.Property), e));
            }

            // Check the properties.
            if (m_properties != null)
            {
                for (int i = 0; i < m_properties.Count; i++)
                {
                    PropertyDefinition def = m_properties[i];
                    ProblemList.Merge(ref problems, def.Validate(), s_propertiesName, i);
                }
            }

            // Check the flow controls.
            if (m_flowControls != null)
            {
                for (int i = 0; i < m_flowControls.Count; i++)
                {
                    FlowControlDefinition def = m_flowControls[i];
                    ProblemList.Merge(ref problems, def.Validate(), s_flowcontrolsName, i);
                }
            }

            return problems;
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Validates the <paramref name="policy"/> is a valid
        /// policy string.
        /// </summary>
        /// <param name="policy">The policy to check.</param>
        private void ValidatePolicy(string policy)
        {
            // An empty policy means the default policy and is always accepted.
            if (policy == string.Empty)
            {
                return;
            }
            
            PolicyOverride policyOverride = new PolicyOverride(policy, false);

            // Throws exception if it has a problem
            policyOverride.Reset();
        }
        #endregion
    }
}
