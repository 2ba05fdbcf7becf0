using System;
using System.Globalization;
using Agilent.TMFramework.DataVisualization;
using Agilent.TMFramework.ResultsManagement;

namespace Agilent.TMFramework.ResultsVisualization
{
   /// <summary>
   /// Provides a means to format <b>ResultField</b> objects in different ways.
   /// </summary>
   public class ResultFieldFormat : System.IFormatProvider, System.ICustomFormatter
   {
      /// <summary>
      /// A default instance formats verbosely. It uses no date or numeric format and no value field
      /// decorations.
      /// </summary>
      internal ResultFieldFormat () 
      {
         m_dataColumn = null;
         m_dateTimeFormat = "";
         m_numericFormat = "";
         m_useValueFieldDecorations = false;
         m_verbose = true;
      }
      
      internal ResultFieldFormat (string dateTimeFormat, string numericFormat, bool useValueFieldDecorations, bool verbose)
      {
         m_dataColumn = null;
         m_dateTimeFormat = dateTimeFormat;
         m_numericFormat = numericFormat;
         m_useValueFieldDecorations = useValueFieldDecorations;
         m_verbose = verbose;
      }

      internal ResultFieldFormat (ResultFieldFormat copyFrom)
      {
         if (copyFrom == null)
            throw new ArgumentNullException ("copyFrom");

         Initialize (copyFrom);
      }

      /// <summary>
      /// If the column already carries a ResultFieldFormat as its custom formatter, every setting
      /// is copied from it, including that formatter's own data column. Only when the column has no
      /// such formatter is this column stored as the data column.
      /// </summary>
      internal ResultFieldFormat (ResultsDataColumn dataColumn)
      {
         if (dataColumn == null)
            throw new ArgumentNullException ("dataColumn");

         if (dataColumn != null && dataColumn.FormatInfo != null)
         {
            object formatInfo = dataColumn.FormatInfo.GetFormat (typeof (ICustomFormatter));
            if (formatInfo != null && formatInfo is ResultFieldFormat)
            {
               Initialize ((ResultFieldFormat)formatInfo);
               return;
            }
         }
         m_dataColumn = dataColumn;
      }

      /// <summary>
      /// All five fields are copied from the source instance. Settings changed afterward on either
      /// instance do not affect the other.
      /// </summary>
      private void Initialize (ResultFieldFormat copyFrom)
      {
         m_dateTimeFormat = copyFrom.DateTimeFormat;
         m_numericFormat = copyFrom.NumericFormat;
         m_useValueFieldDecorations = copyFrom.UseValueFieldDecorations;
         m_dataColumn = copyFrom.m_dataColumn;
         m_verbose = copyFrom.m_verbose;
      }

      /// <summary>
      /// Gets or sets the formatting string used to format date and time values from <b>ResultField</b> objects.
      /// </summary>
      public string DateTimeFormat
      {
         get 
         {
            return m_dateTimeFormat;
         }

         set
         {
            if (value == null)
               throw new ArgumentNullException ("DateTimeFormat", ResMgr.ArgumentStringCannotBeNull ("DateTimeFormat"));

            m_dateTimeFormat = value;
         }
      }

