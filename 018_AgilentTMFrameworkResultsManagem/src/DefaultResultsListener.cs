using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Text;

namespace Agilent.TMFramework.ResultsManagement
{
  /// <summary>
  /// A <see cref="ResultsListener"/> that writes a formatted representation of the time-stamped results data to <see cref="Trace"/> output.
  /// </summary>
  /// <remarks>
  /// <para> This listener is very useful for debugging and minimal analysis of framework results data.</para>
  /// </remarks>
  public class DefaultResultsListener : ResultsListener
  {
    #region CONSTRUCTION

    /// <summary>
    /// Default constructor.  Creates this listener with expanded listing false; indent 0
    /// </summary>
    public DefaultResultsListener()
    {
      Initialize();
    }

    /// <summary>
    /// Creates this listener with a specific listing format.
    /// </summary>
    /// <param name="expandedListing">
    /// If <c>true</c>, specifies that results should be printed without any abbreviation from the raw structure.
    /// </param>.
    public DefaultResultsListener(bool expandedListing)
    {
      Initialize();

      m_expanded = expandedListing;
    }

    private void Initialize()
    {
      Name = "Default";
      m_expanded = false;
      m_problemsOnly = false;
      m_indent = 0;
      m_timeFormat = "hh:mm:ss.fff tt";
      // These names mark a field as decorated. When a listing is not expanded, such fields are
      // printed on one line through the field's own ToString.
      s_decorationNames = new string[] { 
        "Decade",
        "IntegerFormat", 
        "Prefix", 
        "Scaled", 
        "SignificantDigits",
        "StringFormat",
        "Units",
        "Unscaled",
      };
    }
    #endregion

    #region CONFIGURATION PARAMETERS

    /// <summary>
    /// Indicates whether known record types should be abbreviated. If display is to be expanded, this value should be <c>true</c>. 
    /// </summary>
    ///<value>
    /// Defaults to <c>false</c>.
    /// </value>
    public bool ExpandedListing
    {
      get
      {
        return m_expanded;
      }
      set
      {
        m_expanded = value;
      }
    }

    /// <summary>
    /// Indicates whether only problems should be displayed. If only problems are to be displayed, this value should be <c>true</c>. 
    /// </summary>
    ///<value>
    /// Defaults to <c>false</c>.
    /// </value>
    public bool ProblemsOnly
    {
      get
      {
        return m_problemsOnly;
      }
      set
      {
        m_problemsOnly = value;
      }
    }

    /// <summary>
    /// Format to be used to display time of publication of results.  Defaults to "hh:mm:ss.fff tt".
    /// </summary>
    public string TimeFormat
    {
      get
      {
        return m_timeFormat;
      }
      set
      {
        #region Preconditions
        if (value == null)
        {
          throw new ArgumentNullException("TimeFormat");
        }
        #endregion

        m_timeFormat = value;
      }
    }
    #endregion

    #region Processing Published Results

    /// <summary>
    /// See <see cref="ResultsListener.Reset"/>.
    /// </summary>
    /// <remarks>
    /// Removes any indentation left over from unfinished records.
    /// </remarks>
    public override void Reset()
    {
      // Trace indentation is global, so every level this listener added is removed, using the same
      // rule that StartRecordIndent used when adding it.
      while (m_indent > 0)
      {
        m_indent --;

        // In problems-only mode, only the outermost level ever called Trace.Indent, so only that
        // level is undone here.
        if (!m_problemsOnly || (m_indent <= 1))
        {
          Trace.Unindent();
        }
      }
    }

    /// <summary>
    /// See <see cref="ResultsListener.Publish"/>.
    /// </summary>
    /// <remarks>
    /// Prints a formatted, time-stamped dump of the given results.
    /// </remarks>
    public override void Publish(ResultsRecord record)
    {
      // The order matters here. Poorly formed records are printed before the problems-only filter
      // and bypass it. EndRecordUnindent has to run before the header line so that an end record
      // prints at its start record's level.
      if (ProcessedPoorlyFormedRecord(record)) return;

      if (ProcessProblemsOnly(record)) return;

      EndRecordUnindent(record);

      // Collects the field names already shown on the header line, so that the per-field dump
      // below skips them.
      StringCollection processedFields = new StringCollection();
      StringBuilder lineOut = new StringBuilder(c_lineLength);

      lineOut.Append(record.Name);

      ProcessKindField(record, processedFields, lineOut);

      ProcessNameField(record, processedFields, lineOut);

      ProcessPublishedInfo(record, processedFields, lineOut);

      ProcessConditions(record, processedFields, lineOut);

      ProcessJudgment(record, processedFields, lineOut);
      Trace.WriteLine(lineOut.ToString());

      ProcessLimits(record, processedFields);

      Trace.Indent();
      foreach (ResultField field in record.Fields)
      {
        if (!processedFields.Contains(field.Name))
        {
          WriteResultFieldText(field);
        }
      }
      Trace.Unindent();

      // A start record's children are indented only after the start line has been written.
      StartRecordIndent(record);
    }

