using System;
using System.Collections;
using System.Text;

namespace Agilent.TMFramework.ResultsManagement
{
  /// <summary>
  /// Implementation of <i><see cref="ICustomFormatter"/></i> that works with <i><see cref="ResultFieldList"/></i> objects.  Objects of this class can be used to produce formatted text from results records and results field collections.
  /// </summary>
  /// <remarks>
  /// <para><see cref="ResultsRecord.Fields"/></para>
  /// <para><see cref="ResultsRecord.Data"/></para>
  /// </remarks>
  internal class CompoundFieldFormatter : ICustomFormatter, IFormatProvider
  {
    #region Character Constants

    private const char c_startBrace         = '{';
    private const char c_endBrace           = '}';
    private const char c_alignmentSeparator = ',';
    private const char c_formatSeparator    = ':';
    private const char c_escapeChar         = '\\';
    private const char c_formatListSeparator= '|';
    #endregion

    #region Class Creation

    /// <summary>
    /// Creates a CompoundFieldFormatter.
    /// </summary>
    public CompoundFieldFormatter()
    {
      FieldSeparator = ".";
      FormatString = "";
    }

    /// <summary>
    /// Creates a CompoundFieldFormatter.
    /// </summary>
    /// <param name="format"> The compound format string. </param>
    public CompoundFieldFormatter(string format)
    {
      FieldSeparator = ".";
      FormatString = format;
    }

