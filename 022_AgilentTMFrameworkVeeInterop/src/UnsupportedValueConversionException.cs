namespace Agilent.TMFramework.VeeInterop
{
	using System;

	/// <summary>
	/// Thrown when a value cannot be converted between CLR and VEE data types.
	/// </summary>
	[Serializable]
    public class UnsupportedValueConversionException : Exception
    {
        public UnsupportedValueConversionException()
        {
        }
    
        /// <summary>
        /// Used for values such as a waveform with a nonzero start time or fewer than two samples.
        /// </summary>
        public UnsupportedValueConversionException(string message) : base(message)
        {
        }
    
        public UnsupportedValueConversionException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
