using System;

using Agilent.TMFramework;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Represents a sequence that is defined in an external file.
	/// </summary>
	public class ExternalSequenceDefinition : FlowControlDefinition
	{
		/// <summary>
		/// Default name of an external sequence.
		/// </summary>
		private const string s_ExternalSequenceDefinitionDefaultName = "ExternalSequence";

		/// <summary>
		/// Initializes a default instance of the <see cref="ExternalSequenceDefinition"/> class.
		/// </summary>
		public ExternalSequenceDefinition()
			: base()
		{
			// Undo is turned off while the constructor sets up its initial state, so that setup
			// cannot be undone, and is turned back on afterwards.
			AllowUndo = false;

			TypeId = typeof(ExternalSequenceFlowControl).FullName;
			BuildItemLists(TypeId);

			Use = FlowControlUse.External;
			AllowUndo = true;
		}

		/// <summary>
		/// Gets or sets the file name of the external sequence.
		/// </summary>
		public string FileName
		{
			get
			{
				return m_fileName;
			}
			set
			{
				if (m_fileName != value)
				{
					try 
					{
						// The file is loaded before anything is changed. If the load fails, the
						// file name, the cached definition and the undo history all stay as they
						// were, and the error is rethrown as a SerializationException.
						SequenceDefinition def = ((value == null) || (value.Length == 0)) ? null : LoadDefinition(value);

						if (AllowUndo)
						{
							RegisterUndoAction(
								new PropertyUndoAction(this, s_fileNamePropertyName));
						}

						m_fileName = value;
						
						if (m_externalDefinition != null)
						{
							DeleteDefinition();
						}

						m_externalDefinition = def;
						RaiseDefinitionChangeEvent();
					}
					catch (Exception e)
					{
						throw new System.Runtime.Serialization.SerializationException(
							SR.GetString("FileLoadFailed", value), e);
					}
				}
			}
		}

		/// <summary>
		/// Gets the loaded and cached external sequence definition.
		/// </summary>
		public SequenceDefinition ExternalDefinition
		{
			get
			{
				// The definition is loaded on first access and cached; an empty file name yields
				// null without touching the disk.
				if (m_externalDefinition != null)
				{
					return m_externalDefinition;
				}

				if ((m_fileName == null) || (m_fileName.Length == 0))
				{
					return null;
				}

				m_externalDefinition = LoadDefinition(m_fileName);
				return m_externalDefinition;
			}
		}

		/// <summary>
		/// A helper function used to load a <see cref="SequenceDefinition"/> from 
		/// the specified file.
		/// </summary>
		/// <param name="fileName">The name of the file to load from.</param>
		/// <returns>A <see cref="SequenceDefinition"/> loaded from the sequence file.</returns>
		private SequenceDefinition LoadDefinition(string fileName)
		{
			TmComponentDefinition componentDef = null;
			SequenceSerializer serializer = null;
			SequenceDefinition def = null;
			string file = fileName;

			// A name starting with "Samples" has those 7 characters replaced by the samples
			// directory. For example, "Samples\a.tsd" becomes SamplesDirectory + "\a.tsd".
			if (fileName.StartsWith("Samples"))
			{
				file = SequenceHost.SamplesDirectory + fileName.Substring(7);
			}

			// If no file exists at that path, the original name is tried relative to the default
			// assembly directory instead.
			if (!System.IO.File.Exists(file))
			{
				file = SequenceHost.DefaultAssemblyDir + "\\" + fileName;
			}
				
			try
			{
				serializer = new SequenceSerializer(file);
				componentDef = new TmComponentDefinition();
				componentDef.SetObjectData(serializer,
					new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.All));
				def = (SequenceDefinition)componentDef.Item;
				// Undo history gathered while loading is invalidated, so the load itself cannot be
				// undone.
				def.UndoActionManager.Invalidate();
			}
			finally
			{
				// The serializer is closed whether or not the load throws; any exception still
				// reaches the caller.
				if (serializer != null)
				{
					serializer.Close();
				}
			}
			return def;				
		}

		/// <summary>
		/// A helper function used to release the cached <see cref="SequenceDefinition"/> that
		/// was loaded using the <see cref="LoadDefinition"/> method.
		/// </summary>
		private void DeleteDefinition()
		{
			m_externalDefinition = null;
		}

		/// <summary>
		/// Return a string representation of the object.
		/// </summary>
		/// <returns>string representation of the object</returns>
		public override string ToString()
		{
			string str = string.Empty;
			if ((FileName != null) && (FileName.Length > 0))
			{
				str = "Sequence '" + FileName + "'";
			}
			else
			{
				str = "Sequence unspecified";
			}

			return TruncateSummary(str);
		}

		/// <summary>
		/// Create a runtime flow control object based in the data in this object.
		/// </summary>
		/// <returns><see cref="FlowControl"/> instance</returns>
		public override FlowControl CreateFlowControl()
		{
			ExternalSequenceFlowControl esequence = new ExternalSequenceFlowControl();
			esequence.FlowControlDefinition = this;

			return esequence;
		}

		/// <summary>
		/// Serialize this objects data to the serializer.
		/// </summary>
		/// <param name="serializer"><see cref="SequenceSerializer"/></param>
		protected override void SerializeData(SequenceSerializer serializer)
		{
			serializer.SetDataVersion(typeof(ExternalSequenceDefinition).FullName, s_ExternalSequenceDefinitionVersion);

			// The file name is written as an attribute, and DeserializeAttributes reads it back.
			serializer.AddValue(s_fileNameName, m_fileName, true);

			base.SerializeData(serializer);
		}

		/// <summary>
		/// Deserialize data for this object from the serializer. Should be used for version specific data deserialization.
		/// </summary>
		/// <param name="serializer"><see cref="SequenceSerializer"/></param>
		protected override void DeserializeData(SequenceSerializer serializer)
		{
			CheckVersion(serializer, s_ExternalSequenceDefinitionVersion, typeof(ExternalSequenceDefinition).FullName);

			base.DeserializeData(serializer);
		}

		/// <summary>
		/// Deserialize this objects attributes from the serializer. Should be used for version specific attribute deserialization.
		/// </summary>
		/// <param name="serializer"><see cref="SequenceSerializer"/></param>
		protected override void DeserializeAttributes(SequenceSerializer serializer)
		{
			CheckVersion(serializer, s_ExternalSequenceDefinitionVersion, typeof(ExternalSequenceDefinition).FullName);
			if (serializer.Contains(s_fileNameName))
			{
				m_fileName = serializer.GetString(s_fileNameName);
			}

			base.DeserializeAttributes(serializer);
		}

		/// <summary>
		/// Validate this object.
		/// </summary>
		/// <returns>A non-null <see cref="T:ProblemList"/>. A component that successfully validates itself will return 
		/// an empty ProblemList; otherwise, the list will include one or more <see cref="T:Problem"/> instances to relate 
		/// the failures.</returns>
		public override ProblemList Validate()
		{
			ProblemList problemList = base.Validate();

			// A cached definition means the file has already loaded, so it is not loaded again.
			if (m_externalDefinition != null)
			{
				return problemList;
			}

			if ((m_fileName != null) && (m_fileName.Length > 0))
			{
				try
				{
					m_externalDefinition = LoadDefinition(m_fileName);
				}
				catch (Exception ex)
				{
					// A load failure is reported as a problem on FileName rather than thrown, with
					// the step's full name as its location hint.
					Problem problem = new ProblemExceptionWrapper(
						new ProblemLocation(s_fileNamePropertyName, ProblemIdKind.Property), ex);
					problem.LocationHint = FullName + "." + s_fileNamePropertyName;
					Problem.Add(ref problemList, problem);
				}
			}

			return problemList;
		}

		private const int s_ExternalSequenceDefinitionVersion = 1;
		private const string s_fileNameName = "filename";
		private const string s_fileNamePropertyName = "FileName";

		private string m_fileName = string.Empty;
		private SequenceDefinition m_externalDefinition = null;

	}
}
