/*
 * Tests the component state machine: the order of StateChanged events, implicit assembly, invalid
 * transitions, a policy read through the configuration service, the failure path to Error, and
 * runtime property browsing. Record subscribes before each test acts, so the first transition is
 * caught.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Exceptions;
using Agilent.TMFramework.ComponentModel.Services.Data;
using Agilent.TMFramework.ComponentModel.StateMachine;
using Xunit;

namespace Tests.P003
{
	public class ComponentTests
	{
		class FailingSetup : TmComponent
		{
			/// <summary>
			/// Throwing here drives the failure path tested below.
			/// </summary>
			protected override void UserSetup() { throw new InvalidOperationException("setup failed"); }
		}

		// Answers every policy key with one value, as a configured adapter would.
		class PolicyAdapter : ConfigurationDataAdapter
		{
			public object Value;
			/// <summary>
			/// Value is public so the test can flip the policy between calls; every other key gets
			/// null.
			/// </summary>
			public override object GetData(string key, Type type) { return key.EndsWith(".ThrowOnInvalidTransition") ? Value : null; }
			public override void SetData(string key, object valueOfKey) { }
			public override object ListData(string sectionName) { return null; }
			public override void Flush() { }
			public override void Refresh() { }
			public override bool IsReadOnly { get { return true; } }
		}

		static List<string> Record(TmComponent c)
		{
			List<string> seen = new List<string>();
			// Each change is recorded as previous>new, for example "Assembled>Settingup".
			c.StateChanged += (s, e) => seen.Add(e.PreviousState + ">" + e.State);
			return seen;
		}

		[Fact]
		public void LifecycleWalksTheStateTableAndRaisesEachChange()
		{
			TmComponent c = new TmComponent();
			List<string> seen = Record(c);
			// Assemble, Setup, Cleanup and Clear pass through each intermediate state, nine events
			// up to disposal.
			c.Assemble();
			c.Setup();
			c.Cleanup();
			// Clear leads from Cleanedup back to Assembled, not to UnAssembled.
			c.Clear();
			Assert.Equal(TmComponentState.Assembled, c.State);
			c.Dispose();
			Assert.Equal(new[] { "UnAssembled>Assembling", "Assembling>Assembled", "Assembled>Settingup", "Settingup>Setup",
				"Setup>Cleaningup", "Cleaningup>Cleanedup", "Cleanedup>Clearing", "Clearing>Assembled", "Assembled>Disposing" }, seen);
			// After Dispose the component rejects further lifecycle calls.
			Assert.Throws<ObjectExposeException>(() => c.Assemble());
		}

		[Fact]
		public void SetupFromUnassembledAssemblesOnTheWay()
		{
			TmComponent c = new TmComponent();
			List<string> seen = Record(c);
			c.Setup();
			Assert.Equal(TmComponentState.Setup, c.State);
			Assert.Equal("UnAssembled>Assembling", seen[0]);
		}

		[Fact]
		public void InvalidTransitionRaisesItsException()
		{
			TmComponent c = new TmComponent();
			InvalidStateTransitionException e = Assert.Throws<InvalidStateTransitionException>(() => c.Cleanup());
			// The message names the target state and then the source state, and the failed call
			// leaves State unchanged.
			Assert.Equal("Cannot transition to state 'Cleaningup' from state 'UnAssembled'.", e.Message);
			Assert.Equal(TmComponentState.UnAssembled, c.State);
		}

		[Fact]
		public void ThrowOnInvalidTransitionPolicyIsReadThroughTheConfigurationService()
		{
			BaseServiceManager manager = new BaseServiceManager(null, false);
			PolicyAdapter adapter = new PolicyAdapter { Value = true };
			manager.ConfigurationDataManager.Adapters.Add(adapter, "Policies");
			TmContainer container = new TmContainer(manager);
			TmComponent c = new TmComponent();
			// The component is added to a container built on this manager, so its policy lookups
			// reach the adapter.
			container.Add(c);
			c.Assemble();
			// Policy true: the exception passes to the caller and the component keeps its state.
			Assert.Throws<InvalidStateTransitionException>(() => c.Cleanup());
			Assert.Equal(TmComponentState.Assembled, c.State);
			// Policy false: the error is handled as a failure; Assembled has no way to Error, so
			// the component falls back to UnAssembled.
			adapter.Value = false;
			Assert.Throws<InvalidStateTransitionException>(() => c.Cleanup());
			Assert.Equal(TmComponentState.UnAssembled, c.State);
		}

		[Fact]
		public void SettingAPathsFunctionsReplacesThem()
		{
			TransitionPath path = new TransitionPath(700, new string[] { "Assemble", "Setup" }, typeof(ITmComponent));
			MethodInfo[] setup = { typeof(ITmComponent).GetMethod("Setup") };
			// The setter replaces the two named steps with the single given method.
			path.TransitionPaths = setup;
			Assert.Equal(setup, path.TransitionPaths);
		}

		[Fact]
		public void FailureGoesToErrorThroughCleanupAndClearRecovers()
		{
			FailingSetup c = new FailingSetup();
			List<string> seen = Record(c);
			c.Assemble();
			// The failure still runs cleanup before the component settles in Error.
			Assert.Throws<InvalidOperationException>(() => c.Setup());
			Assert.Equal(TmComponentState.Error, c.State);
			Assert.Contains("Cleaningup>Cleanedup", seen);
			// Clear recovers from Error back to Assembled.
			c.Clear();
			Assert.Equal(TmComponentState.Assembled, c.State);
		}

		[Fact]
		public void RuntimeBrowsingListsOnlyBrowsableProperties()
		{
			// ReportingName is listed through the runtime interface, while ImplementedStates is
			// left out.
			PropertyDescriptorCollection props = ((ITmRuntime)new TmComponent()).GetProperties();
			Assert.NotNull(props["ReportingName"]);
			Assert.Null(props["ImplementedStates"]);
		}
	}
}
