/*
 * Runtime form of a try/catch sequence item; its report adds the caught error details, and each
 * run clears the root's first-error locator afterwards.
 */
using System;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.Sequencing;

namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// Runtime class for the TryCatchItem.
	/// </summary>
	public class TryCatchItemRuntime : SequenceItemRuntime
	{
		public TryCatchItemRuntime()
    {
    }

    /// <summary>
    /// Used to provide TryCatch specifc information
    /// </summary>
		public override string ToString()
		{
		  string strTryCatchInfo = base.ToString();
		  TryCatchFlowControl tryCatchFlowControl = base.RunObject as TryCatchFlowControl;

		  // Catch details appear only when the run object is a TryCatchFlowControl holding an
		  // exception; any other run object gets the normal-completion text.
		  if (tryCatchFlowControl!=null && tryCatchFlowControl.Exception != null)
		  {
		    strTryCatchInfo += "\r\nCatch ErrorMessage:\r\n  ";
		    strTryCatchInfo += tryCatchFlowControl.ErrorMessage;
        strTryCatchInfo += "\r\nInner-most Exception type:\r\n  ";
        strTryCatchInfo += tryCatchFlowControl.InnerExceptionTypeId;
      }
      else
      {
          strTryCatchInfo += "Execution completed normally.";
      }
      return strTryCatchInfo;
		}

    protected override void UserRun()
    {
        base.UserRun();
        // The reset happens only after base.UserRun returns, and is skipped when there is no
        // runtime root.
        if (RuntimeRoot != null)
        {
            RuntimeRoot.FirstErrorLocator =string.Empty;
        }
    }

	}
}
