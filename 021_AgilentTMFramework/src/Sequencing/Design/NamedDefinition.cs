using System;
using System.Text;
using System.ComponentModel;
using Agilent.TMFramework.Sequencing;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
    /// <summary>
    /// Provides descriptive metadata for named sequencing data constructs.
    /// </summary>
    /// <include file='doc\NamedDefinition.cs.inc' path='docs/doc[@for="NamedDefinition"]/*'/>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NamedDefinition : Definition, ISequenceSerializable
    {
        // Data constants
        /// <summary>
        /// The name of the name value.
        /// </summary>
        protected const string s_nameOfName = "name";

        /// <summary>
        /// The name of the TypeId value.
        /// </summary>
        public const string TypeIdName = "type";

        // Constants
        private const string s_namedDefinitionDefaultName = "NamedDefinition";
        /// <summary>
        /// Stored under the NamedDefinition type name, separately from the Definition version, so
        /// each level of the class chain carries its own format number.
        /// </summary>
        private const int s_namedDefinitionSerializationVersion = 2;

        // Member data
        private string m_name;
        private string m_typeId;
        /// <summary>
        /// Not written by SerializeData; owners set it when attaching children, and the FullName
        /// and validation logic depend on it.
        /// </summary>
        private NamedDefinition m_parent = null;

        /// <include file='doc\NamedDefinition.cs.inc' path='docs/doc[@for="NamedDefinition.NamedDefinition"]/*'/>
        public NamedDefinition()
        {
            // Replaces the element name set by the Definition constructor, which runs first.
            m_serializedName = s_namedDefinitionDefaultName;
        }

        /// <summary>
        /// Gets ow sets the parent for this object.
        /// </summary>
        /// <include file='doc\NamedDefinition.cs.inc' path='docs/doc[@for="NamedDefinition.Parent"]/*'/>
        [Browsable(false)]
        public NamedDefinition Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        /// <include file='doc\NamedDefinition.cs.inc' path='docs/doc[@for="NamedDefinition.Builder"]/*'/>
        [Browsable(false)]
        public SequenceDefinitionBuilder Builder
        {
            // Looked up on every read instead of cached, so the result follows the object's
            // current position in the tree.
            get { return SequenceDefinitionBuilder.GetBuilder(this); }
        }

        /// <summary>
        /// Gets or sets the name of the item.
        /// </summary>
        /// <include file='doc\NamedDefinition.cs.inc' path='docs/doc[@for="NamedDefinition.Name"]/*'/>
        [Description("Define a sequence-unique name for this element.")]
        public virtual string Name
        {
            get { return m_name; }
            set
            {
                // A null value is stored as an empty string and other values are trimmed, so " a "
                // and "a" count as the same name.
                string name = string.Empty;
                if (value != null)
                {
                    name = value.Trim();
                }

                // Comparison uses the trimmed value, so assigning the same name with extra spaces
                // records no undo step and raises no event.
                if (m_name != name)
                {
                    // Validated before the undo step is recorded, so a rejected name leaves no
                    // undo entry and does not change the field.
                    Validation.ValidateName(name);
                    if (AllowUndo)
                    {
                        RegisterUndoAction(new PropertyUndoAction(this, "Name"));
                    }
                    m_name = name;
                    RaiseDefinitionChangeEvent();
                }
            }
        }

        /// <summary>
        /// Returns the fully qualified name of this element. Components are dot preceded.
        /// </summary>
        /// <include file='doc\NamedDefinition.cs.inc' path='docs/doc[@for="NamedDefinition.FullName"]/*'/>
        /// <remarks>
        /// The name is built by walking the parent links. A property or step defined directly
        /// in the sequence is just the simple name, but if it is below a <see cref="LoopDefinition"/>,
        /// or a <see cref="BranchDefinition"/>, then the name is the concatenation of all the objects to
        /// one of those definitions, or to linkedsteps or linkedunits.
        /// <para>
        /// So, if an item step is directly in the sequence, you'll get what you see onscreen.
        /// If it is within a loop or whatever, the reference produced will be:
        /// <c>ancestorName.secondName.firstName</c> where the first name in the list is the
        /// ancestor of type Loop or Branch, the next is the child of that Loop/Branch, etc.
        /// </para>
        /// </remarks>
        public string FullName
        {
            get
            {
                // so long as it's not a MainSequence
                if ((this is PropertyDefinition) || (this is FlowControlDefinition))
                {
                    // Property and flow-control definitions return their own name without any
                    // parent prefix.
                    return m_name;
                }

                StringBuilder retVal = new StringBuilder();
                retVal.Append(m_name);
                NamedDefinition current = Parent;
                // Walks upward, adding each ancestor's name to the front with a dot between them.
                // Example: step "s" under "body" under loop "L" gives "L.body.s".
                while (current != null)
                {
                    // skip over "Items" named collections
                    if (current is NamedItemList && current.Name == "Items")
                    {
                        current = current.Parent;
                        continue;
                    }

                    // in the unnamed loop it's OK to have no name
                    if ((current.Name != null) && (current.Name.Length > 0))
                    {
                        // No dot is added when the text so far is empty, so an unnamed item does
                        // not begin with a dot.
                        if (retVal.Length > 0)
                        {
                            retVal.Insert(0, '.');
                        }
                        retVal.Insert(0, current.Name);
                    }

                    // The walk stops after adding the first property or flow-control ancestor, so
                    // ancestors above it never appear in the name.
                    if ((current is PropertyDefinition) || (current is FlowControlDefinition))
                    {
                        break;
                    }

                    current = current.Parent;
                }

                return retVal.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the interface Full type that supports this sequence element 
        /// definition. Typically this type is the <see cref="SequenceItem"/> unless:<br/>
        /// a. the sequence item is using a flow control definition, where .
        /// </summary>
        /// <include file='doc\NamedDefinition.cs.inc' path='docs/doc[@for="NamedDefinition.TypeId"]/*'/>
        [Browsable(false)]
        [Description("Define the full type name, including the namespace."), DefaultValue("")]
        public virtual string TypeId
        {
            get { return m_typeId; }
            set
            {
                // Trimmed and null-to-empty like Name, so comparison and validation see the
                // normalised value.
                string typeId = string.Empty;
                if (value != null)
                {
                    typeId = value.Trim();
                }

                if (m_typeId != typeId)
                {
                    // Throws before the undo step is recorded and before the field changes, so an
                    // invalid type id leaves the object untouched.
                    Validation.ValidateTypeId(typeId);
                    if (AllowUndo)
                    {
                        RegisterUndoAction(new PropertyUndoAction(this, "TypeId"));
                    }
                    m_typeId = typeId;
                    RaiseDefinitionChangeEvent();
                }
            }
        }

        /// <summary>
        /// Determines the <see cref="SequenceContentKind"/> for this object.
        /// </summary>
        /// <include file='doc\NamedDefinition.cs.inc' path='docs/doc[@for="NamedDefinition.ContentKind"]/*'/>
        [Browsable(false)]
        public virtual SequenceContentKind ContentKind
        {
            get
            {
                // Try extracting the child's metadata
                try
                {
                    // Any exception from the lookup is swallowed and the property returns null, so
                    // callers must handle null.
                    return SequenceHost.FindSequenceContentKind(GetType().FullName, TypeId, string.Empty);
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Overridden, stores the ref to the highest undo action manager in the definition
        /// tree.
        /// </summary>
        /// <remarks>
        /// This allows undo actions registered from anywhere in the definition object model
        /// to be registered correctly (i.e. don't register against individual definition
        /// members, because the object model swapping code doesn't really support
        /// undo action manager swapping.
        /// </remarks>
        /// <include file='doc\NamedDefinition.cs.inc' path='docs/doc[@for="NamedDefinition.UndoActionManager"]/*'/>
        [Browsable(false)]
        public override UndoActionManager UndoActionManager
        {
            get
            {
                // The sequence definition itself keeps its own manager; every other object uses
                // the manager at the root of its tree.
                if (SequenceDefinitionBuilder.IsSequenceDefinition(this))
                {
                    // this is a step or other sequence def.
                    return base.UndoActionManager;
                }

                // Clears any local manager before returning the root one, so only one manager is
                // in use across the tree.
                UndoActionManager retVal = SequenceDefinitionBuilder.GetRootUndoActionManager(this);
                if (retVal != null)
                {
                    // make sure there's never a UM floating around here, we don't
                    // want it to be serialized out.
                    base.UndoActionManager = null;
                    return retVal;
                }
                else
                {
                    return base.UndoActionManager;
                }
            }
            set
            {
                SequenceDefinitionBuilder builder = Builder;
                // Assignments are ignored once the object belongs to a tree that has a root
                // sequence definition; only a detached object keeps the value given.
                if ((builder == null) || (builder.GetRootSequenceDefinition() == null))
                {
                    base.UndoActionManager = value;
                }
            }
        }

        /// <include file='doc\NamedDefinition.cs.inc' path='docs/doc[@for="NamedDefinition.SerializeData"]/*'/>
        protected override void SerializeData(SequenceSerializer serializer)
        {
            // Serialize our own data.
            serializer.SetDataVersion(typeof(NamedDefinition).FullName, s_namedDefinitionSerializationVersion);
          
            // Empty names and type ids are not written; on load a missing name becomes empty and a
            // missing type id leaves the field unchanged.
            if (m_name != null && m_name.Length > 0)
            {
                // The last argument true puts these values on the element's opening tag, which is
                // why DeserializeAttributes reads them rather than DeserializeData.
                serializer.AddValue(s_nameOfName, m_name, true);
            }

            if (m_typeId != null && m_typeId.Length > 0)
            {
                serializer.AddValue(TypeIdName, m_typeId, true);
            }
            
            // Handle the base class
            base.SerializeData(serializer);
        }

        /// <include file='doc\NamedDefinition.cs.inc' path='docs/doc[@for="NamedDefinition.DeserializeData"]/*'/>
        protected override void DeserializeData(SequenceSerializer serializer)
        {
            CheckVersion(serializer, s_namedDefinitionSerializationVersion, typeof(NamedDefinition).FullName);
            base.DeserializeData(serializer);
        }

        /// <include file='doc\NamedDefinition.cs.inc' path='docs/doc[@for="NamedDefinition.DeserializeAttributes"]/*'/>
        protected override void DeserializeAttributes(SequenceSerializer serializer)
        {
            // Namespace is cleared for attribute reading here and reset at the end of this method;
            // the two calls must stay paired.
            serializer.SetNameSpace("");

            int version = CheckVersion(serializer, s_namedDefinitionSerializationVersion, typeof(NamedDefinition).FullName);
            base.DeserializeAttributes(serializer);

            if (serializer.Contains(s_nameOfName))
            {
                // Assigned to fields directly, skipping the Name and TypeId setters, so loading
                // neither validates these values nor records undo steps.
                m_name = serializer.GetString(s_nameOfName);
            }
            else
            {
                m_name = string.Empty;
            }

            if (serializer.Contains(TypeIdName))
            {
                m_typeId = serializer.GetString(TypeIdName);
            }

            // Version 1 files may name types under the old namespace. Only a type id that begins
            // with it is rewritten: the prefix and its following dot are swapped for the current
            // namespace, and the rest of the id is kept.
            if (version == 1)
            {
                string oldNs = "Agilent.TMFramework.TMComponentModel.Sequencing";
                string currentNs = "Agilent.TMFramework.Sequencing";

                // We changed the namespaces of all our support classes. Sequences
                // that were serialized by old versions of things (say 1.0) may
                // use the old namespaces. Check the class and see if it uses
                // the Agilent.TMFramework.TMComponentModel.Sequencing namespace and if
                // so, use the current namespace.
                if ((m_typeId != null) && (m_typeId.IndexOf(oldNs) == 0))
                {
                    // Example: "Agilent.TMFramework.TMComponentModel.Sequencing.Foo" becomes
                    // "Agilent.TMFramework.Sequencing.Foo".
                    m_typeId = string.Format("{0}.{1}", currentNs,
                        m_typeId.Substring(oldNs.Length + 1));
                }
            }

            serializer.ClearNameSpace("");
        }

        /// <summary>
        /// Overridden to make sure the element gets initialized and is correctly
        /// established.
        /// </summary>
        /// <include file='doc\NamedDefinition.cs.inc' path='docs/doc[@for="NamedDefinition.Validate"]/*'/>
        public override ProblemList Validate()
        {
            ProblemList problems = base.Validate();

            // Each check is caught on its own, so a bad name and a bad type id are both reported
            // rather than stopping at the first.
            try
            {
                if ((m_name != null) && (m_name.Length > 0))
                {
                    Validation.ValidateName(m_name);
                }
            }
            catch (Exception ex)
            {
                Problem prob = new ProblemExceptionWrapper(new ProblemLocation("Name", ProblemIdKind.Property), ex);
                // The hint uses the full dotted path so the problem can be found inside nested
                // loops and branches.
                prob.LocationHint = FullName + ".Name";
                Problem.Add(ref problems, prob);
            }

            try
            {
                if ((m_typeId != null) && (m_typeId.Length > 0))
                {
                    Validation.ValidateTypeId(m_typeId);
                }
            }
            catch (Exception ex)
            {
                Problem prob = new ProblemExceptionWrapper(new ProblemLocation("TypeId", ProblemIdKind.Property), ex);
                prob.LocationHint = FullName + ".TypeId";
                Problem.Add(ref problems, prob);
            }

            return problems;
        }
    }
}
