using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Lifetime;
using System.Text;
using System.Windows.Forms;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.Sequencing;

namespace Agilent.TMFramework.Sequencing.Design
{
    /// <summary>
    /// SequenceGuiHelper provides the .NET applications that host sequences
    /// with the necessary services to edit sequences.
    /// </summary>
    public class SequenceGuiHelper : MarshalByRefObject, ISponsor
    {
        ////////Image indexes
        //old image indexes
        private const int ImageIndexSequence = 0;
        /// <summary>
        /// These indexes are positions in m_typeImageList, so they must match the order of the
        /// Images.Add calls in BuildTypeImageList. Index 0 is Sequence.bmp, 1 is
        /// GlobalVariables.bmp, and so on up to 13 for DefaultItemDisabled.bmp. Inserting or
        /// reordering a bitmap there shifts every later index.
        /// </summary>
        private const int ImageIndexGlobalVariables = 1;
        private const int ImageIndexLocalVariables = 2;
        private const int ImageIndexPrimitive = 3;
        private const int ImageIndexObject = 4;
        private const int ImageIndexMain = 5;
        private const int ImageIndexEnd = 6;
        private const int ImageIndexRoutines = 7;
        private const int ImageIndexRoutinesDisabled = 8;
        private const int ImageIndexShared = 9;
        private const int ImageIndexExternal = 10;
        //new styles
        private const int ImageIndexItemList = 11;
        private const int ImageIndexDefaultItem = 12;
        private const int ImageIndexDefaultItemDisabled = 13;

        //////Css named constants
        /// <summary> css name for globalVariables </summary>
        public static string GlobalVariables
        {
            get { return SR.GetString("GlobalVariables"); }
        }
        /// <summary> css name for localVariables </summary>
        public static string LocalVariables
        {
            get { return SR.GetString("LocalVariables"); }
        }
        /// <summary> css name for Routines </summary>
        public static string Routines
        {
            get { return SR.GetString("Routines"); }
        }

        //////Data objects
        /// <summary>
        /// The host for sequence execution.
        /// </summary>
        private SequenceHost m_host = null;

        private object m_tag = null;

        private string m_registrySubKeyName = string.Empty;

        private AppDomain m_userAppDomain = null;
        /// <summary>
        /// controls whether the host object is re-created in a new app domain
        /// </summary>
        private bool m_inSeparateDomain = false;

        private UndoManager m_undoManager = null;

        //////GUI data objects
        /// <summary>
        /// The lookaside table for the tree view.
        /// </summary>
        private SequenceNodes m_nodes = null;
        /// <summary>
        /// The type-based sequence icon path.
        /// </summary>
        private ImageList m_typeImageList = null;
        /// <summary>
        /// maps image indexes to images
        /// </summary>
        private System.Collections.Hashtable m_imageIndexes = null;


        //////methods
        #region Public Members

        /// <summary>SequenceGuiHelper ctor</summary>
        public SequenceGuiHelper()
        {
            BuildTypeImageList();
        }
        #endregion Public members

        #region ISponsor Members
        /// <summary>
        /// InitializeLifetimeService allows SequenceGuiHelper to be a long lived object.Returning null indicates
        /// that the lease will not be used.
        /// </summary>
        /// <returns>null </returns>
        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting infrastructure never expires this object, so a host
            // in another app domain can keep calling back into it for as long as the process
            // lives.
            return null;
        }
        #endregion ISponsor Members

        #region Host Public Members
        /// <summary>
        /// The host of the SequenceHost Engine
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public SequenceHost Host
        {
            get
            {
                // Reading Host while no host exists creates one. RefreshUserDomain builds the host
                // and raises HostCreated, so even a plain property read can have side effects.
                if (m_host == null)
                {
                    RefreshUserDomain();
                }
                return m_host;
            }
        }
        /// <summary>
        /// Event raised when the host is created.
        /// </summary>
        public event EventHandler HostCreated;

        /// <summary>
        /// Event raised when the host is about to be released.
        /// </summary>
        public event EventHandler HostRemoving;

        /// <summary>
        /// Event raised when the host reports its sequence changed loaded.
        /// </summary>
        public event EventHandler DefinitionLoaded;

        /// <summary>
        /// Event raised when the host reports the sequence is about to change.
        /// </summary>
        public event EventHandler DefinitionUnloading;

        /// <summary>
        /// Event raised when host reports the sequence changed.
        /// </summary>
        public event DefinitionChangeEventHandler DefinitionChanged;

        /// <summary>
        /// Perform HostCreated event handling.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void OnHostCreated(EventArgs e)
        {
            // OnHostCreated reads Host, so it must only run after m_host has been assigned.
            // Otherwise the getter would re-enter RefreshUserDomain.
            Host.DefinitionLoaded += new EventHandler(Host_DefinitionLoaded);
            Host.DefinitionUnloading += new EventHandler(Host_DefinitionUnloading);

            if (HostCreated != null)
            {
                HostCreated(this, e);
            }
        }

        /// <summary>
        /// Perform HostRemoving event handling.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void OnHostRemoving(EventArgs e)
        {
            // Removing a freshly created delegate works because delegates compare equal by target
            // and method. The host must still be assigned here, because a null m_host would make
            // the Host getter build a new host.
            Host.DefinitionLoaded -= new EventHandler(Host_DefinitionLoaded);
            Host.DefinitionUnloading -= new EventHandler(Host_DefinitionUnloading);
            // A host can be removed before any definition was loaded. In that case there is no
            // DefinitionChanged subscription to undo.
            if (Host.Definition != null)
            {
                Host.Definition.DefinitionChanged -= new DefinitionChangeEventHandler(Definition_DefinitionChanged);
            }

            if (HostRemoving != null)
            {
                HostRemoving(this, e);
            }
        }

        /// <summary>
        /// Respond to sequencehost notification of DefinitionLoaded.
        /// </summary>
        /// <param name="sender">SequenceHost.</param>
        /// <param name="e">Event arguments.</param>
        public void Host_DefinitionLoaded(object sender, EventArgs e)
        {
            // Each loaded definition gets its own UndoManager, wrapped around that definition's
            // UndoActionManager. SetUndoManager invalidates the previous one.
            Host.Definition.DefinitionChanged += new DefinitionChangeEventHandler(Definition_DefinitionChanged);
            SetUndoManager(new UndoManager(Host.Definition.UndoActionManager));

            // Report definition is loaded
            if (this.DefinitionLoaded != null)
            {
                this.DefinitionLoaded(this, e);
            }
        }

        /// <summary>
        /// Respond to sequencehost notification of DefinitionUnloading.
        /// </summary>
        /// <param name="sender">SequenceHost.</param>
        /// <param name="e">Event arguments.</param>
        public void Host_DefinitionUnloading(object sender, EventArgs e)
        {
            // This mirrors Host_DefinitionLoaded. Dropping the undo manager here keeps undo
            // actions from one definition from being applied to the next.
            Host.Definition.DefinitionChanged -= new DefinitionChangeEventHandler(Definition_DefinitionChanged);
            SetUndoManager(null);

            // Report definition is unloading
            if (this.DefinitionUnloading != null)
            {
                this.DefinitionUnloading(this, e);
            }
        }

        /// <summary>
        /// Respond to Sequence.DefinitionChanged.
        /// </summary>
        /// <param name="sender">SequenceDefinition</param>
        /// <param name="e">Event arguments..</param>
        public void Definition_DefinitionChanged(object sender, DefinitionChangeEventArgs e)
        {
            if (DefinitionChanged != null)
            {
                DefinitionChanged(this, e);
            }
        }

