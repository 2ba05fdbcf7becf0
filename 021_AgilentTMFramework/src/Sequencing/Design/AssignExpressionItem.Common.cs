/*
 * Defines the design-time sequence item that assigns an expression's value to a named reference.
 * Its settings are kept as the "Result" and "Expression" entries of Properties. The constructor
 * binds the item to AssignExpressionItemRuntime through TypeId, and ToString builds a "Result =
 * Expression" summary. Validate checks that both entries exist and that every referenced name
 * resolves through Builder.FindReferenceType. DeserializeData resets the Result entry's direction
 * after loading.
 */
using System;
using System.Drawing.Design;
using System.Data;
using Agilent.TMFramework.Sequencing;
using Agilent.TMFramework.ComponentModel;


namespace Agilent.TMFramework.Sequencing.Design
{
	public class AssignExpressionItemDefinition : Agilent.TMFramework.Sequencing.Design.SequenceItemDefinition
	{
		#region Construction Functions and Member Functions

		public AssignExpressionItemDefinition()
			: base()
		{
			// TypeId is set while AllowUndo is false, and undo is enabled again right after.
			this.AllowUndo = false;
			this.TypeId = typeof(AssignExpressionItemRuntime).FullName;
			this.AllowUndo = true;
		}

		public override string ToString()
		{
			string ret = string.Empty;
			try
			{
				// For example, Result "x" and Expression "a+1" give "x = a+1", and an empty
				// Expression gives "x = ???". An empty Result gives an empty summary. Any
				// exception, such as a cast failing, gives "Invalid Assignment Item".
				NamedValue prop1 = (NamedValue)this.Properties.Find("Result");
				NamedValue prop2 = (NamedValue)this.Properties.Find("Expression");		
				if((null != prop1) && (0 < prop1.Text.Length)) 
				{
					ret = prop1.Text + " = ";
					if((null != prop2) && (0 < prop2.Text.Length)) 
					{
						ret += prop2.Text;
					}
					else 
					{
						ret += "???";
					}
				}
				else
				{
					ret = "";
				}
			}
			catch 
			{
				ret = "Invalid Assignment Item";
			}
			return this.TruncateSummary(ret);
		}
		#endregion


		#region Validation

		public override ProblemList Validate()
		{
			// Start out with the base.Validate functionality...
			ProblemList probs = base.Validate();

			// Result
			NamedValue result = (NamedValue)Properties.Find("Result");
			// An empty Result text counts as missing, while Expression is only checked for null.
			if((null == result) || (0 == result.Text.Length)) 
			{
				Problem prob = new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), SR.GetString("PropertyNotFound", "Result"), ProblemSeverity.Error);
				prob.LocationHint = FullName + ".Properties";
				Problem.Add(ref probs, prob);
			}
			else
			{
				Type t = Builder.FindReferenceType(this, result.Text);
				if(null == t)
				{
					Problem prob = new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), SR.GetString("ReferenceNotFound", result.Text), ProblemSeverity.Error);
					prob.LocationHint = FullName + ".Properties";
					Agilent.TMFramework.ComponentModel.Problem.Add(ref probs, prob);
				}
			}

			// Expression
			NamedValue expr = (NamedValue)Properties.Find("Expression");
			if(null == expr) 
			{
				Problem prob = new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), SR.GetString("PropertyNotFound", "Expression"), ProblemSeverity.Error);
				prob.LocationHint = FullName + ".Properties";
				Problem.Add(ref probs, prob);
			}
			else
			{
				SequenceExpression se = null;
				// A parse failure becomes a problem entry instead of propagating, and se stays
				// null, so the identifier checks are skipped.
				try
				{
					se = new SequenceExpression(expr.Text);
				}
				catch(Exception ex)
				{
					Problem prob = new ProblemExceptionWrapper(new ProblemLocation("Properties", ProblemIdKind.Property), ex);
					prob.LocationHint = FullName + ".Properties";
					Problem.Add(ref probs, prob);
				}
				if(null != se)
				{
					// have to ensure that each of the identifiers is contained by either this item's
					// global references, or the parent's local references

					foreach(string ident in se.Identifiers)
					{
						// Each unresolved identifier adds its own error, so one expression can
						// report several.
						Type t = Builder.FindReferenceType(this, ident);
						if(null == t)
						{
							Problem prob = new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), SR.GetString("ReferenceNotFound", ident), ProblemSeverity.Error);
							prob.LocationHint = FullName + ".Properties";
							Agilent.TMFramework.ComponentModel.Problem.Add(ref probs, prob);
						}
					}
				}
			}
			return probs;
		}
		#endregion


		protected override void DeserializeData(SequenceSerializer serializer)
		{
			base.DeserializeData(serializer);
			if(null != this.Properties)
			{
				NamedValue prop = (NamedValue)this.Properties.Find("Result");
				if(null != prop)
				{
					// This runs after base deserialization, so it overrides whatever direction was
					// loaded for Result.
					prop.Direction = ReferenceDirection.InOut;
				}
			}
		}
	}
}
