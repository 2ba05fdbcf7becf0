using System;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
	/// <summary>
	/// A named value that the task guide's link rules (selectWhen) are checked against.
	/// Changing the value raises ValueChanged, which makes the task guide show or hide its links.
	/// </summary>
	public class TaskGuideStateItem
	{
		string m_name;
		object m_value;

		public TaskGuideStateItem(string name, object value)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			m_name = name.Trim();
			m_value = value;
		}

		public string Name
		{
			get { return m_name; }
		}

		public object Value
		{
			get { return m_value; }
			set
			{
				if (!Object.Equals(m_value, value))
				{
					m_value = value;
					OnValueChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Occurs when Value changes.
		/// </summary>
		public event EventHandler ValueChanged;

		protected virtual void OnValueChanged(EventArgs e)
		{
			if (ValueChanged != null)
			{
				ValueChanged(this, e);
			}
		}
	}
}
