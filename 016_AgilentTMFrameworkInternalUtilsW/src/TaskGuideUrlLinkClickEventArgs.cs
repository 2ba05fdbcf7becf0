/*
 * Carries the data for a click on a task guide URL link: the item number plus the control's
 * action, URL, help topic and help kind. The internal constructor captures these once, and they
 * are exposed read-only.
 */
using System;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace Agilent.TMFramework.InternalUtils.WinForms
{
	/// <summary>
	/// Event data for a click on a task guide URL link.
	/// </summary>
	public class TaskGuideUrlLinkClickEventArgs : System.EventArgs
	{
		#region Fields

		int m_itemNumber;

		string m_action = String.Empty;
		string m_helpTopic = String.Empty;
		HelpType m_helpContext = HelpType.none;

		string m_url = String.Empty;

		#endregion

		internal TaskGuideUrlLinkClickEventArgs(TaskGuideUrlLinkControl control, int itemNumber)
		{
			m_itemNumber = itemNumber;
			m_action = control.Action;
			m_url = control.Url;
			m_helpTopic = control.HelpTopic;
			m_helpContext = control.HelpKind;
		}

		#region Properties

		/// <summary>
		/// This is typed as object, though it returns the string copied from control.Action, so
		/// callers need a cast to use it as text.
		/// </summary>
		public object Action
		{
			get { return m_action; }
		}

		public string Url
		{
			get { return m_url; }
		}

		public string HelpTopic
		{
			get { return m_helpTopic; }
		}

		public HelpType HelpKind
		{
			get { return m_helpContext; }
		}

		public int ItemNumber
		{
			get { return m_itemNumber; }
		}

		#endregion

	}
}
