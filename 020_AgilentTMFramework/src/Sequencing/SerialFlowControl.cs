using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ComponentModel;
using System.ComponentModel;            // For TypeConverter

namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// SerialFlowControl<br/>
	/// The SerialFlowControl is a simple sequence executive which runs its SequenceItemList items from zero onwards in turn, and stops sequencing based on the item outcome, when item outcome when Fail, Error, or Warning, when so directed.<br/>
	/// By default, a SerialFlowControl will be created when you drop a Serial Flow Control Flow into an assembly window.<br/>
	/// </summary>
	public class SerialFlowControl : FlowControl
	{
		#region Construction
		public SerialFlowControl(IContainer container)
			: base(container)
		{
		}

		public SerialFlowControl()
		{
		}
		#endregion

		public static string CallSummary(string flowName, PropertyDescriptorCollection properties)
		{
			return FlowControl.CallSummary(flowName, properties);
		}

		protected override void UserClear(bool toUnassembled)
		{
			// Clearing resets the start point to the first item of the main item sequence.
			SetStartPoint(s_itemSequenceName, 0);
			base.UserClear(toUnassembled);
		}

        protected override void RunFromItem(string sequenceName, int itemIndex)
        {
            // The items leave their cleanup to this flow (CleanupFromItem, UserCleanup).
            SetDelayedItemCleanup();
            SetStartPoint(sequenceName, itemIndex);
            SequenceItem item = GetNextSequenceItem();
            SequenceItem nextItem = item;

            PolicyOverride policyOverride = null;
            try
            {
                if (RunPolicy != string.Empty)
                {
                    // The policy override holds only for the run and is reset in finally, even
                    // when an item throws.
                    policyOverride = new PolicyOverride(RunPolicy, true);
                }

                // The loop stops at the list end, on a null item, or when StopNow judges the
                // accumulated outcome; each item's outcome is folded into the flow's through
                // ItemOutcomeImpact.
                while (SequenceListDone() == false)
                {
                    if (nextItem == null)
                    {
                        break;
                    }

                    RunSequenceItem(nextItem);

                    SetOutcome( ItemOutcomeImpact(nextItem.Outcome, Outcome) );
                    if (StopNow(Outcome,State))
                    {
                        break;
                    }

                    nextItem = GetNextSequenceItem();
                }
            }
            finally
            {
                if (policyOverride != null)
                {
                    policyOverride.Reset();
                }
            }

            // If we finished and did not receive a test failure then outcome is Passed.
            if (Outcome == Outcome.Started)
            {
                SetOutcome(Outcome.Passed);
            }

            if (AutoCleanup)
            {
                CleanupFromItem(sequenceName, itemIndex);
            }
        }

        protected override void UserCleanup()
        {
            CleanupFromItem(s_itemSequenceName, 0);
        }

        protected override void UserRun()
        {
            RunFromItem(s_itemSequenceName, 0);
		}

        private void SetDelayedItemCleanup()
        {
            SequenceItemCollection sequenceItems = Sequences[s_itemSequenceName] as SequenceItemCollection;

            foreach (SequenceItem currentItem in sequenceItems)
            {
                currentItem.AutoCleanup = false;
            }
        }
    }
}
