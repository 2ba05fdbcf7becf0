using System.Runtime.CompilerServices;
using System;
using System.ComponentModel;
using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ResultsManagement;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// Summary description for SequenceExecutable.
	/// </summary>
	public class SequenceExecutable : TmExecutable
	{
		private ResultsRecordId m_currentRecordId = null;
		private StepKind m_stepRequest = StepKind.None;
		private static ResultsLevelPolicySwitch s_resultsLevelPolicySwitch = new ResultsLevelPolicySwitch("Sequencing", "Publishing Level");

		/// <summary>
		/// Handler for the event raised after the start sequence record has been opened.
		/// </summary>
		public delegate void AfterStartRecordOpenEventHandler(object sender, EventArgs e);

		/// <summary>
		/// Raised after the start sequence record has been opened.
		/// </summary>
		public event AfterStartRecordOpenEventHandler AfterStartRecordOpen;

		/// <summary>
		/// Creates an instance of the <see cref="SequenceExecutable"/>class.
		/// </summary>
		/// <param name="container">
		/// The <see cref="IContainer"/> to which this component belongs
		/// </param>
		public SequenceExecutable(IContainer container)
			: base(container)
		{
		}

		/// <summary>
		/// Creates an instance of the <see cref="SequenceExecutable"/>class.
		/// </summary>
		public SequenceExecutable()
		{
		}

		#region PROTECTED

		/// <summary>
		/// Gets or sets the results record opened when the sequence started.
		/// </summary>
		protected ResultsRecordId CurrentRecordId
		{
			get
			{
				return m_currentRecordId;
			}
			set
			{
				m_currentRecordId = value;
			}
		}

		/// <summary>
		/// The configured results publishing level.
		/// </summary>
		protected static ResultsLevel PublishingLevel
		{
			get
			{
				return s_resultsLevelPolicySwitch.Level;
			}
		}

		#region PUBLISHING

		/// <summary>
		/// Publishes information about this SequenceExecutable that should be
		/// published before it is run.
		/// </summary>
		protected void PublishBeforeRun()
		{
			try
			{
				// Indeterminate is set before the level check, so it holds even when nothing gets
				// published.
				SetOutcome(Outcome.Indeterminate);

                // do nothing if levelis set very low
                if (PublishingLevel == ResultsLevel.None)
                    return;

				// give user a change to publish before
				UserPublishBeforeRun();

				//add the Locator
				Results.AddValue(Results.Names.Location, Locator, StringFormats.Identifier);
				// do the actual publish
				Results.Publish();
			}
			catch (Exception e)
			{
				// write errors, return true if exception should not be eaten
				if (HandleException(e))
					throw;
			}
		}

		/// <summary>
		/// Override this method to publish results for this SequenceExecutable that should be
		/// published before the SequenceExecutable is run
		/// </summary>
		virtual protected void UserPublishBeforeRun()
		{
			// Opens the start record and keeps its id so that UserPublishResult can pair the end
			// record with it. An override that skips this call leaves CurrentRecordId null when
			// the end record is opened.
			CurrentRecordId = Results.OpenStartSequenceRecord(ReportingName);

			if (AfterStartRecordOpen != null)
				AfterStartRecordOpen(this, EventArgs.Empty);
		}

		/// <summary>
		/// Publishes information about this SequenceExecutable that should be
		/// published after it is run.
		/// </summary>
		override protected void PublishResult()
		{
			// Overridden so can not be set to more. In other words, it is squelched at the 
			// times when the inner elements are publishing at only this level
			try
			{
				// do nothing if levelis set very low
				if (PublishingLevel == ResultsLevel.None)
					return;

				// give user a chance to publish after
				UserPublishResult();

				// do the actual publish
				Results.Publish();
			}
			catch (Exception e)
			{
				// write errors, return true if exception should not be eaten
				if (HandleException(e))
					throw;
			}
		}

		/// <summary>
		/// Override this method to publish results for this SequenceExecutable that should be
		/// published after the SequenceExecutable is run.
		/// </summary>
		virtual protected void UserPublishResult()
		{
			if (HasResultsJudgment(Outcome))
			{
				Results.OpenEndSequenceRecord(CurrentRecordId, GetResultsExecutionStatus(Outcome), GetResultsJudgment(Outcome));
			}
			else
			{
				Results.OpenEndSequenceRecord(CurrentRecordId, GetResultsExecutionStatus(Outcome));
			}
		}

		#endregion

		#endregion

		#region PUBLIC
		/// <summary>
		/// Defines what this <see cref="ITmExecutable"/> does.
		/// </summary>
		public override void Run()
		{
			// The start record must exist before base.Run executes the steps, because the end
			// record published afterwards refers to it.
			PublishBeforeRun();

			base.Run();
		}

	    /// <summary>
	    /// True for outcomes that carry a judgment. Plain Pass, Stopped, Aborted and Indeterminate
	    /// give false, so their end record holds only an execution status.
	    /// </summary>
	    public static bool HasResultsJudgment(Outcome outcome)
	    {
	        switch (outcome)
	        {
	            case Outcome.PassWithCals:
	            case Outcome.PassWithSelfCorr:
	            case Outcome.ConditionalPass:
	            case Outcome.Fail:
	            case Outcome.Cancelled:
	                return true;
	        }

	        return false;
	    }

		public static ResultsExecutionStatus GetResultsExecutionStatus(Outcome outcome)
		{
			switch (outcome)
			{
				case Outcome.Stopped:
					return ResultsExecutionStatus.Stopped;
				
				case Outcome.Aborted:
					return ResultsExecutionStatus.Aborted;
				
				case Outcome.PassWithCals:
				case Outcome.PassWithSelfCorr:
				case Outcome.ConditionalPass:
				case Outcome.Fail:
				case Outcome.Pass:
					return ResultsExecutionStatus.Complete;
			}

			// Any outcome not listed, Cancelled and Indeterminate included, is reported as
			// Aborted.
			return ResultsExecutionStatus.Aborted;
		}

		/// <summary>
		/// ConditionalPass counts as Fail here. Cancelled has a judgment per HasResultsJudgment but
		/// maps to None.
		/// </summary>
		public static ResultsJudgment GetResultsJudgment(Outcome outcome)
		{
			switch (outcome)
			{
				case Outcome.PassWithCals:
				case Outcome.PassWithSelfCorr:
					return ResultsJudgment.Pass;
				
				case Outcome.ConditionalPass:
				case Outcome.Fail:
					return ResultsJudgment.Fail;
			}

			return ResultsJudgment.None;
		}

		/// <summary>
		/// Clear any parameters that might have been set during a run.
		/// </summary>
		public override void ClearOutcome() 
		{
			// clear outcome first so that anything that must be done
			// after the outcome clear can happen
			base.ClearOutcome();

			// do any work that might use the parameters
			// closed definition, then reset
			UserClearOutcome();
		}

		virtual protected void UserClearOutcome()
		{
		}

		// -------------- Step Interface  -------------- \\
		
		public StepKind StepRequested
		{
			get
			{
				return m_stepRequest;
			}
			set
			{
				m_stepRequest = value;
			}
		}
		
		#endregion

		#region GENERIC CLEAR & DISPOSE LOGIC

		/// <summary>
		/// Dispose of resources.
		/// </summary>
		/// <remarks>
		/// This is dangerous because it could make all the descendents fail.
		/// </remarks>
		protected override void Dispose(bool disposing)
		{
			// Base dispose is tried at most twice. When the first attempt throws, the object is
			// forced to Disposed and the loop retries once; a failure on the second attempt is
			// swallowed as well. The built message is never written anywhere.
			for (int i = 0; i < 2; i++)
			{
				try
				{
					base.Dispose(disposing);
				}
				catch(Exception e)
				{
					string m = "Exception disposing " + ReportingName;
					Exception current = e;
					while (current != null)
					{
						m += "\r\n  " + current.Message;
						current = current.InnerException;
					}

					try
					{
						// Forcing the Disposed state lets the retry proceed even though the state
						// machine was left partway through.
						TransitionTo(TmExecutableState.Disposed);
					}
					catch (Exception ex)
					{
						current = ex;
						while (current != null)
						{
							m += "\r\n  " + current.Message;
							current = current.InnerException;
						}
					}

					continue;
				}
				
				break;
			}
		}

		#endregion
	}
}
