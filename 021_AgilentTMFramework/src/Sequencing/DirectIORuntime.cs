using System;

using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.Sequencing.Design;

namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// Runtime class that wraps sending a command and reading a response from a DirectIO object.
	/// </summary>
	public class DirectIORuntime : SequenceItemRuntime
	{
		private Agilent.TMFramework.InstrumentIO.DirectIO m_directIO;
		private string m_command = string.Empty;
		private bool m_sendCommand = true;
		private object m_response;
		private string m_responseTypeId = string.Empty;
		private System.Type m_responseType = null;
		private bool m_saveResponse = false;

		// fields used for merging model element variables at assemble time
		private string[] m_elementNames = null;
		private string m_convertedFormat = string.Empty;
		private ReferenceValueAccessor[] m_elementAccessors = null;
		private object[] m_elementValues = null;

		public DirectIORuntime()
		{
		}

		/// <summary>
		/// DirectIO object to send commands and get responses from.
		/// </summary>
		public DirectIO DirectIO
		{
			get
			{
				return m_directIO;
			}
			set
			{
				m_directIO = value;
			}
		}

		/// <summary>
		/// The command to send via the DirectIO object port.
		/// </summary>
		public string Command
		{
			get
			{
				return m_command;
			}
			set
			{
				m_command = value;
			}
		}

		/// <summary>
		/// Send the Command property value via the DirectIO object.
		/// </summary>
		public bool SendCommand
		{
			get
			{
				return m_sendCommand;
			}
			set
			{
				m_sendCommand = value;
			}
		}

		/// <summary>
		/// The response read from the DirectIO object.
		/// </summary>
		public object Response
		{
			get
			{
				return m_response;
			}
		}

		/// <summary>
		/// The fully-qualified type name of the response object.
		/// </summary>
		public string ResponseTypeId
		{
			get
			{
				return m_responseTypeId;
			}
			set
			{
				m_responseTypeId = value;
				// The type is resolved once when the id is set, so DoRead only compares Type
				// objects and never looks up the name itself.
				m_responseType = SequenceDefinition.GetType(m_responseTypeId);
			}
		}

		/// <summary>
		/// Read a response from the DirectIO object and save it to the Response property.
		/// </summary>
		public bool SaveResponse
		{
			get {return m_saveResponse;}
			set {m_saveResponse = value;}
		}

		protected override bool UserAssemble()
		{
			if (! base.UserAssemble())
				return false;

			// update model in property bag from property values
			if (MethodBinding != null)
				MethodBinding.CopyInPropertyValues();

			// get pointers to model elements only for outgoing commands
			if (SendCommand && m_convertedFormat.Length == 0)
			{
				// The command is parsed only once, on the first assemble where it produces a
				// non-empty format; later assembles reuse the cached format and accessors, so
				// edits to Command after that are not re-parsed.
				m_convertedFormat = FormatParser.ConvertEnhancedFormat(m_command, out m_elementNames);
				if (m_elementNames != null && m_elementNames.Length > 0)
				{
					m_elementValues = new object[m_elementNames.Length];
					m_elementAccessors = new ReferenceValueAccessor[m_elementNames.Length];
					for (int i=0; i<m_elementNames.Length; i++)
					{
						// Every name embedded in the command must resolve to a host object at
						// assemble time; an unknown name fails assembly with an ArgumentException
						// instead of failing later at run time.
						NamedDefinition element = Definition.Builder.FindReferenceHostObjectDefinition(Definition, m_elementNames[i]);
						if (element == null)
						{
							string message = "HostObjectNotFound";
							object[] args = new object[]{ m_elementNames[i] };
							throw new ArgumentException(SR.GetString(message, args));
						}

						m_elementAccessors[i] = new ReferenceValueAccessor(RuntimeRoot, element, m_elementNames[i]);
					}
				}
				else
				{
					m_elementAccessors = null;
					// With no embedded names the value array is empty, so string.Format receives
					// no arguments and the command is sent as converted.
					m_elementValues = new object[0];
				}
			}

			// The base assemble runs a second time here, after the element accessors are built.
			return base.UserAssemble();
		}

		protected override void UserRun()
		{
			// update connection in property bag from property values
			if (MethodBinding != null)
				MethodBinding.CopyInPropertyValues();

			// The write always comes before the read, so a query command has been sent before its
			// reply is read.
			if (SendCommand)
				DoWrite();
			if (SaveResponse)
				DoRead();

			// update property values from property bag
			if (MethodBinding != null)
				MethodBinding.CopyOutPropertyValues();
		}
		
		private void DoWrite()
		{
			// merge model variables into the command
			if (m_elementAccessors != null)
			{
				for (int i=0; i<m_elementAccessors.Length; i++)
					m_elementValues[i] = m_elementAccessors[i].GetReferenceValue();
			}
			// Values are fetched fresh on every run, so each send reflects the current model
			// state; element i fills placeholder {i} of the converted format.
			string cmd = string.Format(m_convertedFormat, m_elementValues);

			if (DirectIO != null)
				DirectIO.WriteLine(cmd);
			else
				throw new ArgumentNullException("DirectIO");
		}

		private void DoRead()
		{
			if (DirectIO == null)
				throw new ArgumentNullException("DirectIO");
			// The type id is checked before the resolved type so that an empty id and an unknown
			// id give different errors.
			if (m_responseTypeId == null || m_responseTypeId.Length == 0)
				throw new ArgumentNullException("ResponseTypeId");

			if (m_responseType == null)
			{
				string message = "TypeNotFound";
				object[] args = new object[]{ m_responseTypeId, "Response" };
				throw new ArgumentException(SR.GetString(message, args));
			}

			// if the type of the response object is one of the types that this
			// is specialized for, then call the specialized reader function
			if (m_responseType == typeof(string))
			{
				// Each exact type match selects a typed reader; any type without a match falls
				// back to the string read at the end.
				m_response = DirectIO.Read();
			}
			else if (m_responseType == typeof(double))
			{
				m_response = DirectIO.ReadNumberAsDouble();
			}
			else if (m_responseType == typeof(int))
			{
				m_response = DirectIO.ReadNumberAsInt32();
			}
			else if (m_responseType == typeof(byte))
			{
				m_response = DirectIO.ReadNumberAsByte();
			}
			else if (m_responseType == typeof(short))
			{
				m_response = DirectIO.ReadNumberAsInt16();
			}
			else if (m_responseType == typeof(byte[]))
			{
				// The block readers are all passed true, the same flag for every array type.
				m_response = DirectIO.ReadIeeeBlockAsByteArray(true);
			}
			else if (m_responseType == typeof(double[]))
			{
				m_response = DirectIO.ReadIeeeBlockAsDoubleArray(true);
			}
			else if (m_responseType == typeof(int[]))
			{
				m_response = DirectIO.ReadIeeeBlockAsInt32Array(true);
			}
			else if (m_responseType == typeof(short[]))
			{
				m_response = DirectIO.ReadIeeeBlockAsInt16Array(true);
			}
			else
			{
				// in all other cases, just use the string read
				m_response = DirectIO.Read();
			}
		}
	}
}