        /// <summary>
        /// User data associated with this SequenceGuiHelper.
        /// </summary>
        public object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }
        /// <summary>
        /// The name of the sub key in the HKEY_LOCAL_USER  __hive under which 
        /// object settings should be stored.
        /// </summary>
        public string RegistrySubKeyName
        {
            get { return m_registrySubKeyName; }
            set { m_registrySubKeyName = value; }
        }
        
        /// <summary>
        /// Indicates if the runtime state is such that edits are okay.
        /// Do not allow edits in running or any aborting state or paused states.
        /// </summary>
        public bool IsRuntimeStateOkForEdits
        {
            get
            {
                // The getter normally creates a host, so this check only matters if creating one
                // left m_host null.
                if (Host == null)
                {
                    return false;
                }

                // Editing is blocked in every running, stepping, aborting, cleaning or pausing
                // state, and in the paused state itself. Any other state, including idle states
                // and states added later, allows edits.
                switch (Host.SequenceRuntimeState)
                {
                    case TmExecutableState.Running:
                    case TmExecutableState.RunningWithBreakpoint:
                    case TmExecutableState.Stepping:
                    case TmExecutableState.Aborting:
                    case TmExecutableState.Cleaning:
                    case TmExecutableState.Pausing:
                    case TmExecutableState.Paused:
                    case TmExecutableState.Resuming:
                        return false;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Rename the node with a unique name.
        /// </summary>
        /// <param name="node">SequenceNode for the sequence item being renamed.</param>
        /// <param name="newName">The renamed string.</param>
        /// <returns>true if the name was renamed; false if the name exists and was not unique as entered.</returns>
        public bool Rename(SequenceNode node, string newName)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            if (newName == null)
            {
                throw new ArgumentNullException("newName");
            }
            // Only NamedDefinition items have a Name to change. Lists without a name, and the
            // placeholder Routines node whose SeqItem is null, are rejected here.
            if (!(node.SeqItem is NamedDefinition))
            {
                throw new ArgumentException("Cannot rename.  Item is not a NamedDefinition");
            }

            //If this is a property or flowcontrol, I might have to resolve references. Use fullName for references.
            NamedDefinition item = (NamedDefinition)node.SeqItem;
            string oldName = item.Name;
            string oldFullName = item.FullName;

            //If item is property in flowcontrol, I must prepepend the name with flowcontrol.
            if (oldName.IndexOf('.') >= 0)
            {
                //May need to prepend existing prefix.
                string prefix = oldFullName.Substring(0, oldFullName.LastIndexOf('.') + 1);
                if (!newName.StartsWith(prefix))
                {
                    newName = prefix + newName;
                }
            }

            // Renaming to the current name counts as success and skips the uniqueness check and
            // the reference update.
            if (newName == item.Name)
            {
                return true;
            }

            // GetUniqueName returns a different name only when the proposed name is already taken
            // in the relevant scope. In that case the rename is refused rather than silently
            // changed.
            if (GetUniqueName(node, newName) != newName)
            {
                return false;
            }

            // The name is set first. The reporting-name and reference updates below depend on the
            // new name already being in place.
            item.Name = newName;
            // A Sequence Item has a Name and a Result (ReportingName).  By default, 
            // ReportingName = Name.  The default behavior changes ReportingName when
            // Name changes, but allows different ReportingName assignments if break the
            // "default behavior".
            if ((item) is SequenceItemDefinition)
            {
                SequenceItemDefinition siItem = (item) as SequenceItemDefinition;
                // ReportingName always follows the new Name after a rename, so any custom
                // reporting name set earlier is overwritten.
                if (newName != siItem.ReportingName)
                {
                    siItem.ReportingName = newName;
                }
            }
            // A Flow Control an also have a Name and a Result (ReportingName).  By default, 
            // ReportingName = Name.  The default behavior changes ReportingName when
            // Name changes, but allows different ReportingName assignments if break the
            // "default behavior".
            else if ((item) is FlowControlDefinition)
            {
                FlowControlDefinition fcItem = (item) as FlowControlDefinition;
                if (newName != fcItem.ReportingName)
                {
                    fcItem.ReportingName = newName;
                }
            }

            // Update references
            if (item is PropertyDefinition || item is FlowControlDefinition)
            {
                // Properties and flow controls can be referenced by name elsewhere in the
                // definition. The builder receives both the old short name and the old full name
                // so it can rewrite those references.
                Host.Definition.Builder.UpdateReferenceNames(item, oldName, oldFullName, newName);
            }
            return true;
        }

        private string GetUniqueName(SequenceNode node, string proposedName)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            if (proposedName == null)
            {
                throw new ArgumentNullException("proposedName");
            }
            if (!(node.SeqItem is NamedDefinition))
            {
                throw new ArgumentException("Cannot get a unique name for a sequence item that is  not a NamedDefintion.");
            }

            NamedDefinition item = node.SeqItem as NamedDefinition;

            if (proposedName == item.Name)
            {
                return proposedName;
            }

            //With routines must be globally unique; 
            if (item.Name.StartsWith("External.") || item.Name.StartsWith("Shared."))
            {
                return Host.Definition.Builder.FindUniqueName(Host.Definition.FlowControls, proposedName);
            }

            //With properties must be globally unique; 
            if (node.SeqItem is PropertyDefinition)
            {
                // Properties are checked against the whole property collection, regardless of
                // which routine scope they belong to.
                return Host.Definition.Builder.FindUniqueName(Host.Definition.Properties, proposedName);
            }
            //Nodes that are not properties can not be top level.
            if (node.ParentID < 0)
            {
                // A node with no parent has no sibling list to collide with, so the proposed name
                // is accepted.
                return proposedName;
            }

            SequenceNode parentNode = m_nodes[node.ParentID];

            if (parentNode == null)
            {
                return proposedName;
            }

            NamedItemList itemList = GetNamedItemList(parentNode);
            if (itemList == null)
            {
                return proposedName;
            }

            // Sequence items only need to be unique within the item list of their parent node.
            return Host.Definition.Builder.FindUniqueName(itemList.Items, proposedName);
        }

        /// <summary>
        /// Gets an indication that the item is an inline flow control
        /// </summary>
        /// <param name="node">sequence node for an item</param>
        /// <returns>true or false</returns>
        public static bool IsInlineFlowControl(SequenceNode node)
        {
            if (node == null)
            {
                return false;
            }
            return IsInlineFlowControl(node.SeqItem);
        }

        /// <summary>
        /// Gets an indication that the item is a flow control item
        /// </summary>
        /// <param name="item">sequence definition item</param>
        /// <returns>true or false</returns>
        public static bool IsInlineFlowControl(object item)
        {
            if (item == null)
            {
                return false;
            }

            // An item counts as inline when it is a flow-control item whose runtime is anything
            // other than FlowControlCallRuntime. A call to a routine is not inline.
            if (!(item is FlowControlItemDefinition))
            {
                return false;
            }

            SequenceContentKind kind = ((FlowControlItemDefinition)item).ContentKind;
            // A flow-control item without a content kind is treated as not inline.
            if (kind == null)
            {
                return false;
            }

            return kind.RuntimeTypeId != typeof(FlowControlCallRuntime).FullName;
        }

        /// <summary>
        /// Locates the parent for a new variable that might be wanted.
        /// </summary>
        /// <param name="insertIndex">index of sequence node which is used as the desired insertion point</param>
        /// <returns>sequenceNode that is the appropriate parent for the new variable.</returns>
        public NamedDefinition FindParent(int insertIndex)
        {
            if (insertIndex < 0)
            {
                throw new ArgumentOutOfRangeException("insertIndex", insertIndex, 
                    "insertIndex must be not be negative and less than the number of nodes.");
            }
            // FindParent expects a node index in the range 0 to Count - 1.
            if (insertIndex >= m_nodes.Count)
            {
                throw new ArgumentOutOfRangeException("insertIndex", insertIndex, 
                    "insertIndex must be not be negative and less than the number of nodes.");
            }

            SequenceNode node = m_nodes[insertIndex];

            // If the node itself owns no item list, the lookup falls back to its parent. Only one
            // level is tried, and null is returned if the parent also has no list.
            NamedDefinition item = GetNamedItemList(node);
            if (item == null)
            {
                //Must get the parent
                if (node.ParentID < 0 || node.ParentID >= m_nodes.Count)
                {
                    return null;
                }
                node = m_nodes[node.ParentID];
                item = GetNamedItemList(node);
            }
            return item;
        }

        /// <summary>
        /// Checks whether a content kind is a group FlowControlDefinition (FlowControlDefinition with FlowControlContent).
        /// </summary>
        /// <param name="kind">SequenceContentKind to be checked.</param>
        /// <returns>true of is a group, false otherwise.</returns>
        public bool IsGroup(SequenceContentKind kind)
        {
            // A group is recognised only when all four type ids match the serial flow-control
            // combination. A kind that differs in any one of them is not a group.
            return kind.DefinitionTypeId == typeof(FlowControlItemDefinition).FullName
                && kind.EditorTypeId == typeof(FlowControlItemEditor).FullName
                && kind.RuntimeTypeId == typeof(SequenceItemRuntime).FullName
                && kind.HostObjectTypeId == typeof(SerialFlowControl).FullName;
        }

        /// <summary>
        /// Add a description of a problem to an existing description.
        /// </summary>
        /// <param name="description">Existing description</param>
        /// <param name="newDescription">New problem description</param>
        /// <returns>Combined description</returns>
        public static string AddProblemDescription(string description, string newDescription)
        {
            // An empty or null side returns the other side unchanged, so the header is added only
            // once two problems are combined.
            if ((description == null) || (description == string.Empty))
            {
                return newDescription;
            }
            if ((newDescription == null) || (newDescription == string.Empty))
            {
                return description;
            }
            string header = string.Empty;
            // The header is added only if the existing text does not already start with the
            // localized "Problems" string. For example, "A" plus "B" gives "Problems:\r\n  > A\r\n
            // > B", and adding "C" to that result appends "\r\n  > C" without a second header.
            if (!description.StartsWith(SR.GetString("Problems")))
            {
                header = "Problems:\r\n  > ";
            }
            return header + description + "\r\n  > " + newDescription;
        }

        /// <summary>
        /// Gets or sets a value dictating whether the SequenceGuiHelper's Host should
        /// create a new host in a new app domain when changes occur.
        /// </summary>
        public bool InSeparateDomain
        {
            // This only affects the next RefreshUserDomain call. Changing it does not move an
            // existing host.
            get { return m_inSeparateDomain; }
            set { m_inSeparateDomain = value; }
        }

        /// <summary>
        /// Method to unload the user domain.
        /// </summary>
        public void UnloadUserDomain()
        {
            // This only has an effect when a separate domain exists. A host created in the current
            // domain is left in place.
            if (m_userAppDomain != null)
            {
                // Notify of unload
                if (m_host != null)
                {
                    // Handlers run while the host is still reachable. After AppDomain.Unload, any
                    // proxy into that domain throws.
                    OnHostRemoving(new EventArgs());
                }

                // m_host is cleared before unloading, so nothing can use a proxy that points into
                // an unloaded domain.
                m_host = null;
                AppDomain.Unload(m_userAppDomain);
                m_userAppDomain = null;

                // The process-wide service provider pointed at the host that was just unloaded, so
                // it is reset as well.
                TmDefaultServiceProvider.DefaultServiceProvider = null;
            }
        }

        /// <summary>
        /// Refresh the app domain that hosts the user's sequence components.
        /// </summary>
        /// <returns>true if the host is not null</returns>
        public bool RefreshUserDomain()
        {
            // Notify of unload
            if (m_host != null)
            {
                // Listeners are told before the old host is dropped, because OnHostRemoving still
                // reads Host.Definition.
                OnHostRemoving(new EventArgs());
            }
            m_host = null;

            if (!m_inSeparateDomain)
            {
                // In-process mode builds the host directly in the current app domain.
                m_host = new SequenceHost();
                TmDefaultServiceProvider.DefaultServiceProvider = m_host;
            }
            else
            {
                // Any previous user domain is unloaded first. OnHostRemoving has already run
                // above, and with m_host now null UnloadUserDomain does not raise it a second
                // time.
                UnloadUserDomain();

                AppDomainSetup ads = new AppDomainSetup();
                Type type = typeof(SequenceHost);
                string hostBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                // The new domain uses the same base directory, so the sequencing assemblies can be
                // resolved there by assembly name.
                ads.ApplicationBase = hostBaseDirectory;
                m_userAppDomain = AppDomain.CreateDomain("AgilentSequence", null, ads);
                // CreateInstanceAndUnwrap returns a remoting proxy, so every later call on m_host
                // crosses the domain boundary.
                m_host = (SequenceHost)m_userAppDomain.CreateInstanceAndUnwrap(type.Assembly.FullName, type.FullName);

                // Set the service provider
                TmDefaultServiceProvider.DefaultServiceProvider = m_host;
            }

            // Notify of creation
            OnHostCreated(new EventArgs());

            return true;
        }

        #endregion Host Public Members

        #region Security Confirmation Services

        /// <summary>
        /// Renew sponsor's registration.
        /// </summary>
        /// <param name="lease">ILease to be renewed</param>
        /// <returns>The interval used to renew; from this point forward for an object's lifetime until you change it.</returns>
        public TimeSpan Renewal(ILease lease)
        {
            // While this sponsor is registered, each lease it is asked about is extended by 0.5
            // minutes, which is 30 seconds.
            lease.Renew(
                TimeSpan.FromMinutes
                (0.5)
                ); //Renew lease for 30 seconds
            // The returned span tells the lease manager how long the renewal lasts before it asks
            // this sponsor again.
            return TimeSpan.FromMinutes
                (0.5); //Sponsor will check every 30 seconds
        }
        #endregion Security confirmation services.
        #region Undo
        /// <summary>
        /// The UndoManager used to remove on-deck operations.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public virtual UndoManager UndoManager
        {
            get { return m_undoManager; }
        }

        private void SetUndoManager(UndoManager value)
        {
            // Setting the same instance again does nothing, so no events are raised for it.
            if (value == m_undoManager) return;
            if (m_undoManager != null)
            {
                // Listeners get the removing event while the old manager is still valid. Only
                // after that is it invalidated.
                OnUndoManagerRemoving(new EventArgs());
                m_undoManager.Invalidate();
            }
            m_undoManager = value;
            if (m_undoManager != null)
            {
                OnUndoManagerCreated(new EventArgs());
            }
        }
        /// <summary>
        /// Event raised when the undo manager is created.
        /// </summary>
        public event EventHandler UndoManagerCreated;

        /// <summary>
        /// Event raised when the undo manager is removed.
        /// </summary>
        public event EventHandler UndoManagerRemoving;

        /// <summary>
        /// Perform UndoManagerCreated event handling.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void OnUndoManagerCreated(EventArgs e)
        {
            if (UndoManagerCreated != null)
            {
                UndoManagerCreated(this, e);
            }
        }
        /// <summary>
        /// Perform UndoManagerRemoving event handling.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void OnUndoManagerRemoving(EventArgs e)
        {
            if (UndoManagerRemoving != null)
            {
                UndoManagerRemoving(this, e);
            }
        }

        /// <summary>
        /// Register an undo action.
        /// </summary>
        /// <param name="undoAction">UndoAction to be registered.</param>
        public void RegisterUndo(UndoAction undoAction)
        {
            // Without a loaded definition there is no undo manager, so registration is silently
            // skipped.
            if (m_undoManager == null)
            {
                return;
            }
            m_undoManager.RegisterOnDeckCheckpointUndoAction(undoAction);
        }

        /// <summary>
        /// Register an undo action.
        /// </summary>
        /// <param name="name">This is the name of the undo sequence; Users will see it as the UI label.</param>
        public void RegisterUndo(string name)
        {
            if (m_undoManager == null)
            {
                return;
            }
            // This produces a named checkpoint with no actions of its own. The name is the label
            // users see.
            UndoAction undoAction = new UndoAction();
            undoAction.Name = name;
            m_undoManager.RegisterOnDeckCheckpointUndoAction(undoAction);
        }

        /// <summary>
        /// clear an on-deck action.
        /// </summary>
        public void ClearUndo()
        {
            if (m_undoManager == null)
            {
                return;
            }
            m_undoManager.ClearOnDeckCheckpointUndoAction();
        }
        #endregion undo

        ////////SequenceViewer interface methods
        #region Sequence tree view interface
        /// <summary>
        /// Returns type image list.
        /// </summary>
        public ImageList TypeImageList
        {
            get { return m_typeImageList; }
        }

        /// <summary>
        /// Method to get an image for a sequence node.
        /// </summary>
        /// <param name="node"></param>
        public Image GetImage(SequenceNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            // An index of Images.Count or above is rejected, as is a negative index. Only indexes
            // 0 to Count - 1 reach the image list.
            if (node.ImageIndex >= m_typeImageList.Images.Count)
            {
                throw new IndexOutOfRangeException(
                    "Index is greater than the number of images in the TypeImageList.");
            }
            if (node.ImageIndex < 0)
            {
                throw new IndexOutOfRangeException(
                    "Index must be than 0 and less than the number of images in the TypeImageList.");
            }

            return m_typeImageList.Images[node.ImageIndex];
        }

        /// <summary>
        /// Method to get an image for a sequence content kind.
        /// </summary>
        /// <param name="kind"></param>
        public Image GetImage(SequenceContentKind kind)
        {
            if (kind == null)
            {
                return null;
            }
            // A label that was never registered maps to the default item image.
            return m_typeImageList.Images[GetImageIndex(kind)];
        }
        /// <summary>
        /// Builds the filesystem image list.
        /// </summary>
        private void BuildTypeImageList()
        {
            //Build the return.
            m_typeImageList = new ImageList();
            // Pixels of this magenta colour are drawn transparent in the fixed bitmaps.
            m_typeImageList.TransparentColor = Color.FromArgb(254, 0, 254);
            m_typeImageList.ColorDepth = ColorDepth.Depth24Bit;

            // calculate the resource prefix from code namespace (it will differ depending on language but its always
            // the same as our namespace)
            string resourcePrefix = this.GetType().Namespace + ".Images.";

            // add static images
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "Sequence.bmp"));
            // The fixed images are added one after another and must stay in the order of the
            // ImageIndex constants.
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "GlobalVariables.bmp"));
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "LocalVariables.bmp"));
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "Primitive.bmp"));
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "Object.bmp"));
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "Main.bmp"));
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "End.bmp"));
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "Routines.bmp"));
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "RoutinesDisabled.bmp"));
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "Shared.bmp"));
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "External.bmp"));
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "ItemList.bmp"));
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "DefaultItem.bmp"));
            m_typeImageList.Images.Add(GetBitmap(resourcePrefix + "DefaultItemDisabled.bmp"));

            // initialize image index table
            m_imageIndexes = new System.Collections.Hashtable();

            //Add all the registered types.
            foreach (SequenceContentKind kind in SequenceHost.SequenceContentKinds)
            {
                // Content kinds labelled "-" get no image entry and fall back to the default
                // image.
                if (kind.Label != "-")
                {
                    Bitmap bitmap = GetBitmap(kind.ImageResourceName);
                    // A kind whose image resource is missing from this assembly shares the default
                    // image instead of adding a new entry.
                    if (bitmap == null)
                    {
                        // subscribe default image
                        m_imageIndexes.Add(kind.Label, ImageIndexDefaultItem);
                    }
                    else
                    {
                        // Each bitmap uses its bottom-right pixel as its transparent colour.
                        Color transparent = bitmap.GetPixel(bitmap.Width - 1, bitmap.Height - 1);
                        int index = m_typeImageList.Images.Add(bitmap, transparent);
                        m_imageIndexes.Add(kind.Label, index);

                        // Kinds with a configuration section always add a second image right after
                        // the enabled one. The disabled image is therefore found at the enabled
                        // index plus one. If no disabled resource exists, the enabled bitmap is
                        // repeated to keep that spacing.
                        if (kind.SectionName != string.Empty)
                        {
                            // The disabled image name is read from configuration under
                            // "<SectionName>/DisabledImageResourceName". If it is not set, the
                            // enabled resource name is used.
                            string disabledResourceName =
                                ConfigurationData.GetData(null,
                                kind.SectionName + "/DisabledImageResourceName", kind.ImageResourceName)
                                as string;
                            Bitmap disabledBitmap = GetBitmap(disabledResourceName);
                            if (disabledBitmap == null)
                            {
                                m_typeImageList.Images.Add(bitmap, transparent);
                            }
                            else
                            {
                                transparent = disabledBitmap.GetPixel(disabledBitmap.Width - 1, disabledBitmap.Height - 1);
                                m_typeImageList.Images.Add(disabledBitmap, transparent);
                            }
                        }
                    }
                }
            }
        }

        private Bitmap GetBitmap(string imageResourceName)
        {
            // An empty name means there is no image. Callers treat null as "use the default".
            if (imageResourceName == string.Empty)
            {
                return null;
            }
            // Resources are looked up only in the assembly of this object's runtime type.
            Stream imageStream = this.GetType().Module.Assembly.GetManifestResourceStream(imageResourceName);
            if (imageStream == null)
            {
                return null;
            }
            return new Bitmap(imageStream);
        }

        /// <summary>
        /// Returns an image index relative to the filesystem list.
        /// Images with null kinds are treated as Images.DefaultItem
        /// </summary>
        /// <param name="kind"></param>
        /// <returns></returns>
        private int GetImageIndex(SequenceContentKind kind)
        {
            if (kind == null)
            {
                return ImageIndexDefaultItem;
            }
            return GetImageIndex(kind.Label);
        }

        private int GetImageIndex(string label)
        {
            // Labels without a registered image map to the default item image.
            if (m_imageIndexes.Contains(label))
            {
                return (int)m_imageIndexes[label];
            }
            return ImageIndexDefaultItem;
        }
        #endregion Sequence tree view interface

        #region GUI Support Routines.
        /// <summary>
        /// Returns the item name without its shared or external prefix.
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public static string GetDisplayName(string itemName)
        {
            // Only one prefix is stripped. For example, "Shared.Test1" displays as "Test1" and
            // "External.Lib" as "Lib". Any other name is returned unchanged.
            if (itemName.StartsWith("External."))
            {
                return itemName.Remove(0, "External.".Length);
            }
            if (itemName.StartsWith("Shared."))
            {
                return itemName.Remove(0, "Shared.".Length);
            }
            return itemName;
        }

        #endregion GUI support routines.

        /// <summary>
        /// Returns the sequence nodes.
        /// </summary>
        /// <returns></returns>
        public SequenceNodes GetSequenceNodes()
        {
            if (m_nodes == null)
            {
                // The table is built lazily. It stays null if no definition is loaded.
                UpdateSequenceNodes();
            }
            return m_nodes;
        }

        /// <summary>
        /// Clears the selected nodes.
        /// </summary>
        public void ClearSelectedNodes()
        {
            if (m_nodes == null) return;
            foreach (object o in m_nodes)
            {
                SequenceNode node = o as SequenceNode;
                if (node != null)
                {
                    node.Selected = false;
                }

            }
        }

        /// <summary>
        /// Adds a node and takes out a lease on it.
        /// </summary>
        /// <param name="node">SequenceNode to be added.</param>
        private void AddNode(SequenceNode node)
        {
            // Nodes added while no table exists are dropped.
            if (m_nodes != null)
            {
                m_nodes.Add(node);
                MarshalByRefObject remoteItem = node.SeqItem as MarshalByRefObject;
                if (remoteItem != null)
                {
                    // Items served from another app domain would be collected when their leases
                    // expire. This helper registers as their sponsor, so Renewal keeps them alive
                    // while the tree refers to them.
                    ILease lease = (ILease)remoteItem.GetLifetimeService();
                    if (lease != null)
                    {
                        lease.Register(this);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the sequence node table from the current definition.
        /// </summary>
        public void UpdateSequenceNodes()
        {
            //////Create a sequence node look aside table for a sequence definition.  
            //It completely re-created everytime.
            SequenceDefinition sequenceDef = Host.Definition;
            // Without a definition the table is cleared, so GetSequenceNodes returns null.
            if (sequenceDef == null)
            {
                m_nodes = null;
                return;
            }
            m_nodes = new SequenceNodes();
            SequenceNode node = new SequenceNode();
            // Every node's ID equals its position in m_nodes, because IDs are handed out in the
            // same order nodes are added. Lookups such as m_nodes[node.ParentID] depend on this.
            int ID = 0; //Node IDs just need to be unique for the SequenceNodeCollection
            node.ID = ID;
            // The root is the only node with ParentID -1. Later code treats -1 as the top of the
            // tree, and ID 0 as the root.
            node.ParentID = -1;
            node.Name = sequenceDef.Name;
            node.SeqItem = sequenceDef;
            node.ImageIndex = ImageIndexSequence;
            AddNode(node);
            ID++;

            //Build global and local variable nodes
            BuildVariablesNodes(ref ID, node.ID, string.Empty);

            //build routine nodes for initialize and main sequences
            foreach (FlowControlDefinition flowcontrol in sequenceDef.FlowControls)
            {
                // Initialize is added before Main, no matter which comes first in FlowControls.
                // Only the first non-inline match of each name is shown.
                if (flowcontrol.Use != FlowControlUse.Inline && flowcontrol.Name == "Initialize")
                {
                    //Build subtree for sequence items.
                    BuildFlowControlNodes(ref ID, 0, sequenceDef, flowcontrol, ImageIndexMain);
                    break;
                }
            }
            //Build subtree for sequence items.
            foreach (FlowControlDefinition flowcontrol in sequenceDef.FlowControls)
            {
                if (flowcontrol.Use != FlowControlUse.Inline && flowcontrol.Name == "Main")
                {
                    //Build subtree for sequence items.
                    BuildFlowControlNodes(ref ID, 0, sequenceDef, flowcontrol, ImageIndexMain);
                    break;
                }
            }

            //Now insert a window for Routines
            node = new SequenceNode();
            // The Routines node has no SeqItem. Other code recognises it by the combination of a
            // null SeqItem and a Name equal to Routines.
            int parentNodeID = node.ID = ID;
            node.ParentID = 0;
            node.Name = Routines;
            node.ImageIndex = ImageIndexRoutines;
            AddNode(node);
            ID++;

            foreach (FlowControlDefinition flowcontrol in sequenceDef.FlowControls)
            {
                switch (flowcontrol.Use)
                {
                    case FlowControlUse.Shared:
                        int routineNodeID = ID;
                        BuildFlowControlNodes(ref ID, parentNodeID, sequenceDef, flowcontrol, ImageIndexShared);
                        // A shared routine whose items use results marks its calls as well.
                        if (m_nodes[routineNodeID].ResultsUsed == ResultsUsed.Yes)
                        {
                            SetResultsUsedYesForRoutineCalls(flowcontrol.FullName);
                        }
                        break;
                    case FlowControlUse.External:
                        BuildFlowControlNodes(ref ID, parentNodeID, sequenceDef, flowcontrol, ImageIndexExternal);
                        // Calls to external routines always have their call nodes, and the
                        // ancestors of those call nodes, marked as using results.
                        SetResultsUsedYesForRoutineCalls(
                            flowcontrol.FullName);
                        break;
                }
            }
        }

        private void SetResultsUsedYesForRoutineCalls(string routineName)
        {
            foreach (SequenceNode sn in m_nodes)
            {
                if (sn.SeqItem is FlowControlItemDefinition)
                {
                    FlowControlItemDefinition fcid = sn.SeqItem as FlowControlItemDefinition;
                    // The EndsWith test is a cheap filter. The full-name comparison after
                    // resolving the reference is what decides the match.
                    if (!routineName.EndsWith(fcid.HostObject)) continue;

                    NamedDefinition named = Host.Definition.Builder.FindReferenceDefinition(sn.SeqItem as NamedDefinition,
                        fcid.HostObject);

                    if ((named == null) || (named.FullName != routineName))
                    {
                        continue;
                    }

                    sn.ResultsUsed = ResultsUsed.Yes;
                    // Go up the tree, marking all nodes as ResultsUsed.Yes.
                    SequenceNode psn = m_nodes[sn.ParentID];
                    // Marking walks up through ancestors and stops at the root (ID 0) or at the
                    // first node that is already marked, since everything above that node is
                    // already marked.
                    while (psn != null
                        && psn.ID != 0
                        && psn.ResultsUsed != ResultsUsed.Yes)
                    {
                        psn.ResultsUsed = ResultsUsed.Yes;
                        psn = m_nodes[psn.ParentID];
                    }
                }
            }
        }

        private void BuildVariablesNodes(ref int ID, int parentID, string viewFilter)
        {
            SequenceNode node = new SequenceNode();
            node.ID = ID;
            node.ParentID = parentID;
            // An empty filter means the global variables node. A routine's full name as the filter
            // means that routine's local variables node.
            if (viewFilter == string.Empty)
            {
                node.Name = GlobalVariables;
                node.ImageIndex = ImageIndexGlobalVariables;
            }
            else
            {
                node.Name = LocalVariables;
                node.ImageIndex = ImageIndexLocalVariables;
            }
            node.SeqItem = Host.Definition.Properties;
            node.ItemSummary = viewFilter;
            AddNode(node);
            ID++;

            // Save off current values
            int parentNodeID = node.ID;
            // ViewFilter is shared state on the definition's property list. It is set temporarily
            // for this walk and restored afterwards, so other readers see the value they expect.
            string saveView = Host.Definition.Properties.ViewFilter;

            // Set viewFilter for what we need for list
            Host.Definition.Properties.ViewFilter = viewFilter;

            foreach (PropertyDefinition property in Host.Definition.Properties)
            {
                string relativeName = Host.Definition.Properties.FilteredRelativeName(property);
                // An empty relative name means the property lies outside the current filter, so it
                // gets no node.
                if (relativeName != string.Empty)
                {
                    node = new SequenceNode();
                    node.ID = ID;
                    node.ParentID = parentNodeID;
                    node.Name = relativeName;
                    node.SeqItem = property;
                    node.ItemSummary = property.ToString();
                    string typeID = property.TypeId;
                    // Type.GetType returns null for types it cannot resolve from the current
                    // context. Such properties get the object icon.
                    Type type = Type.GetType(typeID);
                    if (type != null && (type.IsPrimitive || type == typeof(string)))
                    {
                        node.ImageIndex = ImageIndexPrimitive;
                    }
                    else
                    {
                        node.ImageIndex = ImageIndexObject;
                    }
                    AddNode(node);
                    ID++;
                }
            }

            // Restore Values
            Host.Definition.Properties.ViewFilter = saveView;
        }

        private void BuildFlowControlNodes(ref int ID, int parentID, SequenceDefinition sequenceDef, FlowControlDefinition flowcontrol, int imageIndex)
        {
            SequenceNode node = new SequenceNode();
            node.ID = ID;
            node.ParentID = parentID;
            node.Name = SequenceGuiHelper.GetDisplayName(flowcontrol.Name);
            node.ImageIndex = imageIndex;
            node.SeqItem = flowcontrol;
            node.ItemSummary = flowcontrol.ToString();
            AddNode(node);
            ID++;

            // If this is Shared routine, add local variables
            if (flowcontrol.Use == FlowControlUse.Shared)
            {
                BuildVariablesNodes(ref ID, node.ID, flowcontrol.FullName);
            }

            int itemListsCount = flowcontrol.ItemLists.Length;
            for (int j = 0; j < itemListsCount; j++)
            {
                NamedItemList item = flowcontrol.ItemLists[j];
                BuildItemListNodes(ref ID, sequenceDef, node.ID, item);
            }
        }

        private void BuildItemListNodes(ref int ID, SequenceDefinition sequenceDef, int flowcontrolID, NamedItemList seqItems)
        {
            #region Create the group node with flag control and items.
            SequenceNode node = null;

            int parentID = flowcontrolID;
            // A list named "Items" gets no group node of its own. Its items hang directly under
            // the flow-control node.
            if (seqItems.Name != "Items")
            {
                parentID = ID;
                node = new SequenceNode();
                node.ID = ID;
                node.ParentID = flowcontrolID;
                node.Name = seqItems.Name;
                node.ImageIndex = ImageIndexItemList;
                node.SeqItem = seqItems;
                AddNode(node);
                ID++;
            }

            int Count = seqItems.Items.Count;
            for (int i = 0; i < Count; i++)
            {
                SequenceItemDefinition item = seqItems.Items[i];
                #region create subnode.

                node = new SequenceNode();
                node.ID = ID;
                node.ParentID = parentID;
                node.Name = item.Name;
                node.ItemSummary = item.ToString();
                node.ImageIndex = GetImageIndex(item.ContentKind);
                // The ID is consumed before the node is added. Any nested nodes of an inline flow
                // control therefore get higher IDs than their parent, and the ID-equals-position
                // rule still holds.
                ID++;

                // Add to set for FlowControlUse.Shared == inline flow controls
                // Bypass flow control node entirely.
                if (item.MethodCall != null
                    && item.MethodCall.InterfaceId == "Agilent.TMFramework.Sequencing.ISequenceControl")
                {
                    FlowControlDefinition definition = null;

                    NamedDefinition nd=
                        Host.Definition.Builder.FindReferenceDefinition(item, item.HostObject);
                    definition = nd as FlowControlDefinition;

                    if (definition != null
                        && definition.Use == FlowControlUse.Inline)
                    {
                        node.SeqItem = item;
                        node.ItemSummary = item.ToString();
                        AddNode(node);

                        //Subtree for Use = Inline flowcontrol
                        foreach (NamedItemList childList in definition.ItemLists)
                        {
                            BuildItemListNodes(ref ID, sequenceDef, node.ID, childList);
                        }

                        // Inline flow-control nodes skip the limit-check marking below, and keep
                        // item.ToString() as their summary.
                        continue;
                    }
                }
                #endregion create subnode
                if (item.MethodCall != null)
                {
                    node.ItemSummary = item.MethodCall.ToString();
                }
                else
                {
                    node.ItemSummary = item.ToString();
                }

                // Limit-check items produce result objects, so they and their ancestors are marked
                // as using results.
                if (item.ContentKind != null
                    && item.ContentKind.RuntimeTypeId == typeof(LimitCheckItemRuntime).FullName)
                {
                    // Mark limit check nodes as using result objects.
                    node.ResultsUsed = ResultsUsed.Yes;

                    // Go up the tree, marking all nodes as ResultsUsed.Yes.
                    SequenceNode psn = m_nodes[node.ParentID];
                    while (psn != null
                        && psn.ID != 0
                        && psn.ResultsUsed == default(ResultsUsed))
                    {
                        psn.ResultsUsed = ResultsUsed.Yes;
                        psn = m_nodes[psn.ParentID];
                    }
                }

                node.SeqItem = item;
                AddNode(node);
            }
            #endregion
        }

        private int getSequenceItemIndex(NamedItemList itemList, SequenceNode node)
        {
            if (itemList == null || node == null)
            {
                throw new Exception("Cannot search for node.  Parameters set to null.");
            }
            //Search the list for this node.
            for (int i = 0; i < itemList.Items.Count; i++)
            {
                if (itemList.Items[i] == node.SeqItem)
                {
                    return i;
                }
            }
            // -1 means the item is not in the list.
            return -1;
        }

        public bool CanMoveNodeUp(int ID)
        {
            return CanMoveNode(ID, false);
        }

        public bool CanMoveNodeDown(int ID)
        {
            return CanMoveNode(ID, true);
        }

        private bool CanMoveNode(int ID, bool moveDown)
        {
            // IDs are tree-table positions. Any ID outside the table cannot be moved.
            if (ID < 0 || ID >= m_nodes.Count)
            {
                return false;
            }
            if (moveDown & ID == m_nodes.Count)
            {
                return false;
            }
            if (!moveDown && ID == 0)
            {
                return false;
            }

            SequenceNode node = m_nodes[ID];

            if (node == null)
            {
                return false;
            }

            //Can't move first level nodes (except for inline flowcontrols).
            if (node.ParentID == -1)
            {
                return false;
            }
            //Can't move routine nodes.
            if (node.ParentID == 0)
            {
                return false;
            }
            // Can't move item lists
            if (node.SeqItem is NamedItemList)
            {
                return false;
            }
            // Can't move PropertyLists
            if (node.SeqItem is PropertyList)
            {
                return false;
            }

            //For properties need to count only commonly shared properties
            if (node.SeqItem is PropertyDefinition)
            {
                PropertyDefinition property = (PropertyDefinition)node.SeqItem;
                int propertyIndex = Host.Definition.Properties.IndexOf(property);
                if (propertyIndex < 0)
                {
                    return false;
                }

                //At the end or begining?
                if (moveDown && propertyIndex == Host.Definition.Properties.Count - 1)
                {
                    return false;
                }
                if (!moveDown && propertyIndex == 0)
                {
                    return false;
                }

                //find a neighbor (may be non-adjacent).
                string propertyScope = string.Empty;
                // Global properties use an empty scope. Any other property uses its full name
                // without the last segment. For example, "Shared.R.x" has the scope "Shared.R".
                if (!IsPropertySameScope(property, string.Empty))
                {
                    propertyScope = property.FullName.Substring(0, property.FullName.LastIndexOf('.'));
                }

                int searchStart = 0;
                int searchEnd = 0;
                if (moveDown)
                {
                    searchStart = propertyIndex + 1;
                    searchEnd = Host.Definition.Properties.Count - 1;
                }
                else
                {
                    searchStart = 0;
                    searchEnd = propertyIndex - 1;
                }
                for (int i = searchStart; i <= searchEnd; i++)
                {
                    if (IsPropertySameScope(Host.Definition.Properties[i], propertyScope))
                    {
                        return true;
                    }
                }
                return false;
            }

            //Check routines.
            if (node.SeqItem is FlowControlDefinition && !IsInlineFlowControl(node))
            {
                FlowControlDefinition flowcontrol = node.SeqItem as FlowControlDefinition;

                int fcdIndex = Host.Definition.FlowControls.IndexOf(flowcontrol);
                if (fcdIndex < 0)
                {
                    return false;
                }
                //End/ Begining Of sequence
                if (!moveDown && fcdIndex == 0)
                {
                    return false;
                }
                if (moveDown && fcdIndex == Host.Definition.FlowControls.Count - 1)
                {
                    return false;
                }

                //Gather some data for finding legit routines.

                // Find the scope to look through.
                int searchStart = 0;
                int searchEnd = 0;
                if (moveDown)
                {
                    searchStart = fcdIndex + 1;
                    searchEnd = Host.Definition.FlowControls.Count - 1;
                }
                else
                {
                    searchStart = 0;
                    searchEnd = fcdIndex - 1;
                }

                //Search for a flowcontorl that isn't: FlowControlUse.Inline.
                for (int i = searchStart; i <= searchEnd; i++)
                {
                    flowcontrol = Host.Definition.FlowControls[i];
                    if (flowcontrol.Use == FlowControlUse.Shared || flowcontrol.Use == FlowControlUse.External)
                    {
                        return true;
                    }
                }
                return false;
            }
            #region Check sequence items.

            SequenceNode parentNode = m_nodes[node.ParentID];

            //for inline flow controls always ok for now.  The items within must be sorted out.
            if (parentNode.SeqItem is FlowControlDefinition
                && ((FlowControlDefinition)parentNode.SeqItem).Use != FlowControlUse.Inline)
            {
                NamedItemList itemList = GetNamedItemList(parentNode);
                if (itemList == null)
                {
                    return false;
                }

                int itemListIndex = getSequenceItemIndex(itemList, node);

                if (moveDown)
                {
                    if (itemListIndex == itemList.Items.Count - 1)
                    {
                        return false;
                    }
                }
                else if (itemListIndex == 0)
                {
                    return false;
                }
                return true;
            }

            //Inline flow controls and regular flow controls have pretty much the same move logic.
            return true;
            #endregion Sequence Items
        }

        public void MoveNodeUp(int ID)
        {
            MoveNode(ID, false);
        }

        public void MoveNodeDown(int ID)
        {
            MoveNode(ID, true);
        }

        private bool IsPropertySameScope(PropertyDefinition property, string scope)
        {
            if (scope == string.Empty)
            {
                // Global scope matches every property that does not start with "Shared.". Any
                // other scope is matched by prefix.
                return !property.FullName.StartsWith("Shared.");
            }
            return property.FullName.StartsWith(scope);
        }

        private void MoveNode(int ID, bool moveDown)
        {
            if (!CanMoveNode(ID, moveDown))
            {
                return;
            }

            SequenceNode node = m_nodes[ID];

            //for properties move up or down # of places so that property and scope requirements are met.
            if (node.SeqItem is PropertyDefinition)
            {
                PropertyDefinition property = (PropertyDefinition)node.SeqItem;
                int propertyIndex = Host.Definition.Properties.IndexOf(property);
                // The property is removed before the new index is calculated. The index then steps
                // over other-scope properties in the shortened list; moving down, it starts one
                // before and a is reinserted after the same-scope property found. For example, with
                // [a, S.x, b] moving a down: after removal the list is [S.x, b], the index goes
                // -1 → 0 → 1, skipping S.x, and a is reinserted after b to give [S.x, b, a].
                Host.Definition.Properties.RemoveAt(propertyIndex); //Temporarily remove
                string propertyScope = string.Empty;
                if (!IsPropertySameScope(property, string.Empty))
                {
                    propertyScope = property.FullName.Substring(0, property.FullName.LastIndexOf('.'));
                }
                int increment = 1;
                if (!moveDown) increment = -1;
                if (moveDown) propertyIndex--;

                // The index is always changed at least once. The loop stops at the first
                // same-scope property, or when it reaches the end of the list.
                do
                {
                    propertyIndex += increment;
                } while (propertyIndex < Host.Definition.Properties.Count
                    && !IsPropertySameScope(Host.Definition.Properties[propertyIndex], propertyScope));

                if (moveDown && propertyIndex < Host.Definition.Properties.Count) propertyIndex++;
                Host.Definition.Properties.Insert(propertyIndex, property);
                return;
            }

            //for flowcontrols unless it's inline, we move up or down by # of vertical places that meet a FlowControlUse rule
            if (node.SeqItem is FlowControlDefinition && !IsInlineFlowControl(node))
            {
                FlowControlDefinition definition = node.SeqItem as FlowControlDefinition;
                int definitionIndex = Host.Definition.FlowControls.IndexOf(definition);

                if (definitionIndex < 0)
                {
                    throw new ArgumentException("Routine can not be found in the current definition.");
                }

                if (Host.Definition.FlowControls.Count <= 1)
                {
                    return;
                }

                //End/ Begining
                if (moveDown && definitionIndex >= Host.Definition.FlowControls.Count - 1)
                {
                    return;
                }
                if (!moveDown && definitionIndex <= 0)
                {
                    return;
                }

                // Find the new index skipping Use == FlowControlUse.Inline
                int newIndex = definitionIndex;
                FlowControlDefinition nextDefinition = null;
                if (moveDown)
                {
                    // Moving down skips inline flow controls and stops at the first non-inline
                    // one, which is where the routine is reinserted.
                    do
                    {
                        newIndex++;
                        nextDefinition = Host.Definition.FlowControls[newIndex];
                        if (nextDefinition.Use != FlowControlUse.Inline)
                            break;
                    } while (newIndex < Host.Definition.FlowControls.Count);
                }
                else
                {
                    do
                    {
                        newIndex--;
                        nextDefinition = Host.Definition.FlowControls[newIndex];
                    } while (nextDefinition.Use == FlowControlUse.Inline
                        && newIndex > 0);
                }

                // The routine is removed first, so newIndex refers to the list after removal. That
                // is where the routine ends up when the neighbour was found by skipping inline
                // entries.
                Host.Definition.FlowControls.RemoveAt(definitionIndex);
                Host.Definition.FlowControls.Insert(newIndex, definition);

                return;
            }

            //Add Items To New Flowcontrol/ Edge Errors.

            SequenceNode flowNode = m_nodes[node.ParentID];
            // For an item, its parent node provides the source list: a flow control's first list,
            // a named list, or an inline flow control's first list.
            NamedItemList list = GetNamedItemList(flowNode);
            if (list == null)
            {
                throw new ArgumentException("Node does not have an ItemList.");
            }

            //get the index of sequencer item relative to its list.
            int listIndex = getSequenceItemIndex(list, node);

            NamedItemList insertItemList = list;
            int insertListIndex = listIndex;

            if (moveDown)
            {
                insertListIndex++;
            }
            else
            {
                insertListIndex--;
            }

            //Look for a boundry crossing condition, deal with it, and get the list & index if it exists.
            if ((moveDown && listIndex == list.Items.Count - 1) || (!moveDown && listIndex == 0))
            {
                SequenceNode prevNode = m_nodes[flowNode.ParentID];
                // When the parent node is not a list node, such as an inline flow-control node,
                // the item moves into the grandparent's list, next to that flow-control node:
                // before it when moving up, after it when moving down.
                if (!(flowNode.SeqItem is NamedItemList))
                {
                    insertItemList = GetNamedItemList(prevNode);
                    insertListIndex = getSequenceItemIndex(insertItemList, flowNode);
                    if (moveDown)
                    {
                        insertListIndex++;
                    }
                }
                else if (prevNode.SeqItem is FlowControlItemDefinition)
                {
                    FlowControlItemDefinition fciDef = (FlowControlItemDefinition)prevNode.SeqItem;
                    FlowControlDefinition fcDef = Host.Definition.Builder.FindReferenceDefinition(fciDef, fciDef.HostObject) as FlowControlDefinition;
                    if (fcDef == null)
                    {
                        throw new ArgumentException("The current definition is invalid.");
                    }
                    // The inline flow control's lists are searched to find which one holds the
                    // item. listIndex2 ends up as that list's position.
                    int listIndex2 = -1;
                    foreach (NamedItemList nil in fcDef.ItemLists)
                    {
                        listIndex2++;
                        insertListIndex = getSequenceItemIndex(nil, node);
                        if (insertListIndex != -1)
                        {
                            break;
                        }
                    }
                    // From the first or last list of an inline flow control, the item leaves the
                    // flow control and lands next to the flow-control item in the list that
                    // encloses it.
                    if ((moveDown && listIndex2 == fcDef.ItemLists.Length - 1) || (!moveDown && listIndex2 == 0))
                    {
                        SequenceNode currNode = m_nodes[prevNode.ParentID];

                        if (currNode == null)
                        {
                            throw new ArgumentException("Node can not be moved.");
                        }

                        // Should be an itemList here.
                        insertItemList = GetNamedItemList(currNode);

                        insertListIndex = getSequenceItemIndex(insertItemList, prevNode);
                        if (moveDown)
                        {
                            insertListIndex++;
                        }
                    }
                    else
                    {
                        if (moveDown)
                        {
                            // Otherwise the item moves to the start of the next list of the same
                            // flow control, or to the end of the previous list.
                            insertItemList = fcDef.ItemLists[listIndex2 + 1];
                            insertListIndex = 0;
                        }
                        else
                        {
                            insertItemList = fcDef.ItemLists[listIndex2 - 1];
                            insertListIndex = insertItemList.Items.Count;
                        }
                    }
                }
                else
                {
                    throw new ArgumentException("Invalid Sequence.");
                }
            }
            else
            {
                //If there is an inline flow control there that needs to be 
                // crossed we do that here.

                SequenceNode nextNode = null;
                // Go find the next node.
                if (moveDown)
                {
                    // The next or previous sibling is found by scanning the tree table for the
                    // same parent ID. Because of nesting, it may not be the adjacent table entry.
                    for (int i = ID + 1; i < m_nodes.Count; i++)
                    {
                        nextNode = m_nodes[i];
                        // Find the next TREE node that has the same parent
                        if (nextNode.ParentID == node.ParentID)
                            break;
                    }
                }
                else
                {
                    for (int i = ID - 1; i >= 0; i--)
                    {
                        nextNode = m_nodes[i];
                        // Find the previous TREE node that has the same parent
                        if (nextNode.ParentID == node.ParentID)
                            break;
                    }
                }

                // If this does not have the correct parent, then maybe we hit the top of the tree 
                // or it was not a parentID match.
                if (nextNode == null || nextNode.ParentID != node.ParentID)
                {
                    throw new ArgumentException("Node can not be moved.");
                }

                // When the sibling is an inline flow control, the item moves into it instead of
                // past it. Moving down puts it at the start of the flow control's first list.
                // Moving up puts it at the end of its last list.
                if (nextNode.SeqItem is FlowControlItemDefinition && IsInlineFlowControl(nextNode))
                {
                    if (moveDown)
                    {
                        insertItemList = GetNamedItemList(nextNode);
                        insertListIndex = 0;
                    }
                    else
                    {
                        FlowControlItemDefinition fciDef = (FlowControlItemDefinition)nextNode.SeqItem;
                        FlowControlDefinition fcDef = Host.Definition.Builder.FindReferenceDefinition(fciDef, fciDef.HostObject) as FlowControlDefinition;
                        insertItemList = fcDef.ItemLists[fcDef.ItemLists.Length - 1];
                        insertListIndex = insertItemList.Items.Count;
                    }
                }
            }

            if (insertItemList == null)
            {
                throw new ArgumentException("The current definition is invalid.");
            }
            // InsertItem accepts indexes from 0 to Count, where Count means append.
            if (insertListIndex < 0 || insertListIndex > insertItemList.Items.Count)
            {
                throw new ArgumentException("Node can not be moved.");
            }

            //Move Node
            // Remove the item from the existing item list.
            // We do it now because of the lost parent issue.
            SequenceItemDefinition item = list.Items[listIndex];

            FlowControlDefinition flowControlDef = null;
            // The flow-control definition behind an inline item is looked up before the item is
            // removed, while its full name still reflects its old location.
            if (IsInlineFlowControl(item))
            {
                flowControlDef = Host.Definition.Builder.FlowControl.Find(item.FullName);
            }

            // The item is removed before the uniqueness check so it does not collide with its own
            // name when it stays in the same list.
            list.RemoveItem(listIndex);

            // Make the item name unique in the target list. The name is updated if the original name was taken.
            string itemNewName = Host.Definition.Builder.FindUniqueName(insertItemList.Items, item.Name);

            if (item.Name != itemNewName)
            {
                // Only a name that actually changed overwrites ReportingName.
                item.ReportingName = itemNewName;
                item.Name = itemNewName;
            }

            if (flowControlDef != null)
            {
                // The inline flow control is renamed to match its new location. The target list's
                // full name, minus a trailing ".Items", is joined to the item name. For example, a
                // target list "Main.Items" and item "Loop1" give "Main.Loop1".
                string flowControlNewName = insertItemList.FullName;
                if (flowControlNewName.EndsWith(".Items"))
                {
                    flowControlNewName = flowControlNewName.Substring(0, flowControlNewName.LastIndexOf('.'));
                }
                flowControlNewName = flowControlNewName + "." + itemNewName;

                if (flowControlNewName != flowControlDef.Name)
                {
                    flowControlDef.Name = flowControlNewName;
                }
            }

            // Add the item to the target list.
            insertItemList.InsertItem(item, insertListIndex);
        }

        /// <summary>
        /// Inserts a sequence item before the specified tree node.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="insertPointTreeIndex"></param>
        public void InsertSequenceItemBefore(SequenceItemDefinition item, int insertPointTreeIndex)
        {
            InsertSequenceItem(item, insertPointTreeIndex, false);
        }

        /// <summary>
        /// Adds a sequence item after the specified tree node.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="addPointTreeIndex"></param>
        public void AddSequenceItemAfter(SequenceItemDefinition item, int addPointTreeIndex)
        {
            InsertSequenceItem(item, addPointTreeIndex, true);
        }
        /// <summary>
        /// Insert a sequence item at the specified position in the sequence hierarchy.
        /// </summary>
        /// <param name="item">Flow control to be inserted.</param>
        /// <param name="insertPointTreeIndex">Index of the insert point in the treeview nodes.</param>
        /// <param name="doAddAfter">Insert before or after the insert point.</param>
        private void InsertSequenceItem(SequenceItemDefinition item, int insertPointTreeIndex, bool doAddAfter)
        {
            SequenceNode insertPoint = m_nodes[insertPointTreeIndex];
            if (insertPoint == null)
            {
                throw new ArgumentException("Cannot locate an item at insertPoint.");
            }
            // Items cannot be inserted at the root node.
            if (insertPoint.ParentID == -1)
            {
                throw new ArgumentException("Cannot insert items at the current insert point.");
            }

            NamedItemList itemList = null;
            int insertIndex = -1;
            // Adding after an inline flow control, or after a node that owns a list (a named list
            // or a routine), places the item at index 0 of that node's first list. Adding after a
            // plain item, or inserting before anything, uses the parent's list instead.
            if (doAddAfter == true) //Determine the insertion list because I might be adding to an inline flow control list (if the node is an inline flowcontrol)
            {
                //Insert to either a regular flow control item list or inline depending on the kind of node.
                if (insertPoint.SeqItem is FlowControlItemDefinition)
                {
                    if (IsInlineFlowControl(insertPoint))
                    {
                        //Get the first list because I am adding to an inline flowcontrol node.
                        itemList = GetNamedItemList(insertPoint);
                    }
                }
                else
                {
                    itemList = GetNamedItemList(insertPoint);
                }
            }

            if (itemList != null)
            {
                insertIndex = 0;
            }
            else
            {
                // Get a list of items
                SequenceNode parent = m_nodes[insertPoint.ParentID];
                itemList = GetNamedItemList(parent);
                if (itemList == null)
                {
                    throw new ArgumentException("Cannot insert item because node is not an item list.");
                }

                // Determine the point in the list to insert the item.
                if (insertPoint.SeqItem == null)
                {
                    // If the seqIem is null, we are inserting at the end
                    insertIndex = itemList.Items.Count;
                }
                else
                {
                    // Locate the insert item.
                    for (int i = 0; i < itemList.Items.Count; i++)
                    {
                        if (itemList.Items[i] == insertPoint.SeqItem)
                        {
                            insertIndex = i;
                            if (doAddAfter == false)
                            {
                                break; //all done.
                            }
                            insertIndex++;
                            break;
                        }
                    }
                }
            }

            // -1 means the insert-point item was not found in the parent's list.
            if (insertIndex == -1)
            {
                throw new ArgumentException("Cannot insert item because insert point is out of range");
            }

            // Now insert the item.
            // First make sure that the name doesn't already exist.
            string uniqueName = Host.Definition.Builder.FindUniqueName(itemList.Items, item.Name);
            // Only Name is made unique here. Unlike MoveNode, ReportingName is left unchanged.
            if (uniqueName != item.Name)
            {
                item.Name = uniqueName;
            }
            itemList.InsertItem(item, insertIndex);
        }

        /// <summary>
        /// Find the NamedItemList for a node.
        /// </summary>
        /// <param name="forNode"></param>
        /// <returns></returns>
        public NamedItemList GetNamedItemList(SequenceNode forNode)
        {
            if (forNode.SeqItem is NamedItemList)
            {
                return (NamedItemList)forNode.SeqItem;
            }
            else if (forNode.SeqItem is FlowControlDefinition)
            {
                FlowControlDefinition flowcontrol = (FlowControlDefinition)forNode.SeqItem;
                // A flow control's first list is always used, so nodes with several lists receive
                // new items in ItemLists[0].
                return flowcontrol.ItemLists[0];
            }
            else if (forNode.SeqItem is FlowControlItemDefinition)
            {
                //Check for an inline flowcontrol.
                FlowControlItemDefinition item = (FlowControlItemDefinition)forNode.SeqItem;
                // This compares the item's TypeId with the call runtime. Routine calls return
                // null, while inline flow controls return their first list.
                if (item.TypeId != typeof(FlowControlCallRuntime).FullName)
                {
                    //Add items to a non-routine flowcontrol.
                    FlowControlDefinition flowcontrol =
                        Host.Definition.Builder.FindReferenceDefinition(item, item.HostObject)
                        as FlowControlDefinition;
                    if (flowcontrol != null)
                    {
                        return flowcontrol.ItemLists[0];
                    }
                    // An inline item whose flow control cannot be resolved throws instead of
                    // returning null.
                    throw new ArgumentException("Cannot insert item because flowcontrol was not found.");
                }
            }
            return null;
        }

        /// <summary>
        /// get the proper node ID to use for the focused node.
        /// </summary>
        /// <param name="focusedNode">the selected node</param>
        /// <returns>a node id to use.</returns>
        public int GetIndexForNewVariable(SequenceNode focusedNode)
        {
            if (focusedNode == null)
            {
                throw new ArgumentNullException("focusedNode");
            }

            // Variables and variable groups return themselves. Anything else returns the nearest
            // shared routine above it, or the root (0) if there is none.
            if (focusedNode.SeqItem is PropertyList) return focusedNode.ID;
            if (focusedNode.SeqItem is PropertyDefinition) return focusedNode.ID;

            SequenceNode node = GetParentFlowControl(focusedNode);
            if (node == null) return 0;
            return node.ID;
        }

        /// <summary>
        /// get the proper node ID to use for the focused node.
        /// </summary>
        /// <param name="focusedNode">the selected node</param>
        /// <returns>a node id to use.</returns>
        public int GetIndexForNewInstVariable(SequenceNode focusedNode)
        {
            if (focusedNode == null)
            {
                throw new ArgumentNullException("focusedNode");
            }
            if (focusedNode.SeqItem is PropertyList) return focusedNode.ID;
            if (focusedNode.SeqItem is PropertyDefinition) return focusedNode.ID;

            // Unlike GetIndexForNewVariable, this never looks for an enclosing routine. Anything
            // other than a variable maps to the root.
            return 0;
        }

        /// <summary>
        /// Get a proper scope for a nodes index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>scope as a string</returns>
        public string GetScopeForNewVariable(int index)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index", index, 
                    "Index must be not be negative and less than the number of nodes.");
            }
            if (index > m_nodes.Count)
            {
                throw new ArgumentOutOfRangeException("index", index, 
                    "Index must be not be negative and less than the number of nodes.");
            }

            SequenceNode node = m_nodes[index];

            // A node inside a shared routine yields that routine's full name as the scope.
            // Anything else yields the global scope, an empty string.
            SequenceNode routineNode = GetParentFlowControl(node);
            if (routineNode == null) return string.Empty;
            return ((FlowControlDefinition)routineNode.SeqItem).FullName;
        }

        /// <summary>
        /// Get the parent routine node.
        /// </summary>
        /// <param name="node">The child node.</param>
        /// <returns>The FlowControlDefinition</returns>
        private SequenceNode GetParentFlowControl(SequenceNode node)
        {
            while (node != null)
            {
                // Only shared routines define a variable scope. Inline and standard flow controls
                // are climbed past.
                if (node.SeqItem is FlowControlDefinition
                        && ((FlowControlDefinition)node.SeqItem).Use == FlowControlUse.Shared)
                {
                    return node; //same as node actually.  
                }
                else
                {
                    if (node.ParentID < 0)
                    {
                        return null;
                    }
                    node = m_nodes[node.ParentID];
                }
            }
            return null;
        }

        /// <summary>
        /// Each row pairs a stored token with its display symbol. GetSymbol and GetText look up the
        /// rows in opposite directions, so both columns must stay unique.
        /// </summary>
        private static string[,] symbols =
        {
            {"NA", "(none)"},
            {"Minus", "-"},
            {"Plus", "+"},
            {"Multiply", "*"},
            {"Divide", "/"},
            {"GE", ">="},
            {"GT", ">"},
            {"LE", "<="},
            {"LT", "<"},
            {"EQ", "="},
            {"NEQ", "<>"}
        };

        /// <summary>
        /// Gets the symbol for a specified text string.
        /// </summary>
        /// <param name="forText">The text that contains the symbol.</param>
        /// <returns>The symbol.</returns>
        public static string GetSymbol(string forText)
        {
            for (int i = 0; i < symbols.GetLength(0); i++)
            {
                if (symbols[i, 0] == forText)
                {
                    return symbols[i, 1];
                }
            }
            // Unknown text is returned unchanged, so a value can pass through the lookup safely
            // whether or not it is in the table.
            return forText;
        }

        /// <summary>
        /// Gets the text that represents a specified symbol.
        /// </summary>
        /// <param name="forSymbol">The symbol.</param>
        /// <returns>The text that represents the symbol.</returns>
        public static string GetText(string forSymbol)
        {
            for (int i = 0; i < symbols.GetLength(0); i++)
            {
                if (symbols[i, 1] == forSymbol)
                {
                    return symbols[i, 0];
                }
            }
            // Symbols not in the table are returned as they are.
            return forSymbol;
        }

        /// <summary>
        /// Checks whether the data object holds sequence data that can be merged at the tree node.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="treeIndex"></param>
        /// <returns></returns>
        public bool IsDataObjectDataPresent(IDataObject obj, int treeIndex)
        {
            if (obj == null || !obj.GetDataPresent("Agilent.TMFramework.Sequencing.Design.SequenceDefinition"))
            {
                return false;
            }

            string serialString = GetDataObjectSerializedSequenceDefinition(obj);

            //Get the selected tree node.
            SequenceNode node = (SequenceNode)m_nodes[treeIndex];
            // Pasting onto the Routines group only accepts routines, shared properties, inline
            // flow controls named "Shared.*", and empty standard flow controls. The paste also
            // needs at least one routine or shared property.
            if ((node.SeqItem == null) && (node.Name == Routines))
            {
                SequenceDefinition definition = 
                   Host.Definition.Builder.DeserializeSequenceDefinition(serialString);
                if ((definition == null) || (definition.FlowControls == null))
                {
                    return false;
                }

                //Only routines and properties or scoped properties  go in the Routines group node.
                bool routinePresent = false;
                foreach (FlowControlDefinition fcDefinition in definition.FlowControls)
                {
                    switch (fcDefinition.Use)
                    {
                        case FlowControlUse.Inline:
                            if (!fcDefinition.Name.StartsWith("Shared."))
                            {
                                return false;
                            }
                            break;
                        case FlowControlUse.Shared:
                        case FlowControlUse.External:
                            routinePresent = true;
                            break;
                        case FlowControlUse.Standard:
                            //this one's used in main or initialize
                            foreach (NamedItemList itemList in fcDefinition.ItemLists)
                            {
                                // A standard flow control that has items belongs to Initialize or
                                // Main, so it cannot be pasted under Routines.
                                if (itemList.Items.Count > 0)
                                {
                                    return false;
                                }
                            }
                            break;
                    }
                }

                foreach (PropertyDefinition property in definition.Properties)
                {
                    if (property.FullName.StartsWith("Shared."))
                    {
                        routinePresent = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return routinePresent;
            }

            // The root accepts any serialized definition without further checks.
            if (node.SeqItem is SequenceDefinition)
            {
                return true;
            }
            else if (node.SeqItem is SequenceItemDefinition)
            {
                return Host.Definition.Builder.SequenceItem.IsSerializedDefinitionDataPresent(serialString);
            }
            else if (node.SeqItem is FlowControlDefinition)
            {
                //check for inline flowControls. 
                return Host.Definition.Builder.SequenceItem.IsSerializedDefinitionDataPresent(serialString);
            }
            else if (node.SeqItem is NamedItemList)
            {
                //check for sequence items.
                return Host.Definition.Builder.SequenceItem.IsSerializedDefinitionDataPresent(serialString);
            }
            else if (node.SeqItem is PropertyDefinition)
            {
                return Host.Definition.Builder.Property.IsSerializedDefinitionDataPresent(serialString);
            }
            else if (node.SeqItem is PropertyList)
            {
                return Host.Definition.Builder.Property.IsSerializedDefinitionDataPresent(serialString);
            }
            return false;
        }

        /// <summary>
        /// Checks whether the clipboard holds sequence data that can be merged at the tree node.
        /// </summary>
        /// <param name="treeIndex"></param>
        /// <returns></returns>
        public bool IsClipboardDataPresent(int treeIndex)
        {
            try
            {
                // Clipboard access can throw, for example when another process holds the clipboard
                // open. Any failure is reported as "no data".
                return IsDataObjectDataPresent(Clipboard.GetDataObject(), treeIndex);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a sequence definition containing the selected nodes.
        /// </summary>
        /// <returns></returns>
        public SequenceDefinition BuildSelectedSequenceDefinitionSubset()
        {
            // Create a subset seqDef
            if (m_nodes == null)
            {
                return null;
            }

            // The builder's subset is reset first, so earlier copies are not included.
            Host.Definition.Builder.DefinitionSubset.InitializeSubsetDefinition();

            foreach (SequenceNode node in m_nodes)
            {
                if (node.Selected == true)
                {
                    if (node.SeqItem is SequenceDefinition)
                    {
                        // A selected root copies the entire definition and returns at once. Other
                        // selections are ignored.
                        Host.Definition.Builder.DefinitionSubset.CopyAllProperties();
                        Host.Definition.Builder.DefinitionSubset.CopyAllFlowControls();
                        return Host.Definition.Builder.DefinitionSubset.Definition;
                    }
                    else if (node.SeqItem is FlowControlDefinition)
                    {
                        Host.Definition.Builder.DefinitionSubset.CopyFlowControl((FlowControlDefinition)node.SeqItem);
                    }
                    else if (node.SeqItem is NamedItemList)
                    {
                        NamedItemList itemList = (NamedItemList)node.SeqItem;
                        //NamedItemLists don't need to be Added.
                        foreach (SequenceItemDefinition item in itemList.Items)
                        {
                            Host.Definition.Builder.DefinitionSubset.CopySequenceItem(item);
                        }
                    }
                    else if (node.SeqItem is SequenceItemDefinition)
                    {
                        Host.Definition.Builder.DefinitionSubset.CopySequenceItem((SequenceItemDefinition)node.SeqItem);
                    }
                    else if (node.SeqItem is PropertyDefinition)
                    {
                        Host.Definition.Builder.DefinitionSubset.CopyProperty((PropertyDefinition)node.SeqItem);
                    }
                }
            }
            return Host.Definition.Builder.DefinitionSubset.Definition;
        }

        /// <summary>
        /// Determine the proper location of the object returned from merged.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="treeIndex"></param>
        /// <param name="doAddAfter"></param>
        public void MergeDataObject(IDataObject obj, int treeIndex, bool doAddAfter)
        {
            string serialString = GetDataObjectSerializedSequenceDefinition(obj);
            // A missing format produces an empty string, so nothing is merged.
            if (serialString.Length == 0)
            {
                return;
            }

            //Get the selected tree node.
            SequenceNode node = m_nodes[treeIndex];

            //First handle the entire routines collection and whole sequence case.
            if ((node.SeqItem == null && node.Name == Routines) || node.SeqItem is SequenceDefinition)
            {
                //Find the sequenceDefinition which is the top level node the selected node's collection.
                while (node.ParentID >= 0)
                {
                    node = m_nodes[node.ParentID];
                }

                this.Host.Definition.Builder.DefinitionSubset.MergeSubsetIntoParent(serialString);

                return;
            }

            //is it a case to add the items to a sequence item array?
            if (node.SeqItem == null)
            {
                //Find the parent of the last sibling.
                treeIndex--;
                doAddAfter = true;
                node = this.m_nodes[treeIndex];

                // If the previous node is also a placeholder, the code climbs toward the root. It
                // stops without merging if it reaches an inline flow-control item on the way.
                if (node.SeqItem == null)
                {
                    while (node.ParentID != -1)
                    {
                        if (node.SeqItem is FlowControlItemDefinition)
                        {
                            return;
                        }
                        treeIndex = node.ParentID;
                        node = m_nodes[treeIndex];
                    }
                }
            }
            //Can have a new FlowControlItemDefinition in a FlowControlDefinition.
            else if (node.SeqItem is FlowControlDefinition)
            {
                FlowControlDefinition flowcontrol = node.SeqItem as FlowControlDefinition;
                // Pasting on a routine inserts at the start of its first list.
                this.Host.Definition.Builder.SequenceItem.InsertSequenceItems(flowcontrol.Name,
                                                                             flowcontrol.ItemLists[0].Name,
                                                                             0,
                                                                             serialString);
                return;
            }
            //Can have new SequenceItems in an ItemList
            else if (node.SeqItem is NamedItemList)
            {
                NamedItemList list = node.SeqItem as NamedItemList;
                // Pasting on a named list appends to the end of that list.
                Host.Definition.Builder.SequenceItem.InsertSequenceItems(list.Parent.Name, 
                                         list.Name, 
                                         list.Items.Count, 
                                         serialString);
                return;
            }
            else if (node.SeqItem is SequenceItemDefinition)
            { 
				// Check for flow controls.
				if (IsInlineFlowControl(node))
				{
					// Adding after an inline flow control places items at the start of its first
					// list, the same as InsertSequenceItem does.
					if (doAddAfter)
					{
                            // Insert add after the items list within the flowcontrol
                            NamedItemList nil = GetNamedItemList(node);
                            this.Host.Definition.Builder.SequenceItem.InsertSequenceItems(nil.Parent.Name,
                                                                                         nil.Name,
                                                                                         0,
                                                                                         serialString);
                            return;
					}
				}

                //Add after/before for sequenceitems.
                string stringWhy2 = string.Empty;
                string stringWhy3 = string.Empty;
                int nonValidIndex = -1;
                //May need to back track in case for example when the user selected the last node.
                if (GetItemLocation(treeIndex, out stringWhy2, out stringWhy3, out nonValidIndex))
                {
                    if (doAddAfter)
                    {
                        nonValidIndex++;
                    }
                    Host.Definition.Builder.SequenceItem.InsertSequenceItems(stringWhy2,
                                                 stringWhy3,
                                                 nonValidIndex,
                                                 serialString);
                }
            }
            else if (node.SeqItem is PropertyList)
            {
                PropertyList pList = node.SeqItem as PropertyList;
                // Pasting on a variables group inserts at the start and uses that group's filter
                // as the scope.
                Host.Definition.Builder.Property.InsertProperties(0, serialString, pList.ViewFilter);
            }
            else if (node.SeqItem is PropertyDefinition)
            {
                PropertyDefinition property = node.SeqItem as PropertyDefinition;
                string propertyScope = string.Empty;
                // The scope is everything before the last dot. A name with no dot, or with a dot
                // only in the first position, gives the global scope.
                if (property.FullName.IndexOf('.') > 0)
                {
                    propertyScope = property.FullName.Substring(0, property.FullName.LastIndexOf('.'));
                }
                int propertyIndex = Host.Definition.Properties.IndexOf(property);
                if (doAddAfter)
                {
                    propertyIndex++;
                }
                Host.Definition.Builder.Property.InsertProperties(propertyIndex, serialString, propertyScope);
            }
        }

        private bool GetItemLocation(int treeIndex, out string flowcontrolName, out string listName, out int index)
        {
            flowcontrolName = string.Empty;
            listName = string.Empty;
            index = -1;

            SequenceNode sn = (SequenceNode)m_nodes[treeIndex];
            // The root item has no owning list.
            if (sn.ParentID == -1)
            {
                return false;
            }

            NamedItemList list = null;

            SequenceNode psn = m_nodes[sn.ParentID];
            if (psn.SeqItem is FlowControlDefinition)
            {
                flowcontrolName = ((FlowControlDefinition)psn.SeqItem).Name;
                list = ((FlowControlDefinition)psn.SeqItem).ItemLists[0];
                listName = list.Name;
            }
            else if (psn.SeqItem is NamedItemList)
            {
                list = psn.SeqItem as NamedItemList;
                flowcontrolName = list.Parent.Name;
                listName = list.Name;
            }
            else if (psn.SeqItem is FlowControlItemDefinition) //Adding items to routine node.
            {
                //Instead of looking up the name, we lookup the definition.
                FlowControlItemDefinition definition = (FlowControlItemDefinition)psn.SeqItem;
                FlowControlDefinition parent =
                    Host.Definition.Builder.FindReferenceDefinition(definition, definition.HostObject)
                        as FlowControlDefinition;
                if (parent != null)
                {
                    list = parent.ItemLists[0];
                    flowcontrolName = parent.Name;
                    listName = list.Name;
                }
                else
                {
                    return false;
                }
            }
            if (list == null)
            {
                return false;
            }

            for (int i = 0; i < list.Items.Count; i++)
            {
                if (list.Items[i] == sn.SeqItem)
                {
                    index = i;
                    break;
                }
            }

            if (index != -1)
            {
                return true;
            }
            return false;
        }

        private string GetDataObjectSerializedSequenceDefinition(IDataObject obj)
        {
            //Check arguments
            if (obj == null || !obj.GetDataPresent("Agilent.TMFramework.Sequencing.Design.SequenceDefinition"))
            {
                return string.Empty;
            }

            string serialString = (string)obj.GetData("Agilent.TMFramework.Sequencing.Design.SequenceDefinition");
            return serialString;
        }

        // Help Methods
        [DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpW", CharSet = CharSet.Unicode)]
        private static extern int HtmlHelp(int caller, string file, int command, string str);

        [DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpW", CharSet = CharSet.Unicode)]
        private static extern int HtmlHelp(int caller, String file, int command, int data);

        /// <summary>
        /// Perform context sensitive help.
        /// </summary>
        /// <param name="helpFile"></param>
        public static void ShowHelp(string helpFile)
        {
            if (File.Exists(helpFile))
            {
                // Command 0 asks the HTML Help control to display the file's default topic. A
                // caller of 0 means there is no owner window.
                HtmlHelp(0, helpFile, 0, 0);
            }
            else
            {
                MessageBox.Show(helpFile + " can not be found.\r\nPlease reinstall the product.", "Show Help Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Perform context sensitive help.
        /// </summary>
        /// <param name="helpFile"></param>
        /// <param name="htmlName"></param>
        public static void ShowHelp(string helpFile, string htmlName)
        {
            if (File.Exists(helpFile))
            {
                // With command 0 the string names the topic page inside the compiled help file to
                // open.
                HtmlHelp(0, helpFile, 0, htmlName);
            }
            else
            {
                MessageBox.Show(helpFile + " can not be found.\r\nPlease reinstall the product.", "Show Help Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
