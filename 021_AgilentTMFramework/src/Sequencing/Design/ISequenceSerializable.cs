using System;
using System.Runtime.Serialization;


namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// An interface for sequences to fulfil custom xml requirements, such
	/// as LineRanges being unserializable and atomic with their members
	/// in the Data Property Getter.
	/// </summary>
	public interface ISequenceSerializable
	{
		/// <summary>
		/// Gets the serialized object info for a type that does not
		/// serialize the way it behaves or
		/// needs its underlying components serialized in a custom
		/// way, which is usually necessary for MBRO components like
		/// the actual sequences serialized as part of the body of
		/// another sequence.
		/// </summary>
		void GetObjectData(SequenceSerializer serializer, StreamingContext context);

		/// <summary>
		/// Sets the serialized object info for a type that does not
		/// serialize the way it behaves or
		/// needs its underlying components serialized in a custom
		/// way, which is usually necessary for MBRO components like
		/// the actual sequences serialized as part of the body of
		/// another sequence.
		/// </summary>
		void SetObjectData(SequenceSerializer serializer, StreamingContext context);
		/// <summary>
		/// Specifies the name to be used when a custom serialization method calls
		/// SerializeInfo.AddValue, or GetValue on SerializationInfo.  This
		/// provides a way to ensure correct deserialization by the appropriate
		/// component in the future, should the framework support
		/// reassigning ownership, even for a brief period of time to enable
		/// converting an owner or the entire database to a different type. 
		/// This handshake is commonly used to convert between MBRO and Serializable types.
		/// </summary>
		string SerializedName
		{
			// This name is the key passed to AddValue and GetValue, so changing it breaks reading
			// of data serialized under the old name.
			get;
			set;
		}
	}
}
