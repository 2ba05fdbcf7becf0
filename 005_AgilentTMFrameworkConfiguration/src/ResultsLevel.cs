namespace Agilent.TMFramework.Configuration
{
	/// <summary>
	/// None is 0 and is the default value of an unset field; All is 1.
	/// </summary>
	public enum ResultsLevel
	{
		/// <summary>
		/// No trace information should be captured.
		/// </summary>
		None,

		/// <summary>
		/// All trace information should be captured.
		/// </summary>
		All
	}
}
