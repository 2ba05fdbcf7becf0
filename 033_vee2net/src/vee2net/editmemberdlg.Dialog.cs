/*
 * Lets the user set the arguments of one member chosen elsewhere and previews the resulting call.
 * The constructor follows the property and field path in prefix down to the member's type. It
 * finds the member whose reflector string equals memberInfoStr and sorts it into method,
 * constructor, property or field, with its return type. PopulatePropertyGrid then makes one grid
 * row and one terminal group per argument. GenerateCode turns the rows and the Constant or
 * Expression choices into one line, using Literal for constants. GetTypeAndShape maps a .NET type
 * to the host's terminal type and shape.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace vee2net
{
	public partial class DotNetEditMemberDlg
	{
		/// <summary>
		/// Edits the arguments of a member chosen in the select-member dialog (memberInfoStr, found
		/// on the type reached from type through the properties and fields named by prefix), lets
		/// the user choose for each one a constant or an input terminal, and shows the call.
		/// </summary>
		public DotNetEditMemberDlg(Vee2Net vee2Net, Type type, string assemblyFilePath, string memberInfoStr,
			string prefix, string addrString, int performQuery, int performReset, int isSet, int isStatic)
		{
			m_vee2Net = vee2Net;
			m_reflector = vee2Net.GetAssemblyReflector();
			m_type = type;
			m_assemblyFileDir = assemblyFilePath;
			m_memberInfoStr = memberInfoStr;
			m_prefix = prefix;
			m_addrString = addrString;
			// The host passes these flags as ints, and any nonzero value means true. m_isSet and
			// m_isStatic stay ints and are tested against zero.
			m_performQuery = performQuery != 0;
			m_performReset = performReset != 0;
			m_isSet = isSet;
			m_isStatic = isStatic;

			Type memberType = type;
			if (prefix != null && prefix.Length > 0)
			{
				// For example, "Config.Port" moves to the type of property Config, then to the
				// type of Port on it. A property is tried before a field of the same name.
				foreach (string part in prefix.Split('.'))
				{
					PropertyInfo pi = memberType.GetProperty(part);
					memberType = pi != null ? pi.PropertyType : memberType.GetField(part).FieldType;
				}
			}
			// Constructors come first, then public instance and static members, including
			// inherited statics. The first member whose reflector string matches wins.
			ArrayList members = new ArrayList(memberType.GetConstructors());
			members.AddRange(memberType.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy));
			foreach (MemberInfo mi in members)
			{
				if (m_reflector.QueryMemberString(mi, 0, 1) == memberInfoStr)
				{
					m_memberInfo = mi;
					break;
				}
			}
			// With no match, the constructor throws before any control is built.
			if (m_memberInfo == null)
				throw new MissingMemberException(memberType.FullName, memberInfoStr);

			// A constructor is also a MethodBase, so m_mb is set for both methods and
			// constructors. m_returnType stays null for constructors and events.
			m_mb = m_memberInfo as MethodBase;
			m_ci = m_memberInfo as ConstructorInfo;
			m_propInfo = m_memberInfo as PropertyInfo;
			m_fieldInfo = m_memberInfo as FieldInfo;
			if (m_memberInfo is MethodInfo)
				m_returnType = ((MethodInfo)m_memberInfo).ReturnType;
			else if (m_propInfo != null)
				m_returnType = m_propInfo.PropertyType;
			else if (m_fieldInfo != null)
				m_returnType = m_fieldInfo.FieldType;

			// The grid fill uses m_propGrid, m_tabPage2 and m_lbCode, so the controls must exist
			// first.
			InitializeComponent();
			PopulatePropertyGrid();
		}

		/// <summary>
		/// The panel is added after the tab control, so it docks at the bottom first and the tab
		/// control fills the rest. The title uses m_memberInfoStr, which the constructor has
		/// already set.
		/// </summary>
		private void InitializeComponent()
		{
			m_tabControl = new TabControl();
			m_tabPage1 = new TabPage("Parameters");
			m_tabPage2 = new TabPage("Configure Terminals");
			m_propGrid = new PropertyGrid();
			m_lbCode = new TextBox();
			m_panel = new Panel();
			m_OK = new Button();
			m_NOP = new Button();
			m_cancel = new Button();
			m_help = new Button();
			m_memberHelp = new Button();
			m_errp = new ErrorProvider();

			SuspendLayout();
			m_propGrid.Dock = DockStyle.Fill;
			m_propGrid.ToolbarVisible = false;
			m_propGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(PropGrid_ValueChanged);
			m_lbCode.Dock = DockStyle.Bottom;
			m_lbCode.Multiline = true;
			m_lbCode.ReadOnly = true;
			m_lbCode.Height = 60;
			m_tabPage1.Controls.Add(m_propGrid);
			m_tabPage1.Controls.Add(m_lbCode);
			m_tabPage2.AutoScroll = true;
			m_tabControl.Dock = DockStyle.Fill;
			m_tabControl.TabPages.Add(m_tabPage1);
			m_tabControl.TabPages.Add(m_tabPage2);
			m_tabControl.SelectedIndexChanged += new EventHandler(TabControl_SelectedIndexChanged);

			int x = 6;
			foreach (Button button in new Button[] {m_OK, m_NOP, m_cancel, m_help, m_memberHelp})
			{
				button.Location = new Point(x, 6);
				button.Size = new Size(86, 24);
				x += 92;
				m_panel.Controls.Add(button);
			}
			m_OK.Text = "OK";
			m_NOP.Text = "NOP";
			m_cancel.Text = "Cancel";
			m_help.Text = "Help";
			m_memberHelp.Text = "Member Help";
			m_OK.Click += new EventHandler(OK_Click);
			m_NOP.Click += new EventHandler(NOP_Click);
			m_cancel.Click += new EventHandler(Cancel_Click);
			m_help.Click += new EventHandler(Help_Click);
			m_memberHelp.Click += new EventHandler(MemberHelp_Click);
			m_panel.Dock = DockStyle.Bottom;
			m_panel.Height = 36;

			AcceptButton = m_OK;
			CancelButton = m_cancel;
			ClientSize = new Size(480, 420);
			Controls.Add(m_tabControl);
			Controls.Add(m_panel);
			Text = "Edit " + m_memberInfoStr;
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			HelpRequested += new HelpEventHandler(Help_Requested);
			ResumeLayout();
		}

		private void MemberHelp_Click(object sender, EventArgs e)
		{
			// The stored assembly path goes in the assembly-name argument, together with the
			// namespace and name of the member's declaring type.
			m_vee2Net.ShowHelp(this.Handle, m_assemblyFileDir, m_memberInfo.DeclaringType.Namespace, m_memberInfo.DeclaringType.Name, m_memberInfo.Name);
		}

		/// <summary>
		/// Puts the member's arguments in the grid (the parameters; for a set, the index parameters
		/// and the value), with the values the host passed in ParamStrList unless a reset is asked
		/// for, and builds one terminal group per argument on the second page. Types the grid cannot
		/// edit are entered as text.
		/// </summary>
		private void PopulatePropertyGrid()
		{
			// Methods and constructors contribute their parameters and properties their index
			// parameters. A field has none.
			ArrayList parameters = new ArrayList();
			if (m_mb != null)
				parameters.AddRange(m_mb.GetParameters());
			else if (m_propInfo != null)
				parameters.AddRange(m_propInfo.GetIndexParameters());

			m_propTable = new PropertyTable();
			// The loop runs one step past the parameters to add a "value" row for a property or
			// field set; otherwise it stops there. A set of this[int i] gives rows "i" and
			// "value".
			for (int i = 0; i <= parameters.Count; i++)
			{
				string name;
				Type t;
				Direction dir = Direction.InOnly;
				if (i < parameters.Count)
				{
					ParameterInfo pi = (ParameterInfo)parameters[i];
					name = pi.Name;
					t = pi.ParameterType;
					// A by-ref parameter is shown as its element type. An out parameter is OutOnly
					// and a ref parameter is InOut.
					if (t.IsByRef)
					{
						t = t.GetElementType();
						dir = pi.IsOut ? Direction.OutOnly : Direction.InOut;
					}
				}
				else if (m_isSet != 0 && (m_propInfo != null || m_fieldInfo != null))
				{
					name = "value";
					t = m_returnType;
				}
				else
					break;

				bool editable = IsTypeEditSupported(t) == 1;
				// A value type defaults to its zero instance. Strings and types the grid cannot
				// edit default to "" so they are edited as text, and other reference types default
				// to null.
				object defaultValue = t.IsValueType ? Activator.CreateInstance(t) : (t.Equals(typeof(string)) || !editable ? "" : null);
				object value = defaultValue;
				// A saved value is matched to its row by index. Editable types are parsed with
				// their type converter in the invariant culture; other values stay as raw text.
				if (!m_performReset && m_paramStrList != null && i < m_paramStrList.Count && m_paramStrList[i] != null)
				{
					string text = m_paramStrList[i].ToString();
					value = editable ? TypeDescriptor.GetConverter(t).ConvertFromInvariantString(text) : text;
				}
				string typeName = t.AssemblyQualifiedName;
				// A type the grid cannot edit is given the string converter type, so its row takes
				// text. The type's full name is the text the terminal page shows after "Type:".
				m_propTable.Properties.Add(new PropertySpec(name, typeName, editable ? typeName : typeof(string).AssemblyQualifiedName,
					defaultValue, t.FullName, dir));
				m_propTable[name] = value;
			}
			m_propGrid.SelectedObject = m_propTable;

			int count = m_propTable.Properties.Count;
			m_rbConsts = new RadioButton[count];
			m_rbVars = new RadioButton[count];
			m_tbParamNames = new TextBox[count];
			m_cbCreateTerminals = new CheckBox[count];
			m_tabPage2.Controls.Clear();
			Panel groups = new Panel();
			groups.Dock = DockStyle.Fill;
			groups.AutoScroll = true;
			m_tabPage2.Controls.Add(groups);
			for (int i = 0; i < count; i++)
			{
				PropertySpec spec = (PropertySpec)m_propTable.Properties[i];
				GroupBox gb = new GroupBox();
				gb.Text = spec.Name;
				// Groups are 94 pixels tall on a 100-pixel pitch, so the third one starts at y =
				// 206.
				gb.SetBounds(6, 6 + i * 100, 440, 94);

				Label typeLabel = new Label();
				typeLabel.Text = "Type: " + spec.Description;
				typeLabel.SetBounds(10, 18, 420, 16);
				m_rbConsts[i] = new RadioButton();
				m_rbConsts[i].Text = "Constant";
				m_rbConsts[i].SetBounds(10, 36, 90, 20);
				m_rbVars[i] = new RadioButton();
				m_rbVars[i].Text = "Expression";
				m_rbVars[i].SetBounds(110, 36, 100, 20);
				// Expression starts checked, so the preview uses terminal names until Constant is
				// chosen.
				m_rbVars[i].Checked = true;
				Label dirLabel = new Label();
				dirLabel.Text = spec.Direction.ToString();
				dirLabel.SetBounds(220, 38, 100, 16);
				Label nameLabel = new Label();
				nameLabel.Text = "Name:";
				nameLabel.SetBounds(10, 64, 50, 16);
				m_tbParamNames[i] = new TextBox();
				m_tbParamNames[i].Text = spec.Name;
				m_tbParamNames[i].SetBounds(62, 62, 150, 20);
				m_cbCreateTerminals[i] = new CheckBox();
				m_cbCreateTerminals[i].Text = spec.Direction == Direction.OutOnly ? "Create Output Terminal"
					: spec.Direction == Direction.InOut ? "Create Input/Output Terminal" : "Create Input Terminal";
				m_cbCreateTerminals[i].Checked = true;
				m_cbCreateTerminals[i].SetBounds(220, 62, 210, 20);

				// RadioButton_CheckChanged finds the name box at index 5 and the check box at 6.
				gb.Controls.AddRange(new Control[] {typeLabel, m_rbConsts[i], m_rbVars[i], dirLabel, nameLabel,
					m_tbParamNames[i], m_cbCreateTerminals[i]});
				// Only Constant is hooked. The two radio buttons in one group box are exclusive,
				// so a click on either one changes Constant too.
				m_rbConsts[i].CheckedChanged += new EventHandler(RadioButton_CheckChanged);
				m_tbParamNames[i].TextChanged += new EventHandler(ParamName_Changed);
				m_cbCreateTerminals[i].CheckedChanged += new EventHandler(CreateTerminal_Changed);
				groups.Controls.Add(gb);
			}
			m_lbCode.Text = GenerateCode();
		}

		/// <summary>
		/// The call as one line of code, kept in Code: target.[prefix.]Member(arguments), with
		/// "= value" for a set; a constructor as "new Type(arguments)". The target is the static
		/// type or the instance's name; each argument is its constant or its terminal's name.
		/// </summary>
		private string GenerateCode()
		{
			ArrayList args = new ArrayList();
			for (int i = 0; i < m_propTable.Properties.Count; i++)
			{
				PropertySpec spec = (PropertySpec)m_propTable.Properties[i];
				// A Constant row gives its grid value as a literal, and an Expression row gives
				// its terminal name. Before the terminal controls exist, the row's own name is
				// used.
				if (m_rbConsts != null && m_rbConsts[i].Checked)
					args.Add(Literal(m_propTable[spec.Name]));
				else if (m_tbParamNames != null)
					args.Add(m_tbParamNames[i].Text);
				else
					args.Add(spec.Name);
			}

			string code;
			if (m_ci != null)
			{
				// A constructor is written with m_type, not with the type reached through prefix.
				code = "new " + m_type.FullName + "(" + String.Join(", ", (string[])args.ToArray(typeof(string))) + ")";
			}
			else
			{
				// A static member is called on the type's full name. Otherwise the target is the
				// address string, or "instance" when that is empty.
				string target = (m_isStatic != 0) ? m_type.FullName : (m_addrString != null && m_addrString.Length > 0 ? m_addrString : "instance");
				if (m_prefix != null && m_prefix.Length > 0)
					target += "." + m_prefix;
				code = target + "." + m_memberInfo.Name;
				string value = null;
				// For a property or field set, the last argument is the assigned value. For
				// example, Item with rows i and x gives "instance.Item[i] = x", and a plain field
				// set gives "instance.Field = v".
				if (m_isSet != 0 && m_mb == null && args.Count > 0)
				{
					value = (string)args[args.Count - 1];
					args.RemoveAt(args.Count - 1);
				}
				string list = String.Join(", ", (string[])args.ToArray(typeof(string)));
				if (m_mb != null)
					code += "(" + list + ")";
				else if (args.Count > 0)
					code += "[" + list + "]";
				if (value != null)
					code += " = " + value;
			}
			// m_code is rebuilt on every call and holds the single current line.
			m_code = new ArrayList();
			m_code.Add(code);
			return code;
		}

		private static string Literal(object value)
		{
			if (value == null)
				return "null";
			// Text-like values are quoted using their invariant converter string, with embedded
			// quotes escaped. An enum is written as its type's full name plus value, such as
			// "System.IO.FileMode.Open".
			if (value is string || value is DateTime || value is Color || value is Font)
				return "\"" + TypeDescriptor.GetConverter(value).ConvertToInvariantString(value).Replace("\"", "\\\"") + "\"";
			if (value is Enum)
				return value.GetType().FullName + "." + value.ToString();
			// Numbers use invariant formatting, so 1.5 is written as "1.5" in every culture.
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The host's terminal type and shape for a .NET type: "Int16", "Int32", "UInt8", "Real32",
		/// "Real64", "Text" or "Object"; shape "Scalar" or "Array nD". An unknown type is "Any".
		/// </summary>
		private void GetTypeAndShape(Type t, ref string type, ref string shape)
		{
			if (t == null)
			{
				type = "Any";
				shape = "Any";
				return;
			}
			shape = "Scalar";
			if (t.IsArray)
			{
				// For example, int[,] gives shape "Array 2D", and its element type Int32 gives
				// type "Int32".
				shape = "Array " + t.GetArrayRank() + "D";
				t = t.GetElementType();
			}
			switch (Type.GetTypeCode(t))
			{
				// Boolean falls through to Int16. An enum reports its underlying type's code, so
				// an int-based enum maps to Int32. Other codes such as Int64, Char or Decimal map
				// to Object.
				case TypeCode.Boolean:
				case TypeCode.Int16: type = "Int16"; break;
				case TypeCode.Int32: type = "Int32"; break;
				case TypeCode.Byte: type = "UInt8"; break;
				case TypeCode.Single: type = "Real32"; break;
				case TypeCode.Double: type = "Real64"; break;
				case TypeCode.String: type = "Text"; break;
				default: type = "Object"; break;
			}
		}
	}
}
