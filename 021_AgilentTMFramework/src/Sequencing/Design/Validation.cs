using System;
using System.Text;
using System.Text.RegularExpressions;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// This class provides utilities for sequence validation of items 
	/// such as step names and type ids.,
	/// </summary>
	public class Validation
	{
		/// <summary>
		/// The pattern requires a letter first, then letters, digits, underscores or dots. For
		/// example "Step1.a" passes, while "1Step" and "" fail. A null name throws from Regex.Match
		/// before the lock body completes.
		/// </summary>
		public static void ValidateName(string name)
		{
			lock(m_synchLock)
			{
				// name must be alphanumeric and may not start with a number
				Match match = Regex.Match(name, @"^[a-zA-Z]{1}[a-zA-Z0-9_\.]*$");
				if (!match.Success)
				{
					string message = SR.GetString("NameInvalid", name);
					throw new ArgumentException(message);
				}
			}
		}

		public static void ValidateTypeId(string typeId)
		{
			lock(m_synchLock)
			{
				// A null or empty type id is accepted without being resolved.
				if (typeId == null || typeId.Length == 0)
				{
					// "null" type ids are valid
					return;
				}

				// cross-check what is normally a run-time check of the type id validity
				Type type = SequenceDefinition.GetType(typeId);
				if (type == null)
				{
					string message = SR.GetString("TypeIdInvalid", typeId);
					throw new ArgumentException(message);
				}
			}
		}

		public static string ProblemsDescription(ProblemList problems)
		{
			// A null or empty list gives an empty string, so callers can treat an empty result as
			// "no problems".
			if (problems == null || problems.Count == 0)
			{
				return String.Empty;
			}

			lock(m_synchLock)
			{
				string description = String.Format("{0}\r\n", SR.GetString("DefinitionInvalid"));
				foreach (Problem problem in problems)
				{
					// Each problem adds two lines: the location hint, then the indented
					// description.
					description += String.Format("Location '{0}':\r\n  {1}\r\n",
						problem.LocationHint,
						problem.FullDescription);
				}
				
				return description;
			}
		}
		
		private static readonly object m_synchLock = new object();
	}
}
