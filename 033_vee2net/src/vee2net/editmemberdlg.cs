/*
 * This dialog edits the arguments of a .NET member in a property grid, shows code produced by
 * GenerateCode on one tab, and lets the user configure input terminals per parameter on another.
 * Editing a grid value marks the parameters as changed, resyncs the terminal controls and
 * regenerates the code text at once. Terminal-tab edits only set a flag, so the code is
 * regenerated when the code tab is shown again. OK and NOP both build four lists of terminal data
 * that callers read back through properties. ControlSite is a bare ISite that reports design mode,
 * has an empty container and provides no component or services.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Resources;

namespace vee2net
{
	public partial class DotNetEditMemberDlg : System.Windows.Forms.Form
	{

		#region Private Data Members

		private Type m_type;

		private string m_assemblyFileDir;

		private MemberInfo m_memberInfo;

		private ArrayList m_paramStrList;

		private string m_paramDescriptions;

		private TabControl m_tabControl;

		private TabPage m_tabPage1;

		private TabPage m_tabPage2;

		private PropertyGrid m_propGrid;

		private TextBox m_lbCode;

		private Panel m_panel;

		private Button m_OK;

		private Button m_NOP;

		private Button m_cancel;

		private Button m_help;

		private Button m_memberHelp;

		private RadioButton[] m_rbConsts;
		
		private RadioButton[] m_rbVars;

		private TextBox[] m_tbParamNames;

		private CheckBox[] m_cbCreateTerminals;

		private ErrorProvider m_errp;

		private Vee2Net m_vee2Net;

		private AssemblyReflector m_reflector;

		private string m_variableName;

		private string m_memberInfoStr;

		private PropertyTable m_propTable;

		private int m_isSet;

		private int m_isStatic;

		private ArrayList m_code;

		private MethodBase m_mb;

		private PropertyInfo m_propInfo;

		private FieldInfo m_fieldInfo;

		private ConstructorInfo m_ci;

		private Type m_returnType;

		private string m_prefix;

		private string m_prefixWithIndexParams;	// m_prefix + arglist;

		private System.Collections.ArrayList m_terminalNames;

		private System.Collections.ArrayList m_terminalDirections;

		private System.Collections.ArrayList m_terminalTypes;

		private System.Collections.ArrayList m_terminalShapes;

		private bool m_NOPClicked;
		
		private int m_editParamChanged; // 0 means hasn't changed; 1 means has changed
						 	   // controls visibility of the config terminals tab

		private int m_configTerminalChanged; // 0 no change, 1 changed (controls whether code is regenerated)

		private int m_configTerminalVisited; // 0 hasn't been visited, 1 has
								// controls whether config tab resets on each visit.

		private static string m_dummySpace = "^^^^^^";
		
		private string m_addrString;				// mnemonic

		private bool m_performQuery;			// whether to query for fields during editing params

		private bool m_performReset;  		// whether to reset params

		private ArrayList m_indexParams;

		private ArrayList m_indexParamRealNames;

		#endregion

		private void AfterConfirmOfEditMember()
		{
			// GenerateCode runs here only for its side effects, because its returned text is not
			// used.
			GenerateCode();

			// store terminal names and directions only when radio buttons are checked (expression),
			// otherwise assign a null or place holder
			//
			m_terminalNames = new ArrayList();
			m_terminalDirections = new ArrayList();
			
			// When there are no checkbox controls, names and directions stay empty while types and
			// shapes below are still filled, so the lists can differ in length.
			if(m_cbCreateTerminals != null)
			{
				// Each parameter adds exactly one entry to both lists, using null as a
				// placeholder, so entry i stays aligned with parameter i. A checked but constant
				// parameter gets a null name and the checkbox text as its direction.
				for(int i=0; i<m_cbCreateTerminals.Length; i++)
				{
					if(m_cbCreateTerminals[i].Checked && m_rbConsts[i].Checked == false)
					{
						m_terminalNames.Add(m_tbParamNames[i].Text);
					}
					else
					{
						m_terminalNames.Add(null);//holding place for a terminal that is not created
					}

					if(m_cbCreateTerminals[i].Checked)
					{
						m_terminalDirections.Add(m_cbCreateTerminals[i].Text);
					}
					else
					{
						m_terminalDirections.Add(null); // place holder; note that this sets direction to null
					}
				}
			}

			m_terminalTypes = new ArrayList();
			m_terminalShapes = new ArrayList();

			int c = this.m_propTable.Properties.Count;

			for(int i=0; i<c; i++)
			{
				// Type.GetType returns null for a name it cannot resolve, and that null is passed
				// to GetTypeAndShape as it is.
				Type t = Type.GetType(((PropertySpec)this.m_propTable.Properties[i]).TypeName);
				string type = null;
				string shape = null;
				GetTypeAndShape(t, ref type, ref shape);

				m_terminalTypes.Add(type);
				m_terminalShapes.Add(shape);
			}

			// For a constructor, two entries go in at index 0 of every list: a null name, an
			// "Create Input Terminal" direction, and "Any" as type and shape. Parameter i then
			// sits at index i+2.
			if(m_ci != null)
			{
				// no return value
				// place holders are required for member def and return type
				m_terminalNames.Insert(0,null);
				m_terminalNames.Insert(0,null);

				m_terminalDirections.Insert(0,"Create Input Terminal");
				m_terminalDirections.Insert(0,"Create Input Terminal");
			
				m_terminalTypes.Insert(0,"Any");
				m_terminalTypes.Insert(0,"Any");
				m_terminalShapes.Insert(0,"Any");
				m_terminalShapes.Insert(0,"Any");
			}
		}

		// disable Terminal name if it is not a string or is null
		// disable Terminal config if it is not enabled
		//
		private void UpdateTerminalTab()
		{
			// The control arrays are indexed with the property index, so they must stay parallel
			// to m_propTable.Properties.
			int c = this.m_propTable.Properties.Count;
			
			for(int i=0; i<c; i++)
			{
				PropertySpec spec = (PropertySpec)this.m_propTable.Properties[i];
				Type t = Type.GetType(spec.TypeName);
				
				if(this.m_propTable[spec.Name] != null)
				{
					string s = this.m_propTable[spec.Name].ToString();
						
					// A string-typed parameter counts as having a value even when its text is
					// empty. The type check is evaluated only when the text is empty.
					if( (s != null && s.Length > 0) || (t.Equals(typeof(System.String))) )
					{
						// Before the config tab is first visited, every parameter with a value is
						// forced to constant. After that, only parameters already marked constant
						// have their text refreshed, so the user's non-constant choices survive.
						if( m_rbConsts[i].Checked == true || m_configTerminalVisited == 0)
						{
							this.m_tbParamNames[i].Text = this.m_propTable[spec.Name].ToString();
							this.m_tbParamNames[i].Enabled = false;
							this.m_cbCreateTerminals[i].Enabled = false;
							this.m_cbCreateTerminals[i].Checked = false;
							this.m_rbConsts[i].Checked = true;
						}

						this.m_rbConsts[i].Enabled = true;
					}
				}		
			}
			
			// Clearing this makes later tab switches skip the resync until the grid is edited
			// again.
			m_editParamChanged = 0;
		}

		private int IsTypeEditSupported(System.Type type)
		{
			// Returns 1 for primitives other than IntPtr and UIntPtr, and for string, bool, enums
			// (including System.Enum itself), Color, Font, Image and DateTime. It returns 0 for
			// anything else.
			if(type.IsPrimitive == true && // "int" matches "System.Int32"; "float" matches "System.Single"
				type.Equals(typeof(System.IntPtr)) == false && type.Equals(typeof(System.UIntPtr)) == false)
				return 1;	
			else if (type.Equals(typeof(System.String)) == true ||
				type.Equals(typeof(System.Boolean)) == true ||
				typeof(System.Enum).IsAssignableFrom(type) == true ||
				type.Equals(typeof(System.Drawing.Color)) == true ||
				type.Equals(typeof(System.Drawing.Font)) == true ||
				type.Equals(typeof(System.Drawing.Image)) == true ||
				type.Equals(typeof(System.DateTime)) == true
				 )
			{
				return 1;
			}
			else
				return 0;
		}

		public System.Collections.ArrayList Code
		{
			get
			{
				return m_code;
			}
		}

		/// <summary>
		/// Assigning the list immediately repopulates the property grid. The property has no
		/// getter.
		/// </summary>
		public System.Collections.ArrayList ParamStrList
		{
			set
			{
				this.m_paramStrList = value;
				this.PopulatePropertyGrid();
			}
		}

		public int IsSet
		{
			set
			{
				this.m_isSet = value;
			}
		}

		public int IsStaticMember
		{
			set
			{
				this.m_isStatic = value;
			}
		}
		/// <summary>
		/// NOP also leaves DialogResult as OK, so callers need this flag to tell it apart from OK.
		/// </summary>
		public bool isNOPClicked
		{
			get
			{
				return m_NOPClicked;
			}
		}

		public System.Collections.ArrayList TerminalNames
		{
			get
			{
				return m_terminalNames;
			}

			set
			{
				m_terminalNames = value;
			}
		}

		public System.Collections.ArrayList TerminalDirections
		{
			get
			{
				return m_terminalDirections;
			}
		}

		public System.Collections.ArrayList TerminalTypes
		{
			get
			{
				return m_terminalTypes;
			}
		}

		public System.Collections.ArrayList TerminalShapes
		{
			get
			{
				return m_terminalShapes;
			}
		}


		protected void PropGrid_ValueChanged(object sender, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			m_editParamChanged = 1;

			UpdateTerminalTab();

			// A grid edit makes the code tab current at once, so the config flag is not needed
			// here.
			m_lbCode.Text = GenerateCode();
		}

		protected void TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is the code tab and index 1 the config terminals tab. Opening tab 1 without
			// grid edits only marks it visited. Returning to tab 0 regenerates the code only if a
			// terminal control changed, then clears that flag.
			if(m_tabControl.SelectedIndex == 1)// selected config terminals tab
				m_configTerminalVisited = 1;

			if( m_editParamChanged == 1 || m_tabControl.SelectedIndex != 1) // the tab is code tab or params changed
			{
				if(m_tabControl.SelectedIndex == 0) // the code tab is displayed
				{
					if(m_configTerminalChanged == 1)
					{
						m_lbCode.Text = GenerateCode();
						m_configTerminalChanged = 0;
					}
				}
				else
				{
					UpdateTerminalTab();
				}
			}
		}	

		protected void RadioButton_CheckChanged(object sender, System.EventArgs e)
		{
			// This depends on the group box layout: child 5 is the name textbox, child 6 is the
			// create-terminal checkbox, and the box's child index among its siblings equals the
			// parameter index. Reordering the controls breaks this mapping.
			System.Windows.Forms.RadioButton rb = (RadioButton)sender;
			System.Windows.Forms.GroupBox gb = (GroupBox)rb.Parent;
			System.Windows.Forms.TextBox tb = (TextBox)(gb.Controls)[5]; // paramName
			string paramName;
			System.Windows.Forms.CheckBox chkBox = (CheckBox)(gb.Controls)[6]; // createterminal

			int idx = gb.Parent.Controls.GetChildIndex(gb); // the index of the group box which corresponds to the param index

			paramName = ((PropertySpec)this.m_propTable.Properties[idx]).Name;

			// A constant parameter shows its current value and locks the name and checkbox.
			// Otherwise the textbox reverts to the parameter name.
			if(rb.Checked)
			{
				tb.Text = this.m_propTable[paramName].ToString();
				tb.Enabled = false;
				chkBox.Enabled = false;
			}
			else
			{
				tb.Text = paramName;
				tb.Enabled = true;
				chkBox.Enabled = true;
			}
			
			// Any radio change marks the code as stale for the next visit to the code tab.
			m_configTerminalChanged = 1;
		}

		protected void ParamName_Changed(object sender, System.EventArgs e)
		{
			m_configTerminalChanged = 1;
		}

		protected void CreateTerminal_Changed(object sender, System.EventArgs e)
		{
			m_configTerminalChanged = 1;
		}

		protected void OK_Click(object sender, System.EventArgs e)
		{
			// The terminal lists are rebuilt before Close, so they are ready when the caller reads
			// the result.
			this.DialogResult = DialogResult.OK;
			AfterConfirmOfEditMember();
			this.Close();
		}


		protected void NOP_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			AfterConfirmOfEditMember();
			this.m_NOPClicked = true;
			this.Close();
			
		}

		protected void Cancel_Click(object sender, System.EventArgs e)
		{
			// Cancel skips AfterConfirmOfEditMember, so the terminal lists keep whatever values
			// they held before.
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		protected void Help_Requested(object sender, HelpEventArgs e)
		{
			// sender is Form if 1) press ESC or 2) click system button "x" or "?"
			//
			Control control = sender as Control;
			string keyword;
		
			// The sender's Tag is the help keyword. The form's Tag is used when the sender is not
			// a Control or has no Tag. A non-string Tag yields a null keyword.
			if(control != null && control.Tag != null)
				keyword = control.Tag as string;
			else 
			{
				keyword = this.Tag as string;
			}
			
			m_vee2Net.ShowHelp(keyword);

			// Marking the request handled stops any further help processing.
			e.Handled = true;
		}


		// connected with member help button
		//
		protected void Help_Click(object sender, System.EventArgs e)
		{
			// Always uses the form's Tag, whichever control was clicked.
			string keyword = this.Tag as string;
			m_vee2Net.ShowHelp(keyword);
		}

	}

	public class ControlSite : System.ComponentModel.ISite
	{
		private System.ComponentModel.Container m_container = null;
		private bool m_bDesignMode;
		private string m_name;

		public ControlSite()
		{
			// Design mode starts true and can be changed through the DesignMode setter.
			m_bDesignMode = true; // set to "false" to avoid designer logic

			// squelch NullReferenceExceptions on unserializable components
			this.m_container = new System.ComponentModel.Container();
		}

		public virtual IComponent Component
		{
			get
			{
				// A site with no component and no services: GetService below also returns null for
				// every request.
				return null;
			}
		}

		public virtual IContainer Container
		{
			get
			{
				return this.m_container;
			}
		}

		public virtual bool DesignMode
		{
			get
			{
				return this.m_bDesignMode;
			}

			set
			{
				this.m_bDesignMode = value;
			}
		}

		public virtual string Name
		{
			get
			{
				return this.m_name;
			}

			set
			{
				this.m_name = value;
			}
		}

		public virtual object GetService(System.Type serviceType)
		{
			return null;
		}

	}
}
