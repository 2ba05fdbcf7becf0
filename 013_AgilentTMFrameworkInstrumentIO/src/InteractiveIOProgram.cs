using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO
{
	/// <summary>
	/// InteractiveIO.exe: a window holding the InteractiveIO control, connected to the VISA address
	/// given on the command line (the instrument explorer starts it this way).
	/// </summary>
	internal sealed class InteractiveIOProgram
	{
		private InteractiveIOProgram()
		{
		}

		[STAThread]
		private static void Main(string[] args)
		{
			Form form = new Form();
			form.Text = "Interactive IO";
			InteractiveIO interactiveIO = new InteractiveIO();
			form.ClientSize = interactiveIO.Size;
			interactiveIO.Dock = DockStyle.Fill;
			form.Controls.Add(interactiveIO);

			if (args.Length > 0)
			{
				form.Text += " - " + args[0];
				interactiveIO.Connect(args[0]);
			}

			Application.Run(form);
		}
	}
}