    /// <summary>
    /// Processes records that violate general assumption about well formed records.
    /// </summary>
    /// <param name="record"> Record to be checked for poor forming.</param>
    /// <returns> <c>True</c> if this record had poor form and has been processed. </returns>
    /// <remarks>
    /// These are records with no fields and records with root level decorations.
    /// </remarks>
    protected bool ProcessedPoorlyFormedRecord(ResultsRecord record)
    {
      if (ProcessedSimpleEventRecord(record)) return true;

      if (ProcessedTopLevelDecorations(record)) return true;

      return false;
    }

    private bool ProcessedSimpleEventRecord(ResultsRecord record)
    {
      if (record.FirstField != null) return false;

      EndRecordUnindent(record);
      Trace.WriteLine(
        string.Format("{0} [{1}]"
          , record.Name
          , record.Published.ToString(m_timeFormat)));
      StartRecordIndent(record);

      return true;
    }

    private bool ProcessedTopLevelDecorations(ResultsRecord record)
    {
      if (m_expanded) return false;
      // Decoration fields at the top level mean the whole record is a decorated value, so it is
      // printed on a single line.
      if (record.Select(s_decorationNames).FirstField == null) return false;

      EndRecordUnindent(record);
      Trace.WriteLine(
        string.Format("{0} [{1}] = {2}"
          , record.Name
          , record.Published.ToString(m_timeFormat)
          , record.Fields.ToString()));
      StartRecordIndent(record);

      return true;
    }

    /// <summary>
    /// Processes records to determine whether they represent a problem.
    /// </summary>
    /// <param name="record"> Record to be checked for processing.</param>
    /// <returns> <c>True</c> if this record does not represent a problem. </returns>
    protected bool ProcessProblemsOnly(ResultsRecord record)
    {
      // Returns true when the record is to be suppressed. Start records only adjust the indent
      // count; end records are shown only when they carry a problem.
      if (m_problemsOnly == true)
      {
        // start record which has a problem?
        if (Object.ReferenceEquals(record.Name, Names.Start))
        {
          if (m_problemsOnly == false) return false;
          if (Object.ReferenceEquals(record.Name, Names.Start) == false) return false;

          // do not indent leading start record.
          if (m_indent < 1) return false;

          StartRecordIndent(record);

          return true;
        }

        // end record which has no problem? (end records appear at level 0).
        if (Object.ReferenceEquals(record.Name, Names.End))
        {
          if (m_problemsOnly == false) return false;
          if (Object.ReferenceEquals(record.Name, Names.End) == false) return false;

          // skip trailing end record.
          if (m_indent == 1) return false;

          // this record has a problem (neither status complete, nor judgment pass, nor limit judgment pass)?
          if (HasProblem(record)) return false;

          // do not indent trailing end record.
          EndRecordUnindent(record);

          return true;
        }

        // does does not have a problem (status complete, judgment pass, limit judgment pass)?
        if (HasProblem(record) == false) return true;
      }

      return false;
    }

    /// <summary>
    /// Processes records to determine whether this record represents a problem.
    /// </summary>
    /// <param name="record"> Record to be checked for problem.</param>
    /// <returns> <c>True</c> if this record represents a problem. </returns>
    protected bool HasProblem(ResultsRecord record)
    {
      // is there a part of this routine with a problem setting status?
      ResultFieldList statusList = record.Select(Names.Status);
      foreach (ResultField statusItem in statusList)
      {
        // Any status other than Complete counts as a problem. A null field value throws here.
        string result = statusItem.Value.ToString();
        if (result.Equals(ResultsExecutionStatus.Complete.ToString()) == false)
        {
          return true;
        }
      }

      // is there a part of this routine with a problem setting a judgment.
      ResultFieldList judgments = record.Select(Names.Judgment);
      foreach (ResultField judgment in judgments)
      {
        string some = judgment.Value.ToString();
        if (some.Equals(ResultsJudgment.Pass.ToString()) == false)
        {
          return true;
        }
      }

      // is there a part of this routine with a problem setting a limit judgment.
      ResultFieldList measurements = record.Select(Names.Limits);
      foreach (ResultField measurement in measurements)
      {
        judgments = measurement.Select(Names.Judgment);
        foreach (ResultField judgment in judgments)
        {
          string some = judgment.Value.ToString();
          if (some.Equals(ResultsJudgment.Pass.ToString()) == false)
          {
            return true;
          }
        }
      }

      return false;
    }
    #endregion

