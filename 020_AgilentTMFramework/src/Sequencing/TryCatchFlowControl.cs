/*
 * Runs one item list as a guarded block and, when running it throws, runs a second item list as a
 * handler. UserAssemble wraps the try and catch lists in two child SerialFlowControl instances.
 * UserRun runs the try child and takes its outcome; on an exception it stores the exception, runs
 * the catch child, takes that outcome, and rethrows unless IgnoreException is true by then.
 * ErrorMessage and InnerExceptionTypeId read the stored exception. UserAssemble must run before
 * UserRun, and UserClear and Dispose reset or release both children.
 */
using System;
using System.ComponentModel;
using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing
{
	public class TryCatchFlowControl : FlowControl
	{
		private   const string s_trySequenceName = "TryItems";
		private   const string s_catchSequenceName = "CatchItems";

		/// <summary>
		/// Builds a new two-element array on each call, with the try list name at index 0 and the
		/// catch list name at index 1. AddItemLists uses it to create both item lists.
		/// </summary>
		public static string[] FlowControlItemListNames
		{
			get
			{
				string[] trycatchNames = new string[2];

				trycatchNames[0] = s_trySequenceName;
				trycatchNames[1] = s_catchSequenceName;

				return (trycatchNames);
			}
		}

		public static string CallSummary(string flowName, PropertyDescriptorCollection properties)
		{
			return FlowControl.CallSummary(flowName, properties);
		}

		protected override void AddItemLists()
		{
			AddItemLists(FlowControlItemListNames);
		}

		private Exception    m_exception = null;
		private bool         m_ignoreException = false;
        private SerialFlowControl m_tryFlowControl = null;
        private SerialFlowControl m_catchFlowControl = null;
        /// <summary>
        /// This counter is separate, so the child flows are released at most once whatever guard
        /// base.Dispose keeps.
        /// </summary>
        private int          m_tryCatchDisposeCount = 0;

        #region Construction
        public TryCatchFlowControl(IContainer container)
			: base(container)
		{
		}

		public TryCatchFlowControl()
		{
		}
		#endregion

		public Exception Exception
		{
			get
			{
				return(m_exception);
			}
		}

		public string ErrorMessage
		{
			get
			{
				// Returns an empty string when nothing has been caught.
				if (m_exception == null)
				{
					return (string.Empty);
				}

				string message = m_exception.Message;
				// Adds each inner exception's message on a new line indented by two spaces. For
				// example, outer "A" with inner "B" gives "A\r\n  B".
				for (Exception exception = m_exception.InnerException;
					exception != null;
					exception = exception.InnerException)
				{
					message += "\r\n  " + exception.Message;
				}

				return message;
			}
		}

		public string InnerExceptionTypeId
		{
			get
			{
				if (m_exception != null)
				{
					Exception exception = m_exception;
					// Follows the InnerException chain to the deepest exception and returns its
					// type's full name. With no inner exception, this is the stored exception's
					// own type.
					do
					{
						if (exception.InnerException == null)
						{
							return (exception.GetType().FullName);
						}
						else
						{
							exception = exception.InnerException;
						}
					}
					while (exception != null);

					return(m_exception.GetType().FullName);
				}
				else
				{
					return (string.Empty);
				}
			}
		}

		public bool IgnoreException
		{
			get
			{
				return(m_ignoreException);
			}
			set
			{
				m_ignoreException = value;
			}
		}

        protected override void UserAssemble()
        {
            m_tryFlowControl = new SerialFlowControl();
            // Each list is handed to its child under the standard item list name, because that is
            // the list SerialFlowControl runs.
            m_tryFlowControl.ReplaceSequenceItemList(s_itemSequenceName, (SequenceItemCollection)Sequences[s_trySequenceName]);
            m_tryFlowControl.ReportingName = s_trySequenceName;
            m_tryFlowControl.Locator = ResultsHelper.AppendFieldPath(Locator, s_trySequenceName);
            RegisterChildFlowControlEvents(m_tryFlowControl);
            
            m_catchFlowControl = new SerialFlowControl();
            m_catchFlowControl.ReplaceSequenceItemList(s_itemSequenceName, (SequenceItemCollection)Sequences[s_catchSequenceName]);
            m_catchFlowControl.ReportingName = s_catchSequenceName;
            m_catchFlowControl.Locator = ResultsHelper.AppendFieldPath(Locator, s_catchSequenceName);
            RegisterChildFlowControlEvents(m_catchFlowControl);
        }

        protected override void UserClear(bool toUnassembled)
        {
            ClearChildSerialFlowControl(m_tryFlowControl);
            ClearChildSerialFlowControl(m_catchFlowControl);
            m_exception = null;
            m_ignoreException = false;

            base.UserClear(toUnassembled);
        }

        protected override void UserRun()
        {
            try
            {
                m_exception = null;
                m_ignoreException = false;

                // A try child left in the Interactive state is cleared before it runs again.
                if (m_tryFlowControl.State == TmExecutableState.Interactive)
                {
                    m_tryFlowControl.Clear();
                }

                RunChildSerialFlowControl(m_tryFlowControl, s_trySequenceName);
                SetOutcome(m_tryFlowControl.Outcome);
            }
            catch (Exception exception)
            {
                // The exception is stored before the catch child runs, so Exception and
                // ErrorMessage already reflect it while the catch list executes.
                m_exception = exception;
                RunChildSerialFlowControl(m_catchFlowControl, s_catchSequenceName);
                SetOutcome(m_catchFlowControl.Outcome);

                // IgnoreException is reset at the start of each run, so only a value set during
                // the run can suppress the rethrow.
                if (!m_ignoreException)
                {
                    throw;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (System.Threading.Interlocked.Increment(ref m_tryCatchDisposeCount) != 1)
            {
                return;
            }

            if (disposing)
            {
                // The null checks let Dispose work before UserAssemble has created the children.
                if (m_tryFlowControl != null)
                {
                    m_tryFlowControl.Dispose();
                    UnregisterChildFlowControlEvents(m_tryFlowControl);
                    m_tryFlowControl = null;
                }
                if (m_catchFlowControl != null)
                {
                    m_catchFlowControl.Dispose();
                    UnregisterChildFlowControlEvents(m_catchFlowControl);
                    m_catchFlowControl = null;
                }
            }

            base.Dispose(disposing);
        }
	}

}
