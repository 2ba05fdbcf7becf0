using System;
using System.ComponentModel;
using System.Threading;

using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Exceptions;
using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.Configuration;

namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// Provides a <see cref="Sequence"/> control structure to implement a 
	/// &quot;for loop&quot;.
	/// </summary>
	public class ForLoopFlowControl : FlowControl
	{
		/// <summary>
		/// Initializes an instance of the <see cref="ForLoopFlowControl"/> class.
		/// </summary>
		/// <param name="container">The container into which to add the component.</param>
		public ForLoopFlowControl(IContainer container) : base(container)
		{
		}

		/// <summary>
		/// Initializes an instance of the <see cref="ForLoopFlowControl"/> class.
		/// </summary>
		public ForLoopFlowControl()
		{
		}

		/// <summary>
		/// Overrides the default implementation of <see cref="TmComponent.ToString"/> to 
		/// return an accurate summary of the "for" loop.
		/// </summary>
		/// <returns>A string that represents this ForLoopFlowControl component.</returns>
		public override string ToString()
		{
			string result = "For CurrentValue = ";
			result += this.ValueStart.ToString();
			result += " To ";
			result += this.ValueStop.ToString();
			result += ", Step ";
			result += this.ValueStep.ToString();
			return result;
		}

		/// <summary>
		/// Generates a summary of the this component, using the specified name and properties.
		/// </summary>
		/// <param name="flowName">The name of this component, such as "For Loop"</param>
		/// <param name="properties">The properties of this object.</param>
		/// <returns>A string that summarizes the current state of this component.</returns>
		public static string CallSummary(string flowName, PropertyDescriptorCollection properties)
		{
			// A null collection means help-file generation is asking for the summary, so a fixed
			// name is returned.
			if (properties == null) return "ForLoop";  // This is used for the help file.
			// Need to get the values of the properties without touching the members directly.
			string result = "For CurrentValue = ";
			PropertyDescriptor descriptor = properties.Find("ValueStart",false);
			if (descriptor != null)
			{
				// GetValue is passed null instead of an instance, so the descriptors must return
				// their values without a target object. A missing property shows as "?".
				result += descriptor.GetValue(null).ToString();
			}
			else result += "?";
			result += " To ";
			descriptor = properties.Find("ValueStop",false);
			if (descriptor != null)
			{
				result += descriptor.GetValue(null).ToString();
			}
			else result += "?";
			result += ", Step ";
			descriptor = properties.Find("ValueStep",false);
			if (descriptor != null)
			{
				result += descriptor.GetValue(null).ToString();
			}
			else result += "?";
			return result;
		}

		/// <summary>
		/// Gets the current value for this "for" loop.
		/// </summary>
		public double CurrentValue
		{
			get
			{
				return m_currentValue;
			}
		}

		/// <summary>
		/// Gets or sets the value where to start counting for this "for" loop.
		/// </summary>
		public double ValueStart
		{
			get
			{
				return m_valueStart;
			}
			set
			{
				m_valueStart = value;
			}
		}

		/// <summary>
		/// Gets or sets the value where to stop counting for this "for" loop.
		/// </summary>
		public double ValueStop
		{
			get
			{
				return m_valueStop;
			}
			set
			{
				m_valueStop = value;
			}
		}

		/// <summary>
		/// Gets or sets the value by which the counting is incremented for each iteration of 
		/// this "for" loop.
		/// </summary>
		public double ValueStep
		{
			get
			{
				return m_valueStep;
			}
			set
			{
				m_valueStep = value;
			}
		}

		/// <summary>
		/// This override allows the grouping-type of TM Components to do something when 
		/// it is being prepared to run its sequences.  For this component, this creates
		/// a <see cref="SerialFlowControl"/> object to execute the sequences on each 
		/// iteration of the loop.
		/// </summary>
		protected override void UserAssemble()
		{
			// Create the "item" flow control object to deal with each iteration:
			m_itemFlowControl = new SerialFlowControl();
			// The child's locator hangs under this loop's locator, so iteration results nest
			// beneath the loop in the results tree.
			m_itemFlowControl.Locator = ResultsHelper.AppendFieldPath(this.Locator,s_iterationName);
			m_itemFlowControl.ReportingName = s_iterationName;
			// Add the list of items to be executed:
			m_itemFlowControl.ReplaceSequenceItemList(s_itemSequenceName,(SequenceItemCollection)this.Sequences[s_itemSequenceName]);
			// With automatic cleanup off, the same child can run once per iteration; UserCleanup
			// cleans it up instead.
			m_itemFlowControl.AutoCleanup = false;
			RegisterChildFlowControlEvents(m_itemFlowControl);
			// Hook up a new event handler for the iteration record to be opened:
			m_itemFlowControl.AfterStartRecordOpen += new AfterStartRecordOpenEventHandler(this.ChildFlowControlAfterStartRecordOpen);

		}

		/// <summary>
		/// This override allows the grouping-type of a Sequence Executable object to do 
		/// additional things when it is being cleared.
		/// </summary>
		/// <param name="toUnassembled">True to clear to the to the Unassembled state; 
		/// false to clear to the Inactive state.</param>
		protected override void UserClear(bool toUnassembled)
		{
			ClearChildSerialFlowControl(m_itemFlowControl);
			base.UserClear (toUnassembled);
		}

		/// <summary>
		/// This override provides the behavior of the grouping-type of <see cref="ForLoopFlowControl"/>
		/// when it is told to run its iterations.  This object breaks down into 
		/// runs on the SerialFlowControl object to execute each iteration.
		/// </summary>
		protected override void UserRun()
		{
			// The counter restarts from ValueStart on every run, so a second run repeats the full
			// range instead of carrying on from the last value.
			m_currentValue = m_valueStart;
			decimal current = (decimal)m_valueStart;
			decimal stop = (decimal)m_valueStop;
			decimal step = (decimal)m_valueStep;
			// The bound is inclusive and compared as decimals, so with the defaults 1, 1, 1 the
			// body runs once; start 0, stop 1, step 0.25 gives values 0, 0.25, 0.5, 0.75 and 1. A
			// step of zero or below never moves toward the stop, so only StopNow can end such a
			// loop.
			while (current <= stop)
			{
				// Each iteration gets its own reporting name, so iteration results stay apart; for
				// example, a current value of 2.5 gives "Iteration[2.5]".
				m_itemFlowControl.ReportingName = string.Format("{0}[{1}]",s_iterationName,m_currentValue);
				RunChildSerialFlowControl(m_itemFlowControl,m_itemFlowControl.ReportingName);
				// Each iteration's outcome is merged into the loop's running outcome instead of
				// replacing it, so an earlier failure is still seen after a later pass.
				SetOutcome(ItemOutcomeImpact(m_itemFlowControl.Outcome,this.Outcome));
				// The break comes before the increment, so CurrentValue still holds the value of
				// the iteration that stopped the loop.
				if( StopNow( this.Outcome, this.State ) )  break;
							
				// The counter is summed as a decimal, so fractional steps reach the stop value
				// exactly instead of drifting past it.
				current += step;
				m_currentValue = (double)current;
			}
			// If the loop still reports a skip while its last iteration passed, take the iteration's outcome:
			if( this.Outcome == Outcome.Skip && m_itemFlowControl.Outcome == Outcome.Pass)
			{
				SetOutcome(m_itemFlowControl.Outcome);
			}
		}

		/// <summary>
		/// This override provides the behavior of the grouping-type of a Sequence Executable 
		/// object when it is being cleaned up.
		/// </summary>
		protected override void UserCleanup()
		{
			if (m_itemFlowControl != null)
			{
				// The item flow control does not clean itself up (AutoCleanup is off), 
				// so do it here.
				if (m_itemFlowControl.State == TmExecutableState.Assembled || 
					m_itemFlowControl.State == TmExecutableState.Running || 
					m_itemFlowControl.State == TmExecutableState.Stopped)
					m_itemFlowControl.Cleanup();
			}
		}

		/// <summary>
		/// Implementation of abstract SequenceList method.  For this component, always 
		/// returns false, since no sequence list is relevant for this component.
		/// </summary>
		/// <returns>Always returns false.</returns>
		protected override bool SequenceListDone()
		{
			// not relevant to this control structure:
			return false;
		}

		/// <summary>
		/// Event handler for opening a new <see cref="IResultRecord"/> for the run of item
		/// sequences of the most recent value for which the "for" loop is executing.
		/// </summary>
		/// <param name="sender">The <see cref="SerialFlowControl"/> object from which 
		/// the event originated.</param>
		/// <param name="e">No arguments are relevant to this event.</param>
		private void ChildFlowControlAfterStartRecordOpen(object sender, EventArgs e)
		{
			// These condition names are exactly the same for every sequence run in this "for" loop, 
			// so we figure this out only on the first iteration:
			if(m_currentValueName == string.Empty)
			{
				// Add a master condition for the current value:
				if( ReportingName != null && ReportingName.Length > 0 &&ReportingName.LastIndexOf('.') > 0)
				{
					// Only the text after the last '.' is used; for example, "Main.Loop1" gives
					// "Loop1.CurrentValue". A name with no '.', or one whose only '.' is at index
					// 0, falls back to "CurrentValue".
					m_currentValueName = string.Format("{0}.CurrentValue",ReportingName.Substring(ReportingName.LastIndexOf('.')+1));
				}
				else
				{
					m_currentValueName = "CurrentValue";
				}
			}
			Results.AddCondition(m_currentValueName,m_currentValue);
		}

		/// <summary>
		/// Called when this object is being disposed.
		/// </summary>
		/// <param name="disposing"><see langword="true"/> if this object is being disposed
		/// by the user; <see langword="false"/> if this object is being finalized.</param>
		protected override void Dispose(bool disposing)
		{
			// This is a short term "fix" to prevent multiple disposes!
			if( Interlocked.Increment(ref m_forLoopDisposeCount) != 1)
			{
				// Already disposed once:
				return;
			}
			if(disposing)
			{
				if(m_itemFlowControl != null)
				{
					UnregisterChildFlowControlEvents(m_itemFlowControl);
					// The handler must be removed before disposing, so the child keeps no
					// reference back to this loop.
					m_itemFlowControl.AfterStartRecordOpen -= new AfterStartRecordOpenEventHandler(this.ChildFlowControlAfterStartRecordOpen);
					m_itemFlowControl.Dispose();
					m_itemFlowControl = null;
				}
			}
			base.Dispose(disposing);
		}

		#region Private data

		/// <summary>
		/// The name to be used for the child results record to correspond to the current
		/// value of the "for" loop iteration.
		/// </summary>
		private const string s_iterationName = "Iteration";

		/// <summary>
		/// Current value of the "for" loop.
		/// </summary>
		private double m_currentValue = 0;

		/// <summary>
		/// Initial counting value of the "for" loop.
		/// </summary>
		private double m_valueStart = 1;
		/// <summary>
		/// Final counting value of the "for" loop.
		/// </summary>
		private double m_valueStop = 1;
		/// <summary>
		/// Incremental counting value of the "for" loop.
		/// </summary>
		private double m_valueStep = 1;

		/// <summary>
		/// Used to execute the sequences for run once on each iteration of the loop.
		/// </summary>
		private SerialFlowControl m_itemFlowControl = null;

		/// <summary>
		/// The name of the condition.
		/// </summary>
		private string m_currentValueName = string.Empty;

		/// <summary>
		/// This is a short-term "fix" for making sure we don't multiple dispose!
		/// </summary>
		protected int m_forLoopDisposeCount = 0;

		#endregion

	}
}
