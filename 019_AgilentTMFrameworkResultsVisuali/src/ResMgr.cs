// aSERVER Style Guide Deviation #4
// Exception to aSERVER Style Guide: The file ResMgr.cs contains a class
// that holds accessors to different string resources.  It is isolated 
// in metoda to facilitate global string replacement of a different 
// implementation of ResMgr.cs.

namespace Agilent.TMFramework.ResultsVisualization
{
   /// <summary>
   /// Provides access to the string resources of this assembly.
   /// </summary>
   //<FXCOP whytosuppress="ResourceStrings">
   // Justification: This file is a duplicate of the resource manager built by Visual Studio.
   // FXCOP shouldn't be run on it.
   //</FXCOP>
   internal sealed class ResMgr
   {
      /// <summary>
      /// Single resource manager shared by every accessor in the class; it stays null until the
      /// first lookup, is then created once by InitResourceManager and is reused for all later
      /// calls.
      /// </summary>
      private static  System.Resources.ResourceManager  s_rm = null;

      /// <summary>
      /// A private constructor with no other constructors means no instances can be created; every
      /// member is static and reached through the type name.
      /// </summary>
      private ResMgr ()
      {
         //Hides the default constructor.
      }

      /// <summary>
      /// Exposes the shared manager to callers that need its own lookup methods; the first read
      /// triggers creation, so callers get a created instance rather than the initial null.
      /// </summary>
      internal static System.Resources.ResourceManager ResourceManager
      {
         get 
         { 
            // The return value of InitResourceManager is discarded; the getter relies on that
            // method having assigned s_rm before it returns.
            if (s_rm == null)
               InitResourceManager ();
            return s_rm; 
         }
      }

      /// <summary>
      /// Creates the manager with double-checked locking: the unlocked test skips the lock once
      /// creation has happened, and the test repeated inside the lock stops a thread that waited on
      /// the lock from building a second instance.
      /// </summary>
      private static System.Resources.ResourceManager InitResourceManager ()
      {
         if (s_rm == null)
         {
            //Venerated Microsoft design guidelines
            System.Type type = typeof(ResMgr);
            // The lock object is the Type instance for ResMgr, so any other code that locks on
            // typeof(ResMgr) contends for the same lock.
            lock (type)
            {
               // Repeated after the lock is taken because another thread may have assigned s_rm
               // between the outer test and entering the lock.
               if (s_rm == null)
               {
                  // The base name is the namespace text followed by ".Res"; the embedded resources
                  // must carry that exact name for lookups to succeed.
                  string resDir = type.Namespace + ".Res";
                  // Resources are looked up in the assembly that defines ResMgr, and the
                  // ResourceManager locates culture-specific satellite assemblies relative to that
                  // same assembly.
                  s_rm = new System.Resources.ResourceManager (resDir, type.Module.Assembly);
               }
            }
         }
         // Every caller, whether it created the manager or found it already set, receives the same
         // shared instance.
         return s_rm;
      }

      /// <summary>
      /// Looks up a string for the current UI culture; the null test lets every lookup path start
      /// the lazy creation itself, so no separate initialization call is needed beforehand.
      /// </summary>
      internal static string GetString (string name)
      {
         if (s_rm == null)
            InitResourceManager (); 
         // ResourceManager.GetString returns null when the name is absent from every culture in
         // the fallback chain, and the formatting helpers below pass that result straight to
         // string.Format, which throws ArgumentNullException for a null format.
         return s_rm.GetString (name);
      }

      /// <summary>
      /// Same lookup with an explicit culture instead of the current UI culture; the
      /// ResourceManager falls back through parent cultures to the neutral resources when the
      /// requested culture lacks the name.
      /// </summary>
      internal static string GetString (string name, System.Globalization.CultureInfo culture)
      {  
         if (s_rm == null)
            InitResourceManager (); 
         return s_rm.GetString (name, culture);
      }

      /// <summary>
      /// Returns non-string resources as object; callers must cast to the stored type themselves.
      /// </summary>
      internal static object GetObject (string name)
      {  
         if (s_rm == null)
            InitResourceManager (); 
         return s_rm.GetObject (name);
      }

