using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// Dialog showing the progress of a table export, with an estimate of the time remaining.
	/// Cancel closes it with DialogResult.Cancel.
	/// </summary>
	internal class ResultsTableProgressDialog : Form
	{
		private DateTime m_start;
		private TimeSpan m_progress;

		private ProgressBar m_progressBar = new ProgressBar();
		private Button m_cancelButton = new Button();
		private Label m_estimatedTimeLabel = new Label();
		private Timer m_timer = new Timer();

		internal ResultsTableProgressDialog(int minimum, int maximum)
		{
			Text = ResMgr.TableViewExportToFileCaption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(344, 104);
			m_progressBar.SetBounds(12, 12, 320, 24);
			m_estimatedTimeLabel.SetBounds(12, 44, 320, 20);
			m_cancelButton.SetBounds(252, 70, 80, 26);
			m_cancelButton.Text = "Cancel";
			m_cancelButton.DialogResult = DialogResult.Cancel;
			CancelButton = m_cancelButton;
			Controls.AddRange(new Control[] { m_progressBar, m_estimatedTimeLabel, m_cancelButton });
			m_timer.Tick += new EventHandler(m_timer_Tick);

			m_progressBar.Minimum = minimum;
			m_progressBar.Maximum = maximum;
			m_start = DateTime.Now;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_timer.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets or Sets the value of the progress bar
		/// </summary>
		internal int Value
		{
			get
			{
				return m_progressBar.Value;
			}
			set
			{
				if (m_progressBar.Value == value)
				{
					return;
				}
				if (value <= m_progressBar.Maximum)
				{
					m_progressBar.Value = value;
				}
				if (value == m_progressBar.Minimum)
				{
					m_start = DateTime.Now;
				}
				if (value > m_progressBar.Minimum)
				{
					m_progress = DateTime.Now.Subtract(m_start);
					if (m_timer.Enabled == false)
					{
						m_timer.Interval = 1000;
						m_timer.Enabled = true;
					}
				}
			}
		}

		private void m_timer_Tick(object sender, System.EventArgs e)
		{
			long v = Value;
			if (v == 0)
			{
				return;
			}
			// Assumes a constant rate over the remaining rows.
			double secondsRemaining = m_progress.TotalSeconds / v * (m_progressBar.Maximum - v);
			string remaining = ResMgr.Progress((int)secondsRemaining);
			if (secondsRemaining > 120.0)
			{
				double minutesRemaining = secondsRemaining / 60.0;
				remaining = ResMgr.Progress((int)minutesRemaining, (int)((minutesRemaining - (long)minutesRemaining) * 60.0));
			}
			m_estimatedTimeLabel.Text = remaining;
			if (secondsRemaining < 2.0)
			{
				m_timer.Enabled = false;
			}
		}
	}
}
