using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Agilent.TMFramework.ResultsVisualization;
using Agilent.TMFramework.DataVisualization;
using Agilent.TMFramework.ResultsManagement;

namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// Event arguments for the UpdateResult event.
	/// </summary>
	public class UpdateResultEventArgs : EventArgs
	{
		/// <summary>
		/// Set once in the constructor; RowIndex is read-only afterwards.
		/// </summary>
		private int m_rowIndex;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="rowIndex">Row index of DataTable that was updated.</param>
		public UpdateResultEventArgs(int rowIndex)
		{
			m_rowIndex = rowIndex;
		}

		/// <summary>
		/// Row index of DataTable that was updated.
		/// </summary>
		public int RowIndex
		{
			get	{	return m_rowIndex;	}
		}
	}

	///	<summary>
	///	Place holder for other custom chart types to be added.
	///	</summary>
	[ToolboxBitmap(typeof(ResultsControlExample))]
	public	class	ResultsControlExample : ResultsControl
	{
		private System.Windows.Forms.Label m_examplelabel;
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ResultsControlExample()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose; when called from a
			// finalizer they may already be collected.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Always runs, disposing or not, so the base ResultsControl releases its own
			// resources.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Event raised when the owner of the ResultsDataTable releases all of the rows in the data table.
		/// </summary>
		/// <param name="e"><see cref="EventArgs"/> object.</param>
		protected override void OnClearResults(EventArgs e)
		{
			// Base call kept so the base ResultsControl handling still runs after results are
			// cleared.
			base.OnClearResults (e);
		}

		/// <summary>
		/// Event raised when the owner of the ResultsDataTable adds a row to the data table.
		/// </summary>
		/// <param name="e"><see cref="UpdateResultEventArgs"/> object.</param>
		protected override void OnUpdateResult(UpdateResultEventArgs e)
		{
			// The row is fetched by index and not used; an index outside DataTable.Rows throws
			// before the base handler runs, so keep the lookup in range or move it below
			// base.OnUpdateResult.
			DataRow row = DataTable.Rows[e.RowIndex];

			base.OnUpdateResult(e);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_examplelabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_examplelabel
			// 
			this.m_examplelabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_examplelabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_examplelabel.Location = new System.Drawing.Point(24, 16);
			this.m_examplelabel.Name = "m_examplelabel";
			this.m_examplelabel.Size = new System.Drawing.Size(304, 208);
			this.m_examplelabel.TabIndex = 0;
			this.m_examplelabel.Text = "This is an example control used to demonstrate the creation of custom graphs and" +
				" is intentionally  left blank.";
			// 
			// ResultsControlExample
			// 
			this.Controls.Add(this.m_examplelabel);
			this.Description = "This  is an empty example used to show how to add custom graphs.";
			this.Caption = "Example Custom Chart";
			this.Name = "ResultsControlExample";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