      internal static object GetObject (string name, System.Globalization.CultureInfo culture)
      {  
         if (s_rm == null)
            InitResourceManager (); 
         return s_rm.GetObject (name, culture);
      }

      /// <summary>
      /// The resource text is used as a composite format string: each {0} in it is replaced with
      /// the argument, a text with no placeholder ignores the argument, and a placeholder index
      /// above the supplied arguments makes string.Format throw FormatException.
      /// </summary>
      internal static string ArgumentStringCannotBeNull (string name)
      {
         return string.Format (GetString ("ArgumentStringCannotBeNull"), name); 
      }

      internal static string ArgumentStringCannotBeEmpty (string name)
      {
         return string.Format (GetString ("ArgumentStringCannotBeEmpty"), name); 
      }

      /// <summary>
      /// The resource key carries a TableViewer_ prefix that the method name lacks, so searching
      /// the resources by member name will not find it; the key string is what must match.
      /// </summary>
      internal static string ValueMustBePositive (string name)
      {
         return string.Format (GetString ("TableViewer_ValueMustBePositive"), name);
      }

      /// <summary>
      /// Plain text accessors fetch the resource on every read rather than storing it, so each read
      /// reflects the UI culture of the calling thread at that moment.
      /// </summary>
      internal static string RowIndexIsOutOfRange
      {
         get {return GetString ("TableViewer_RowIndexIsOutOfRange");}
      }

      internal static string ColumnIndexOutOfRange
      {
         get {return GetString ("TableViewer_ColumnIndexOutOfRange");}
      }
      
      internal static string MaximumSortOutOfRange
      {
         get {return GetString ("TableViewer_MaximumSortOutOfRange");}
      }

      internal static string ColumnWidthOutOfRange
      {
         get {return GetString ("TableViewer_ColumnWidthOutOfRange");}
      }

      internal static string ColumnCharacterWidthOutOfRangeMsgBoxCaption
      {
         get {return GetString ("TableViewer_ColumnCharacterWidthOutOfRangeMsgBoxCaption"); }
      }

      internal static string ColumnCharacterWidthOutOfRange
      {
         get {return GetString ("TableViewer_ColumnCharacterWidthOutOfRange"); }
      }

      internal static string EmptyColumnCaption
      {
         get {return GetString ("TableViewer_EmptyColumnCaption"); }
      }

      internal static string EmptyColumnCaptionMsgBoxCaption
      {
         get {return GetString ("TableViewer_EmptyColumnCaptionMsgBoxCaption"); }
      }

      internal static string DuplicateColumnSelected (string name)
      {
         return string.Format (GetString ("TableViewer_DuplicateColumnSelected"), name);
      }

      /// <summary>
      /// Message texts and their message box captions are separate keys, so a caption and its
      /// message can be translated and changed independently.
      /// </summary>
      internal static string DuplicateColumnSelectedMsgBoxCaption
      {
         get {return GetString ("TableViewer_DuplicateColumnSelectedMsgBoxCaption"); }
      }

      internal static string SortByLabel
      {
         get {return GetString ("TableViewer_SortByLabel"); }
      }

      internal static string NthSortByLabel
      {
         // Returned unformatted, so any placeholder in the resource text reaches the caller
         // unchanged and must be filled there.
         get {return GetString ("TableViewer_NthSortByLabel");}
      }

      internal static string FileSaveErrorMsgBoxCaption
      {
         get {return GetString ("TableViewer_FileSaveErrorMsgBoxCaption"); }
      }  
      
      internal static string InvalidFormatStringMsgBoxCaption
      {
         // Graph-related keys use the Graphs_ prefix while the accessor names carry none; the
         // prefix in each key string is part of the resource name.
         get {return GetString ("Graphs_InvalidFormatStringMsgBoxCaption");}
      }

      internal static string InvalidFormatString (string format)
      {
         // The format argument is substituted as text into {0}; it is not applied as a format
         // specifier here.
         return string.Format (GetString ("Graphs_InvalidFormatString"), format);
      }

