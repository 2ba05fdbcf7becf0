using System;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;

using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Stores the UI defined settings for a flow control within a sequence.
	/// </summary>
	public class FlowControlDefinition : NamedDefinition, ISequenceSerializable
	{
		/// <summary>
		/// Initializes a new <see cref="FlowControlDefinition"/>.
		/// </summary>
		public FlowControlDefinition()
			: base()
		{
			m_serializedName = s_flowControlDefinitionDefaultName;
			m_use = FlowControlUse.Inline;
		}

		/// <summary>
		/// Return a string representation of the object.
		/// </summary>
		/// <returns>string representation of the object</returns>
		public override string ToString()
		{
			// Label priority is ReportingName, then Name, then the default name; an empty string
			// counts as unset, like null.
			string str = s_flowControlDefinitionDefaultName;
			if ((ReportingName != null) && (ReportingName.Length > 0))
			{
				str = ReportingName;
			}
			else
				if ((Name != null) && (Name.Length > 0))
				{
					str = Name;
				}

			str += "; Policy = ";
			if ((RunPolicy != null) && (RunPolicy.Length > 0))
			{
				str += RunPolicy;
			}
			else
			{
				str += "<default>";
			}

			// Sums the items across every item list, so two lists of 3 and 2 items give "; 5
			// items".
			int nItems = 0;
			if (ItemLists != null)
			{
				foreach (NamedItemList list in ItemLists)
				{
					nItems += list.Items.Count;
				}
			}

			str += "; " + nItems.ToString() + " items";

			return TruncateSummary(str);
		}

		/// <summary>
		/// Gets or sets the name of this instance.
		/// </summary>
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				if (base.Name != value)
				{
					// Both the old full and short names are captured before base.Name changes,
					// because the builder needs them to find localized entries and references
					// under the previous name.
					string oldFullName = FullName;
					string oldName = base.Name;
					base.Name = value;
					SequenceDefinitionBuilder builder = Builder;
					if (builder != null)
					{
						builder.UpdateLocalizedNames(oldFullName, FullName);
						builder.UpdateReferenceNames(this, oldFullName, oldName, value);
					}
				}
			}
		}

		/// <summary>
		/// Name of the policy to use.
		/// </summary>
		[Browsable(false)]
		public string RunPolicy
		{
			get
			{
				return m_runPolicy;
			}
			set
			{
				// An unchanged value is ignored so no undo action or change event is raised for
				// it.
				if (m_runPolicy == value)
				{
					return;
				}

				// Validation runs before the undo record and the assignment, so an invalid policy
				// throws and leaves the old value and the undo history untouched.
				ValidatePolicy(value);

				if (AllowUndo)
				{
					UndoActionManager.RegisterUndoAction(
						new PropertyUndoAction(this, s_runPolicyName));
				}

				m_runPolicy = value;
				RaiseDefinitionChangeEvent();
			}
		}

		/// <summary>
		/// Name used when reporting results data.
		/// </summary>
		[DefaultValue("")]
		[DescriptionAttribute("Define the unique name for reporting results.")]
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
				
				if (AllowUndo)
				{
					RegisterUndoAction(
						new PropertyUndoAction(this, s_reportingName));
				}

				m_reportingName = value;
				RaiseDefinitionChangeEvent();
			}
		}

		/// <summary>
		/// Gets an array of <see cref="NamedItemList"/>.
		/// </summary>
		[Browsable(false)]
		[XmlElement(s_itemListName)]
		public NamedItemList[] ItemLists
		{
			get
			{
				return m_itemLists;
			}

			set
			{
				// Both null, or the same array instance by reference, counts as no change.
				if (m_itemLists == null && (value == null))
				{
					return;
				}

				if (m_itemLists != null && m_itemLists.Equals(value))
				{
					return;
				}

				if (AllowUndo)
				{
					RegisterUndoAction(
						new PropertyUndoAction(this, s_itemListsName));
				}

				m_itemLists = value;
				RaiseDefinitionChangeEvent();
			}
		}

		/// <summary>
		/// Gets or sets how this element is instantiated.
		/// </summary>
		[DefaultValue(FlowControlUse.Inline)]
		[Browsable(false)]
		public FlowControlUse Use
		{
			get
			{
				return m_use;
			}
			set
			{
				m_use = value;
			}
		}

		/// <summary>
		/// Build item lists defined by the flow control type.
		/// </summary>
		/// <param name="flowcontrolTypeId">The type id.</param>
		public void BuildItemLists(string flowcontrolTypeId)
		{
			TypeId = flowcontrolTypeId;					

			Type type = SequenceDefinition.GetType(flowcontrolTypeId);
			if (type == null)
			{
				return;
			}

			// The result of this call is discarded; only the property lookup that follows is used.
			type.GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);

			// The static property is found on the flow control type or any base type, because of
			// FlattenHierarchy.
			PropertyInfo itemListNames = type.GetProperty(s_flowControlItemListNames, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
			if (itemListNames == null)
			{
				return;
			}

			string[] names = (string[])itemListNames.GetValue(null);
			if (names == null)
			{
				return;
			}

			// Setting the property records undo and raises a change event once; the elements are
			// then filled in through the field so each list does not raise its own event.
			ItemLists = new NamedItemList[names.Length];
			
			for (int i = 0; i < names.Length; i++)
			{		
				string itemListName = names[i];

				NamedItemList newItemList = new NamedItemList();
				// Each new list is registered for change monitoring before its name and items are
				// set.
				m_itemLists[i] = newItemList;
				AddChangeMonitoredChild(newItemList);

				m_itemLists[i].Parent = this;
				m_itemLists[i].Name = itemListName;
				m_itemLists[i].Items = new ItemList();
			}
		}

		/// <summary>
		/// Create a runtime flow control object based in the data in this object.
		/// </summary>
		/// <returns><see cref="FlowControl"/> instance</returns>
		public virtual FlowControl CreateFlowControl()
		{
			// create the new flow control
			Type type = SequenceDefinition.GetType(TypeId);
			if (type == null)
			{
				throw new ArgumentException(SR.GetString("FlowControlNotFound", TypeId));
			}

			FlowControl fc = Activator.CreateInstance(type) as FlowControl;
			// An empty policy leaves the runtime object's own default policy in place.
			if (RunPolicy != string.Empty)
			{
				fc.RunPolicy = RunPolicy;
			}
			return fc;
		}

		/// <summary>
		/// Serialize this objects data to the serializer.
		/// </summary>
		/// <param name="serializer"><see cref="SequenceSerializer"/></param>
		protected override void SerializeData(SequenceSerializer serializer)
		{
			serializer.SetDataVersion(typeof(FlowControlDefinition).FullName, s_flowControlDefinitionVersion);
			// Only a non-default Use is written; DeserializeAttributes then keeps the Inline
			// default when the value is absent.
			if (m_use != FlowControlUse.Inline)
			{
				serializer.AddValue(s_useName, m_use, true);
			}

			base.SerializeData(serializer);

			if (m_runPolicy != string.Empty)
			{
				serializer.AddValue(s_runPolicyName, m_runPolicy, false);
			}
			if ((m_reportingName != null) && (m_reportingName.Length > 0))
			{
				serializer.AddValue(s_reportingName, m_reportingName, false);
			}

			// Each list is written under the same key, ItemList; DeserializeData reads them back
			// in the same order.
			for (int i = 0; m_itemLists != null && i < m_itemLists.Length; i++)
			{
				serializer.AddValue(s_itemListName, m_itemLists[i], false);
			}
		}
		
		/// <summary>
		/// Deserialize data for this object from the serializer. Should be used for version specific data deserialization.
		/// </summary>
		/// <param name="serializer"><see cref="SequenceSerializer"/></param>
		protected override void DeserializeData(SequenceSerializer serializer)
		{
			CheckVersion(serializer, s_flowControlDefinitionVersion, typeof(FlowControlDefinition).FullName);

			base.DeserializeData(serializer);

			// Handle deprecated values
			if (serializer.Contains(s_stopOnFailName))
			{
				serializer.GetInt32(s_stopOnFailName);
			}

			if (serializer.Contains(s_logLevelName))
			{
				serializer.GetValue(s_logLevelName, typeof(OutputLevel));
			}

			if (serializer.Contains(s_reportingLevelName))
			{
				serializer.GetValue(s_reportingLevelName, typeof(OutputLevel));
			}

			// This is still valid
			if (serializer.Contains(s_runPolicyName))
			{
				m_runPolicy = serializer.GetString(s_runPolicyName);
			}
			if (serializer.Contains(s_reportingName))
			{
				m_reportingName = serializer.GetString(s_reportingName);
			}

			// The array starts empty and grows by one per list read, so it is never
			// longer than the number of lists found. With none found it is empty.
			int maxLength = 0;
			int count = 0;
			m_itemLists = new NamedItemList[0];
			while (serializer.Contains(s_itemListName))
			{
				NamedItemList itemList = (NamedItemList)serializer.GetValue(s_itemListName, typeof(NamedItemList));
				itemList.Parent = this;

				if (count >= maxLength)
				{
					maxLength++;
					NamedItemList[] newItemLists = new NamedItemList[maxLength];
					for (int i = 0; i < m_itemLists.Length; i++)
					{
						newItemLists[i] = m_itemLists[i];
					}
					m_itemLists = newItemLists;
				}

				// Any list already in this slot stops being monitored before it is replaced.
				if (m_itemLists[count] != null)
				{
					RemoveChangeMonitoredChild(m_itemLists[count]);
				}

				m_itemLists[count++] = itemList;
				AddChangeMonitoredChild(itemList);
			}
		}

		/// <summary>
		/// Deserialize this objects attributes from the serializer. Should be used for version specific attribute deserialization.
		/// </summary>
		/// <param name="serializer"><see cref="SequenceSerializer"/></param>
		protected override void DeserializeAttributes(SequenceSerializer serializer)
		{
			CheckVersion(serializer, s_flowControlDefinitionVersion, typeof(FlowControlDefinition).FullName);
			if (serializer.Contains(s_useName))
			{
				m_use = (FlowControlUse)serializer.GetValue(s_useName, typeof(FlowControlUse));
			}

			base.DeserializeAttributes(serializer);
		}

		/// <summary>
		/// Validate this object.
		/// </summary>
		/// <returns>A non-null <see cref="T:ProblemList"/>. A component that successfully validates itself will return 
		/// an empty ProblemList; otherwise, the list will include one or more <see cref="T:Problem"/> instances to relate 
		/// the failures.</returns>
		public override ProblemList Validate()
		{
			ProblemList problemList = base.Validate();

			// Problems from each list are merged under ItemLists with that list's index, so a
			// problem can be traced to its list.
			for (int i = 0; m_itemLists != null && i < m_itemLists.Length; i++)
			{		
				NamedItemList itemList = m_itemLists[i];
				ProblemList.Merge(ref problemList, itemList.Validate(), s_itemListsName, i);
			}

			try
			{
				ValidatePolicy(RunPolicy);
			}
			catch (Exception ex)
			{
				Problem.Add(ref problemList, 
					new ProblemExceptionWrapper(
					new ProblemLocation(s_runPolicyName, ProblemIdKind.Property),
					ex));
			}

			return problemList;
		}
	
		/// <summary>
		/// Attempt to create a new <see cref="PolicyOverride"/> object.  If it fails, will throw an exception.
		/// </summary>
		/// <param name="policy"></param>
		private void ValidatePolicy(string policy)
		{
			if (policy == string.Empty)
			{
				return;
			}

			// Validation consists of building and resetting a PolicyOverride; any exception it
			// throws means the policy is invalid.
			PolicyOverride policyOverride = new PolicyOverride(policy, false);
			policyOverride.Reset();
		}

		private const string s_flowControlDefinitionDefaultName = "FlowControl";
		private const int s_flowControlDefinitionVersion = 3;
		private const string s_stopOnFailName = "StopOnFailCount";
		private const string s_logLevelName = "LogLevel";
		private const string s_reportingLevelName = "ReportingLevel";

		private const string s_runPolicyName = "RunPolicy";
		private const string s_reportingName = "ReportingName";
		private const string s_itemListsName = "ItemLists";
		private const string s_itemListName = "ItemList";
		private const string s_useName = "use";
		private const string s_flowControlItemListNames = "FlowControlItemListNames";

		private string m_runPolicy = string.Empty;
		private string m_reportingName;
		private NamedItemList[] m_itemLists;
		private FlowControlUse m_use = FlowControlUse.Inline;
	}
}
