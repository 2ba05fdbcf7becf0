using System;
using System.ComponentModel;
using System.Reflection;
using Agilent.TMFramework.ComponentModel.Utility;

namespace Agilent.TMFramework.ComponentModel
{
	public delegate void TmComponentStateChangeEventHandler(object sender, TmComponentStateChangeEventArgs e);
	public delegate void TmExecutableStateChangeEventHandler(object sender, TmExecutableStateChangeEventArgs e);
	public delegate void TmChildStateChangeEventHandler(object sender, TmChildStateChangeEventArgs e);
	public delegate void PauseCompleteEventHandler(object sender, PauseCompleteEventArgs e);

	/// <summary>
	/// A component with a lifecycle; the state machine invokes Assemble, Setup and Cleanup through
	/// this interface.
	/// </summary>
	public interface ITmComponent : IComponent
	{
		string Locator { get; set; }
		string ReportingName { get; set; }
		TmComponentState State { get; }
		void Assemble();
		void Setup();
		void Cleanup();
		void Clear();
		event TmComponentStateChangeEventHandler StateChanged;
		event TmChildStateChangeEventHandler ChildStateChanged;
	}

	/// <summary>
	/// A component that can be run, paused, resumed, stopped and aborted.
	/// </summary>
	public interface ITmExecutable : ITmComponent
	{
		new TmExecutableState State { get; }
		Outcome Outcome { get; }
		bool AutoCleanup { get; set; }
		void Run();
		void Stop();
		void Abort();
		void Pause();
		void Resume();
		void ClearOutcome();
		new event TmExecutableStateChangeEventHandler StateChanged;
	}

	/// <summary>
	/// Runtime browsing of a component's children and properties.
	/// </summary>
	public interface ITmRuntime
	{
		ComponentCollection ChildComponents { get; }
		PropertyDescriptorCollection GetProperties();
		PropertyDescriptorCollection GetProperties(BindingFlags bindingFlags, Attribute[] filterAttributes);
	}

	/// <summary>
	/// Pause points: a worker calls Check where it may be paused, stopped or aborted.
	/// </summary>
	public interface IPauseService
	{
		void Check(object caller);
		void Check(object caller, PausePointKind requestType);
		bool Check(object caller, PausePointKind requestType, bool throwException);
	}

	/// <summary>
	/// Configuration data (policies, settings) looked up by key.
	/// </summary>
	public interface IConfigurationDataService
	{
		object GetData(object caller, string key, object defaultValue);
		object GetData(object caller, string key, Type type);
		void SetData(object caller, string key, object valueOfKey);
	}

	/// <summary>
	/// Marks the service manager in a service container.
	/// </summary>
	public interface ITmServiceManager
	{
	}
}
