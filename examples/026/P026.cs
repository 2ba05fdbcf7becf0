using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Ivi.ConfigServer.Interop;
using Agilent.TMFramework.InternalUtils.WinForms;
using Agilent.TMToolkit.VSWizards;

namespace Examples
{
	// Part 026: plays the part of Visual Studio (VsHost, a plain DTE stand-in) and walks the new
	// driver session wizard from its start page to a session in a copy of the example store:
	//   vpp - the simulated DMM driver "simdmm" as a VXIplug&play driver: the wizard generates its
	//         .NET wrapper, shows the code that opens the session, adds the project references,
	//         and the paste-code window pastes the code into the host's document;
	//   dio - a Direct I/O session.
	// Before that it installs simdmm as a VXIplug&play driver (function panel, header, DLL) under
	// /tmp/p026 and registers that folder and the wrapper folder as an installer would (HKLM).
	// Run (in bin): mono Examples.exe 026 [vpp|dio] [milliseconds per step]
	public static class P026
	{
		public static void Run(string[] args)
		{
			string kind = args.Length > 0 ? args[0] : "vpp";
			int delay = args.Length > 1 ? int.Parse(args[1]) : 300;
			string storePath = Install("/tmp/p026");

			IviConfigStore store = new IviConfigStoreClass();
			store.Deserialize(storePath);
			IviHardwareAsset asset = store.HardwareAssets["34401A"];
			VsHost host = new VsHost("/tmp/p026/vs/devenv.exe", "DmmApp");
			object[] ctx = { store, storePath, asset, null, null, false, null, null, null };
			object[] custom = new object[0];
			EnvDTE.wizardResult result = EnvDTE.wizardResult.wizardResultFailure;

			NewDriverSessionWizard wizard = new NewDriverSessionWizard();
			Timer timer = new Timer();
			timer.Interval = delay;
			timer.Tick += delegate {
				timer.Stop();
				try { if (Step(wizard, kind)) timer.Start(); }
				catch (Exception e) { Console.WriteLine(e); wizard.Close(); }
			};
			timer.Start();
			wizard.Execute(host.Dte, 0, ref ctx, ref custom, ref result);
			timer.Stop();

			Console.WriteLine("wizard result {0}; logical name {1}; save store {2}", result,
				ctx[3] == null ? "-" : ((IviLogicalName)ctx[3]).Name, ctx[5]);
			foreach (Form form in Application.OpenForms)
				if (form is PasteCodeDialog)
				{
					Application.DoEvents();
					Field<Button>(form, "m_pasteButton").PerformClick();
					break;
				}
			if (true.Equals(ctx[5]))
				store.Serialize(storePath);
			Console.WriteLine("project references added:");
			foreach (string r in host.References)
				Console.WriteLine("  " + r);
			Console.WriteLine("code pasted into the document:\n" + host.Document);
			Console.WriteLine("sessions in {0}:", storePath);
			IviConfigStore saved = new IviConfigStoreClass();
			saved.Deserialize(storePath);
			foreach (IviLogicalName name in saved.LogicalNames)
				Console.WriteLine("  {0} -> session {1} on {2}", name.Name, name.Session.Name, name.Session.HardwareAsset.Name);
		}

		// Acts on the page shown, as a user would; returns false once the wizard is closed.
		private static bool Step(NewDriverSessionWizard wizard, string kind)
		{
			if (!wizard.Visible)
				return wizard.DialogResult == DialogResult.None;
			WizardPage page = wizard.CurrentPage;
			Console.WriteLine("page {0}: {1}", page.GetType().Name, page is InteriorPage ? ((InteriorPage)page).HeaderText : "");
			if (page is SelectSessionTypePage)
			{
				if (kind == "dio")
					Field<RadioButton>(page, "m_directIoRadioButton").Checked = true;
				else
				{
					ComboBox combo = Field<ComboBox>(page, "m_comboBox");
					foreach (object item in combo.Items)
						if (item.ToString().StartsWith("simdmm - "))
							combo.SelectedItem = item;
				}
			}
			if (page.GetType().Name == "GenCodePage")
				Console.WriteLine(Field<TextBox>(page, "m_addToClipboardTextBox").Text);
			if (page.GetType().Name == "FinishPage")
			{
				Console.WriteLine(Field<TextBox>(page, "m_summaryTextBox").Text);
				wizard.FinishButton.PerformClick();
				return false;
			}
			if (!wizard.NextButton.Enabled)
				throw new InvalidOperationException("Next is disabled on " + page.GetType().Name);
			wizard.NextButton.PerformClick();
			return true;
		}

		private static T Field<T>(object obj, string name)
		{
			for (Type t = obj.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
				if (f != null)
					return (T)f.GetValue(obj);
			}
			throw new MissingFieldException(obj.GetType().Name, name);
		}

		// Installs simdmm as a VXIplug&play driver and names the folders in the registry; returns
		// a fresh copy of the example store.
		public static string Install(string root)
		{
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			string winnt = Path.Combine(root, "vxipnp/WinNT");
			Directory.CreateDirectory(Path.Combine(winnt, "simdmm"));
			Directory.CreateDirectory(Path.Combine(winnt, "Bin"));
			string wrappers = Path.Combine(root, "tmfw/Driver Wrappers");
			if (Directory.Exists(wrappers))
				Directory.Delete(wrappers, true); // so that the wizard generates the wrapper again
			Directory.CreateDirectory(wrappers);
			FpFile.Write(Path.Combine(winnt, "simdmm/simdmm.fp"), "simdmm", "Simulated DMM", FpFile.SimDmmPanels(true));
			File.Copy(Path.Combine(bin, "simdmm.h"), Path.Combine(winnt, "simdmm/simdmm.h"), true);
			File.Copy(Path.Combine(bin, "libsimdmm_32.so"), Path.Combine(winnt, "Bin/simdmm_32.dll"), true);
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\VXIPNP_Alliance\VXIPNP\CurrentVersion"))
				key.SetValue("VXIPNPPATH", Path.Combine(root, "vxipnp"));
			Version v = Assembly.Load("Agilent.TMFramework.InternalUtils").GetName().Version;
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(string.Format(@"Software\Agilent\TMFramework\v{0}.{1}.{2}", v.Major, v.Minor, v.Build)))
				key.SetValue("InstallDir", Path.Combine(root, "tmfw"));
			// The driver's DLL folder is on PATH, as the VXIplug&play installer leaves it.
			Environment.SetEnvironmentVariable("PATH", Path.Combine(winnt, "Bin") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
			string storePath = Path.Combine(root, "store.xml");
			File.Copy(Path.Combine(bin, "IviConfigurationStore.xml"), storePath, true);
			return storePath;
		}
	}
}
