/*
 * Tests configuration data and the service manager: reading app.config values by slash-separated
 * path in a separate application domain, the error for an unknown adapter name, and how services
 * are created, cached and looked up in a parent.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Exceptions;
using Agilent.TMFramework.ComponentModel.Services.Data;
using Agilent.TMFramework.ComponentModel.Utility;
using Xunit;

namespace Tests.P003
{
	public class ServiceTests
	{
		/// <summary>
		/// Holds an appSettings key, a name-value section and a dictionary section inside a section
		/// group, so paths two and three levels deep are read.
		/// </summary>
		const string AppConfig = @"<?xml version='1.0' encoding='utf-8'?>
<configuration>
  <configSections>
    <section name='measurement' type='System.Configuration.NameValueSectionHandler, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089' />
    <sectionGroup name='lab'>
      <section name='bench' type='System.Configuration.DictionarySectionHandler, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089' />
    </sectionGroup>
  </configSections>
  <appSettings>
    <add key='Port' value='5025' />
  </appSettings>
  <measurement>
    <add key='Samples' value='16' />
  </measurement>
  <lab>
    <bench>
      <add key='Owner' value='Ana' />
    </bench>
  </lab>
</configuration>";

		// Runs in a domain whose app.config is the file above.
		static void ReadConfiguration()
		{
			// This runs inside the other domain, so results travel back as domain data.
			AppDomain d = AppDomain.CurrentDomain;
			// Asking for typeof(int) converts the stored text, so the returned type name is Int32.
			object port = ConfigurationData.GetData(null, "appSettings/Port", typeof(int));
			d.SetData("port", port.GetType().Name + " " + port);
			d.SetData("samples", ConfigurationData.GetData(null, "measurement/Samples", "none"));
			d.SetData("owner", ConfigurationData.GetData(null, "lab/bench/Owner", "none"));
			// A missing key and a path without a section both yield the given default.
			d.SetData("missing", ConfigurationData.GetData(null, "measurement/Missing", "none"));
			d.SetData("noSlash", ConfigurationData.GetData(null, "Port", "none"));
			try { ConfigurationData.SetData(null, "appSettings/Port", 1); }
			catch (Exception e) { d.SetData("set", e.GetType().Name); }
		}

		[Fact]
		public void ConfigurationDataIsReadFromTheAppConfigAndIsReadOnly()
		{
			string config = Path.GetTempFileName();
			File.WriteAllText(config, AppConfig);
			// A domain's configuration file is fixed when the domain is created, hence the new
			// domain; the same base directory lets it load the test assemblies.
			AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
			AppDomain domain = AppDomain.CreateDomain("P003 config", null, setup);
			try
			{
				domain.DoCallBack(ReadConfiguration);
				Assert.Equal("Int32 5025", domain.GetData("port"));
				Assert.Equal("16", domain.GetData("samples"));
				Assert.Equal("Ana", domain.GetData("owner"));
				Assert.Equal("none", domain.GetData("missing"));
				Assert.Equal("none", domain.GetData("noSlash"));
				Assert.Equal("InvalidOperationException", domain.GetData("set"));
			}
			finally
			{
				AppDomain.Unload(domain);
				File.Delete(config);
			}
		}

		[Fact]
		public void UnknownAdapterNameRaisesAdapterNotSet()
		{
			ConfigurationDataManager manager = new BaseServiceManager(null, false).ConfigurationDataManager;
			ConfigurationDataAdapterNotSetException e = Assert.Throws<ConfigurationDataAdapterNotSetException>(
				() => manager.GetData(this, "a/b", typeof(string), "NoSuchAdapter"));
			// The message quotes the unknown name, while AppConfigAdapter is registered by
			// default.
			Assert.Contains("'NoSuchAdapter'", e.Message);
			Assert.NotNull(manager.Adapters["AppConfigAdapter"]);
		}

		[Fact]
		public void ServiceManagerCreatesServicesOnDemandAndFallsBackToItsParent()
		{
			IServiceProvider first = TmDefaultServiceProvider.DefaultServiceProvider;
			ServiceContainer parent = new ServiceContainer();
			parent.AddService(typeof(string), "from parent");
			BaseServiceManager manager = new BaseServiceManager(parent, true);
			// Building a manager leaves the process default provider unchanged.
			Assert.Same(first, TmDefaultServiceProvider.DefaultServiceProvider);

			object pause = manager.GetService(typeof(IPauseService));
			Assert.IsType<PauseProvider>(pause);
			// The pause service is created on first request and the same instance is returned
			// afterwards; unknown types go to the parent, and types that neither knows give null.
			Assert.Same(pause, manager.GetService(typeof(IPauseService)));
			Assert.Same(manager.GetService(typeof(IConfigurationDataService)), manager.ConfigurationDataManager);
			Assert.Same(manager, manager.GetService(typeof(ITmServiceManager)));
			Assert.Equal("from parent", manager.GetService(typeof(string)));
			Assert.Null(manager.GetService(typeof(Uri)));
		}
	}
}