      internal static string MaximumSampleSizeOutOfRange
      {
         get {return GetString ("Charts_MaximumSampleSizeOutOfRange"); }
      }

      internal static string SampleWindowSizeOutOfRange
      {
         // The key string differs from the property name and must stay exactly as written to match
         // the resource entry; renaming it to mirror the property would make the lookup return
         // null.
         get {return GetString ("Charts_SampleWindowSizeSizeOutOfRange"); }
      }

      internal static string SampleWindowSizeExceedsSampleSizeMsgBoxCaption
      {
         get {return GetString ("Charts_SampleWindowSizeExceedsSampleSizeMsgBoxCaption"); }
      }

      internal static string SampleWindowSizeExceedsSampleSize
      {
         get {return GetString ("Charts_SampleWindowSizeExceedsSampleSize"); }
      }

      internal static string StandardDeviationOutOfRange
      {
         get {return GetString ("HistogramGraph_StandardDeviationOutOfRange"); }
      }

      internal static string HistogramTitle
      {
         // Each chart has a plain title and a separate WithDirections variant stored under two
         // keys, so the two texts can differ per culture.
         get { return GetString ("ResultsHistogram_Title"); }
      }

      internal static string HistogramTitleWithDirections
      {
         get { return GetString ("ResultsHistogram_TitleWithDirections"); }
      }

      internal static string FormatErrorTag
      {
         get { return GetString ("ResultsHistogram_FormatErrorTag"); }
      }

      internal static string NotAvailableTag
      {
         get { return GetString ("ResultsHistogram_NotAvailableTag"); }
      }

      internal static string LimitChartTitle
      {
         get { return GetString ("LimitChart_Title"); }
      }

      internal static string LimitChartTitleWithDirections
      {
         get { return GetString ("LimitChart_TitleWithDirections"); }
      }

      internal static string NormalizedProgressTitle
      {
         get { return GetString ("NormalizedProgress_Title"); }
      }

      internal static string NormalizedProgressTitleWithDirections
      {
         get { return GetString ("NormalizedProgress_TitleWithDirections"); }
      }

      internal static string FileDialogTitle
      {
         get { return GetString ("FileDialog_Title"); }
      }

      internal static string FileDialogExcelFiles
      {
         get { return GetString ("FileDialog_ExcelFiles"); }
      }

      internal static string FileDialogTextFiles
      {
         get { return GetString ("FileDialog_TextFiles"); }
      }

      internal static string FileDialogCsvFiles
      {
         get { return GetString ("FileDialog_CsvFiles"); }
      }

      internal static string FileDialogAllFiles   
      {
         get { return GetString ("FileDialog_AllFiles"); }
      }

      internal static string FileDialogCouldNotSaveFileMsgBoxCaption (string fileName)
      {
         // The file name is substituted into the caption rather than into the message body; the
         // reason goes into the message through FileDialogCouldNotSaveFile.
         return string.Format (GetString ("FileDialog_CouldNotSaveFileMsgBoxCaption"), fileName);
      }

      internal static string FileDialogCouldNotSaveFile (string reason)
      {
         return string.Format (GetString ("FileDialog_CouldNotSaveFile"), reason);
      }

      internal static string ResultsTableDialogTitle (string name)
      {
         return string.Format (GetString ("ResultsTableDialog_Title"), name); 
      }

      internal static string ContextMenuPageSetupTitle
      {
         get { return GetString ("ContextMenu_PageSetupTitle"); }
      }

      internal static string ContextMenuPrintPreviewTitle
      {
         get { return GetString ("ContextMenu_PrintPreviewTitle"); }
      }

      internal static string ContextMenuPrintTitle
      {
         get { return GetString ("ContextMenu_PrintTitle"); }
      }

      internal static string ContextMenuExportTitle
      {
         get { return GetString ("ContextMenu_ExportTitle"); }
      }

      internal static string ContextMenuSaveTitle
      {
         get { return GetString ("ContextMenu_SaveTitle"); }
      }

      internal static string ContextMenuSuspendedTitle
      {
         get { return GetString ("ContextMenu_SuspendedTitle"); }
      }

