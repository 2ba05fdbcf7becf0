namespace Agilent.TMFramework.InternalUtils
{
	//===============================================================================
	/// <summary>
	/// This is used on the IEnumerator's that return all the ResourceNameInfo array lists,
	/// to tell you what driver type each Device-Name-To-Resource-Name relationship belonged to.
	/// </summary>
	 
	public enum SessionDriverType
	{
		/// <summary>
		/// VisaIOLibrary
		/// </summary>
		DirectIO,
		/// <summary>
		/// C Software Drivers
		/// </summary>
		IviC,
		/// <summary>
		/// Ivi COM Software Drivers (unsupported in .NET)
		/// </summary>
		IviCom,
		/// <summary>
		/// VxiPlugandPlay and VXIInstrumentDrivers
		/// </summary>
		Vxipnp,
		/// <summary>
		/// unknown or not specified
		/// </summary>
		Unknown
	}
}