    #region Record Processing Components - Don't Call Outside

    /// <summary>
    /// Processes the record kind field, if any, for this record and appends
    /// it to the output string.  Also adds the Kind field to the 
    /// processed fields collection.
    /// </summary>
    protected void ProcessKindField(ResultsRecord record, StringCollection processedFields, StringBuilder output)
    {
      if (m_expanded == true) return;
      if (record == null) return;

      ResultFieldList kind = record.Select(Names.Kind);
      // End records usually lack Kind and Name, so these are taken from the matching start record
      // in Context.
      if ((kind.Count == 0) && Object.ReferenceEquals(record.Name, Names.End))
      {
        ResultsRecord parent = record.Context;
        if (parent != null)
        {
          kind = parent.Select(Names.Kind);
        }
      }
      if (kind.Count != 1) return;

      output.Append(" ");
      output.Append(kind.FirstField.Value.ToString());
      processedFields.Add(Names.Kind);
    }
  
    /// <summary>
    /// Processes the record name field, if any, for this record and appends
    /// it to the output string.  Also adds the Name field to the 
    /// processed fields collection.
    /// </summary>
    /// <remarks>
    /// End records don't contain the Name field, but they don't need the name since it is the same as the start record -- and the indentation
    /// shows which one is which.
    /// </remarks>
    protected void ProcessNameField(ResultsRecord record, StringCollection processedFields, StringBuilder output)
    {
      if (m_expanded == true) return;
      if (record == null) return;

      ResultFieldList name = record.Select(Names.Name);
      if ((name.Count == 0) && Object.ReferenceEquals(record.Name, Names.End))
      {
        ResultsRecord parent = record.Context;
        if (parent != null)
        {
          name = parent.Select(Names.Name);
        }
      }
      if (name.Count != 1) return;

      output.Append(" \"");
      output.Append(name.FirstField.Value.ToString());
      output.Append("\"");
      processedFields.Add(Names.Name);
    }

    /// <summary>
    /// Processes the publish time for this record and appends it to the output 
    /// string.
    /// </summary>
    protected void ProcessPublishedInfo(ResultsRecord record, StringCollection processedFields, StringBuilder output)
    {
      output.AppendFormat(" [{0}", record.Published.ToString(m_timeFormat));
      processedFields.Add("Timestamp");

      ProcessStartEndIdField(record, processedFields, output);

      output.Append("]");
    }

    private void ProcessStartEndIdField(ResultsRecord record, StringCollection processedFields, StringBuilder output)
    {
      if (m_expanded == true) return;

      if (record == null) return;

      if ((object.ReferenceEquals(record.Name, Names.Start) == false)
        && (object.ReferenceEquals(record.Name, Names.End) == false))
      {
        return;
      }

      ResultFieldList id = record.Select(Names.Id);
      if (id.Count != 1) return;
      output.Append("; Id = ");
      output.Append(id.FirstField.Value.ToString());

      processedFields.Add(Names.Id);
    }

    /// <summary> Collect conditions as a bracketted listing after the published time. </summary>
    protected void ProcessConditions(ResultsRecord record, StringCollection processedFields, StringBuilder output)
    {
      if (m_expanded == true) return;

      StringBuilder builder = new StringBuilder(c_lineLength);

      ResultFieldList conditions = record.Select(Names.Condition);
      foreach (ResultField condition in conditions)
      {
        // The separator is added before the entry is pulled. If one condition is malformed, the
        // whole conditions listing is dropped and the raw fields are printed instead.
        if (builder.Length > 0)
        {
          builder.Append("; ");
        }
        if (! PullOutCondition(condition, builder))
        {
          return;
        }
      }
      // The conditions go on the header only if the line stays under 100 characters; otherwise
      // they are printed as ordinary fields.
      if ((builder.Length > 0)&&(builder.Length + output.Length < c_lineLength))
      {
        output.Append(" [");
        output.Append(builder);
        output.Append("]");

        processedFields.Add(Names.Condition);
      }
    }

