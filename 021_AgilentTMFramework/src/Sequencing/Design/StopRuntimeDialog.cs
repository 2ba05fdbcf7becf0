/*
 * Shows a dialog that asks a SequenceRuntime to stop, waits for it, and lets the user escalate to
 * an abort. The Stop click calls Stop and starts a 300 ms timer. Each tick checks IsExecuting and
 * closes with OK once the runtime is idle; otherwise it advances the progress bar and wraps it at
 * its maximum. The Abort click calls Abort and presets the bar near its maximum, so the next wrap
 * ends the wait with an Abort result. Every exit goes through CloseForm, which turns the timer off
 * before closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Exceptions;
using Agilent.TMFramework.Sequencing;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Dialog that stops or aborts a running sequence.
	/// </summary>
	public class StopRuntimeDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_abortButton;
		private System.Windows.Forms.ProgressBar m_progressBar;
		/// <summary>
		/// Polling timer: it is only enabled by the Stop or Abort handlers, and CloseForm disables
		/// it again.
		/// </summary>
		private System.Windows.Forms.Timer m_progressTimer;
		private System.Windows.Forms.Button m_stopButton;
		private System.Windows.Forms.Label m_stopLabel;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.Label m_statusLabel;
		private System.ComponentModel.IContainer components;

		private SequenceRuntime m_sequenceRuntime;
		/// <summary>
		/// Set once an abort has been sent. While it is true, repeated Abort clicks are ignored and
		/// a timer wrap closes the dialog instead of waiting again.
		/// </summary>
		private bool m_abortRequested = false;

		public StopRuntimeDialog(SequenceRuntime sequenceRuntime)
		{
			if(sequenceRuntime == null)
			{
				throw new ArgumentNullException("sequenceRuntime");
			}
			m_sequenceRuntime = sequenceRuntime;

			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// When set before showing, the Load handler clicks Stop itself, so the stop begins without
		/// user input.
		/// </summary>
		private bool m_stopOnShow = false;

		public bool StopOnShow
		{
			get
			{
				return m_stopOnShow;
			}
			set
			{
				m_stopOnShow = value;
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StopRuntimeDialog));
			this.m_abortButton = new System.Windows.Forms.Button();
			this.m_progressBar = new System.Windows.Forms.ProgressBar();
			this.m_stopLabel = new System.Windows.Forms.Label();
			this.m_progressTimer = new System.Windows.Forms.Timer(this.components);
			this.m_stopButton = new System.Windows.Forms.Button();
			this.m_statusLabel = new System.Windows.Forms.Label();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_abortButton
			// 
			this.m_abortButton.AccessibleDescription = resources.GetString("m_abortButton.AccessibleDescription");
			this.m_abortButton.AccessibleName = resources.GetString("m_abortButton.AccessibleName");
			this.m_abortButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_abortButton.Anchor")));
			this.m_abortButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_abortButton.BackgroundImage")));
			this.m_abortButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_abortButton.Dock")));
			this.m_abortButton.Enabled = ((bool)(resources.GetObject("m_abortButton.Enabled")));
			this.m_abortButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_abortButton.FlatStyle")));
			this.m_abortButton.Font = ((System.Drawing.Font)(resources.GetObject("m_abortButton.Font")));
			this.m_abortButton.Image = ((System.Drawing.Image)(resources.GetObject("m_abortButton.Image")));
			this.m_abortButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_abortButton.ImageAlign")));
			this.m_abortButton.ImageIndex = ((int)(resources.GetObject("m_abortButton.ImageIndex")));
			this.m_abortButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_abortButton.ImeMode")));
			this.m_abortButton.Location = ((System.Drawing.Point)(resources.GetObject("m_abortButton.Location")));
			this.m_abortButton.Name = "m_abortButton";
			this.m_abortButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_abortButton.RightToLeft")));
			this.m_abortButton.Size = ((System.Drawing.Size)(resources.GetObject("m_abortButton.Size")));
			this.m_abortButton.TabIndex = ((int)(resources.GetObject("m_abortButton.TabIndex")));
			this.m_abortButton.Text = resources.GetString("m_abortButton.Text");
			this.m_abortButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_abortButton.TextAlign")));
			this.m_abortButton.Visible = ((bool)(resources.GetObject("m_abortButton.Visible")));
			this.m_abortButton.Click += new System.EventHandler(this.m_abortButton_Click);
			// 
			// m_progressBar
			// 
			this.m_progressBar.AccessibleDescription = resources.GetString("m_progressBar.AccessibleDescription");
			this.m_progressBar.AccessibleName = resources.GetString("m_progressBar.AccessibleName");
			this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_progressBar.Anchor")));
			this.m_progressBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_progressBar.BackgroundImage")));
			this.m_progressBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_progressBar.Dock")));
			this.m_progressBar.Enabled = ((bool)(resources.GetObject("m_progressBar.Enabled")));
			this.m_progressBar.Font = ((System.Drawing.Font)(resources.GetObject("m_progressBar.Font")));
			this.m_progressBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_progressBar.ImeMode")));
			this.m_progressBar.Location = ((System.Drawing.Point)(resources.GetObject("m_progressBar.Location")));
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_progressBar.RightToLeft")));
			this.m_progressBar.Size = ((System.Drawing.Size)(resources.GetObject("m_progressBar.Size")));
			this.m_progressBar.TabIndex = ((int)(resources.GetObject("m_progressBar.TabIndex")));
			this.m_progressBar.Text = resources.GetString("m_progressBar.Text");
			this.m_progressBar.Visible = ((bool)(resources.GetObject("m_progressBar.Visible")));
			// 
			// m_stopLabel
			// 
			this.m_stopLabel.AccessibleDescription = resources.GetString("m_stopLabel.AccessibleDescription");
			this.m_stopLabel.AccessibleName = resources.GetString("m_stopLabel.AccessibleName");
			this.m_stopLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_stopLabel.Anchor")));
			this.m_stopLabel.AutoSize = ((bool)(resources.GetObject("m_stopLabel.AutoSize")));
			this.m_stopLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_stopLabel.Dock")));
			this.m_stopLabel.Enabled = ((bool)(resources.GetObject("m_stopLabel.Enabled")));
			this.m_stopLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_stopLabel.Font")));
			this.m_stopLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_stopLabel.Image")));
			this.m_stopLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_stopLabel.ImageAlign")));
			this.m_stopLabel.ImageIndex = ((int)(resources.GetObject("m_stopLabel.ImageIndex")));
			this.m_stopLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_stopLabel.ImeMode")));
			this.m_stopLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_stopLabel.Location")));
			this.m_stopLabel.Name = "m_stopLabel";
			this.m_stopLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_stopLabel.RightToLeft")));
			this.m_stopLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_stopLabel.Size")));
			this.m_stopLabel.TabIndex = ((int)(resources.GetObject("m_stopLabel.TabIndex")));
			this.m_stopLabel.Text = resources.GetString("m_stopLabel.Text");
			this.m_stopLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_stopLabel.TextAlign")));
			this.m_stopLabel.Visible = ((bool)(resources.GetObject("m_stopLabel.Visible")));
			// 
			// m_progressTimer
			// 
			this.m_progressTimer.Tick += new System.EventHandler(this.m_progressTimer_Tick);
			// 
			// m_stopButton
			// 
			this.m_stopButton.AccessibleDescription = resources.GetString("m_stopButton.AccessibleDescription");
			this.m_stopButton.AccessibleName = resources.GetString("m_stopButton.AccessibleName");
			this.m_stopButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_stopButton.Anchor")));
			this.m_stopButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_stopButton.BackgroundImage")));
			this.m_stopButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_stopButton.Dock")));
			this.m_stopButton.Enabled = ((bool)(resources.GetObject("m_stopButton.Enabled")));
			this.m_stopButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_stopButton.FlatStyle")));
			this.m_stopButton.Font = ((System.Drawing.Font)(resources.GetObject("m_stopButton.Font")));
			this.m_stopButton.Image = ((System.Drawing.Image)(resources.GetObject("m_stopButton.Image")));
			this.m_stopButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_stopButton.ImageAlign")));
			this.m_stopButton.ImageIndex = ((int)(resources.GetObject("m_stopButton.ImageIndex")));
			this.m_stopButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_stopButton.ImeMode")));
			this.m_stopButton.Location = ((System.Drawing.Point)(resources.GetObject("m_stopButton.Location")));
			this.m_stopButton.Name = "m_stopButton";
			this.m_stopButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_stopButton.RightToLeft")));
			this.m_stopButton.Size = ((System.Drawing.Size)(resources.GetObject("m_stopButton.Size")));
			this.m_stopButton.TabIndex = ((int)(resources.GetObject("m_stopButton.TabIndex")));
			this.m_stopButton.Text = resources.GetString("m_stopButton.Text");
			this.m_stopButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_stopButton.TextAlign")));
			this.m_stopButton.Visible = ((bool)(resources.GetObject("m_stopButton.Visible")));
			this.m_stopButton.Click += new System.EventHandler(this.m_stopButton_Click);
			// 
			// m_statusLabel
			// 
			this.m_statusLabel.AccessibleDescription = resources.GetString("m_statusLabel.AccessibleDescription");
			this.m_statusLabel.AccessibleName = resources.GetString("m_statusLabel.AccessibleName");
			this.m_statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_statusLabel.Anchor")));
			this.m_statusLabel.AutoSize = ((bool)(resources.GetObject("m_statusLabel.AutoSize")));
			this.m_statusLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_statusLabel.Dock")));
			this.m_statusLabel.Enabled = ((bool)(resources.GetObject("m_statusLabel.Enabled")));
			this.m_statusLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_statusLabel.Font")));
			this.m_statusLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_statusLabel.Image")));
			this.m_statusLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_statusLabel.ImageAlign")));
			this.m_statusLabel.ImageIndex = ((int)(resources.GetObject("m_statusLabel.ImageIndex")));
			this.m_statusLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_statusLabel.ImeMode")));
			this.m_statusLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_statusLabel.Location")));
			this.m_statusLabel.Name = "m_statusLabel";
			this.m_statusLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_statusLabel.RightToLeft")));
			this.m_statusLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_statusLabel.Size")));
			this.m_statusLabel.TabIndex = ((int)(resources.GetObject("m_statusLabel.TabIndex")));
			this.m_statusLabel.Text = resources.GetString("m_statusLabel.Text");
			this.m_statusLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_statusLabel.TextAlign")));
			this.m_statusLabel.Visible = ((bool)(resources.GetObject("m_statusLabel.Visible")));
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.AccessibleDescription = resources.GetString("m_cancelButton.AccessibleDescription");
			this.m_cancelButton.AccessibleName = resources.GetString("m_cancelButton.AccessibleName");
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
			this.m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
			this.m_cancelButton.Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
			this.m_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
			this.m_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
			this.m_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
			this.m_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
			this.m_cancelButton.ImageIndex = ((int)(resources.GetObject("m_cancelButton.ImageIndex")));
			this.m_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
			this.m_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
			this.m_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
			this.m_cancelButton.TabIndex = ((int)(resources.GetObject("m_cancelButton.TabIndex")));
			this.m_cancelButton.Text = resources.GetString("m_cancelButton.Text");
			this.m_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
			this.m_cancelButton.Visible = ((bool)(resources.GetObject("m_cancelButton.Visible")));
			// 
			// StopRuntimeDialog
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_statusLabel);
			this.Controls.Add(this.m_stopButton);
			this.Controls.Add(this.m_stopLabel);
			this.Controls.Add(this.m_progressBar);
			this.Controls.Add(this.m_abortButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "StopRuntimeDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.StopRuntimeDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Disabling the timer first means no later tick polls the runtime for a dialog that is
		/// closing.
		/// </summary>
		private void CloseForm()
		{
			// stop the progress timer from spinning
			m_progressTimer.Enabled = false;

			// close the dialog box
			this.Close();
		}

		/// <summary>
		/// Each tick either closes with OK when the runtime has stopped, or moves the bar on by one
		/// Step. Reaching the maximum counts as a timeout, which closes with Abort only after an
		/// abort was requested.
		/// </summary>
		private void m_progressTimer_Tick(object sender, EventArgs e)
		{
			// check for states indicating the runtime has stopped
			if(!m_sequenceRuntime.IsExecuting())
			{
				// the runtime has stopped, and either the sequence stopped in time or some other
				// error required that we close this dialog.

				// indicate that the abort succeded
				this.DialogResult = DialogResult.OK;
				
				// close the dialog
				CloseForm();
				return;
			}
			// check for timeout
			if(m_progressBar.Value + m_progressBar.Step < m_progressBar.Maximum)
			{
				// advance the progress bar
				m_progressBar.Value += m_progressBar.Step;
			}
			else
			{
				// the stop timed out
				if(m_abortRequested)
				{
					// reset flag
					m_abortRequested = false;

					// tell the outside world the stop failed
					this.DialogResult = DialogResult.Abort;

					// close the dialog
					CloseForm();
				}

				// wrap the progress bar and continue waiting for a stop or until the user clicks abort
				m_progressBar.Value = m_progressBar.Minimum;
			}
		}

		/// <summary>
		/// Handles a runtime that has already stopped before the user acts, then honours
		/// StopOnShow.
		/// </summary>
		private void StopRuntimeDialog_Load(object sender, System.EventArgs e)
		{
			// if we are already stopped, then close
			if(!m_sequenceRuntime.IsExecuting())
			{
				// the runtime has stopped, and either the sequence stopped in time or some other
				// error required that we close this dialog.

				// indicate that the abort succeded
				this.DialogResult = DialogResult.OK;

				// close the dialog
				CloseForm();

			}

			// if requested, perform stop at dialog show.
			if(StopOnShow)
				m_stopButton.PerformClick();
		}

		/// <summary>
		/// Sends Abort at most once. The result then depends on the timer or on the exception
		/// thrown here.
		/// </summary>
		private void m_abortButton_Click(object sender, System.EventArgs e)
		{
			// ignore this event if we're already aborting
			if(m_abortRequested)
			{
				return;
			}

			try
			{
				// remember that we are waiting for an abort
				m_abortRequested = true;

				// execute the abort command
				m_sequenceRuntime.Abort();

				// nearly complete the progress bar
				m_progressBar.Value = m_progressBar.Maximum - (m_progressBar.Step + 1);

				// make sure the progress bar timer is timing
				if(!m_progressTimer.Enabled)
				{
					// Presetting Value to Maximum-(Step+1) leaves about two ticks of grace. For
					// example, with Maximum 100 and Step 10 the value starts at 89; the first tick
					// moves it to 99, and the second finds 109 ≥ 100 and closes with Abort,
					// roughly 600 ms later.
					m_progressTimer.Interval = 300;
					m_progressTimer.Enabled = true;
				}

			}
			catch(Exception ex)
			{
				// if the sequence has already aborted or stopped, then we're done
				if((ex is AbortedException)||(ex is StoppedException))
				{
					// the sequence is already stopped, so close the dialog with success
					this.DialogResult = DialogResult.OK;
					// A runtime that reports it has already aborted or stopped counts as success.
					CloseForm();
				}
				else
				{
					// as a general cover all catch we will report any uncaptured exceptions about to
					// UAE so we don't leak the spinning timer.  note the exception won't be included
					// in the exceptions list in the END record.
					this.DialogResult = DialogResult.Abort;
					CloseForm();
				}
			}
		}

		/// <summary>
		/// Tries a cooperative stop first. Only when Stop succeeds does the dialog start polling
		/// and switch to the abort-only state.
		/// </summary>
		private void m_stopButton_Click(object sender, System.EventArgs e)
		{
			// if the sequence is already stopped, then we're done
			if (!this.m_sequenceRuntime.IsExecuting())
			{
				// the sequence is already stopped, so close the dialog with success
				this.DialogResult = DialogResult.OK;
				CloseForm();
				return;
			}
			
			try
			{
				// tell the runtime to stop
				m_sequenceRuntime.Stop();
			}
			catch (Exception ex)
			{
				// The runtime refused the stop from its current state. The dialog stays open with
				// both buttons usable and no timer running, so the user can retry or abort.
				if(ex is InvalidStateTransitionException)
				{
					m_statusLabel.Text = "Sequence can't stop from its current state.";
					m_stopLabel.Text = "Click 'Stop' to try stop again or 'Abort' to force a stop.";
					m_abortButton.Enabled = true;
					return;
				}

				// as a general cover all catch we will report any uncaptured exceptions about to
				// UAE so we don't leak the spinning timer.  note the exception won't be included
				// in the exceptions list in the END record.
				this.DialogResult = DialogResult.Abort;
				CloseForm();
				return;
			}

			// start a timer to check the runtime state we can
			m_progressTimer.Interval = 300;
			// The timer is started only after Stop returned without an exception.
			m_progressTimer.Enabled = true;

			// toggle the stop/abort buttons
			m_abortButton.Enabled = true;
			// Stop is disabled so a second stop request cannot be sent while this one is pending.
			m_stopButton.Enabled = false;

			// change the informational labels
			m_statusLabel.Text = "Waiting for the sequence to stop. Dialog will close on stop.";
			m_stopLabel.Text = "Click 'Abort' to force the sequence to stop.";
		}
	}
}
