using System;
using System.Collections;

using Agilent.TMFramework.ResultsManagement;

namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// Contains helper methods that are useful for managing the building of a
	/// <see cref="IResultsTree"/>.
	/// </summary>
	public sealed class ResultsHelper
	{

		/// <summary>
		/// Used to return the initial absolute path for the 
		/// <see cref="IResultsTree"/>.
		/// </summary>
		/// <returns>The root node of the <see cref="IResultsTree"/>.</returns>
		public static string InitialAbsolutePath()
		{
			return Results.Names.Root;
		}

		/// <summary>
		/// Used to create the new path of a child results node from the initial path and a path addition.
		/// </summary>
		/// <param name="initialPath">The initial path of the node being created.</param>
		/// <param name="pathAddition">The addition which will be made to the initial path.</param>
		/// <returns>The new path with the addition made at the end.  Useful for tracking where in the
		/// results tree the tree-builder is currently creating nodes and/or conditions.</returns>
		public static string AppendFieldPath( string initialPath, string pathAddition)
		{
			// An empty or null addition returns initialPath unchanged, which may itself be null.
			if (pathAddition == null || pathAddition.Length == 0)
				return initialPath;

			// A dotted addition is rewritten to the tree's separator only when the '.' is past
			// index 0, so an addition that starts with '.' is kept as it is.
			if(pathAddition.IndexOf('.') > 0 && Results.Names.Separator != ".")
				pathAddition = pathAddition.Replace(".",Results.Names.Separator);
			
			// if pathAddition is the full path, the result is the full path
			if (pathAddition.IndexOf(Results.Names.Root) == 0)
				return pathAddition;

			// if there is no initialPath, we are building at the root
			if(initialPath == null || initialPath.Length == 0)
			{
				initialPath = Results.Names.Root;
				// When there is no initial path, the addition is put straight after the root with
				// no separator in between.
				return string.Format("{0}{1}",Results.Names.Root,pathAddition);
			}

			// need to make sure this system goes nicely when the parent is the root 
			if (initialPath.Equals(Results.Names.Root))
				return string.Format("{0}{1}",initialPath,pathAddition);

			// just append the pathAddition to the initialPath and return
			if(initialPath.LastIndexOf(Results.Names.Separator) == initialPath.Length-Results.Names.Separator.Length
				|| pathAddition.IndexOf(Results.Names.Separator) == 0)
				return string.Format("{0}{1}",initialPath,pathAddition);
			else
				return string.Format("{0}{1}{2}",initialPath,Results.Names.Separator,pathAddition);
		}

		/// <summary>
		/// This routine will accept a fully qualified results path and break it down
		/// into an array of all of its elements.
		/// </summary>
		/// <param name="location">A fully qualified results tree path.</param>
		/// <returns>An array of the elements (strings) that make up the path.</returns>
		public static string[] GetLocationElements( string location )
		{
			// Null or empty input gives an empty array instead of null.
			string[] returnValue = new string[0];

			if( location != null && location.Length > 0 )
			{
				ArrayList items = new ArrayList();
				string newLoc = location;
				// The root prefix is removed first, so it is never returned as an element.
				if( newLoc.IndexOf( Results.Names.Root ) == 0 )
					newLoc = newLoc.Substring( Results.Names.Root.Length );

				// The do-while always adds at least one element, and a doubled separator gives an
				// empty element; for example, with "." as the separator, "a..b" gives "a", "",
				// "b".
				do
				{
					string currentItem = string.Empty;
					int index = newLoc.IndexOf( Results.Names.Separator );
					if( index < 0 )
					{
						currentItem = newLoc;
						newLoc = string.Empty;
					}
					else
					{
						currentItem = newLoc.Substring( 0, index );
						newLoc = newLoc.Substring( index + Results.Names.Separator.Length );
					}
					items.Add( currentItem );
				}
				while( newLoc.Length > 0 );

				returnValue = new string[items.Count];
				for( int i = 0; i < items.Count; ++i )
				{
					returnValue[i] = (string) items[i];
				}
			}
			return returnValue;
		}
	}
}
