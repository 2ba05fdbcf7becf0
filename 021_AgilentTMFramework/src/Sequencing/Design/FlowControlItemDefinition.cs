/*
 * Defines a design-time sequence item that calls a flow control definition. It keeps the item's
 * Properties override list in step with the public properties of that flow control. How it does
 * this depends on whether the flow control is used as External, Inline, Shared or Standard.
 * Renaming an item also renames an inline flow control stored under the old full name.
 * StopOnFailCount is kept with undo support and serialized after the base data. Validate
 * recomputes the override list and reports a mismatch with the stored one; UpdatePropertiesList
 * stores that recomputed list.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.InstrumentIO.Configuration;
using Agilent.TMFramework.Sequencing.Design;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Defines a sequence item that represents a flow control item.
	/// </summary>
	[Browsable(false)]
	public class FlowControlItemDefinition : SequenceItemDefinition, ISequenceSerializable
	{
		#region Static fields and methods.

		private const string s_flowControlItemDefinitionDefaultName = "Item";
		private const int s_flowControlItemDefinitionVersion = 1;

		/// <summary>
		/// The same string names the property for PropertyUndoAction and the element written by the
		/// serializer, so it has to stay equal to the StopOnFailCount property name.
		/// </summary>
		private const string s_stopOnFailName = "StopOnFailCount";

		internal const string FlowControlItemXmlTypeId = "tm:FlowControlItem";

		#endregion

		/// <summary>
		/// Starts at 1 to agree with the DefaultValue(1) attribute on StopOnFailCount.
		/// </summary>
		private int m_stopOnFailCount = 1;
		/// <summary>
		/// Creates an FlowControlItemDefinition.
		/// </summary>
		public FlowControlItemDefinition()
		{
			m_serializedName = s_flowControlItemDefinitionDefaultName;

			// Undo is switched off only around the TypeId assignment, so constructing an item
			// registers no undo action; it is then set to true whatever it was before.
			this.AllowUndo = false;
			this.TypeId = typeof(FlowControlItemRuntime).FullName;
			this.AllowUndo = true;
		}

		/// <summary>
		/// Retrieves a string representation of this object.
		/// </summary>
		/// <returns>String representation of this object.</returns>
		public override string ToString()
		{
			// Kept when there is no builder, no referenced definition, no runtime type or no
			// CallSummary method.
			string summary = "FlowControl";
			try
			{
				if( this.Builder != null )
				{
					NamedDefinition calledObject = this.Builder.FindReferenceDefinition(this, this.HostObject);
					if (calledObject != null)
					{
						Type calledType = SequenceDefinition.GetType(calledObject.TypeId);
						if (calledType != null)
						{
							// Invoke is called with a null target, so CallSummary has to be a
							// public static method taking the host object and the property array;
							// args[1] stays null when Properties is null.
							MethodInfo methodInfo = calledType.GetMethod("CallSummary");
							if (methodInfo != null)
							{
								object[] args = new object[2];
								args[0] = this.HostObject;
								// Properties can sometimes be null
								if (this.Properties != null)
									args[1] = Properties.GetProperties();
								// A return value that is not a string turns the summary into null
								// before truncation.
								summary = methodInfo.Invoke(null, args) as string;
							}
						}
					}
				}
			}
			catch
			{
				// Any failure in lookup or invocation, including an exception thrown inside
				// CallSummary, ends up here.
				summary = "Invalid FlowControl Item";
			}
			return TruncateSummary(summary);
		}

		/// <summary>
		/// The serialized name of the definition.
		/// </summary>
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				if( this.Name != value )
				{
					// Read before the base setter runs, because the flow control is still
					// registered under the old full name.
					string oldFullName = this.FullName;

					base.Name = value;

					if (this.Builder == null)
						return;

					FlowControlDefinition flowControl = this.Builder.FlowControl.Find(oldFullName);
					// Only inline flow controls follow the item's name, and HostObject is set to
					// the new short name so later lookups by HostObject still find it; shared and
					// external ones keep their names.
					if (flowControl != null && flowControl.Use == FlowControlUse.Inline)
					{
						flowControl.Name = this.FullName;
						this.HostObject = value;
					}
				}
			}
		}

		/// <summary>
		/// It stores the details on which method on the target object is called and how it is called.
		/// </summary>
		[Browsable(false)]
		public override MethodCallDefinition MethodCall
		{
			get
			{
				return base.MethodCall;
			}
			set
			{
				base.MethodCall = value;
			}
		}

		/// <summary>
		/// Defines how many failures it will take to cause the sequence to stop.
		/// </summary>
		[Description("Define how many failures it will take to cause the sequence to stop.")]
		[DefaultValue(1)]
		public int StopOnFailCount
		{
			get{return m_stopOnFailCount;}
			set
			{
				// Assigning the current value is a no-op: no undo entry and no change event.
				if( m_stopOnFailCount == value )
				{
					return;
				}
				if( this.AllowUndo )
				{
					// Registered before the assignment, while the old value is still in the field.
					RegisterUndoAction(new PropertyUndoAction(this, s_stopOnFailName));
				}
				m_stopOnFailCount = value;
				RaiseDefinitionChangeEvent();
			}
		}

		/// <summary>
		/// Synchronize the Properties list with the underneath subsequence file.
		/// </summary>
		public virtual void UpdatePropertiesList()
		{
			if(this.Properties == null)
			{
				this.Properties = new NamedValueList();
			}

			// UpdatedProperties may return the same list instance, edited in place, or a new list.
			this.Properties = UpdatedProperties();
		}

		/// <summary>
		/// Only computes and returns a list; it never assigns Properties. It falls back to the
		/// current list (or a new empty one) when there is no builder, no referenced flow control,
		/// or an unlisted Use value.
		/// </summary>
		private NamedValueList UpdatedProperties()
		{
			NamedValueList updatedList = this.Properties;
			if (updatedList == null)
			{
				updatedList = new NamedValueList();
			}

			if (this.Builder == null)
				return updatedList;

			FlowControlDefinition flowcontrol = this.Builder.FindReferenceDefinition(this, this.HostObject) as FlowControlDefinition;
			if (flowcontrol == null)
				return updatedList;

			switch(flowcontrol.Use)
			{
				case FlowControlUse.External:
					return UpdateExternalFlowControlProperties(flowcontrol);
				case FlowControlUse.Inline:
					return UpdateInlineFlowControlProperties(flowcontrol);
				case FlowControlUse.Shared:
					return UpdateSharedFlowControlProperties(flowcontrol);
				case FlowControlUse.Standard:
					return UpdateStandardFlowControlProperties(flowcontrol);
				default:
					return updatedList;
			}
		}

		/// <summary>
		/// Takes the overrides from the root sequence's properties named "&lt;flow control
		/// Name&gt;.&lt;property&gt;". For a flow control named "Loop", "Loop.Count" gives the
		/// override "Count", while "LoopX.Count" is rejected by the dot check.
		/// </summary>
		private NamedValueList UpdateSharedFlowControlProperties(FlowControlDefinition flowcontrol)
		{
			NamedValueList updatedList = this.Properties;
			if (updatedList == null)
			{
				updatedList = new NamedValueList();
			}

			if (this.Builder == null)
				return updatedList;

			SequenceDefinition seq = this.Builder.GetRootSequenceDefinition();
			if (seq == null)
				return updatedList;

			// When the root sequence has no properties, existing overrides are dropped by
			// returning a fresh empty list.
			if (seq.Properties == null || seq.Properties.Count == 0)
			{
				if (updatedList.Count > 0)
					return new NamedValueList();
				return updatedList;
			}
			bool needToRebuild = false;
			// Only sets the rebuild flag; nothing is removed here, so the direction of the loop
			// does not matter.
			for(int i=updatedList.Count-1; i>=0; i--)
			{
				NamedValue namedValue = updatedList[i];

				// An existing override with no public root property under the flow control's full
				// name plus its own name forces a rebuild.
				PropertyDefinition match = seq.Properties.Find(flowcontrol.FullName + '.' + namedValue.Name) as PropertyDefinition;
				if (match == null || match.Access != Access.Public)
				{
					needToRebuild = true;
				}
			}

			foreach(PropertyDefinition sequenceProperty in seq.Properties)
			{
				if ( sequenceProperty.Access == Access.Public
					&& ( sequenceProperty.Name.StartsWith(flowcontrol.Name) && sequenceProperty.Name.Length > flowcontrol.Name.Length && sequenceProperty.Name[flowcontrol.Name.Length] =='.'))
				{
					string propertyNameInSubsequence = sequenceProperty.Name.Remove(0, flowcontrol.Name.Length+1);

					NamedValue old = updatedList.Find(propertyNameInSubsequence) as NamedValue;
					if (old == null)
					{
						needToRebuild = true;
					}
					else if (old.TypeId != sequenceProperty.TypeId)
					{
						needToRebuild = true;
					}
					else if (old.Direction != ReferenceDirection.InOut) // this is not a problem, but we can fix it quiet.
					{
						old.Direction = ReferenceDirection.InOut;
					}
				}
			}

			if (needToRebuild)
			{
				// The rebuilt list follows the order of the root sequence properties. Matching
				// overrides are copied with their values; new ones take the property defaults.
				NamedValueList newList = new NamedValueList();

				foreach(PropertyDefinition sequenceProperty in seq.Properties)
				{
					if ( sequenceProperty.Access == Access.Public
						&& ( sequenceProperty.Name.StartsWith(flowcontrol.Name) && sequenceProperty.Name.Length > flowcontrol.Name.Length && sequenceProperty.Name[flowcontrol.Name.Length] =='.'))
					{
						string propertyNameInSubsequence = sequenceProperty.Name.Remove(0, flowcontrol.Name.Length+1);

						NamedValue old = updatedList.Find(propertyNameInSubsequence) as NamedValue;

						newList.Add(this.NewOverride(old, sequenceProperty));
					}
				}
				return newList;
			}
			return updatedList;
		}

		/// <summary>
		/// Takes the overrides from the public global properties of the external sequence, matched
		/// by plain name. Reading ExternalDefinition can fail, and the catch then traces the file
		/// name and keeps the current list.
		/// </summary>
		private NamedValueList UpdateExternalFlowControlProperties(FlowControlDefinition flowcontrol)
		{
			NamedValueList updatedList = this.Properties;
			if (updatedList == null)
			{
				updatedList = new NamedValueList();
			}

			ExternalSequenceDefinition external = flowcontrol as ExternalSequenceDefinition;
			if (external == null)
				return updatedList;

			try
			{
				SequenceDefinition seq = external.ExternalDefinition;
				if (seq == null)
					return updatedList;

				if (seq.Properties == null || seq.Properties.Count == 0)
				{
					if (updatedList.Count > 0)
						return new NamedValueList();
					return updatedList;
				}
				bool needToRebuild = false;
				for(int i=updatedList.Count-1; i>=0; i--)
				{
					NamedValue namedValue = updatedList[i];

					PropertyDefinition match = seq.Properties.Find(namedValue.Name) as PropertyDefinition;
					if (match == null || match.Access != Access.Public)
					{
						needToRebuild = true;
					}
				}

				foreach(PropertyDefinition sequenceProperty in seq.Properties)
				{
					if ( sequenceProperty.Access == Access.Public && sequenceProperty.IsGlobal())
					{
						NamedValue old = updatedList.Find(sequenceProperty.Name) as NamedValue;
						if (old == null
							|| old.TypeId != sequenceProperty.TypeId)
						{
							needToRebuild = true;
						}

						// Unlike the shared case, the direction is corrected even when a rebuild
						// is already due.
						if (old != null
							&& old.Direction != ReferenceDirection.InOut) // this is not a problem, but we can fix it quiet.
						{
							old.Direction = ReferenceDirection.InOut;
						}
					}
				}

				if (needToRebuild)
				{
					NamedValueList newList = new NamedValueList();

					foreach(PropertyDefinition sequenceProperty in seq.Properties)
					{
						if ( sequenceProperty.Access == Access.Public && sequenceProperty.IsGlobal())
						{
							NamedValue old = updatedList.Find(sequenceProperty.Name) as NamedValue;

							newList.Add(this.NewOverride(old, sequenceProperty));
						}
					}

					return newList;
				}
				return updatedList;
			}
			catch(Exception e)
			{
				System.Diagnostics.Trace.WriteLine(SR.GetString("FileLoadFailed", external.FileName));
				System.Diagnostics.Trace.WriteLine("  Exception: ", e.Message);
				return updatedList;
			}
		}

		/// <summary>
		/// Used for Inline and Standard. It starts from the default overrides for the flow
		/// control's type and carries over the text of same-named, same-typed existing overrides.
		/// Null or expression values are cleared. The existing list is kept only if the counts
		/// match and every default has a same-typed counterpart. For example, 2 existing overrides
		/// against 3 defaults returns the defaults with the 2 values copied in. When the lists
		/// match, the edits made to defaultList are discarded.
		/// </summary>
		private NamedValueList UpdateInlineFlowControlProperties(FlowControlDefinition flowcontrol)
		{
			NamedValueList updatedList = this.Properties;
			if (updatedList == null)
			{
				updatedList = new NamedValueList();
			}

			if (this.Builder == null)
				return updatedList;

			NamedValueList defaultList = this.Builder.SequenceItem.BuildDefaultOverrides(flowcontrol.TypeId);

			bool match = (defaultList.Count == updatedList.Count);
			foreach(NamedValue nv in defaultList)
			{
				NamedValue orig = updatedList.Find(nv.Name) as NamedValue;
				if (orig != null && orig.TypeId == nv.TypeId)
				{
					if (orig.GetValue() == null
						|| orig.Kind == TextKind.Expression)
					{
						nv.SetValue(null);
					}
					else
					{
						nv.Text = orig.Text;
					}

					if (orig.Direction != nv.Direction)
					{
						orig.Direction = nv.Direction;
					}
				}
				else
				{
					match = false;
				}
			}
			if (!match)
				return defaultList;
			return updatedList;
		}

		/// <summary>
		/// Copies name and type and forces direction InOut. A null value or an expression is not
		/// carried over and the copy's value is set to null.
		/// </summary>
		private NamedValue NewOverride(NamedValue oldOverride)
		{
			if (oldOverride == null)
				return null;

			NamedValue newOverride = new NamedValue();
			newOverride.Direction = ReferenceDirection.InOut;
			newOverride.Name = oldOverride.Name;
			newOverride.TypeId = oldOverride.TypeId;
			if (oldOverride.GetValue() == null
				|| oldOverride.Kind == TextKind.Expression)
			{
				newOverride.SetValue(null);
			}
			else
			{
				newOverride.Text = oldOverride.Text;
			}

			return newOverride;
		}
		/// <summary>
		/// An existing override always wins. Otherwise a global property keeps its whole name, and
		/// any other keeps the text after its last dot ("Loop.Count" gives "Count").
		/// </summary>
		private NamedValue NewOverride(NamedValue oldOverride, PropertyDefinition sequenceProperty)
		{
			if (oldOverride != null)
			{
				return NewOverride(oldOverride);
			}
			if (sequenceProperty == null)
			{
				return null;
			}

			NamedValue newOverride = new NamedValue();
			newOverride.Direction = ReferenceDirection.InOut;
			if (sequenceProperty.IsGlobal())
				newOverride.Name = sequenceProperty.Name;
			else
				newOverride.Name = sequenceProperty.Name.Substring(sequenceProperty.Name.LastIndexOf('.')+1);
			newOverride.TypeId = sequenceProperty.TypeId;
			if (sequenceProperty.DefaultValue == null
				|| sequenceProperty.DefaultValue.Kind == TextKind.Expression)
			{
				newOverride.SetValue(null);
			}
			else
			{
				newOverride.Text = sequenceProperty.DefaultValue.Text;
			}
			return newOverride;
		}

		/// <summary>
		/// Standard flow controls are reconciled exactly like inline ones.
		/// </summary>
		private NamedValueList UpdateStandardFlowControlProperties(FlowControlDefinition flowcontrol)
		{
			return UpdateInlineFlowControlProperties(flowcontrol);
		}

		/// <summary>
		/// Called from the <see cref="Serialize"/> method so an object can readily serialize its
		/// own data.
		/// </summary>
		/// <param name="serializer">The <see cref="SequenceSerializer"/> that is to be used for serialization.</param>
		protected override void SerializeData(SequenceSerializer serializer)
		{
			// Writes the version and type id, then the base data, then StopOnFailCount;
			// DeserializeData reads the base data and StopOnFailCount in that same order.
			serializer.SetDataVersion(typeof(FlowControlItemDefinition).FullName, s_flowControlItemDefinitionVersion);
			serializer.AddValue("xs:type", FlowControlItemXmlTypeId, true);
			base.SerializeData(serializer);
			serializer.AddValue(s_stopOnFailName, m_stopOnFailCount, false);
		}

		/// <summary>
		/// Called from the <see cref="Deserialize"/> method so an object can readily deserialize its
		/// own data.
		/// </summary>
		/// <param name="serializer">The <see cref="SequenceSerializer"/> that is to be used for deserialization.</param>
		protected override void DeserializeData(SequenceSerializer serializer)
		{
			CheckVersion(serializer, s_flowControlItemDefinitionVersion, typeof(FlowControlItemDefinition).FullName);
			base.DeserializeData(serializer);
			m_stopOnFailCount = serializer.GetInt32(s_stopOnFailName);
		}

		/// <summary>
		/// Called from the <see cref="Deserialize"/> method so an object can deserialize the
		/// attributes of the serialized form.  This allows an object to get and use any information
		/// that was attached to the serialized form without having to understand or access the
		/// serialized form itself.
		/// </summary>
		/// <param name="serializer">The <see cref="SequenceSerializer"/> that is to be used for deserialization.</param>
		protected override void DeserializeAttributes(SequenceSerializer serializer)
		{
			CheckVersion(serializer, s_flowControlItemDefinitionVersion, typeof(FlowControlItemDefinition).FullName);
			base.DeserializeAttributes(serializer);
		}

		/// <summary>
		/// This method is called when the static checker is requested to check the validity of the definition.
		/// </summary>
		/// <returns>Returns a list of problems found by the check, if any.</returns>
		public override ProblemList Validate()
		{
			// Calling UpdatedProperties here can change the Direction of existing overrides in
			// place, so validating is not free of side effects.
			ProblemList problems = base.Validate();
			if (this.MethodCall == null)
			{
				Problem p = new Problem(new ProblemLocation("MethodCall", ProblemIdKind.Property),
					SR.GetString("MethodLookupError", "<none>", this.TypeId), ProblemSeverity.Error);
				p.LocationHint = this.FullName + ".MethodCall";
				Problem.Add(ref problems, p);
			}
			if (this.Builder != null)
			{
				// Uses the host-object lookup as the gate, while UpdatedProperties itself uses
				// FindReferenceDefinition.
				NamedDefinition definition = this.Builder.FindReferenceHostObjectDefinition(this, this.HostObject);

				if (definition != null)
				{
					NamedValueList newList = UpdatedProperties();
					if (newList != null && !newList.Equals(Properties))
					{
						Problem problem = new Problem(new ProblemLocation("Properties", ProblemIdKind.Property),
							SR.GetString("PropertiesMismatch"), ProblemSeverity.Error);
						problem.LocationHint = this.FullName + ".Properties";
						Problem.Add(ref problems, problem);
					}
				}
			}
			return problems;
		}
	}
}
