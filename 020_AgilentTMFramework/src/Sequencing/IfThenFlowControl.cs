using System.ComponentModel;
using System.Threading;

using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Exceptions;
using Agilent.TMFramework.ResultsManagement;


namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// Provides a <see cref="Sequence"/> control structure to implement an 
	/// &quot;if-then-else&quot; block.
	/// </summary>
	public class IfThenFlowControl : FlowControl
	{
		private const string s_thenSequenceName = "ThenItems";
		private const string s_elseSequenceName = "ElseItems";

		/// <summary>
		/// Provides the SequenceItemLists required by this class derived from 
		/// <see cref="FlowControl"/>.
		/// </summary>
		/// <value>Two (2) sequence names:  “ThenItems” and “ElseItems.”</value>
		public static string[] FlowControlItemListNames 
		{
			// A new array is built on each call, so a caller that changes the returned array
			// cannot change the list names.
			get {return new string[2]{s_thenSequenceName, s_elseSequenceName};}
		}

		/// <summary>
		/// Generates a summary of the this component, using the specified name and properties.
		/// </summary>
		/// <param name="flowName">The name of this component, such as "While Loop".</param>
		/// <param name="properties">The properties of this component.</param>
		/// <returns>A string that summarizes the current state of this component.</returns>
		public static new string CallSummary(string flowName, PropertyDescriptorCollection properties)
		{
			// "Condition" is kept when there are no properties or no Condition descriptor; for
			// example, the help file shows "If (Condition)".
			string result = "Condition";  // This is used for the help file.
			if( properties != null )
			{
				// Need to get the values of the properties without touching the members directly.
				PropertyDescriptor descriptor = properties.Find("Condition",false);
				if (descriptor != null)
				{
					result = descriptor.GetValue(null).ToString();
				}
			}
			return "If (" + result + ")";
		}

		/// <summary>
		/// Adds the "then" and "else" item lists to this flow control.
		/// </summary>
		protected override void AddItemLists()
		{
			AddItemLists(FlowControlItemListNames);
		}

		/// <summary>
		/// Flag containing the value of the condition statement for this "if-then" block.
		/// </summary>
		private bool m_condition = true;

		/// <summary>
		/// This flow control is used to execute the "then" items when the condition of this 
		/// "if-then" block is true.
		/// </summary>
		private SerialFlowControl m_thenFlowControl = null;

		/// <summary>
		/// This flow control is used to execute the "else" items when the condition of this 
		/// "if-then" block is false.
		/// </summary>
		private SerialFlowControl m_elseFlowControl = null;

		/// <summary>
		/// This is a short term "fix" to prevent multiple disposes!
		/// </summary>
		private int m_ifThenDisposeCount = 0;

		/// <summary>
		/// Initializes an instance of <see cref="IfThenFlowControl"/>.
		/// </summary>
		/// <param name="container">The container into which to add the component.</param>
		public IfThenFlowControl(IContainer container) : base(container)
		{
		}
		/// <summary>
		/// No-parameters constructor method for deserializing this SE from a file.
		/// </summary>
		public IfThenFlowControl()
		{
		}
		/// <summary>
		/// Obtains or sets the condition value of this <see cref="IfThenFlowControl"/>.
		/// </summary>
		/// <remarks>If <see langword="true"/>, this "if-then" block's "then" items 
		/// will execute (and the "else" items will be skipped).  If <see langword="false"/>, the reverse 
		/// applies.  The default is <see langword="true"/>.</remarks>
		public bool Condition
		{
			get
			{
				return m_condition;
			}
			set
			{
				m_condition = value;
			}
		}

		/// <summary>
		/// This function is called by TMFramework/Sequencing internally, but you may use it 
		/// to do something in an inherited object when the sequence is being assembled.
		/// </summary>
		protected override void UserAssemble()
		{
			m_thenFlowControl = new SerialFlowControl();
			// Both branches are built on every assemble, whatever the condition is, so Condition
			// can change between runs without reassembling.
			m_thenFlowControl.ReplaceSequenceItemList(s_itemSequenceName,(SequenceItemCollection)Sequences[s_thenSequenceName]);
			m_thenFlowControl.ReportingName = s_thenSequenceName;
			// Each branch's locator is appended under this block's locator, so "then" and "else"
			// results are kept apart in the results tree.
			m_thenFlowControl.Locator = ResultsHelper.AppendFieldPath(this.Locator,s_thenSequenceName);
			RegisterChildFlowControlEvents(m_thenFlowControl);
			m_elseFlowControl = new SerialFlowControl();
			m_elseFlowControl.ReplaceSequenceItemList(s_itemSequenceName,(SequenceItemCollection)Sequences[s_elseSequenceName]);
			m_elseFlowControl.ReportingName = s_elseSequenceName;
			m_elseFlowControl.Locator = ResultsHelper.AppendFieldPath(this.Locator,s_elseSequenceName);
			RegisterChildFlowControlEvents(m_elseFlowControl);
		}

		/// <summary>
		/// This function is called by TMFramework/Sequencing internally, but you may use 
		/// it to do something in an inherited object when the object is being cleared.
		/// </summary>
		/// <param name="toUnassembled"><b>True</b> to clear to the to the Unassembled state; 
		/// <b>false</b> to clear to the Basic state.</param>
		protected override void UserClear(bool toUnassembled)
		{
			ClearChildSerialFlowControl(m_thenFlowControl);
			ClearChildSerialFlowControl(m_elseFlowControl);
			base.UserClear (toUnassembled);
		}

		/// <summary>
		/// This function is called by TMFramework/Sequencing internally, but you may use it 
		/// to do something when the object is being run.
		/// </summary>
		/// <remarks>This object breaks down into runs of other objects that execute either 
		/// the "then" items or the "else" items.</remarks>
		protected override void UserRun()
		{
			// Only one branch runs per run. The branch that is not taken is not run here, so its
			// outcome keeps whatever it held before.
			if( Condition )
			{
				RunChildSerialFlowControl(m_thenFlowControl,s_thenSequenceName);
				// The outcome of the branch that ran replaces this block's outcome outright
				// instead of being merged into it.
				SetOutcome(m_thenFlowControl.Outcome);
			}
			else
			{
				RunChildSerialFlowControl(m_elseFlowControl,s_elseSequenceName);
				SetOutcome(m_elseFlowControl.Outcome);
			}
		}

		/// <summary>
		/// Called when this control structure is being disposed.
		/// </summary>
		/// <param name="disposing"><b>True</b> if this object is being disposed by the 
		/// user; <b>false</b> if this object is being finalized.</param>
		protected override void Dispose(bool disposing)
		{
			// This is a short term "fix" to prevent multiple disposes!
			if( Interlocked.Increment(ref m_ifThenDisposeCount) != 1)
			{
				// Already disposed once:
				return;
			}
			if(disposing)
			{
				if(m_thenFlowControl != null)
				{
					// Here each child is disposed before its events are unregistered; the for loop
					// does these two steps in the opposite order.
					m_thenFlowControl.Dispose();
					UnregisterChildFlowControlEvents(m_thenFlowControl);
					m_thenFlowControl = null;
				}
				if(m_elseFlowControl != null)
				{
					m_elseFlowControl.Dispose();
					UnregisterChildFlowControlEvents(m_elseFlowControl);
					m_elseFlowControl = null;
				}
			}
			base.Dispose(disposing);
		}
	}
}
