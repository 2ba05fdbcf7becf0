using System;
using System.Collections;
using System.ComponentModel;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// DefinitionCollectionBase is the generic base collection class of IDs and Definitions.
	/// </summary>
	[Serializable()]
	public class DefinitionCollectionBase : CollectionBase 
	{
		/// <summary>
		/// The parent is pushed down to every child both when it is set and when a child is
		/// inserted, so every child shares this owner.
		/// </summary>
		NamedDefinition m_parent = null;
		internal void Insert (int index, object value)
		{
			List.Insert(index, value);
		}

		internal object this[int index]
		{
			get {return List[index];}
			set {List[index] = value;}
		}
		/// <summary>
		/// Gets the parent definition that owns this collection.
		/// </summary>
		[Browsable(false)]
		public NamedDefinition Parent
		{
			get {return m_parent;}
			set 
			{ 
				m_parent = value;
				foreach (object obj in List)
				{
					NamedDefinition namedDef = obj as NamedDefinition;
					if (namedDef != null)
					{
						namedDef.Parent = value;
					}
				}
			}
		}
		bool m_allowUndo = true;
		/// <summary>
		/// Gets or sets whether this collection supports undo of the collection itself (operations such
		/// as clear or adding and removing collection items). Undo of individual collection items
		/// is supported, but this control whether you can undo the collection operation itself.
		/// </summary>
		internal bool AllowUndo
		{
			get {return m_allowUndo;}
			set {m_allowUndo = value;}
		}
		/// <summary>
		/// Finds the definition with the given name, or returns null if there is none.
		/// </summary>
		public NamedDefinition Find(string itemName) 
		{
			foreach (object obj in List)
			{
				NamedDefinition itemDefinition = obj as NamedDefinition;
				if (itemDefinition != null && itemDefinition.Name == itemName)
				{
					return itemDefinition;
				}
			}
			return null;
		}

		/// <summary>
		/// Two collections are equal when they are the same type and their items are equal in
		/// order. A null argument falls through to reference equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj != null && obj.GetType() != this.GetType())
			{
				return false;
			}
			DefinitionCollectionBase other = obj as DefinitionCollectionBase;
			if (other != null)
			{
				if (other.Count != this.Count)
				{
					return false;
				}
				for (int i=0; i < Count; i++)
				{
					object val1 = this.List[i];
					object val2 = other[i];
					if (val1 != null && ! val1.Equals (val2))
					{
						return false;
					}
					if (val1 == null && val2 != null)
					{
						return false;
					}
				}
				return true;
			}
			return base.Equals (obj);
		}

		/// <summary>
		/// Uses reference identity, which stays consistent with Equals only for instances of the
		/// same object.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		
		#region collection mothods

		/// <summary>
		/// Undo is recorded before the change, while index and value still describe the state to go
		/// back to.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			if (AllowUndo)
			{
				UndoActionManager.RegisterUndoAction (new CollectionUndoAction (this, ChangeCode.ChildAdd, index, value, ItemName (value)));
			}
		}

		protected override void OnInsertComplete(int index, object value)
		{
			if (value is NamedDefinition)
			{
				NamedDefinition child = (NamedDefinition) value;
				child.Parent = this.Parent;
				RegisterForChildChanges (child);
				RaiseDefinitionChangeEvent (ChangeCode.ChildAdd, (Definition) value);
			}
		}

		protected override void OnRemove(int index, object value)
		{
			if (AllowUndo)
			{
				UndoActionManager.RegisterUndoAction (new CollectionUndoAction (this, ChangeCode.ChildRemove, index, value, ItemName (value)));
			}
		}

		/// <summary>
		/// Items that are not definitions raise no event and were never subscribed.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			if (value is Definition)
			{
				UnregisterForChildChanges ((Definition) value);
				RaiseDefinitionChangeEvent (ChangeCode.ChildRemove, (Definition) value);
			}
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{	
			if (AllowUndo && oldValue != newValue)
			{
				UndoActionManager.RegisterUndoAction (new CollectionUndoAction (this, ChangeCode.ChildChange, index, oldValue, ItemName (oldValue)));
			}
		}
		
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			if (oldValue == newValue)
			{
				return;
			}
			if (oldValue is Definition)
			{
				UnregisterForChildChanges ((Definition) oldValue);
			}
			if (newValue is Definition)
			{
				RegisterForChildChanges ((Definition) newValue);
				RaiseDefinitionChangeEvent (ChangeCode.ChildChange, (Definition) newValue);
			}
		}

		/// <summary>
		/// Each step is recorded at index 0, so undoing them in reverse puts the items back in
		/// their original order. Events only happen when AllowUndo is true.
		/// </summary>
		protected override void OnClear()
		{
			if (AllowUndo)
			{
				for (int i=0; i < List.Count; i++)
				{
					object obj = List [i];
					UndoActionManager.RegisterUndoAction (new CollectionUndoAction  (this, ChangeCode.ChildRemove, 0, obj, ItemName (obj)));
					if (obj is Definition)
					{
						UnregisterForChildChanges ((Definition) obj);
						RaiseDefinitionChangeEvent (ChangeCode.ChildRemove, (Definition) obj);
					}
				}
			}
			else
			{
				foreach (object obj in List)
				{
					if (obj is Definition)
					{
						UnregisterForChildChanges ((Definition) obj);
					}
				}
			}
		}
		/// <summary>
		/// A null child means the whole collection was cleared.
		/// </summary>
		protected override void OnClearComplete()
		{
			RaiseDefinitionChangeEvent (ChangeCode.ChildRemove, null);
		}

		protected override void OnValidate(object value)
		{
		}

		/// <summary>
		/// Returns a string representing the key used in indexing a definition. By default, this is the
		///  definition's ToString versus Name property. Override to allow the grid to use a string that may
		///  not be a display name --> such as UID's for instance definitions.
		/// </summary>
		/// <param name="item">The item to get the index string for.</param>
		/// <returns>The string to get the collection item.</returns>
		protected virtual string ItemName (object item)
		{
			if (item is NamedDefinition)
			{
				return ((NamedDefinition) item).Name;
			}
			if (item is PropertyDefinition)
			{
				return ((PropertyDefinition) item).Name;
			}
			return string.Empty;
		}
		#endregion

		UndoActionManager m_undoActionManager = null;
		/// <summary>
		/// Gets or sets the UndoActionManager used by this definition collection when responding to changes 
		/// in its content. Normally this will return the sequence-wide undo action manager, but if the collection
		/// is not associated with a sequence definition (when this.Parent == null), an undo action manager
		/// will be created specifically for this collection.
		/// </summary>
		/// <remarks>
		/// The only case in which setting the UndoActionManager will have any effect is if the Definition
		/// collection is not currently associated with a SequenceDefinition. Otherwise, the collection
		/// will use the SequenceDefinition's UndoActionManager (the same instance that is seen when using
		/// the UndoActionManager property of the SequenceDefinition itself).
		/// If the collection is associated with a SequenceDefinition the actual undo action manager used at the moment can
		/// be retrieved by using the current value of <code>this.Parent.Builder.UndoActionManager</code>.
		/// </remarks>
		public UndoActionManager UndoActionManager
		{
			get
			{
				SequenceDefinitionBuilder builder = null;
				if (Parent != null)
				{
					builder = Parent.Builder;
				}
				if (builder != null && builder.GetRootSequenceDefinition() != null)
				{
					// return the root's UndoActionManager
					SequenceDefinition root = builder.GetRootSequenceDefinition();
					// Once a parent with a root exists, any private manager is invalidated, so its
					// steps can no longer be undone.
					if (m_undoActionManager != null && m_undoActionManager != root.UndoActionManager)
					{
						// invalidate the old one, we're not using it anymore
						m_undoActionManager.Invalidate();
						m_undoActionManager = null;
					}
					return root.UndoActionManager;
				}
				if (m_undoActionManager == null)
				{
					m_undoActionManager = new UndoActionManager();
				}
				return m_undoActionManager;
			}
			set
			{
				// don't set the undo action manager if we have a SequenceDefinition, as we'll be using that all the time
				SequenceDefinitionBuilder builder = null;
				if (Parent != null)
				{
					builder = Parent.Builder;
				}
				// A manager can only be assigned while the collection has no root sequence
				// definition; otherwise the assignment is ignored.
				if (builder == null || builder.GetRootSequenceDefinition() == null)
				{
					if (value != m_undoActionManager && m_undoActionManager != null)
					{
						// invalidate the old one, we have a new one to use
						m_undoActionManager.Invalidate();
					}
					m_undoActionManager = value;
				}
			}
		}

		#region code to support connection between underlying definitions and collection
		/// <summary>
		/// Handler for ComponentChanged events in child objects. Used by the Parent.
		/// </summary>
		private event DefinitionChangeEventHandler m_definitionChanged;
		/// <summary>Event to invoke when any definition in this collection has changed.</summary>
		public event DefinitionChangeEventHandler DefinitionChanged
		{
			add {m_definitionChanged += value;}
			remove {m_definitionChanged -= value;}
		}
		/// <summary>
		/// Called when a definition in the collection has changed.
		/// </summary>
		public void ChildChanged (object sender, DefinitionChangeEventArgs data)
		{
			if (m_definitionChanged != null)
			{
				ChangeCode code = data.ChangeCode;
				// Property changes inside a child are reported as a change to a child of this
				// collection.
				if (code == ChangeCode.PropertyChange)
				{
					code = ChangeCode.ChildChange;
				}
				m_definitionChanged (this, new DefinitionChangeEventArgs (data.DefinitionChanged, code));
			}
		}
		private void RegisterForChildChanges (Definition child)
		{
			// Every subscription here has to be matched by an unsubscription when the item is
			// removed, replaced or cleared, or the child will keep raising events on this
			// collection.
			child.DefinitionChanged += new DefinitionChangeEventHandler (ChildChanged);
		}
		private void UnregisterForChildChanges (Definition child)
		{
			child.DefinitionChanged -= new DefinitionChangeEventHandler (ChildChanged);
		}
		private void RaiseDefinitionChangeEvent (ChangeCode code, Definition child)
		{
			if (m_definitionChanged != null)
			{
				m_definitionChanged (this, new DefinitionChangeEventArgs (child, code));
			}
		}

		#endregion


	}
}
