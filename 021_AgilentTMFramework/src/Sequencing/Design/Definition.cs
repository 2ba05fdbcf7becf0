using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using Agilent.TMFramework.Sequencing;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
    // A simple membership class to for persistence
    /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition"]/*'/>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Definition : MarshalByRefObject, ISequenceSerializable, IUndo, IValidatable
    {
        // Constants
        /// <summary>
        /// The maximum size for a summary string.
        /// </summary>
        private const int c_summaryMax = 2000;

        /// <summary>
        /// Fallback element name written by GetObjectData and expected by SetObjectData; subclass
        /// constructors replace it, so a plain Definition reads and writes elements of this name.
        /// </summary>
        private const string s_definitionDefaultName = "Definition";
        private const string s_commentName = "Comment";

        /// <summary>
        /// Written by SerializeData and checked by CheckVersion on load. Raising it makes files
        /// saved from here unreadable by code that still expects the lower version, because
        /// CheckVersion rejects anything newer.
        /// </summary>
        private const int s_definitionSerializationVersion = 2;

        // Behavior objects
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.m_definitionChanged"]/*'/>
        protected string m_serializedName;

        // Event delegates
        private DefinitionChangeEventHandler m_definitionChangedHandler;

        // Member data
        private string m_comment = string.Empty;
        /// <summary>
        /// Created lazily by the UndoActionManager getter, so a fresh object holds no manager until
        /// one is asked for or assigned.
        /// </summary>
        private UndoActionManager m_undoActionManager = null;
        private bool m_allowUndo = true;
        /// <summary>
        /// Used internally to denote when we're deserializing.
        /// </summary>
        protected bool m_deserializing = false;
        /// <summary>
        /// Per-instance switch read by reference checks in subclasses; when false those checks
        /// return at once without looking anything up.
        /// </summary>
        private bool m_allowReferenceValidation = true;

        // Static members
		/// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.s_newerDataVersionRead"]/*'/>
		protected static bool s_newerDataVersionRead = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public Definition()
        {
            // Set only here; derived constructors run after this one and overwrite it with their
            // own element name.
            m_serializedName = s_definitionDefaultName;
        }

        /// <summary>
        /// Truncates the specified string until it is no longer than <see cref="c_summaryMax"/>
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.TruncateSummary"]/*'/>
        /// <remarks>
        /// This removes to the end of string, and appends "..." to the result.
        /// </remarks>
        protected string TruncateSummary(string summary)
        {
            // A null summary comes back as an empty string, so callers can always use the result
            // without a null check.
            if (summary == null)
            {
                summary = string.Empty;
            }
            // Strings of exactly c_summaryMax characters are returned unchanged; only longer ones
            // are cut.
            if (summary.Length > c_summaryMax)
            {
                // Keeps 1996 characters and appends three dots, so a 2500 character summary
                // becomes 1999 characters long, one under the limit.
                summary = summary.Substring(0, c_summaryMax - 4) + "...";
            }
            return summary;
        }

        /// <summary>
        /// Wired to return null, which says that this object will live forever. We remoted it
        /// out so it got a lifetime service; since everything else in the tree persists the object
        /// it returns, it'll go away just fine.
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.InitializeLifetimeService"]/*'/>
        public override object InitializeLifetimeService()
        {
            // A null lease keeps a remoted instance alive for as long as the process runs, so its
            // proxies do not expire between designer calls.
            return null;
        }


        /// <summary>
        /// Gets or sets a new comment.
        /// </summary>
        /// <value>The comment to be set.
        /// </value>
        /// <returns>The comment currently associated with this object.</returns>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.Comment"]/*'/>
        public virtual string Comment
        {
            get
            {
                return m_comment;
            }
            set
            {
                // Assigning the same text again records no undo step and raises no change event.
                if (m_comment != value)
                {
                    if (AllowUndo)
                    {
                        // Recorded before the field changes, so the undo action can capture the
                        // old value.
                        RegisterUndoAction(new PropertyUndoAction(this, s_commentName));
                    }
                    m_comment = value;
                    // Raised only after the field holds the new value, so listeners read the
                    // updated comment.
                    RaiseDefinitionChangeEvent();
                }
            }
        }

        /// <summary>
        /// The route to the UndoActionManager for our Undo interface.
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.UndoActionManager"]/*'/>
        [Browsable(false)]
        public virtual UndoActionManager UndoActionManager
        {
            get
            {
                // The first read creates a private manager, so the getter never returns null.
                if (m_undoActionManager == null)
                {
                    m_undoActionManager = new UndoActionManager();
                }
                return m_undoActionManager;
            }
            set
            {
                // Swapping in a different manager invalidates the old one so its recorded actions
                // can no longer be replayed against this object. Assigning null also invalidates
                // the current manager, and the next read then creates a fresh one.
                if ((value != m_undoActionManager) && (m_undoActionManager != null))
                {
                    m_undoActionManager.Invalidate();
                }
                m_undoActionManager = value;
            }
        }

        /// <summary>
        /// Gets or sets whether or not this object can successfully undo activities.
        /// </summary>
        /// <value><see langword="true"/> if the object supports undo; otherwise, <see langword="false"/>.</value>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.AllowUndo"]/*'/>
        [Browsable(false)]
        internal bool AllowUndo
        {
            get
            {
                return m_allowUndo;
            }
            set
            {
                m_allowUndo = value;
            }
        }

        /// <summary>
        /// Registers a new action for us.
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.RegisterCheckoutStateAction"]/*'/>
        protected void RegisterUndoAction(UndoAction action)
        {
            // An action is registered only when undo is allowed and the action reports it can
            // undo; every other non-null action is invalidated rather than silently dropped. Null
            // is ignored.
            if (AllowUndo && action != null && action.CanUndo)
            {
                UndoActionManager.RegisterUndoAction(action);
            }
            else if (action != null)
            {
                // this action can't undo, invalidate it!
                action.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the element name that is used since this object is serialized.
        /// </summary>
        /// <value>A <see cref="System.String"/> indiciating the name</value>
        /// <returns>A <see cref="System.String"/> indiciating the name</returns>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.SerializedName"]/*'/>
        [Browsable(false)]
        public string SerializedName
        {
            get
            {
                return m_serializedName;
            }
            set
            {
                m_serializedName = value;
            }
        }

        /// <summary>
        /// Write out the serialized data.
        /// </summary>
        /// <remarks>
        /// Intended to be overridden. 
        /// You must call the base class's <see cref="SerializeData"/> when you override this.
        /// </remarks>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.SerializeData"]/*'/>
        protected virtual void SerializeData(SequenceSerializer serializer)
        {
            // The version entry is written before any value so the reader can check it first.
            // Overrides add their own version under their own type name and must still call this
            // method.
            serializer.SetDataVersion(typeof(Definition).FullName, s_definitionSerializationVersion);

            // An empty or null comment is left out of the file, and on load a missing entry leaves
            // the comment empty.
            if (m_comment != string.Empty && m_comment != null)
            {
                serializer.AddValue(s_commentName, m_comment, false);
            }
        }

        /// <summary>
        /// Read and process the serialized data.
        /// </summary>
        /// <remarks>
        /// Intended to be overridden. 
        /// You must call the base class's <see cref="DeserializeData"/> when you override this.
        /// </remarks>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.DeserializeData"]/*'/>
        protected virtual void DeserializeData(SequenceSerializer serializer)
        {
            // Runs before any value is read, so a file from a newer format fails with an exception
            // instead of being read in part.
            CheckVersion(serializer, s_definitionSerializationVersion, typeof(Definition).FullName);
            
            if (serializer.Contains(s_commentName))
            {
                // Assigned to the field directly rather than through Comment, so loading records
                // no undo step and raises no change event.
                m_comment = serializer.GetString(s_commentName);
            }
        }

        /// <summary>
        /// Read and process the serialized attribute data.
        /// </summary>
        /// <remarks>
        /// Intended to be overridden. 
        /// You must call the base class's <see cref="DeserializeAttributes"/> when you override this.
        /// </remarks>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.DeserializeAttributes"]/*'/>
        protected virtual void DeserializeAttributes(SequenceSerializer serializer)
        {
            // Attributes are read before the element data, so the version check here is the first
            // one a load meets.
            CheckVersion(serializer, s_definitionSerializationVersion, typeof(Definition).FullName);
        }
        
        /// <summary>
        /// Ensures that the data version of the given type id is known and
        /// not newer than the expected version.
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.CheckVersion"]/*'/>
        /// <param name="expectedVersion">The maximum expected data version.</param>
        /// <param name="typeId">The value type id.</param>
        /// <returns>The value's data version.</returns>
        protected int CheckVersion(SequenceSerializer serializer, int expectedVersion, string typeId)
        {
            // A result of -1 is treated as "no version recorded for this type"; both that case and
            // a version above expectedVersion throw ArgumentException. Older versions are returned
            // so callers can convert legacy data.
            int version = serializer.GetDataVersion(typeId);
            if (version == -1)
            {
                throw new ArgumentException(SR.GetString("DataVersionUnrecognized", version, typeId));
            }
            else if (version > expectedVersion)
            {
                throw new ArgumentException(SR.GetString("DataVersionUnrecognized", version, typeId));
            }

            return version;
        }

        /// <summary>
        /// Writes object data into the given serializer.
        /// </summary>
        /// <remarks>
        /// You must call <see cref="Definition.SerializeData"/> from your <see cref="Definition.GetObjectData"/>.
        /// </remarks>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.GetObjectData"]/*'/>
        public void GetObjectData(SequenceSerializer serializer, StreamingContext context)
        {
            // Every value SerializeData adds is nested inside an element named after
            // m_serializedName; the Start and Stop calls must stay paired.
            serializer.StartAddValue(m_serializedName);

            SerializeData(serializer);

            serializer.StopAddValue(m_serializedName);
        }

        /// <summary>
        /// Reads the given serializer and initializes this object with data from the serializer.
        /// </summary>
        /// <remarks>
        /// You must call <see cref="Definition.DeserializeData"/> from your <see cref="Definition.SetObjectData"/>.
        /// </remarks>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.SetObjectData"]/*'/>
        public void SetObjectData(SequenceSerializer serializer, StreamingContext context)
        {
            // The flag is cleared in finally so a failed load does not leave the object reporting
            // that it is still deserializing.
            try
            {
                m_deserializing = true;

                // Attributes come before StartGetValue, so they are read from the element's
                // opening tag before descending into its content.
                DeserializeAttributes(serializer);

                // Must use the same name GetObjectData wrote; a subclass whose constructor sets
                // another name cannot read elements saved under the old name.
                serializer.StartGetValue(m_serializedName);

                DeserializeData(serializer);

                serializer.StopGetValue(m_serializedName);
            }
            finally
            {
                m_deserializing = false;
            }
        }

        /// <summary>
        /// This function handles when a child is changed. Child must register for this
        /// event for this to get called.
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.OnChildChanged"]/*'/>
        public virtual void OnChildChanged(object sender, DefinitionChangeEventArgs data)
        {
            // With no subscribers, changes from children are not passed further up the tree.
            if (m_definitionChangedHandler != null)
            {
                // A property change inside a child reaches this object's listeners as ChildChange.
                // Other codes, such as ChildAdd and ChildRemove, pass up unchanged, and the
                // originally changed definition is kept as the payload.
                if (data.ChangeCode == ChangeCode.PropertyChange)
                {
                    // inside a child it's a child change code
                    RaiseDefinitionChangeEvent(ChangeCode.ChildChange, data.DefinitionChanged);
                }
                else
                {
                    RaiseDefinitionChangeEvent(data.ChangeCode, data.DefinitionChanged);
                }
            }
        }

        /// <summary>
        /// Raises the ChildAdd event for the given child
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.AddChangeMonitoredChild"]/*'/>
        protected void AddChangeMonitoredChild(Definition child)
        {
            // Subscribes to the child first, then reports ChildAdd with the child as payload.
            RegisterForChildChanges(child);
            if (m_definitionChangedHandler != null)
                m_definitionChangedHandler(this, new DefinitionChangeEventArgs(child, ChangeCode.ChildAdd));
        }

        /// <summary>
        /// Raises the ChildRemove event for the given child
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.RemoveChangeMonitoredChild"]/*'/>
        protected void RemoveChangeMonitoredChild(Definition child)
        {
            // Unsubscribes first so nothing the child raises later reaches this object, then
            // reports ChildRemove.
            UnregisterForChildChanges(child);
            if (m_definitionChangedHandler != null)
                m_definitionChangedHandler(this, new DefinitionChangeEventArgs(child, ChangeCode.ChildRemove));
        }

        /// <summary>
        /// Register for child events
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.RegisterForChildChanges"]/*'/>
        private void RegisterForChildChanges(Definition child)
        {
            // Every call adds one more subscription; registering the same child twice makes each
            // of its changes arrive twice.
            child.DefinitionChanged += new DefinitionChangeEventHandler(OnChildChanged);
        }

        /// <summary>
        /// Unregister for child events
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.UnregisterForChildChanges"]/*'/>
        private void UnregisterForChildChanges(Definition child)
        {
            // A new delegate built from the same target and method matches the earlier one, so
            // this removes one subscription.
            child.DefinitionChanged -= new DefinitionChangeEventHandler(OnChildChanged);
        }
        
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.m_definitionChanged"]/*'/>
        protected virtual void RaiseDefinitionChangeEvent()
        {
            // A change to this object's own property is reported as PropertyChange with itself as
            // the payload; a parent passes it upward as ChildChange.
            RaiseDefinitionChangeEvent(ChangeCode.PropertyChange, this);
        }

        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.m_definitionChanged"]/*'/>
        protected void RaiseDefinitionChangeEvent(ChangeCode change, Definition child)
        {
            // Does nothing when no one is subscribed.
            if (m_definitionChangedHandler != null)
                m_definitionChangedHandler(this, new DefinitionChangeEventArgs(child, change));
        }

        /// <summary>
        /// Occurs when a cooperating <see cref="Definition"/> instance  is changed.
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.m_definitionChanged"]/*'/>
        private event DefinitionChangeEventHandler m_definitionChanged
        {
            // Synchronized accessors lock on the instance; the public DefinitionChanged accessors
            // below change the same delegate without that lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_definitionChangedHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_definitionChangedHandler -= value; }
        }

        /// <summary>
        /// Occurs when a cooperating <see cref="Definition"/> instance  is changed.
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.DefinitionChanged"]/*'/>
        public event DefinitionChangeEventHandler DefinitionChanged
        {
            add
            {
                m_definitionChangedHandler += value;
            }
            remove
            {
                m_definitionChangedHandler -= value;
            }
        }

        /// <summary>
        /// Validates this instance's data.
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.Validate"]/*'/>
        /// <returns>A <see cref="ProblemList"/> if there are validation problems; otherwise, <see langword="null"/></returns>
        /// <remarks>
        /// Inheritors should try to do the best they can, and call their base class.
        /// <para>
        /// The return type shows several potential possibilities. One, <see langword="null"/> does
        /// not always indicate an error -- the object represented might not support
        /// validation, or might be in a positive state. Two, a ProblemList contains a list
        /// of Problem objects that might not necessarily be an error. So, while the actual
        /// validation might have encountered Exceptions, this function encapsulates the call
        /// for convenience.
        /// </para>
        /// </remarks>
        public virtual ProblemList Validate()
        {
            // By default, don't do any validation and return nothing.
            return null;
        }

        /// <summary>
        /// Gets or sets whether or not this instance performs validation with references.
        /// </summary>
        /// <include file='doc\Definition.cs.inc' path='docs/doc[@for="Definition.AllowReferenceValidation"]/*'/>
        [Browsable(false)]
        public bool AllowReferenceValidation
        {
            // Default is true.
            get { return m_allowReferenceValidation; }
            set { m_allowReferenceValidation = value; }
        }
    }
}
