namespace Agilent.TMFramework.VeeInterop
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents a VEE Exception
	/// </summary>
	[Serializable]
	public class VeeException : Exception
	{
		/// <summary>
		/// Constructor which takes an error number
		/// </summary>
		/// <param name="errorNumber">error number</param>
		public VeeException(int errorNumber)
		{
			// The message stays the base default; only the number is recorded.
			m_errorNumber = errorNumber;
		}

		/// <summary>
		/// Constructor which takes an error number and a string message
		/// </summary>
		/// <param name="errorNumber">error number number</param>
		/// <param name="message">message</param>
		public VeeException(int errorNumber, string message)
			: base(message)
		{
			m_errorNumber = errorNumber;
		}
	    
		/// <summary>
		/// Constructor which takes an error number, a string message, and an
		/// inner exception
		/// </summary>
		/// <param name="errorNumber">error number</param>
		/// <param name="message">message</param>
		/// <param name="inner">inner exception</param>
		public VeeException(int errorNumber, string message, System.Exception inner) 
			: base(message, inner)
		{
			m_errorNumber = errorNumber;
		}
	    
		/// <summary>
		/// Protected constructor required for serialization which takes
		/// a <see cref="System.Runtime.Serialization.SerializationInfo"/>
		/// object and a <see cref="System.Runtime.Serialization.StreamingContext"/> object.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected VeeException(SerializationInfo info, StreamingContext context) 
				   : base(info, context)
		{
			// Reads back the value GetObjectData stored, so the error number survives crossing an
			// application domain boundary.
			m_errorNumber = info.GetInt32("ErrorNumber");
		}
	    
		/// <summary>
		/// Read-only property which retrieves the vee error number
		/// </summary>
		public int ErrorNumber
		{
		  get { return m_errorNumber; }
		}

		/// <summary>
		/// Overrides base implementation to call GetObjectData on base
		/// and then serializes the ErrorNumber.
		/// </summary>
		/// <param name="info">serialization info object</param>
		/// <param name="context">streaming context object</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// The key must match the one read by the serialization constructor.
			info.AddValue("ErrorNumber", m_errorNumber);
		}
	    
		// fields
		private int m_errorNumber;
	}
}