    /// <summary> Pull the value name and contents out of a condition field. </summary>
    /// <param name="field"> A results field presumed to be a condition. </param>
    /// <param name="output"> A <c>StringBuilder</c> to output the name into. </param>
    /// <returns> <c>True</c> if the field has the correct internal structure. </returns>
    protected bool PullOutCondition(ResultField field, StringBuilder output)
    {
      if (field.HasSubfields == false) return false;
      ResultFieldList nameField = field.Select(Names.Name);
      if (nameField.Count != 1) return false;
      ResultFieldList valueField;
      valueField = field.Select(Names.Value);
      valueField = field.Select(Names.Value);
      if (valueField.Count != 1) return false;

      output.Append(nameField.FirstField.Value.ToString());
      output.Append(" = ");
      object value = valueField.FirstField.Value;
      if (value is string)
      {
        output.Append("\"");
      }
      output.Append(value.ToString());
      if (value is string)
      {
        output.Append("\"");
      }
      return true;
    }

    /// <summary> Processes the status and judgment (if any) for this record and appends them to the output string.</summary>
    protected void ProcessJudgment(ResultsRecord record, StringCollection processedFields, StringBuilder output)
    {
      string status = null;
      ResultFieldList statusList = record.Select(Names.Status);
      if (statusList.Count == 1)
      {
        status = statusList.FirstField.Value.ToString();
        processedFields.Add(Names.Status);
      }

      string judgment = null;
      statusList = record.Select(Names.Judgment);
      if (statusList.Count == 1)
      {
        judgment = statusList.FirstField.Value.ToString();
        processedFields.Add(Names.Judgment);
      }

      // When the status is Complete, only the judgment is shown, because the status adds nothing.
      if ((judgment != null) && (status != null) 
        && (status.Equals(ResultsExecutionStatus.Complete.ToString())))
      {
        output.Append(ResMgr.JudgmentText(judgment.ToUpper()));
        return;
      }

      if (status != null)
      {
        output.Append(" ");
        output.Append(status);
      }

      if (judgment != null)
      {
        output.Append(ResMgr.JudgmentText(judgment.ToUpper()));
      }
    }

    /// <summary> Finds Limits, if any, and outputs an indented line about it. </summary>
    protected void ProcessLimits(ResultsRecord record, StringCollection processedFields)
    {
      if (m_expanded == true) return;

      if (Object.ReferenceEquals(record.Name, Names.Measurement) == false) return;

      ResultFieldList valueList = record.Select(Names.Value);
      if (valueList.Count != 1) return;

      StringBuilder output = new StringBuilder(c_lineLength);
      output.AppendFormat("{0} = ", Names.Value);

      FormatValue(valueList.FirstField, null, output);

      ResultFieldList fieldList = record.Select(Names.Limits);
      // The value has already been formatted into the buffer, but nothing is written unless the
      // limits are well formed. In that case Value and Limits are printed as ordinary fields.
      if (fieldList.Count != 1) return;
      if (! PullOutLimits(fieldList.FirstField, valueList.FirstField, output)) return;

      Trace.Indent();
      Trace.WriteLine(output);
      Trace.Unindent();

      processedFields.Add(Names.Limits);
      processedFields.Add(Names.Value);
    }