      internal static string ContextMenuCutTitle
      {
         get { return GetString ("ContextMenu_CutTitle"); }
      }

      internal static string ContextMenuCopyTitle
      {
         get { return GetString ("ContextMenu_CopyTitle"); }
      }

      internal static string ContextMenuPasteTitle
      {
         get { return GetString ("ContextMenu_PasteTitle"); }
      }

      internal static string ContextMenuDeleteTitle
      {
         get { return GetString ("ContextMenu_DeleteTitle"); }
      }

      internal static string ContextMenuViewTableTitle
      {
         get { return GetString ("ContextMenu_ViewTableTitle"); }
      }

      internal static string ContextMenuPropertiesTitle
      {
         get { return GetString ("ContextMenu_PropertiesTitle"); }
      }

      internal static string ContextMenuOptionsTitle
      {
         get { return GetString ("ContextMenu_OptionsTitle"); }
      }

      internal static string ContextMenuAscendingTitle
      {
         get { return GetString ("ContextMenu_AscendingTitle"); }
      }

      internal static string ContextMenuDecendingTitle
      {
         // The key spelling is part of the resource name and must match the entry exactly;
         // changing it here alone would break the lookup.
         get { return GetString ("ContextMenu_DecendingTitle"); }
      }

      internal static string ContextMenuMultipleColumnsTitle
      {
         get { return GetString ("ContextMenu_MultipleColumnsTitle"); }
      }
     
      internal static string ContextMenuSortAscendingTitle
      {
         get { return GetString ("ContextMenu_SortAscendingTitle"); }
      }
      
      internal static string ContextMenuSortDescendingTitle
      {
         get { return GetString ("ContextMenu_SortDescendingTitle"); }
      }
      
      internal static string ContextMenuSortTitle
      {
         get { return GetString ("ContextMenu_SortTitle"); }
      }
      
      internal static string ContextMenuExpandColumnTitle
      {
         get { return GetString ("ContextMenu_ExpandColumnTitle"); }
      }

      internal static string ContextMenuCollapseColumnTitle
      {
         get { return GetString ("ContextMenu_CollapseColumnTitle"); }
      }

      internal static string ContextMenuRemoveColumnTitle
      {
         get { return GetString ("ContextMenu_RemoveColumnTitle"); }
      }

      internal static string ContextMenuAddColumnTitle
      {
         get { return GetString ("ContextMenu_AddColumnTitle"); }
      }

      internal static string ContextMenuColumnWidthTitle
      {
         get { return GetString ("ContextMenu_ColumnWidthTitle"); }
      }

      internal static string ContextMenuRenameColumnTitle
      {
         get { return GetString ("ContextMenu_RenameColumnTitle"); }
      }

      internal static string ContextMenuUseSelectedRowsTitle
      {
         get { return GetString ("ContextMenu_UseSelectedRowsTitle"); }
      }

      internal static string ContextMenuIgnoreSelectedRowsTitle
      {
         get { return GetString ("ContextMenu_IgnoreSelectedRowsTitle"); }
      }

      internal static string ContextMenuSelectGraphTitle
      {
         get { return GetString ("ContextMenu_SelectGraphTitle"); }
      }

      internal static string ResultTablePrintPageFooter
      {
         // The key uses the TableViewer_ prefix although the accessor name starts with
         // ResultTable; the text is returned unformatted.
         get {return GetString ("TableViewer_PrintPageFooter"); }
      }

      internal static string ConfigAttributeIsRequired (string field)
      {
         return string.Format (GetString ("Config_AttributeIsRequired"), field); 
      }

      internal static string ConfigCouldNotFindType (string type)
      {
         return string.Format (GetString ("Config_CouldNotFindType"), type);
      }

      internal static string ConfigTypeIsNotResultsControl (string type)
      {
         return string.Format (GetString ("Config_TypeIsNotResultsControl"), type); 
      }

      internal static string ConfigCoundNotFindConstructor (string className)
      {
         // The key string must match the resource entry exactly; changing the spelling of the key
         // or of the entry without the other breaks the lookup.
         return string.Format (GetString ("Config_CoundNotFindConstructor"), className); 
      }

