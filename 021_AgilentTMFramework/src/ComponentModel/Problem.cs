using System;
using System.Collections;

namespace Agilent.TMFramework.ComponentModel
{
	#region Problem class

	#region Purpose
	// Purpose: To describe problems with configuring components
	//
	// In most cases these problems apply to instance configuration
	//			But, some apply to type configuration and some to type/instance
	#endregion

	public class Problem : System.MarshalByRefObject
	{
		#region constructors
		/// <summary>
		/// Constructors assign through the ProblemLocation property so that the location's Problem
		/// back-reference points at this problem.
		/// </summary>
		public Problem(
			ProblemLocation location,
			string summaryDescription,
			ProblemSeverity severity)
		{
			// shortened constructor
			ProblemLocation = location;
			m_summaryDescription = summaryDescription;
			m_severity = severity;
		}
		/// <summary>
		/// Collection "Mappings" with index 2 prints as "Mappings[2]".
		/// </summary>
		public Problem(
			string collectionName,
			int index, 
			string summaryDescription,
			ProblemSeverity severity)
		{
			// collection constructor
			ProblemLocation = new ProblemLocation(collectionName, ProblemIdKind.Collection);
			ProblemLocation.Next = new ProblemLocation(index.ToString(), ProblemIdKind.Index);
			m_summaryDescription = summaryDescription;
			m_severity = severity;
		}
		public Problem(
			ProblemLocation location,
			string summaryDescription,
			ProblemSeverity severity,
			string fullDescription)
		{
			// Does not have HelpUrl, LocationHint
			ProblemLocation = location;
			m_summaryDescription = summaryDescription;
			m_severity = severity;
			m_fullDescription = fullDescription;
		}
		public Problem(
			ProblemLocation location,
			string summaryDescription,
			ProblemSeverity severity,
			string fullDescription,
			string locationHint)
		{
			// Does not have HelpUrl
			ProblemLocation = location;
			m_summaryDescription = summaryDescription;
			m_severity = severity;
			m_fullDescription = fullDescription;
			m_locationHint = locationHint;
		}
		#endregion

		#region properties
		public ProblemLocation ProblemLocation
		{
			get
			{
				return m_problemLocation;
			}
			set
			{
				// Null is accepted and clears the location without touching the old location's
				// back-reference.
				if (value != null)
				{
					// "parent" problem
					value.Problem = this;
				}

				m_problemLocation = value;
			}
		}

		private string m_locationHint;
		public string LocationHint
		{
			// An explicit non-empty hint wins. Otherwise the location path is used, or an empty
			// string when there is no location.
			get
			{
				if ((m_locationHint != null) && 
					(m_locationHint.Length > 0))
				{
					return m_locationHint;
				}
				if (ProblemLocation != null)
				{
					return ProblemLocation.ToString();
				}
				return string.Empty;
			}
			set
			{
				m_locationHint = value;
			}
		}

		public ProblemSeverity Severity
		{
			get
			{
				return m_severity;
			}
		}
		
		private string m_summaryDescription;
		public string SummaryDescription
		{
			get
			{
				return m_summaryDescription;
			}
		}
		
		public string FullDescription
		{
			// Only an exact empty string falls back to the summary. A null set through the setter
			// is returned as null.
			get
			{
				// we don't have a full description, give summary
				if (m_fullDescription == string.Empty)
				{
					return m_summaryDescription;
				}

				return m_fullDescription;
			}
			set
			{
				m_fullDescription = value;
			}
		}

		public string HelpUrl
		{
			get
			{
				return m_helpUrl;
			}
			set
			{
				m_helpUrl = value;
			}
		}
		#endregion

		#region protected members
		private ProblemLocation m_problemLocation = null;
		/// <summary>
		/// Every constructor overwrites this default.
		/// </summary>
		private ProblemSeverity m_severity = ProblemSeverity.Error;
		private string m_fullDescription = string.Empty;
		private string m_helpUrl = string.Empty;
		#endregion

