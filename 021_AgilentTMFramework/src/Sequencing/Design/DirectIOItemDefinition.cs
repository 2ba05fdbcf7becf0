/*
 * Builds the editor-side definition of a DirectIO runtime sequence item: it records the runtime
 * type, renders a one-line summary of the configured action and checks the item's properties.
 * ToString and Validate both look up the same named properties (SendCommand, Command, DirectIO,
 * SaveResponse, Response) by string name, and Validate also requires ResponseTypeId. ToString
 * turns any exception into a fixed fallback text. Validate adds one error per missing property and
 * then resolves the response and command variable names through the Builder.
 */
using System.Windows.Forms;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.Sequencing;

namespace Agilent.TMFramework.Sequencing.Design
{
	#region DirectIOItemDefinition Class
	/// <summary>
	/// Sequence item definition for the DirectIORuntime sequence item.
	/// The DirectIO item constructs a DirectIO expression and runs it.
	/// </summary>
	public class DirectIOItemDefinition : SequenceItemDefinition
	{
		public DirectIOItemDefinition() : base()
		{
            // TypeId is assigned while AllowUndo is false and undo is switched back on afterwards;
            // what AllowUndo governs is defined by the base class.
            AllowUndo = false;
            TypeId = typeof(DirectIORuntime).FullName;
            AllowUndo = true;
		}

		/// <summary>
		/// The summary shape depends on SaveResponse and SendCommand. For example, with Response
		/// "r", DirectIO "dio" and Command "*IDN?", both flags true give r = Query(dio, "*IDN?").
		/// SaveResponse alone gives r = Read(dio, "*IDN?"), and SendCommand alone gives
		/// WriteLine(dio, "*IDN?"). Missing parts show as ???.
		/// </summary>
		public override string ToString() 
		{
			string s = string.Empty;
			
			// Any failure in the block, such as a property value that is not a bool, yields the
			// fixed invalid-item text instead of throwing.
			try
			{
				// make sure that all the required items are present
				NamedValue action = (NamedValue)this.Properties.Find("SendCommand");
				NamedValue command = (NamedValue)this.Properties.Find("Command");
				NamedValue directIO = (NamedValue)this.Properties.Find("DirectIO");
				NamedValue saveResponse = (NamedValue)this.Properties.Find("SaveResponse");
				NamedValue response = (NamedValue)this.Properties.Find("Response");
				
				// send the command?
				bool isQuery = (action!=null && (bool)action.GetValue());
				
				// save response?
				if(saveResponse!=null && (bool)saveResponse.GetValue())
				{
					if(response!=null)
					{
						s = response.Text + " = ";
					}
					else
					{
						s = "??? = ";
					}

					if(isQuery)
					{
						s += "Query(";
					}
					else
					{
						s += "Read(";
					}
				}
				else
				{
					if(isQuery)
					{
						s += "WriteLine(";
					}
					else
					{
						// With neither flag set, this text is returned directly and skips
						// TruncateSummary.
						return "No action requested";
					}
				}

				// add the DirectIO command with the command name
				if (directIO!=null && directIO.Text!=null)
				{
					s += directIO.Text + ", \"";
				}
				else
				{
					s += "???" + ", \"";
				}

				// add the command text
				if (command!=null && command.Text!=null)
				{
					s += command.Text + "\")";
				}	
				else
				{
					s += "???\")";
				}
			}
			catch
			{
				s = "Invalid DirectIO Item";
			}

			// TruncateSummary comes from the base class and is applied to every summary except the
			// no-action one.
			return TruncateSummary(s);
		}


