using System;
using System.Runtime.Serialization;
using System.Resources;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// This exception gets thrown when a wrapper attempts to open a session whose
	/// model (wrapper) does not match the desired model.
	/// </summary>
	[Serializable()]
	public class IncompatibleSessionException : ApplicationException
	{	
		// Normal constructor
		public IncompatibleSessionException (string message) : base(message)
		{
		}

		// Alternate constructor that chains inner exception among exceptions.
		public IncompatibleSessionException (string message, Exception inner) : base(message, inner)
		{
			
		}

		// Custom serializable exceptions need to provide serialization constructor.
		protected IncompatibleSessionException(SerializationInfo info, StreamingContext context)
			: base (info, context) 
		{
		}
	}

	/// <summary>
	/// This exception is the base class for exceptions encountered while looking
	/// up logical names or sessions in the configuration store.
	/// </summary>
	[Serializable()]
	public class IviConfigStoreException : ApplicationException
	{	
		// Normal constructor
		public IviConfigStoreException (string message) : base(message)
		{
		}

		// Alternate constructor that chains inner exception among exceptions.
		public IviConfigStoreException (string message, Exception inner) : base(message, inner)
		{
			
		}

		// Custom serializable exceptions need to provide serialization constructor.
		protected IviConfigStoreException(SerializationInfo info, StreamingContext context)
			: base (info, context) 
		{
		}
	}
	
	/// <summary>
	/// This exception is raised when a logical name lookup fails to find
	/// a valid entry in the configstore.
	/// </summary>
	[Serializable()]
	public class IviItemDoesNotExistException : IviConfigStoreException
	{	
		// Normal constructor
		public IviItemDoesNotExistException (string message) : base(message)
		{
		}

		// Alternate constructor that chains inner exception among exceptions.
		public IviItemDoesNotExistException (string message, Exception inner) : base(message, inner)
		{
			
		}

		// Custom serializable exceptions need to provide serialization constructor.
		protected IviItemDoesNotExistException(SerializationInfo info, StreamingContext context)
			: base (info, context) 
		{
		}
	} 
	
	/// <summary>
	/// This exception is raised when a session lookup is succesful but the returned
	/// data is not in the correct format.
	/// </summary>
	[Serializable()]
	public class IviInvalidItemException : IviConfigStoreException
	{	
		/// <summary>
		/// The factories throw this for a logical name with no session or software module.
		/// </summary>
		public IviInvalidItemException (string message) : base(message)
		{
		}

		// Alternate constructor that chains inner exception among exceptions.
		public IviInvalidItemException (string message, Exception inner) : base(message, inner)
		{
			
		}

		// Custom serializable exceptions need to provide serialization constructor.
		protected IviInvalidItemException(SerializationInfo info, StreamingContext context)
			: base (info, context) 
		{
		}
	}

}
