/*
 * Main reads the three static switches through Show at each step: once before any override, once
 * after each PolicyOverride is constructed and once after its Reset. With the "selector" argument
 * it then hosts a PolicySelector in a form until the window closes.
 */
using System;
using System.Windows.Forms;
using Agilent.TMFramework.Configuration;

// Creates one switch of each kind, applies every available policy with PolicyOverride, then
// Reset; with the argument "selector" it shows the PolicySelector control in a window.
class PolicyExample
{
	/// <summary>
	/// The switches are static, so every call to Show reads the same three objects and each printed
	/// line compares with the ones before it.
	/// </summary>
	static ResultsLevelPolicySwitch s_level = new ResultsLevelPolicySwitch("Sequencing", "Publishing Level");
	static ThresholdPolicySwitch s_stop = new ThresholdPolicySwitch("Sequencing", "Stop On Fail Count");
	static BooleanPolicySwitch s_abort = new BooleanPolicySwitch("Example", "Abort On Error");

	static void Show(string title)
	{
		Console.WriteLine("{0,-16} Publishing Level={1}, Stop On Fail Count={2}, Abort On Error={3}",
			title, s_level.Level, s_stop.Threshold, s_abort.Enabled);
	}

	/// <summary>
	/// Windows Forms needs a single-threaded apartment for Application.Run and the control it
	/// hosts.
	/// </summary>
	[STAThread]
	static void Main(string[] args)
	{
		Console.WriteLine("Policies: " + string.Join(", ", PolicyOverride.AvailablePolicyNames));
		Show("(active)");
		foreach (string name in PolicyOverride.AvailablePolicyNames)
		{
			PolicyOverride policy = new PolicyOverride(name);
			Show(name);
			policy.Reset();
			Show("  Reset");
		}
		if (args.Length > 0 && args[0] == "selector")
		{
			Form form = new Form();
			form.Text = "Policy selector";
			form.ClientSize = new System.Drawing.Size(512, 280);
			PolicySelector selector = new PolicySelector();
			selector.Dock = DockStyle.Fill;
			form.Controls.Add(selector);
			// The text comes from the second argument, or is empty when only "selector" is given.
			selector.Text = args.Length > 1 ? args[1] : "";
			Application.Run(form);
		}
	}
}
