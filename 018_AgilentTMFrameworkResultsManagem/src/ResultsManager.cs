/*
 * Collects test results into a tree of named fields under one root field, then turns a chosen
 * subtree into a record and hands it to the configured listeners. Construction reads an optional
 * configuration section, or a built-in default with one listener and a table of SI units. It
 * checks the path-syntax strings and builds a field selector that tracks the currently selected
 * path. Callers select or open fields, set or add values, attach limits checks and conditions as
 * "Limits" and "Condition" child lists, and open Start, End and measurement records. Every change
 * to the tree, the selector or the id counter happens under one lock object. Publishing detaches
 * the field under that lock, then builds the record, sends it to the listeners outside the lock
 * and may hand it back for reclaiming.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Configuration;
using System.Runtime.Remoting.Lifetime;
using System.Collections.Specialized;

namespace Agilent.TMFramework.ResultsManagement
{
	/// <summary>
	///  Drive the collection of results and publishes the created records.
	/// </summary>
	internal sealed class ResultsManager:MarshalByRefObject, ISetValue, IAddValue, IAddCondition, IAddLimitsCheck, IOpenField, ICurrentField, IPublish
	{
		#region Data members
		/// <summary>
		/// Counter for the Id field of Start records. InitializeSettings sets it to 1, and
		/// OpenStartRecord post-increments it under m_criticalSection, so successive Start records
		/// get 1, 2, 3 and so on.
		/// </summary>
		private long m_nextId;
		/// <summary>
		/// Per-instance lock object that guards the field tree, the selector and m_nextId.
		/// InitializeSettings creates it before any other state, so every later method can lock it.
		/// </summary>
		private object m_criticalSection;
		/// <summary>
		/// Root of the result tree. Its value is normally a ModifiableResultFieldList of children.
		/// Remove and Publish replace that list with a fresh empty one when the whole tree is
		/// cleared.
		/// </summary>
		private ResultField m_rootField;
		/// <summary>
		/// Tracks the current path through the tree. Relative paths are resolved against it, and
		/// OpenField, OpenRecord and the Open...Record methods move it.
		/// </summary>
		private ResultFieldSelector m_currentField;
		/// <summary>
		/// Root, separator and backup strings as read back from m_names after trimming and
		/// checking. They are copied here so the selector and GetCurrentFieldName use the same
		/// values.
		/// </summary>
		private string m_root;
		private string m_separator;
		private string m_backup;
		/// <summary>
		/// When true, Publish passes each record to ResultsRecord.ReclaimRecord once the listeners
		/// have returned. It comes only from the constructor argument and never from configuration.
		/// </summary>
		private bool m_reclaim;
		/// <summary>
		/// Listeners built from the "listeners" settings. A listener whose configuration fails at
		/// any step is left out of this collection.
		/// </summary>
		private ResultsListenerCollection m_listeners;
		private ResultNames m_names;
		/// <summary>
		/// Unit names and abbreviations loaded from the "units" settings. Entries that are
		/// malformed, or that UnitsTable rejects, are skipped.
		/// </summary>
		private UnitsTable m_units;
		#endregion

		#region Initialize Class
  
		/// <summary>
		/// Uses "/" as root, "/" as separator, ".." as backup, and turns reclaiming on. Configured
		/// root, separator and backup values still override these defaults.
		/// </summary>
		public ResultsManager()
		{
			InitializeSettings("/", "/", "..", true);
		}

		/// <summary>
		/// Configured "root", "separator" and "backup" strings take precedence over these arguments
		/// whenever the configuration supplies them. The reclaim flag always comes from the
		/// argument.
		/// </summary>
		public ResultsManager(string root, string separator, string backup, bool reclaim)
		{
			InitializeSettings(root, separator, backup, reclaim);
		}

		/// <summary>
		/// Returns the initial configuration settings
		/// </summary>
		internal static IDictionary InitialConfigurationSettings
		{
			// Builds a new dictionary on each call, shaped like the configuration section that
			// InitializeSettings reads. It holds a "listeners" map keyed by listener name and a
			// "units" map keyed by full unit name. It has no root, separator or backup keys, so
			// the constructor arguments stay in force when this default is used.
			get
			{
				// construct the listeners
				HybridDictionary consoleSettings = new HybridDictionary();
				consoleSettings["name"] = "Default";
				// The type is stored as a full name and later resolved with Type.GetType. A name
				// without an assembly part is looked up in the calling assembly and the core
				// library.
				consoleSettings["type"] = typeof(DefaultResultsListener).FullName;
				HybridDictionary listeners = new HybridDictionary();
				listeners.Add("Default", consoleSettings);

			   // construct the default units
				HybridDictionary units = new HybridDictionary();
				// Each call adds one unit keyed by its full name. The same name added twice keeps
				// only the later entry, because the indexer set replaces the existing value.
				AddUnits(units, "Amperes", "A");
				AddUnits(units, "Coulombs", "C");
				AddUnits(units, "Hertz", "Hz");
				AddUnits(units, "Henries", "H");
				AddUnits(units, "Joules", "J");
				AddUnits(units, "Farads", "F");
				AddUnits(units, "Lumens", "lm");
				AddUnits(units, "Lux", "lx");
				AddUnits(units, "Newtons", "N");
				// The abbreviation is given as a Unicode escape for the ohm sign rather than as a
				// literal character.
				AddUnits(units, "Ohms", "\u2126");
				AddUnits(units, "Pascals", "Pa");
				AddUnits(units, "Seconds", "s");
				AddUnits(units, "Siemens", "S");
				AddUnits(units, "Teslas", "T");
				AddUnits(units, "Volts", "V");
				AddUnits(units, "Watts", "W");
				AddUnits(units, "Webers", "Wb");

				HybridDictionary results = new HybridDictionary();
				results["logLevel"] = "all";
				results["listeners"] = listeners;
				results["units"] = units;
				return results;
			}
		}

		/// <summary>
		/// Stores one unit as a small dictionary with "name" and "abbreviation" keys. This is the
		/// same shape that the units loop in InitializeSettings expects from a configuration file.
		/// </summary>
		internal static void AddUnits(HybridDictionary unitsSection, string name, string abbreviation)
		{
			HybridDictionary unit = new HybridDictionary();
			unit["name"] = name;
			unit["abbreviation"] = abbreviation;
			unitsSection[name] = unit;
		}

		/// <summary>
		/// Runs the whole setup once per instance. It picks the settings source, checks and stores
		/// the path strings, loads units, builds the selector, then creates and configures the
		/// listeners. The selector is created only after the root field and the names exist,
		/// because it captures both.
		/// </summary>
		private void InitializeSettings(string root, string separator, string backup, bool reclaim)
		{
			// The lock is taken on a type object, so construction of any number of instances runs
			// one at a time while the configuration is being read.
			lock (typeof(Results))
			{
				m_criticalSection = new object();

				// GetConfig returns null when the section is absent. The section's "results" entry
				// holds the dictionary that the rest of this method reads.
				IDictionary resultSettings = (ConfigurationSettings.GetConfig("agilent.tmFramework.resultsManagement") as IDictionary);
				if (resultSettings != null)
				{
					resultSettings = (resultSettings["results"] as IDictionary);
				}

				// Falls back to the built-in defaults when there is no section, or when the
				// section has no "results" dictionary.
				if (resultSettings == null)
				{
					resultSettings = InitialConfigurationSettings;
				}

				// collect the root field
				m_rootField = ResultField.New("<Unknown>");
				m_rootField.SetValue(ModifiableResultFieldList.New());

				// collect the results settings
				string configuredRoot = null;
				string configuredSeparator = null;
				string configuredBackup = null;
				// A configured value replaces the argument only if the key exists and its value is
				// a string. A non-string value is read as null and leaves the argument in place.
				if (resultSettings.Contains("root")) {configuredRoot = (resultSettings["root"] as string);}
				if (resultSettings.Contains("separator")) {configuredSeparator = (resultSettings["separator"] as string);}
				if (resultSettings.Contains("backup")) {configuredBackup = (resultSettings["backup"] as string);}
				if (configuredRoot != null) {root = configuredRoot;}
				if (configuredSeparator != null) {separator = configuredSeparator;}
				if (configuredBackup != null) {backup = configuredBackup;}

				// check for invalid result name settings
				if (root == null) {throw new ArgumentNullException("root", ResMgr.ParsingStringArgumentIsNull);}
				if (separator == null) {throw new ArgumentNullException("separator", ResMgr.ParsingStringArgumentIsNull);}
				if (backup == null) {throw new ArgumentNullException("backup", ResMgr.ParsingStringArgumentIsNull);}
				root = root.Trim();
				separator = separator.Trim();
				backup = backup.Trim();
				if (root.Length <= 0) {throw new ArgumentException(ResMgr.ParsingStringArgumentIsEmpty, "root");}
				if (separator.Length <= 0) {throw new ArgumentException(ResMgr.ParsingStringArgumentIsEmpty, "separator");}
				if (backup.Length <= 0) {throw new ArgumentException(ResMgr.ParsingStringArgumentIsEmpty, "backup");}

				// collect the results settings
				m_names = new ResultNames(root, separator, backup);
				m_root = m_names.Root;
				m_separator = m_names.Separator;
				m_backup = m_names.Backup;

				// collect the units settings
				m_units = new UnitsTable();
				// A unit entry needs a dictionary value with a string "name" and a string
				// "abbreviation", or the shorter key "abbrev". Any entry missing one of these is
				// skipped.
				IDictionary units = (resultSettings["units"] as IDictionary);
				if (units != null)
				{
					foreach (DictionaryEntry entry in units)
					{
						try
						{
							// check the two required settings
							IDictionary unit = entry.Value as IDictionary;
							if (unit == null) {continue;}
							string name = (unit["name"] as string);
							if (name == null) {continue;}
							string abbreviation = (unit["abbreviation"] as string);
							// "abbreviation" wins when both keys are present. "abbrev" is read
							// only if the longer key is missing or not a string.
							if (abbreviation == null)
							{
								abbreviation = (unit["abbrev"] as string);
							}
							if (abbreviation == null) {continue;}

							// create the units
							try
							{
								// Any exception from UnitsTable.AddUnits is swallowed, so one
								// rejected unit does not stop the others from loading.
								m_units.AddUnits(name, abbreviation);
							}
							catch (Exception)
							{
							}
						}
						catch {}
					}
				}

				// collect the options
				m_reclaim = reclaim;

				// initialize the result status
				m_currentField = new ResultFieldSelector(m_root, m_separator, m_backup, m_rootField);

				// initialize listeners
				m_listeners = new ResultsListenerCollection();
				// Ids start at 1 for every new instance.
				m_nextId = 1;
				// Each listener entry is built inside its own try, and the bare catch swallows
				// everything, including the ConfigurationExceptions thrown below. A listener with
				// a missing type, an unknown type or no usable constructor is therefore skipped,
				// and construction carries on.
				IDictionary listeners = (resultSettings["listeners"] as IDictionary);
				if (listeners != null)
				{
					foreach (DictionaryEntry entry in listeners)
					{
						try
						{
							// retrieve the type of this listener
							IDictionary settings = entry.Value as IDictionary;
							if (settings == null) {continue;}
							string listenerType = null;
							if (settings.Contains("type"))
							{
								listenerType = (settings["type"] as string);
							}
							// The "type" setting is required and must contain more than
							// whitespace.
							if (listenerType == null || listenerType.Trim().Length == 0)
							{
								throw new System.Configuration.ConfigurationException(ResMgr.ConfigAttributeIsRequired("type"));
							}

							// retrieve the listener type
							Type type = Type.GetType(listenerType);
							if (type == null)
							{
								throw new System.Configuration.ConfigurationException(ResMgr.ConfigCouldNotFindType(listenerType));
							}

							// verify the type of derives from the base type
							if (!typeof(ResultsListener).IsAssignableFrom(type))
							{
								throw new System.Configuration.ConfigurationException(ResMgr.ConfigTypeIsNotResultsListener(listenerType));
							}

							// find the constructor to create the listener
							string initializeData = null;
							if (settings.Contains("initializeData"))
							{
								initializeData = (settings["initializeData"] as string);
							}
							ConstructorInfo constructor = null;
							if (initializeData == null)
							{
								constructor = type.GetConstructor(new Type[0]);
							}
							else
							{
								constructor = type.GetConstructor(new Type[] {typeof(string)});
							}
							if (constructor == null)
							{
								throw new System.Configuration.ConfigurationException(ResMgr.ConfigCoundNotFindConstructor(listenerType));
							}

							// create the listener
							ResultsListener listener = null;
							if (initializeData == null)
							{
								listener = (ResultsListener)constructor.Invoke(new object[0]);
							}
							else
							{
								listener = (ResultsListener)constructor.Invoke(new object[] {initializeData});
							}
							if (listener == null) {continue;}

							// properly configure the listener
							foreach (DictionaryEntry item in settings)
							{
								string itemKey = item.Key.ToString();
								if (itemKey == "type") {continue;}
								// An exact property match is tried first. If none is found, the
								// key is retried with its first letter upper-cased, so "logLevel"
								// maps to LogLevel. An empty key makes Substring throw, and the
								// outer catch then drops this listener.
								PropertyInfo propertyInfo = type.GetProperty(itemKey);
								if (propertyInfo == null)
								{
									string newItemKey = itemKey.Substring(0, 1).ToUpper() + itemKey.Remove(0, 1);
									propertyInfo = type.GetProperty(newItemKey);
									if (propertyInfo == null) {continue;}
								}
								try						
								{
									System.Type itemType = propertyInfo.PropertyType;
									// Convert.ChangeType converts the configured value to the
									// property's type, for example the string "true" to a bool. A
									// value that fails to convert or set leaves that property
									// unchanged without stopping the loop.
									propertyInfo.SetValue(listener, Convert.ChangeType(item.Value, itemType), null);
								}
								catch
								{
								}
							}

							// add the listener
							m_listeners.Add(listener);
						}
						catch { }
					}
				}
			}
		}
		#endregion

		#region Private Support Stuff
		private ResultField RootField
		{
			get {return m_rootField;}
		}
		private string RootFieldName
		{
			get {return m_rootField.Name;}
		}
		/// <summary>
		/// Returns the root's child list. If a scalar was stored on the root directly, for example
		/// by SetValue while no field was selected, the root is first turned back into a list. The
		/// old scalar is kept as a "Value" child. Clear and the indexer setter rely on this.
		/// </summary>
		private ModifiableResultFieldList RootFields
		{
			get
			{
				// return the list of fields in the root when it already exists
				ModifiableResultFieldList fields = (RootField.m_value as ModifiableResultFieldList);
				if (fields == null)
				{
					// convert the root field to result fields
					object oldValue = RootField.m_value;
					m_rootField.SetValue(ModifiableResultFieldList.New());

					// add the old value to the fields
					fields = (ModifiableResultFieldList)RootField.m_value;
					if (oldValue != null)
					{
						// The child's name comes from Names.Value, so it uses the same naming as
						// other value children.
						fields.AddValue(Names.Value, oldValue);
					}
				}
				// return the root's result fields list
				return fields;
			}
		}
		#endregion

		#region Selecting Current Result
		/// <summary>
		/// Null is rejected before the lock is taken. How the path is parsed, and whether it is
		/// relative or absolute, is decided by ResultFieldSelector.SelectField.
		/// </summary>
		public void SetCurrentField(string fieldPath)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			lock (m_criticalSection)
			{
				m_currentField.SelectField(fieldPath);
			}
		}

		/// <summary>
		/// Returns the selector's string form of the current path, read under the lock so it cannot
		/// see a half-updated selection.
		/// </summary>
		public string GetCurrentField()
		{
			string fieldPath;
			lock (m_criticalSection)
			{
				fieldPath = m_currentField.ToString();
			}
			return fieldPath;
		}

		public string CurrentField
		{
			get
			{
				string fieldPath;
				lock (m_criticalSection)
				{
					fieldPath = m_currentField.ToString();
				}
				return fieldPath;
			}

			// The setter takes the lock and then calls SetCurrentField, which takes it again.
			// Monitor locks are re-entrant on the same thread, so the nested lock does not block.
			set
			{
				if (value == null) {throw new System.ArgumentNullException("CurrentField");}
				lock (m_criticalSection)
				{
					SetCurrentField(value);
				}
			}
		}

		/// <summary>
		/// Index 0 always returns the root string. Indexes 1 through Count return the name of
		/// selector entry index - 1. Anything above Count returns an empty string. For the path
		/// /Test/Measurement, where Count is 2: 0 gives "/", 1 gives "Test", 2 gives "Measurement",
		/// and 3 gives "". A negative index throws, and the lock is released as the exception
		/// leaves.
		/// </summary>
		public string GetCurrentFieldName(int index)
		{
			string fieldName = string.Empty;
			lock (m_criticalSection)
			{
				if (index < 0) {throw new ArgumentOutOfRangeException("index", index, ResMgr.IndexLessThanZero);}

				// first slot is always the root
				if (index == 0)
				{
					fieldName = m_root;
				}
				else if (index > m_currentField.Count)
				{
					// index beyond current path
					fieldName = string.Empty;
				}
				else
				{
					// The selector can yield a null entry, which is reported as an empty name, the
					// same as an index past the end.
					ResultField field = m_currentField[index - 1];
					if (field == null)
					{
						// index beyond current path or current path is the root (path is 0 count)
						fieldName = string.Empty;
					}
					else
					{
						// normal case
						fieldName = field.m_name;
					}
				}
			}
			return fieldName;
		}
		#endregion

		#region Property functions
		public ResultNames Names
		{
			get {return m_names;}
		}
		public UnitsTable Units
		{
			get {return m_units;}
		}
		#endregion

		#region Adding a Result to Any Field
		/// <summary>
		/// Sets the value of the selected field. It replaces that field's value rather than
		/// appending a child, unlike AddValue. Significant digits must be between 0 and 99
		/// inclusive, and the prefix must be a defined SiPrefix.
		/// </summary>
		public void SetValue(double value, SiPrefix prefix, string units, int significantDigits)
		{
			// valid prefixes
			if (!System.Enum.IsDefined(typeof(SiPrefix), prefix))
			{
				throw new ArgumentOutOfRangeException("prefix", prefix, ResMgr.EnummerationIsNotValid(prefix.ToString(), "SiPrefix"));
			}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}

			lock (m_criticalSection)
			{
				// properly handle the case where the record field was not set and the normal Results was used
				ResultField field = m_currentField.GetField() ?? RootField;
				field.SetValue(value, prefix, units, significantDigits);
			}
		}

		/// <summary>
		/// Same rules as the double overload. The value is passed to ResultField.SetValue as a long
		/// plus a decade.
		/// </summary>
		public void SetValue(long value, int decade, SiPrefix prefix, string units, int significantDigits)
		{
			// valid prefixes
			if (!System.Enum.IsDefined(typeof(SiPrefix), prefix))
			{
				throw new ArgumentOutOfRangeException("prefix", prefix, ResMgr.EnummerationIsNotValid(prefix.ToString(), "SiPrefix"));
			}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}

			lock (m_criticalSection)
			{
				// properly handle the case where the record field was not set and the normal Results was used
				ResultField field = m_currentField.GetField() ?? RootField;
				field.SetValue(value, decade, prefix, units, significantDigits);
			}
		}

		/// <summary>
		/// Checks the integer format and the 0 to 99 digit range before writing to the selected
		/// field, or to the root when no field is selected.
		/// </summary>
		public void SetValue(long value, IntegerFormats formatChoice, int significantDigits)
		{
			// valid formats
			if (!System.Enum.IsDefined(typeof(IntegerFormats), formatChoice))
			{
				throw new ArgumentOutOfRangeException("formatChoice", formatChoice, ResMgr.EnummerationIsNotValid(formatChoice.ToString(), "IntegerFormats"));
			}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}
			lock (m_criticalSection)
			{
				// properly handle the case where the record field was not set and the normal Results was used
				ResultField field = m_currentField.GetField() ?? RootField;
				field.SetValue(value, formatChoice, significantDigits);
			}
		}

		/// <summary>
		/// Only the format is checked. A null string is passed on to ResultField.SetValue.
		/// </summary>
		public void SetValue(string value, StringFormats formatChoice)
		{
			// valid formats
			if (!System.Enum.IsDefined(typeof(StringFormats), formatChoice))
			{
				throw new ArgumentOutOfRangeException("formatChoice", formatChoice, ResMgr.EnummerationIsNotValid(formatChoice.ToString(), "StringFormats"));
			}
			lock (m_criticalSection)
			{
				// properly handle the case where the record field was not set and the normal Results was used
				ResultField field = m_currentField.GetField() ?? RootField;
				field.SetValue(value, formatChoice);
			}
		}

		public void SetValue(DateTime value)
		{
			lock (m_criticalSection)
			{
				// properly handle the case where the record field was not set and the normal Results was used
				ResultField field = m_currentField.GetField() ?? RootField;
				field.SetValue(value);
			}
		}

		/// <summary>
		/// No checks are made here. The decoration is passed through to ResultField.SetValue
		/// unchanged.
		/// </summary>
		public void SetValue(object value, Decorations decoration)
		{
			lock (m_criticalSection)
			{
				// properly handle the case where the record field was not set and the normal Results was used
				ResultField field = m_currentField.GetField() ?? RootField;
				field.SetValue(value, decoration);
			}
		}
		#endregion

		#region Basic Methods and Properties
		/// <summary>
		/// Resolves the path with FindField, which also reports the parent. A path that is not
		/// found returns quietly. A child is removed from its parent's list and from the selector,
		/// so the current path no longer runs through it. If the parent's value is not a list,
		/// nothing is removed.
		/// </summary>
		public void Remove(string fieldPath)
		{
			lock (m_criticalSection)
			{
				// get the field and its parent
				if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
				if (fieldPath.Length <= 0) {throw new ArgumentException(ResMgr.EmptyFieldInPath, "fieldPath");}
				ResultField parentField = null;
				ResultField field = m_currentField.FindField(fieldPath, out parentField);
				if (field == null)
				{
					// could not find the path - nothing to remove
					return;
				}

				// remove the field
				if (parentField != null)
				{
					// remove the field from its parent
					ModifiableResultFieldList fields = (parentField.m_value as ModifiableResultFieldList);
					if (fields != null)
					{
						fields.RemoveField(field, false);
						m_currentField.RemoveField(field);
					}
				}
				else if(field == m_rootField)
				{
					// remove all fields under the root
					m_rootField.SetValue(ModifiableResultFieldList.New());
					m_currentField.Clear();
				}
			}
		}

		/// <summary>
		/// Only checks and looks up the path. It returns false when the path is not found, whereas
		/// the indexer getter throws in that case.
		/// </summary>
		public bool Contains(string fieldPath)
		{
			bool found;
			lock (m_criticalSection)
			{
				if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
				if (fieldPath.Length <= 0) {throw new ArgumentException(ResMgr.EmptyFieldInPath, "fieldPath");}
				ResultField field = m_currentField.FindField(fieldPath);
				if (field == null)
				{
					// field does not exist
					found = false;
				}
				else
				{
					// field exists
					found = true;
				}
			}
			return found;
		}

		/// <summary>
		/// The current path string is captured before the root's children are cleared and is then
		/// selected again, so the selector is rebuilt against the emptied tree rather than left on
		/// removed nodes.
		/// </summary>
		public void Clear()
		{
			lock (m_criticalSection)
			{
				string currentFieldPath = m_currentField.ToString();
				RootFields.Clear(false);
				m_currentField.SelectField(currentFieldPath);
			}
		}

		/// <summary>
		/// Getter: a null or empty path is rejected, and a path that is not found throws
		/// ArgumentException.
		/// </summary>
		public ResultField this[string fieldPath]
		{
			get
			{
				if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
				if (fieldPath.Length <= 0) {throw new ArgumentException(ResMgr.EmptyFieldInPath, "fieldPath");}
				ResultField field;
				lock (m_criticalSection)
				{
					field = m_currentField.FindField(fieldPath);
					if (field == null) {throw new ArgumentException(ResMgr.PathNotFound, "fieldPath");}
				}
				return field;
			}
			// Setter: the path is not checked here. When GetField yields no field, the value is
			// appended as a "Value" child of the root instead of being stored at the path.
			// Otherwise it replaces the found field's Value.
			set
			{
				lock (m_criticalSection)
				{
					ResultField field = m_currentField.GetField(fieldPath);
					if (field == null)
					{
						RootFields.AddValue("Value", value);
					}
					else
					{
						field.Value = value;
					}
				}
			}
		}
		#endregion

		#region Opened Field Access
		/// <summary>
		/// Makes the selected field a container for later values. If it has no value, it gets an
		/// empty child list. If it already has a value, a new field with the same name is added
		/// under the same parent and selected. Repeated opens of "Test" therefore give separate
		/// Test entries and do not overwrite each other.
		/// </summary>
		public void OpenField(string fieldPath)
		{
			lock (m_criticalSection)
			{
				// try to select the desired field
				m_currentField.SelectField(fieldPath);

				// handle the case in which the field already has value(s)
				ResultField field = m_currentField.GetField();
				// The list is created in advance but is used only when the field is empty.
				ModifiableResultFieldList fields = ModifiableResultFieldList.New();
				if (field.m_value == null)
				{
					// set the fields into the existing field - making the fields the value
					field.SetValue(fields);
				}
				else
				{
					// save the parent field information
					string fieldName = field.Name;
					field = field.ParentField;

					// select the backup field and create another field there
					m_currentField.SelectField(Names.Backup);
					field = field.AddField(fieldName);
					m_currentField.SelectField(field);
				}
			}
		}
		#endregion

		#region Adding Stuff to the Current Field
		/// <summary>
		/// Each AddValue call appends a new "Value" child under the target field, so repeated calls
		/// build up a list of values instead of replacing one. The public AddCondition overloads
		/// pass an empty path to the same GetField call to target the selected field.
		/// </summary>
		public void AddValue(string fieldPath, object value)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			lock (m_criticalSection)
			{
				ResultField field = m_currentField.GetField(fieldPath);
				field = field.AddField("Value");
				field.Value = value;
			}
		}

		/// <summary>
		/// The prefix, the null path and the 0 to 99 digit range are checked before the lock is
		/// taken, so invalid input leaves the tree unchanged.
		/// </summary>
		public void AddValue(string fieldPath, double value, SiPrefix prefix, string units, int significantDigits)
		{
			// valid prefixes
			if (!System.Enum.IsDefined(typeof(SiPrefix), prefix))
			{
				throw new ArgumentOutOfRangeException("prefix", prefix, ResMgr.EnummerationIsNotValid(prefix.ToString(), "SiPrefix"));
			}
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}

			lock (m_criticalSection)
			{
				ResultField field = m_currentField.GetField(fieldPath);
				field = field.AddField("Value");
				field.SetValue(value, prefix, units, significantDigits);
			}
		}

		/// <summary>
		/// Same as the double overload, except that the value is a long scaled by a decade.
		/// </summary>
		public void AddValue(string fieldPath, long value, int decade, SiPrefix prefix, string units, int significantDigits)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			 if (!System.Enum.IsDefined(typeof(SiPrefix), prefix))
			{
				throw new ArgumentOutOfRangeException("prefix", prefix, ResMgr.EnummerationIsNotValid(prefix.ToString(), "SiPrefix"));
			}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}

			lock (m_criticalSection)
			{
				ResultField field = m_currentField.GetField(fieldPath);
				field = field.AddField("Value");
				field.SetValue(value, decade, prefix, units, significantDigits);
			}
		}

		/// <summary>
		/// Appends a "Value" child formatted according to the given integer format and digit count.
		/// </summary>
		public void AddValue(string fieldPath, long value, IntegerFormats formatChoice, int significantDigits)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			if (!System.Enum.IsDefined(typeof(IntegerFormats), formatChoice))
			{
				throw new ArgumentOutOfRangeException("formatChoice", formatChoice, ResMgr.EnummerationIsNotValid(formatChoice.ToString(), "IntegerFormats"));
			}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}

			lock (m_criticalSection)
			{
				ResultField field = m_currentField.GetField(fieldPath);
				field = field.AddField("Value");
				field.SetValue(value, formatChoice, significantDigits);
			}
		}

		/// <summary>
		/// Appends a "Value" child with a string value. Only the format choice is checked.
		/// </summary>
		public void AddValue(string fieldPath, string value, StringFormats formatChoice)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			if (!System.Enum.IsDefined(typeof(StringFormats), formatChoice))
			{
				throw new ArgumentOutOfRangeException("formatChoice", formatChoice, ResMgr.EnummerationIsNotValid(formatChoice.ToString(), "StringFormats"));
			}

			lock (m_criticalSection)
			{
				ResultField field = m_currentField.GetField(fieldPath);
				field = field.AddField("Value");
				field.SetValue(value, formatChoice);
			}
		}

		/// <summary>
		/// Appends a timestamp as a new "Value" child of the target field.
		/// </summary>
		public void AddValue(string fieldPath, DateTime value)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			lock (m_criticalSection)
			{
				ResultField field = m_currentField.GetField(fieldPath);
				field = field.AddField("Value");
				field.SetValue(value);
			}
		}

		/// <summary>
		/// The decoration is passed through without checks. The new "Value" child gets the value
		/// and the decoration.
		/// </summary>
		public void AddValue(string fieldPath, object value, Decorations decoration)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			lock (m_criticalSection)
			{
				ResultField field = m_currentField.GetField(fieldPath);
				field = field.AddField("Value");
				field.SetValue(value, decoration);
			}
		}

		/// <summary>
		/// Appends a "Value" child with units given as a string, with no prefix or digit count.
		/// </summary>
		public void AddValue(string fieldPath, object value, string units)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			lock (m_criticalSection)
			{
				ResultField field = m_currentField.GetField(fieldPath);
				field = field.AddField("Value");
				field.SetValue(value, units);
			}
		}
		#endregion

		#region Adding a Limits Check to the Current Field
		/// <summary>
		/// A NaN threshold is rejected, but infinities are allowed. The limits list is built before
		/// the lock is taken, so the lock is held only while the list is attached to the selected
		/// field.
		/// </summary>
		public void AddLimitsCheck(double threshold, ResultsThresholdComparison comparison, ResultsJudgment judgment)
		{
			if (Double.IsNaN(threshold)) {throw new ArgumentOutOfRangeException("threshold", threshold, ResMgr.ValueNotValidNumber);}
			if (!System.Enum.IsDefined(typeof(ResultsThresholdComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsThresholdComparison"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddLimitsCheck(fields, threshold, comparison, judgment);
			ResultField field;
			lock (m_criticalSection)
			 {
				field = m_currentField.GetField();
				AddLimitsFields(field, fields);
			}
		}
		
		/// <summary>
		/// Same as the unnamed overload, except that a "Name" field comes first in the list when
		/// the trimmed name is not blank.
		/// </summary>
		public void AddLimitsCheck(string name, double threshold, ResultsThresholdComparison comparison, ResultsJudgment judgment)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.LimitsNameIsNull);}
			if (Double.IsNaN(threshold)) {throw new ArgumentOutOfRangeException("threshold", threshold, ResMgr.ValueNotValidNumber);}
			if (!System.Enum.IsDefined(typeof(ResultsThresholdComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsThresholdComparison"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			AddLimitsCheck(fields, threshold, comparison, judgment);
			ResultField field;
			lock (m_criticalSection)
			 {
				field = m_currentField.GetField();
				AddLimitsFields(field, fields);
			}
		}

		/// <summary>
		/// Range form. NaN is rejected for either bound. The order of minimum and maximum is not
		/// checked, and no Normalized block is added, because the check is already in
		/// minimum/maximum form.
		/// </summary>
		public void AddLimitsCheck(double minimum, double maximum, ResultsComparison comparison, ResultsJudgment judgment)
		{
			if (Double.IsNaN(minimum)) {throw new ArgumentOutOfRangeException("minimum", minimum, ResMgr.ValueNotValidNumber);}
			if (Double.IsNaN(maximum)) {throw new ArgumentOutOfRangeException("maximum", maximum, ResMgr.ValueNotValidNumber);}
			if (!System.Enum.IsDefined(typeof(ResultsComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsComparison"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddLimitsCheck(fields, minimum, maximum, comparison, judgment);
			ResultField field;
			lock (m_criticalSection)
			 {
				field = m_currentField.GetField();
				AddLimitsFields(field, fields);
			}
		}
		
		public void AddLimitsCheck(string name, double minimum, double maximum, ResultsComparison comparison, ResultsJudgment judgment)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.LimitsNameIsNull);}
			if (Double.IsNaN(minimum)) {throw new ArgumentOutOfRangeException("minimum", minimum, ResMgr.ValueNotValidNumber);}
			if (Double.IsNaN(maximum)) {throw new ArgumentOutOfRangeException("maximum", maximum, ResMgr.ValueNotValidNumber);}
			if (!System.Enum.IsDefined(typeof(ResultsComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsComparison"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			AddLimitsCheck(fields, minimum, maximum, comparison, judgment);
			ResultField field;
			lock (m_criticalSection)
			 {
				field = m_currentField.GetField();
				AddLimitsFields(field, fields);
			}
		}

		/// <summary>
		/// Nominal-and-tolerance form. All three numbers must be other than NaN. The helper adds a
		/// Normalized block holding the computed bounds.
		/// </summary>
		public void AddLimitsCheck(double nominal, double minusTolerance, double plusTolerance, ResultsComparison comparison, ResultsJudgment judgment)
		{
			if (Double.IsNaN(nominal)) {throw new ArgumentOutOfRangeException("nominal", nominal, ResMgr.ValueNotValidNumber);}
			if (Double.IsNaN(minusTolerance)) {throw new ArgumentOutOfRangeException("minusTolerance", minusTolerance, ResMgr.ValueNotValidNumber);}
			if (Double.IsNaN(plusTolerance)) {throw new ArgumentOutOfRangeException("plusTolerance", plusTolerance, ResMgr.ValueNotValidNumber);}
			if (!System.Enum.IsDefined(typeof(ResultsComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsComparison"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddLimitsCheck(fields, nominal, minusTolerance, plusTolerance, comparison, judgment);
			ResultField field;
			lock (m_criticalSection)
			 {
				field = m_currentField.GetField();
				AddLimitsFields(field, fields);
			}
		}
		
		/// <summary>
		/// Named nominal-and-tolerance form. The name is added first, then the same fields as the
		/// unnamed overload.
		/// </summary>
		public void AddLimitsCheck(string name, double nominal, double minusTolerance, double plusTolerance, ResultsComparison comparison, ResultsJudgment judgment)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.LimitsNameIsNull);}
			if (Double.IsNaN(nominal)) {throw new ArgumentOutOfRangeException("nominal", nominal, ResMgr.ValueNotValidNumber);}
			if (Double.IsNaN(minusTolerance)) {throw new ArgumentOutOfRangeException("minusTolerance", minusTolerance, ResMgr.ValueNotValidNumber);}
			if (Double.IsNaN(plusTolerance)) {throw new ArgumentOutOfRangeException("plusTolerance", plusTolerance, ResMgr.ValueNotValidNumber);}
			if (!System.Enum.IsDefined(typeof(ResultsComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsComparison"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			AddLimitsCheck(fields, nominal, minusTolerance, plusTolerance, comparison, judgment);
			ResultField field;
			lock (m_criticalSection)
			 {
				field = m_currentField.GetField();
				AddLimitsFields(field, fields);
			}
		}

		/// <summary>
		/// Integer threshold form. No NaN check is needed for longs, so only the two enums are
		/// checked here.
		/// </summary>
		public void AddLimitsCheck(long threshold, ResultsThresholdComparison comparison, ResultsJudgment judgment)
		{
			if (!System.Enum.IsDefined(typeof(ResultsThresholdComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsThresholdComparison"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddLimitsCheck(fields, threshold, comparison, judgment);
			ResultField field;
			lock (m_criticalSection)
			 {
				field = m_currentField.GetField();
				AddLimitsFields(field, fields);
			}
		}

		public void AddLimitsCheck(string name, long threshold, ResultsThresholdComparison comparison, ResultsJudgment judgment)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.LimitsNameIsNull);}
			if (!System.Enum.IsDefined(typeof(ResultsThresholdComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsThresholdComparison"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			AddLimitsCheck(fields, threshold, comparison, judgment);
			ResultField field;
			lock (m_criticalSection)
			 {
				field = m_currentField.GetField();
				AddLimitsFields(field, fields);
			}
		}

		/// <summary>
		/// Only the comparison is checked here. The helper checks the judgment before it adds any
		/// fields.
		/// </summary>
		public void AddLimitsCheck(long minimum, long maximum, ResultsComparison comparison, ResultsJudgment judgment)
		{
			if (!System.Enum.IsDefined(typeof(ResultsComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsComparison"));
			}
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddLimitsCheck(fields, minimum, maximum, comparison, judgment);
			ResultField field;
			lock (m_criticalSection)
			 {
				field = m_currentField.GetField();
				AddLimitsFields(field, fields);
			}
		}
		
		/// <summary>
		/// Named integer range form. The limits list is built outside the lock as in the other
		/// overloads.
		/// </summary>
		public void AddLimitsCheck(string name, long minimum, long maximum, ResultsComparison comparison, ResultsJudgment judgment)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.LimitsNameIsNull);}
			if (!System.Enum.IsDefined(typeof(ResultsComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsComparison"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			AddLimitsCheck(fields, minimum, maximum, comparison, judgment);
			ResultField field;
			lock (m_criticalSection)
			 {
				field = m_currentField.GetField();
				AddLimitsFields(field, fields);
			}
		}

		/// <summary>
		/// Integer nominal-and-tolerance form. The helper clamps the computed bounds to the long
		/// range.
		/// </summary>
		public void AddLimitsCheck(long nominal, long minusTolerance, long plusTolerance, ResultsComparison comparison, ResultsJudgment judgment)
		{
			if (!System.Enum.IsDefined(typeof(ResultsComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsComparison"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddLimitsCheck(fields, nominal, minusTolerance, plusTolerance, comparison, judgment);
			ResultField field;
			lock (m_criticalSection)
			 {
				field = m_currentField.GetField();
				AddLimitsFields(field, fields);
			}
		}
		
		/// <summary>
		/// Named integer nominal-and-tolerance form. It has the same checks as the unnamed version,
		/// plus a null check on the name.
		/// </summary>
		public void AddLimitsCheck(string name, long nominal, long minusTolerance, long plusTolerance, ResultsComparison comparison, ResultsJudgment judgment)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.LimitsNameIsNull);}
			if (!System.Enum.IsDefined(typeof(ResultsComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsComparison"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			AddLimitsCheck(fields, nominal, minusTolerance, plusTolerance, comparison, judgment);
			ResultField field;
			lock (m_criticalSection)
			 {
				field = m_currentField.GetField();
				AddLimitsFields(field, fields);
			}
		}

		/// <summary>
		/// String-pattern form. It stores Pattern, Comparison and Judgment with no Normalized
		/// block, because a pattern has no numeric bounds.
		/// </summary>
		public void AddLimitsCheck(string pattern, ResultsStringComparison comparison, ResultsJudgment judgment)
		{
			if (pattern == null) {throw new ArgumentNullException("pattern", ResMgr.PatternIsNull);}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsStringComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsStringComparison"));
			}
			ResultField field;
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			field = ResultField.RawPerformanceNew("Pattern", pattern);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Comparison", comparison);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			fields.Add(field);
			ResultField f;
			lock (m_criticalSection)
			 {
				f = m_currentField.GetField();
				AddLimitsFields(f, fields);
			}
		}

		/// <summary>
		/// Named string-pattern form. Name, if not blank, comes before Pattern.
		/// </summary>
		public void AddLimitsCheck(string name, string pattern, ResultsStringComparison comparison, ResultsJudgment judgment)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.LimitsNameIsNull);}
			if (pattern == null) {throw new ArgumentNullException("pattern", ResMgr.PatternIsNull);}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsStringComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsStringComparison"));
			}
			ResultField field;
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			field = ResultField.RawPerformanceNew("Pattern", pattern);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Comparison", comparison);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			fields.Add(field);
			ResultField f;
			lock (m_criticalSection)
			 {
				f = m_currentField.GetField();
				AddLimitsFields(f, fields);
			}
		}
		
		/// <summary>
		/// Records only a name and a judgment on the selected field, with no bounds or pattern.
		/// </summary>
		public void AddLimitsCheck(string name, ResultsJudgment judgment)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.LimitsNameIsNull);}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ResultField field;
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			fields.Add(field);
			ResultField f;
			lock (m_criticalSection)
			 {
				f = m_currentField.GetField();
				AddLimitsFields(f, fields);
			}
		}

		/// <summary>
		/// Same as the public name-and-judgment overload, but it targets the field at fieldPath
		/// instead of the selected field.
		/// </summary>
		internal void AddLimitsCheck(string fieldPath, string name, ResultsJudgment judgment)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			if (name == null) {throw new ArgumentNullException("name", ResMgr.LimitsNameIsNull);}
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ResultField field;
			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			fields.Add(field);
			ResultField f;
			lock (m_criticalSection)
			 {
				f = m_currentField.GetField(fieldPath);
				AddLimitsFields(f, fields);
			}
		}

		/// <summary>
		/// A null name adds nothing. The name is trimmed, and a blank name adds no "Name" field, so
		/// "  " gives a list without Name.
		/// </summary>
		private void AddName(ModifiableResultFieldList fields, string name)
		{
			if (name != null)
			{
				name = name.Trim();
				if (name.Length > 0)
				{
					ResultField field = ResultField.RawPerformanceNew("Name", name);
					fields.Add(field);
				}
			}
		}

		/// <summary>
		/// Records the threshold as given, then adds a Normalized list that restates it as Minimum,
		/// Maximum and Comparison with open ends at the double limits. For example, GreaterThan 5
		/// gives Minimum 5, Maximum double.MaxValue and InsideMinExclusiveMaxInclusive. NotEqual 5
		/// gives Minimum 5, Maximum 5 and OutsideMinExclusiveMaxExclusive.
		/// </summary>
		private void AddLimitsCheck(ModifiableResultFieldList fields, double threshold, ResultsThresholdComparison comparison, ResultsJudgment judgment)
		{
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsThresholdComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsThresholdComparison"));
			}
			ResultField field = ResultField.RawPerformanceNew("Threshold", threshold);
			fields.Add(field); 
			field = ResultField.RawPerformanceNew("Comparison", comparison);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			fields.Add(field);
			ModifiableResultFieldList normalized = ModifiableResultFieldList.New();
			// A comparison matched by no case would leave Normalized holding only Judgment.
			switch (comparison)
			{
				case ResultsThresholdComparison.LessThan:
					field = ResultField.RawPerformanceNew("Maximum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Minimum", double.MinValue);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Comparison", ResultsComparison.InsideMinInclusiveMaxExclusive);
					normalized.Add(field);
					break;
				case ResultsThresholdComparison.LessThanOrEqual:
					field = ResultField.RawPerformanceNew("Maximum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Minimum", double.MinValue);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Comparison", ResultsComparison.Inclusive);
					normalized.Add(field);
					break;
				case ResultsThresholdComparison.Equal:
					field = ResultField.RawPerformanceNew("Minimum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Maximum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Comparison", ResultsComparison.Inclusive);
					normalized.Add(field);
					break;
				case ResultsThresholdComparison.NotEqual:
					field = ResultField.RawPerformanceNew("Minimum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Maximum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Comparison", ResultsComparison.OutsideMinExclusiveMaxExclusive);
					normalized.Add(field);
					break;
				case ResultsThresholdComparison.GreaterThanOrEqual:
					field = ResultField.RawPerformanceNew("Minimum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Maximum", double.MaxValue);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Comparison", ResultsComparison.Inclusive);
					normalized.Add(field);
					break;
				case ResultsThresholdComparison.GreaterThan:
					field = ResultField.RawPerformanceNew("Minimum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Maximum", double.MaxValue);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Comparison", ResultsComparison.InsideMinExclusiveMaxInclusive);
					normalized.Add(field);
					break;
			}
			// The judgment is repeated inside Normalized, so a reader of the Normalized list alone
			// has it.
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			normalized.Add(field);
			field = ResultField.RawPerformanceNew("Normalized", normalized);
			fields.Add(field);
		}
		
		/// <summary>
		/// Range form. It stores Minimum, Maximum, Comparison and Judgment in that order, with no
		/// Normalized block.
		/// </summary>
		private void AddLimitsCheck(ModifiableResultFieldList fields, double minimum, double maximum, ResultsComparison comparison, ResultsJudgment judgment)
		{
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsComparison"));
			}
			ResultField field = ResultField.RawPerformanceNew("Minimum", minimum);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Maximum", maximum);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Comparison", comparison);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			fields.Add(field);
		}
		
		/// <summary>
		/// Normalized holds Maximum = nominal + plusTolerance and Minimum = nominal -
		/// minusTolerance. For example, nominal 10, minus 0.5 and plus 1 give Minimum 9.5 and
		/// Maximum 11. The comparison is not copied into Normalized. Double arithmetic turns
		/// out-of-range sums into infinities rather than wrapping.
		/// </summary>
		private void AddLimitsCheck(ModifiableResultFieldList fields, double nominal, double minusTolerance, double plusTolerance, ResultsComparison comparison, ResultsJudgment judgment)
		{
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsComparison"));
			}
			ResultField field = ResultField.RawPerformanceNew("Nominal", nominal);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("MinusTolerance", minusTolerance);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("PlusTolerance", plusTolerance);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Comparison", comparison);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			fields.Add(field);
			ModifiableResultFieldList normalized = ModifiableResultFieldList.New();
			field = ResultField.RawPerformanceNew("Maximum", nominal + plusTolerance);
			normalized.Add(field);
			field = ResultField.RawPerformanceNew("Minimum", nominal - minusTolerance);
			normalized.Add(field);
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			normalized.Add(field);
			field = ResultField.RawPerformanceNew("Normalized", normalized);
			fields.Add(field);
		}
		
		/// <summary>
		/// Integer version of the threshold normalization. It uses the same case table, with the
		/// unbounded side filled by the constant each case names.
		/// </summary>
		private void AddLimitsCheck(ModifiableResultFieldList fields, long threshold, ResultsThresholdComparison comparison, ResultsJudgment judgment)
		{
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsThresholdComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsThresholdComparison"));
			}
			ResultField field = ResultField.RawPerformanceNew("Threshold", threshold);
			fields.Add(field); 
			field = ResultField.RawPerformanceNew("Comparison", comparison);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			fields.Add(field);
			ModifiableResultFieldList normalized = ModifiableResultFieldList.New();
			switch (comparison)
			{
				case ResultsThresholdComparison.LessThan:
					field = ResultField.RawPerformanceNew("Maximum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Minimum", int.MinValue);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Comparison", ResultsComparison.InsideMinInclusiveMaxExclusive);
					normalized.Add(field);
					break;
				case ResultsThresholdComparison.LessThanOrEqual:
					field = ResultField.RawPerformanceNew("Maximum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Minimum", int.MinValue);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Comparison", ResultsComparison.Inclusive);
					normalized.Add(field);
					break;
				case ResultsThresholdComparison.Equal:
					field = ResultField.RawPerformanceNew("Minimum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Maximum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Comparison", ResultsComparison.Inclusive);
					normalized.Add(field);
					break;
				case ResultsThresholdComparison.NotEqual:
					field = ResultField.RawPerformanceNew("Minimum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Maximum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Comparison", ResultsComparison.OutsideMinExclusiveMaxExclusive);
					normalized.Add(field);
					break;
				case ResultsThresholdComparison.GreaterThanOrEqual:
					field = ResultField.RawPerformanceNew("Minimum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Maximum", int.MaxValue);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Comparison", ResultsComparison.Inclusive);
					normalized.Add(field);
					break;
				case ResultsThresholdComparison.GreaterThan:
					field = ResultField.RawPerformanceNew("Minimum", threshold);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Maximum", int.MaxValue);
					normalized.Add(field);
					field = ResultField.RawPerformanceNew("Comparison", ResultsComparison.InsideMinExclusiveMaxInclusive);
					normalized.Add(field);
					break;
			}
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			normalized.Add(field);
			field = ResultField.RawPerformanceNew("Normalized", normalized);
			fields.Add(field);
		}
		
		/// <summary>
		/// Integer range form. It stores the four fields as given, with no Normalized block.
		/// </summary>
		private void AddLimitsCheck(ModifiableResultFieldList fields, long minimum, long maximum, ResultsComparison comparison, ResultsJudgment judgment)
		{
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsComparison"));
			}
			ResultField field = ResultField.RawPerformanceNew("Minimum", minimum);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Maximum", maximum);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Comparison", comparison);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			fields.Add(field);
		}
		
		/// <summary>
		/// Integer tolerance form. The bounds are computed with SafeAdd and SafeSubtract, so they
		/// clamp instead of wrapping. For example, nominal long.MaxValue - 1 with plus 5 gives
		/// Maximum long.MaxValue.
		/// </summary>
		private void AddLimitsCheck(ModifiableResultFieldList fields, long nominal, long minusTolerance, long plusTolerance, ResultsComparison comparison, ResultsJudgment judgment)
		{
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			if (!System.Enum.IsDefined(typeof(ResultsComparison), comparison))
			{
				throw new ArgumentOutOfRangeException("comparison", comparison, ResMgr.EnummerationIsNotValid(comparison.ToString(), "ResultsComparison"));
			}
			ResultField field = ResultField.RawPerformanceNew("Nominal", nominal);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("MinusTolerance", minusTolerance);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("PlusTolerance", plusTolerance);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Comparison", comparison);
			fields.Add(field);
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			fields.Add(field);
			ModifiableResultFieldList normalized = ModifiableResultFieldList.New();
			field = ResultField.RawPerformanceNew("Maximum", SafeAdd(nominal, plusTolerance));
			normalized.Add(field);
			field = ResultField.RawPerformanceNew("Minimum", SafeSubtract(nominal, minusTolerance));
			normalized.Add(field);
			field = ResultField.RawPerformanceNew("Judgment", judgment);
			normalized.Add(field);
			field = ResultField.RawPerformanceNew("Normalized", normalized);
			fields.Add(field);
		}

		/// <summary>
		/// Decimal holds any sum of two longs exactly, so the sum is clamped into the long range
		/// before converting. For example, long.MaxValue + 1 gives 9223372036854775808 as a
		/// decimal, which is above long.MaxValue, so long.MaxValue is returned.
		/// </summary>
		private long SafeAdd(long left, long right)
		{
			long value = 0;
			decimal interim = decimal.Add(left, right);
			if (interim < long.MinValue)
			{
				value = long.MinValue;
			}
			else if (interim > long.MaxValue)
			{
				value = long.MaxValue;
			}
			else
			{
				value = decimal.ToInt64(interim);
			}
			return value;
		}

		/// <summary>
		/// Uses the same clamping as SafeAdd. For example, long.MinValue - 1 is below long.MinValue
		/// and returns long.MinValue, and 0 - 5 returns -5.
		/// </summary>
		private long SafeSubtract(long left, long right)
		{
			long value = 0;
			decimal interim = decimal.Subtract(left, right);
			if (interim < long.MinValue)
			{
				value = long.MinValue;
			}
			else if (interim > long.MaxValue)
			{
				value = long.MaxValue;
			}
			else
			{
				value = decimal.ToInt64(interim);
			}
			return value;
		}

		/// <summary>
		/// Callers hold the lock. If the target is itself a "Limits" field with no value, the list
		/// goes into it. If that "Limits" field already has a value, a new "Limits" sibling is
		/// added under its parent. Any other field gets a new "Limits" child. The name test
		/// compares references, so it matches only when Name is the same string instance as the
		/// literal.
		/// </summary>
		private void AddLimitsFields(ResultField field, ModifiableResultFieldList fields)
		{
			if (object.ReferenceEquals("Limits", field.Name))
			{
				if (field.m_value != null)
				{
					// save the parent field information
					field = field.ParentField;
					field = field.AddField("Limits");
				}
			}
			else
			{
				field = field.AddField("Limits");
			}
			// SetValue stores the whole prepared list as the value of the chosen "Limits" field.
			field.SetValue(fields);
		}
		#endregion

		#region Adding a Condition to the Current Field
		/// <summary>
		/// Passes an empty path so the condition is attached to the selected field.
		/// </summary>
		public void AddCondition(string name, object value)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.ConditionNameIsNull);}
			AddCondition(string.Empty, name, value);
		}

		/// <summary>
		/// Builds a condition list of "Name" (if not blank) and "Value", then attaches it through
		/// AddConditionFields under the lock. The Value field is created empty and then assigned
		/// through its Value property.
		/// </summary>
		internal void AddCondition(string fieldPath, string name, object value)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			if (name == null) {throw new ArgumentNullException("name", ResMgr.ConditionNameIsNull);}

			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			ResultField field = ResultField.RawPerformanceNew("Value", null);
			field.Value = value;
			fields.Add(field);
			ResultField f;
			lock (m_criticalSection)
			 {
				f = m_currentField.GetField(fieldPath);
				AddConditionFields(f, fields);
			}
		}

		/// <summary>
		/// Checks the prefix and the 0 to 99 digit range, then uses the internal overload with an
		/// empty path, which targets the selected field.
		/// </summary>
		public void AddCondition(string name, double value, SiPrefix prefix, string units, int significantDigits)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.ConditionNameIsNull);}
			if (!System.Enum.IsDefined(typeof(SiPrefix), prefix))
			{
				throw new ArgumentOutOfRangeException("prefix", prefix, ResMgr.EnummerationIsNotValid(prefix.ToString(), "SiPrefix"));
			}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}
			AddCondition(string.Empty, name, value, prefix, units, significantDigits);			
		}

		/// <summary>
		/// This overload checks only that significantDigits is not negative. Its public wrapper
		/// also enforces the upper bound of 99.
		/// </summary>
		internal void AddCondition(string fieldPath, string name, double value, SiPrefix prefix, string units, int significantDigits)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			if (name == null) {throw new ArgumentNullException("name", ResMgr.ConditionNameIsNull);}
			if (!System.Enum.IsDefined(typeof(SiPrefix), prefix))
			{
				throw new ArgumentOutOfRangeException("prefix", prefix, ResMgr.EnummerationIsNotValid(prefix.ToString(), "SiPrefix"));
			}
			if (significantDigits < 0)
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}

			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			ResultField field = ResultField.RawPerformanceNew("Value", null);
			field.SetValue(value, prefix, units, significantDigits);
			fields.Add(field);
			ResultField f;
			lock (m_criticalSection)
			{
				f = m_currentField.GetField(fieldPath);
				AddConditionFields(f, fields);
			}
		}

		/// <summary>
		/// Checks the prefix and the digit range, then forwards with an empty path so the selected
		/// field receives the condition.
		/// </summary>
		public void AddCondition(string name, long value, int decade, SiPrefix prefix, string units, int significantDigits)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.ConditionNameIsNull);}
			if (!System.Enum.IsDefined(typeof(SiPrefix), prefix))
			{
				throw new ArgumentOutOfRangeException("prefix", prefix, ResMgr.EnummerationIsNotValid(prefix.ToString(), "SiPrefix"));
			}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}
			AddCondition(string.Empty, name, value, decade, prefix, units, significantDigits);			
		}

		/// <summary>
		/// Builds Name and Value fields outside the lock, then attaches them as a "Condition" list
		/// under the resolved field.
		/// </summary>
		internal void AddCondition(string fieldPath, string name, long value, int decade, SiPrefix prefix, string units, int significantDigits)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			if (name == null) {throw new ArgumentNullException("name", ResMgr.ConditionNameIsNull);}
			if (!System.Enum.IsDefined(typeof(SiPrefix), prefix))
			{
				throw new ArgumentOutOfRangeException("prefix", prefix, ResMgr.EnummerationIsNotValid(prefix.ToString(), "SiPrefix"));
			}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}

			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			ResultField field = ResultField.RawPerformanceNew("Value", null);
			field.SetValue(value, decade, prefix, units, significantDigits);
			fields.Add(field);
			ResultField f;
			lock (m_criticalSection)
			{
				f = m_currentField.GetField(fieldPath);
				AddConditionFields(f, fields);
			}
		}

		/// <summary>
		/// Checks the format and the digit range, then forwards with an empty path to the internal
		/// overload.
		/// </summary>
		public void AddCondition(string name, long value, IntegerFormats formatChoice, int significantDigits)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.ConditionNameIsNull);}
			if (!System.Enum.IsDefined(typeof(IntegerFormats), formatChoice))
			{
				throw new ArgumentOutOfRangeException("formatChoice", formatChoice, ResMgr.EnummerationIsNotValid(formatChoice.ToString(), "IntegerFormats"));
			}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}
			AddCondition(string.Empty, name, value, formatChoice, significantDigits);
		}

		/// <summary>
		/// Checks only the string format, then forwards with an empty path to the internal
		/// overload.
		/// </summary>
		public void AddCondition(string name, string value, StringFormats formatChoice)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.ConditionNameIsNull);}
			if (!System.Enum.IsDefined(typeof(StringFormats), formatChoice))
			{
				throw new ArgumentOutOfRangeException("formatChoice", formatChoice, ResMgr.EnummerationIsNotValid(formatChoice.ToString(), "StringFormats"));
			}
			AddCondition(string.Empty, name, value, formatChoice);
		}

		/// <summary>
		/// Formats the value as an integer with the given format and digit count before attaching
		/// it.
		/// </summary>
		internal void AddCondition(string fieldPath, string name, long value, IntegerFormats formatChoice, int significantDigits)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			if (name == null) {throw new ArgumentNullException("name", ResMgr.ConditionNameIsNull);}
			if (!System.Enum.IsDefined(typeof(IntegerFormats), formatChoice))
			{
				throw new ArgumentOutOfRangeException("formatChoice", formatChoice, ResMgr.EnummerationIsNotValid(formatChoice.ToString(), "IntegerFormats"));
			}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}

			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			ResultField field = ResultField.RawPerformanceNew("Value", null);
			field.SetValue(value, formatChoice, significantDigits);
			fields.Add(field);
			ResultField f;
			lock (m_criticalSection)
			{
				f = m_currentField.GetField(fieldPath);
				AddConditionFields(f, fields);
			}
		}

		/// <summary>
		/// Stores a string condition value. A null value string is passed on to
		/// ResultField.SetValue.
		/// </summary>
		internal void AddCondition(string fieldPath, string name, string value, StringFormats formatChoice)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}
			if (name == null) {throw new ArgumentNullException("name", ResMgr.ConditionNameIsNull);}
			if (!System.Enum.IsDefined(typeof(StringFormats), formatChoice))
			{
				throw new ArgumentOutOfRangeException("formatChoice", formatChoice, ResMgr.EnummerationIsNotValid(formatChoice.ToString(), "StringFormats"));
			}

			ModifiableResultFieldList fields = ModifiableResultFieldList.New();
			AddName(fields, name);
			ResultField field = ResultField.RawPerformanceNew("Value", null);
			field.SetValue(value, formatChoice);
			fields.Add(field);
			ResultField f;
			lock (m_criticalSection)
			{
				f = m_currentField.GetField(fieldPath);
				AddConditionFields(f, fields);
			}
		}

		/// <summary>
		/// Works the same way as AddLimitsFields, but for "Condition" fields. An empty "Condition"
		/// target is filled, a filled one gets a new sibling, and any other field gets a new
		/// "Condition" child. Callers hold the lock.
		/// </summary>
		private void AddConditionFields(ResultField field, ModifiableResultFieldList fields)
		{
			if (object.ReferenceEquals("Condition", field.Name))
			{
				if (field.m_value != null)
				{
					// save the parent field information
					field = field.ParentField;
					field = field.AddField("Condition");
				}
			}
			else
			{
				field = field.AddField("Condition");
			}
			field.SetValue(fields);
		}
		#endregion
		
		#region Opening a Record of any Kind
		/// <summary>
		/// The kind is trimmed and then selected as a path, so it is read with the same path rules
		/// as SetCurrentField. A blank kind is rejected.
		/// </summary>
		public void OpenRecord(string recordKind)
		{
			if (recordKind == null) {throw new ArgumentNullException("recordKind", ResMgr.RecordKindIsNull);}
			recordKind = recordKind.Trim();
			if (recordKind.Length <= 0) {throw new ArgumentException(ResMgr.RecordKindIsEmpty, "recordKind");}
			lock (m_criticalSection)
			{
				m_currentField.SelectField(recordKind);
			}
		}

		/// <summary>
		/// Builds a detached "Measurement" field holding Name (if not blank) and Value, then
		/// selects that field object directly. Later limits checks and conditions then attach under
		/// it.
		/// </summary>
		public void OpenMeasurementRecord(string reportingName, double measuredValue, SiPrefix prefix, string units, int significantDigits)
		{
			if (reportingName == null) {throw new ArgumentNullException("reportingName", ResMgr.MeasurementReportingNameIsNull);}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}
			lock (m_criticalSection)
			{
				ModifiableResultFieldList fields = ModifiableResultFieldList.New();
				AddName(fields, reportingName);
				ResultField field = ResultField.RawPerformanceNew("Value", null);
				field.SetValue(measuredValue, prefix, units, significantDigits);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("Measurement", fields);
				m_currentField.SelectField(field);
			}
		}

		/// <summary>
		/// Long-with-decade version. The prefix is not checked here before it is passed to the
		/// Value field.
		/// </summary>
		public void OpenMeasurementRecord(string reportingName, long measuredValue, int decade, SiPrefix prefix, string units, int significantDigits)
		{
			if (reportingName == null) {throw new ArgumentNullException("reportingName", ResMgr.MeasurementReportingNameIsNull);}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}
			lock (m_criticalSection)
			{
				ModifiableResultFieldList fields = ModifiableResultFieldList.New();
				AddName(fields, reportingName);
				ResultField field = ResultField.RawPerformanceNew("Value", null);
				field.SetValue(measuredValue, decade, prefix, units, significantDigits);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("Measurement", fields);
				m_currentField.SelectField(field);
			}
		}

		/// <summary>
		/// Integer-format version. It checks the format and the digit range before building the
		/// Measurement field.
		/// </summary>
		public void OpenMeasurementRecord(string reportingName, long measuredValue, IntegerFormats formatChoice, int significantDigits)
		{
			if (reportingName == null) {throw new ArgumentNullException("reportingName", ResMgr.MeasurementReportingNameIsNull);}
			if (!System.Enum.IsDefined(typeof(IntegerFormats), formatChoice))
			{
				throw new ArgumentOutOfRangeException("formatChoice", formatChoice, ResMgr.EnummerationIsNotValid(formatChoice.ToString(), "IntegerFormats"));
			}
			if ((significantDigits < 0) || (significantDigits > 99))
			{
				throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
			}
			lock (m_criticalSection)
			{
				ModifiableResultFieldList fields = ModifiableResultFieldList.New();
				AddName(fields, reportingName);
				ResultField field = ResultField.RawPerformanceNew("Value", null);
				field.SetValue(measuredValue, formatChoice, significantDigits);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("Measurement", fields);
				m_currentField.SelectField(field);
			}
		}

		/// <summary>
		/// String version. Only the format is checked, and a null measured value is passed on to
		/// the Value field.
		/// </summary>
		public void OpenMeasurementRecord(string reportingName, string measuredValue, StringFormats formatChoice)
		{
			if (reportingName == null) {throw new ArgumentNullException("reportingName", ResMgr.MeasurementReportingNameIsNull);}
			if (!System.Enum.IsDefined(typeof(StringFormats), formatChoice))
			{
				throw new ArgumentOutOfRangeException("formatChoice", formatChoice, ResMgr.EnummerationIsNotValid(formatChoice.ToString(), "StringFormats"));
			}
			lock (m_criticalSection)
			{
				ModifiableResultFieldList fields = ModifiableResultFieldList.New();
				AddName(fields, reportingName);
				ResultField field = ResultField.RawPerformanceNew("Value", null);
				field.SetValue(measuredValue, formatChoice);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("Measurement", fields);
				m_currentField.SelectField(field);
			}
		}
		#endregion

		#region Opening a Start/End Record (test, sequence, kind)
		/// <summary>
		/// Builds a "Start" field with Kind, Name (if not blank) and Id, selects it, and returns
		/// the same number as a ResultsRecordId. Matching OpenEnd...Record calls can carry that id.
		/// The name must not be null, but the kind is not checked.
		/// </summary>
		public ResultsRecordId OpenStartRecord(string kind, string name)
		{
			if (name == null) {throw new ArgumentNullException("name", ResMgr.RecordNameIsNull);}
			ModifiableResultFieldList fields;
			ResultField field;
			ResultsRecordId id;
			lock (m_criticalSection)
			{
				fields = ModifiableResultFieldList.New();
				field = ResultField.RawPerformanceNew("Kind", kind);
				fields.Add(field);
				AddName(fields, name);
				field = ResultField.RawPerformanceNew("Id", m_nextId);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("Start", fields);
				m_currentField.SelectField(field);
				// The post-increment happens after Id is stored, so the stored Id and the returned
				// id share one value. The first call of an instance gives 1 and the next gives 2.
				id = new ResultsRecordId(m_nextId++);
			}
			return id;
		}
		
		/// <summary>
		/// An End record without an id holds Kind and Status and is selected in the same way as a
		/// Start record.
		/// </summary>
		public void OpenEndRecord(string kind, ResultsExecutionStatus executionStatus)
		{
			// valid status'
			if (!System.Enum.IsDefined(typeof(ResultsExecutionStatus), executionStatus))
			{
				throw new ArgumentOutOfRangeException("executionStatus", executionStatus, ResMgr.EnummerationIsNotValid(executionStatus.ToString(), "ResultsExecutionStatus"));
			}
			ModifiableResultFieldList fields;
			ResultField field;
			lock (m_criticalSection)
			{
				fields = ModifiableResultFieldList.New();
				field = ResultField.RawPerformanceNew("Kind", kind);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("Status", executionStatus);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("End", fields);
				m_currentField.SelectField(field);
			}
		}

		/// <summary>
		/// Adds a Judgment field after Status. It is reached only through the OpenEndTestRecord and
		/// OpenEndSequenceRecord wrappers.
		/// </summary>
		private void OpenEndRecord(string kind, ResultsExecutionStatus executionStatus, ResultsJudgment judgment)
		{
			// valid status'
			if (!System.Enum.IsDefined(typeof(ResultsExecutionStatus), executionStatus))
			{
				throw new ArgumentOutOfRangeException("executionStatus", executionStatus, ResMgr.EnummerationIsNotValid(executionStatus.ToString(), "ResultsExecutionStatus"));
			}
			// valid judgments
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ModifiableResultFieldList fields;
			ResultField field;
			lock (m_criticalSection)
			{
				fields = ModifiableResultFieldList.New();
				field = ResultField.RawPerformanceNew("Kind", kind);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("Status", executionStatus);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("Judgment", judgment);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("End", fields);
				m_currentField.SelectField(field);
			}
		}

		/// <summary>
		/// Carries the id returned by OpenStartRecord, so a reader can pair an End record with its
		/// Start record.
		/// </summary>
		public void OpenEndRecord(string kind, ResultsRecordId id, ResultsExecutionStatus executionStatus)
		{
			// valid status'
			if (!System.Enum.IsDefined(typeof(ResultsExecutionStatus), executionStatus))
			{
				throw new ArgumentOutOfRangeException("executionStatus", executionStatus, ResMgr.EnummerationIsNotValid(executionStatus.ToString(), "ResultsExecutionStatus"));
			}
			ModifiableResultFieldList fields;
			ResultField field;
			lock (m_criticalSection)
			{
				fields = ModifiableResultFieldList.New();
				field = ResultField.RawPerformanceNew("Kind", kind);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("Id", id);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("Status", executionStatus);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("End", fields);
				m_currentField.SelectField(field);
			}
		}
		
		/// <summary>
		/// Full End record: Kind, Id, Status and Judgment, in that order.
		/// </summary>
		private void OpenEndRecord(string kind, ResultsRecordId id, ResultsExecutionStatus executionStatus, ResultsJudgment judgment)
		{
			// valid status'
			if (!System.Enum.IsDefined(typeof(ResultsExecutionStatus), executionStatus))
			{
				throw new ArgumentOutOfRangeException("executionStatus", executionStatus, ResMgr.EnummerationIsNotValid(executionStatus.ToString(), "ResultsExecutionStatus"));
			}
			// valid judgments
			if (!System.Enum.IsDefined(typeof(ResultsJudgment), judgment))
			{
				throw new ArgumentOutOfRangeException("judgment", judgment, ResMgr.EnummerationIsNotValid(judgment.ToString(), "ResultsJudgment"));
			}
			ModifiableResultFieldList fields;
			ResultField field;
			lock (m_criticalSection)
			{
				fields = ModifiableResultFieldList.New();
				field = ResultField.RawPerformanceNew("Kind", kind);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("Id", id);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("Status", executionStatus);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("Judgment", judgment);
				fields.Add(field);
				field = ResultField.RawPerformanceNew("End", fields);
				m_currentField.SelectField(field);
			}
		}

		/// <summary>
		/// The Test wrappers fix the kind to "Test" and forward to the matching Start or End
		/// overload.
		/// </summary>
		public ResultsRecordId OpenStartTestRecord(string testName)
		{
			return OpenStartRecord("Test", testName);
		}
		
		public void OpenEndTestRecord(ResultsExecutionStatus executionStatus)
		{
			OpenEndRecord("Test", executionStatus);
		}

		public void OpenEndTestRecord(ResultsExecutionStatus executionStatus, ResultsJudgment judgment)
		{
			OpenEndRecord("Test", executionStatus, judgment);
		}
		
		public void OpenEndTestRecord(ResultsRecordId id, ResultsExecutionStatus executionStatus)
		{
			OpenEndRecord("Test", id, executionStatus);
		}
		
		public void OpenEndTestRecord(ResultsRecordId id, ResultsExecutionStatus executionStatus, ResultsJudgment judgment)
		{
			OpenEndRecord("Test", id, executionStatus, judgment);
		}
		
		/// <summary>
		/// The Sequence wrappers fix the kind to "Sequence" and forward to the same shared
		/// overloads.
		/// </summary>
		public ResultsRecordId OpenStartSequenceRecord(string sequenceName)
		{
			return OpenStartRecord("Sequence", sequenceName);
		}

		public void OpenEndSequenceRecord(ResultsExecutionStatus executionStatus)
		{
			OpenEndRecord("Sequence", executionStatus);
		}
		
		public void OpenEndSequenceRecord(ResultsExecutionStatus executionStatus, ResultsJudgment judgment)
		{
			OpenEndRecord("Sequence", executionStatus, judgment);
		}
		
		public void OpenEndSequenceRecord(ResultsRecordId id, ResultsExecutionStatus executionStatus)
		{
			OpenEndRecord("Sequence", id, executionStatus);
		}
		
		public void OpenEndSequenceRecord(ResultsRecordId id, ResultsExecutionStatus executionStatus, ResultsJudgment judgment)
		{
			OpenEndRecord("Sequence", id, executionStatus, judgment);
		}
		#endregion

		#region Publishing
		/// <summary>
		/// An empty path publishes whatever GetField resolves for an empty path.
		/// </summary>
		public void Publish()
		{
			Publish(string.Empty);
		}

		/// <summary>
		/// Runs in two phases. Under the lock, it resolves the field, makes sure its value is a
		/// list, and detaches it from the tree and the selector. Outside the lock, it builds the
		/// record, calls the listeners and may reclaim the record. Other threads can therefore keep
		/// recording while the listeners run. A field that is not found publishes nothing.
		/// </summary>
		public void Publish(string fieldPath)
		{
			if (fieldPath == null) {throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);}

			ResultField field = null;
			ResultField parentField = null;
			ModifiableResultFieldList fields = null;
			ResultsRecord record = null;
			string recordKind = null;
			lock (m_criticalSection)
			{
				// retrieve the field
				field = m_currentField.GetField(fieldPath, out parentField);
				if (field == null)
				{
					// could not find the field - nothing to publish
					return;
				}

				// make sure the field really has results to publish
				if (field.m_value == null)
				{
					// field has no value - give it an empty list
					field.SetValue(ModifiableResultFieldList.New());
				}
				fields = (field.m_value as ModifiableResultFieldList);
				// A scalar value is moved into a single child named by ResultNames.c_value, so
				// every record carries a list.
				if (fields == null)
				{
					// field had a single non-list value - put it in a list as Value
					fields = ModifiableResultFieldList.New();
					ResultField newField = ResultField.New(ResultNames.c_value);
					newField.m_value = field.m_value;
					fields.Add(newField);
					field.SetValue(fields);
				}

				// remove the field permanently
				recordKind = field.Name;
				// With no parent reported, the whole tree is reset and the selector cleared,
				// rather than one child being detached.
				if (parentField  == null)
				{
					// remove all fields under the root
					m_rootField.SetValue(ModifiableResultFieldList.New());
					m_currentField.Clear();
				}
				else
				{
					// remove the field from its parent and the current field selector
					ModifiableResultFieldList parentFields = (parentField.m_value as ModifiableResultFieldList);
					if (parentFields != null)
					{
						parentFields.RemoveField(field, false);
					}
					m_currentField.RemoveField(field);
				}
			}

			// make and publish the record
			record = ResultsRecord.RawPeformanceNew(recordKind, fields);
			m_listeners.Publish(record);

			// reclaim the record
			if ((record != null) && (m_reclaim))
			{
				ResultsRecord.ReclaimRecord(record);
			}
		}
  
		/// <summary>
		/// Publishes a record that is already built. Unlike Publish(fieldPath), it calls the
		/// listeners while holding the lock, and it never reclaims the record.
		/// </summary>
		internal void Publish(ResultsRecord record)
		{
			lock (m_criticalSection)
			{
				m_listeners.Publish(record);
			}
		}
		#endregion

		#region Results Listeners
			/// <summary>
			/// Returns the live collection built during construction, not a copy.
			/// </summary>
			public ResultsListenerCollection Listeners
			{
				get{return m_listeners;}
			}
		#endregion
	}
}
