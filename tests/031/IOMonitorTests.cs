/*
 * Tests the IO Monitor window through private members reached by reflection: finding it by its
 * title, keeping settings across two instances, and the options dialog's buffer choice. Show and
 * Pump handle window messages so that Load and the close handling run before anything is checked,
 * and the tests share the settings file of the machine.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Threading;
using Agilent.TMFramework.DevApps;
using Agilent.TMFramework.InstrumentIO.Tracing;
using Xunit;

namespace Tests.P031
{
	/// <summary>
	/// xUnit runs the tests of one collection one at a time, so no two IOMonitor tests touch the
	/// settings file or the trace memory together.
	/// </summary>
	[Collection("IOMonitor")]
	public class IOMonitorTests
	{
		/// <summary>
		/// Reads a private instance field by name; with a wrong name GetField returns null and the
		/// GetValue call then throws.
		/// </summary>
		static object Get(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Calls the monitor's private static FindWindow with a null first argument and this title;
		/// the tests treat a nonzero result as a window being found.
		/// </summary>
		static int FindWindow(string title)
		{
			return (int)typeof(IOMonitor).GetMethod("FindWindow", BindingFlags.NonPublic | BindingFlags.Static)
				.Invoke(null, new object[] { null, title });
		}

		// Shows the window and waits for its control's Load, where the settings are restored and
		// the event thread is started.
		static void Show(IOMonitor monitor)
		{
			monitor.Show();
			IOMonitorControl control = (IOMonitorControl)Get(monitor, "m_ioMonitorControl");
			// Waits at most 100 rounds of 10 ms, about one second, for the sink's UI thread to be
			// created.
			for (int i = 0; i < 100 && control.m_eventSinkUiThread == null; i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		// Lets the window handle its close (where the settings are saved) and go away.
		static void Pump()
		{
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		[Fact]
		public void TheShownMonitorIsFoundByItsTitleAsARunningCopy()
		{
			using (IOMonitor monitor = new IOMonitor())
			{
				Show(monitor);
				Assert.Equal("Agilent IO Monitor", monitor.Text);
				Assert.NotEqual(0, FindWindow("Agilent IO Monitor"));
				monitor.Close();
			}
			// The window goes away only once its messages are handled, so Pump runs before the
			// title is looked up again.
			Pump();
			Assert.Equal(0, FindWindow("Agilent IO Monitor"));
		}

		// The settings file keeps the window's and the parameter pane's sizes too.
		[Fact]
		public void TheLogFileAndOptionsAreKeptInTheSettingsFile()
		{
			string config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
				"Agilent TMToolkit", "IOMonitorConfig.xml");
			// Keeps the existing settings text so that the finally block can write it back, or
			// delete the file if there was none before.
			string backup = File.Exists(config) ? File.ReadAllText(config) : null;
			int width, pane;
			try
			{
				using (IOMonitor monitor = new IOMonitor())
				{
					Show(monitor);
					width = monitor.Width;
					pane = ((IOMonitorControl)Get(monitor, "m_ioMonitorControl")).ParamDetailListViewWidth;
					// Written straight into private fields, these values reach the settings file
					// only through the save done when the window closes.
					typeof(IOMonitor).GetField("m_logFilePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(monitor, "/tmp/kept.xml");
					typeof(IOMonitor).GetField("m_parameterBufferSize", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(monitor, 1024);
					monitor.Close();
					Pump();
				}
				using (IOMonitor monitor = new IOMonitor())
				{
					Show(monitor);
					Assert.Equal("/tmp/kept.xml", Get(monitor, "m_logFilePath"));
					Assert.Equal(1024, Get(monitor, "m_parameterBufferSize"));
					Assert.Equal(width, monitor.Width);
					Assert.Equal(pane, ((IOMonitorControl)Get(monitor, "m_ioMonitorControl")).ParamDetailListViewWidth);
					monitor.Close();
				}
			}
			finally
			{
				if (backup != null) File.WriteAllText(config, backup); else File.Delete(config);
			}
		}

		[Fact]
		public void The256ByteChoiceGivesA256ByteParameterBuffer()
		{
			ResourceManager rm = new ResourceManager("Agilent.TMFramework.DevApps.TextStrings", typeof(IOMonitor).Assembly);
			string[] layers = { "VisaCom", "Agilent VISA", "Agilent SICL Top", "Agilent SICL Bottom" };
			using (OptionsDialog dlg = new OptionsDialog(layers, new[] { false, true, true, false }, 100, 64, 1024, false, false, true, rm))
			{
				dlg.Show();
				((RadioButton)Get(dlg, "m_256bytesRadioButton")).Checked = true;
				((Button)Get(dlg, "m_okButton")).PerformClick();
				Assert.Equal(256, dlg.ParameterBufferSize);
			}
		}
	}
}