		#region object overrides
		/// <summary>
		/// Gives text such as "Problem at 'Mappings[2]':" followed by the full description on an
		/// indented second line.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Problem at '{0}':\r\n  {1}", 
				LocationHint,
				FullDescription);
		}
		#endregion

		#region public static members

		/// <summary>
		/// A null problem is ignored. The list is created only when there is a problem to add, so
		/// it stays null when nothing was reported.
		/// </summary>
		static public void Add(ref ProblemList problemList, Problem problem)
		{
			// see if we need to create the list
			if (problem == null)
			{
				return;
			}
			
			// Add the problem to the list
			if (problemList == null)
			{
				problemList = new ProblemList();
			}
			problemList.Add(problem);
		}
		#endregion
	}
	#endregion

	#region ProblemLocation class

	#region Purpose
	// Purpose: To describe the location of a problem within a limit check
	//		Any problem may contain other problems, so this hierarchy
	//		of problems may be described.
	//
	// Valid Problem Locations:
	//		These may nest to form longer strings.
	//	xyf.Limits										Property path
	//	Limits.Callback									Entire callback failure
	//	OverallHigh										Entire Mapping problem
	//	Mappings[1]										Entire Mapping problem
	//	Mappings[2].Category							Mapping source problem
	//	Mappings[1].Property.XDimension					Measured source problem
	//	Mappings[0].Method.ReserveInstruments[1].Scope	Measured source problem
	#endregion

	public class ProblemLocation : System.MarshalByRefObject
	{
		#region constructors
		public ProblemLocation(string locationId, ProblemIdKind locationIdKind)
		{
			m_id = locationId;
			m_kind = locationIdKind;
		}
		#endregion

		#region properties
		private string m_id;
		public string Id
		{
			get
			{
				return m_id;
			}
		}
		
		private ProblemIdKind m_kind;
		public ProblemIdKind Kind
		{
			get
			{
				return m_kind;
			}
		}
		
		private Problem m_problem = null;		// this problem also exists in subproblem
		public Problem Problem
		{
			get
			{
				return m_problem;
			}
			set
			{
				m_problem = value;
			}
		}

		private ProblemLocation m_next = null;
		public ProblemLocation Next
		{
			get
			{
				return m_next;
			}
			set
			{
				m_next = value;
			}
		}
		#endregion

		#region public members
		/// <summary>
		/// Built from the tail of the chain back to the head. Collection "Mappings", Index "1",
		/// Property "Property", Property "XDimension" gives "Mappings[1].Property.XDimension". A
		/// Collection with nothing after it prints "Mappings[]", and a None node adds nothing but
		/// passes the tail through.
		/// </summary>
		public override string ToString()
		{
			string me = string.Empty;
			if (Next != null)
			{
				me = Next.ToString();
			}

			switch (Kind)
			{
			case ProblemIdKind.Property:
				if (me.Length > 0)
				{
					me = Id + "." + me;
				}
				else
				{
					me = Id;
				}
				break;
			
			case ProblemIdKind.Collection:
				if (me.Length > 0)
				{
					me = Id + me;
				}
				else
				{
					me = Id + "[]";
				}
				break;
			
			case ProblemIdKind.Index:
				if (me.Length > 0)
				{
					me = "[" + Id + "]." + me;
				}
				else
				{
					me = "[" + Id + "]";
				}
				break;
			
			case ProblemIdKind.None:
				break;
			}
			
			return me;
		}
		#endregion
	}
	#endregion

	#region ProblemExceptionWrapper class
	[Serializable]
	public class ProblemExceptionWrapper : Problem
	{
		#region constructor
		/// <summary>
		/// The summary is the outer message. The full description adds each inner exception's
		/// message on its own indented line: outer "A" with inner "B" gives "A\r\n  B".
		/// </summary>
		public ProblemExceptionWrapper(ProblemLocation location, System.Exception e) : 
			base(location, e.Message, ProblemSeverity.Error)
		{
			// Try to get all the inner exception root messages (but we don't have a trace)
			FullDescription = ExceptionListSummary(e);
		}
		#endregion

		#region support methods
		private string ExceptionListSummary(System.Exception e)
		{
			string summary = e.Message;

			while (e.InnerException != null)
			{
				summary = summary + "\r\n  " + e.InnerException.Message;
				e = e.InnerException;
			}

			return summary;
		}
		#endregion
	}
	#endregion

	#region ProblemList class
	[Serializable]
	public class ProblemList : CollectionBase
	{
		#region object overrides
		/// <summary>
		/// An empty list gives an empty string. Otherwise each problem is followed by a line break.
		/// </summary>
		public override string ToString()
		{
			if (Count == 0)
			{
				return string.Empty;
			}

			// create a list of all the problems
			string problemString = string.Empty;

			foreach (Problem problem in this)
			{
				// (no debug dump, but the location can still be printed out)
				if (m_debugProblemLocation)
				{
					problemString += string.Format("Debug ProblemLocation: '{0}'\r\n", problem.ProblemLocation.ToString()); 
				}
				problemString += string.Format("{0}\r\n", problem.ToString());
			}
			return problemString;
		}
		#endregion

		#region Merge methods - all create full ProblemLocation heirarchy
		/// <summary>
		/// A null or empty source leaves the destination untouched, including a null destination.
		/// The source's Problem objects are changed in place and shared with the destination, not
		/// copied.
		/// </summary>
		static public void Merge(ref ProblemList destinationList, ProblemList sourceList, ProblemLocation sourceLocation)
		{
			// see if there is a source list
			if ((sourceList == null) || (sourceList.Count == 0))
			{
				// nothing to do
				return;
			}

			if (sourceLocation != null)
			{
				// there is a source ProblemLocation beginning to be added
				foreach (Problem problem in sourceList)
				{
					ProblemLocation location = new ProblemLocation(sourceLocation.Id, sourceLocation.Kind);
					location.Problem = problem;
					location.Next = problem.ProblemLocation;
					problem.ProblemLocation = location;
				}
			}

			// see if the destination list has been created
			if (destinationList == null)
			{
				// create it
				destinationList = new ProblemList(sourceList);
				return;
			}

			// now add all the problems to the destination list
			destinationList.AddRange(sourceList);
		}
		/// <summary>
		/// Each problem gets its own Property node in front. A problem at "Limits" merged under
		/// "xyf" becomes "xyf.Limits".
		/// </summary>
		static public void Merge(ref ProblemList destinationList, ProblemList sourceList, string sourceProperty)
		{
			// see if there is a source list
			if ((sourceList == null) || (sourceList.Count == 0))
			{
				// nothing to do
				return;
			}

			// there is a source ProblemLocation beginning to be added
			ProblemLocation propertyLocation;
			foreach (Problem problem in sourceList)
			{
				// create the location for this problem
				propertyLocation = new ProblemLocation(sourceProperty, ProblemIdKind.Property);
				propertyLocation.Problem = problem;
				propertyLocation.Next = problem.ProblemLocation;
				problem.ProblemLocation = propertyLocation;
			}

			// see if the destination list has been created
			if (destinationList == null)
			{
				// create it
				destinationList = new ProblemList(sourceList);
				return;
			}

			// now add all the problems to the destination list
			destinationList.AddRange(sourceList);
		}
		/// <summary>
		/// Puts a Collection and Index pair in front of each problem's existing location.
		/// "Category" merged under ("Mappings", 2) becomes "Mappings[2].Category".
		/// </summary>
		static public void Merge(ref ProblemList destinationList, ProblemList sourceList, string collectionName, int index)
		{
			// see if there is a source list
			if ((sourceList == null) || (sourceList.Count == 0))
			{
				// nothing to do
				return;
			}

			// there is a source ProblemLocation beginning to be added
			ProblemLocation collectionLocation;
			foreach (Problem problem in sourceList)
			{
				// create the location for this problem
				collectionLocation = problem.ProblemLocation;
				problem.ProblemLocation = new ProblemLocation(collectionName, ProblemIdKind.Collection);
				problem.ProblemLocation.Next = new ProblemLocation(index.ToString(), ProblemIdKind.Index);
				// The setter has already linked the Collection node, but the Index node is
				// assigned directly, so its back-reference is set here.
				problem.ProblemLocation.Next.Problem = problem;
				problem.ProblemLocation.Next.Next = collectionLocation;
			}

			// see if the destination list has been created
			if (destinationList == null)
			{
				// create it
				destinationList = new ProblemList(sourceList);
				return;
			}

			// now add all the problems to the destination list
			destinationList.AddRange(sourceList);
		}
		#endregion

		#region limitCheck specific
		private bool m_debugProblemLocation = false;
		#endregion

		#region constructors
		public ProblemList()
		{
		}
		public ProblemList(ProblemList value)
		{
			this.AddRange(value);
		}
		public ProblemList(Problem[] value)
		{
			this.AddRange(value);
		}
		#endregion

		#region public methods
		public Problem this[int index]
		{
			get
			{
				return ((Problem)(List[index]));
			}
			set
			{
				List[index] = value;
			}
		}

		public int Add(Problem value)
		{
			return List.Add(value);
		}
		public void AddRange(Problem[] value)
		{
			for (int i = 0; (i < value.Length); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}
		public void AddRange(ProblemList value)
		{
			for (int i = 0; (i < value.Count); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}
		public bool Contains(Problem value)
		{
			return List.Contains(value);
		}
		public void CopyTo(Problem[] array, int index)
		{
			List.CopyTo(array, index);
		}
		public int IndexOf(Problem value)
		{
			return List.IndexOf(value);
		}
		public void Insert(int index, Problem value)
		{
			List.Insert(index, value);
		}

		public new ProblemEnumerator GetEnumerator()
		{
			return new ProblemEnumerator(this);
		}

		public void Remove(Problem value)
		{
			List.Remove(value);
		}
		#endregion

		#region support clases
		#region ProblemEnumerator class
		/// <summary>
		/// Current casts each item to Problem, so any other item type throws InvalidCastException.
		/// </summary>
		public class ProblemEnumerator: System.Collections.IEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			private System.Collections.IEnumerable temp;
			public ProblemEnumerator(ProblemList mappings)
			{
				this.temp = ((System.Collections.IEnumerable)(mappings));
				this.baseEnumerator = temp.GetEnumerator();
			}
			public Problem Current
			{
				get
				{
					return ((Problem)(this.baseEnumerator.Current));
				}
			}
			
			#region System.Collections.IEnumerator implementation
			object System.Collections.IEnumerator.Current
			{
				get
				{
					return this.baseEnumerator.Current;
				}
			}
			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}
			bool System.Collections.IEnumerator.MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}
			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
			void System.Collections.IEnumerator.Reset()
			{
				this.baseEnumerator.Reset();
			}
			#endregion
		}
		#endregion
		#endregion
	}
	#endregion
}
