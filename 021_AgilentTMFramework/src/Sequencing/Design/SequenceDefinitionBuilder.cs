using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.IO;
using System.Runtime.Serialization;

using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// This class provides access to methods to edit and modify individual
	/// elements of a <b>SequenceDefinition</b>.
	/// </summary>
	public class SequenceDefinitionBuilder : MarshalByRefObject
	{

		///<summary>
		///The dataformat used for assigning the SequenceDefinition to a <see cref="DataObject"/>
		///and also to identify such data in the Clipboard.
		///</summary>
		public const string SequenceDefinitionFormatName = "Agilent.TMFramework.Sequencing.Design.SequenceDefinition";

		/// <summary>
		/// The flow control, sequence item and property builders are all created up front against
		/// the same root. The subset builder is created on first use.
		/// </summary>
		public SequenceDefinitionBuilder(SequenceDefinition root){
			if(root == null){
				throw new ArgumentNullException("root");
			}
			m_root = root;
			m_flowControl = new FlowControlDefinitionBuilder(root);
			m_sequenceItem = new SequenceItemDefinitionBuilder(root);
			m_property = new PropertyDefinitionBuilder(root);
		}

		/// <summary>
		/// Ensures that the sequence builder object (and hence the sequence
		/// definition) never expires, even if a remoting client stops using
		/// the sequence definition, so that the editor always keeps a 
		/// running sequence definition.
		/// </summary>
		public override object InitializeLifetimeService() 
		{
			return null;
		}

		public SequenceDefinition GetRootSequenceDefinition()
		{
			return m_root;
		}


		public FlowControlDefinitionBuilder FlowControl
		{
			get{
				return m_flowControl;
			}
		}


		public SequenceItemDefinitionBuilder SequenceItem
		{
			get{
				return m_sequenceItem;
			}
		}


		public PropertyDefinitionBuilder Property
		{
			get{
				return m_property;
			}
		}
		

		public SequenceDefinitionSubsetBuilder DefinitionSubset
		{
			get{
				if(m_definitionSubset == null){
					m_definitionSubset = new SequenceDefinitionSubsetBuilder(m_root);
				}
				return m_definitionSubset;
			}
		}


		#region ---- HELPER METHODS ----

		/// <summary>
		/// Replaces the leading oldFullName.Length characters of each related name with
		/// newFullName. Example: old "A.B" and new "A.C" turn "A.B.X" into "A.C" plus ".X".
		/// </summary>
		internal void UpdateLocalizedNames(
			string oldFullName, 
			string newFullName){

			string strName;

			// update name references within Property declarations
			if(m_root != null && m_root.Properties != null){
				foreach(PropertyDefinition propDef in m_root.Properties){
					if(SequenceDefinitionSubsetBuilder.IsRelatedName(oldFullName, propDef.Name)){
						strName = string.Format("{0}{1}", newFullName, propDef.Name.Substring(oldFullName.Length));
						propDef.Name = strName;
					}
				}
			}

			// update name references within FlowControl declarations
			// if the flow control name has changed, update references
			if(m_root != null && m_root.FlowControls != null && !m_updatingFlowControlNames){
				// The flag blocks nested calls while flow control names are being set, and finally
				// clears it even if a setter throws.
				try{
					m_updatingFlowControlNames = true;

					foreach(FlowControlDefinition flowControl in m_root.FlowControls){
						
						// dont change the name of the FlowControl that's currently being modified, if any
						if(flowControl.Name != newFullName &&
							SequenceDefinitionSubsetBuilder.IsRelatedName(oldFullName, flowControl.Name)){

							strName = string.Format("{0}{1}", newFullName, flowControl.Name.Substring(oldFullName.Length));
							flowControl.Name = strName;
						}
					}
				}
				finally{
					m_updatingFlowControlNames = false;
				}
			}
		}


		
		
		/// <summary>
		/// Does nothing unless the definition has a parent, every name is non-empty, and the name
		/// actually changes.
		/// </summary>
		internal void UpdateReferenceNames(
			NamedDefinition definition,
			string oldFullName,
			string oldName, 
			string newName){

			if(m_root == null || definition == null || definition.Parent == null ||
				oldName == newName ||
				oldName == null || oldName.Length == 0 ||
				oldFullName == null || oldFullName.Length == 0 ||
				newName == null || newName.Length == 0){
				return;
			}

			// if renaming a shared property or flow control
			string strParentName = string.Empty;
			// For a name under Shared., only flow controls within its two-level parent are
			// rewritten. Example: "Shared.Test.Setup" gives parent "Shared.Test".
			if(newName.StartsWith("Shared.")){
				string [] strHierName = newName.Split('.');
				if(strHierName.Length >= 2){
					strParentName = string.Format("{0}.{1}", strHierName[0], strHierName[1]);
				}
			}
			FlowControlDefinition parent = null;
			if(strParentName.Length > 0){
				parent = FlowControl.Find(strParentName) as FlowControlDefinition;
			}
			// this processing refactors unqualified references within the parent
			// definition of the current definition
			// for example:    if we are modifying definition "Shared.Test"
			// and there are references within Shared.Test that reference "Setup",
			// then this procesing is used to update those references to point
			// to "Shared.Test.Setup"


			if(m_root.FlowControls != null){
				// Only the last dotted segment is matched and written. Example: oldName
				// "Shared.Test.Setup" matches references to "Setup".
				string strBadReference = oldName;
				if(strBadReference.IndexOf('.') > 0){
					strBadReference = strBadReference.Substring(strBadReference.LastIndexOf('.') + 1);
				}
				string strReplacement = newName;
				if(strReplacement.IndexOf('.') > 0){
					strReplacement = strReplacement.Substring(strReplacement.LastIndexOf('.') + 1);
				}
				foreach(FlowControlDefinition flowControl in m_root.FlowControls){
					if(parent == null ||
						flowControl.FullName.StartsWith(parent.FullName)){
						string strText = string.Format("{0}.{1}", flowControl.FullName, strBadReference);
						// A flow control that declares its own property or flow control with the
						// old short name shadows it, so its items are left alone. The parent
						// itself is always processed.
						if(flowControl == parent ||
							(Property.Find(strText) == null &&
							FlowControl.Find(strText) == null)){
							foreach(NamedItemList itemList in flowControl.ItemLists){
								foreach(SequenceItemDefinition seqItem in itemList.Items){
									// Inside Initialize, only items named exactly as a creation or
									// timeout prefix plus oldName are renamed.
									if(flowControl.Name == "Initialize" && 
										seqItem.Name.EndsWith(oldName)){
										if(seqItem.Name.StartsWith(SequenceDefinition.CreationItemPrefix) &&
											seqItem.Name.Length == (SequenceDefinition.CreationItemPrefix.Length + oldName.Length)){

											// Keeps the prefix and replaces the trailing old name
											// with the full new name.
											seqItem.Name = seqItem.Name.Substring(0, seqItem.Name.LastIndexOf(oldName)) + newName;

										}
										if(seqItem.Name.StartsWith(SequenceDefinition.CreateTimeoutPrefix) &&
											seqItem.Name.Length == (SequenceDefinition.CreateTimeoutPrefix.Length + oldName.Length)){

											seqItem.Name = seqItem.Name.Substring(0, seqItem.Name.LastIndexOf(oldName)) + newName;

										}
									}

									// Host objects are compared by short name, like the references
									// below.
									if(seqItem.HostObject == strBadReference){
										seqItem.HostObject = strReplacement;
									}
									if(seqItem.MethodCall != null && seqItem.MethodCall.Parameters != null){
										foreach(NamedValue namedValue in seqItem.MethodCall.Parameters){
											UpdateElementValueReference(namedValue, strBadReference, strReplacement);
										}
									}

									if(seqItem.Properties != null){
										foreach(NamedValue namedValue in seqItem.Properties){
											UpdateElementValueReference(namedValue, strBadReference, strReplacement);
										}
									}
								}
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Rewrites only Reference values whose first dotted segment equals oldName, and keeps the
		/// rest of the path. Example: "Setup.Value" with old "Setup" and new "Init" becomes
		/// "Init.Value".
		/// </summary>
		private void UpdateElementValueReference(
			ElementValue value,
			string oldName,
			string newName){

			if(value == null || value.Kind != TextKind.Reference){
				return;
			}

			string strCurrentReferenceValue = (string)value.GetValue();
			if(strCurrentReferenceValue == null ||
				strCurrentReferenceValue.Length == 0){
				return;
			}

			string strCheckName = strCurrentReferenceValue;
			if(strCheckName.IndexOf('.') > 0){
				strCheckName = strCheckName.Substring(0, strCheckName.IndexOf('.'));
			}
			if(strCheckName != oldName){
				return;
			}

			if(strCurrentReferenceValue != oldName){
				newName += strCurrentReferenceValue.Remove(0, oldName.Length);
			}

			// Validation is switched off only around SetReference and then restored to its
			// previous value.
			bool bAllowReferenceValidation = value.AllowReferenceValidation;
			value.AllowReferenceValidation = false;
			value.SetReference(m_root, newName, ReferenceDirection.InOut);
            value.AllowReferenceValidation = bAllowReferenceValidation;
		}



		/// <summary>
		/// Walks up the parents to the nearest SequenceDefinition and returns null if there is
		/// none. All static lookups share one lock.
		/// </summary>
		internal static SequenceDefinitionBuilder GetBuilder(NamedDefinition definition){
			lock(m_synchLock){
				NamedDefinition root = definition;
				while(root != null && !(root is SequenceDefinition)){
					root = root.Parent;
				}
				if(root is SequenceDefinition){
					return ((SequenceDefinition)root).GetBuilder();
				}
				return null;
			}
		}	


		internal static bool IsSequenceDefinition(NamedDefinition definition){
			lock(m_synchLock){
				return definition is SequenceDefinition;
			}
		}


#endregion

		#region ---- Member Variables ----
		private SequenceDefinition m_root;
		private FlowControlDefinitionBuilder m_flowControl;
		private SequenceItemDefinitionBuilder m_sequenceItem;
		private PropertyDefinitionBuilder m_property;
		private SequenceDefinitionSubsetBuilder m_definitionSubset;
		private bool m_updatingFlowControlNames = false;
		#endregion

		static object m_synchLock = new object();


		/// <summary>
		/// Same walk as GetBuilder, returning that root's undo manager.
		/// </summary>
		internal static UndoActionManager GetRootUndoActionManager(NamedDefinition definition){
			lock(m_synchLock){
				NamedDefinition root = definition;
				while(root != null && !(root is SequenceDefinition)){
					root = root.Parent;
				}
				if(root is SequenceDefinition){
					return root.UndoActionManager;
				}
				return null;
			}
		}

		#region IMPLEMENTATION UTILITIES
		private bool m_allowReferenceValidation = true;

		#region ---- Expected Workflow Steps ----

		/// <summary>
		/// Creates a new (minimally filled-out) <see cref="SequenceDefinition"/>.
		/// </summary>
		public SequenceDefinition CreateSequenceDefinition(
			string name,
			string creator, 
			string description, 
			string [] keywords, 
			string docUrl){

			SequenceDefinition seqDef = new SequenceDefinition();
			seqDef.Name = name;
			seqDef.TypeId = typeof(Sequence).FullName;
			seqDef.Header.Creator = creator;
			seqDef.Header.Description = description;
			seqDef.Header.Keywords = keywords;
			seqDef.Header.DocumentURL = docUrl;

			seqDef.Builder.Property.Add("App", typeof(SequenceApplication).FullName, null, Access.Private);

			return seqDef;
		}



		/// <summary>
		/// Serializes a <see cref="SequenceDefinition"/> to a string containing
		/// the XML describing the sequence definition.
		/// </summary>
		public string SerializeSequenceDefinition(
			SequenceDefinition sourceDefinition){

			// A null definition yields an empty string instead of throwing.
			if(sourceDefinition == null){
				return string.Empty;
			}
			return GetSerializedDefinition(sourceDefinition);
		}


		/// <summary>
		/// Deserializes an XML string into a <see cref="SequenceDefinition"/>.
		/// </summary>
		public SequenceDefinition DeserializeSequenceDefinition(
			string serializedSequenceDefinition){
			return (SequenceDefinition)GetDefinitionFromSerializedValue(serializedSequenceDefinition, typeof(SequenceDefinition));
		}


		/// <summary>
		/// Creates a <see cref="DataObject"/> that holds this sequence definition in the
		/// <see cref="SequenceDefinitionFormatName"/> format. This object can then be used for drag and drop operations
		/// or other operations that rely on a <see cref="DataObject"/>.
		/// </summary>
		public DataObject CreateDataObject(){
			
			// Returns null when serialization yields no text, so callers must check the result.
			string xmlDef = GetSerializedDefinition(m_root);
			if(xmlDef == null || xmlDef.Length == 0){
				return null;
			}
			return new DataObject(SequenceDefinitionFormatName, xmlDef);
		}

		/// <summary>
		/// Converts this <see cref="SequenceDefinition"/> into a <see cref="DataObject"/> 
		/// and puts it onto the clipboard. If no data object can be created,
		/// the clipboard is not altered.
		/// </summary>
		public void SetClipboardDataObject(){

			DataObject obj = CreateDataObject();
			if(obj == null){
				return;
			}
			Clipboard.SetDataObject(obj);
		}

		private IDataObject GetClipboardDataObject(){
			try{
				return Clipboard.GetDataObject();
			}
			catch{
				// ignore any clipboard exceptions - they should never happen, but
				// sometimes COM can't seem to access the clipboard correctly,
				// so just throw the exception away
				return null;
			}
		}

		private SequenceDefinition GetDataObjectSequenceDefinition(IDataObject obj){
			
			if(!IsDataObjectDataPresent(obj)){
				return null;
			}

			// Data stored under this format is expected to be the XML string.
			string xmlDef = (string)obj.GetData(SequenceDefinitionFormatName);
			return DeserializeSequenceDefinition(xmlDef);
		}
		
		/// <summary>
		/// Gets the <see cref="SequenceDefinition"/> stored in the clipboard.
		/// </summary>
		public SequenceDefinition GetClipboardSequenceDefinition(){
			return GetDataObjectSequenceDefinition(GetClipboardDataObject());
		}

		/// <summary>
		/// Gets a value indicating if the clipboard contains a sequence definition.
		/// </summary>
		public bool IsClipboardDataPresent(){
			return IsDataObjectDataPresent(GetClipboardDataObject());
		}
		private bool IsDataObjectDataPresent(IDataObject obj){
			if(obj == null){
				return false;
			}
			return obj.GetDataPresent(SequenceDefinitionFormatName);
		}
				
		/// <summary>
		/// Serializes into memory, rewinds, and decodes the whole stream as UTF-8.
		/// </summary>
		internal string GetSerializedDefinition(NamedDefinition definition){
			Stream xmlStream = new MemoryStream();
			SequenceSerializer ss = new SequenceSerializer(xmlStream);
			try{
				TmComponentDefinition tcd = new TmComponentDefinition();
				tcd.Item = definition;
				tcd.GetObjectData(ss, new StreamingContext(StreamingContextStates.All));

				// Flushed before Length is read so that buffered output is counted.
				ss.Flush();
				int nLength = (int)xmlStream.Length;
				byte [] xmlByteArray = new byte[nLength];
				xmlStream.Seek(0, SeekOrigin.Begin);
				xmlStream.Read(xmlByteArray, 0, nLength);
				string xml = System.Text.Encoding.UTF8.GetString(xmlByteArray);

				ss.Close();
				return xml;
			}
			finally{
				ss.Close();
			}		
			
		}


		/// <summary>
		/// Returns null for empty input, for a type not derived from NamedDefinition, or for any
		/// failure while creating or reading the definition.
		/// </summary>
		internal NamedDefinition GetDefinitionFromSerializedValue(
			string serializedValue,
			Type definitionType){

			if(serializedValue == null || serializedValue.Length == 0 ||
				definitionType == null || 
				(definitionType != typeof(NamedDefinition) && !definitionType.IsSubclassOf(typeof(NamedDefinition)))){
				return null;
			}

			Stream xmlStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(serializedValue));
			SequenceSerializer ss = new SequenceSerializer(xmlStream);

			try{
				TmComponentDefinition tcd = new TmComponentDefinition();
				tcd.Item = (NamedDefinition)Activator.CreateInstance(definitionType);
				tcd.SetObjectData(ss, new StreamingContext(StreamingContextStates.All));
				ss.Close();
				return tcd.Item;
			}
			catch(Exception){
				ss.Close();
				return null;
			}
		}
		#endregion

		#region ---- Reference Maintenance Methods ----

		/// <summary>
		/// Gets or sets a value indicating if Reference Validation should occur when
		/// adding or modifying definitions.
		/// </summary>
		public bool AllowReferenceValidation
		{
			get{
				return m_allowReferenceValidation;
			}
			set{
				m_allowReferenceValidation = value;
			}
		}


		/// <summary>
		/// Throws ArgumentException when the name resolves to no property, flow control or host
		/// member path. It also throws when the resolved type does not fit expectedType in the
		/// given direction. It is skipped when validation is off or the name is empty.
		/// </summary>
		internal void ValidateReference(NamedDefinition referencingDefinition, string referenceName, Type expectedType, ReferenceDirection referenceDirection){
			if(m_root == null || !AllowReferenceValidation || referenceName == null || referenceName.Length == 0){
				return;
			}

			NamedDefinition foundRef = FindReferenceDefinition(referencingDefinition, referenceName);
			Type referenceType = null;
			if(foundRef != null){
				referenceType = SequenceDefinition.GetType(foundRef.TypeId);
			}
			else{
				foundRef = FindReferenceHostObjectDefinition(referencingDefinition, referenceName);
				if(foundRef == null){
					throw new ArgumentException(SR.GetString("ReferenceNotFound", referenceName));					
				}
				Type hostObjectType = SequenceDefinition.GetType(foundRef.TypeId);
				if(!FindReferenceType(hostObjectType, foundRef.Name, referenceName, out referenceType)){
					throw new ArgumentException(SR.GetString("ReferenceNotFound", referenceName));
				}
			}
			if(!IsAssignmentCompatible(expectedType, referenceType, referenceDirection)){
				throw new ArgumentException(SR.GetString("ReferenceTypeInvalid", referenceName, referenceType.FullName, expectedType.FullName));
			}
		}


		/// <summary>
		/// Determines if two types are compatible for assignment for
		/// methods, property setting, or field setting use.
		/// </summary>
		public bool IsAssignmentCompatible(System.Type expectedType, System.Type referenceType, ReferenceDirection referenceDirection){
			if(referenceType == null || expectedType == null){
				return false;
			}
			
			// exact match OK
			if(referenceType == expectedType){
				return true;
			}

			// A by-ref parameter type is compared by its element type, so int& accepts int.
			if(expectedType.IsByRef){
				expectedType = expectedType.GetElementType();
			}

			// any match OK
			if(expectedType == typeof(object)){
				return true;
			}

			// In requires the reference to be assignable to the expected type, Out requires the
			// reverse, and InOut requires both. Example: expecting Stream with a MemoryStream
			// reference passes In but fails Out and InOut.
			if(referenceDirection == ReferenceDirection.InOut || referenceDirection == ReferenceDirection.In){
				if(!expectedType.IsAssignableFrom(referenceType)){
					return false;
				}
			}

			if(referenceDirection == ReferenceDirection.InOut || referenceDirection == ReferenceDirection.Out){
				if(!referenceType.IsAssignableFrom(expectedType)){
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Finds the reference type of a specified reference name from the specified
		/// referencing definition.
		/// </summary>
		public Type FindReferenceType(NamedDefinition referencingDefinition, string referenceName){
			NamedDefinition foundRef = FindReferenceDefinition(referencingDefinition, referenceName);
			if(foundRef != null){
				return SequenceDefinition.GetType(foundRef.TypeId);
			}

			foundRef = FindReferenceHostObjectDefinition(referencingDefinition, referenceName);
			if(foundRef == null){
				return null;
			}
			Type hostObjectType = SequenceDefinition.GetType(foundRef.TypeId);
			if(hostObjectType == null){
				return null;
			}
			Type referenceType;
			FindReferenceType(hostObjectType, foundRef.Name, referenceName, out referenceType);
			return referenceType;
		}

		/// <summary>
		/// Walks a dotted member path from the host type, trying a public property first and then a
		/// field. Example: host "Shared.Dmm" with reference "Dmm.Reading.Value" skips "Dmm" and
		/// resolves Reading, then Value.
		/// </summary>
		internal bool FindReferenceType(Type hostObjectType, string hostName, string referenceName, out Type referenceType){
			referenceType = null;
			if(hostObjectType == null || referenceName == null || referenceName.Length == 0){
				return false;
			}
			referenceType = hostObjectType;
			if(referenceName.IndexOf("@") == 0){
				referenceName = referenceName.Substring(1);
			}
			// A leading "@" is stripped before the name is compared with hostName.
			if(hostName == referenceName){
                // this is the case when the host object itself is the expected value
                // but there is no overloaded method that takes the host object type
                // as a parameter to a method.
				return true;
			}
			string [] referenceNames = referenceName.Split('.');
			int nIndex = 0;
			string refName = hostName;
			if(refName.IndexOf('.') > 0){
				refName = refName.Substring(refName.LastIndexOf('.') + 1);
			}
			// The first segment is skipped only when it equals the last segment of the host name.
			if(refName == referenceNames[0]){
				++nIndex;
			}
			PropertyInfo pi = null;
			// If nothing remains after the skip, the loop does not run and false is returned.
			for(;nIndex < referenceNames.Length;nIndex++){
				pi = referenceType.GetProperty(referenceNames[nIndex]);
				if(pi != null){
					referenceType = pi.PropertyType;
					if(nIndex == referenceNames.Length - 1){
						return true;
					}
				}
				else{
					FieldInfo fi = referenceType.GetField(referenceNames[nIndex]);
					
					if(fi != null){
						referenceType = fi.FieldType;
						if(nIndex == referenceNames.Length - 1){
							return true;
						}
					}
					else{
						referenceType = null;
						return false;
					}
				}
			}
			referenceType = null;
			return false;
		}


		/// <summary>
		/// Returns a unique name in a collection, based on the specified proposed
		/// name.  If the proposed name is available, then it is returned.  If the proposed
		/// name is already in use, then the name is adjusted by appending a numbers
		/// until a unique name is found.
		/// </summary>
		public string FindUniqueName(DefinitionCollectionBase list, string proposedName){
			// With no list, the proposed name is returned unchecked. Numbers are appended to
			// proposedName, not to the previous attempt. Example: with "Step" and "Step1" taken,
			// "Step" yields "Step2".
			if(list == null){
				return proposedName;
			}
			string strName = proposedName;
			int nAddIndex = 1;
			while(list.Find(strName) != null){
				strName = string.Format("{0}{1}", proposedName, nAddIndex++);
			}
			return strName;
		}


		internal void ValidateHostObject(NamedDefinition referencingDefinition, string hostObjectName){
			if(m_root == null || !AllowReferenceValidation || hostObjectName == null || hostObjectName.Length == 0){
				return;
			}
			if(FindReferenceDefinition(referencingDefinition, hostObjectName) == null){
				throw new ArgumentException(SR.GetString("ReferenceNotFound", hostObjectName));
			}
		}


		/// <summary>
		/// Finds a definition that is either a property (defined in a Property block) or
		/// a flow control that is referenced from a specified definition.
		/// </summary>
		public NamedDefinition FindReferenceDefinition(NamedDefinition referencingDefinition, string referenceName){
			// Dotted names are never resolved here; FindReferenceHostObjectDefinition handles
			// paths.
			if(referenceName == null || referenceName.Length == 0 || referenceName.IndexOf('.') >= 0){
				return null;
			}
			if(referenceName.IndexOf("@") == 0){
				referenceName = referenceName.Substring(1);
			}
			// Lookup order is: property scoped to the enclosing flow control, property under the
			// Shared parent, nearest flow control item by name, "Shared." name, "External." name,
			// then unscoped property and flow control. The first hit wins, so a scoped name hides
			// a global one.
			string strRefName = string.Empty;

			NamedDefinition definition = referencingDefinition;
			NamedDefinition nearestFlowControlItem = null;
			// Climbs to the enclosing flow control, remembering the nearest flow control item
			// passed on the way.
			while(definition != null && !(definition is FlowControlDefinition)){
				if(definition is FlowControlItemDefinition && nearestFlowControlItem == null){
					nearestFlowControlItem = definition;
				}
				definition = definition.Parent;
			}
			if(definition != null){
				strRefName = string.Format("{0}.{1}", definition.FullName, referenceName);
			}
			else{
				strRefName = string.Format("{0}", referenceName);
			}

			// check if referenceName is a property name
			PropertyDefinition refProp = m_root.Builder.Property.Find(strRefName);
			if(refProp != null){
				return refProp;
			}

			if(strRefName.StartsWith("Shared.")){
				string [] strNames = strRefName.Split('.');
				if(strNames.Length >= 2){
					// Example: scoped "Shared.Test.Sub.Setup" is retried as "Shared.Test.Setup".
					strRefName = string.Format("{0}.{1}.{2}", strNames[0], strNames[1], referenceName);
					refProp = m_root.Builder.Property.Find(strRefName);
					if(refProp != null){
						return refProp;
					}
				}
			}

			// check if referenceName is a flow control within the same definition containing the reference
			FlowControlDefinition refFlowControl = null;
			if(nearestFlowControlItem != null && nearestFlowControlItem.Name == referenceName){
				strRefName = nearestFlowControlItem.FullName;
				refFlowControl = m_root.Builder.FlowControl.Find(strRefName);
				if(refFlowControl != null){
					return refFlowControl;
				}
			}

			// check if referenceName is a flow control within the "shared" flow control
			strRefName = string.Format("{0}{1}", 
				"Shared.", referenceName);
			refFlowControl = m_root.Builder.FlowControl.Find(strRefName);
			if(refFlowControl != null){
				return refFlowControl;
			}

			// check if referenceName is a flow control within the "External" imported flow control
			strRefName = string.Format("{0}{1}", 
				"External.", referenceName);
			refFlowControl = m_root.Builder.FlowControl.Find(strRefName);
			if(refFlowControl != null){
				return refFlowControl;
			}

			// check if referenceName is a property name, outside any context
			refProp = m_root.Builder.Property.Find(referenceName);
			if(refProp != null){
				return refProp;
			}
			// check if referenceName is a flow control name, outside any context
			refFlowControl = m_root.Builder.FlowControl.Find(referenceName);
			if(refFlowControl != null){
				return refFlowControl;
			}

			return null;
		}

		/// <summary>
		/// Resolves only the first dotted segment. Returns the enclosing flow control when its
		/// runtime type has a public property of that name. The same holds for an external sequence
		/// that declares a public property of that name. Otherwise it falls back to
		/// FindReferenceDefinition.
		/// </summary>
		public NamedDefinition FindReferenceHostObjectDefinition(NamedDefinition referencingDefinition, string referenceName){
			if(referenceName == null || referenceName.Length == 0){
				return null;
			}
			if(referenceName.IndexOf("@") == 0){
				referenceName = referenceName.Substring(1);
			}
			string [] hierarchicalNames = referenceName.Split('.');
			NamedDefinition flowControlDefinition = referencingDefinition;
			while(flowControlDefinition != null && !(flowControlDefinition is FlowControlDefinition)){
				flowControlDefinition = flowControlDefinition.Parent;
			}

			Type definitionType = null;
			if(flowControlDefinition != null){
				definitionType = SequenceDefinition.GetType(flowControlDefinition.TypeId);
			}
			if(definitionType != null){
				PropertyInfo pi = definitionType.GetProperty(hierarchicalNames[0]);
				if(pi != null){
					return flowControlDefinition;
				}
			}

			if(flowControlDefinition is ExternalSequenceDefinition){
				SequenceDefinition externalDefinition = ((ExternalSequenceDefinition)flowControlDefinition).ExternalDefinition;
				if(externalDefinition != null){
					PropertyDefinition property = externalDefinition.Builder.Property.Find(hierarchicalNames[0]);
					if(property != null && property.Access == Access.Public){
						return flowControlDefinition;
					}
				}
			}
			
			return FindReferenceDefinition(referencingDefinition, hierarchicalNames[0]);
		}


		#endregion


		/// <summary>
		/// Given a reference <see cref="System.Type"/>, creates an <see cref="ElementValue"/> object
		/// of the specified type.
		/// </summary>
		public ElementValue CreateElementValue(System.Type valueDefinitionType, object value, string valueTypeId){
				
			// create an element value of the specified type
			if(valueDefinitionType == typeof(ElementValue) || valueDefinitionType.IsSubclassOf(typeof(ElementValue))){
				// Any type not derived from ElementValue returns null.
				ElementValue ev = (ElementValue)Activator.CreateInstance(valueDefinitionType);
				ev.TypeId = valueTypeId;
				ev.SetValue(value);
				return ev;
			}
			return null;
		}



		/// <summary>
		/// Gets the <see cref="System.Type"/> from a specified type identifier.
		/// </summary>
		public System.Type GetType(string typeId){
			return SequenceDefinition.GetType(typeId);
		}
		#endregion
	}
}
