using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.Sequencing.Design;

namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// Runtime counterpart of an <see cref="ExternalSequenceDefinition"/>: it runs the sequence
	/// defined in the external file through its own <see cref="SequenceRuntime"/>.
	/// </summary>
	public class ExternalSequenceFlowControl : FlowControl
	{
		private ExternalSequenceDefinition m_flowControlDefinition;
		private SequenceRuntime m_sequenceRuntime;

		/// <summary>
		/// Gets or sets the definition that names the external sequence file.
		/// </summary>
		public ExternalSequenceDefinition FlowControlDefinition
		{
			get { return m_flowControlDefinition; }
			set { m_flowControlDefinition = value; }
		}

		/// <summary>
		/// Loads the external sequence (cached by its definition) and runs it.
		/// </summary>
		protected override void UserRun()
		{
			SequenceDefinition definition = m_flowControlDefinition == null ? null : m_flowControlDefinition.ExternalDefinition;
			if (definition == null)
			{
				return;
			}
			if (m_sequenceRuntime == null || m_sequenceRuntime.Definition != definition)
			{
				if (m_sequenceRuntime != null)
				{
					m_sequenceRuntime.Dispose();
				}
				m_sequenceRuntime = new SequenceRuntime();
				m_sequenceRuntime.Definition = definition;
				m_sequenceRuntime.Locator = this.Locator;
				m_sequenceRuntime.ReportingName = this.ReportingName;
			}
			m_sequenceRuntime.StepRequested = this.StepRequested;
			this.StepRequested = StepKind.None;
			m_sequenceRuntime.Run();
			SetOutcome(m_sequenceRuntime.Outcome);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_sequenceRuntime != null)
			{
				m_sequenceRuntime.Dispose();
				m_sequenceRuntime = null;
			}
			base.Dispose(disposing);
		}
	}
}
