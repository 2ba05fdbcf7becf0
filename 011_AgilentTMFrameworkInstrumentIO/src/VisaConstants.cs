namespace Agilent.TMFramework.InstrumentIO
{
	/// <summary>
	/// Static class for using VISA-defined constants from C#.
	/// </summary>
	public sealed class VisaConstants
	{
        /// <summary>
        /// Defines an initializer for <see cref="VisaConstants"/> that prevents a default instance of this class from being created.
        /// </summary>
		private VisaConstants() {}
		// Special VISA constants

        /// <summary>
        /// Indicates success.
        /// </summary>
		public const int Success = 0;

        /// <summary>
        /// To pass a value that is considered undefined (NULL value).
        /// </summary>
		public const int Null = 0;

        /// <summary>
        /// Indicates logical true (boolean).
        /// </summary>
		public const int True = 1;

        /// <summary>
        /// Indicates logical false (boolean).
        /// </summary>
		public const int False = 0;
	}
}