      internal static string ClickToExpand (string columnName)
      {
         return string.Format (GetString ("ResultsGrid_ClickToExpand"), columnName);
      }

      internal static string ClickToRemove (string columnName)
      {
         return string.Format (GetString ("ResultsGrid_ClickToRemove"), columnName); 
      }

      internal static string CheckRowsAreUsed
      {
         get {return (GetString ("ResultsGrid_CheckRowsAreUsed")); }
      }

      internal static string ClickToSort (string columnName)
      {
         return string.Format (GetString ("ResultsGrid_ClickToSort"), columnName);
      }

      internal static string ColumnToolTip (string columnName)
      {
         return string.Format (GetString ("ResultsGrid_ColumnToolTip"), columnName);
      }

      internal static string ClickToSelect (string columnName)
      {
         return string.Format (GetString ("ResultsGrid_ClickToSelect"), columnName);
      }

      internal static string TableDecorationHeader (string caption , string column)
      {
         // Two placeholders: {0} receives caption and {1} receives column, so swapping the
         // arguments swaps their positions in the output.
         return string.Format (GetString ("TableViewer_DecorationHeader"), caption, column);
      }

      internal static string TableViewExcelPrompt
      {
         get {return GetString ("TableViewer_ViewExcelPrompt");}
      }

      internal static string TableViewExportToFileCaption
      {
         get {return GetString ("TableViewer_ExportToFileCaption");}
      }

      internal static string GraphsAutomaticSelectionColumnItem
      {
         get {return GetString ("Graphs_AutomaticSelectionItem"); }
      }

      internal static string GraphsUseSelectedColumnItem
      {
         get {return GetString ("Graphs_UseSelectedColumnItem");}
      }

      internal static string FileAlreadyExistsPrompt (string filename)
      {
         return string.Format (GetString ("TableViewer_FileAlreadyExistsPrompt"), filename);
      }

      internal static string LossOfExcelFormatInformationPrompt (string filename, string format)
      {
         // The file name fills {0} and the format fills {1}.
         return string.Format (GetString ("TableViewer_LossOfExcelFormatInformationPrompt"), filename, format);
      }

      internal static string TooManyRowsForExcelPrompt (long rows)
      {
         // The row count is boxed and formatted with the current culture and no format specifier,
         // so 70000 renders as 70000 without group separators unless the resource placeholder
         // carries its own specifier such as {0:N0}.
         return string.Format (GetString ("TableViewer_TooManyRowsForExcelPrompt"), rows);
      }
   
      internal static string CommaSeparatedFileFormatType
      {
         get {return GetString ("TableViewer_CsvFileType");}
      }

      internal static string TabDelimitedFileFormatType
      {
         get {return GetString ("TableViewer_TextFileType");}
      }

      /// <summary>
      /// Overloads are chosen by argument count: one int selects the seconds-only key, and two ints
      /// select the minutes-and-seconds key.
      /// </summary>
      internal static string Progress (int seconds)
      {
         return string.Format (GetString ("TableViewer_ProgressSeconds"), seconds);
      }

      internal static string Progress (int minutes, int seconds)
      {
         // Minutes fill {0} and seconds fill {1}; for Progress(2, 5) the text receives 2 and 5,
         // and any zero padding comes only from a specifier in the resource text.
         return string.Format (GetString ("TableViewer_ProgressMinutesSeconds"), minutes, seconds);
      }
   
      internal static string ExcelCouldNotSaveFile (int errorCode)
      {
         // The numeric error code is inserted into {0} as a plain integer.
         return string.Format (GetString ("TableViewer_ExcelCouldNotSaveFile"), errorCode);
      }
    
      internal static string PrintFailedCaption
      {
         // Print failure texts use the Viewer_ key prefix and pair a caption with a separate
         // message, both returned unformatted.
         get {return GetString ("Viewer_PrintFailedCaption");}
      }
      
      internal static string PrintFailedErrorMessage
      {
         get {return (GetString ("Viewer_PrintFailedErrorMessage")); }
      }
   }
}
