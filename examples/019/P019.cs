// Example for part 019 (Agilent.TMFramework.ResultsVisualization): opens a window with the results
// table viewer above the graph viewer (its default graph, the normalized progress report, follows
// the table), publishes measurements through the Results API of part 018, and prints the size of
// the table. A click on the selected column's header sorts by it. The argument "quit" closes the
// window once the table is filled.
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.ResultsVisualization;

namespace Examples
{
	public static class P019
	{
		[STAThread]
		public static void Run(string[] args)
		{
			bool quit = args.Length > 0 && args[0] == "quit";

			Form form = new Form();
			form.Text = "Part 019: results table and graphs";
			form.ClientSize = new Size(1000, 760);
			ResultsTableViewer table = new ResultsTableViewer();
			table.Dock = DockStyle.Top;
			table.Height = 330;
			table.HeaderClickSorting = true;
			ResultsControlViewer graphs = new ResultsControlViewer();
			graphs.Dock = DockStyle.Fill;
			graphs.ResultsTableViewer = table;
			form.Controls.Add(graphs);
			form.Controls.Add(table);

			Timer timer = new Timer();
			timer.Interval = 1500;
			int step = 0;
			timer.Tick += delegate
			{
				if (step++ == 0)
				{
					Random random = new Random(19);
					ResultsRecordId test = Results.OpenStartTestRecord("Supply check");
					Results.Publish();
					for (int i = 0; i < 40; i++)
					{
						double volts = 5.0 + 0.04 * Math.Sin(i / 4.0) + 0.03 * (random.NextDouble() - 0.5);
						Results.OpenMeasurementRecord("Rail", volts, SiPrefix.none, "V", 4);
						Results.AddLimitsCheck(4.9, 5.1, ResultsComparison.Inclusive,
							volts >= 4.9 && volts <= 5.1 ? ResultsJudgment.Pass : ResultsJudgment.Fail);
						Results.Publish();
					}
					Results.OpenEndTestRecord(test, ResultsExecutionStatus.Complete, ResultsJudgment.Pass);
					Results.Publish();
					return;
				}
				if (step < 4)
				{
					return;
				}
				timer.Stop();
				Console.WriteLine("table rows: " + table.RowCount + ", columns: " + table.ColumnCount);
				if (quit)
				{
					form.Close();
				}
			};
			form.Shown += delegate { timer.Start(); };
			Application.Run(form);
		}
	}
}