    /// <summary>
    /// Creates a CompoundFieldFormatter.
    /// </summary>
    /// <param name="format"> The compound format string. </param>
    /// <param name="fieldSeparator"> The string to use as a field separator (if it appears in the format string). </param>
    public CompoundFieldFormatter(string format, string fieldSeparator)
    {
      FieldSeparator = fieldSeparator;
      FormatString = format;
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// The format that controls how the formatting is to be performed.
    /// </summary>
    /// <remarks>
    /// <para>The default value is <c>""</c>.</para>
    /// </remarks>
    public string FormatString
    {
      get
      {
        return m_formatString;
      }
      set
      {
        #region Preconditions
        if (value == null)
        {
          throw new ArgumentNullException("Format");
        }
        #endregion

        // Reassigning the same format keeps the parsed state, so repeated Format calls with one
        // format only parse once.
        if (value == m_formatString)
        {
          return;
        }

        // Scans the format once and builds a positional string.Format template plus, per position,
        // a list of alternative item formatters. For example "Value {A|B:F2} done" becomes "Value
        // {0} done", with one list holding formatters for A and for B with specifier ":F2".
        StringBuilder positionalFormatBuffer = new StringBuilder(value.Length);
        ArrayList formatItemList = new ArrayList();

        int startDocument = 0;
        int itemOffset = 0;
        int endDocument = value.Length;

        while (startDocument < endDocument)
        {
          int startFormatItemList = FindStartOfFormatItemList(value, startDocument);
          if (startFormatItemList < 0)
          {
            // No more unescaped open braces, so the rest of the text is copied as it stands,
            // doubled braces included, for string.Format to collapse.
            positionalFormatBuffer.Append(value.Substring(startDocument));
            startDocument = endDocument;
          }
          else
          {
            int endFormatItemList = FindEndOfFormatItemList(value, startFormatItemList);
            ArrayList itemFormatterList = new ArrayList();
            int itemStart = startFormatItemList;
            int itemEnd;
            // Each pass consumes one '|'-separated alternative; itemEnd lands on the next '|' or
            // on the closing brace, and that character becomes the next item's leading delimiter.
            for (; itemStart < endFormatItemList; itemStart = itemEnd)
            {
              itemEnd = FindEndOfFormatItem(value, itemStart, endFormatItemList);
              int endOfName = FindEndOfName(value, itemStart, itemEnd);
              // The name starts one past the delimiter ('{' or '|') and runs up to the first
              // unescaped ',' or ':'.
              string name = value.Substring(itemStart+1, endOfName-itemStart-1);
              string specifier = "";
              if ((endOfName < endDocument)  && (endOfName < itemEnd))
              {
                // The specifier keeps its leading ',' or ':' so that it can be spliced straight
                // after "{0" when the item's own format string is built.
                specifier = value.Substring(endOfName, itemEnd - endOfName);
              }
              ItemFormatter itemFormatter = new ItemFormatter(name, specifier, m_fieldSeparator);
              itemFormatterList.Add(itemFormatter);
            }
            // Copies the literal text up to and including the opening brace and then writes the
            // position number. The closing brace is not consumed here, so it stays in front of the
            // next literal segment and closes the positional item.
            positionalFormatBuffer.Append(value, startDocument, startFormatItemList - startDocument + 1);
            positionalFormatBuffer.Append(itemOffset);

            formatItemList.Add(itemFormatterList);

            startDocument = itemStart;
            itemOffset ++;
          }
        }

        // All three fields are assigned only after a successful parse, so a format that throws for
        // a missing brace leaves the earlier format fully in place.
        m_formatString = value;
        m_positionalFormat = positionalFormatBuffer.ToString();
        m_positionalElements = formatItemList;
      }
    }

    /// <summary> Gets the location of the first non-doubled open curly brace. </summary>
    /// <param name="format"> The string to search. </param>
    static private int FindStartOfFormatItemList(string format)
    {
      return FindStartOfFormatItemList(format,0);
    }

    /// <summary> Gets the location of the first non-doubled open curly brace (starting the search at the supplied location). </summary>
    /// <param name="format"> The string to search. </param>
    /// <param name="startIndex"> The location to start searching at. </param>
    static private int FindStartOfFormatItemList(string format, int startIndex)
    {
      if ((null == format) || (0 == format.Length))
      {
        return -1;
      }

      int lastStart = format.Length - 1;

      int itemStart = startIndex;
      // A doubled "{{" is a literal brace and is skipped. A single '{' as the final character
      // still counts as a start, and the end search then throws.
      while (itemStart <= lastStart)
      {
        itemStart = format.IndexOf(c_startBrace, itemStart);
        if (itemStart < 0)
        {
          return -1;
        }
        if (itemStart < lastStart)
        {
          if (format[itemStart+1] == c_startBrace)
          {
            itemStart += 2;
            continue;
          }
        }
        return itemStart;
      }
      return -1;
    }

    /// <summary> Gets the location of the first single close curly after a open curly that has a format item (ignoring references found in middle of the searching string.) </summary>
    /// <param name="format"> The string to search. </param>
    /// <param name="itemStartIndex"> The starting location for the search. </param>
    static private int FindEndOfFormatItemList(string format, int itemStartIndex)
    {
      int check = itemStartIndex + 1;
      int length = format.Length;
      int depth = 1;
      // Nested braces are counted so that a nested compound format inside a specifier, such as
      // "{X:{Y}}", stays within one item. A brace preceded by a backslash is not counted.
      for (; check < length; check++)
      {
        if ((c_startBrace == format[check])&&(c_escapeChar != format[check-1]))
        {
          depth += 1;
          continue;
        }
        if ((c_endBrace == format[check])&&(c_escapeChar != format[check-1]))
        {
          depth -= 1;
          if (0 == depth)
          {
            return check;
          }
        }
      }
      string marker = " ";
      // The message shows a caret line padded with spaces and then the format string, so the caret
      // lines up under the unmatched brace.
      string exceptionString = string.Format( ResMgr.FormatMissingBrace + "\r\n{0," + (itemStartIndex-1).ToString() + "}V\r\n{1}", marker, format );
      throw new ArgumentException( exceptionString, "Format" );
    }

    /// <summary> Gets the first non-escaped '|' character (starting the search after the supplied location). </summary>
    /// <param name="format"> The string to search. </param>
    /// <param name="itemStartIndex"> The first character of the current element of the format spec. </param>
    /// <param name="listEndIndex"> The depth of the search. </param>
    static private int FindEndOfFormatItem(string format, int itemStartIndex, int listEndIndex)
    {
      if (itemStartIndex < 0)
      {
        return -1;
      }
      for (int itemStart = itemStartIndex+1; itemStart < listEndIndex; itemStart ++)
      {
        // The result is checked against listEndIndex, so a '|' after the closing brace is ignored.
        int pipe = format.IndexOf((char) c_formatListSeparator, itemStart);
        if ((pipe == -1)||(pipe > listEndIndex))
        {
          return listEndIndex;
        }
        itemStart = pipe;
        // An escaped '|' belongs to the name or the specifier; the search resumes just after it.
        if (format[itemStart-1] != c_escapeChar)
        {
          return itemStart;
        }
      }
      return listEndIndex;
    }

    /// <summary> Gets the first non-escaped ',' or ':' character (starting the search after the supplied location). </summary>
    /// <param name="format"> The string to search. </param>
    /// <param name="itemStartIndex"> The first character of the current element of the format spec. </param>
    /// <param name="itemEndIndex"> The depth of the search. </param>
    static private int FindEndOfName(string format, int itemStartIndex, int itemEndIndex)
    {
      if (itemStartIndex < 0)
      {
        return -1;
      }
      if (itemEndIndex < 0)
      {
        return -1;
      }
      for (int itemStart = itemStartIndex; itemStart < itemEndIndex; itemStart ++)
      {
        int comma = format.IndexOf((char) c_alignmentSeparator, itemStart);
        int colon = format.IndexOf((char) c_formatSeparator, itemStart);
        // The cursor is reused to hold the earlier of the comma and the colon that fall before
        // itemEndIndex; a value still equal to itemEndIndex means neither was found.
        itemStart = itemEndIndex;
        if ((comma > -1) && (comma < itemStart))
        {
          itemStart = comma;
        }
        if ((colon > -1) && (colon < itemStart))
        {
          itemStart = colon;
        }
        if (itemStart == itemEndIndex)
        {
          return itemEndIndex;
        }
        // An escaped separator is part of the name, so the loop carries on searching after it.
        if (format[itemStart-1] != c_escapeChar)
        {
          return itemStart;
        }
      }
      return itemEndIndex;
    }

    /// <summary> The format string. </summary>
    private string m_formatString;

    /// <summary> The format string with each format item list replaced by its position. </summary>
    private string m_positionalFormat;

    /// <summary> The item formatter lists, one for each position. </summary>
    private ArrayList m_positionalElements;
    #endregion

    #region Public Properties

    /// <summary>
    /// The string to use to separate results field names and subfield names when specifying complex fields.
    /// </summary>
    /// <remarks>
    /// <para>The default value is <c>"."</c>.</para>
    /// </remarks>
    public string FieldSeparator
    {
      get
      {
        return m_fieldSeparator;
      }
      set
      {
        #region Preconditions
        // The equality test runs before the null check, so assigning null while the separator is
        // still unset passes silently.
        if (value == m_fieldSeparator)
        {
          return;
        }
        if (value == null)
        {
          throw new ArgumentNullException("FieldSeparator");
        }
        if (value.Length == 0)
        {
          throw new ArgumentException( ResMgr.ParsingStringArgumentIsEmpty, "FieldSeparator" );
        }
        // The separator may not contain any of the format syntax characters, because names are
        // split on it after the format has been parsed.
        if (value.IndexOf(c_startBrace) >= 0)
        {
          throw new ArgumentException( ResMgr.IllegalCharacterInString(c_startBrace), "FieldSeparator" );
        }
        if (value.IndexOf(c_endBrace) >= 0)
        {
          throw new ArgumentException( ResMgr.IllegalCharacterInString(c_endBrace), "FieldSeparator" );
        }
        if (value.IndexOf(c_alignmentSeparator) >= 0)
        {
          throw new ArgumentException( ResMgr.IllegalCharacterInString(c_alignmentSeparator), "FieldSeparator" );
        }
        if (value.IndexOf(c_formatSeparator) >= 0)
        {
          throw new ArgumentException( ResMgr.IllegalCharacterInString(c_formatSeparator), "FieldSeparator" );
        }
        if (value.IndexOf(c_escapeChar) >= 0)
        {
          throw new ArgumentException( ResMgr.IllegalCharacterInString(c_escapeChar), "FieldSeparator" );
        }
        if (value.IndexOf(c_formatListSeparator) >= 0)
        {
          throw new ArgumentException( ResMgr.IllegalCharacterInString(c_formatListSeparator), "FieldSeparator" );
        }
        #endregion

        m_fieldSeparator = value;
        // Item formatters that were already parsed receive the new separator, which clears their
        // cached split of field names.
        if (null != m_positionalElements)
        {
          foreach (ArrayList element in m_positionalElements)
          {
            foreach (ItemFormatter itemFormat in element)
            {
              itemFormat.FieldSeparator = m_fieldSeparator;
              m_fieldSeparator = value;
            }            
          }
        }
      }
    }

    /// <summary> The field separator string. </summary>
    private string m_fieldSeparator;
    #endregion

    #region Implementation of ICustomFormatter

    /// <summary> <see cref="ICustomFormatter.Format"/> </summary>
    string ICustomFormatter.Format(string format, object arg, IFormatProvider formatProvider)
    {
      if (arg is ResultsRecord)
      {
        ResultsRecord record = arg as ResultsRecord;
        if (null != record)
        {
          return (null == format) ? Format(record) : Format(format, record);
        }
      }
      if (arg is ResultFieldList)
      {
        ResultFieldList list = arg as ResultFieldList;
        if (null != list)
        {
          return (null == format) ? Format(list) : Format(format, list);
        }
      }
      // Any other value falls back to its own IFormattable handling, with no culture provider.
      if (arg is IFormattable)
      {
        return ((IFormattable) arg).ToString(format, null);
      }
      return arg.ToString();
    }
    #endregion

    #region Implementation of IFormatProvider

    /// <summary> <see cref="IFormatProvider.GetFormat"/> </summary>
    object IFormatProvider.GetFormat(Type formatType)
    {
      if (formatType == typeof(ICustomFormatter))
      {
        return this;
      }
      return null;
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Formats a list of result fields using the current format string and field separator.
    /// </summary>
    /// <param name="fields"> The result fields to be turned into text. </param>
    /// <returns> A string formatted using this instance. </returns>
    /// <remarks>
    /// <para>The top level complex formatting options in the format string will apply to the provided results fields instead of being used for details within the record.</para>
    /// </remarks>
    public string Format(ResultFieldList fields)
    {
      return GetRecordOrFieldFormatted(fields);
    }

    /// <summary>
    /// Formats a list of result fields using the current field separator and a custom format string.
    /// </summary>
    /// <param name="format"> The custom format string. </param>
    /// <param name="fields"> The results fields to be formatted. </param>
    /// <returns> A string formatted using this instance. </returns>
    /// <remarks>
    /// <para>The format string is <b>permanently</b> changed to the new format specified here.</para>
    /// <para>The provided format string will specify complex (formatting) options for the provided list of fields.</para>
    /// </remarks>
    public string Format(string format, ResultFieldList fields)
    {
      FormatString = format;
      return GetRecordOrFieldFormatted(fields);
    }

    /// <summary>
    /// Formats a list of result fields using the supplied format string and the supplied field separator.
    /// </summary>
    /// <param name="format"> The custom format string. </param>
    /// <param name="fieldSeparator"> The custom field separator string. </param>
    /// <param name="fields"> The result fields to be formatted. </param>
    /// <returns> A string formatted using this instance. </returns>
    /// <remarks>
    /// <para>The format string and field separator string are <b>permanently</b> changed to the new format specified here.</para>
    /// <para>The provided format string will specify complex (formatting) options for the provided list of fields.</para>
    /// </remarks>
    public string Format(string format, string fieldSeparator, ResultFieldList fields)
    {
      FormatString = format;
      FieldSeparator = fieldSeparator;
      return GetRecordOrFieldFormatted(fields);
    }

    /// <summary>
    /// Formats a results record using the current format string and field separator.
    /// </summary>
    /// <param name="record"> The results record to be formatted. </param>
    /// <returns> A string formatted using this instance. </returns>
    public string Format(ResultsRecord record)
    {
      return GetRecordOrFieldFormatted(record);
    }

    /// <summary>
    /// Formats a results record using the current field separator and a custom format string.
    /// </summary>
    /// <param name="format"> The custom format string. </param>
    /// <param name="record"> The results record to be formatted. </param>
    /// <returns> A string formatted using this instance. </returns>
    /// <remarks>
    /// <para>The format string is <b>permanently</b> changed to the new format specified here.</para>
    /// </remarks>
    public string Format(string format, ResultsRecord record)
    {
      FormatString = format;
      return GetRecordOrFieldFormatted(record);
    }

    /// <summary>
    /// Formats a results record using the supplied format string and the supplied field separator.
    /// </summary>
    /// <param name="format"> The custom format string. </param>
    /// <param name="fieldSeparator"> The custom field separator string. </param>
    /// <param name="record"> The results  record to be formatted. </param>
    /// <returns> A string formatted using this instance. </returns>
    /// <remarks>
    /// <para>The format string and field separator string are <b>permanently</b> changed to the new format specified here.</para>
    /// </remarks>
    public string Format(string format, string fieldSeparator, ResultsRecord record)
    {
      FormatString = format;
      FieldSeparator = fieldSeparator;
      return GetRecordOrFieldFormatted(record);
    }
    #endregion

    #region Implementation Details

    private string GetRecordOrFieldFormatted(object recordOrField)
    {
      // A format without items is returned as it stands. Doubled braces are not collapsed in this
      // case, unlike the string.Format path below.
      if (m_positionalElements.Count == 0)
      {
        return m_formatString;
      }

      object[] values = new string[m_positionalElements.Count];
      int index = 0;

      // For each position, the alternatives are tried in order and the first that yields a
      // non-null value wins. If none does, the position becomes an empty string.
      foreach (ArrayList element in m_positionalElements)
      {
        values[index] = "";
        foreach (ItemFormatter itemFormat in element)
        {
          if (null != itemFormat.Format(recordOrField))
          {
            values[index] = itemFormat.LastFormattedValue;
            break;
          }
        }
        index ++;
      }

      return string.Format(m_positionalFormat, values);
    }

    internal class ItemFormatter
    {
      #region Class Construction

      public ItemFormatter(string name, string formatSpecifier, string fieldSeparator)
      {
        Name = name;
        FieldSeparator = fieldSeparator;
        FormatSpecifier = formatSpecifier;
        m_formatter = null;

        // A specifier that contains its own brace item is a nested format. It is evaluated against
        // the same record on every call to produce the real specifier.
        if (FindStartOfFormatItemList(formatSpecifier) != -1)
        {
          m_formatter = new CompoundFieldFormatter(formatSpecifier, fieldSeparator);
        }
      }

      private CompoundFieldFormatter m_formatter;
      #endregion

      #region ItemFormatter : Field Separator : Implementation

      public string FieldSeparator
      {
        get
        {
          return m_fieldSeparator;
        }
        set
        {
          if (m_fieldSeparator == value)
          {
            return;
          }
          m_fieldSeparator = value;
          m_fieldNames = null;
          if (null != m_formatter)
          {
            m_formatter.FieldSeparator = value;
          }
        }
      }

      private string m_fieldSeparator;
      #endregion

      #region ItemFormatter : The Name : Implementation

      public string Name
      {
        get
        {
          return m_name;
        }
        set
        {
          if (value == m_name)
          {
            return;
          }
          m_name = value;
          m_fieldNames = null;
        }
      }

      private string   m_name;
      #endregion

      #region ItemFormatter : The FieldNames from the Name : Implementation

      private string[] FieldNames
      {
        get
        {
          if (null == m_fieldNames)
          {
            StringBuilder corrector = new StringBuilder(m_name);
            // The escaped backslash is stashed under a noncharacter so that the single-escape
            // replacements below cannot consume half of it.
            corrector.Replace("\\\\", "\uFFFE"); // stash embedded escaped escape char
            corrector.Replace("\\:", ":");        // fix up embdedded escape char+c_formatSeparator
            corrector.Replace("\\,", ",");        // fix up embdedded escape char+c_alignmentSeparator
            corrector.Replace("\\|", "|");        // fix up embdedded escape char+c_formatListSeparator
            corrector.Replace("\\{", "{");        // fix up embdedded escape char+c_startBrace
            corrector.Replace("\\}", "}");        // fix up embdedded escape char+c_endBrace
            corrector.Replace("\uFFFE", "\\"); // unstash embedded escaped escape char
            // Splits the unescaped name into at most 100 parts, with every character of the separator
            // acting as a delimiter.
            m_fieldNames = corrector.ToString().Split(m_fieldSeparator.ToCharArray(),100);
          }
          return m_fieldNames;
        }
      }

      private string[] m_fieldNames;
      #endregion

      #region ItemFormatter : The FormatSpecifier : Implementation

      private string FormatSpecifier
      {
        set
        {
          if (value == m_formatSpecifier)
          {
            return;
          }
          m_formatString = null;
          m_formatSpecifier = value;
        }
      }

      private string m_formatSpecifier;
      #endregion

      #region ItemFormatter : The FormatString : Implementation

      private string FormatString
      {
        get
        {
          if (null == m_formatString)
          {
            // An empty specifier gives "{0}", a format of length 3.
            m_formatString = "{0" + m_formatSpecifier + "}";
          }
          return m_formatString;
        }
      }

      private string m_formatString;
      #endregion

      #region ItemFormatter : Most Recently Formatted Value : Implementation

      public string LastFormattedValue
      {
        get
        {
          return m_lastFormattedValue;
        }
      }

      private string m_lastFormattedValue;
      #endregion

      #region ItemFormatter : Formatting The Record : Implementation

      private const string c_timeField = "Time";
      private const string c_condition = "Condition";

      ///<summary> 
      /// Formats a record result field (which might require a subfield to be located, or a decoration to be found to choose the format.)
      ///</summary>
      public string Format( object recordOrField )
      {
        ResultsRecord record = recordOrField as ResultsRecord;
        if (null != record)
        {
          return this.Format(record);
        }
        ResultFieldList fields = recordOrField as ResultFieldList;
        if (null != fields)
        {
          return this.Format(fields);
        }
        return null;
      }
      #endregion

      #region ItemFormatter : Formatting The Record : Implementation
      ///<summary> 
      /// Formats a record result field (which might require a subfield to be located, or a decoration to be found to choose the format.)
      ///</summary>
      public string Format( ResultsRecord record )
      {
        try
        {
          if (0 == this.FieldNames.Length)
          {
            return null;
          }

          // The single name "Time" selects the record's publish time rather than a field, so
          // "{Time:HH:mm}" formats ResultsRecord.Published.
          if ((this.FieldNames.Length == 1)&&(this.FieldNames[0] == c_timeField))
          {
            if (null != m_formatter) 
            {
              // The computed specifier replaces the cached format string, so a nested format is
              // recomputed for each record.
              this.FormatSpecifier = m_formatter.Format(record);
            }
            m_lastFormattedValue = string.Format( this.FormatString, record.Published);

            return m_lastFormattedValue;
          }
          return Format( record.Fields );
        }
        catch
        {
          m_lastFormattedValue = null;
        }
        return m_lastFormattedValue;
      }
      #endregion

      #region ItemFormatter : Formatting The Fields : Implementation

      ///<summary> 
      /// Formats a record result field (which might require a subfield to be located, or a decoration to be found to choose the format.
      ///</summary>
      public string Format( ResultFieldList fields )
      {
        m_lastFormattedValue = null;
        try
        {
          ResultField field = null;
          ResultFieldList fieldList = fields;
          // Each separator-delimited part steps one level down into the subfields. If a level is
          // missing or has no subfields, the result is null, which lets the next alternative be
          // tried.
          foreach (string fieldName in this.FieldNames)
          {
            if (null == fieldList)
            {
              return null;
            }
            if (!fieldList.Contains(fieldName))
            {
              return null;
            }
            field = fieldList[fieldName];
            fieldList = null;
            if (field.HasSubfields)
            {
              fieldList = field.Subfields;
            }
          }
          object obj = field.Value;
          if (null == obj)
          {
            return null;
          }
          if (null != m_formatter)
          {
            this.FormatSpecifier = m_formatter.Format(fields);
          }
          string fmt = this.FormatString;
          // A length of 3 means the specifier was empty ("{0}"), so plain ToString is used.
          if ((null == fmt) || (0 == fmt.Length) || (3 == fmt.Length))
          {
            m_lastFormattedValue = obj.ToString();
            return m_lastFormattedValue;
          }
          if (obj is ResultFieldList)
          {
            m_lastFormattedValue = obj.ToString();
            return m_lastFormattedValue;
          }
          // Values are formatted through EngineeringFormatter.Default.
          m_lastFormattedValue = string.Format(EngineeringFormatter.Default, fmt, obj);

        }
        catch
        {
          m_lastFormattedValue = null;
        }
        return m_lastFormattedValue;
      }
      #endregion
    }
    #endregion
  }
}
