using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Web.UI.Design.WebControls;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Summary description for CheckedListBoxFlagsEditor.
	/// </summary>
	internal class CheckedListBoxFlagsEditor : UITypeEditor
	{
		// we need a way to hold onto the reference  
		private bool m_handleLostfocus = false;
		private IWindowsFormsEditorService m_edSvc = null;
		private CheckedListBox m_checkedListBox = null;
		private Type m_enumType = null;

		#region Editor
		//Editor
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without a context, instance or provider there is nothing to edit against, so the
			// incoming value is returned unchanged.
			if ( context == null || context.Instance == null || provider == null )
				return value;
			m_edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if ( m_edSvc == null )
				return value;
			m_checkedListBox = new CheckedListBox();
			m_checkedListBox.BorderStyle = BorderStyle.FixedSingle;
			m_checkedListBox.CheckOnClick = true;
			m_checkedListBox.MouseDown += new MouseEventHandler( OnMouseDown );
			m_checkedListBox.ItemCheck += new ItemCheckEventHandler( OnItemCheck );
			//get enum value
			int intValue = (int) Convert.ChangeType( value, typeof( int ) );
			//get property data type
			m_enumType = context.PropertyDescriptor.PropertyType;
			//construct list
			foreach ( string name in Enum.GetNames( m_enumType ) )
			{
				object enumValue = Enum.Parse( m_enumType, name );
				// An item starts checked only when all of its bits are present in the current
				// value, so a name whose value is zero always starts checked.
				bool select = ( ( intValue &  (int) enumValue ) == (int) enumValue );
				m_checkedListBox.Items.Add( name, select );
			}
			//show list
			m_edSvc.DropDownControl( m_checkedListBox );
			//calculate result
			int result = 0;
			foreach ( string s in m_checkedListBox.CheckedItems )
			{
				int enumValue = (int) Enum.Parse( m_enumType, s );
				result |= enumValue;
			}
			// The checked values are OR-ed and converted back to the property's enum type. With
			// nothing checked the result is zero.
			return Enum.ToObject( context.PropertyDescriptor.PropertyType, result );
		}
		#endregion	//Editor

		#region Other events
		//When an item gets checked, uncheck the other items that share flags with it.
		private void OnItemCheck( object sender, ItemCheckEventArgs e )
		{
			string strName = (string) m_checkedListBox.Items[ e.Index ];
			int itemValue = (int) Enum.Parse( m_enumType, strName );
			
			//deal with unselecting any other items
			for ( int i = 0; i < m_checkedListBox.Items.Count; i++ )
			{
				if ( i != e.Index )
				{
					strName = (string)m_checkedListBox.Items[ i ];
					int val = (int) Enum.Parse( m_enumType, strName );
					if ( e.CurrentValue == CheckState.Unchecked )
					{
						// This runs only when the clicked item is about to become checked. Any
						// other item sharing at least one bit with it is unchecked; for example,
						// checking 3 unchecks 1 and 2 but leaves 4.
						if ( ( ~itemValue & val ) != val )
							m_checkedListBox.SetItemChecked( i, false );
					}
				}
			}
		}

		//Monitor wheter the mouse is clicked on checkbox of check list box
		private void OnMouseDown( object sender, MouseEventArgs e )
		{
			// The flag ensures the LostFocus handler is attached at most once per editor instance.
			if ( m_handleLostfocus == false )
			{
				if (  m_checkedListBox.ClientRectangle.Contains( m_checkedListBox.PointToClient( new Point( e.X, e.Y ) ) ) )
				{
					// Closing on lost focus lets the drop-down dismiss itself when the user moves
					// away from the list.
					m_checkedListBox.LostFocus += new EventHandler( ValueChanged );
					m_handleLostfocus = true;
				}
			}
		}

		//Close the drop-down list when check list box is lost focus.
		private void ValueChanged( object sender, EventArgs e )
		{
			if ( m_edSvc != null )
				m_edSvc.CloseDropDown();
		}

		//Specify the edit style used by edit value method
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.DropDown;
		}
		#endregion //Other events
	}
}
