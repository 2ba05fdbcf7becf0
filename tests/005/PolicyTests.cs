/*
 * Checks how policies drive switch values and how the framework's configuration section is parsed.
 * A PolicyOverride makes its policy the active one, and switches that already exist pick up that
 * policy's values at once; Reset on the override puts back the values held before it. The active
 * policy is shared state, so the switch tests set "Normal" at their start and end. The section
 * handler is fed XML directly, and also through a child application domain whose configuration
 * file holds the section. The selector tests inspect the control's child combo box and details
 * text box.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Agilent.TMFramework.Configuration;
using Xunit;

namespace Tests.P005
{
	public class PolicySwitchTests
	{
		[Fact]
		public void SwitchesFollowPolicyOverrideAndReset()
		{
			// Selects Normal first so the values asserted below do not depend on the policy an
			// earlier test left active.
			new PolicyOverride("Normal");
			// A switch is found by its subsystem and name pair, the same pair that the subsystem
			// and name attributes of a policy's add entries carry.
			ResultsLevelPolicySwitch level = new ResultsLevelPolicySwitch("Sequencing", "Publishing Level");
			ThresholdPolicySwitch stop = new ThresholdPolicySwitch("Sequencing", "Stop On Fail Count");
			Assert.Equal(ResultsLevel.All, level.Level);
			Assert.Equal(1, stop.Threshold);

			// Switches created before this line follow the override too: level reads LogNone and
			// stop reads HasNoThreshold, the same state RunPolicies later reads back as a
			// threshold of 0.
			PolicyOverride recovery = new PolicyOverride("Error Recovery");
			Assert.True(level.LogNone);
			Assert.True(stop.HasNoThreshold);
			// A switch created while a policy is active takes that policy's values at once.
			Assert.Equal(ResultsLevel.None, new ResultsLevelPolicySwitch("Sequencing", "Publishing Level").Level);

			// Reset restores the values held before the override, so the level returns to All and
			// the threshold to 1.
			recovery.Reset();
			Assert.Equal(ResultsLevel.All, level.Level);
			Assert.Equal(1, stop.Threshold);
			// Leaves Normal active for the tests that run after this one.
			new PolicyOverride("Normal");
		}

		[Fact]
		public void UnknownPolicyThrowsUnlessMissingNamesAreAllowed()
		{
			ThresholdPolicySwitch stop = new ThresholdPolicySwitch("Sequencing", "Stop On Fail Count");
			// The manual value of 7 is the marker this test uses to show that neither override
			// below touches the switch.
			stop.Threshold = 7;
			// With the default arguments an unknown policy name is an error.
			ArgumentOutOfRangeException e = Assert.Throws<ArgumentOutOfRangeException>(() => new PolicyOverride("No Such Policy"));
			Assert.Contains("not found", e.Message);
			// A true second argument tolerates the unknown name; creating and resetting that
			// override still leaves the threshold at 7.
			new PolicyOverride("No Such Policy", true).Reset();
			Assert.Equal(7, stop.Threshold);
		}

		[Fact]
		public void OutOfRangeSettingsAreRejectedOrClamped()
		{
			// This pair is not among the policy entries, yet a switch is still built for it.
			ThresholdPolicySwitch stop = new ThresholdPolicySwitch("Test", "Threshold Range");
			// Threshold rejects a negative value outright, while SwitchSetting below clamps it: -3
			// becomes a threshold of 0.
			Assert.Throws<ArgumentOutOfRangeException>(() => stop.Threshold = -1);
			stop.SwitchSetting = -3;
			Assert.Equal(0, stop.Threshold);

			ResultsLevelPolicySwitch level = new ResultsLevelPolicySwitch("Test", "Level Range");
			// SwitchSetting is clamped to the ResultsLevel range: 5 lands on All, the top, and -1
			// on None, the bottom.
			level.SwitchSetting = 5;
			Assert.Equal(ResultsLevel.All, level.Level);
			level.SwitchSetting = -1;
			Assert.Equal(ResultsLevel.None, level.Level);
		}
	}

	public class SectionHandlerTests
	{
		/// <summary>
		/// Holds one custom policy with two entries (one with a Minimum rule) and two removes, the
		/// first naming a policy that does not exist. The same text is parsed directly and also
		/// written into a configuration file.
		/// </summary>
		const string c_section =
			"<agilent.tmFramework.configuration>" +
			"<policies default='Normal'>" +
			"<Custom name='Custom' description='test policy'>" +
			"<add name='Stop On Fail Count' subsystem='Sequencing' value='3' policy='Minimum' />" +
			"<add name='Abort On Error' subsystem='Test' value='true' />" +
			"</Custom>" +
			"<remove name='No Such Policy' />" +
			"<remove name='Debug' />" +
			"</policies>" +
			"</agilent.tmFramework.configuration>";

		[Fact]
		public void SectionBecomesNestedReadOnlyDictionariesMergedWithDefaults()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(c_section);
			// Create is called with a null parent and context. The keys "POLICIES" and "custom"
			// differ in case from the XML elements, so the returned dictionaries look up keys
			// without regard to case.
			IDictionary settings = (IDictionary)new TMFrameworkSectionHandler().Create(null, null, doc.DocumentElement);
			IDictionary policies = (IDictionary)settings["POLICIES"];
			// Error Recovery is absent from the section but present here, because the section is
			// merged into the built-in policies.
			Assert.True(policies.Contains("Error Recovery"));
			// Each add becomes a dictionary of its attributes, keyed by its name, with the value
			// kept as the string "3".
			Assert.Equal("3", ((IDictionary)((IDictionary)policies["custom"])["Stop On Fail Count"])["value"]);
			// A remove of an unknown name does not end the parse: the next remove still applies.
			Assert.False(policies.Contains("Debug"));
			// The dictionaries are read-only, so an assignment throws instead of changing the
			// settings.
			Assert.Throws<InvalidOperationException>(() => policies["Normal"] = null);
		}

		[Fact]
		public void AddWithoutNameIsSkipped()
		{
			XmlDocument doc = new XmlDocument();
			// The root is <policies> itself, so the result is indexed by policy name directly. The
			// nameless first add is dropped, and the second add still counts without a subsystem
			// attribute.
			doc.LoadXml("<policies><Custom name='Custom'><add value='1' /><add name='Stop On Fail Count' value='2' /></Custom></policies>");
			IDictionary custom = (IDictionary)((IDictionary)new TMFrameworkSectionHandler().Create(null, null, doc.DocumentElement))["Custom"];
			Assert.Equal("2", ((IDictionary)custom["Stop On Fail Count"])["value"]);
		}

		// Runs in an application domain whose configuration file holds the section above.
		[Fact]
		public void PoliciesComeFromTheConfigSectionAndTheBuiltInDefaults()
		{
			// Under Mono an assembly that a child domain loads first stays missing from this
			// domain's GetAssemblies(), which the handler searches; load it here first.
			GC.KeepAlive(typeof(TMFrameworkSectionHandler));
			// The temporary file holds the child domain's configuration; the finally block deletes
			// it.
			string config = Path.GetTempFileName();
			// Registers the handler by its assembly-qualified type name so the configuration
			// system can create it for the section.
			File.WriteAllText(config,
				"<configuration><configSections><section name='agilent.tmFramework.configuration' " +
				"type='Agilent.TMFramework.Configuration.TMFrameworkSectionHandler, Agilent.TMFramework.Configuration' />" +
				"</configSections>" + c_section + "</configuration>");
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			setup.ConfigurationFile = config;
			// The child domain uses this directory to resolve the test assemblies and the
			// temporary file as its configuration, so policies there come from c_section.
			AppDomain domain = AppDomain.CreateDomain("P005", null, setup);
			try
			{
				// RunPolicies runs inside the child domain and passes back a single string through
				// SetData, which GetData reads here.
				domain.DoCallBack(RunPolicies);
				// Trace of the expected string: the names are the built-ins plus Custom, with
				// Debug removed; Normal gives 1,False; Custom gives 3,True; Error Recovery gives
				// 0; the final 5 survives Custom's Minimum of 3.
				Assert.Equal("Normal,Error Recovery,Initialization,Custom|1,False|3,True|0|5", domain.GetData("result"));
			}
			finally
			{
				// The domain is unloaded before its configuration file is deleted.
				AppDomain.Unload(domain);
				File.Delete(config);
			}
		}

		static void RunPolicies()
		{
			ThresholdPolicySwitch stop = new ThresholdPolicySwitch("Sequencing", "Stop On Fail Count");
			BooleanPolicySwitch abort = new BooleanPolicySwitch("Test", "Abort On Error");
			string result = string.Join(",", PolicyOverride.AvailablePolicyNames) + "|" + stop.Threshold + "," + abort.Enabled;
			// Custom raises the threshold from Normal's 1 to its minimum of 3 and turns Abort On
			// Error on.
			new PolicyOverride("Custom");
			result += "|" + stop.Threshold + "," + abort.Enabled;
			new PolicyOverride("Error Recovery");
			result += "|" + stop.Threshold;
			// Minimum raises a lower setting but keeps a higher one.
			stop.Threshold = 5;
			// The threshold of 5 is above Custom's 3, so it stays 5.
			new PolicyOverride("Custom");
			AppDomain.CurrentDomain.SetData("result", result + "|" + stop.Threshold);
		}
	}

	public class PolicySelectorTests
	{
		[Fact]
		public void SelectorListsAndPicksPolicies()
		{
			// The selector is hosted on a shown form so that it and its child controls exist
			// before they are inspected.
			using (Form form = new Form())
			{
				PolicySelector selector = new PolicySelector();
				form.Controls.Add(selector);
				form.Show();
				ComboBox combo = null;
				TextBox details = null;
				// Finds the child controls by type and takes the details text box as the first
				// child of the panel.
				foreach (Control c in selector.Controls)
				{
					if (c is ComboBox)
						combo = (ComboBox)c;
					else if (c is Panel)
						details = (TextBox)c.Controls[0];
				}
				Assert.Equal(PolicyOverride.AvailablePolicyNames, selector.AvailablePolicyNames);
				// The extra item is the "<default>" entry, which sits at index 0.
				Assert.Equal(selector.AvailablePolicyNames.Length + 1, combo.Items.Count);

				// Selecting a policy fills the details with one line per switch in the form
				// "subsystem.name = value (Override)"; under Error Recovery the stop threshold
				// reads 0.
				selector.Text = "Error Recovery";
				Assert.Equal("Error Recovery", selector.Text);
				Assert.Contains("Sequencing.Stop On Fail Count = 0 (Override)", details.Lines);

				// An empty name picks "<default>" and keeps it selected.
				selector.Text = "";
				Assert.Equal(0, combo.SelectedIndex);
				Assert.Equal("<default>", combo.Text);
				// The combo box shows "<default>", but Text reports the empty name that was set.
				Assert.Equal("", selector.Text);
			}
		}
	}
}
