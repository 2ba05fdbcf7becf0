/*
 * Carries the data for a click on a local task guide link: the item number and the control's
 * action, help topic and help kind, all exposed through read-only properties. The constructor is
 * internal, so only code in this assembly can create these event arguments.
 */
using System;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace Agilent.TMFramework.InternalUtils.WinForms
{
	/// <summary>
	/// Event data for a click on a local task guide link.
	/// </summary>
	public class TaskGuideLocalLinkClickEventArgs : System.EventArgs
	{
		#region Fields
		int m_itemNumber;

		string m_action = String.Empty;
		string m_helpTopic = String.Empty;
		HelpType m_helpContext = HelpType.none;
		#endregion

		internal TaskGuideLocalLinkClickEventArgs(TaskGuideLocalLinkControl control, int itemNumber)
		{
			// These values are read from the control once, here, so later changes to the control
			// do not alter this event data.
			m_itemNumber = itemNumber;
			m_action = control.Action;
			m_helpTopic = control.HelpTopic;
			m_helpContext = control.HelpKind;
		}

		#region Properties

		public string Action
		{
			get { return m_action; }	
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
