using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace Agilent.TMFramework.ComponentModel.Services.Utility
{
	/// <summary>
	/// This class is the parent class of any service that needs to be added to the 
	/// TestManager.
	/// </summary>
	[DesignerCategory("Code"),
    DesignerSerializer(typeof(AdapterSerializer), typeof(CodeDomSerializer))]
	public abstract class ServiceAdapter : TmServiceComponent
	{
		/// <summary>
		/// This name is used only while the adapter has no site; once sited, the site's name takes
		/// over.
		/// </summary>
		private string m_name = "Default";

		
		#region Constructor(s)
		/// <summary>
		/// This constructor is called when TestManager1 is serialized.  If 
		/// ServiceAdapters do not have a parameterless constructor, then the DefaultSerializer will 
		/// fail in trying to serialize the TestManager.
		/// </summary>
		public ServiceAdapter() : base()
		{
		}
		
		/// <summary>
		/// This is the default constructor for ServiceAdapter.  The ServiceContainer is the 
		/// callers container they want to be associated with this template.  
		/// </summary>
		/// <param name="serviceContainer"></param>
		public ServiceAdapter(IServiceContainer serviceContainer) : base(serviceContainer)
		{
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// This property is a helper for when a property grid is set to non alphabetical 
		/// mode, it will make sure the name property is the first  item on the 
		/// grid.  (Since we call it [Serviceadapter].Name)
		/// </summary>
		[ReadOnly(true), DefaultValue("Default")]
		public string AdapterName
		{
			get
			{
				// Reads and writes go to Site.Name when sited, so a name set before siting is not
				// carried over to the site.
				if(Site == null)
				{
					return m_name;
				}
				return Site.Name;
			}
			set
			{
				if(Site == null)
				{
					m_name = value;
				}
				else
				{
 					Site.Name = value;
				}
			}
		}
		#endregion
	}
}