    /// <summary> Pulls limits out of a results record. </summary>
    /// <param name="field"> A results field presumed to be limits. </param>
    /// <param name="valueField"> The field that the limits apply with respect to. </param>
    /// <param name="output"> A <c>StringBuilder</c> to output the report to. </param>
    /// <returns> <c>True</c> if the limits had the correct internal representation. </returns>
    private bool PullOutLimits(ResultField field, ResultField valueField, StringBuilder output)
    {
      if (field == null) return false;
      if (valueField == null) return false;
      if (Object.ReferenceEquals(field.Name, Names.Limits) == false) return false;

      try
      {
        ResultFieldList itemList = field.Select(Names.Minimum);
        if (itemList.Count != 1) return false;
        ResultField min = itemList.FirstField;
        itemList = field.Select(Names.Maximum);
        if (itemList.Count != 1) return false;
        ResultField max = itemList.FirstField;
        itemList = field.Select(Names.Judgment);
        if (itemList.Count != 1) return false;
        ResultField judgment = itemList.FirstField;
        itemList = field.Select(Names.Comparison);
        if (itemList.Count != 1) return false;
        ResultField comparison = itemList.FirstField;
        if (! (comparison.Value is ResultsComparison)) return false;

        ResultsComparison compared = (ResultsComparison) comparison.Value;
        // A comparison is accepted only in the range 1 to 8, which indexes the 8-entry arrays
        // below from 0.
        int index = (short) compared - 1;
        if ((index < 0) || (index > 7)) return false;
        string minimum = s_MinimumCompare[index];
        string maximum = s_MaximumCompare[index];

        output.Append( " : ");
        FormatValue(min, valueField, output);
        output.Append(minimum);
        output.Append(Names.Value);
        output.Append(maximum);
        FormatValue(max, valueField, output);
        output.Append(ResMgr.JudgmentText(judgment.Value.ToString().ToUpper()));
      }
      catch (Exception)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Formats a specified results field value the default formatting.
    /// </summary>
    /// <param name="field"> The field to be formatted. </param>
    /// <param name="decorationField"> The field that should be used to find the decorations to format the value (typically the same as  the field being formatted).</param>
    /// <param name="output"> A <c>StringBuilder</c> to output the value into.</param>
    private void FormatValue(ResultField field, ResultField decorationField, StringBuilder output)
    {
      if (field == null) return;
      if (decorationField == null) decorationField = field;

      if (! decorationField.HasSubfields)
      {
        // Field with no decorations: go ahead and dump it on output.
        output.Append(field.ToString());
        return;
      }

      // Check for decorations...
      ResultFieldList decorations = decorationField.Select(s_decorationNames);
      if (decorations.Count == 0)
      {
        // Previously decorated field: dump it on output.
        output.Append(field.ToString());
        return;
      }

      // Now field with decorations: if we want expanded data, dump it, else dump default format
      output.Append(field.ToString(decorationField.Subfields, true));
    }
    #endregion

    #region Helpers - Don't Call Outside

    private void StartRecordIndent(ResultsRecord record)
    {
      if (Object.ReferenceEquals(record.Name, Names.Start)) 
      {
        // The start record is kept alive (Reclaim false), so end records can still reach it
        // through Context for the Kind and Name fallback.
        record.Reclaim = false;
        m_indent ++;

        // In problems-only mode the depth is still counted, but only the first level indents the
        // trace, which keeps suppressed nesting from producing deep indentation.
        if (m_problemsOnly && (m_indent > 1)) return;

        Trace.Indent();
      }
    }

    private void EndRecordUnindent(ResultsRecord record)
    {
      if (Object.ReferenceEquals(record.Name, Names.End)
        && (m_indent > 0))
      {
        m_indent --;

        // This mirrors StartRecordIndent, which indented the trace only at depth one.
        if (m_problemsOnly && (m_indent > 0)) return;

        Trace.Unindent();
      }
    }
    #endregion

    #region Display Support - Don't Call Outside

    private void WriteResultFieldText(ResultField field)
    {
      if (field.HasSubfields == false)
      {
        if (field.Value is string)
        {
          Trace.WriteLine(string.Format("{0} = \"{1}\"", field.Name, field.ToString()));
        }
        else
        {
          string value = field.ToString();
          if ((Object.ReferenceEquals(field.Name, Names.Judgment))
            && (field.Value is ResultsJudgment))
          {
            value = field.Value.ToString().ToUpper();
          }
          Trace.WriteLine(string.Format("{0} = {1}", field.Name, value));
        }
        return;
      }

      // A decorated field is printed compactly unless an expanded listing was requested.
      if (!m_expanded && (field.Select(s_decorationNames).FirstField != null))
      {
        Trace.WriteLine(string.Format("{0} = {1}", field.Name, field.ToString()));
        return;
      }

      StringBuilder builder = new StringBuilder(c_lineLength);
      builder.Append(field.Name);
      Trace.WriteLine(builder);

      Trace.Indent();
      ResultFieldList subfields = field.Subfields;
      foreach (ResultField subfield in subfields)
      {
        WriteResultFieldText(subfield);
      }
      Trace.Unindent();
    }
    #endregion

    #region Members And Constants

    private const int c_lineLength = 100;
    private bool m_expanded;
    private bool m_problemsOnly;
    private int m_indent;
    private string m_timeFormat;
    /// <summary>
    /// This field is static but is reassigned by every constructor, and each time it holds the same
    /// names.
    /// </summary>
    private static string[] s_decorationNames = null;
    private static string[] s_MinimumCompare = new string[] {
      " <= ",
      " <= ",
      " < ",
      " < ",
      " >= ",
      " >= ",
      " > ",
      " > ",
    };
    private static string[] s_MaximumCompare = new string[] {
      " <= ",
      " < ",
      " =< ",
      " < ",
      " >= ",
      " > ",
      " >= ",
      " > ",
    };
    #endregion
  }
}