      /// <summary>
      /// Gets or sets the formatting string used to format the numbers from <b>NumberResultField</b> objects.
      /// </summary>
      public string NumericFormat
      {
         get 
         {
            return m_numericFormat;
         }

         set
         {
            if (value == null)
               throw new ArgumentNullException ("NumericFormat", ResMgr.ArgumentStringCannotBeNull ("NumericFormat"));

            m_numericFormat = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating if a type of formatting should be used that makes the value stored in
      /// the <b>ResultField</b> with the decoration stored in the <b>DecorationFormat</b> field of the object contained by the <b>UserData</b>
      /// property on the data column, if one exists, stand out.  For example, if the decoration is "Limit", and the field
      /// has "Limit" as a subfield (or is a subfield of a field named Limit), then padding characters will
      /// are add so that the value appears above or in line with the Limit's value.  The method used to
      /// displayed the value will not handle strings or other data types that do not get displayed as numbers, except
      /// for <b>bool</b> values, which are displayed as <b>0</b> and <b>-1</b>.  For <b>Verdict</b> values, <b>0</b> 
      /// and <b>-1</b> are also used, but instead of using <b>NumericFormat</b> or <b>ToString()</b> to display
      /// the numbers, verdict resource strings are used.  For the special behavior to work,
      /// however, a subfield must exist for the decoration, and in the subfield must
      /// exist either a <b>Value</b> subfield (or one subfield deep, depending on the way the tree structure
      /// of results have been built) so that the proper value to use to perform the 
      /// formatting against can be identified.  The default is <b>false</b>.
      /// </summary>
      public bool UseValueFieldDecorations
      {
         get 
         {
            return m_useValueFieldDecorations;
         }

         set
         {
            m_useValueFieldDecorations = value;
         }
      }
 
      /// <summary>
      /// Gets or sets a value indicating if the string built using the value stored in the current
      /// <b>ResultField</b> tree should be built verbose, or terse.  In verbose mode, names are
      /// prepended to the values if the object is not simply a value, but instead a field with a 
      /// name and a value.  In terse mode, names are not prepended for named objects.  Defaults to
      /// <b>true</b>.
      /// </summary>
      public bool Verbose
      {
         get {return m_verbose;}
         set {m_verbose = value;}
      }

      #region IFormatProvider Members

      /// <summary>
      /// This object only supplies itself as an ICustomFormatter. Every other format type request
      /// returns null, so string.Format falls back to its default handling for those.
      /// </summary>
      object IFormatProvider.GetFormat(Type formatType)
      {
         if (formatType == typeof (ICustomFormatter))
            return this;
         else
            return null;
      }

      #endregion

      #region ICustomFormatter Members

      /// <summary>
      /// Only the "Cf" format triggers result field formatting. An empty or null format gives the
      /// argument's default text, and any other format is passed to IFormattable.ToString. Any
      /// exception raised along the way is swallowed, and the argument's own ToString is returned
      /// instead.
      /// </summary>
      string ICustomFormatter.Format(string format, object arg, IFormatProvider formatProvider)
      {
         if (arg == null)
            throw new ArgumentNullException ("arg");

         try
         {
            if (format == null || format.Length == 0)
               return StringSafeForDataTable (string.Format ("{0}", arg));
            else if (format != c_customFormat)
            {
               if (arg is System.IFormattable)
                  return StringSafeForDataTable (((System.IFormattable)arg).ToString (format, null));
               else
                  return StringSafeForDataTable (string.Format ("{0}", arg));
            }

            ResultField rf = arg as ResultField;
            if (rf == null)
               return StringSafeForDataTable (arg.ToString ());

            // If the custom format is the custom result field format and the DateTimeFormat is set, then assume
            // the DateTimeFormat should be used no matter what.
            if (DateTimeFormat.Length > 0 && rf.Value is System.DateTime)
               return StringSafeForDataTable (((System.DateTime)rf.Value).ToString (DateTimeFormat, System.Globalization.DateTimeFormatInfo.CurrentInfo));

            // The numeric format is used only when the field itself is numeric, when it has a
            // numeric Value subfield, or when it holds an enum. Any other field falls through to
            // the tree-based formatting below.
            if (NumericFormat.Length > 0)
            {
               string conversionToUse = NumericFormat;
               // A bare specifier becomes a composite format string. For example, "F3" becomes
               // "{0:F3}", while a format that already contains "{0" is used as is.
               if (conversionToUse.IndexOf ("{0") < 0)
                  conversionToUse = "{0:" + NumericFormat + "}"; 

               if (rf.IsNumeric ())
                  return StringSafeForDataTable (string.Format (EngineeringFormatter.Default, conversionToUse, rf.Value));
               else if (rf.HasSubfields && rf.Subfields.Contains (Results.Names.Value))
               {
                  ResultField valueField = rf.Subfields[Results.Names.Value];
                  if (valueField != null && valueField.IsNumeric())
                  return StringSafeForDataTable (string.Format (EngineeringFormatter.Default, conversionToUse, valueField.Value));
               }
               else if (rf.Value.GetType().IsEnum) 
               {
                  try
                  {
                      Int64 value = System.Convert.ToInt64(rf.Value);
                      // An enum is formatted as its integer value with the same composite format.
                      // If the conversion or formatting throws, the exception is ignored and
                      // formatting continues with the tree-based path.
                      return(StringSafeForDataTable(string.Format(conversionToUse, value)));
                  }
                  catch
                  {
                      // do nothing, proceed onwards...
                  }
               }
            }

            // When value field decorations are used, search the result tree for a Value field whose
            // subfields serve as the alternate list for formatting the given result field.
            ResultFieldList alternateList = null;
            // The search walks to the root of the tree and then to the first sibling. If that node
            // is a lone node not named Value, the search descends into its first subfield. It then
            // checks each sibling in turn, and the first Value field found supplies the alternate
            // list. A Value field with no subfields ends the search with no alternate list.
            if (UseValueFieldDecorations)
            {
                ResultField current = rf;
                while (current.ParentField != null) current = current.ParentField;
                while (current.PreviousField != null) current = current.PreviousField;

                string longHandValueDecoration = Results.Names.Value;
                if (current.Name != longHandValueDecoration && current.NextField == null) current = current.FirstSubfield;

                while (current != null)
                {
                    ResultField candidate = FindField (current, longHandValueDecoration, "", "");
                    if (candidate != null)
                    {
                        if (candidate.HasSubfields) alternateList = candidate.Subfields;
                        current = null;
                    }
                    else current = current.NextField;
                }
            }
            return StringSafeForDataTable (rf.ToString (alternateList, m_verbose));
         }
         catch
         {
            return StringSafeForDataTable (arg.ToString ());
         }
      }

      /// <summary>
      /// Text longer than 32767 characters is cut to 32764 characters and "..." is appended, so the
      /// result is exactly 32767 characters long. This method expects a non-null string.
      /// </summary>
      private string StringSafeForDataTable (string value)
      {
         if (value.Length <= c_textBoxStringLimit)
            return value;
         return value.Substring (0, c_textBoxStringLimit - "...".Length) + "...";
      }

      /// <summary>
      /// Matches the decoration against the accumulated path, joined by dots and, separately, by
      /// Results.Names.Separator, before descending into subfields. The search is depth-first and
      /// returns the first match found, so a shallower or earlier match takes precedence.
      /// </summary>
      private ResultField FindField (ResultField field, string decoration, string currentWithDot, string currentWithSeparator)
      {
         if (currentWithDot.Length == 0) currentWithDot = field.Name; 
         else currentWithDot = currentWithDot + "." + field.Name;
         if (currentWithDot == decoration) return field;

         if (currentWithSeparator.Length == 0) currentWithSeparator = field.Name;
         else currentWithSeparator = currentWithSeparator + Results.Names.Separator + field.Name;
         if (currentWithSeparator == decoration) return field;

         if (field.HasSubfields)
         {
            foreach (ResultField subfield in field.Subfields)
            {
               ResultField result = FindField (subfield, decoration, currentWithDot, currentWithSeparator);
               if (result != null) 
                  return result;
            }
         }
         return null;
      }
      #endregion

      private bool IsValidFormat (string format)
      {
         return false;
      }

      const string c_customFormat = "Cf";
      const int c_textBoxStringLimit = 32767;
      ResultsDataColumn m_dataColumn = null;
      string m_dateTimeFormat = "";
      string m_numericFormat = "";
      bool m_useValueFieldDecorations = false;
      bool m_verbose = false;
   }
}