		/// <summary>
		/// Starts from the base class's problems. Each missing property adds an Error at the
		/// Properties location with the hint FullName.Properties. When SendCommand or SaveResponse
		/// is missing, its flag stays false, so the dependent reference check below is skipped.
		/// </summary>
		public override ProblemList Validate()
		{
			ProblemList problems = base.Validate();
			
			// get the relevant properties
			NamedValue sendCommandValue = (NamedValue)this.Properties.Find("SendCommand");
			bool sendCommand = false;
			if (sendCommandValue == null)
			{
				Problem problem = new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), 
					SR.GetString("PropertyNotFound", "SendCommand"), ProblemSeverity.Error);
				problem.LocationHint = this.FullName + ".Properties";
				Problem.Add(ref problems, problem);
			}
			else 
			{
				sendCommand = (bool)sendCommandValue.GetValue();
			}
			NamedValue referenceValue = (NamedValue)this.Properties.Find("DirectIO");
			if (referenceValue == null)
			{
				Problem problem = new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), 
					SR.GetString("PropertyNotFound", "DirectIO"), ProblemSeverity.Error);
				problem.LocationHint = this.FullName + ".Properties";
				Problem.Add(ref problems, problem);
			}
			NamedValue saveResponseValue = (NamedValue)this.Properties.Find("SaveResponse");
			bool saveResponse = false;
			if (saveResponseValue == null)
			{
				Problem problem = new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), 
					SR.GetString("PropertyNotFound", "SaveResponse"), ProblemSeverity.Error);
				problem.LocationHint = this.FullName + ".Properties";
				Problem.Add(ref problems, problem);
			}
			else
			{
				saveResponse = (bool)saveResponseValue.GetValue();
			}
			NamedValue responseValue = (NamedValue)this.Properties.Find("Response");
			if (responseValue == null)
			{
				Problem problem = new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), 
					SR.GetString("PropertyNotFound", "Response"), ProblemSeverity.Error);
				problem.LocationHint = this.FullName + ".Properties";
				Problem.Add(ref problems, problem);
			}
			else
			{
				// Validation marks the Response property as an Out reference, so calling this
				// method changes the item's state as well as reporting on it.
				responseValue.Direction = ReferenceDirection.Out;
			}
			NamedValue responseTypeIdValue = (NamedValue)this.Properties.Find("ResponseTypeId");
			if(responseTypeIdValue == null)
			{
				Problem problem = new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), 
					SR.GetString("PropertyNotFound", "ResponseTypeId"), ProblemSeverity.Error);
				problem.LocationHint = this.FullName + ".Properties";
				Problem.Add(ref problems, problem);
			}
			
			NamedValue commandValue = (NamedValue)this.Properties.Find("Command");
			if (commandValue==null)
			{
				Problem problem = new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), 
					SR.GetString("PropertyNotFound", "Command"), ProblemSeverity.Error);
				problem.LocationHint = this.FullName + ".Properties";
				Problem.Add(ref problems, problem);
			}
			
			// check the response variable is declared
			if(saveResponse && responseValue!=null) 
			{
				// The response variable name must resolve to a host object definition in scope,
				// and this is checked only when the response is saved.
				NamedDefinition def = this.Builder.FindReferenceHostObjectDefinition(this, responseValue.Text);
				if(def==null)
				{
					Problem problem = new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), 
						SR.GetString("ReferenceNotFound", responseValue.Text), ProblemSeverity.Error);
					problem.LocationHint = this.FullName + ".Properties";
					Problem.Add(ref problems, problem);
				}
			}
			// check any variable references in the command
			if(sendCommand && commandValue!=null)
			{
				string[] vars = null;
				// ConvertEnhancedFormat returns, through vars, the variable names it finds in the
				// command text. Each name that does not resolve through the Builder adds its own
				// ReferenceNotFound error.
				FormatParser.ConvertEnhancedFormat(commandValue.Text, out vars);
				if(vars!=null && vars.Length>0)
				{
					for(int i=0; i<vars.Length; i++)
					{
						NamedDefinition def = this.Builder.FindReferenceHostObjectDefinition(this, vars[i]);
						if(def==null)
						{
							Problem problem = new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), 
								SR.GetString("ReferenceNotFound", vars[i]), ProblemSeverity.Error);
							problem.LocationHint = this.FullName + ".Properties";
							Problem.Add(ref problems, problem);
						}
					}
				}
			}
			// return the collection
			return problems;
		}
	}
	#endregion	// DirectIOItemDefinition Class
}
