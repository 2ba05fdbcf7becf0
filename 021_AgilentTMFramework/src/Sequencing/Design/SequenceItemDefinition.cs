using System;
using System.Text;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using Agilent.TMFramework.Sequencing;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
    /// <summary>
    /// Defines a sequence item.
    /// </summary>
    /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition"]/*'/>
    public class SequenceItemDefinition : NamedDefinition, ISequenceSerializable
    {
        /// <summary>
        /// Elements for sequence items are read and written under this name.
        /// </summary>
        private const string s_sequenceItemDefinitionDefaultName = "Item";
        private const int s_sequenceItemDefinitionVersion = 2;
        private const string s_reportingNameName = "ReportingName";
        private const string s_breakName = "Break";
        private const string s_enabledName = "Enabled";
        private const string s_sequencedObjectName = "SequencedObject";
        private const string s_methodCallName = "MethodCall";
        private const string s_propertyName = "Property";

        // member data
        private MethodCallDefinition m_methodCall;
        private NamedValueList m_properties;
        /// <summary>
        /// Starts empty rather than null; SerializeData writes it only when it is neither null nor empty.
        /// </summary>
        private string m_reportingName = string.Empty;
        private bool m_breakEnabled = false;
        /// <summary>
        /// Items are enabled by default; only a disabled item writes the flag to the file.
        /// </summary>
        private bool m_enabled = true;
        /// <summary>
        /// Starts empty; the setter and the loader store whatever they are given.
        /// </summary>
        private string m_hostObject = string.Empty;
        /// <summary>
        /// Set only by CreateItemRuntime and never written to the file.
        /// </summary>
        private SequenceItemRuntime m_itemRuntime;
        
        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.SequenceItemDefinition"]/*'/>
        public SequenceItemDefinition()
        {
            m_serializedName = s_sequenceItemDefinitionDefaultName;
        }

        /// <summary>
        /// Provides a summary string.
        /// </summary>
        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.ToString"]/*'/>
        public override string ToString()
        {
            // With no method call the summary is empty; otherwise it is the call's text cut to
            // c_summaryMax.
            if (m_methodCall == null)
            {
                return string.Empty;
            }
            return TruncateSummary(m_methodCall.ToString());
        }

        /// <summary>
        /// Gets or sets the reporting name of this method call.
        /// </summary>
        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.ReportingName"]/*'/>
        [Description("Define the unique name for reporting results."), DefaultValue("")]
        public string ReportingName
        {
            get
            {
                return m_reportingName;
            }
            set
            {
                if (m_reportingName != value)
                {
                    if (AllowUndo)
                    {
                        RegisterUndoAction(new PropertyUndoAction(this, s_reportingNameName));
                    }
                    m_reportingName = value;
                    RaiseDefinitionChangeEvent();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether or not a break will be thrown for this method call.
        /// </summary>
        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.BreakEnabled"]/*'/>
        [DefaultValue(false), Category("Control")]
        public bool BreakEnabled
        {
            get
            {
                return m_breakEnabled;
            }
            set
            {
                if (m_breakEnabled != value)
                {
                    if (AllowUndo)
                    {
                        RegisterUndoAction(new PropertyUndoAction(this, "BreakEnabled"));
                    }
                    // The definition field changes first, then the live runtime is updated, so a
                    // breakpoint toggled during a run takes effect at once.
                    m_breakEnabled = value;

                    // Now set the runtime.
                    if (m_itemRuntime != null)
                    {
                        m_itemRuntime.BreakEnabled = value;

                        // While the runtime root is executing, no change event is raised, so
                        // listeners are not triggered mid-run. The undo step above is still
                        // recorded.
                        if ((m_itemRuntime.RuntimeRoot != null) && (m_itemRuntime.RuntimeRoot.IsExecuting()))
                        {
                            // Midrun; don't cause any validation by raising definition
                            // change event.
                            return;
                        }
                    }

                    RaiseDefinitionChangeEvent();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether or not this expression is executed at runtime.
        /// </summary>
        /// <remarks>
        /// When in design mode, the items are created, but the design database produces a blank 
        /// step which is not added to the sequencing runtime design.
        /// <para>When at runtime, the runtime merely skips executing these method calls if the flag is not set.
        /// </para>
        /// </remarks>
        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.Enabled"]/*'/>
        [DefaultValue(true), Category("Control")]
        public bool Enabled
        {
            get
            {
                return m_enabled;
            }
            set
            {
                if (m_enabled != value)
                {
                    if (AllowUndo)
                    {
                        RegisterUndoAction(new PropertyUndoAction(this, s_enabledName));
                    }
                    m_enabled = value;
                    RaiseDefinitionChangeEvent();
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the Host Object containing the method to call
        /// </summary>
        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.HostObject"]/*'/>
        [XmlElement(s_sequencedObjectName), Description("Define the name of the object containing the Method, if any."),
        Category("Call"), DefaultValue("")]
        public string HostObject
        {
            get
            {
                return m_hostObject;
            }
            set
            {
                string hostObject = string.Empty;
                if (value != null)
                {
                    hostObject = value.Trim();
                }

                if (m_hostObject != hostObject)
                {
                    // Reference check runs before the undo step is recorded, so an unresolvable
                    // host name is rejected without changing anything.
                    ValidateHostObject(hostObject);

                    if (AllowUndo)
                    {
                        RegisterUndoAction(new PropertyUndoAction(this, "HostObject"));
                    }

                    m_hostObject = hostObject;
                    RaiseDefinitionChangeEvent();
                }
            }
        }

        /// <summary>
        /// Gets or sets the definition of the method to call for this sequence item.
        /// </summary>
        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.MethodCall"]/*'/>
        [Description("Define the Method call this sequence item should make."),
        Category("Call")]
        public virtual MethodCallDefinition MethodCall
        {
            get
            {
                return m_methodCall;
            }
            set
            {
                // Both null, or a value that Equals the current one, counts as no change and
                // leaves undo and events alone.
                if ((m_methodCall == null) && (value == null))
                {
                    return;
                }
                else if ((m_methodCall != null) && (m_methodCall.Equals(value)))
                {
                    return;
                }

                if (value != null)
                {
                    // Any problem returned by Validate is fatal here, including ones that are not
                    // errors.
                    ProblemList problems = value.Validate();
                    if (problems != null)
                    {
                        throw new ArgumentException(Validation.ProblemsDescription(problems));
                    }
                }

                if (AllowUndo)
                {
                    RegisterUndoAction(new PropertyUndoAction(this, s_methodCallName));
                }

                // Unsubscribes from the old call before replacing it, so a detached call no longer
                // raises changes through this item.
                if (m_methodCall != null)
                {
                    RemoveChangeMonitoredChild(m_methodCall);
                }
                m_methodCall = value;
                if (m_methodCall != null)
                {
                    // Parent is set before subscribing, so the call's FullName and reference
                    // checks resolve through this item.
                    m_methodCall.Parent = this;
                    AddChangeMonitoredChild(m_methodCall);
                }
                RaiseDefinitionChangeEvent();
            }
        }

        /// <summary>
        /// Gets or sets override parameter values for a method call.
        /// </summary>
        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.Properties"]/*'/>
        [Description("Define override values for HostObject Properties."),
        Category("Call"), XmlElement(s_propertyName),
        TypeConverter(typeof(ExpandableObjectConverter))]
        public NamedValueList Properties
        {
            get
            {
                return m_properties;
            }
            set
            {
                if ((m_properties == null) && (value == null))
                {
                    return;
                }
                else if ((m_properties != null) && (m_properties.Equals(value)))
                {
                    return;
                }

                // Runs before the undo step and before the field changes, so a rejected list
                // leaves the item unchanged.
                ValidateProperties(value);

                if (AllowUndo)
                {
                    RegisterUndoAction(new PropertyUndoAction(this, "Properties"));
                }

                if (m_properties != null)
                {
                    // Subscribed directly rather than through AddChangeMonitoredChild, so swapping
                    // lists raises no ChildAdd or ChildRemove event.
                    m_properties.DefinitionChanged -= new DefinitionChangeEventHandler(OnChildChanged);
                }
                m_properties = value;
                if (m_properties != null)
                {
                    m_properties.Parent = this;
                    m_properties.DefinitionChanged += new DefinitionChangeEventHandler(OnChildChanged);
                }
                RaiseDefinitionChangeEvent();
            }
        }

        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.ContentKind"]/*'/>
        [Browsable(false)]
        public override SequenceContentKind ContentKind
        {
            get
            {
                // Try extracting the child's metadata
                try
                {
                    string typeId = TypeId;
                    SequenceContentKind retVal = null;

                    // With no type id the lookup uses the default runtime type name.
                    if (TypeId == null || TypeId.Length == 0)
                    {
                        typeId = typeof(SequenceItemRuntime).FullName;
                    }

                    retVal = SequenceHost.FindSequenceContentKind(GetType().FullName, typeId, string.Empty);

                    // We now have to attempt to resolve the HostObject for this definition
                    // to see if it points to a Type with a custom runtime

                    if (retVal != null)
                    {
                        // We got something from the host with only one item, return what we have
                        return retVal;
                    }

                    Type referenceType;

                    if (Builder != null)
                    {
                        referenceType = Builder.FindReferenceType(this, HostObject);

                        if (referenceType != null)
                        {
                            retVal = SequenceHost.FindSequenceContentKind(GetType().FullName, typeId, referenceType.FullName);
                        }
                    }

                    return retVal;
                }
                catch
                {
                    // Any failure, including one from Builder lookups, makes the property return
                    // null.
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the runtime object associated with this definition.
        /// </summary>
        /// <remarks>
        /// This may be <see langword="null"/> if the runtime hasn't yet
        /// been created.
        /// </remarks>
        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.ItemRuntime"]/*'/>
        public virtual SequenceItemRuntime ItemRuntime
        {
            get
            {
                return m_itemRuntime;
            }
        }

        /// <summary>
        /// Creates a new <see cref="SequenceItemRuntime"/> depending
        /// on the <see cref="NamedDefinition.TypeId"/>
        /// </summary>
        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.CreateItemRuntime"]/*'/>
        public virtual SequenceItemRuntime CreateItemRuntime()
        {
            // Cleared first so a previous runtime is never returned after a failed or changed
            // lookup.
            m_itemRuntime = null;

            // Instantiate a runtime if its ID is specified. If we have coupling to 
            // a given type, use that, otherwise, use the default.
            if (TypeId != null && TypeId.Length > 0)
            {
                Type instanceType = SequenceDefinition.GetType(TypeId);

                // A type id that does not resolve or does not derive from SequenceItemRuntime
                // falls back to the base runtime instead of failing.
                if (instanceType != null && instanceType.IsSubclassOf(typeof(SequenceItemRuntime)))
                {
                    // The runtime type must have a public parameterless constructor; otherwise
                    // Activator throws and the exception leaves this method.
                    this.m_itemRuntime = (SequenceItemRuntime)Activator.CreateInstance(instanceType);
                }
            }

            if (m_itemRuntime == null)
            {
                this.m_itemRuntime = new SequenceItemRuntime();
            }
            return m_itemRuntime;
        }

        /// <summary>
        /// Determines whether or not the methodcall can be updated to its current
        /// version.
        /// </summary>
        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.CanUpdateMethodCall"]/*'/>
        public virtual bool CanUpdateMethodCall()
        {
            // If we don't have a method call def, we can't update.
            if (MethodCall == null)
            {
                return false;
            }

            // If the interface id does not resolve, contentType is null and the signature check
            // below is expected to fail, sending the method to the fallback lookup.
            Type contentType = SequenceDefinition.GetType(MethodCall.InterfaceId);

            // If we can validate, we already have a valid reference, disable.
            try
            {
                // A signature that still validates means there is nothing to update, so this
                // returns false.
                MethodCallDefinition.ValidateMethodSignature(contentType, this.MethodCall);
                return false;
            }
            catch
            {
                // Ignore the exception and try to update.
            }

            // Get method info
            MethodInfo methodInfo = MethodCallDefinition.GetMethodInfo(contentType, MethodCall.MethodName, null);

            if (methodInfo != null)
            {
                return true;
            }

            // Nope, we can't do the job.
            return false;
        }

        /// <summary>
        /// Gets the runtime call definition from the existing MethodCall property,
        /// and refreshes it with the current method listed in the system.
        /// </summary>
        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.UpdateMethodCall"]/*'/>
        /// <returns><see langord="true"/>if the call was updated; otherwise <see langword="false"/></returns>
        /// <remarks>
        /// This should be called when the designer determines that the method called
        /// as a result of this sequence item has been renamed, or had its signature
        /// changed.
        /// </remarks>
        public virtual bool UpdateMethodCall()
        {
            // Builder is required because the new call is created through its SequenceItem.
            if (MethodCall == null || Builder == null)
            {
                return false;
            }

            Type contentType;
            MethodInfo methodInfo;
            MethodCallDefinition current;
            MethodCallDefinition blank;

            try
            {
                // Get the content type; this is the interfaceId (i.e. the item id).
                contentType = SequenceDefinition.GetType(MethodCall.InterfaceId);

                // Get the method info for our method name.
                methodInfo = MethodCallDefinition.GetMethodInfo(contentType, MethodCall.MethodName, null);

                // If this blows up, we just bail right here.

                // Get our current method call.
                current = this.MethodCall;

                // Get a methodcall definition from the blank method.
                blank = Builder.SequenceItem.CreateMethodCallDefinition(MethodCall.InterfaceId, methodInfo, methodInfo.ReturnType);

                // Now, go and copy the full definition of the blank, substituting
                // args from the existing call with ones from the blank call, 
                // according to <name, type> matches.
                // We don't want any zombie values laying around in redundant
                // parameters.

                foreach (NamedValue blankArg in blank.Parameters)
                {
                    // A value is carried over only when both the parameter name and its type id
                    // match the new signature. Parameters that were removed are dropped, and new
                    // ones keep their defaults.
                    NamedValue curArg = current.Parameters.Find(blankArg.Name) as NamedValue;
                    if (curArg != null && curArg.TypeId == blankArg.TypeId)
                    {
                        // Argument names and type matched. Install the value
                        // from the original method call.

                        if (curArg.GetValue() == null || curArg.Kind == TextKind.NullValue)
                        {
                            blankArg.SetValue(null);
                        }
                        else
                        {
                            // The value is copied as text, so the new parameter parses it again
                            // for its own type.
                            blankArg.Text = curArg.Text;
                        }
                    }

                    // Else, we didn't find a matched parameter, so
                    // we leave satisfied with the default value we
                    // got from our new method call.
                }

                // Now store the method call definition
                MethodCall = blank;

                // Any exception in the rebuild, including a failed lookup, is swallowed and
                // reported as false.
                return true;
            }
            catch
            {
            }
            return false;
        }

        #region ISequenceSerializable Members

        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.SerializeData"]/*'/>
        protected override void SerializeData(SequenceSerializer serializer)
        {
            // This class's version is written first, then the base class adds the name, type id
            // and comment.
            serializer.SetDataVersion(typeof(SequenceItemDefinition).FullName, s_sequenceItemDefinitionVersion);

            // Handle our base's stuff.
            base.SerializeData(serializer);

            // Only non-default values are written: a reporting name when not empty, Break only
            // when true, Enabled only when false.
            if (m_reportingName != null && m_reportingName.Length > 0)
            {
                serializer.AddValue(s_reportingNameName, m_reportingName, false);
            }
            if (m_breakEnabled)
            {
                serializer.AddValue(s_breakName, m_breakEnabled, false);
            }
            if (!m_enabled)
            {
                serializer.AddValue(s_enabledName, m_enabled, false);
            }

            // Always written, even when empty, because DeserializeData reads it without checking
            // that it is present.
            serializer.AddValue(s_sequencedObjectName, m_hostObject, false);

            if (m_methodCall != null)
            {
                serializer.AddValue(s_methodCallName, m_methodCall, false);
            }

            if (m_properties != null)
            {
                // Each property is its own repeated element, which the loader reads back one at a
                // time until none are left.
                foreach (NamedValue value in m_properties)
                {
                    serializer.AddValue(s_propertyName, value, false);
                }
            }
        }

        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.DeserializeData"]/*'/>
        protected override void DeserializeData(SequenceSerializer serializer)
        {
            CheckVersion(serializer, s_sequenceItemDefinitionVersion, typeof(SequenceItemDefinition).FullName);

            // get base's stuff fist
            base.DeserializeData(serializer);

            // Do this guy.
            if (serializer.Contains(s_reportingNameName))
            {
                m_reportingName = serializer.GetString(s_reportingNameName);
            }
            if (serializer.Contains(s_breakName))
            {
                m_breakEnabled = serializer.GetBoolean(s_breakName);
            }
            if (serializer.Contains(s_enabledName))
            {
                m_enabled = serializer.GetBoolean(s_enabledName);
            }

            // Allow Sequence Items to not have a host, so don't check
            // for containment of SequencedObject
            m_hostObject = serializer.GetString(s_sequencedObjectName);

            // "Callee" is an older element name for the method call. If both appear, MethodCall is
            // read second and wins.
            if (serializer.Contains("Callee"))
            {
                m_methodCall = (MethodCallDefinition)serializer.GetValue("Callee", typeof(MethodCallDefinition));
            }
            if (serializer.Contains(s_methodCallName))
            {
                m_methodCall = (MethodCallDefinition)serializer.GetValue(s_methodCallName, typeof(MethodCallDefinition));
            }

            if (m_methodCall != null)
            {
                m_methodCall.Parent = this;
                // Same wiring as the MethodCall setter, but without validation or an undo step
                // during loading.
                AddChangeMonitoredChild(m_methodCall);
            }

            // A list is always created on load, even with no properties, so Properties is never
            // null after deserializing.
            m_properties = new NamedValueList();
            m_properties.Parent = this;
            // Each GetValue is expected to consume one Property element, which is what lets this
            // loop end.
            while (serializer.Contains(s_propertyName))
            {
                NamedValue namedVal = (NamedValue)serializer.GetValue(s_propertyName, typeof(NamedValue));
                m_properties.Add(namedVal);
            }
            m_properties.DefinitionChanged += new DefinitionChangeEventHandler(OnChildChanged);
        }

        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.DeserializeAttributes"]/*'/>
        protected override void DeserializeAttributes(SequenceSerializer serializer)
        {
            // Item attributes are checked against this class's version before the base reads the
            // name and type id.
            CheckVersion(serializer, s_sequenceItemDefinitionVersion, typeof(SequenceItemDefinition).FullName);

            // strip up base's attributes
            base.DeserializeAttributes(serializer);
        }

        /// <include file='doc\SequenceItemDefinition.cs.inc' path='docs/doc[@for="SequenceItemDefinition.Validate"]/*'/>
        public override ProblemList Validate()
        {
            ProblemList problems = base.Validate();

            try
            {
                ValidateHostObject(m_hostObject);
            }
            catch (Exception ex)
            {
                Problem prob = new ProblemExceptionWrapper(new ProblemLocation("HostObject", ProblemIdKind.Property), ex);
                prob.LocationHint = FullName + ".HostObject";
                Problem.Add(ref problems, prob);
            }

            try
            {
                ValidateProperties(m_properties);
            }
            catch (Exception ex)
            {
                Problem prob = new ProblemExceptionWrapper(new ProblemLocation("Properties", ProblemIdKind.Property), ex);
                prob.LocationHint = FullName + ".Properties";
                Problem.Add(ref problems, prob);
            }

            if (m_methodCall != null)
            {
                // Problems from the method call are merged under the MethodCall name, so their
                // locations show where they came from.
                ProblemList.Merge(ref problems, m_methodCall.Validate(), s_methodCallName);
            }

            return problems;
        }

        private void ValidateProperties(NamedValueList properties)
        {
            // A null or empty list always passes.
            if (properties == null || properties.Count == 0)
            {
                return;
            }

            // This object must have a parent to validate, because the properties are really the
            // arguments to another object and we must have that other object to validate with.
            if (Parent != null)
            {
                // Throws for a bad host before any property is examined.
                ValidateHostObject(m_hostObject);

                // Validate the properties like we do method call parameters
                ProblemList problems = null;

                for (int index = 0; index < properties.Count; index++)
                {
                    NamedValue arg = properties[index];

                    // Now we'll tack on index delimiters to the names with index #'s,
                    // to help identify what's going on for clients.
                    ProblemList.Merge(ref problems, arg.Validate(), "Properties", index);
                }

                if (problems != null)
                {
                    throw new ArgumentException(Validation.ProblemsDescription(problems));
                }
            }
        }

        private void ValidateHostObject(string hostObjectName)
        {
            // The instance switch and the builder switch must both allow reference checks; a
            // builder-less item or an empty name is never checked.
            if (!AllowReferenceValidation)
            {
                return;
            }

            if ((Builder != null) && (Builder.AllowReferenceValidation) && (hostObjectName != null) && (hostObjectName.Length != 0))
            {
                // This object must have a parent to validate, because any auxilliary
                // items are really in another SequenceElementDefinition and we must connect
                // via Parent to get subordinated item source.
                NamedDefinition blockItem = Builder.FindReferenceHostObjectDefinition(this, hostObjectName);
                if (blockItem == null)
                {
                    throw new ArgumentException(SR.GetString("ReferenceNotFound", hostObjectName));
                }

                // A host whose type id differs from the call's interface is still accepted if its
                // resolved type has that full name or implements that interface.
                if ((MethodCall != null) && (blockItem.TypeId != MethodCall.InterfaceId))
                {
                    // Different item types. Check to see if this is syastem item.
                    // if it's a systemitem, get the type from there
                    Type systemItemType = Builder.FindReferenceType(this, hostObjectName);

                    // See if we can't either cast to or find an interface.
                    if (systemItemType == null)
                    {
                        throw new ArgumentException(SR.GetString("HostObjectNotFound", hostObjectName));
                    }

                    string interfaceName = MethodCall.InterfaceId;
                    if (systemItemType.FullName != interfaceName
                        && (systemItemType.GetInterface(interfaceName, false) == null))
                    {
                        throw new ArgumentException(SR.GetString("InterfaceNotFoundOnObject",
                            MethodCall.InterfaceId, hostObjectName));
                    }
                }
            }
        }

        #endregion
    }
}
